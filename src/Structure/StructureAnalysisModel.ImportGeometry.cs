/*
 * Reads the geometry and load definitions of an open SAP2000 model through its API
 * (SapObject.SapModel) and stores them in the AnalysisData collections. Nodes must be imported
 * before ImportElements runs, because frames, links and areas find their nodes by name in
 * AnalysisData.mNodes. Each node, frame and link takes its numeric id from its name. Objects whose
 * number cannot be parsed, or whose slot is already taken, are kept aside and later given free ids
 * with getFreeCyc, and each collection is compacted at the end. An exception for one object is
 * appended to the errors list, so the rest of the import goes on.
 */
using System;
using System.Linq;

namespace ZenviNia.Structure
{
    /// <summary>Class to store a StructureModel, which contains geometry, loading information and results from structural analysis created in a 3rd party platform such as SAP2000 </summary>
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Lists every point object and reads its coordinates in the coordinate system given by
        /// StringTable.sgk(8293). It builds a NodeRecord with the scaled position, restraint and
        /// spring data, and places it at its parsed id or defers it. Returns true even when the
        /// name list cannot be read.
        /// </summary>
        private bool ImportNodes(ScaleFactors sf, StructObj.STATUS status, System.Collections.Generic.List<string> errors)
        {
            // GetNameList fills number and names by reference, so the one-element array only
            // serves as the initial buffer.
            string[] names = new string[1];
            int number = 0;
            System.Collections.Generic.List<NodeRecord> tmpPoints = new System.Collections.Generic.List<NodeRecord>();
            // The API returns 0 on success; any other code skips straight to placing deferred
            // nodes, with nothing new collected.
            if (SapObject.SapModel.PointObj.GetNameList(ref number, ref names) == 0)
            {
                for (int i = 0; i < number; i++)
                {
                    string s = (string)names.GetValue(i);
                    try
                    {
                        double x = 0, y = 0, z = 0;
                        if (SapObject.SapModel.PointObj.GetCoordCartesian(s, ref x, ref y, ref z, StringTable.sgk(8293)) == 0)
                        {
                            int tmpNum;
                            // The id is the run of digits right after the five-character prefix.
                            // "Point12a" gives "12" and so 12, while a bare "Point" gives an empty
                            // string, which fails to parse and gives -1. A name like "7" parses
                            // directly to 7, and "A3" gives -1.
                            if (s.StartsWith("Point"))
                            {
                                string substring = "";
                                for (int k = 5; k < s.Length; k++)
                                {
                                    char c = s[k];
                                    if (!char.IsDigit(c))
                                        break;
                                    substring += c;
                                }
                                if (!int.TryParse(substring, out tmpNum))
                                    tmpNum = -1;
                            }
                            else
                            {
                                if (!int.TryParse(s, out tmpNum))
                                    tmpNum = -1;
                            }
                            // Coordinates are multiplied by ScaleLength; with ScaleLength 1000, x
                            // = 2.5 becomes 2500. The SAP name is kept in mName so elements can
                            // later resolve their nodes with getByName.
                            NodeRecord node = new NodeRecord(tmpNum, new Rhino.Geometry.Point3d(x * sf.ScaleLength, y * sf.ScaleLength, z * sf.ScaleLength)) { mName = s, Status = status };

                            // Restraints are set only when the call succeeds and returns exactly
                            // six flags, which are passed in order to StructNodeRestraint.
                            bool[] restraint = new bool[6];
                            if (SapObject.SapModel.PointObj.GetRestraint(s, ref restraint) == 0 && restraint.Length == 6)
                                node.structRestraint = new StructNodeRestraint((bool)restraint.GetValue(0), (bool)restraint.GetValue(1), (bool)restraint.GetValue(2), (bool)restraint.GetValue(3), (bool)restraint.GetValue(4), (bool)restraint.GetValue(5));
                            double[] spring = new double[6];
                            if (SapObject.SapModel.PointObj.GetSpring(s, ref spring) == 0 && spring.Length == 6)
                            {
                                // Every spring value is multiplied by ScaleMoment / ScaleLength;
                                // for example, ScaleMoment 2 and ScaleLength 4 give a factor of
                                // 0.5.
                                double scale = sf.ScaleMoment / sf.ScaleLength;
                                node.structSupport = new StructNodeSupport((double)spring.GetValue(0) * scale, (double)spring.GetValue(1) * scale, (double)spring.GetValue(2) * scale, (double)spring.GetValue(3) * scale, (double)spring.GetValue(4) * scale, (double)spring.GetValue(5) * scale);
                            }
                            // The -1 test runs first, so the indexer is never called with -1. A
                            // node goes to its parsed slot only if that slot is empty; otherwise
                            // it waits in tmpPoints.
                            if (tmpNum != -1 && AnalysisData.mNodes[tmpNum] == null)
                                AnalysisData.addNode(node);
                            else
                                tmpPoints.Add(node);
                        }
                    }
                    catch (Exception e)
                    { errors.Add("Error importing node " + e.Message);}
                }
            }
            // Deferred nodes get ids from getFreeCyc. Each id returned is passed back as the start
            // of the next search, beginning from 1.
            int cyc = 1;
            for (int i = 0; i < tmpPoints.Count; i++)
            {
                NodeRecord node = tmpPoints[i];
                cyc = node.mId = AnalysisData.mNodes.getFreeCyc(cyc);
                AnalysisData.mNodes.Add(node);
            }
            // Compacted once, after every node, direct or deferred, has been added.
            AnalysisData.mNodes.compact();
            return true;
        }
        /// <summary>
        /// Imports frames and links first, then areas, both of which need the nodes already loaded,
        /// and then calls ImportNoOp. The results of the three calls are not checked.
        /// </summary>
        private bool ImportElements(ScaleFactors sf, StructObj.STATUS status, ImportOptions impOpts, System.Collections.Generic.List<string> errors)
        {
            ImportFramesAndLinks(sf, status, impOpts, errors);
            ImportAreas(sf, status, errors);
            ImportNoOp(sf, status);
            return false;
        }
        /// <summary>
        /// Imports every frame object and then every link object into mStructFrames. It sets ids,
        /// GUIDs, end nodes, sections, local axes, insertion offsets, releases and, if asked,
        /// property modifiers. Frames and links with an unusable or taken id share the same
        /// deferred list and are numbered at the end.
        /// </summary>
        private bool ImportFramesAndLinks(ScaleFactors sf, StructObj.STATUS status, ImportOptions impOpts, System.Collections.Generic.List<string> errors)
        {
            int tmpNumber = 0;
            string[] names = new string[1];
            int num = 0;
            SAP2000v1.cSapModel model = SapObject.SapModel;
            SAP2000v1.cFrameObj frames = model.FrameObj;
            // Declared outside the loops and reused as by-ref buffers for every API call; name
            // stays in scope so the catch block can report which object failed.
            string name = "", guid = "", name1 = "", name2 = "", sectionName = "", floorName = "";
            // Holds both frames and links, since an SAPLink is also stored as an SAPFrame here.
            System.Collections.Generic.List<SAP.SAPFrame> tmpBmC = new System.Collections.Generic.List<SAP.SAPFrame>();
            if (frames.GetNameList(ref num, ref names) == 0)
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    if (string.IsNullOrEmpty(name))
                        continue;
                    try
                    {
                        // Same digit-run rule as for nodes, with a seven-character prefix:
                        // "Element15" gives 15, and "Element" alone gives -1.
                        if (name.StartsWith("Element"))
                        {
                            string substring = "";
                            for (int k = 7; k < name.Length; k++)
                            {
                                char c = name[k];
                                if (!char.IsDigit(c))
                                    break;
                                substring += c;
                            }
                            if (!int.TryParse(substring, out tmpNumber))
                                tmpNumber = -1;
                        }
                        else
                        {
                            if (!int.TryParse(name, out tmpNumber))
                                tmpNumber = -1;
                        }
                        // The mStructureModel back-reference is set through a StructObj cast so
                        // the frame belongs to this model.
                        SAP.SAPFrame frame = new SAP.SAPFrame(tmpNumber, -2, -3, -4);
                        ((StructObj)frame).mStructureModel = this;
                        frame.mName = name;
                        frame.Status = status;

                        // A GUID string that is empty or fails to parse is ignored, and the frame
                        // keeps its default Guid.
                        if (frames.GetGUID(name, ref guid) == 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(guid))
                                    frame.Guid = new System.Guid(guid);
                            }
                            catch (Exception) { }
                        }
                        // End node names are resolved to node ids. A name with no matching node is
                        // only printed, and that mPIndex entry keeps whatever value the
                        // constructor gave it.
                        if (frames.GetPoints(name, ref name1, ref name2) == 0)
                        {
                            NodeRecord node = AnalysisData.mNodes.getByName(name1);
                            if (node == null)
                                ggBasic.printMessage("Could not find node: " + name1);
                            else
                                frame.mPIndex[0] = node.mId;
                            node = AnalysisData.mNodes.getByName(name2);
                            if (node == null)
                                ggBasic.printMessage("Could not find node: " + name2);
                            else
                                frame.mPIndex[1] = node.mId;
                        }

