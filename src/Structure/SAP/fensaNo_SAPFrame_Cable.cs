/*
 * Adds a cable element that reuses the frame's node and section data but bakes into SAP2000
 * through the cable object API, plus an attribute record holding the same cable settings. Baking
 * makes sure both end points exist, adds the cable between them, then sends type, segment count,
 * value, weight, load and the two flags with SetCableData. Group assignment follows the frame's
 * failure rule, but goes through the cable object.
 */
using Rhino;
using SAP2000v1;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Elements;

internal class SAPCable : SAPFrame
{
    /// <summary>
    /// Sent raised by one, so the first enum member becomes 1 in SetCableData.
    /// </summary>
    internal SAPCableType cableType;
    internal double cableValue = 0;
    internal double cableWeight = 0;
    internal double cableLoad = 0;
    internal bool useDeformedGeometry = true;
    /// <summary>
    /// Both flags pass unchanged as the last two SetCableData arguments.
    /// </summary>
    internal bool modelUsingFrames = false;
    internal int numSegments = 3;
    #region Constructors
    public SAPCable() { }
    /// <summary>
    /// i and j fill the node slots through the base constructor; the argument order here is type,
    /// numSegs, val, which differs from SAPCableAtts.
    /// </summary>
    internal SAPCable(int id, int i, int j, SAPCableType type, int numSegs, double val, double weight, double load, bool deform, bool frame) : base(id, -1, i, j)
    {
        cableType = type;
        cableValue = val;
        cableWeight = weight;
        cableLoad = load;
        useDeformedGeometry = deform;
        modelUsingFrames = frame;
        numSegments = numSegs;
    }
    #endregion Constructors
    internal override bool BakeToModel(cSapModel sapModel, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
    {
        double forceScale = options.ScaleFactor, distScale = options.UnitFactor;
        string name = Name;

        StructPropSec sapSec = m_Model.AnalysisData.mFrameSections[mPropId];
        // Fallback property name, a string-table prefix followed by the section index, used when
        // no section exists at that index.
        string property = StringTable.sgk(4560) + mPropId.ToString();
        if (sapSec != null)
            property = sapSec.Name;
        SapNode n1 = m_Model.AnalysisData.mSapNodes[mNodeIds[0]];
        SapNode n2 = m_Model.AnalysisData.mSapNodes[mNodeIds[1]];
        bool bl = true;
        if (sapModel.PointObj.GetSpecialPoint(n1.Name, ref bl) != 0)
            n1.MergeIntoModel(sapModel, null, null, forceScale, distScale);
        if (sapModel.PointObj.GetSpecialPoint(n2.Name, ref bl) != 0)
            n2.MergeIntoModel(sapModel, null, null, forceScale, distScale);
        // Returns false when the cable cannot be added; the result of SetCableData is not checked.
        if (sapModel.CableObj.AddByPoint(n1.Name, n2.Name, ref name, property, name) != 0)
        {
            ggBasic.printMessage(StringTable.sgk(4570) + name);
            return false;
        }
        // Uses the name returned by AddByPoint before it is copied into Name.
        sapModel.CableObj.SetCableData(name, (int)(cableType + 1), numSegments, cableValue, cableWeight, cableLoad, useDeformedGeometry, modelUsingFrames);
        Name = name;
        return true;
    }
    internal override bool AssignToGroup(cSapModel sapModel, string groupname)
    {
        // A nonzero return counts as failure only for cables not already in SAP2000.
        int ret = sapModel.CableObj.SetGroupAssign(Name, groupname, false, StructObj.ObjectItemType);
        if (ret != 0 && !mSapExists)
        {
            ggBasic.printMessage(StringTable.sgk(4606) + groupname + StringTable.sgk(4111) + Name);
            return false;
        }
        return true;
    }
}

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Defines the attributes for a cable
    /// </summary>
    public class SAPCableAtts
    {
        #region Variables
        public SAPCableType mType;
        public double mVal;
        public double mWeight;
        public double mLoad;
        public double mTol;
        public bool mFrame;
        public int mNumSegs = 3;
        public bool mDeform = true;
        public int mLoNode = 1;
        public int mLoElem = 1;
        #endregion Variables
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SAPCableAtts()
        { }
        #endregion Constructors
        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        public SAPCableAtts(SAPCableType type, double val, int numSegs, double weight, double load, bool deform, bool frame, int loNode, int loElem, double tol)
        {
            // Parameters come in the order type, val, numSegs, weight, load, deform, frame,
            // loNode, loElem, tol; with the default constructor mTol keeps the language default of
            // 0.
            mType = type;
            mVal = val;
            mNumSegs = numSegs;
            mWeight = weight;
            mLoad = load;
            mTol = tol;
            mDeform = deform;
            mFrame = frame;
            mLoNode = loNode;
            mLoElem = loElem;
        }
    }
}
