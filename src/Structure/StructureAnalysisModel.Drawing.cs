/*
 * Draws a structural analysis model into a Rhino document and fills the model's tables from two
 * sources: group assignments read through the SAP2000 API, and materials, load patterns and load
 * cases parsed from a text model file. DrawModel is the main drawing path. It swaps the number
 * format for a dot-decimal one, pauses the event watcher and refreshes layer state from the
 * document. It then calls the node, frame, extrusion, line, area, polyline and grid-line drawers
 * as DocOptions flags and non-empty tables allow. Every AnalysisData table is walked by ID from 1
 * to Last, with null slots skipped. ImportModel runs the whole sequence: it checks validation,
 * removes prior objects, opens the model file, prints the collected messages and then calls
 * DrawModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Rhino;
using Rhino.DocObjects;
using Rhino.Collections;
using ZenviNia.Structure;
using SAP2000v1;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Uses the active document's ModelAbsoluteTolerance multiplied by GGRhino.mScaleFromCAD,
        /// or 0.001 when no document is open, and hands that value to the
        /// StructureAnalysisModel(double) constructor.
        /// </summary>
        internal StructureAnalysisModel()
          : this(RhinoDoc.ActiveDoc == null ? 0.001 : RhinoDoc.ActiveDoc.ModelAbsoluteTolerance * GGRhino.GGRhino.mScaleFromCAD)
        {
        }

        /// <summary>
        /// Turns each SAP2000 group into a StructList that holds the IDs of the group's joints,
        /// frames and shells found by name in AnalysisData. The method returns true on every path,
        /// including when the group name list cannot be read.
        /// </summary>
        private bool ImportGroups(ScaleFactors cs, StructObj.STATUS a)
        {
            string[] aryNames = new string[1];
            // The body runs exactly once. A foreach over an array walks the array that aryNames
            // held when the loop started, which has one element, and replacing aryNames through
            // ref inside the loop does not change that.
            foreach (string s in aryNames)
            {
                int numberNames = 0;
                // SAP2000 API calls return 0 on success. Any other value breaks out of the single
                // pass, so no groups are imported.
                if (StructureAnalysisModel.SapObject.SapModel.GroupDef.GetNameList(ref numberNames, ref aryNames) != 0)
                    break;
                for (int i = 0; i < numberNames; i++)
                {
                    string name = (string)aryNames.GetValue(i);
                    int numberItems = 0;
                    string[] objNames = new string[0];
                    int[] objTypes = new int[0];
                    // GetAssignments fills objTypes and objNames as parallel arrays of length
                    // numberItems. Entry j of each array describes the same object.
                    StructureAnalysisModel.SapObject.SapModel.GroupDef.GetAssignments(name, ref numberItems,
                      ref objTypes, ref objNames);
                    List<int> indexNodes = new List<int>();
                    List<int> indexLines = new List<int>();
                    List<int> indexAreas = new List<int>();
                    for (int j = 0; j < numberItems; j++)
                    {
                        // An exception on one entry is swallowed, so only that object is dropped
                        // from the group and the rest are still collected.
                        try
                        {
                            int objType = (int)objTypes.GetValue(j);
                            string objName = (string)objNames.GetValue(j);
                            // Objects are matched by SAP2000 name in the node, frame or area
                            // table. A name with no match is left out, and object types other than
                            // joint, frame and shell are ignored.
                            if (objType == (int)eObject.JOINT)
                            {
                                StructNode sn = AnalysisData.mPoints.getByName(objName);
                                if (sn != null)
                                    indexNodes.Add(sn.ID);
                            }
                            else if (objType == (int)eObject.FRAME)
                            {
                                SAP.SAPFrame sl = AnalysisData.mFrames.getByName(objName);
                                if (sl != null)
                                    indexLines.Add(sl.ID);
                            }
                            else if (objType == (int)eObject.SHELL)
                            {
                                SAP.SAPArea sa = AnalysisData.mSapAreas.getByName(objName);
                                if (sa != null)
                                    indexAreas.Add(sa.ID);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The new list takes its ID from mStructLists.getFreeCyc(1) and keeps the
                    // SAP2000 group name unchanged.
                    StructLists.StructList sl1 = new StructLists.StructList(AnalysisData.mStructLists.getFreeCyc(1), name, indexNodes
                      , indexLines, indexAreas);
                    AnalysisData.mStructLists.Add(sl1);
                }
            }

            return true;
        }

        /// <summary>
        /// Parses a text model file line by line and adds its materials, load patterns and load
        /// cases to AnalysisData. Units default to kN, mm and °C. A units line replaces them for
        /// every line that follows. A header line starts a section whose rows run up to the next
        /// empty line. Each section must be followed by an empty line before the end of the file,
        /// because rows are fetched with text[++i] without a bounds check.
        /// </summary>
        internal void ImportModelFile(string cfa)
        {
            SAP2000v1.eForce a = eForce.kN;
            SAP2000v1.eLength b = eLength.mm;
            SAP2000v1.eTemperature c = eTemperature.C;
            ScaleFactors cs = GetScaleFactors(a, b, c);
            double num;
            // Conversion factors: m = 1 / ScaleLength and force = 1 / ScaleMoment. masScaler is
            // force / 9.8061 / m³. For example, with m = 1 and force = 1, masScaler ≈ 0.10198, so
            // a density value of 9.8061 is stored as 1.
            double m = 1 / cs.ScaleLength;
            double force = 1 / cs.ScaleMoment;
            double masScaler = force / 9.8061 / m / m / m;
            string[] text = System.IO.File.ReadAllLines(cfa);
            for (int i = 0; i < text.Length; i++)
            {
                string ary = text[i].Trim();
                if (string.IsNullOrEmpty(ary))
                    continue;
                List<string> ary2 = ElementParser.splitFields(ary);
                // The units row must have at least four fields. Enum.TryParse writes the enum's
                // default value when parsing fails, so an unreadable unit does not keep its
                // earlier setting. The scale factors are recomputed at once from the new units.
                if (string.Compare(ary2[0], StringTable.sgk(11896), true) == 0)
                {
                    Enum.TryParse<SAP2000v1.eForce>(ary2[1], out a);
                    Enum.TryParse<SAP2000v1.eLength>(ary2[2], out b);
                    Enum.TryParse<SAP2000v1.eTemperature>(ary2[3], out c);
                    cs = GetScaleFactors(a, b, c);
                    m = 1 / cs.ScaleLength;
                    force = 1 / cs.ScaleMoment;
                    masScaler = force / 9.8061 / m / m / m;
                }
                else if (ary.ToUpper().StartsWith(StringTable.sgk(7919)))
                {
                    // Reading starts on the line after the section header. Because i advances
                    // inside the while loop, the outer loop resumes after the empty line that ends
                    // the section.
                    ary = text[++i].Trim();
                    StructMaterialElasticIso smi = null;
                    while (!string.IsNullOrEmpty(ary.Trim()))
                    {
                        ary2 = ElementParser.splitFields(ary);
                        if (string.Compare(ary2[0], StringTable.sgk(7932), true) == 0)
                        {
                            string tag = ary2[1];
                            // Rows that follow each other with the same material name update one
                            // material. A name not yet in mStructMaterials creates a new isotropic
                            // material with ID Last + 1.
                            if (null == smi || string.Compare(smi.Name, tag, true) != 0)
                            {
                                smi = AnalysisData.mStructMaterials[tag] as StructMaterialElasticIso;
                                if (smi == null)
                                {
                                    AnalysisData.mStructMaterials.Add(smi = new StructMaterialElasticIso(AnalysisData.mStructMaterials.Last + 1) { Name = tag });
                                }
                            }
                            // The fields after the name come in keyword/value pairs starting at
                            // index 2, and keywords match without regard to case. Density is
                            // multiplied by masScaler and elastic modulus by force / m². For
                            // example, with m = 1000 and force = 1, a modulus of 200 becomes
                            // 0.0002. Poisson's ratio, thermal coefficient and material type are
                            // stored unscaled.
                            for (int k = 2; k < ary2.Count; k += 2)
                            {
                                if (string.Compare(ary2[k], StringTable.sgk(259), true) == 0)
                                    Enum.TryParse<StructMaterial.MaterialTypes>(ary2[k + 1], true, out smi.mMaterialType);
                                else if (string.Compare(ary2[k], StringTable.sgk(299), true) == 0)
                                {
                                    // Density and modulus are parsed into num first, so a value
                                    // that fails to parse leaves the old field unchanged.
                                    if (double.TryParse(ary2[k + 1], out num))
                                        smi.mDensity = num * masScaler;
                                }
                                else if (string.Compare(ary2[k], StringTable.sgk(315), true) == 0)
                                {
                                    if (double.TryParse(ary2[k + 1], out num))
                                        smi.mElasticModulus = num * force / m / m;
                                }
                                else if (string.Compare(ary2[k], StringTable.sgk(313), true) == 0)
                                    double.TryParse(ary2[k + 1], out smi.mPoisson);
                                else if (string.Compare(ary2[k], StringTable.sgk(327), true) == 0)
                                    double.TryParse(ary2[k + 1], out smi.mThermalCoeff);
                            }
                        }
                        ary = text[++i].Trim();
                    }
                }
                else if (ary.ToUpper().StartsWith(StringTable.sgk(325)))
                {
                    ary = text[++i].Trim();
                    while (!string.IsNullOrEmpty(ary.Trim()))
                    {
                        ary2 = ElementParser.splitFields(ary);
                        // A load pattern row needs at least six fields: the name at index 1, the
                        // type at index 3 and the self-weight multiplier at index 5. An unknown
                        // type becomes OTHER, and an unreadable multiplier becomes 0. Every row
                        // adds a new pattern with ID Last + 1, even when the name repeats.
                        if (string.Compare(ary2[0], StringTable.sgk(341), true) == 0)
                        {
                            string tag = ary2[1];
                            SAP.SAPLoadPattern.LOADTYPE lt = SAP.SAPLoadPattern.LOADTYPE.DEAD;
                            if (!Enum.TryParse<SAP.SAPLoadPattern.LOADTYPE>(ary2[3], true, out lt))
                                lt = SAP.SAPLoadPattern.LOADTYPE.OTHER;
                            double selfW = 0.0;
                            double.TryParse(ary2[5], out selfW);
                            AnalysisData.mLoadPatterns.Add(new SAP.SAPLoadPattern(AnalysisData.mLoadPatterns.Last + 1, tag, lt, selfW));
                        }
                        ary = text[++i].Trim();
                    }
                }
                else if (ary.ToUpper().StartsWith(StringTable.sgk(345)))
                {
                    ary = text[++i].Trim();
                    SAP.SAPLoadCase lc = null;
                    while (!string.IsNullOrEmpty(ary.Trim()))
                    {
                        ary2 = ElementParser.splitFields(ary);
                        if (string.Compare(ary2[0], StringTable.sgk(364), true) == 0)
                        {
                            string tag = ary2[1];
                            // Consecutive rows with the same name (case-insensitive) extend one
                            // case. This test does not look in mAnalysisCases for an existing
                            // case, so a name that comes back after a different case starts a new
                            // case.
                            if (null == lc || string.Compare(tag, lc.Name, true) != 0)
                            {
                                lc = null;
                                // The type comes from field 3 with one marker substring removed.
                                // Only two types are recognised: static, which starts with empty
                                // pattern and factor lists, and modal eigen. For any other type lc
                                // stays null, and that row's pattern fields are ignored.
                                string type = ary2[3].Replace(StringTable.sgk(371), "");
                                if (string.Compare(type, StringTable.sgk(369), true) == 0)
                                    lc = new SAP.SAPLoadCaseStatic(tag, new List<SAP.SAPLoadPattern>(), new List<double>()) as SAP.SAPLoadCase;
                                else if (string.Compare(type, StringTable.sgk(388), true) == 0)
                                        lc = new SAP.SAPLoadCaseModalEigen() { Name = tag };
                                if (lc != null)
                                {
                                    // The case ID is set before Add so that it matches its
                                    // position in mAnalysisCases.
                                    lc.mId = AnalysisData.mAnalysisCases.Last + 1;
                                    AnalysisData.mAnalysisCases.Add(lc);
                                }
                            }
                            if (lc != null)
                            {
                                    // The scan starts at index 2. Each match consumes the pattern
                                    // name and, when present, the factor keyword and its value, so
                                    // the loop's own k++ lands on the next unread field.
                                    for (int k = 2; k < ary2.Count; k++)
                                    {
                                        // Each pattern keyword is followed by a pattern name. That
                                        // name may be followed by a factor keyword and a value.
                                        // Without a factor, the factor is 1. A pattern name not
                                        // found in mLoadPatterns is left out of the case.
                                        if (string.Compare(ary2[k], StringTable.sgk(392), true) == 0)
                                        {
                                            k++;
                                            string loadPat = ary2[k];
                                            SAP.SAPLoadPattern sp = AnalysisData.mLoadPatterns[loadPat];
                                            if (sp != null)
                                            {
                                                double factor = 1;
                                                // A factor keyword must be followed by a value
                                                // field. Example: with the pattern keyword at index
                                                // 4, pattern D at 5, the factor keyword at 6 and 1.2
                                                // at 7, the factor becomes 1.2, k is set to 7 and
                                                // the loop goes on at 8. If the value fails to
                                                // parse, the factor stays 1.
                                                if (k + 1 < ary2.Count && string.Compare(ary2[k + 1], (StringTable.sgk(400)), true) == 0)
                                                {
                                                    if (double.TryParse(ary2[k + 2], out num))
                                                        factor = num;
                                                    k += 2;
                                                }
                                                // The case stores the pattern's ID and factor, not
                                                // the pattern object, so the link to the pattern
                                                // runs through mLoadPatterns IDs.
                                                lc.mPatternFactors.Add(new SAP.PatternAndFactor(sp.ID, factor));
                                            }
                                        }
                                    }
                            }
                        }
                        ary = text[++i].Trim();
                    }
                }
            }
        }

        internal StructureAnalysisModel.UNITS Units = StructureAnalysisModel.UNITS.kN_m_C;
        internal bool IsEnabled = true;
        internal double LengthTolerance2 = 0.005;
        internal string DefaultModelPath = "";
        internal StructureAnalysisModel.ModelInformation Information = new StructureAnalysisModel.ModelInformation();
        internal bool IsValid = true;
        internal int Revision = 1;

        /// <summary>
        /// The DocOptions check runs before DocOptions is replaced at the end, so LengthTolerance
        /// can only come from options already set by the base constructor. AngleCosineTolerance is
        /// the cosine of ggBasic.DEGREES_TO_RADIANS, the same factor FindConnectedElement
        /// multiplies by 45 to get its starting angle.
        /// </summary>
        internal StructureAnalysisModel(double tol) : base(tol)
        {
            if (DocOptions != null)
                LengthTolerance = DocOptions.pointTol;
            this.AngleCosineTolerance = Math.Cos(ggBasic.DEGREES_TO_RADIANS);
            InitVersionText();
            DocOptions = new StructDocOptions();
        }

        /// <summary>
        /// Copies another model. The tolerance comes from the source's mCollapseTolerance, and a
        /// new AnalysisData is built from the source's data with this model as its owner.
        /// </summary>
        internal StructureAnalysisModel(StructureAnalysisModel scope)
          : this(scope.AnalysisData.mCollapseTolerance)
        {
            AnalysisData = new AnalysisData(this, scope.AnalysisData);
        }

        /// <summary>
        /// Clears the drawing: it purges the layer under InstallSubfolder when a document is given,
        /// clears the tables, and marks the layer state as not ready. It always returns 0.
        /// </summary>
        internal int ResetDrawing(RhinoDoc doc, bool bLayout)
        {
            if (doc != null)
                StructureModel.LayerState.purgeLayer(doc, StructureAnalysisModel.InstallSubfolder, false);
            if (AnalysisData != null)
                this.AnalysisData.clearTables(bLayout);
            StructureModel.LayerState.bLayersReady = false;
            return 0;
        }

        /// <summary>
        /// Formatting and event watching are changed for the drawing and put back at the end. There
        /// is no try/finally, so they are restored only when every drawing call returns normally.
        /// The Boolean results of the drawing calls are ignored, and the method always returns
        /// Success.
        /// </summary>
        internal Rhino.Commands.Result DrawModel(RhinoDoc doc)
        {
            System.Globalization.NumberFormatInfo currentInfo = ggBasic.ni;
            ggBasic.ni = ggBasic.niDOT;
            bool pausedRealtime = false;
            if (GGRhinoUtil.Instance.EventWatcher.isWatching)
            {
                pausedRealtime = true;
                GGRhinoUtil.Instance.EventWatcher.setWatching(false);
            }
            StructureModel.LayerState.updateFromDocument(doc, this, true, false);
            // Nodes are drawn only when optDrawNodes is set and the node and point tables together
            // report a Last above 0.
            if (DocOptions.optDrawNodes && AnalysisData.mSapNodes.Last + AnalysisData.mPoints.Last > 0)
            {
                this.DrawNodes(doc);
                if (doc != null)
                    doc.Views.Redraw();
            }
            if (AnalysisData.mFrames.Last > 0 || AnalysisData.mSapAreas.Last > 0)
            {
                if (DocOptions.optDrawCL)
                {
                    if (DocOptions.optDrawCLon3dLayer)
                        this.PrepareLayers(doc);
                    // Frame centre lines use the frame layer, or each section's 3D layer when
                    // optDrawCLon3dLayer is set. In that case PrepareLayers runs before the call
                    // and PrepareDrawing after it.
                    this.DrawFrames(doc, DocOptions.optDraw2DCL, DocOptions.optDrawCLon3dLayer);
                    if (DocOptions.optDrawCLon3dLayer)
                        this.PrepareDrawing(doc);
                    if (doc != null)
                        doc.Views.Redraw();
                }
                // Extrusion runs between PrepareLayers and PrepareDrawing, in the same order as
                // the 3D-layer centre-line path.
                if (DocOptions.optDraw3D)
                {
                    this.PrepareLayers(doc);
                    this.ExtrudeFrames(doc);
                    this.PrepareDrawing(doc);
                    if (doc != null)
                        doc.Views.Redraw();
                }
            }
            // Lines, areas, polylines and grid lines are each drawn only when their table is
            // non-empty. Lines and areas also need their own DocOptions flag.
            if (AnalysisData.mStructLines.Last > 0 && DocOptions.optDrawLines)
                this.DrawLines(doc);
            if (this.AnalysisData.mStructAreas.Last > 0 && DocOptions.optDrawArea)
                this.DrawAreas(doc);
            if (AnalysisData.mPolyLines.Last > 0)
                this.DrawPolyLines(doc);
            if (AnalysisData.mGridLines.Last > 0)
                this.DrawGridLines(doc);
            if (pausedRealtime)
                GGRhinoUtil.Instance.EventWatcher.setWatching(true);
            ggBasic.ni = currentInfo;
            return Rhino.Commands.Result.Success;
        }

        /// <summary>
        /// Picks which nodes to create in Rhino. With the brt validation result not VALID, it draws
        /// nodes in ID order and stops after 151. When both dummy-node and unused-node options are
        /// set, it draws every node. Otherwise it draws nodes according to how frames and node
        /// pairs use them. It returns true in every case.
        /// </summary>
        internal bool DrawNodes(RhinoDoc doc)
        {
            int lastExist = AnalysisData.mSapNodes.Last;
            string s = "";
            Validation.VALIDATE v = Validation.bqb.brt(ref s);
            if (v != Validation.VALIDATE.VALID)
            {
                int num3 = 0;
                int limit = 150;
                int i = 1;
                int length = lastExist;
                while (i <= length)
                {
                    NodeRecord p = this.AnalysisData.mSapNodes[i];
                    if (p != null)
                    {
                        p.CreateRhinoNode(doc);
                        num3++;
                        // The counter is checked after each node is drawn, so with a limit of 150
                        // the 151st node is drawn and then the message is printed and the method
                        // returns. A table with 151 or more nodes therefore always prints the
                        // message.
                        if (num3 > limit)
                        {
                            ggBasic.printMessage(StringTable.sgk(246) + limit.ToString() + StringTable.sgk(809));
                            return true;
                        }
                    }
                    i++;
                }
                return true;
            }
            // With both options set, the frame usage check is skipped and every non-null node is
            // drawn.
            if (DocOptions.optDrawDummyNodes && DocOptions.optDrawUnused)
            {
                int j = 1;
                int length = lastExist;
                while (j <= length)
                {
                    NodeRecord p = this.AnalysisData.mSapNodes[j];
                    if (p != null)
                        p.CreateRhinoNode(doc);
                    j++;
                }
                return true;
            }
            int lastExist2 = AnalysisData.mFrames.Last;
            // Node IDs start at 1, so the arrays are sized Last + 1. The bound checks below skip
            // IDs outside this range. flags marks nodes used by ordinary frames or by the entries
            // in mUsedNodePairs. flags2 marks nodes used by frames for which mIsDummy is true, but
            // only when dummy nodes are hidden.
            bool[] flags = new bool[lastExist + 1];
            bool[] flags2 = new bool[lastExist + 1];
            for (int i = 1; i <= lastExist2; i++)
            {
                SAP.SAPFrame sl = AnalysisData.mFrames[i];
                if (sl != null)
                {
                    if (sl.mIsDummy && !DocOptions.optDrawDummyNodes)
                    {
                        // GetUpperBound(0) is the last index of mNodeIds, so the loop visits every
                        // node ID the frame holds.
                        int table = sl.mNodeIds.GetUpperBound(0);

                        for (int n = 0; n <= table; n++)
                        {
                            int nFrameNode1 = sl.mNodeIds[n];
                            if (nFrameNode1 <= lastExist && nFrameNode1 >= 0)
                                flags2[nFrameNode1] = true;
                        }
                    }
                    else
                    {
                        int table = sl.mNodeIds.GetUpperBound(0);

                        for (int n = 0; n <= table; n++)
                        {
                            int nFrameNode1 = sl.mNodeIds[n];
                            if (nFrameNode1 <= lastExist && nFrameNode1 >= 0)
                                flags[nFrameNode1] = true;
                        }
                    }
                }
            }

            // Each used node pair marks both of its end nodes as used. Like the frame marks above,
            // IDs outside 0 to lastExist are ignored.
            int lastExist3 = AnalysisData.mUsedNodePairs.Count;
            for (int j = 0; j < lastExist3; j++)
            {
                ep p = AnalysisData.mUsedNodePairs[j];
                if (p != null)
                {
                    int nWF;
                    if ((nWF = p.mNodeA) >= 0 && nWF <= lastExist)
                        flags[nWF] = true;
                    if ((nWF = p.mNodeB) >= 0 && nWF <= lastExist)
                        flags[nWF] = true;
                }
            }
            bool optDrawUnused = DocOptions.optDrawUnused;
            bool optDrawDummyNodes = DocOptions.optDrawDummyNodes;
            int k = 1;
            int length3 = lastExist;
            while (k <= length3)
            {
                NodeRecord p = this.AnalysisData.mSapNodes[k];
                if (p != null)
                {
                    // Case check: a node used by an ordinary frame or a node pair is always drawn.
                    // With dummy nodes hidden, a node used only by dummy frames is not drawn. A
                    // node used by nothing is drawn only when optDrawUnused is set. With dummy
                    // nodes shown, dummy frames mark flags, so their nodes are drawn as well.
                    if (flags[k] || (optDrawDummyNodes && flags2[k]) || (!flags2[k] & optDrawUnused))
                        p.CreateRhinoNode(doc);
                }
                k++;
            }
            return true;
        }

        /// <summary>
        /// Draws frame centre lines, either all on the frame layer or each on its section's 3D
        /// layer (layer 0 when the section is missing). Shell centre lines follow when
        /// DocOptions.optDraw2DCL is set and always use the frame layer. When the brj validation
        /// result is not VALID, the method stops with false after the 151st frame and skips the
        /// final redraw.
        /// </summary>
        internal bool DrawFrames(RhinoDoc doc, bool b2DOnly, bool b3DLayer)
        {
            int lastFrame = AnalysisData.mFrames.Last;
            int LIMITElement = 150;
            bool nd = Validation.bqb.brj() == Validation.VALIDATE.VALID;
            if (!b3DLayer)
            {
                if (nd)
                {
                    for (int j = 1; j <= lastFrame; j++)
                    {
                        Elements.StructElem sh3 = AnalysisData.mFrames[j];
                        if (sh3 != null)
                            sh3.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                    }
                    if (DocOptions.optDraw2DCL)
                    {
                        lastFrame = AnalysisData.mSapAreas.Last;
                        for (int j = 1; j <= lastFrame; j++)
                        {
                            SAP.SAPArea ssArea = AnalysisData.mSapAreas[j];
                            if (ssArea != null)
                                ssArea.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                        }
                    }
                }
                else
                {
                    int lastElement = 0;
                    for (int j = 1; j <= lastFrame; j++)
                    {
                        Elements.StructElem sh3 = AnalysisData.mFrames[j];
                        if (sh3 != null)
                        {
                            sh3.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                            lastElement++;
                            if (lastElement > LIMITElement)
                                return false;
                        }
                    }
                    if (DocOptions.optDraw2DCL)
                    {
                        lastFrame = AnalysisData.mSapAreas.Last;
                        for (int j = 1; j <= lastFrame; j++)
                        {
                            SAP.SAPArea ssArea = AnalysisData.mSapAreas[j];
                            if (ssArea != null)
                            {
                                ssArea.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                                if (lastElement > LIMITElement)
                                    return false;
                            }
                        }
                    }
                }
            }
            else if (nd)
            {
                for (int j = 1; j <= lastFrame; j++)
                {
                    Elements.StructElem sh3 = AnalysisData.mFrames[j];
                    if (sh3 != null)
                    {
                        // The section is looked up by the frame's mPropId. Its get3DLayer result
                        // picks the layer the centre line goes on.
                        Props.StructPropSec ssPropSection = AnalysisData.mFrameSections[sh3.mPropId];
                        int nNewLayer = 0;
                        if (ssPropSection != null)
                            nNewLayer = ssPropSection.get3DLayer(doc);
                        sh3.drawCentreLine(doc, nNewLayer);
                    }
                }
                if (DocOptions.optDraw2DCL)
                {
                    lastFrame = AnalysisData.mSapAreas.Last;
                    for (int j = 1; j <= lastFrame; j++)
                    {
                        SAP.SAPArea ssArea = AnalysisData.mSapAreas[j];
                        if (ssArea != null)
                            ssArea.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                    }
                }
            }
            else
            {
                int lastElement = 0;
                for (int j = 1; j <= lastFrame; j++)
                {
                    Elements.StructElem sh3 = AnalysisData.mFrames[j];
                    if (sh3 != null)
                    {
                        Props.StructPropSec ssPropSection = AnalysisData.mFrameSections[sh3.mPropId];
                        int nNewLayer = 0;
                        if (ssPropSection != null)
                            nNewLayer = ssPropSection.get3DLayer(doc);
                        sh3.drawCentreLine(doc, nNewLayer);
                        lastElement++;
                        if (lastElement > LIMITElement)
                            return false;
                    }
                }
                if (DocOptions.optDraw2DCL)
                {
                    lastFrame = AnalysisData.mSapAreas.Last;
                    for (int j = 1; j <= lastFrame; j++)
                    {
                        SAP.SAPArea ssArea = AnalysisData.mSapAreas[j];
                        if (ssArea != null)
                        {
                            ssArea.drawCentreLine(doc, StructureAnalysisModel.LayerState.frameAttributes.LayerIndex);
                            if (lastElement > LIMITElement)
                                return false;
                        }
                    }
                }
            }
            // This redraw is reached only when no early return happened, and it needs a non-null
            // doc.
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Calls draw on each non-null structural line in ID order, then redraws. It always returns
        /// true.
        /// </summary>
        internal bool DrawLines(RhinoDoc doc)
        {
            int lastEntity = AnalysisData.mStructLines.Last;
            for (int i = 1; i <= lastEntity; i++)
            {
                StructLine entity = AnalysisData.mStructLines[i];
                StructLine se1;
                if ((se1 = entity) != null)
                    se1.draw(doc);
            }
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Adds each non-null polyline to the document on the polyline layer, then redraws. It
        /// always returns true.
        /// </summary>
        internal bool DrawPolyLines(RhinoDoc doc)
        {
            int lastEntity = AnalysisData.mPolyLines.Last;
            for (int i = 1; i <= lastEntity; i++)
            {
                StructPolyLine entity = AnalysisData.mPolyLines[i];
                StructPolyLine se2;
                if ((se2 = entity) != null)
                    se2.AddToDocument(doc, StructureAnalysisModel.LayerState.polyLineAttributes.LayerIndex);
            }
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Draws each grid line and stores a named construction plane at its start. The plane's
        /// origin is the curve's start point, its x axis follows the tangent there, and its y axis
        /// is taken toward world Z, so the plane contains the grid direction and the vertical.
        /// </summary>
        internal bool DrawGridLines(RhinoDoc doc)
        {
            int lastExist = AnalysisData.mGridLines.Last;
            for (int i = 1; i <= lastExist; i++)
            {
                StructGridLine entity = AnalysisData.mGridLines[i];
                StructGridLine sg;
                if ((sg = entity) != null)
                {
                    sg.draw(doc);
                    Curve curve = sg.getCurve(true);
                    if (curve != null)
                    {
                        Point3d point3d = curve.PointAtStart;
                        Plane namedConstructionPlanes = new Plane(point3d, point3d + curve.TangentAt(curve.Domain.Min), point3d + new Vector3d(0, 0, 1));
                        string str = StringTable.sgk(601) + sg.m_Name;
                        // The plane name comes from a prefix and the grid line's m_Name. A plane
                        // that already exists under that name is overwritten, so importing again
                        // does not create duplicates.
                        int planeIndex = doc.NamedConstructionPlanes.Find(str);
                        if (planeIndex < 0)
                        {
                            doc.NamedConstructionPlanes.Add(StringTable.sgk(601) + sg.m_Name, namedConstructionPlanes);
                        }
                        else
                        {
                            doc.NamedConstructionPlanes[planeIndex].Plane = namedConstructionPlanes;
                        }
                    }
                }
            }
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Draws each non-null area. A solid is added as well only when both optDraw3D and
        /// optExtrudeArea are set. It always returns true.
        /// </summary>
        internal bool DrawAreas(RhinoDoc doc)
        {
            int lastArea = AnalysisData.mStructAreas.Last;
            for (int j = 1; j <= lastArea; j++)
            {
                StructArea entity = AnalysisData.mStructAreas[j];
                StructArea area;
                if ((area = entity) != null)
                {
                    area.draw(doc);
                    if (DocOptions.optDraw3D && DocOptions.optExtrudeArea)
                        area.drawSolid(doc);
                }
            }
            doc.Views.Redraw();
            return true;
        }

        /// <summary>
        /// Extrudes frames, and shells when optExtrude2d is set, but only when the brj validation
        /// result is VALID. Otherwise it skips straight to contouring and redraw. It always returns
        /// true.
        /// </summary>
        internal bool ExtrudeFrames(RhinoDoc doc)
        {
            Validation.VALIDATE v = Validation.bqb.brj();
            switch (v)
            {
                case Validation.VALIDATE.VALID:
                    {
                        int lastFrame = AnalysisData.mFrames.Last;
                        for (int j = 1; j <= lastFrame; j++)
                        {
                            SAP.SAPFrame ssFrame = AnalysisData.mFrames[j];
                            Elements.StructElem sh3;
                            if ((sh3 = ssFrame) != null)
                            {
                                // Elements for which isArea() is true are extruded only when
                                // optExtrude2d is set. All others are always extruded.
                                if (sh3.isArea())
                                {
                                    if (DocOptions.optExtrude2d)
                                        sh3.drawSolid(doc);
                                }
                                else
                                    j = sh3.drawSolid(doc);
                            }
                        }
                        if (DocOptions.optExtrude2d)
                        {
                            // Last + 1 with a strict less-than covers IDs 1 through Last, the same
                            // range as the other loops.
                            int lastShell = this.AnalysisData.mSapAreas.Last + 1;
                            for (int j = 1; j < lastShell; j++)
                            {
                                SAP.SAPArea ssArea = AnalysisData.mSapAreas[j];
                                if (ssArea != null)
                                    ssArea.drawSolid(doc);
                            }
                        }
                        break;
                    }
            }
            if (DocOptions.optContourLayers)
            {
                // Colours the sublayers of layer sectionsLayer over the range 0 to 1.
                GGRhino.GGRhino.contourSubLayers(doc, StructureAnalysisModel.LayerState.sectionsLayer, true, 0.0, 1.0);
            }
            doc.Views.Redraw();
            return true;
        }

        internal bool PrepareLayers(RhinoDoc doc)
        {
            return false;
        }

        /// <summary>
        /// Removes five characters starting where the marker is first found (case-insensitive).
        /// Example: for a 12-character string with the marker at index 3, the result is characters
        /// 0–2 followed by characters 8–11. When the marker is absent, it returns an empty string
        /// rather than the input.
        /// </summary>
        private string RemoveMarker(string varIn)
        {
            int num = varIn.IndexOf(StringTable.sgk(609), StringComparison.InvariantCultureIgnoreCase);
            while (0 <= num)
                return varIn.Substring(0, num) + varIn.Substring(num + 5, varIn.Length - num - 5);
            return "";
        }



        internal bool PrepareDrawing(RhinoDoc doc)
        {
            return true;
        }

        /// <summary>
        /// Among frames other than ID l that touch node n at a point within dNodeTol of p, it
        /// returns the one whose direction is closest to x, accepting only angles below 45°. A
        /// start-node match compares x with the start tangent. An end-node match compares x with
        /// the start-to-end chord. o tells which end matched the chosen frame, and a frame chosen
        /// at its end is flipped before it is returned.
        /// </summary>
        internal ZenviNia.Structure.Elements.StructElem FindConnectedElement(Vector3d x, Point3d p, int l, int n, bool b, double tol, ref bool o)
        {
            double angle = ggBasic.DEGREES_TO_RADIANS * 45;
            double num2 = 0.00001;
            x.Unitize();
            ZenviNia.Structure.Elements.StructElem element2 = null;
            int structFrame = AnalysisData.mFrames.Last;
            for (int index = 1; index <= structFrame; index++)
            {
                ZenviNia.Structure.Elements.StructElem element3 = this.AnalysisData.mFrames[index];
                if (((element3 != null) && element3.isFrame()) && (element3.mId != l))
                {
                    Curve curve;
                    Vector3d vector3d;
                    double num4;
                    if (element3.mNodeIds[0] == n)
                    {
                        curve = element3.ModelCurve;
                        curve.Transform(ZenviNia.GGRhino.GGRhino.mXformToCAD);
                        if (curve.PointAtStart.DistanceTo(p) < DocOptions.dNodeTol)
                        {
                            vector3d = curve.TangentAtStart;
                            vector3d.Unitize();
                            // Directions equal within 1e-5 are taken at once and angle drops to 0,
                            // so no later non-identical candidate can replace them. This also
                            // avoids Acos of a rounded dot product above 1, which would give NaN
                            // and fail the comparison.
                            if ((vector3d - x).IsTiny(num2))
                            {
                                angle = 0.0;
                                o = false;
                                element2 = element3;
                                continue;
                            }
                            // Both vectors are unit length, so the dot product is the cosine. For
                            // example, a perpendicular frame gives π/2 ≈ 1.571, which is above the
                            // 45° limit of ≈ 0.785 and is rejected.
                            num4 = Math.Acos(x * vector3d);
                            if (num4 < angle)
                            {
                                angle = num4;
                                o = false;
                                element2 = element3;
                            }
                        }
                    }
                    if (element3.mNodeIds[1] == n)
                    {
                        curve = element3.ModelCurve;
                        curve.Transform(ZenviNia.GGRhino.GGRhino.mXformToCAD);
                        if (curve.PointAtEnd.DistanceTo(p) < DocOptions.dNodeTol)
                        {
                            vector3d = curve.PointAtEnd - curve.PointAtStart;
                            vector3d.Unitize();
                            if ((vector3d - x).IsTiny(num2))
                            {
                                angle = 0.0;
                                o = true;
                                element2 = element3;
                            }
                            else
                            {
                                num4 = Math.Acos(Vector3d.Multiply(x, vector3d) / x.Length / vector3d.Length);
                                if (num4 < angle)
                                {
                                    angle = num4;
                                    o = true;
                                    element2 = element3;
                                }
                            }
                        }
                    }
                }
            }

            // o is written only when a candidate is chosen. If nothing matches, the caller's value
            // is kept and null is returned without any flip.
            if ((element2 != null) && o)
                element2.flipElem();
            return element2;
        }

        /// <summary>
        /// Shows every document object, lights and grips excluded, whose attribute user string
        /// starts with a frame or node reference that parses against this model. For a frame, the
        /// solid linked to the frame with the same ID in mFrames is shown too. It always returns
        /// true.
        /// </summary>
        internal bool ShowSelectedFrames(RhinoDoc doc)
        {
            ObjectEnumeratorSettings enumeratorSettings = new ObjectEnumeratorSettings();
            ObjectEnumeratorSettings objEnuSett1 = enumeratorSettings;
            objEnuSett1.IncludeLights = false;
            enumeratorSettings.IncludeGrips = false;
            string str = "";
            foreach (RhinoObject obj1 in doc.Objects.GetObjectList(enumeratorSettings))
            {
                str = obj1.Attributes.GetUserString(UserDataKeys.AttributeKey);
                if (str != null)
                {
                    // The user string is split on each character of the separator string, and only
                    // the first part is parsed.
                    string[] strArray = str.Split(StringTable.sgk(624).ToCharArray());
                    SAP.SAPFrame ssFrame;
                    if ((ssFrame = SAP.SAPFrame.Parse(strArray[0], this)) != null)
                    {
                        doc.Objects.Show(obj1, true);
                        SAP.SAPFrame se1;
                        // For a frame, the object linked to the matching frame in mFrames is shown
                        // as well.
                        if ((se1 = AnalysisData.mFrames[ssFrame.mId]) != null)
                            doc.Objects.Show(se1.mSolidGuid, true);
                    }
                    else if (NodeRecord.Parse(this, strArray[0]) != null)
                        doc.Objects.Show(obj1, true);
                }
            }
            return true;
        }


        /// <summary>
        /// Returns false without drawing when the brj validation result is not VALID, when
        /// ShowDisplayOptions declines, or when the file fails to open. Prior objects are removed
        /// before the options are shown. Messages collected while opening are printed whether or
        /// not the open succeeded. It returns true only when DrawModel reports Success.
        /// </summary>
        internal bool ImportModel(RhinoDoc doc, bool b2DOnly, bool b3DLayer, string modelPath)
        {

            if (Validation.bqb.brj() != Validation.VALIDATE.VALID)
                return false;
            ggBasic.printMessage(StringTable.sgk(645));
            RemovePriorObjects(doc);
            if (!ShowDisplayOptions(b3DLayer, b2DOnly))
                return false;

            List<string> strArray49 = new List<string>();
            bool flag12 = OpenAttachedFile(modelPath, new ImportOptions() { AttachToInstance = false }, strArray49);
            foreach (string str in strArray49)
            {
                ggBasic.printMessage(str);
            }
            if (flag12)
            {
                if (this.DrawModel(doc) == Rhino.Commands.Result.Success)
                {
                    return true;
                }
            }
            return false;
        }

    }
}
