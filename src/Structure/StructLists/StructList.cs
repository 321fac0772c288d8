using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLists
{
    // A named group of nodes, frames and areas, held by their IDs; it becomes a group in the
    // analysis program.
    public class StructList : StructObj
    {
        internal List<int> mPointIds = new List<int>();
        internal List<int> mFrameIds = new List<int>();
        internal List<int> mAreaIds = new List<int>();
        internal SAPListOptions mOptions = new SAPListOptions();

        public StructList() { }
        public StructList(int id, string name, List<int> pointIds, List<int> frameIds, List<int> areaIds) : base(id, name)
        {
            if (pointIds != null) mPointIds.AddRange(pointIds);
            if (frameIds != null) mFrameIds.AddRange(frameIds);
            if (areaIds != null) mAreaIds.AddRange(areaIds);
        }
        private StructureAnalysisModel Model { get { return m_Model ?? pelnoVan.ActiveModel; } }

        // Finds the listed objects in the model; IDs no longer in use are skipped.
        internal void GetObjects(List<StructNode> nodes, List<SAPFrame> frames, List<IStructFiniteElement> areas)
        {
            AnalysisData data = Model.AnalysisData;
            foreach (int i in mPointIds) { StructNode n = (StructNode)data.mSapNodes[i] ?? data.mPoints[i]; if (n != null) nodes.Add(n); }
            foreach (int i in mFrameIds) { SAPFrame f = data.mFrames[i]; if (f != null) frames.Add(f); }
            foreach (int i in mAreaIds) { SAPArea a = data.mSapAreas[i]; if (a != null) areas.Add(a); }
        }
        // Defines the group with its options and colour, then assigns the listed objects to it.
        internal bool AddToModel(cSapModel model)
        {
            SAPListOptions o = mOptions ?? new SAPListOptions();
            if (model.GroupDef.SetGroup_1(mName, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), o.mSelection, o.mSectionCut, o.mSteelDesign, o.mConcreteDesign, o.mAluminumDesign, o.mColdFormedDesign,
                o.mStaticNLActiveStage, o.mBridgeResponseOutput, o.mAutoSeismicOutput, o.mAutoWindOutput, o.mMassAndWeight) != 0)
                return false;
            List<StructNode> nodes = new List<StructNode>();
            List<SAPFrame> frames = new List<SAPFrame>();
            List<IStructFiniteElement> areas = new List<IStructFiniteElement>();
            GetObjects(nodes, frames, areas);
            foreach (StructNode n in nodes) model.PointObj.SetGroupAssign(n.Name, mName, false, eItemType.Objects);
            foreach (SAPFrame f in frames) model.FrameObj.SetGroupAssign(f.Name, mName, false, eItemType.Objects);
            foreach (IStructFiniteElement a in areas) model.AreaObj.SetGroupAssign(((StructObj)a).Name, mName, false, eItemType.Objects);
            Status = STATUS.ACTIVE;
            return true;
        }
        // Groups the IFC members made for the listed frames and areas under this list's name.
        internal IfcGroup CreateIfcGroup(IfcStructuralAnalysisModel sam)
        {
            List<StructNode> nodes = new List<StructNode>();
            List<SAPFrame> frames = new List<SAPFrame>();
            List<IStructFiniteElement> areas = new List<IStructFiniteElement>();
            GetObjects(nodes, frames, areas);
            // mIfcMember holds the analysis member made for an element by the current export.
            List<IfcObjectDefinition> members = new List<IfcObjectDefinition>();
            foreach (SAPFrame f in frames) if (f.mIfcMember is IfcObjectDefinition m) members.Add(m);
            foreach (IStructFiniteElement a in areas) if (a is SAPArea sa && sa.mIfcMember is IfcObjectDefinition m) members.Add(m);
            if (members.Count == 0) return null;
            IfcGroup grp = new IfcGroup(members);
            grp.Name = mName;
            sam.AddRelated(grp);
            return grp;
        }
        public override string ToString()
        {
            return mName + " " + mPointIds.Count + " " + mFrameIds.Count + " " + mAreaIds.Count;
        }
    }
}
