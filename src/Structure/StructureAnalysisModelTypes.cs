/*
 * Defines the option and helper types used to bake a structure analysis model into a live SAP
 * model, the bake steps for section cuts, load definitions, load patterns and loads, and a set of
 * ModifyModel edits applied to a cSapModel. BakeOptions carries the state the bake steps share:
 * scale and unit factors, an optional log, a report of counts, and the node array and index. The
 * bake steps walk AnalysisData collections by index from 1 to Last and skip null slots. Before
 * adding named items, the load definition and load pattern steps read the model's existing names
 * into lowercased sets, so each named item is added at most once. BakeFactory reads the SAP
 * version and, from version 23, the existing item names, which decide whether vehicle tables are
 * cleared before writing. Each ModifyModel subclass implements Apply with length and force factors
 * and appends exception messages to a shared output string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Holds three header strings, each starting as an empty string rather than null.
        /// </summary>
        public class ModelInformation
        {
            private string titleText = "";
            private string subTitleText = "";
            private string jobNumberText = "";

            public string Title { get { return titleText; } set { titleText = value; } }
            public string SubTitle { get { return subTitleText; } set { subTitleText = value; } }
            public string JobNumber { get { return jobNumberText; } set { jobNumberText = value; } }
        }
        /// <summary>
        /// Plain option flags: the public switches default to true, hidden elements default to
        /// excluded, and both name strings start empty.
        /// </summary>
        public class ConvertToIfcOptions
        {
            public bool IgnoreDummyElements = true;
            public bool VerticalElementsAsColumns = true;
            public bool GenerateStructureAnalysis = true;
            public bool MergeAdjacentCurveElements = true;
            internal bool IncludeHiddenElements = false;
            internal string StructuralModelName = "";
            internal string ProjectDescription = "";
        }
        /// <summary>
        /// A name lookup that matches keys regardless of case and surrounding spaces, and returns
        /// the input unchanged when there is no match.
        /// </summary>
        internal class StringMap
        {
            private Dictionary<string, string> normalizedEntries = new Dictionary<string, string>();
            internal void Add(string primary, string alternate)
            {
                // The key is lowercased, trimmed and passed through ggBasic.ASCII, while the
                // alternate is only trimmed and keeps its case. The indexer assignment means a
                // second Add whose key normalizes the same replaces the first entry instead of
                // throwing.
                normalizedEntries[ggBasic.ASCII(primary.ToLower().Trim())] = alternate.Trim();
            }
            internal string Lookup(string name)
            {
                // The key is normalized exactly as in Add. For example, after Add("Beam ", " B1"),
                // Lookup("BEAM") returns "B1", while a miss such as Lookup(" Col ") returns " Col
                // " with its spaces intact.
                string key = ggBasic.ASCII(name.ToLower().Trim());
                if (normalizedEntries.TryGetValue(key, out string str))
                    return str;
                return name;
            }
        }
        public enum UNITS { lb_in_F, lb_ft_F, kip_in_F, kip_ft_F, kN_mm_C, kN_m_C, kgf_mm_C, kgf_m_C, N_mm_C, N_m_C, Ton_mm_C, Ton_m_C, kN_cm_C, kgf_cm_C, N_cm_C, Ton_cm_C };
        internal enum AxisIndex { FirstAxis, SecondAxis, ThirdAxis };
        /// <summary>
        /// Per-bake settings and working state that is passed to every bake step, which reads the
        /// factors from it and writes log and report text into it.
        /// </summary>
        public class BakeOptions
        {
            /// <summary>
            /// Null by default, and every bake step checks for null before appending, so logging
            /// happens only when a caller supplies a builder.
            /// </summary>
            internal System.Text.StringBuilder LogBuilder = null;
            internal System.Text.StringBuilder ReportBuilder = new StringBuilder();
            public bool SaveModelOnBake = false;
            /// <summary>
            /// Passed as the length scale to most ApplyToModel calls and to updateCOM; UnitFactor
            /// is passed only to wind baking and structure loads in this file.
            /// </summary>
            internal double ScaleFactor = 1.0;
            internal double UnitFactor = 1.0;
            internal StructureArray<StructNode> NodeArray = null;
            /// <summary>
            /// The tolerance is read from StructureModel.DocOptions.pointTol when the options
            /// object is created, so a later change to that tolerance does not affect an existing
            /// index.
            /// </summary>
            internal ZenviNia.Geometry.NodeOctree NodeIndex = new ZenviNia.Geometry.NodeOctree(StructureModel.DocOptions.pointTol);

            private bool attachToInstance = false;
            /// <summary>
            /// Updates the existing instance rather than creating a new instance (SAP only). Be mindful of working units. Model will close after bake operation if class instances created.
            /// </summary>
            public bool AttachToInstance { get { return attachToInstance; } set { attachToInstance = value; } }

            public LicenseLevel LicenseLevel;
            public bool BakeAll = true;
            public bool NewFile = true;
            /// <summary>
            /// Valid location and name of file to save the output.
            /// </summary>
            public string DocumentPath = "";
            /// <summary>
            /// Template file for conversion to IFC
            /// </summary>
            public string TemplatePath = "";
            private bool comBake = false;
            /// <summary>
            /// When true the bake operation will exectute in a separate thread. (Default=false, SAP and Etabs only)
            /// </summary>
            public bool ComBake { get { return comBake; } set { comBake = value; } }
            /// <summary>
            /// Places the object in the Windows clipboard
            /// </summary>
            public bool PlaceInClipboard;
            /// <summary>
            /// Path to application executable
            /// </summary>
            public string ApplicationPath = "";
            /// <summary>
            /// Casting null picks the model-taking overload, so the node array starts unbound to
            /// any model.
            /// </summary>
            public BakeOptions() { NodeArray = new StructureArray<StructNode>((StructureAnalysisModel)null); }
            /// <summary>
            /// This constructor copies attToInst into AttachToInstance.
            /// </summary>
            internal BakeOptions(StructureAnalysisModel model, bool comBake, bool newFile, bool attToInst, bool bakeAll) : this()
            {
                ComBake = comBake;
                // The constructor chains to this() first, so this replaces the unbound array with
                // one bound to the given model.
                NodeArray = new StructureArray<StructNode>(model);
                NewFile = newFile;
                BakeAll = bakeAll;
                AttachToInstance = attToInst;
                ReportBuilder = new StringBuilder();
            }
            /// <summary>
            /// Copies settings, but NodeArray is the same object as the source's. LogBuilder and
            /// ReportBuilder are fresh builders, so logging stays on or off as in the source, but
            /// no text is carried over. NodeIndex is a new empty index from its field initializer,
            /// and LicenseLevel and SaveModelOnBake keep their defaults.
            /// </summary>
            public BakeOptions(BakeOptions options)
            {
                ComBake = options.ComBake;
                PlaceInClipboard = options.PlaceInClipboard;
                NewFile = options.NewFile;
                BakeAll = options.BakeAll;
                if (options.LogBuilder != null)
                    LogBuilder = new StringBuilder();
                ReportBuilder = new StringBuilder();
                DocumentPath = options.DocumentPath;
                TemplatePath = options.TemplatePath;
                NodeArray = options.NodeArray;
                AttachToInstance = options.AttachToInstance;
                ScaleFactor = options.ScaleFactor;
                UnitFactor = options.UnitFactor;
                ApplicationPath = options.ApplicationPath;
            }
        }
        /// <summary>
        /// Pushes each section cut into the SAP model with the scale factor, either all of them
        /// when BakeAll is set or only those whose status is still UNDEFINED.
        /// </summary>
        private void BakeSectionCuts(BakeOptions a)
        {
            // Indexes run from 1 to Last inclusive, so slot 0 is never read.
            int c = AnalysisData.SectionCuts.Last;
            int d = 0;
            for (int i = 1; i <= c; i++)
            {
                SAP.SAPSectionCut cut = AnalysisData.SectionCuts[i];
                if(cut != null && ((cut.Status == StructObj.STATUS.UNDEFINED) || a.BakeAll))
                    cut.updateCOM(SapObject.SapModel, a.ScaleFactor);
            }
            if (d > 0)
                a.ReportBuilder.Append("SectionCuts: " + d.ToString());
        }
        /// <summary>
        /// Writes response spectra, mass sources, load cases and load combinations to the SAP
        /// model, in that order, logging each item's text when a log builder is present.
        /// </summary>
        private void BakeLoadDefinitions(BakeOptions a)
        {
            int scl = 0;
            // Adding 1 and looping with < covers the same 1 to Last range as an inclusive loop.
            int Last = AnalysisData.ResponseSpectra.Last + 1;
            for (int i = 1; i < Last; i++)
            {
                StructLoads.ResponseSpectra spec = AnalysisData.ResponseSpectra[i];
                if (spec != null)
                {
                    SAP.SAPResponseSpectrum sapSpec = spec as SAP.SAPResponseSpectrum;
                    string l = sapSpec.ToString();
                    // An item whose ToString is empty is neither logged nor applied.
                    if (l != "")
                    {
                        if (a.LogBuilder != null)
                            a.LogBuilder.Append(l + ggBasic.GG_LINE_TERM);
                        sapSpec.ApplyToModel(SapObject.SapModel, a.ScaleFactor);
                    }
                }
            }
            string[] b = new string[0];
            int d = 0;
            // Reads the existing load case and mass source names from the model. The count
            // variable is reused as an out value and is not needed afterwards.
            SapObject.SapModel.LoadCases.GetNameList(ref d, ref b);
            string[] sourceMass = new string[0];
            SapObject.SapModel.SourceMass.GetNameList(ref d, ref sourceMass);
            // Lowercasing makes the duplicate test ignore case, so a definition named "DEAD" is
            // skipped when the model already has "Dead".
            HashSet<string> usedLoadCases = new HashSet<string>(), usedMassSources = new HashSet<string>();
            foreach (string l in b)
                usedLoadCases.Add(l.ToLower());
            foreach (string s in sourceMass)
                usedMassSources.Add(s.ToLower());
            Last = AnalysisData.MassSources.Last + 1;
            for (int i = 1; i < Last; i++)
            {
                SAP.SAPMassSource load = AnalysisData.MassSources[i];
                if (load != null)
                    try
                    {
                        string l = load.ToString();
                        if (l != "")
                        {
                            if (a.LogBuilder != null)
                                a.LogBuilder.Append(l + ggBasic.GG_LINE_TERM);
                            if (!usedMassSources.Contains(load.Name.ToLower()))
                            {
                                // The name is added to the set before the call, so a second mass
                                // source with the same name later in the array is skipped.
                                usedMassSources.Add(load.Name.ToLower());
                                load.AddToModel(SapObject.SapModel);
                                scl++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Each mass source has its own try, so one failure is printed and the loop
                        // goes on to the next.
                        ggBasic.printMessage("Error with MassSource " + load.Name.ToString() + ": " + e.Message);
                    }
            }
            if (scl > 0)
                a.ReportBuilder.Append("MassSources: " + scl.ToString());
            // Missing load cases are gathered during the scan and written only after it finishes,
            // so every name is checked before any case is added to the model.
            List<SAP.SAPLoadCase> missingCases = new List<SAP.SAPLoadCase>();
            Last = AnalysisData.LoadCases.Last + 1;
            for (int i = 1; i < Last; i++)
            {
                SAP.SAPLoadCase load = AnalysisData.LoadCases[i];
                if (load != null)
                    try
                    {
                        string l = load.ToString();
                        if (l != "")
                        {
                            // Cases marked EXTERNAL are skipped before logging, so they are
                            // neither logged nor applied.
                            if (load.Status == StructObj.STATUS.EXTERNAL)
                                continue;
                            if (a.LogBuilder != null)
                                a.LogBuilder.Append(l + ggBasic.GG_LINE_TERM);
                            string name = load.Name.ToLower();
                            if(!usedLoadCases.Contains(name))
                            {
                                usedLoadCases.Add(name);
                                missingCases.Add(load);
                                scl++;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ggBasic.printMessage("Error with LoadCase " + load.Name.ToString() + ": " + e.Message);
                    }
            }
            foreach (SAP.SAPLoadCase iter in missingCases)
                try
                {
                    // Each apply has its own try, so one failing case does not stop the remaining
                    // ones.
                    iter.ApplyToModel(SapObject.SapModel, a.ScaleFactor);
                }
                catch (Exception e)
                {
                    ggBasic.printMessage("Error with LoadCase " + iter.Name.ToString() + ": " + e.Message);
                }
            if (scl > 0)
                a.ReportBuilder.Append("LoadCases: " + scl.ToString());
            Last = AnalysisData.LoadCombinations.Last + 1;
            scl = 0;
            for (int i = 1; i < Last; i++)
            {
                StructLoads.StructLoadCaseCombination load = AnalysisData.LoadCombinations[i];
                if (load != null)
                    try
                    {
                        // For combinations, EXTERNAL is checked before ToString. Every other
                        // combination with non-empty text is added without a name check against
                        // the model.
                        if (load.Status == StructObj.STATUS.EXTERNAL)
                            continue;
                        string l = load.ToString();
                        if (l != "")
                        {
                            if (a.LogBuilder != null)
                                a.LogBuilder.Append(l + ggBasic.GG_LINE_TERM);
                            load.AddToModel(SapObject.SapModel);
                        }
                    }
                    catch (Exception e)
                    {
                        ggBasic.printMessage("Error with LoadCaseCombination " + load.ToString() + ": " + e.Message);
                    }
            }
            if (scl > 0)
                a.ReportBuilder.Append("LoadCaseCombinations: " + scl.ToString());
        }
        /// <summary>
        /// Writes joint patterns, vehicles, load patterns (with moving and wind patterns batched
        /// into table writers) and then the individual loads into the SAP model.
        /// </summary>
        private void BakePatternsAndLoads(BakeOptions a, BakeFactory bakeFactory)
        {
            int scl = 0;
            int nameCount = 0;
            string[] patternNames = new string[0];
            // The pattern name list from the model is lowercased into a set and used to skip joint
            // patterns that already exist.
            SapObject.SapModel.PatternDef.GetNameList(ref nameCount, ref patternNames);
            HashSet<string> usedPatternNames = new HashSet<string>();
            foreach (string s in patternNames)
                usedPatternNames.Add(s.ToLower());
            foreach (SAP.JointPattern jointPattern in AnalysisData.JointPatterns)
                if (jointPattern != null && !usedPatternNames.Contains(jointPattern.Name))
                    jointPattern.CreatePatternInModel(SapObject.SapModel);
            // Joint patterns defined by XYZ are applied on every bake, with no existing-name
            // check.
            foreach (SAP.JointPatternByXYZ jointPattern in AnalysisData.JointPatternsByXYZ)
                if (jointPattern != null)
                    jointPattern.ApplyToModel(SapObject.SapModel);
            string[] names = new string[0];
            SapObject.SapModel.LoadPatterns.GetNameList(ref nameCount, ref names);
            HashSet<string> usedNames = new HashSet<string>();
            foreach (string s in names)
                usedNames.Add(s.ToLower());
            // Vehicle tables are touched only when at least one vehicle slot exists, and null
            // slots are left out of the list.
            int Last = AnalysisData.Vehicles.Last;
            if (Last > 0)
            {
                List<SAP.SAPVehicle> vehicles = new List<SAP.SAPVehicle>();
                for (int i = 1; i <= Last; i++)
                {
                    SAP.SAPVehicle l = AnalysisData.Vehicles[i];
                    if (l != null)
                        vehicles.Add(l);
                }
                VehicleWriter a2Dv = new VehicleWriter(SapObject.SapModel);
                // A table is cleared only when BakeFactory found its name among the existing
                // items. From SAP version 23 up, it then gets the full vehicle list and is
                // committed.
                if (bakeFactory.ExistingItemNames.Contains(a2Dv.TableName))
                    a2Dv.Clear();
                a2Dv.WriteVehicles(vehicles);
                a2Dv.Commit(true);
                VehicleLoadWriter a2Dv2 = new VehicleLoadWriter(SapObject.SapModel);
                if (bakeFactory.ExistingItemNames.Contains(a2Dv2.TableName))
                    a2Dv2.Clear();
                a2Dv2.WriteVehicleLoads(vehicles);
                a2Dv2.Commit(true);
            }
            List<SAP.SAPLoadPatternMoving> loadPatternMovings = new List<SAP.SAPLoadPatternMoving>();
            List<SAP.SAPLoadPatternAutoWindUser> loadPatternAutoWindUsers = new List<SAP.SAPLoadPatternAutoWindUser>();
            // Skips null, generated and EXTERNAL patterns, and any whose ToString is null or
            // empty.
            foreach (SAP.SAPLoadPattern load in AnalysisData.LoadPatterns)
                if (load != null && (load.IsGenerated == false) && (load.Status != StructObj.STATUS.EXTERNAL))
                {
                    string l = load.ToString();
                    if (!string.IsNullOrEmpty(l))
                    {
                        scl++;
                        if (a.LogBuilder != null)
                            a.LogBuilder.Append(l + StringTable.Get(55737));
                        // Wind-user and moving patterns are collected for the table writers below.
                        // Any other pattern is either reset, if the model already has its name, or
                        // applied as new.
                        if (load is SAP.SAPLoadPatternAutoWindUser sapTemp)
                        {
                            loadPatternAutoWindUsers.Add(sapTemp);
                            scl++;
                        }
                        else if (load is SAP.SAPLoadPatternMoving moving)
                        {
                            loadPatternMovings.Add(moving);
                            scl++;
                        }
                        else if (usedNames.Contains(load.Name.ToLower()))
                        {
                            if (load.Status != StructObj.STATUS.EXTERNAL)
                            {
                                SapObject.SapModel.SelectObj.All();
                                SapObject.SapModel.PointObj.DeleteLoadForce("", load.Name, SAP2000v1.eItemType.SelectedObjects);
                                SapObject.SapModel.LoadPatterns.SetSelfWTMultiplier(load.Name, load.mSelfWeightMltpr);
                                SapObject.SapModel.FrameObj.DeleteLoadDistributed("", load.Name, SAP2000v1.eItemType.SelectedObjects);
                                SapObject.SapModel.FrameObj.DeleteLoadPoint("", load.Name, SAP2000v1.eItemType.SelectedObjects);
                                SapObject.SapModel.AreaObj.DeleteLoadSurfacePressure("", load.Name, SAP2000v1.eItemType.SelectedObjects);
                            }
                            // Clears the select-all so it does not carry into later calls that act
                            // on selected objects.
                            SapObject.SapModel.SelectObj.ClearSelection();
                        }
                        else
                        {
                            // Recording the name means a later pattern with the same name takes
                            // the reset path instead of being applied again.
                            usedNames.Add(load.Name.ToLower());
                            load.ApplyToModel(SapObject.SapModel, a.ScaleFactor);
                        }
                    }
                }
            // All three moving-load tables are cleared and written before any commit, and only the
            // last Commit passes true.
            if (loadPatternMovings.Count > 0)
            {
                MovingLoadPatternWriter b = new MovingLoadPatternWriter(SapObject.SapModel);
                b.Clear();
                b.WriteMovingLoadPatterns(loadPatternMovings);
                MovingLoadPatternOffsetWriter c = new MovingLoadPatternOffsetWriter(SapObject.SapModel);
                c.Clear();
                c.WriteMovingLoadPatternOffsets(loadPatternMovings);
                MovingLoadVehicleDataWriter d = new MovingLoadVehicleDataWriter(SapObject.SapModel);
                d.Clear();
                d.WriteMovingLoadVehicleDatas(loadPatternMovings);
                b.Commit(false);
                c.Commit(false);
                d.Commit(true);
            }
            if (loadPatternAutoWindUsers.Count > 0)
            {
                WindPatternBaker f = new WindPatternBaker(SapObject.SapModel);
                f.Clear();
                WindDefinitionBaker g = new WindDefinitionBaker(SapObject.SapModel);
                g.Clear();
                // The handle for the "name" field is used to delete the existing wind rows for
                // every pattern being baked, in both tables, before new rows are added.
                WindDefinitionHandle h = g.Find("name");
                HashSet<string> allLPatterns = new HashSet<string>();
                foreach (SAP.SAPLoadPatternAutoWindUser k in loadPatternAutoWindUsers)
                    allLPatterns.Add(k.Name);
                g.DeleteMatching(h, allLPatterns);
                f.DeleteMatching(h, allLPatterns);
                // Each wind pattern gets one record with fixed coefficient, parameter and method
                // strings, and BakeWind writes its definition row using both factors.
                foreach (SAP.SAPLoadPatternAutoWindUser i in loadPatternAutoWindUsers)
                {
                    TableRecord dict = f.AddRecord();
                    dict["name"] = i.Name;
                    dict["coeffs"] = "Alpha";
                    dict["param"] = "Constant";
                    dict["method"] = "AS1170.2";
                    i.BakeWind(g, a.ScaleFactor, a.UnitFactor);
                }
                f.Commit(true);
                g.Commit(true);
            }
            if (scl > 0)
                a.ReportBuilder.Append("LoadPatterns: " + scl.ToString());
            scl = 0;
            // Loads are sent when they are UNDEFINED or when BakeAll is set. Only those whose
            // ApplyToModel returns true are counted, and failures are printed by their text.
            Last = AnalysisData.Loads.Last + 1;
            for (int i = 1; i < Last; i++)
            {
                StructLoads.StructLoad load = AnalysisData.Loads[i];
                if (load != null)
                    if ((load.Status == StructObj.STATUS.UNDEFINED) || a.BakeAll)
                    {
                        string l = load.ToString();
                        if (a.LogBuilder != null)
                            a.LogBuilder.Append(l + StringTable.Get(55737));
                        if (load.ApplyToModel(SapObject.SapModel, a.ScaleFactor, a.UnitFactor))
                            scl++;
                        else
                            ggBasic.printMessage("Error with " + load.ToString());
                    }
            }
            if (scl > 0)
                a.ReportBuilder.Append("StructureLoads: " + scl.ToString());
        }
        /// <summary>
        /// Gathers version information from a SAP model once, at construction, for use during a
        /// bake.
        /// </summary>
        public class BakeFactory
        {
            internal double SapVersion;
            internal string SapVersionText = "";
            internal HashSet<string> ExistingItemNames = new HashSet<string>();
            public BakeFactory(SAP2000v1.cSapModel model)
            {
                // For a version below 23, ExistingItemNames stays an empty set, so the table
                // clears in BakePatternsAndLoads are skipped.
                SapVersion = GetVersionNumberAndText(model, out SapVersionText);
                if(SapVersion >= 23)
                {
                    ExistingNameLoader.LoadNames(model, SapVersion, out ExistingItemNames);
                }
            }
        }
    }
    /// <summary>
    /// Bundles the load cases to run, a global restraint and solver options for a solve.
    /// </summary>
    public class SolveOptions
    {
        internal bool IsEmpty = false;
        internal List<SAP.SAPLoadCase> Tasks = new List<SAP.SAPLoadCase>();
        internal StructNodeRestraint GlobalRestraint = null;
        internal SAP.SAPSolverOptions SolverOptions = null;
        /// <summary>
        /// The task list is stored as given, so Tasks may be null. IsEmpty is set for both a null
        /// list and an empty one.
        /// </summary>
        public SolveOptions(List<SAP.SAPLoadCase> tasks, StructNodeRestraint globalRestraint, SAP.SAPSolverOptions solverOptions)
        {
            Tasks = tasks;
            if (tasks == null || tasks.Count == 0)
                IsEmpty = true;
            GlobalRestraint = globalRestraint;
            SolverOptions = solverOptions;
        }
        /// <summary>
        /// The copy shares the same task list and option objects as the source, not copies of them.
        /// </summary>
        public SolveOptions(SolveOptions solveOptions)
        {
            IsEmpty = solveOptions.IsEmpty;
            Tasks = solveOptions.Tasks;
            GlobalRestraint = solveOptions.GlobalRestraint;
            SolverOptions = solveOptions.SolverOptions;
        }
    }
    /// <summary>
    /// Two import switches, both false by default.
    /// </summary>
    public class ImportOptions
    {
        private bool importForConversion = false;
        /// <summary>
        /// Returns all data required for analysis (sections, section assignments, internal node positions, objects included in load cases)
        /// </summary>
        public bool ImportForConversion { get { return importForConversion; } set { importForConversion = value; } }
        private bool attachToInstance = false;
        /// <summary>
        /// Interacts with existing instance
        /// </summary>
        public bool AttachToInstance { get { return attachToInstance; } set { attachToInstance = value; } }
    }
    /// <summary>
    /// One edit to an open SAP model. Apply receives a length factor, a force factor and a string
    /// to which error messages are appended.
    /// </summary>
    public abstract class ModifyModel
    {
        internal abstract void Apply(SAP2000v1.cSapModel a, double b, double c, ref string s);
    }
    public class RelocateNode : ModifyModel
    {
        internal StructNode Node;
        internal Vector3d Translation = Vector3d.Unset;
        public RelocateNode(StructNode node, Vector3d translation)
        {
            Node = node;
            Translation = translation;
        }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // Only the length factor is applied. For example, a node at (1, 2, 3) with factor
                // 1000 is sent as (1000, 2000, 3000).
                Point3d p = Node.Point * m_LengthFactor;
                // The point is moved to the node's current Point, not by Translation, in the
                // model's length units.
                SapModel.EditPoint.ChangeCoordinates_1(Node.Name, p.X, p.Y, p.Z, false);
            }
            catch (Exception e)
            {
                // Errors are appended to the output with a line terminator, so several failed
                // edits accumulate one message per line.
                output = output + e.Message + ggBasic.GG_LINE_TERM;
            }
        }
    }
    public class AssignPointSpring : ModifyModel
    {
        internal StructNode Node;
        internal StructNodeSupport Support;
        internal bool LocalAxis;
        public AssignPointSpring(StructNode node, StructNodeSupport support, bool localAxis)
        {
            Node = node;
            Support = support;
            LocalAxis = localAxis;
        }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                StructNodeSupport ef = Support;
                // Six stiffnesses in the order X, Y, Z, XX, YY, ZZ are passed to SetSpring as
                // given, without the length or force factors.
                double[] kvals = new double[] { ef.X, ef.Y, ef.Z, ef.XX, ef.YY, ef.ZZ };
                // A non-zero return code is printed through ggBasic.printMessage and does not go
                // into output; only exceptions are appended there.
                if (SapModel.PointObj.SetSpring(Node.Name, ref kvals, StructObj.DefaultItemType, LocalAxis, true) != 0)
                {
                    ggBasic.printMessage("Error assigning StructNodeSupport to node " + Node.Label);
                }
            }
            catch (Exception e)
            {
                output = output + e.Message + " in AssignPointSpring method#" + ggBasic.GG_LINE_TERM;
            }
        }
    }
    /// <summary>
    /// Shared base that holds the section name for the frame-section edits below.
    /// </summary>
    public abstract class SectionAssignment : ModifyModel
    {
        private string sectionName = "";
        public string SectionName { get { return sectionName; } set { sectionName = value; } }
    }
    public class SectionAssignmentByName : SectionAssignment
    {
        private string frameName = "";
        public string FrameName { get { return frameName; } set { frameName = value; } }
        public SectionAssignmentByName(string frameName, string sectionName)
        {
            FrameName = frameName;
            SectionName = sectionName;
        }
        public override string ToString()   { return FrameName + " - " + SectionName;   }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // The frame is chosen by name with the default item type. The return code is not
                // checked, so only exceptions reach output.
                SapModel.FrameObj.SetSection(FrameName, SectionName, StructObj.DefaultItemType);
            }
            catch (Exception e)
            {
                output = output + e.Message + " in SectionAssignmentByName method#" + ggBasic.GG_LINE_TERM;
            }
        }
    }
    public class SectionAssignmentByGroup : SectionAssignment
    {
        private string groupName = "";
        public string GroupName { get { return groupName; } set { groupName = value; } }
        public SectionAssignmentByGroup(string groupName, string sectionName)
        {
            GroupName = groupName;
            SectionName = sectionName;
        }
        public override string ToString() {return GroupName + " - " + SectionName; }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // The Group item type makes SetSection apply the section to every frame in the
                // named group.
                SapModel.FrameObj.SetSection(GroupName, SectionName, SAP2000v1.eItemType.Group);
            }
            catch (Exception e)
            {
                output = output + e.Message + " in SectionAssignmentByGroup method#" + ggBasic.GG_LINE_TERM;
            }
        }
    }
    public class SetHinge : ModifyModel
    {
        internal SAP.SAPHinge Hinge;
        public SetHinge(SAP.SAPHinge hinge)
        {
            Hinge = hinge;
        }
        public override string ToString() { return Hinge.ToString(); }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        { }
    }
    public class AssignHinge : ModifyModel
    {
        internal SAP.SAPFrame Frame;
        internal SAP.SAPHingeAssign HingeAssign;
        public AssignHinge(SAP.SAPFrame frame, SAP.SAPHingeAssign hinge)
        {
            Frame = frame;
            HingeAssign = hinge;
        }
        public override string ToString() { return Frame.Label.ToString() + StringTable.Get(27033) + HingeAssign.ToString(); }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        { }
    }
    public class DesignSectionAssignment : ModifyModel
    {
        internal Design.SAPDesignCode.Material DesignType;
        public DesignSectionAssignment(string frameName, string sectionName, Design.SAPDesignCode.Material designType)
        {
            FrameName = frameName;
            SectionName = sectionName;
            DesignType = designType;
        }
        private string frameName = "", sectionName = "";
        public string FrameName { get { return frameName; } set { frameName = value; } }
        public string SectionName { get { return sectionName; } set { sectionName = value; } }
        public override string ToString()   { return DesignType.ToString() + " : " + FrameName + " - " + SectionName;   }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // Only Concrete goes to concrete design; every other material value falls through
                // to steel design.
                switch(DesignType)
                {
                    case Design.SAPDesignCode.Material.Concrete:
                        SapModel.DesignConcrete.SetDesignSection(FrameName, SectionName, false);
                        break;
                    default:
                        SapModel.DesignSteel.SetDesignSection(FrameName, SectionName, false);
                        break;
                }
            }
            catch (Exception e)
            {
                output = output + e.Message + " in SetDesignSection method#" + ggBasic.GG_LINE_TERM;
            }
        }
    }
    public class DeleteFrameElement : ModifyModel
    {
        private string frameName = "";
        public string FrameName { get { return frameName; } set { frameName = value; } }
        public DeleteFrameElement(string frameName)  {  FrameName = frameName;   }
        public override string ToString()   { return "Delete Frame Element: " + FrameName;   }
        internal override void Apply(SAP2000v1.cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // Deletes the frame by name with the default item type, and any exception is
                // appended to output with this method's name.
                SapModel.FrameObj.Delete(FrameName, StructObj.DefaultItemType);
            }
            catch (Exception e)
            {
                output = output + e.Message + " in DeleteFrameElement method#" + ggBasic.GG_LINE_TERM;
            }
        }
    }
}
