/*
 * Wraps SAPPointMass for Grasshopper. The parameterless constructor supplies a new mass, and the
 * copy constructor passes the source wrapper to the GH_Goo base; Duplicate and DuplicateMass both
 * go through it.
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
using System.Drawing;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.SAP;
using System.Windows.Forms;
using Grasshopper;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Grasshopper GH Object for Point Mass Class
  /// </summary>
  public class GH_PointMass : GH_Goo<SAPPointMass>
  {
    public GH_PointMass()
     : base()
    { Value = new SAPPointMass(); }
    public GH_PointMass(SAPPointMass mass)
      : base(mass)
    { }
    public GH_PointMass(GH_PointMass mass)
      : base(mass)
    { }
    public override string ToString()
    {
      // No null check is made here, so Value must be set. The constructors that take a mass or a
      // wrapper do not guard against null input.
      return Value.ToString();
    }

    public GH_PointMass DuplicateMass()
    {
      return new GH_PointMass(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      return DuplicateMass();
    }
    public override string TypeDescription { get { return "PointMass"; } }
    public override string TypeName { get { return "PointMass"; } }
  }
}
