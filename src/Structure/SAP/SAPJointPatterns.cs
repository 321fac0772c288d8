/*
 * Joint patterns for the analysis model. JointPattern defines a named pattern, and
 * JointPatternByXYZ keeps the group, pattern name, three coordinate values, a value and a
 * restriction that it passes to PointObj.SetPatternByXYZ. Both report success when the API call
 * returns 0.
 */
using SAP2000v1;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.Structure.SAP
{
    public class JointPattern : StructObj
    {
        public JointPattern() : base() { }
        public JointPattern(string name) : base (0, name) { }
        public JointPattern(int id, string name) : base(id, name) { }
        internal bool CreatePatternInModel(cSapModel model)
        {
            return model.PatternDef.SetPattern(m_Name) == 0;
        }
    }

    public class JointPatternByXYZ : StructObj
    {
        
        private string mGroupName = StringTable.sgk(11301);
        private string mPatternName = "";
        private double mX = 0, mY = 0, mZ = 0, mValue = 0;
        /// <summary>
        /// Passed as its enum number: AllValues 0, ZeroNegativeValues 1, ZeroPositiveValues 2.
        /// </summary>
        private Restriction mRestriction = Restriction.AllValues;
        private eItemType mItemType = StructObj.GroupItemType;

        public JointPatternByXYZ() : base() { }
        public enum Restriction { AllValues, ZeroNegativeValues, ZeroPositiveValues}
        /// <summary>
        /// Only the pattern's name is kept. The group becomes SAP_RGRID, and the next constructor
        /// replaces it with its own group name.
        /// </summary>
        public JointPatternByXYZ(int id, JointPattern pattern, double x, double y, double z, double val, Restriction restriction) : base (id, "") 
        {
            mGroupName = SAP_RGRID;
            mPatternName = "";
            mItemType = StructObj.GroupItemType;
            mPatternName = pattern.Name;
            mX = x;
            mY = y;
            mZ = z;
            mValue = val;
            mRestriction = restriction;
        }
        public JointPatternByXYZ(int id, string groupName, JointPattern pattern, double x, double y, double z, double val, Restriction restriction)
            : this(id, pattern, x, y, z, val, restriction) 
        {
            mGroupName = groupName;
            mItemType = StructObj.GroupItemType;
        }

        internal bool ApplyToModel(cSapModel model)
        {
            return model.PointObj.SetPatternByXYZ(mGroupName, mPatternName, mX, mY, mZ, mValue, mItemType, (int)mRestriction, false) == 0;
        }
    }
}
