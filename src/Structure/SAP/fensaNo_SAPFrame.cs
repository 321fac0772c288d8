/*
 * Represents a SAP2000 frame element and its link subclass: it parses frames from space-separated
 * definition lines, writes them back as text, and pushes them into a live model through the
 * SAP2000 API. Parsing registers the frame in the model's frame table, resolves the end nodes and
 * section by name, and may return a frame that already exists. The parser, ToString and the Build
 * methods share a static last-section cache, which spans all instances and models. BakeToModel
 * makes sure both end points exist, creates or updates the frame, then applies meshing, axes,
 * releases, offsets, springs and other assignments in turn, mostly printing or ignoring failures
 * instead of aborting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using SAP2000v1;
using Rhino.Collections;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure;
using ZenviNia.Geometry;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Defines a Frame element
    /// </summary>
    public class SAPFrame : SAPElem, IStructBeam
    {
        /// <summary>
        /// Defines the auto meshing records
        /// </summary>
        public class AutoMesh
        {
            #region Variables
            /// <summary>
            /// Reported by ToString and true by default; the four-argument constructor leaves it
            /// unchanged.
            /// </summary>
            public bool Active = true;
            internal bool AtPoints = true;
            internal bool AtLines = true;
            /// <summary>
            /// Defaults to 3 segments; BakeToModel clamps a negative value to 0 before sending it.
            /// </summary>
            internal int NumSegments = 3;
            /// <summary>
            /// Defaults to 0; a negative value is likewise clamped to 0 at bake time.
            /// </summary>
            internal double MaxLength;
            #endregion
            #region Constructors
            public AutoMesh()
            {
            }

            public AutoMesh(bool atPoints, bool atLines, int numSegs, double maxLength)
            {
                AtPoints = atPoints;
                AtLines = atLines;
                NumSegments = numSegs;
                MaxLength = maxLength;
            }
            #endregion
            #region Methods
            public override string ToString()
            {
                // Puts a string-table label before each setting; MaxLength is formatted through
                // the ggBasic.niDOT provider rather than the current culture.
                return StringTable.sgk(11886) + Active.ToString() + StringTable.sgk(11964) + AtPoints.ToString() + StringTable.sgk(11989) + AtLines.ToString() + StringTable.sgk(12001) + NumSegments.ToString() + StringTable.sgk(12017) + MaxLength.ToString(ggBasic.niDOT);
            }
            #endregion
        }
        #region Static Variables
        /// <summary>
        /// Cosine of one degree, computed once by converting one degree to radians.
        /// </summary>
        internal static double OneDegreeCosine = Math.Cos(ggBasic.DEGREES_TO_RADIANS);
        internal static string PrimaryLabel = StringTable.sgk(12266);
        internal static string SecondaryLabel = StringTable.sgk(11797);
        internal static string TertiaryLabel = StringTable.sgk(11825);
        /// <summary>
        /// Static cache of the most recently resolved section, read and updated by ParseFromTokens,
        /// ToString and ResolveSectionName; being static, it is shared by every frame and every
        /// model in the process.
        /// </summary>
        private static string lastSectionName = "";
        /// <summary>
        /// Paired with lastSectionName; a cache hit needs the requested section index to equal this
        /// value.
        /// </summary>
        private static int lastSectionId = 0;
        #endregion
        /// <summary>
        /// Null makes BakeToModel turn auto meshing off for the frame; any instance turns it on
        /// with that instance's settings.
        /// </summary>
        public AutoMesh mAutoMesh = null;
        #region Variables
        /// <summary>
        /// Passed to SetInsertionPoint as its stiffness-transform flag.
        /// </summary>
        internal bool TransformFrameStiff = false;
        /// <summary>
        /// Left as NONE, no design procedure is sent; otherwise it indexes
        /// SAPElem.SapDesignProcedures to get the value passed to SAP2000.
        /// </summary>
        internal SAPElem.DESIGNPROCEDURE DesignProcedure = SAPElem.DESIGNPROCEDURE.NONE;
        /// <summary>
        /// Unset means a straight frame; a valid point makes BakeToModel define a curved frame
        /// through it and changes the marker ToString writes.
        /// </summary>
        internal Point3d CurvedAxisPoint = Point3d.Unset;
        /// <summary>
        /// Null leaves the output stations in SAP2000 untouched.
        /// </summary>
        internal StationsFrame OutputStations = null;
        /// <summary>
        /// Used as the insertion point only when the assigned section has no cardinal point of its
        /// own.
        /// </summary>
        internal SAPSect.Cardinal CardinalPoint = SAPSect.Cardinal.MID;
        internal StructPropSec.Section_Analysis PropertyModifier = null;
        internal List<SAPHingeAssign> HingeAssignments = new List<SAPHingeAssign>();
        /// <summary>
        /// Written only when present and not set to automatic offsets.
        /// </summary>
        internal SAPFrameEndLengthOffsets EndLengthOffsets = null;
        internal SAPLineSpring LineSpring = null;
        /// <summary>
        /// NaN means no limit; each finite limit switches on its own half of SetTCLimits.
        /// </summary>
        internal double TensionLimit = double.NaN;
        internal double CompressionLimit = double.NaN;
        /// <summary>
        /// Sent to SetLoadTransfer on every bake.
        /// </summary>
        public bool mTransferAreaLoads = true;
        /// <summary>
        /// setAtts appends to this list; BakeToModel sends one lateral bracing per entry.
        /// </summary>
        internal List<SAPFrameLateralBracing> LateralBracings = new List<SAPFrameLateralBracing>();
        #endregion
        #region Constructors
        /// <summary>
        /// Both element-based constructors fold any orientation type into the rotation angle right
        /// after base construction.
        /// </summary>
        internal SAPFrame(IStructElement st) : base(st)
        {
            LocalAxisRotation();
        }

        internal SAPFrame(IStructBeam st)
            : base(st)
        {
            LocalAxisRotation();
        }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public SAPFrame()
        { }
        /// <summary>
        /// The last two integers form the node-id array passed to the base, so j and pIx fill the
        /// two end slots.
        /// </summary>
        internal SAPFrame(int id, int i, int j, int pIx) : base(id, i, new int[] { j, pIx })
        {
            LocalAxisRotation();
        }
        /// <summary>
        /// Uses the same constructor arguments that ParseFromTokens uses before it fills in the
        /// node and section fields.
        /// </summary>
        internal static SAPFrame CreateWithId(int id)
        { return new SAPFrame(id, -1, -2, -3); }
        #endregion Constructors
        #region Static Methods

        /// <summary>
        /// Turns an orientation type into an equivalent rotation angle. It builds two scratch
        /// frames on the same nodes, one with the default orientation and one with this frame's
        /// type, measures the angle from the default Y axis to the oriented Y axis around the
        /// oriented X axis, and adds it in degrees. Resetting the type to 0 afterwards keeps the
        /// rotation from being applied twice.
        /// </summary>
        private void LocalAxisRotation()
        {
            int type = mOrientationType;
            if (type > 0)
            {
                SAPFrame frame1 = new SAPFrame(0, 0, NodeA, NodeB);
                SAPFrame frame2 = new SAPFrame(0, 0, NodeA, NodeB);
                frame2.mOrientationType = mOrientationType;
                Plane p1 = frame1.OrientationPlane();
                Plane p2 = frame2.OrientationPlane();
                double angle = BasicOpenNurbs.calcAngleBetweenVectors(p2.XAxis, p1.YAxis, p2.YAxis);
                mRotationAngle += angle * ggBasic.RADIANS_TO_DEGREES;
                mOrientationType = 0;
            }
        }
        /// <summary>
        /// Parses string defintion into SAPFrame assuming file is from SAP2000
        /// </summary>
        /// <param name="strDef">Content of file as string</param>
        /// <param name="sm">Model to which this obejct belongs</param>
        /// <returns>Parsed object</returns>
        internal static SAPFrame Parse(string strDef, StructureAnalysisModel sm)
        {
            // Splits on single spaces and hands the tokens to ParseFromTokens.
            List<string> list = ElementParser.splitOn(strDef, ' ');
            return ParseFromTokens(list, sm);
        }
        /// <summary>
        /// Returns null when the list is empty or the first token lacks the frame keyword.
        /// Otherwise it returns the frame registered under the parsed id, so parsing a line for an
        /// id that already belongs to a SAPFrame updates that frame in place.
        /// </summary>
        internal static SAPFrame ParseFromTokens(List<String> list, StructureAnalysisModel sm)
        {
            int max = list.Count;
            if (max < 1)
                return null;
            if (!(list[0].StartsWith(StringTable.sgk(9393), true, System.Globalization.CultureInfo.CurrentCulture)))
                return null;
            int id;
            // The characters after the first six form both the id and the name; a non-numeric name
            // gets the next free id from the frame table instead.
            if (!int.TryParse(list[0].Substring(6), out id))
                id = sm.AnalysisData.mFrames.getFreeCyc(1);
            SAPFrame f = new SAPFrame(id, -1, -2, -3);
            f.Name = list[0].Substring(6);
            // establishByID returns whatever element already holds the id; the new frame is added
            // explicitly only when that element is not a SAPFrame.
            SAPElem el = sm.AnalysisData.mFrames.establishByID(id, f);
            if (el is SAPFrame)
                f = (SAPFrame)el;
            else
                sm.AnalysisData.addFrame(f);
            int i;
            string str;
            // The keyword checks cascade within one pass. A match consumes its token and advances
            // x, so the next check looks at the following token, and a line in node I, node J,
            // section, angle order is read in a single iteration.
            for (int x = 1; x < max; x++)
            {
                if (list[x].StartsWith(StringTable.sgk(9402), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    str = list[x].Substring(7);
                    SapNode n = null;
                    // A numeric reference is tried as a table index first and accepted only if
                    // that node's name ends in the same digits. For example, token 12 picks node
                    // 12 only when its name ends in 12; otherwise the node is found or created by
                    // name.
                    if (int.TryParse(str, out i))
                    {
                        n = sm.AnalysisData.mSapNodes[i];
                        if (n != null && !n.Name.EndsWith(i.ToString()))
                            n = null;
                    }
                    if (n == null)
                        n = sm.AnalysisData.mSapNodes.establishByName(str);
                    if (n != null)
                        f.mNodeIds[0] = n.mId;
                    x++;
                    if (x >= max)
                        break;
                }
                if (list[x].StartsWith(StringTable.sgk(9410), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    str = list[x].Substring(7);
                    SapNode n = null;
                    if (int.TryParse(str, out i))
                    {
                        n = sm.AnalysisData.mSapNodes[i];
                        if (n != null && !n.Name.EndsWith(i.ToString()))
                            n = null;
                    }
                    if (n == null)
                        n = sm.AnalysisData.mSapNodes.establishByName(str);
                    if (n != null)
                        f.mNodeIds[1] = n.mId;
                    x++;
                    if (x >= max)
                        break;
                }
                if (list[x].StartsWith(StringTable.sgk(9425), true, System.Globalization.CultureInfo.CurrentCulture))
                {
                    string name = list[x].Substring(9);
                    // A cache hit needs a case-insensitive name match and a section of that name
                    // still at the cached index, which guards against a cache left over from
                    // another model.
                    if (string.Compare(name, lastSectionName, true) == 0 && sm.AnalysisData.mFrameSections[lastSectionId] != null && string.Compare(sm.AnalysisData.mFrameSections[lastSectionId].Name, name, true) == 0)
                        f.mPropId = lastSectionId;
                    else
                    {
                        // On a miss the table is searched by name. A found section refreshes the
                        // cache; a missing one leaves mPropId unchanged and only prints a message.
                        StructPropSec p = sm.AnalysisData.mFrameSections.getByName(name);
                        if (p != null)
                        {
                            f.mPropId = p.mId;
                            lastSectionId = p.mId;
                            lastSectionName = p.Name;
                        }
                        else
                            ggBasic.printMessage(StringTable.sgk(9449) + name + StringTable.sgk(9471) + f.mId.ToString() + StringTable.sgk(10003));
                    }
                    x++;
                    if (x >= max)
                        break;
                }
                if (list[x].StartsWith(StringTable.sgk(10001), true, System.Globalization.CultureInfo.CurrentCulture))
                    f.mRotationAngle = double.Parse(list[x].Substring(6), ggBasic.ni);
            }
            return f;
        }
        #endregion Statis Methods
        #region Methods
        /// <summary>
        /// Writes the id, both node ids, a curved-or-straight marker and the rotation angle, then
        /// the section name only for positive section indices, and finally the name.
        /// </summary>
        public override string ToString()
        {
            string str = StringTable.sgk(10074) + mId.ToString() + StringTable.sgk(10171) + mNodeIds[0].ToString() + StringTable.sgk(10176) + mNodeIds[1].ToString() + StringTable.sgk(10197) + (CurvedAxisPoint.IsValid ? StringTable.sgk(10213) : StringTable.sgk(10200)) + StringTable.sgk(10223) + mRotationAngle.ToString(ggBasic.niDOT);
            // This shares the static section cache with the parser. When the section index equals
            // the cached one, the cached name is substituted and written without another
            // lookup.
            if (mPropId > 0)
            {
                if (mPropId != lastSectionId)
                {
                    // A section index with no section behind it appends nothing and leaves the
                    // cache as it was.
                    ZenviNia.Structure.Props.StructPropSec p = m_Model.AnalysisData.mFrameSections[mPropId];
                    if (p != null)
                    {
                        // The name is written with one string-table substring replaced by another.
                        str += StringTable.sgk(10229) + p.Name.Replace(StringTable.sgk(10232), StringTable.sgk(9751));
                        lastSectionName = p.Name;
                        lastSectionId = mPropId;
                    }
                }
                else
                    str += StringTable.sgk(10229) + lastSectionName.Replace(StringTable.sgk(10232), StringTable.sgk(9751));
            }
            return str + StringTable.sgk(9797) + m_Name;
        }
        /// <summary>
        /// Writes the id and both node ids between fixed string-table fragments.
        /// </summary>
        internal string BuildDefinitionString()
        {
            return StringTable.sgk(9835) + mId.ToString() + StringTable.sgk(10476) + mNodeIds[0].ToString() + StringTable.sgk(10481) + mNodeIds[1].ToString() + StringTable.sgk(11020);
        }
        /// <summary>
        /// Returns an empty string when the rotation is exactly zero.
        /// </summary>
        internal string BuildLocalAxisString()
        {
            if (mRotationAngle != 0)
                return StringTable.sgk(11037) + mId.ToString() + StringTable.sgk(11043) + mRotationAngle.ToString(ggBasic.ni);
            return "";
        }
        /// <summary>
        /// Returns null, not an empty string, when no positive section index is set; if the index
        /// has no resolvable name, only the id part is returned.
        /// </summary>
        internal string BuildSectionString()
        {
            string str = null;
            if (mPropId > 0)
            {
                str = StringTable.sgk(11064) + mId.ToString();
                string secName = ResolveSectionName();
                if (!string.IsNullOrEmpty(secName))
                    str += StringTable.sgk(11080) + secName + StringTable.sgk(11104);
            }
            return str;
        }
        /// <summary>
        /// Answers from the static cache when the index matches; otherwise it looks the section up
        /// and refreshes the cache. An index with no section returns an empty string and leaves the
        /// cache untouched.
        /// </summary>
        internal string ResolveSectionName()
        {
            if (mPropId == lastSectionId)
                return lastSectionName;
            SAPSect sect = m_Model.AnalysisData.mFrameSections[mPropId];
            if (sect != null)
            {
                lastSectionName = sect.Name;
                lastSectionId = mPropId;
                return sect.Name;
            }
            return "";
        }
        /// <summary>
        /// A nonzero return counts as failure only for frames not already in SAP2000; for existing
        /// frames the error is ignored and true is returned.
        /// </summary>
        internal virtual bool AssignToGroup(cSapModel sapModel, string groupname)
        {
            int ret = sapModel.FrameObj.SetGroupAssign(Name, groupname, false, StructObj.ObjectItemType);
            if (ret != 0 && !mSapExists)
            {
                ggBasic.printMessage(StringTable.sgk(11142) + groupname + StringTable.sgk(10895) + Name);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Needs both end nodes in the model's node table. A frame already in SAP2000 is renamed if
        /// a rename is pending, reconnected when its end points differ, and given the section; a
        /// new frame is added by its two points. All later assignments use the name SAP2000
        /// returns. Returns false only when reading an existing frame's points fails or when adding
        /// a new frame fails.
        /// </summary>
        internal override bool BakeToModel(cSapModel sapModel, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            cFrameObj frame = sapModel.FrameObj;
            double forceScale = options.ScaleFactor, distScale = options.UnitFactor;
            string name = Name;
            string pointa = "", pointb = "";
            StructPropSec sapSec = m_Model.AnalysisData.mFrameSections[mPropId];
            // Fallback property name from the string table, used when mPropId has no section.
            string property = StringTable.sgk(10893);
            if (sapSec != null)
                property = sapSec.Name;
            SapNode n1 = m_Model.AnalysisData.mSapNodes[mNodeIds[0]];
            SapNode n2 = m_Model.AnalysisData.mSapNodes[mNodeIds[1]];
            bool bl = true;
            // A nonzero return from GetSpecialPoint is taken to mean the point is not in SAP2000
            // yet, so the node is merged in before the frame refers to it.
            if (sapModel.PointObj.GetSpecialPoint(n1.Name, ref bl) != 0)
                n1.MergeIntoModel(sapModel, null, null, forceScale, distScale);
            if (sapModel.PointObj.GetSpecialPoint(n2.Name, ref bl) != 0)
                n2.MergeIntoModel(sapModel, null, null, forceScale, distScale);
            if (mSapExists)
            {
                if (!(string.IsNullOrEmpty(m_SapNameToRename)))
                    frame.ChangeName(m_SapNameToRename, Name);
                int ret = frame.GetPoints(Name, ref pointa, ref pointb);
                if (ret != 0)
                {
                    ggBasic.printMessage(StringTable.sgk(10950) + name);
                    return false;
                }
                // Point names are compared without regard to case. Connectivity changes only when
                // either end differs, and a failed change is reported without stopping the bake.
                if ((string.Compare(pointa, n1.Name, true) != 0) || (string.Compare(pointb, n2.Name, true) != 0))
                {
                    ret = sapModel.EditFrame.ChangeConnectivity(name, n1.Name, n2.Name);
                    if (ret != 0)
                        ggBasic.printMessage(StringTable.sgk(10983) + name);
                    sapModel.View.RefreshView(0, false);
                }
                frame.SetSection(name, property, StructObj.ObjectItemType);
            }
            else
            {
                // AddByPoint may assign a different name, which comes back through the ref
                // argument and is copied into Name below.
                int retry = frame.AddByPoint(n1.Name, n2.Name, ref name, property, name);
                if (retry != 0)
                {
                    ggBasic.printMessage(StringTable.sgk(11520) + name);
                    return false;
                }
            }
            Name = name;
            // Without an AutoMesh record meshing is explicitly disabled; negative segment counts
            // and lengths are clamped to 0.
            if (mAutoMesh == null)
                frame.SetAutoMesh(name, false, false, false, 0, 0, StructObj.ObjectItemType);
            else
                frame.SetAutoMesh(name, true, mAutoMesh.AtPoints, mAutoMesh.AtLines, Math.Max(0, mAutoMesh.NumSegments), Math.Max(0, mAutoMesh.MaxLength), StructObj.ObjectItemType);
            // An orientation vector takes precedence over the rotation angle; the angle is sent
            // only when there is no valid vector and the angle is nonzero.
            Vector3d vec = mOrientationVector;
            if (vec.IsValid)
            {
                int[] axes = new int[2];
                string[] active = new string[2];
                double[] angles = new double[3] { vec.X, vec.Y, vec.Z };
                frame.SetLocalAxesAdvanced(name, true, 12, 3, StringTable.sgk(11556), ref axes, ref active, ref angles, StructObj.ObjectItemType);
            }
            else if (mRotationAngle != 0)
                frame.SetLocalAxes(name, mRotationAngle, StructObj.ObjectItemType);
            // Releases are written only if the current ones can be read and at least one of the
            // twelve flags differs from the desired ones, so frames whose releases already match
            // are left alone.
            if (mEndRelease != null)
            {
                StructElementRelease elA = mEndRelease[0];
                StructElementRelease elB = mEndRelease[1];
                bool[] curRA = new bool[6];
                bool[] curRB = new bool[6];
                bool[] curReleasesA = new bool[] { elA.x, elA.y, elA.z, elA.xx, elA.yy, elA.zz };
                bool[] curReleasesB = new bool[] { elB.x, elB.y, elB.z, elB.xx, elB.yy, elB.zz };
                double[] curStiffA = new double[6];
                double[] curStiffB = new double[6];
                int ret = frame.GetReleases(Name, ref curRA, ref curRB, ref curStiffA, ref curStiffB);
                if (ret == 0)
                {
                    if (curRA[0] != curReleasesA[0] || curRA[1] != curReleasesA[1] || curRA[2] != curReleasesA[2] || curRA[3] != curReleasesA[3] || curRA[4] != curReleasesA[4] || curRA[5] != curReleasesA[5] || curRB[0] != curReleasesB[0] || curRB[1] != curReleasesB[1] || curRB[2] != curReleasesB[2] || curRB[3] != curReleasesB[3] || curRB[4] != curReleasesB[4] || curRB[5] != curReleasesB[5])
                    {
                        // When both ends release everything except axial force, the pattern is
                        // replaced. End A releases its three rotations and end B only the two
                        // bending rotations, so shear stays fixed at both ends and torsion is
                        // released only at end A.
                        if (!elA.x && !elB.x && elA.y && elB.y && elA.z && elB.z && elA.xx && elB.xx && elA.yy && elB.yy && elA.zz && elB.zz)
                        {
                            curReleasesA = new bool[] { false, false, false, true, true, true };
                            curReleasesB = new bool[] { false, false, false, false, true, true };
                        }

                        // Partial-fixity stiffnesses come from each end release; a failed
                        // SetReleases is only reported.
                        curStiffA = elA.getStiffness();
                        curStiffB = elB.getStiffness();
                        ret = frame.SetReleases(Name, ref curReleasesA, ref curReleasesB, ref curStiffA, ref curStiffB, StructObj.ObjectItemType);
                        if (ret != 0)
                            ggBasic.printMessage(StringTable.sgk(11565) + Name + StringTable.sgk(11592));
                    }
                }
            }
            // The flags follow the NaN test. For example, TensionLimit NaN and CompressionLimit 5
            // send only the compression limit, as 5 times distScale.
            bool bci = !double.IsNaN(TensionLimit), bcj = !double.IsNaN(CompressionLimit);
            if (bci || bcj)
                frame.SetTCLimits(Name, bcj, CompressionLimit * distScale, bci, TensionLimit * distScale, StructObj.ObjectItemType);
            // Offsets stay zero unless an eccentricity vector has positive length; such a vector
            // is scaled by forceScale component by component.
            double[] cardinalOffset = new double[3] { 0, 0, 0 };
            double[] cardinalOffsetEnd = new double[3] { 0, 0, 0 };
            if (mEccentricityVectors != null)
            {
                if (mEccentricityVectors[0].Length > 0)
                    cardinalOffset = new double[3] { mEccentricityVectors[0].X * forceScale, mEccentricityVectors[0].Y * forceScale, mEccentricityVectors[0].Z * forceScale };
                if (mEccentricityVectors[1].Length > 0)
                    cardinalOffsetEnd = new double[3] { mEccentricityVectors[1].X * forceScale, mEccentricityVectors[1].Y * forceScale, mEccentricityVectors[1].Z * forceScale };
            }
            // Automatic offsets are left to SAP2000; only explicit lengths, scaled by forceScale,
            // are written together with the rigid zone factor.
            if (EndLengthOffsets != null && !EndLengthOffsets.AutoOffset)
                frame.SetEndLengthOffset(name, EndLengthOffsets.AutoOffset, EndLengthOffsets.Length1 * forceScale, EndLengthOffsets.Length2 * forceScale, EndLengthOffsets.RigidZoneFactor, StructObj.ObjectItemType);
            // A section's own cardinal point overrides the frame's. The enum value is raised by
            // one when sent, so the first enum member maps to 1.
            int refPoint = (int)CardinalPoint;
            if (sapSec != null && sapSec.IP != StructPropSec.CardinalPoint.NONE)
                refPoint = (int)SAPSect.ToCardinal(sapSec.IP);
            // An exception from SetInsertionPoint is caught and reported, and the bake continues.
            try
            {
                frame.SetInsertionPoint(name, refPoint + 1, false, TransformFrameStiff, ref cardinalOffset, ref cardinalOffsetEnd, StringTable.sgk(11556), StructObj.ObjectItemType);
            }
            catch (Exception)
            {
                ggBasic.printMessage(StringTable.sgk(11633) + name);
            }
            Guid gd = Guid;
            // An empty Guid is not written.
            if (gd != Guid.Empty)
                frame.SetGUID(name, gd.ToString());
            // Splits the arc into segments whose sagitta equals the model tolerance t, so each
            // segment spans 2·acos((R−t)/R). For R = 10 and t = 0.05 that is 2·acos(0.995), about
            // 0.2 rad, so a quarter circle (1.571 rad) gives 7.85 + 0.5, truncated to 8 segments.
            if (CurvedAxisPoint.IsValid)
            {
                ArcCurve ac = mAxisCurve as ArcCurve;
                double cosAngleExtraSpan = m_Model.LengthTolerance2;
                int numSegments = (int)((ac.AngleRadians / (2 * Math.Acos((ac.Radius - cosAngleExtraSpan) / ac.Radius))) + 0.5);
                frame.SetCurved(name, 2, CurvedAxisPoint.X * forceScale, CurvedAxisPoint.Y * forceScale, CurvedAxisPoint.Z * forceScale, "", 0, numSegments, StringTable.sgk(11556));
            }
            frame.SetLoadTransfer(name, mTransferAreaLoads, StructObj.ObjectItemType);
            if (LineSpring != null)
            {
                SAPLineSpring spring = LineSpring;
                double[] factors = new double[] { 1, 0, 0 };
                // When useSiScale is set, stiffness is multiplied by forceScale squared times
                // distScale. The enum values are raised by one, and directionNegative flips the
                // sign of the direction code. A nonzero result is only reported.
                int eRet = frame.SetSpring(name, (int)spring.springKind, spring.stiffness * (spring.useSiScale ? forceScale * forceScale * distScale : 1), ((int)spring.springType) + 1, spring.linkName, ((int)spring.localAxisType) + 1, ((int)spring.direction + 1) * (spring.directionNegative ? -1 : 1), spring.localAngle, ref factors, spring.angle, spring.replace, spring.label, StructObj.ObjectItemType);
                if (eRet != 0)
                    ggBasic.printMessage(StringTable.sgk(11681) + Name);
            }
            if (DesignProcedure != SAPElem.DESIGNPROCEDURE.NONE)
            {
                int procedure = SAPElem.SapDesignProcedures[(int)DesignProcedure];
                frame.SetDesignProcedure(name, procedure, StructObj.ObjectItemType);
            }
            // A NaN MaxSpacing selects mode 2 with the fixed value 0.5; otherwise mode 1 is sent
            // with the spacing scaled by forceScale. Both boolean options are sent negated.
            if (OutputStations != null)
                frame.SetOutputStations(name, double.IsNaN(OutputStations.MaxSpacing) ? 2 : 1, double.IsNaN(OutputStations.MaxSpacing) ? 0.5 : OutputStations.MaxSpacing * forceScale, OutputStations.MinStations, !OutputStations.IntersectionsWithOtherElements, !OutputStations.ConcentratedLoadLocations, StructObj.ObjectItemType);
            // Uniform bracing sends load type 2 and point bracing sends 1; the location enum is
            // raised by one. The local named abs carries relativeDistance: when it is set,
            // distances go unscaled, otherwise they are scaled by forceScale.
            foreach (SAPFrameLateralBracing lb in LateralBracings)
            {
                int loadType = lb.uniformBracing ? 2 : 1;
                int dirLbType = 1 + (int)lb.location;
                bool abs = lb.relativeDistance;
                double dist1 = lb.mDistance1 * (abs ? 1 : forceScale);
                double dist2 = lb.mDistance2 * (abs ? 1 : forceScale);
                frame.SetLateralBracing(name, loadType, dirLbType, dist1, dist2, abs, StructObj.ObjectItemType);
            }
            StructPropSec.Section_Analysis mod = PropertyModifier;
            if (mod != null)
            {
                // Eight modifiers in a fixed order: axial area, two shears, torsion, two inertias,
                // mass and weight.
                double[] mods = new double[] { mod.mAreaAxial, mod.mShear2, mod.mShear3, mod.mTorsion, mod.mInertia2, mod.mInertia3, mod.mMass, mod.mWeight };
                frame.SetModifiers(name, ref mods, eItemType.Objects);
            }
            // Returns true even when individual assignments made after creation failed.
            return true;
        }
        #endregion Methods
        #region Inherited Methods
        /// <summary>
        /// Cardinal point of this element
        /// </summary>
        internal override ZenviNia.Ifc.IfcCardinalPointReference CardinalPointReference { get { return SAPSect.ToIfcCardinalPoint(CardinalPoint); } }
        /// <summary>
        /// Copies the curve attributes onto this frame; bracings are appended, so repeated calls
        /// accumulate entries.
        /// </summary>
        internal override void setAtts(StructElem.StructCurveElemAtts atts)
        {
            base.setAtts(atts);
            StructElem.StructCurveElemAtts sap = atts;
            mAutoMesh = sap.mAutoMesh;
            TransformFrameStiff = sap.mTransformFrameStiff;
            LineSpring = sap.mLineSpring;
            mTransferAreaLoads = sap.mTransformAreaLoads;
            DesignProcedure = sap.mDesignProcedure;
            OutputStations = sap.mFrameStations;
            PropertyModifier = sap.mPropertyModifier;
            EndLengthOffsets = sap.mEndOffsets;
            LateralBracings.AddRange(sap.mBracing);
        }

        /// <summary>
        /// Analysis Section Name
        /// </summary>
        public string AnalysisSection { get { return ResolveSectionName(); } }
        /// <summary>
        /// Both endpoint accessors return null when the frame has no model; otherwise they index
        /// the node table by the stored node id.
        /// </summary>
        public StructNode PointA()
        {
            if (m_Model == null)
                return null;
            return m_Model.AnalysisData.mSapNodes[NodeA];
        }
        public StructNode PointB()
        {
            if (m_Model == null)
                return null;
            return m_Model.AnalysisData.mSapNodes[NodeB];
        }
        #endregion Inherited Methods
    }
    /// <summary>
    /// Defines an SAP 2000 Link element
    /// </summary>
    public class SAPLink : SAPFrame
    {
        #region Constructors
        public SAPLink() { }
        internal SAPLink(int id, int i, int j, int pIx) : base(id, i, j, pIx)
        { }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Unlike SAPFrame.ToString, it skips the section cache, writes no curvature marker or
        /// name, and appends the section whenever the index resolves, with no positive-index check.
        /// </summary>
        public override string ToString()
        {
            string str = StringTable.sgk(4489) + mId.ToString() + StringTable.sgk(4518) + mNodeIds[0].ToString() + StringTable.sgk(4523) + mNodeIds[1].ToString() + StringTable.sgk(4528) + mRotationAngle.ToString(ggBasic.ni);
            ZenviNia.Structure.Props.StructPropSec p = m_Model.AnalysisData.mFrameSections[mPropId];
            if (p != null)
                str += StringTable.sgk(4550) + p.Name.Replace(StringTable.sgk(4553), StringTable.sgk(4567));
            return str;
        }
        /// <summary>
        /// Same failure rule as the frame version, applied through the link object API.
        /// </summary>
        internal override bool AssignToGroup(cSapModel sapModel, string groupname)
        {
            int ret = sapModel.LinkObj.SetGroupAssign(Name, groupname, false, StructObj.ObjectItemType);
            if (ret != 0 && !mSapExists)
            {
                ggBasic.printMessage(StringTable.sgk(4407) + groupname + StringTable.sgk(4428) + Name);
                return false;
            }
            return true;
        }
        /// <summary>
        /// A missing second node makes this a grounded single-joint link: the second point name is
        /// passed empty and the ground flag is set. After creation only the axes and the Guid are
        /// applied; returns false only if the link cannot be added.
        /// </summary>
        internal override bool BakeToModel(cSapModel sapModel, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double forceScale = options.ScaleFactor, distScale = options.UnitFactor;
            string name = Name;

            StructPropSec sapSec = m_Model.AnalysisData.mFrameSections[mPropId];
            string property = StringTable.sgk(4426);
            if (sapSec != null)
                property = sapSec.Name;
            SapNode n1 = m_Model.AnalysisData.mSapNodes[mNodeIds[0]];
            SapNode n2 = m_Model.AnalysisData.mSapNodes[mNodeIds[1]];
            bool bl = true;
            if (sapModel.PointObj.GetSpecialPoint(n1.Name, ref bl) != 0)
                n1.MergeIntoModel(sapModel, null, null, forceScale, distScale);
            bool ground = false;
            if (n2 == null)
                ground = true;
            else
            {
                if (sapModel.PointObj.GetSpecialPoint(n2.Name, ref bl) != 0)
                    n2.MergeIntoModel(sapModel, null, null, forceScale, distScale);
            }
            if (sapModel.LinkObj.AddByPoint(n1.Name, ground ? "" : n2.Name, ref name, ground, property, name) != 0)
            {
                ggBasic.printMessage(StringTable.sgk(4445) + name);
                return false;
            }
            Name = name;
            Vector3d vec = mOrientationVector;
            // The orientation vector is used only for two-joint links; otherwise a rotation is
            // sent when its magnitude exceeds 0.001.
            if (!ground && vec.IsValid)
            {
                int[] axes = new int[2];
                string[] active = new string[2];
                double[] angles = new double[3] { vec.X, vec.Y, vec.Z };
                // The same vector and arrays are passed for both sets of advanced axes.
                sapModel.LinkObj.SetLocalAxesAdvanced(name, true, 3, StringTable.sgk(4468), ref axes, ref active, ref angles, 12, 3, StringTable.sgk(4468), ref axes, ref active, ref angles, StructObj.ObjectItemType);
            }
            else if (Math.Abs(mRotationAngle) > 0.001)
                sapModel.LinkObj.SetLocalAxes(name, mRotationAngle, StructObj.ObjectItemType);
            if (Guid != Guid.Empty)
                sapModel.FrameObj.SetGUID(name, Guid.ToString());
            return true;
        }
        /// <summary>
        /// Returns the element id, whatever document is given.
        /// </summary>
        internal override int GetObjectId(RhinoDoc doc)
        {
            return mId;
        }
        /// <summary>
        /// Reports a user-defined IFC structural curve member type and supplies the predefined-type
        /// text through predType.
        /// </summary>
        internal override Ifc.IfcStructuralCurveMemberTypeEnum ifcCurveMemberType(ref string predType)
        {
            predType = StringTable.sgk(4565);
            return Ifc.IfcStructuralCurveMemberTypeEnum.USERDEFINED;
        }
        #endregion Methods
    }
}
