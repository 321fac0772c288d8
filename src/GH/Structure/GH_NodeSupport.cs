/*
 * Wraps StructNodeSupport for Grasshopper. It defaults to a new support object and duplicates
 * through the copy constructor, which passes the source wrapper to the GH_Goo base.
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
  /// Grasshopper GH Object for Node Support Class
  /// </summary>
  public class GH_NodeSupport : GH_Goo<StructNodeSupport>
  {
    public GH_NodeSupport()
     : base()
    { Value = new StructNodeSupport(); }
    public GH_NodeSupport(StructNodeSupport sprt)
    : base(sprt)
    { }
    public GH_NodeSupport(GH_NodeSupport sprt)
    : base(sprt)
    { }
    public override string ToString()
    {
      // The display text is "Support " followed by the X, Y, Z, XX, YY and ZZ members in that
      // order. Each is formatted by its own ToString and separated by single spaces, so members a
      // to f read "Support a b c d e f".
      return @"Support " + Value.X.ToString() + " " + Value.Y.ToString() + " " + Value.Z.ToString() + " " + Value.XX.ToString() + " " + Value.YY.ToString() + " " + Value.ZZ.ToString();
    }

    public GH_NodeSupport DuplicateNodeSupport()
    {
      return new GH_NodeSupport(this);
    }
    public override bool IsValid { get { return true; } }
    public override IGH_Goo Duplicate()
    {
      return DuplicateNodeSupport();
    }
    public override string TypeDescription { get { return "Structural Node Support"; } }
    public override string TypeName { get { return "StrNdSpprts"; } }
  }
}
