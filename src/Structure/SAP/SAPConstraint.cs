/*
 * Defines joint constraints for a SAP2000 model and sends them through the SAP2000 API. Each
 * constraint keeps the id of a StructList, whose point ids select the joints. DefineInModel
 * creates a named definition through cSapModel.ConstraintDef, and AssignPoints then attaches that
 * name to each selected joint. The axis-based kinds (diaphragm, plate, beam, rod) share one
 * DefineInModel in SAPConstraintAxis. The kinds driven by six degree-of-freedom flags (local,
 * body, equal, line, weld) share another in SAPConstraintBasis. Both choose the API call by
 * testing the object's runtime type, and the base DefineInModel defines nothing and returns false.
 */
using ZenviNia.Structure.StructLists;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    public class SAPConstraint : StructConstraint
    {
        /// <summary>
        /// Id of the StructList whose point ids AssignPoints reads; stays 0 when no list was given.
        /// </summary>
        internal int listId;
        /// <summary>
        /// Passed as the replace argument of PointObj.SetConstraint for every joint assigned.
        /// </summary>
        internal bool replaceExisting = true;
        public SAPConstraint()
        {
        }
        public SAPConstraint(string name) : base(name)
        {
        }
        /// <summary>
        /// Only the list's ID is kept; AssignPoints looks the list up again in the analysis data.
        /// </summary>
        protected SAPConstraint(string name, StructList list) : base(name)
        {
            if (list != null)
                listId = list.ID;
        }
        /// <summary>
        /// Overridden by the axis-based and flag-based kinds; an object of this class alone defines
        /// nothing and reports false.
        /// </summary>
        internal virtual bool DefineInModel(cSapModel model)
        {
            return false;
        }
        /// <summary>
        /// name must be the exact string the definition was made under, because SetConstraint
        /// refers to it by name. Ids with no node record are skipped. i holds only the return code
        /// of the last SetConstraint call, so the result follows the last joint found; when no
        /// joint is found, i stays 0 and the method returns true.
        /// </summary>
        internal bool AssignPoints(cSapModel model, string name)
        {
            StructList sel = m_Model.AnalysisData.mStructLists[listId];
            if (sel != null)
            {
                int i = 0;
                foreach(int id in sel.mPointIds)
                {
                    NodeRecord node = m_Model.AnalysisData.mSapNodes[id];
                    if (node != null)
                        i = model.PointObj.SetConstraint(node.m_Name, ref name, ObjectItemType, replaceExisting);
                }
                return i == 0;
            }
            return false;
        }
    }
    public class SAPConstraintAxis : SAPConstraint
    {
        public enum AXIS
        {
            X, Y, Z, AUTO,
        }
        /// <summary>
        /// Zero-based axis choice; DefineInModel adds one before casting it to eConstraintAxis.
        /// </summary>
        internal AXIS axis = AXIS.AUTO;
        internal string initialCoordSysName = StringTable.sgk(4222);
        public SAPConstraintAxis()
        {
        }
        protected SAPConstraintAxis(string name) : base(name)
        {
            axis = AXIS.AUTO;
            initialCoordSysName = StringTable.sgk(4231);
        }
        protected SAPConstraintAxis(string name, StructList listNodes) : base(name, listNodes)
        {
            axis = AXIS.AUTO;
            initialCoordSysName = StringTable.sgk(4224);
        }
        internal string coordSysName = StringTable.sgk(4246);
        /// <summary>
        /// When coordSys is null, coordSysName keeps its initial value.
        /// </summary>
        public SAPConstraintAxis(string name, StructList listNodes, AXIS axis, IStructAxis coordSys, bool replace) : base(name, listNodes)
        {
            this.axis = axis;
            if (coordSys != null)
                coordSysName = coordSys.Name;
            replaceExisting = replace;
        }
        internal override bool DefineInModel(SAP2000v1.cSapModel model)
        {
            string prefix = "";
            // When the model flag is on or the constraint has no name, a prefix holding mId is put
            // before the name. The same prefixed name is used both for the definition and for
            // assigning points.
            if (m_Model.IsEnabled || string.IsNullOrEmpty(m_Name))
                prefix = StringTable.sgk(4260) + mId.ToString() + StringTable.sgk(4271);
            string name = prefix + m_Name;
            // The zero-based AXIS value is shifted up by one, for example X (0) is sent as 1 and
            // AUTO (3) as 4.
            eConstraintAxis ax = (eConstraintAxis)(axis + 1);
            // The four kinds are siblings, so at most one test matches. For a plain
            // SAPConstraintAxis no definition is made, but points are still assigned under the
            // name.
            if (this is SAPConstraintDiaphragm)
                model.ConstraintDef.SetDiaphragm(name, ax, coordSysName);
            else if (this is SAPConstraintPlate)
                model.ConstraintDef.SetPlate(name, ax, coordSysName);
            else if(this is SAPConstraintBeam)
                model.ConstraintDef.SetBeam(name, ax, coordSysName);
            else if (this is SAPConstraintRod)
                model.ConstraintDef.SetRod(name, ax, coordSysName);
            return AssignPoints(model, name);
        }
    }
    public class SAPConstraintDiaphragm : SAPConstraintAxis
    {
        internal bool diaphragmFlag;
        public SAPConstraintDiaphragm()
        {
        }
        public SAPConstraintDiaphragm(string name, StructList listNodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) : base(name, listNodes, axis, coordSys, replace)
        {
        }
    }
    public class SAPConstraintPlate : SAPConstraintAxis
    {
        public SAPConstraintPlate()
        {
        }
        public SAPConstraintPlate(string name, StructList listNodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) : base(name, listNodes, axis, coordSys, replace)
        {
        }
    }
    public class SAPConstraintBeam : SAPConstraintAxis
    {
        public SAPConstraintBeam()
        {
        }
        public SAPConstraintBeam(string name, StructList listNodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) : base(name, listNodes, axis, coordSys, replace)
        {
        }
    }
    public class SAPConstraintRod : SAPConstraintAxis
    {
        public SAPConstraintRod()
        {
        }
        public SAPConstraintRod(string name, StructList listNodes, SAPConstraintAxis.AXIS axis, IStructAxis coordSys, bool replace) : base(name, listNodes, axis, coordSys, replace)
        {
        }
    }
    /// <summary>
    /// Base for the constraint kinds described by six degree-of-freedom flags instead of an axis.
    /// </summary>
    public abstract class SAPConstraintBasis : SAPConstraint
    {
        /// <summary>
        /// Flags in the order x, y, z, xx, yy, zz, as the constructor fills them; the parameterless
        /// constructors leave all six false. The array is passed by ref, so the API call may write
        /// back into it.
        /// </summary>
        protected bool[] mConstraint = new bool[6];
        protected SAPConstraintBasis()
        {
        }
        protected SAPConstraintBasis(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(name, listNodes)
        {
            mConstraint = new bool[6] { x, y, z, xx, yy, zz };
        }
        internal override bool DefineInModel(cSapModel model)
        {
            string prefix = "";
            if (m_Model.IsEnabled || string.IsNullOrEmpty(m_Name))
                prefix = StringTable.sgk(4312) + mId.ToString() + StringTable.sgk(5731);
            string name = prefix + m_Name;
            // Any subclass not tested below, SAPConstraintLocal included, falls through to
            // SetLocal, which takes no coordinate system name. Only SetWeld also gets a tolerance,
            // read through the pattern variable w.
            int i = 1;
            if (this is SAPConstraintBody)
                i = model.ConstraintDef.SetBody(name, ref mConstraint, StringTable.sgk(5773));
            else if (this is SAPConstraintEqual)
                i = model.ConstraintDef.SetEqual(name, ref mConstraint, StringTable.sgk(5773));
            else if (this is SAPConstraintLine)
                i = model.ConstraintDef.SetLine(name, ref mConstraint, StringTable.sgk(5773));
            else if (this is SAPConstraintWeld w)
                i = model.ConstraintDef.SetWeld(name, ref mConstraint, w.mTolerance, StringTable.sgk(5773));
            else
                i = model.ConstraintDef.SetLocal(name, ref mConstraint);
            // Points are attached only when the definition call returned 0.
            if (i == 0)
                AssignPoints(model, name);
            return true;
        }
    }
    public class SAPConstraintLocal : SAPConstraintBasis
    {
        public SAPConstraintLocal()
        {
        }
        public SAPConstraintLocal(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(name, listNodes, x, y, z, xx, yy, zz)
        {
        }
    }
    public class SAPConstraintBody : SAPConstraintBasis
    {
        public SAPConstraintBody()
        {
        }
        public SAPConstraintBody(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(name, listNodes, x, y, z, xx, yy, zz)
        {
        }
    }
    public class SAPConstraintEqual : SAPConstraintBasis
    {
        public SAPConstraintEqual()
        {
        }
        public SAPConstraintEqual(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(name, listNodes, x, y, z, xx, yy, zz)
        {
        }
    }
    public class SAPConstraintLine : SAPConstraintBasis
    {
        public SAPConstraintLine()
        {
        }
        public SAPConstraintLine(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz) : base(name, listNodes, x, y, z, xx, yy, zz)
        {
        }
    }
    public class SAPConstraintWeld : SAPConstraintBasis
    {
        /// <summary>
        /// Tolerance passed to SetWeld; 0.01 unless set by the constructor or through this
        /// property.
        /// </summary>
        public double mTolerance { get { return muTolerance; } set { muTolerance = value; } }
        private double muTolerance = 0.01;
        public SAPConstraintWeld()
        {
        }
        public SAPConstraintWeld(string name, StructList listNodes, bool x, bool y, bool z, bool xx, bool yy, bool zz, double tolerance) : base(name, listNodes, x, y, z, xx, yy, zz)
        {
            mTolerance = tolerance;
        }
    }
}
