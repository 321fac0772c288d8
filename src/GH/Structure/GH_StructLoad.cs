/*
 * Grasshopper wrappers for structural loads, response spectra and functions, and the applied-load
 * records of response spectrum and modal cases. Each Duplicate builds a new wrapper from the
 * source's Value through a copy constructor. ToString falls back to an empty string when Value is
 * null, and IsValid is true for all of them.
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
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Grasshopper GH Object for Structural Load Class
  /// </summary>  
  public class GH_StructLoad : GH_Goo<StructLoad>
  {
    /// <summary>
    /// The parameterless constructor sets no Value, so the load stays unset until one is given.
    /// </summary>
    public GH_StructLoad()
      : base()
    { }
    public GH_StructLoad(StructLoad pl)
      : base(pl)
    { }
    public GH_StructLoad(GH_StructLoad pl)
      : base(pl.Value)
    { }

    /// <summary>
    /// Builds a plain GH_StructLoad holding the source's Value, so a GH_StructPrestressLoad
    /// duplicated through Duplicate comes back as this base type.
    /// </summary>
    public GH_StructLoad DuplicatePointLoad()
    {
      return new GH_StructLoad(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicatePointLoad();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "Structural Load"; } }
    public override string TypeName { get { return "StrLoad"; } }
  }
  /// <summary>
  /// Adds only constructors. Each StructLoadBeamPrestress is passed to the StructLoad constructor,
  /// and every other member, including Duplicate, is inherited.
  /// </summary>
  public class GH_StructPrestressLoad : GH_StructLoad
  {
    public GH_StructPrestressLoad()
      : base()
    { }
    public GH_StructPrestressLoad(StructLoadBeamPrestress pl)
      : base(pl)
    { }
  }
  public class GH_ResponseSpectra : GH_Goo<ResponseSpectra>
  {
    /// <summary>
    /// Unlike GH_StructLoad, the parameterless constructor starts with a new ResponseSpectra, so
    /// Value is non-null by default.
    /// </summary>
    public GH_ResponseSpectra()
      : base()
    { Value = new ResponseSpectra(); }
    public GH_ResponseSpectra(ResponseSpectra rs)
      : base(rs)
    { }
    public GH_ResponseSpectra(GH_ResponseSpectra rs)
      : base(rs.Value)
    { }
    public GH_ResponseSpectra DuplicateResponseSpectra()
    {
      return new GH_ResponseSpectra(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicateResponseSpectra();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "ResponseSprecta"; } }
    public override string TypeName { get { return "ResponseSpectra"; } }

  }
  
  /// <summary>
  /// Grasshopper GH Object for Response Function Class
  /// </summary>
  public class GH_ResponseFunction : GH_Goo<ResponseSpectra>
  {
    /// <summary>
    /// Holds the same ResponseSpectra type as GH_ResponseSpectra and differs only in its names and
    /// labels, so only the wrapper class tells the two apart.
    /// </summary>
    public GH_ResponseFunction()
      : base()
    { Value = new ResponseSpectra(); }
      public GH_ResponseFunction(ResponseSpectra rs)
      : base(rs)
    { }
    public GH_ResponseFunction(GH_ResponseFunction rs)
      : base(rs.Value)
    { }
    public GH_ResponseFunction DuplicateResponseFunction()
    {
      return new GH_ResponseFunction(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicateResponseFunction();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "Response Function"; } }
    public override string TypeName { get { return "Response Function"; } }

  }

  public class GH_ResponseSpectraAppliedLoad : GH_Goo<SAPResponseSpectrumAppliedLoad>
  {
    /// <summary>
    /// Both applied-load wrappers need a value or another wrapper to be built. Their ToString shows
    /// a fixed label instead of the value's own text.
    /// </summary>
    public GH_ResponseSpectraAppliedLoad(SAPResponseSpectrumAppliedLoad rs) : base(rs) { }
    public GH_ResponseSpectraAppliedLoad(GH_ResponseSpectraAppliedLoad rs) : base(rs.Value) { }
    public GH_ResponseSpectraAppliedLoad DuplicateResponseSpectraAppliedLoad() { return new GH_ResponseSpectraAppliedLoad(this); }
    public override IGH_Goo Duplicate() { return DuplicateResponseSpectraAppliedLoad(); }
    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? "ResponseSpectrumAppliedLoad" : ""; }
    public override string TypeDescription { get { return "ResponseSprectaAppliedLoad"; } }
    public override string TypeName { get { return "ResponseSpectraAppliedLoad"; } }

  }
  public class GH_ModalAppliedLoad : GH_Goo<SAPModalCaseAppliedLoad>
  {
    public GH_ModalAppliedLoad(SAPModalCaseAppliedLoad rs) : base(rs) { }
    public GH_ModalAppliedLoad(GH_ModalAppliedLoad rs) : base(rs.Value) { }
    /// <summary>
    /// The method name and the labels use ModalRitz wording while the wrapped type is
    /// SAPModalCaseAppliedLoad; Duplicate forwards here.
    /// </summary>
    public GH_ModalAppliedLoad DuplicateModalRitzAppliedLoad() { return new GH_ModalAppliedLoad(this); }
    public override IGH_Goo Duplicate() { return DuplicateModalRitzAppliedLoad(); }
    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? "ModalRitzAppliedLoad" : ""; }
    public override string TypeDescription { get { return "ModalRitzAppliedLoad"; } }
    public override string TypeName { get { return "ModalRitzAppliedLoad"; } }
  }
}
