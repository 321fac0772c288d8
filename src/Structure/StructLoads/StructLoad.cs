using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // Base of the loads: the load pattern (by ID) it belongs to and the object (by ID) it is
    // applied to.
    public class StructLoad : StructObj
    {
        internal int LoadCaseIndex;
        internal int mAppliedTo;
        internal string loadName = "";
        public int Index { get { return mId; } set { mId = value; } }

        public StructLoad() { }
        public StructLoad(int loadCase, int appliedTo)
        {
            LoadCaseIndex = loadCase;
            mAppliedTo = appliedTo;
        }
        internal StructureAnalysisModel Model { get { return m_Model ?? pelnoVan.ActiveModel; } }
        internal StructLoadCase getLoadCase()
        {
            return Model == null ? null : Model.AnalysisData.LoadPatterns[LoadCaseIndex];
        }
        internal string LoadCaseName { get { StructLoadCase lc = getLoadCase(); return lc == null ? "" : lc.Name; } }
        // The frame this load acts on, or null when it is not in the model.
        internal SAPFrame Frame { get { return Model == null ? null : Model.AnalysisData.mFrames[mAppliedTo]; } }
        internal SAPArea Area { get { return Model == null ? null : Model.AnalysisData.mSapAreas[mAppliedTo]; } }
        internal string NodeName
        {
            get
            {
                if (Model == null) return "";
                StructNode n = (StructNode)Model.AnalysisData.mSapNodes[mAppliedTo] ?? Model.AnalysisData.mPoints[mAppliedTo];
                return n == null ? "" : n.Name;
            }
        }
        // The program's frame load codes: type 1 force or 2 moment, and the direction 1-3 local,
        // 4-6 global, 7-9 projected or 10/11 gravity (downwards).
        internal static void FrameDirection(AxisReference axis, bool projected, DIRECTION dir, out int myType, out int code, out string csys)
        {
            int i = (int)dir % 3;
            myType = dir == DIRECTION.XX || dir == DIRECTION.YY || dir == DIRECTION.ZZ ? 2 : 1;
            csys = axis == AxisReference.LOCAL || axis == AxisReference.LOCAL_1 ? "Local" : "Global";
            if (dir == DIRECTION.DirZ || dir == DIRECTION.GLOBAL_Z)
                code = projected || axis == AxisReference.PROJECTED ? 11 : 10;
            else if (csys == "Local")
                code = 1 + i;
            else
                code = (projected || axis == AxisReference.PROJECTED ? 7 : 4) + i;
        }
        internal virtual bool ApplyToModel(cSapModel model, double scale, double unitFactor) { return false; }
        // Loads without an IFC form give null.
        internal virtual IfcStructuralActivity CreateIfcLoad(IfcStructuralAnalysisModel sam, IfcStructuralLoadGroup group) { return null; }
        // The IFC components (forces x-z, then moments) of value along dir; the gravity
        // directions point down global Z.
        internal static double[] IfcComponents(DIRECTION dir, double value)
        {
            double[] v = new double[6];
            if (dir == DIRECTION.DirZ || dir == DIRECTION.GLOBAL_Z)
                v[2] = -value;
            else
                v[(int)dir] = value;
            return v;
        }
        internal static bool IfcGlobal(AxisReference axis, DIRECTION dir)
        {
            return (axis != AxisReference.LOCAL && axis != AxisReference.LOCAL_1) || dir == DIRECTION.DirZ || dir == DIRECTION.GLOBAL_Z;
        }
        public override string ToString()
        {
            return GetType().Name + " " + mId + " (" + LoadCaseName + ")";
        }
    }
}
