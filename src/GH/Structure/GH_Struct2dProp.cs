/*
 * Provides Grasshopper wrappers for a two-dimensional structural property and for its Parameters
 * object, so both can pass between components under fixed type names.
 */
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino;
using Grasshopper.Kernel.Types;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure;
using ZenviNia.GH.Structure;

namespace ZenviNia.GH.Structure
{
   public class GH_Struct2dProp : GH_StructProp
   {
      public GH_Struct2dProp() : base()
      { }
      internal GH_Struct2dProp(Struct2DProp r) : base(r)
      { }
      internal GH_Struct2dProp(GH_Struct2dProp restr) : base(restr.Value)
      { }
      public override IGH_Goo Duplicate()
      {
         return new GH_Struct2dProp(this);
      }

      public override string TypeDescription
      { get { return "Struct2dProp"; } }
      public override string TypeName
      { get { return "Struct2dProp"; } }
   }
   internal class GH_Struct2dPropParams : GH_Goo<Struct2DProp.Parameters>
   {
      public GH_Struct2dPropParams(Struct2DProp.Parameters val) : base(val)
      { }
      public override IGH_Goo Duplicate()
      {
         return new GH_Struct2dPropParams(Value);
      }
      /// <summary>
      /// Reports valid even when the wrapped Parameters value is null, and ToString gives the type
      /// name rather than the contents.
      /// </summary>
      public override bool IsValid
      { get { return true; } }
      public override string ToString()
      { return "Struct2dPropParams"; }
      public override string TypeDescription
      { get { return "Struct2dPropParams"; } }
      public override string TypeName
      { get { return "Struct2dPropParams"; } }
   }
}
