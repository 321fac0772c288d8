// Stand-in for Karamba (a structural plug-in for Grasshopper) Grasshopper wrappers: written from this project's calls; not the real library.
using Grasshopper.Kernel.Types;

namespace Karamba.GHopper.Models
{
  public class GH_Model : GH_Goo<Karamba.Models.Model>
  {
    public GH_Model(Karamba.Models.Model model) : base(model) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Model";
    public override string TypeDescription => "Karamba model";
    public override IGH_Goo Duplicate() => new GH_Model(Value);
  }
}

namespace Karamba.GHopper.Elements
{
  public class GH_Element : GH_Goo<Karamba.Elements.BuilderElement>
  {
    public GH_Element(Karamba.Elements.BuilderElement element) : base(element) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Element";
    public override string TypeDescription => "Karamba element";
    public override IGH_Goo Duplicate() => new GH_Element(Value);
  }
}

namespace Karamba.GHopper.Supports
{
  public class GH_Support : GH_Goo<Karamba.Supports.Support>
  {
    public GH_Support(Karamba.Supports.Support support) : base(support) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Support";
    public override string TypeDescription => "Karamba support";
    public override IGH_Goo Duplicate() => new GH_Support(Value);
  }
}

namespace Karamba.GHopper.Loads
{
  public class GH_Load : GH_Goo<Karamba.Loads.Load>
  {
    public GH_Load(Karamba.Loads.Load load) : base(load) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Load";
    public override string TypeDescription => "Karamba load";
    public override IGH_Goo Duplicate() => new GH_Load(Value);
  }
}

namespace Karamba.GHopper.CrossSections
{
  public class GH_CrossSection : GH_Goo<Karamba.CrossSections.CroSec>
  {
    public GH_CrossSection(Karamba.CrossSections.CroSec crosec) : base(crosec) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "CrossSection";
    public override string TypeDescription => "Karamba cross section";
    public override IGH_Goo Duplicate() => new GH_CrossSection(Value);
  }
}

namespace Karamba.GHopper.Materials
{
  public class GH_FemMaterial : GH_Goo<Karamba.Materials.FemMaterial>
  {
    public GH_FemMaterial(Karamba.Materials.FemMaterial material) : base(material) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Material";
    public override string TypeDescription => "Karamba material";
    public override IGH_Goo Duplicate() => new GH_FemMaterial(Value);
  }
}

namespace Karamba.GHopper.Joints
{
  public class GH_Joint : GH_Goo<Karamba.Joints.Joint>
  {
    public GH_Joint(Karamba.Joints.Joint joint) : base(joint) { }
    public override bool IsValid => Value != null;
    public override string TypeName => "Joint";
    public override string TypeDescription => "Karamba joint";
    public override IGH_Goo Duplicate() => new GH_Joint(Value);
  }
}

// Namespaces the code imports without using anything from them.
namespace Karamba.GHopper.Utilities { internal static class Namespace { } }
namespace Karamba.GHopper.Geometry { internal static class Namespace { } }
namespace Karamba.GHopper.Structure { internal static class Namespace { } }
