/*
 * Grasshopper wrappers for distributed, point and face loads. Each Duplicate builds a new wrapper
 * around the source's Value, and GH_DistLoad and GH_LoadPoint hold interface types, so such a copy
 * refers to the same load object. ToString returns an empty string when Value is null, while
 * IsValid stays true either way.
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

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Grasshopper GH Object for Line Load Class
  /// </summary>
  public class GH_DistLoad : GH_Goo<IStructDistributedLoad> 
  {
    /// <summary>
    /// Sets no Value here; the ToString below copes with a null load.
    /// </summary>
    public GH_DistLoad()
     : base()
    { }
    public GH_DistLoad(IStructDistributedLoad pl)
      : base(pl)
    { }
    public GH_DistLoad(GH_DistLoad pl)
      : base(pl.Value)
    { }
    /// <summary>
    /// Returns a GH_DistLoad built by the copy constructor, which passes pl.Value rather than the
    /// wrapper to the base.
    /// </summary>
    public GH_DistLoad DuplicatePointLoad()
    {
      return new GH_DistLoad(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicatePointLoad();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "Structural Line Load"; } }
    public override string TypeName { get { return "StrLineLoad"; } }
  }
  /// <summary>
  /// Grasshopper GH Object for Point Load Class
  /// </summary>  
  public class GH_LoadPoint : GH_Goo<IStructPointLoad>
  {
    /// <summary>
    /// There is no parameterless constructor, so every GH_LoadPoint is created from a load or from
    /// another wrapper. The base parameterless constructor runs before Value is assigned.
    /// </summary>
    public GH_LoadPoint(IStructPointLoad pl)
    {  Value = pl; }
    public GH_LoadPoint(GH_LoadPoint pl)
    { Value = pl.Value; }

    public GH_LoadPoint DuplicatePointLoad()
    {
      return new GH_LoadPoint(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicatePointLoad();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "PointLoad"; } }
    public override string TypeName { get { return "PointLoad"; } }
  }
  /// <summary>
  /// Grasshopper GH Object for Face Load Class
  /// </summary>
  public class GH_LoadFace : GH_Goo<StructLoad2DFace>
  {
    /// <summary>
    /// As with point loads, construction needs a load. The copy constructor below assigns the
    /// source's Value to the new wrapper.
    /// </summary>
    public GH_LoadFace(StructLoad2DFace l)
    {
      Value = l;
    }
    public GH_LoadFace(GH_LoadFace pl)
    {
      Value = pl.Value;
    }

    public GH_LoadFace DuplicateFaceLoad()
    {
      return new GH_LoadFace(this);
    }
    public override IGH_Goo Duplicate()
    {
      return DuplicateFaceLoad();
    }

    public override bool IsValid { get { return true; } }
    public override string ToString() { return Value != null ? Value.ToString() : ""; }
    public override string TypeDescription { get { return "FaceLoad"; } }
    public override string TypeName { get { return "FaceLoad"; } }
  }
}
