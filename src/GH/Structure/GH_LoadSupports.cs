/*
 * Four Grasshopper wrappers for support data: line, area and solid springs, and node spring
 * stiffness. Each parameterless constructor fills Value with a new default object, so ToString and
 * Duplicate can call into Value without a null check. Each Duplicate goes through the type's own
 * copy constructor, which hands the source wrapper to the GH_Goo base constructor. None of the
 * four overrides Read or Write.
 */
using System;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Geometry;

using ZenviNia.Structure;
using Rhino.Collections;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.SAP;
using System.Windows.Forms;
using Grasshopper;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Grasshopper GH Object for Line Support Class
  /// </summary>
  public class GH_LineSupport : GH_Goo<SAPLineSpring>
  {
    public GH_LineSupport()
      : base()
    {
      Value = new SAPLineSpring();
    }
    public GH_LineSupport(SAPLineSpring lineSpring)
      : base(lineSpring)
    { }
    public GH_LineSupport(GH_LineSupport sprt)
      : base(sprt)
    { }

    public override string ToString()
    {
      // Value.ToString() is evaluated twice. An empty result falls back to the label "LineSpring",
      // and any other text is shown as is.
      return Value.ToString() != "" ? Value.ToString() : "LineSpring";
    }

    public GH_LineSupport DuplicateLineSupport()
    {
      return new GH_LineSupport(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      // Forwards to DuplicateLineSupport, so both ways of duplicating yield a GH_LineSupport built
      // by the copy constructor.
      return DuplicateLineSupport();
    }
    public override string TypeDescription { get { return "Structural Line Support"; } }
    public override string TypeName { get { return "LineSupport"; } }
  }
  /// <summary>
  /// Grasshopper GH Object for Area Support Class
  /// </summary>
  public class GH_AreaSupport : GH_Goo<SAPAreaSpring>
  {
    public GH_AreaSupport()
     : base()
    { Value = new SAPAreaSpring(); }
    public GH_AreaSupport(SAPAreaSpring areaSpring)
      : base(areaSpring)
    { }
    public GH_AreaSupport(GH_AreaSupport sprt)
      : base(sprt)
    { }
    public override string ToString()
    {
      // Uses the same fallback as the line support: empty text from the spring becomes
      // "AreaSpring".
      return Value.ToString() != "" ? Value.ToString() : "AreaSpring";
    }

    public GH_AreaSupport DuplicateAreaSupport()
    {
      return new GH_AreaSupport(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      return DuplicateAreaSupport();
    }
    public override string TypeDescription { get { return "Structural Area Support"; } }
    public override string TypeName { get { return "AreaSupport"; } }
  }
  /// <summary>
  /// Grasshopper GH Object for Solid Spring Class
  /// </summary>
  public class GH_SolidSupport : GH_Goo<SAPSolidSpring>
  {
    /// <summary>
    /// This constructor does not name base(), but the parameterless GH_Goo constructor still runs
    /// before Value is set.
    /// </summary>
    public GH_SolidSupport()
    {
      Value = new SAPSolidSpring();
    }
    public GH_SolidSupport(SAPSolidSpring solidSpring)
      : base(solidSpring)
    { }
    public GH_SolidSupport(GH_SolidSupport sprt)
      : base(sprt)
    { }

    public override string ToString()
    {
      // An empty string from the spring is replaced by the label "SolidSpring".
      return Value.ToString() != "" ? Value.ToString() : "SolidSpring";
    }

    public GH_SolidSupport DuplicateSolidSupport()
    {
      return new GH_SolidSupport(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      return DuplicateSolidSupport();
    }
    public override string TypeDescription { get { return "Structural Solid Support"; } }
    public override string TypeName { get { return "SolidSupport"; } }
  }
  /// <summary>
  /// Grasshopper GH Object for Node Spring Support Class
  /// </summary>
  public class GH_NodeSpringSupport : GH_Goo<ZenviNia.Structure.Props.StructPropSpring>
  {
    public GH_NodeSpringSupport()
      : base()
    {
      Value = new ZenviNia.Structure.Props.StructPropSpring();
    }
    public GH_NodeSpringSupport(ZenviNia.Structure.Props.StructPropSpring sprt)
      : base(sprt)
    { }
    public GH_NodeSpringSupport(GH_NodeSpringSupport sprt)
      : base(sprt)
    { }
    public override string ToString()
    {
      // Builds "Support " followed by mStiffX, mStiffY, mStiffZ, mStiffXX, mStiffYY and mStiffZZ
      // in that order. Each is formatted by its own ToString and separated by single spaces, so
      // whole-number values 1 to 6 read "Support 1 2 3 4 5 6".
      return @"Support " + Value.mStiffX.ToString() + " " + Value.mStiffY.ToString() + " " + Value.mStiffZ.ToString() + " " + Value.mStiffXX.ToString() + " " + Value.mStiffYY.ToString() + " " + Value.mStiffZZ.ToString();
    }

    public GH_NodeSpringSupport DuplicateNodeSupport()
    {
      return new GH_NodeSpringSupport(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      return DuplicateNodeSupport();
    }
    public override string TypeDescription { get { return "Structural Node Spring Support"; } }
    public override string TypeName { get { return "StrSpringSpprts"; } }
  }
}