                        // A section is assigned only when the name differs, ignoring case, from
                        // StringTable.sgk(8971). An unknown name creates a new SAPSect at
                        // getFreeIndex(1) with mSapMaterial false, so later frames with the same
                        // name find and reuse it.
                        if (frames.GetSection(name, ref sectionName, ref floorName) == 0 && string.Compare(sectionName, StringTable.sgk(8971), true) != 0)//section given
                        {
                            SAP.SAPSect section = AnalysisData.mSections.getByName(sectionName);
                            if (section != null)
                                frame.mSectionIndex = section.mId;
                            else
                            {
                                section = new SAP.SAPSect(AnalysisData.mSections.getFreeIndex(1), sectionName, "");
                                section.mSapMaterial = false;
                                section.Status = status;
                                frame.mSectionIndex = section.mId;
                                AnalysisData.mSections.Add(section);
                            }
                        }
                        double localAxesOrientation = 0;
                        bool advanced = true;
                        // In simple mode the angle is stored directly as mBetaAngle. In advanced
                        // mode, only the case with typeN true and axType 2 sets an orientation.
                        if (frames.GetLocalAxes(name, ref localAxesOrientation, ref advanced) == 0)
                        {
                            if (advanced)
                            {
                                bool typeN = true;
                                int plane = 0, axType = 0;
                                string PPoint = "";
                                int[] localPlanes = new int[0];
                                string[] localPlanePoints = new string[0];
                                double[] angles = new double[0];
                                if (frames.GetLocalAxesAdvanced(name, ref typeN, ref plane, ref axType, ref PPoint, ref localPlanes, ref localPlanePoints, ref angles) == 0)
                                {
                                    if (typeN && axType == 2)
                                    {
                                        // Each of the two plane points is a named node, or the
                                        // midpoint of the frame axis if the name is empty. A name
                                        // with no matching node leaves the point Unset, and then
                                        // no orientation is set.
                                        string ppoint1 = (string)localPlanePoints.GetValue(0), ppoint2 = (string)localPlanePoints.GetValue(1);
                                        var crvPlane = frame.axisLine();
                                        Rhino.Geometry.Point3d p1 = Rhino.Geometry.Point3d.Unset;
                                        if (string.IsNullOrEmpty(ppoint1))
                                            p1 = (crvPlane.From + crvPlane.To) / 2;
                                        else
                                        {
                                            var node = AnalysisData.mNodes[ppoint1];
                                            if (node != null)
                                                p1 = node.Point;
                                        }
                                        Rhino.Geometry.Point3d p2 = Rhino.Geometry.Point3d.Unset;
                                        if (string.IsNullOrEmpty(ppoint2))
                                            p2 = (crvPlane.From + crvPlane.To) / 2;
                                        else
                                        {
                                            var node = AnalysisData.mNodes[ppoint2];
                                            if (node != null)
                                                p2 = node.Point;
                                        }
                                        if (p1.IsValid && p2.IsValid)
                                        {
                                            // The vector between the two points is used as the
                                            // normal directly when plane is 12; for any other
                                            // value it is crossed with the axis unit tangent. For
                                            // example, tangent (1,0,0) and p1 - p2 = (0,1,0) give
                                            // the normal (0,0,1).
                                            Rhino.Geometry.Vector3d normal = p1 - p2;
                                            if (plane != 12)
                                                normal = Rhino.Geometry.Vector3d.CrossProduct(crvPlane.UnitTangent, normal);
                                            frame.setOrientation(normal, localAxesOrientation);
                                        }
                                    }
                                }
                            }
                            else
                                frame.mBetaAngle = localAxesOrientation;
                        }
                        // The return code of GetInsertionPoint is not checked, so on failure the
                        // zero defaults are used.
                        int pattern = 0;
                        bool end0 = false, end1 = false;
                        string distType = "";
                        double[] pD = new double[3], plD = new double[3];
                        frames.GetInsertionPoint(name, ref pattern, ref end0, ref end1, ref pD, ref plD, ref distType);

