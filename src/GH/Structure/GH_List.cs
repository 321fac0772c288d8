/*
 * Wraps a StructList, held in the Value inherited from GH_StructObj, for Grasshopper. setList
 * hands any list already held back through pelnoVan.releaseList and then stores the list that
 * pelnoVan.allocateList returns, so it is the way to replace the list's contents.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Grasshopper GH Object for List Class
  /// </summary>
  public class GH_List : GH_StructObj
  {
    public GH_List()
    { }
    internal GH_List(StructList list) : base(list) { }
    internal void setList(string name, int loID, List<int> nodeIds, List<int> frameIds, List<int> areaIds, SAPListOptions slo, Color col)
    {
      // The release runs only when a list is already held, so a freshly built GH_List goes
      // straight to allocation.
      if (Value != null)
        pelnoVan.releaseList(Value.ID);
      Value = pelnoVan.allocateList(loID, name, nodeIds, frameIds, areaIds, slo, col);
    }
    public override string ToString()
    {
      if (Value != null)
        return Value.ToString();
      return "";
    }

    public override IGH_Goo Duplicate()
    {
      // Returns this same instance, so every copy Grasshopper makes shares one Value, and a later
      // setList on any of them is seen by all.
      return this;
    }
    public override bool IsValid { get { return true; } }
    public override string TypeDescription { get { return "Structural List"; } }
    public override string TypeName { get { return "StrList"; } }
  }
}
