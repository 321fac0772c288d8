/*
 * Adds areas whose node ids are given directly or are built from a polyline's vertices, with
 * optional SAPMeshOptions.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

internal class MeshedArea : SAPArea
{
    internal SAPMeshOptions meshOptions;

    internal MeshedArea(int guid, int node, int[] nodeIds)
            : base(guid, node, nodeIds)
    {

    }
    internal MeshedArea(int guid, int node, int[] nodeIds, SAPMeshOptions opt) : this(guid, node, nodeIds)
    {
        meshOptions = opt;
    }
    /// <summary>
    /// Node ids come from findOrAddNode, called once per vertex with one nNode counter for the
    /// whole loop. A closed polyline repeats its first vertex as its last, so that vertex is
    /// skipped: a closed five-point rectangle gives four ids.
    /// </summary>
    internal MeshedArea(int cyc, int cyd, Polyline pl, StructureAnalysisModel sll) : base(cyc, cyd, new int[0])
    {
        this.m_Model = sll;
        List<int> nodeIds = new List<int>();
        int nNode = 1;
        bool added = false;
        for (int i = 0; i < pl.Count; i++)
        {
            if (i == pl.Count - 1 && pl.IsClosed)
                break;
            SapNode sn = sll.AnalysisData.findOrAddNode(pl[i], ref nNode, out added);
            nodeIds.Add(sn.mId);
        }
        mNodeIds = nodeIds.ToArray();

    }
}