                        // The SAP cardinal-point number is shifted down by one to index the
                        // Cardinal enum; for example, 10 maps to enum value 9.
                        frame.CardinalPoint = (SAP.SAPSect.Cardinal)(pattern - 1);
                        // Offsets at end I (pD) and end J (plD) are scaled to model length.
                        // Eccentricity vectors are stored only if some scaled component is larger
                        // than 0.0001 in absolute value; all-zero offsets leave
                        // mEccentricityVectors untouched.
                        double tol = .0001;
                        double x = pD[0] * sf.ScaleLength;
                        double y = pD[1] * sf.ScaleLength;
                        double z = pD[2] * sf.ScaleLength;
                        double x1 = plD[0] * sf.ScaleLength;
                        double y1 = plD[1] * sf.ScaleLength;
                        double z1 = plD[2] * sf.ScaleLength;
                        if (Math.Abs(x) > tol || Math.Abs(y) > tol || Math.Abs(z) > tol || Math.Abs(x1) > tol || Math.Abs(y1) > tol || Math.Abs(z1) > tol)
                            frame.mEccentricityVectors = new Rhino.Geometry.Vector3d[] { new Rhino.Geometry.Vector3d(x, y, z), new Rhino.Geometry.Vector3d(x1, y1, z1) };
                        // The frame is placed at its parsed id, or deferred if the id is -1 or
                        // already used. Releases and modifiers are assigned to this same frame
                        // object afterwards.
                        if (tmpNumber == -1 || AnalysisData.mStructFrames[tmpNumber] != null)
                            tmpBmC.Add(frame);
                        else
                            AnalysisData.addFrame(frame);
                        bool[] pi = new bool[0], pj = new bool[0];
                        double[] startValue = new double[0], endValue = new double[0];
                        if (frames.GetReleases(name, ref pi, ref pj, ref startValue, ref endValue) == 0)
                        {
                            if (pi[0] || pi[1] || pi[2] || pi[3] || pi[4] || pi[5] || pj[0] || pj[1] || pj[2] || pj[3] || pj[4] || pj[5])
                            {
                                frame.mEndRelease = new Elements.StructElementRelease[2];
                                frame.mEndRelease[0] = new Elements.StructElementRelease(pi[0], pi[1], pi[2], pi[3], pi[4], pi[5]);
                                frame.mEndRelease[1] = new Elements.StructElementRelease(pj[0], pj[1], pj[2], pj[3], pj[4], pj[5]);
                            }
                        }

                        // Modifiers are read only for conversion imports. They are stored only if
                        // the API returns eight values and at least one differs from 1.0 by more
                        // than 0.000001. All ones leave PropertyModifier unset, while a single 0.5
                        // stores all eight.
                        if (impOpts.ImportForConversion)
                        {
                            double tol1 = .000001;
                            double[] modifiers = new double[0];
                            if (frames.GetModifiers(name, ref modifiers) == 0 && modifiers.Length == 8)
                            {
                                if (Math.Abs((double)modifiers.GetValue(0) - 1.0) > tol1 || Math.Abs((double)modifiers.GetValue(1) - 1.0) > tol1 || Math.Abs((double)modifiers.GetValue(2) - 1.0) > tol1
                                    || Math.Abs((double)modifiers.GetValue(3) - 1.0) > tol1 || Math.Abs((double)modifiers.GetValue(4) - 1.0) > tol1 || Math.Abs((double)modifiers.GetValue(5) - 1.0) > tol1|| Math.Abs((double)modifiers.GetValue(6) - 1.0) > tol1|| Math.Abs((double)modifiers.GetValue(7) - 1.0) > tol1)
                                    frame.PropertyModifier = new Props.StructPropSec.Section_Analysis((double)modifiers.GetValue(0), (double)modifiers.GetValue(1), (double)modifiers.GetValue(2), (double)modifiers.GetValue(3), (double)modifiers.GetValue(4), (double)modifiers.GetValue(5), (double)modifiers.GetValue(6), (double)modifiers.GetValue(7));
                            }
                        }
                    }
                    catch (Exception e)
                    { errors.Add("Error importing element " + name + ": " + e.Message); }
                }
            // Links reuse the num and names buffers, and the same tmpBmC list, as the frames.
            SAP2000v1.cLinkObj links = model.LinkObj;
            if (links.GetNameList(ref num, ref names) == 0)
            {
                for (int i = 0; i < num; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        // Four-character prefix: "Link4" gives 4, and a name without the prefix
                        // must be all digits or it gets -1.
                        if (name.StartsWith("Link"))
                        {
                            string substring = "";
                            for (int k = 4; k < name.Length; k++)
                            {
                                char c = name[k];
                                if (!char.IsDigit(c))
                                    break;
                                substring += c;
                            }
                            if (!int.TryParse(substring, out tmpNumber))
                                tmpNumber = -1;
                        }
                        else
                        {
                            if (!int.TryParse(name, out tmpNumber))
                                tmpNumber = -1;
                        }
                        SAP.SAPLink link = new SAP.SAPLink(tmpNumber, -2, -3, -4);
                        link.mName = name;
                        link.Status = status;
                        if (links.GetGUID(name, ref guid) == 0)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(guid))
                                    link.Guid = new System.Guid(guid);
                            }
                            catch (Exception) { }
                        }
                        if (links.GetPoints(name, ref name1, ref name2) == 0)
                        {
                            NodeRecord node = AnalysisData.mNodes.getByName(name1);
                            if (node == null)
                                ggBasic.printMessage("Could not find node: " + name1);
                            else
                                link.mPIndex[0] = node.mId;
                            node = AnalysisData.mNodes.getByName(name2);
                            if (node == null)
                                ggBasic.printMessage("Could not find node: " + name2);
                            else
                                link.mPIndex[1] = node.mId;
                        }
                        // The name1 buffer is reused for the link property name. An unknown
                        // property gets a new section at getFreeIndex(1), flagged as explicit and
                        // as a link property, so later links reuse it by name.
                        if (links.GetProperty(name, ref name1) == 0)
                        {
                            SAP.SAPSect section = AnalysisData.mSections.getByName(name1);
                            if (section == null)
                            {
                                ggBasic.printMessage("Could not find SectionProperty: " + name1 + ": " + name2);
                                section = new SAP.SAPSect(AnalysisData.mSections.getFreeIndex(1), name1);
                                section.mIsExplicit = true;
                                section.mIsLinkProperty = true;
                                AnalysisData.mSections.Add(section);
                            }
                            link.mSectionIndex = section.mId;
                        }
                        // For links only the angle is used, whatever advanced mode reports.
                        double localAxesOrientation = 0;
                        bool advanced = true;
                        if (links.GetLocalAxes(name, ref localAxesOrientation, ref advanced) == 0)
                            link.mBetaAngle = localAxesOrientation;
                        // Links share the frame id space: they are checked against mStructFrames
                        // and added with addFrame.
                        if (tmpNumber == -1 || AnalysisData.mStructFrames[tmpNumber] != null)
                            tmpBmC.Add(link);
                        else
                            AnalysisData.addFrame(link);
                    }
                    catch (Exception e)
                    { errors.Add("Error importing link " + name + ": " + e.Message); }
                }
            }
            // Deferred frames and links are given ids in the order they were met, the frames first
            // and then the links.
            int cyc = 1;
            for (int i = 0; i < tmpBmC.Count; i++)
            {
                var v = tmpBmC[i];
                cyc = v.mId = AnalysisData.mStructFrames.getFreeCyc(cyc);
                AnalysisData.addFrame(v);
            }
            AnalysisData.mStructFrames.compact();
            return true;
        }
        /// <summary>
        /// Imports every area object as a plate. Unlike frames, each plate's id comes from
        /// mStructPlates.getFreeCyc(1) rather than from its name. Areas with more than four points
        /// become MeshedArea objects carrying their auto-mesh settings; the rest are SAPArea.
        /// </summary>
        private bool ImportAreas(ScaleFactors sf, StructObj.STATUS status, System.Collections.Generic.List<string> errors)
        {
            string s;
            string[] names = new string[1];
            int number = 0;
            string sectionName = "";
            SAP2000v1.cAreaObj areas = SapObject.SapModel.AreaObj;
            if (areas.GetNameList(ref number, ref names) == 0)
                for (int i = 0; i < number; i++)
                {
                    s = (string)names.GetValue(i);
                    try
                    {
                        SAP.SAPArea plate = null;
                        string[] point = new string[0];
                        // The starting value 3 is overwritten by GetPoints, which returns the real
                        // point count in num.
                        int num = 3;
                        if (areas.GetPoints(s, ref num, ref point) == 0)
                        {
                            if (num > 4)
                            {
                                string meshType = "Use Program Determined Default";
                                int usertarget = 0, divtype = 0;
                                double tolerance = 1.0, maxangle = 1.0, maxarea = 1.0, numlayers = 0.0, ratio = 1.0;
                                bool compat = true, drill = true, plane = true, plcmp = true, pretriag = true, ptreq = true, quilt = true, nppl = false;
                                int target = 0;

                                // The return code is not checked; if the call fails, the initial
                                // values stay, and target 0 gives no mesh option.
                                SapObject.SapModel.AreaObj.GetAutoMesh(s, ref target, ref usertarget, ref divtype, ref tolerance, ref maxangle, ref compat, ref drill, ref plane, ref numlayers, ref ratio, ref plcmp, ref pretriag, ref ptreq, ref quilt, ref meshType, ref nppl, ref maxarea);
                                SAP.SAPMeshOptions meshOption = null;
                                // Only target 6 produces mesh options (GeneralAreaDivide); any
                                // other target passes null to MeshedArea.
                                if (target == 6)
                                    meshOption = SAP.SAPMeshOptions.GeneralAreaDivide(null, ratio, maxarea, plcmp, pretriag, ptreq, quilt);
                                plate = new MeshedArea(AnalysisData.mStructPlates.getFreeCyc(1), -1, new int[num], meshOption) { Name = s, Status = status };
                            }
                            else
                                plate = new SAP.SAPArea(AnalysisData.mStructPlates.getFreeCyc(1), -1, new int[4]) { Name = s, Status = status };
                            // mPIndex is replaced by an array sized to the real point count, so a
                            // four-point area keeps four slots. Corner names with no matching node
                            // leave 0 in that slot.
                            plate.num_dims = num;
                            plate.mPIndex = new int[num];

                            for (int j = 0; j < num; j++)
                            {
                                NodeRecord node = AnalysisData.mNodes.getByName((string)point.GetValue(j));
                                if (node != null)
                                    plate.mPIndex[j] = node.mId;
                            }
                        }

                        // The return code of GetGUID is not checked; an empty or unparsable value
                        // leaves Guid unchanged.
                        string guid = "";
                        areas.GetGUID(s, ref guid);
                        try
                        {
                            if (!string.IsNullOrEmpty(guid))
                                plate.Guid = new System.Guid(guid);
                        }
                        catch (Exception) { }

                        // A section is assigned only if the name differs, ignoring case, from
                        // StringTable.sgk(10150) and already exists in mAreaSections. Unlike
                        // frames, no new area section is created here.
                        if (areas.GetProperty(s, ref sectionName) == 0)
                        {
                            if (string.Compare(sectionName, StringTable.sgk(10150), true) != 0)
                            {
                                SAP.SAPAreaProp section = AnalysisData.mAreaSections.getByName(sectionName);
                                if (section != null)
                                    plate.mSectionIndex = section.mId;
                            }
                        }
                        AnalysisData.addArea(plate);
                    }
                    catch (Exception e)
                    { errors.Add("Error importing element: " + s + " - " + e.Message); }
                }
            // Plates get their ids directly, so there is no deferred pass; the collection is only
            // compacted.
            AnalysisData.mStructPlates.compact();
            return true;
        }
        /// <summary>
        /// Takes the scale factors and status but does nothing with them and returns true.
        /// </summary>
        private bool ImportNoOp(ScaleFactors sf, StructObj.STATUS status)
        {
            return true;
        }
        /// <summary>
        /// Runs the definition imports in order: response spectra, load patterns, load cases, load
        /// combinations. Their results are ignored, and the method returns true.
        /// </summary>
        private bool ImportDefinitions(ScaleFactors sf, StructObj.STATUS status)
        {
            ImportResponseSpectra(sf, status);
            ImportLoadPatterns(sf, status);
            ImportLoadCases(sf, status);
            ImportLoadCombinations(sf, status);
            return true;
        }
        /// <summary>
        /// Lists the functions with a third argument of 0 and keeps only those for which
        /// GetTypeOAPI sets retVal to 1. iType selects the spectrum class: 1 reads user-defined
        /// period/ratio pairs, 8 and 15 select EuroCode 8 in its 1994 and 2004 forms, 17 selects
        /// NZ1170 2004 with soil D, and any other type becomes an empty user-defined spectrum.
        /// </summary>
        private bool ImportResponseSpectra(ScaleFactors sf, StructObj.STATUS status)
        {
            string[] name = new string[1];
            int number = 0;
            if (SapObject.SapModel.Func.GetNameList(ref number, ref name, 0) == 0)
            {
                for (int i = 0; i < number; i++)
                {
                    string s = (string)name.GetValue(i);
                    int retVal = 0, iType = 0;
                    SapObject.SapModel.Func.GetTypeOAPI(s, ref retVal, ref iType);
                    if (retVal == 1)
                    {
                        SAP.SAPResponseSpectrum loadCase = null;
                        switch (iType)
                        {
                            case 1:
                                int pointsRatio = 0;
                                double[] funcPeriods = new double[0];
                                double[] funcRatios = new double[0];
                                // The return code is not checked; on failure the periods and
                                // ratios stay empty arrays, giving an empty spectrum.
                                SapObject.SapModel.Func.GetValues(s, ref pointsRatio, ref funcPeriods, ref funcRatios);
                                loadCase = new SAP.SAPResponseSpectrumUserDefined(i, s, funcPeriods.ToList(), funcRatios.ToList(), 0);
                                break;
                            case 8:
                                loadCase = new SAP.SAPResponseSpectrumEuroCode8(i, s, SAP.SAPResponseSpectrumEuroCode8.CODE.EC8_1994, 0);
                                break;
                            case 15:
                                loadCase = new SAP.SAPResponseSpectrumEuroCode8(i, s, SAP.SAPResponseSpectrumEuroCode8.CODE.EC8_2004, 0);
                                break;
                            case 17:
                                loadCase = new SAP.SAPResponseSpectrumNZ1170(i, s, SAP.SAPResponseSpectrumNZ1170.Version.NZ1170_2004, SAP.SAPResponseSpectrumNZ1170.SOIL.D, 0);
                                break;
                            default:
                                loadCase = new SAP.SAPResponseSpectrumUserDefined(i, s, new System.Collections.Generic.List<double>(), new System.Collections.Generic.List<double>(), 0);
                                break;
                        }
                        loadCase.Status = status;
                        // The loop index given to the constructor is replaced by the free id from
                        // getFreeCyc(1) before the spectrum is added.
                        loadCase.mId = AnalysisData.mStructResponseSpectrums.getFreeCyc(1);
                        AnalysisData.mStructResponseSpectrums.Add(loadCase);
                    }
                }
            }
            AnalysisData.mStructResponseSpectrums.compact();
            return true;
        }
        /// <summary>
        /// Creates one SAPLoadPattern per SAP load pattern, with its converted load type and
        /// self-weight multiplier, in mAppMaterialLoadCases. Ids come from getFreeCyc(1) rather
        /// than from the name, and the collection is compacted at the end.
        /// </summary>
        private bool ImportLoadPatterns(ScaleFactors sf, StructObj.STATUS status)
        {
            string[] name = new string[1];
            int number = 0;
            if (SapObject.SapModel.LoadPatterns.GetNameList(ref number, ref name) == 0)
            {
                SAP2000v1.eLoadPatternType type;
                for (int i = 0; i < number; i++)
                {
                    string s = (string)name.GetValue(i);
                    // Type and multiplier are reset before each call, so a value from the previous
                    // pattern is not carried over when these calls return nothing.
                    type = SAP2000v1.eLoadPatternType.Other;
                    SapObject.SapModel.LoadPatterns.GetLoadType(s, ref type);
                    double selfWeightMult = 0;
                    SapObject.SapModel.LoadPatterns.GetSelfWTMultiplier(s, ref selfWeightMult);
                    // SAP2000's load-pattern enum is mapped to the local LOADTYPE by
                    // convertLoadType.
                    SAP.SAPLoadPattern.LOADTYPE t = SAP.SAPLoadPattern.convertLoadType(type);
                    SAP.SAPLoadPattern loadCase = new SAP.SAPLoadPattern(AnalysisData.mAppMaterialLoadCases.getFreeCyc(1), s, t, selfWeightMult) { Status = status };
                    AnalysisData.mAppMaterialLoadCases.Add(loadCase);
                }
            }
            AnalysisData.mAppMaterialLoadCases.compact();
            return true;
        }
    }
}
