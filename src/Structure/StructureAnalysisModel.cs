/*
 * Links this structure model to a SAP2000 session through the SAP2000v1 API and moves model data
 * between them. All instances share the static SapObject connection, which is attached lazily
 * through AttachModel and set back to null whenever a call on it throws. Before baking,
 * GetBakeFactory makes sure a session exists, and PrepareModelObjects opens or creates a model. It
 * then matches the session's points, frames, links and areas against AnalysisData by the id in
 * each name and deletes reserved objects that no longer have a counterpart. ExportModelToSap
 * writes sections, nodes, elements and areas, in that order. RunSapAnalysis sets solver options,
 * active degrees of freedom and run-case flags, then runs the analysis; unit-factor, version and
 * install-path helpers support both flows.
 */
using System;
using System.Collections.Generic ;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Rhino;
using Rhino.Geometry;
using Microsoft.Win32;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Settings shared by every instance; LastErrorText is also overwritten with the version
        /// text each time RunSapAnalysis runs.
        /// </summary>
        internal static string ProductName, FileExtension, ApplicationClassName, FileFilter, InstallSubfolder, ProcessName, LastErrorText;
        internal bool IsAttached = false;

        /// <summary>
        /// One API connection shared by all instances; null means not attached, and the methods
        /// below reattach on demand.
        /// </summary>
        internal static SAP2000v1.cOAPI SapObject;
        internal static string DefaultUnitsLabel;

        #region Bake
        /// <summary>
        /// Returns a factory on the live SapModel, or null if no session could be reached; created
        /// tells the caller that a fresh attach happened.
        /// </summary>
        private BakeFactory GetBakeFactory(BakeOptions options, ref bool created, ref string outcome)
        {
            // Unhide acts as a liveness probe: if the session has gone away the call throws, and
            // the stale handle is dropped so the attach below runs.
            try { if (SapObject != null) SapObject.Unhide(); }
            catch(Exception) { SapObject = null; }
            created = false;
            if (SapObject == null)
            {
                AttachModel(options.LicenseLevel, false, options.AttachToInstance, ref outcome);
                // created is set even if the attach failed; the null check below is what catches
                // that case.
                created = true;
            }
            if (SapObject == null)
                return null;
            return new BakeFactory(SapObject.SapModel);
        }
        /// <summary>
        /// Brings the SAP model into a known state and reconciles its objects with AnalysisData; it
        /// expects SapObject to be attached, as GetBakeFactory does.
        /// </summary>
        private void PrepareModelObjects(BakeOptions options, BakeFactory bakeFactory, bool created, ref string err)
        {
            string templatePath = options.TemplatePath;
            // A template path wins over a new blank model; when neither is asked for and no attach
            // just happened, the existing model is kept and only its results are cleared.
            if (created || options.NewFile || !string.IsNullOrEmpty(templatePath))
            {
                if (!string.IsNullOrEmpty(templatePath))
                {
                    OpenFileInModel(templatePath);
                }
                else
                {
                    // The model's Units value maps to eUnits by adding one, so a Units value of 5
                    // selects eUnits 6.
                    eUnits u = (eUnits)((int)Units + 1);
                    if(options.NewFile || created)
                    {
                        SapObject.SapModel.InitializeNewModel(u);
                        SapObject.SapModel.File.NewBlank();
                        SapObject.SapModel.SetPresentUnits(u);
                        // All six degrees of freedom (three translations, three rotations) are
                        // switched on for the new model.
                        bool[] activedofs = new bool[6] { true, true, true, true, true, true };
                        SapObject.SapModel.Analyze.SetActiveDOF(ref activedofs);
                    }
                }
            }
            else
            {
                SapObject.SapModel.Analyze.DeleteResults("", true);
            }
            // These factors convert from model units to SAP units and are stored on options for
            // the bake calls that follow.
            double scaleForce = 1, scaleLength = 1;
            GetConversionFactors((eUnits)(int)(Units + 1), out scaleLength, out scaleForce);
            options.ScaleFactor = scaleLength;
            options.UnitFactor = scaleForce;
            int n = 0, id = 0;
            double x = 0, y = 0, z = 0;
            // n and pnames are reused by every GetNameList call below; each call replaces them
            // with that object type's count and names.
            string[] pnames = new string[1];
            if (SapObject.SapModel.PointObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string pname = (string)pnames.GetValue(i);
                    if (IsEnabled)
                    {
                        // Points are not filtered by prefix; any name that yields a positive id is
                        // treated as owned by this model.
                        id = ParseDigitsFromIndex(pname, 5);
                        if (id > 0)
                        {
                            SapObject.SapModel.PointObj.GetCoordCartesian(pname, ref x, ref y, ref z, StringTable.GetString(26543));
                            // SAP coordinates are divided back into model units: with scaleLength
                            // 1000 (mm), x = 2500 becomes 2.5.
                            Point3d location = new Point3d(x / scaleLength, y / scaleLength, z / scaleLength);
                            options.NodeIndex.TryReplace(id, location);
                            // A point with no node at that id is added as a new node; a matching
                            // node whose analytical name differs only has its SapName updated.
                            StructNode n1 = AnalysisData.Nodes[id];
                            if (n1 == null)
                            {
                                StructNode point = new StructNode(id, location);
                                point.m_AnalyticalName = pname;
                                options.NodeArray.Add(point);
                                SapObject.SapModel.PointObj.SetSpecialPoint(pname, false, StructObj.GG_RESERVED);
                            }
                            else if (n1.m_AnalyticalName != pname)
                                n1.SapName = pname;
                        }
                    }
                    else
                    {
                        // When not enabled, points are matched by name instead of id, and only
                        // matches are added.
                        NodeRecord n2 = AnalysisData.Nodes.getByName(pname);
                        if (n2 != null)
                        {
                            {
                                StructNode n3 = new StructNode(n2.ID, n2.m_Location);
                                options.NodeArray.Add(n3);
                                SapObject.SapModel.PointObj.SetSpecialPoint(pname, false, StructObj.GG_RESERVED);
                            }
                        }
                    }
                }
            }
            if (SapObject.SapModel.FrameObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (IsEnabled)
                    {
                        // Only names starting with "GG" (case-insensitive) take part; other frames
                        // in the model are left alone.
                        if (name.StartsWith("GG", true, CultureInfo.CurrentCulture))
                        {
                            id = ParseDigitsFromIndex(name, 7);
                            if (id > 0)
                            {
                                // A reserved frame whose id has no element in AnalysisData is
                                // deleted; a matched element is flagged as present so its bake can
                                // account for the existing object.
                                SAPElem sel = AnalysisData.Elements[id] as SAPElem;
                                if (sel == null)
                                {
                                    int ret = SapObject.SapModel.FrameObj.Delete(name, StructObj.GG_RESERVED);
                                    if (ret != 0)
                                        ggBasic.printMessage("failed to delete " + name);
                                }
                                else
                                {
                                    sel.SapExists = true;
                                    if (sel.m_AnalyticalName != name)
                                        sel.SapName = name;
                                }
                            }
                        }
                    }
                    else
                    {
                        // When not enabled nothing is deleted; elements found by name are just
                        // flagged as present.
                        SAPElem se = AnalysisData.Elements.getByName(name) as SAPElem;
                        if(se != null)
                            se.SapExists = true;
                    }
                }
            }


            // Links follow the same id matching and delete-or-flag rule as frames.
            if (SapObject.SapModel.LinkObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (IsEnabled)
                    {
                        if (name.StartsWith("GG", true, CultureInfo.CurrentCulture))
                        {
                            id = ParseDigitsFromIndex(name, 7);
                            if (id > 0)
                            {
                                SAPElem sel = AnalysisData.Elements[id] as SAPElem;
                                if (sel == null)
                                {
                                    int ret = SapObject.SapModel.LinkObj.Delete(name, StructObj.GG_RESERVED);
                                    if (ret != 0)
                                        ggBasic.printMessage("failed to delete " + name);
                                }
                                else
                                {
                                    sel.SapExists = true;
                                    if (sel.m_AnalyticalName != name)
                                        sel.SapName = name;
                                }
                            }
                        }
                    }
                    else
                    {
                        SAPElem se = AnalysisData.Elements.getByName(name) as SAPElem;
                        if (se != null)
                            se.SapExists = true;
                    }
                }
            }
            // Areas are reconciled whether or not IsEnabled is set, and a failed delete is not
            // reported here.
            if (SapObject.SapModel.AreaObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (name.StartsWith("GG", true, CultureInfo.CurrentCulture))
                    {
                        id = ParseDigitsFromIndex(name, 5);
                        if (id > 0)
                        {
                            if (AnalysisData.Areas[id] == null)
                            {
                                SapObject.SapModel.AreaObj.Delete(name, StructObj.GG_RESERVED);
                            }
                            else
                            {
                                SAPElem sel = AnalysisData.Areas[id];
                                if (sel != null)
                                    sel.SapExists = true;
                            }
                        }
                    }
                }
            }
            
            // The names found by ExistingNameLoader are handed to the factory only when the lookup
            // succeeds; otherwise ExistingItemNames is left as it was.
            if (ExistingNameLoader.FindGroup(SapObject.SapModel, bakeFactory.SapVersion, out HashSet<string> names) )
                bakeFactory.ExistingItemNames = names;

            // Every "GG" cable with a positive id is deleted, as AnalysisData holds no cables to
            // match against.
            if (SapObject.SapModel.CableObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (name.StartsWith("GG", true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        id = ParseDigitsFromIndex(name, 7);
                        if (id > 0)
                        {
                            SapObject.SapModel.CableObj.Delete(name, StructObj.GG_RESERVED);
                        }
                    }
                }
            }
            // Solids, constraints and coordinate systems with the "GG" prefix are all deleted
            // regardless of id.
            if (SapObject.SapModel.SolidObj.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (name.StartsWith("GG", true, System.Globalization.CultureInfo.CurrentCulture))
                        SapObject.SapModel.SolidObj.Delete(name, StructObj.GG_RESERVED);
                }
            }
            if (SapObject.SapModel.ConstraintDef.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (name.StartsWith("GG", true, System.Globalization.CultureInfo.CurrentCulture))
                        SapObject.SapModel.ConstraintDef.Delete(name);
                }
            }
            if (SapObject.SapModel.CoordSys.GetNameList(ref n, ref pnames) == 0)
            {
                for (int i = 0; i < n; i++)
                {
                    string name = (string)pnames.GetValue(i);
                    if (name.StartsWith("GG", true, System.Globalization.CultureInfo.CurrentCulture))
                        SapObject.SapModel.CoordSys.Delete(name);
                }
            }
        }
        private void InitVersionText()
        {
            LastErrorText = StringTable.GetString(26915);
        }

        #endregion
        #region utilities
        /// <summary>
        /// Search order: the saved setting, then registry keys 50 down to 1, then the
        /// newest-looking folder under Program Files; the result can still be empty or missing.
        /// </summary>
        internal static string FindInstallDirectory()
        {
            string filePath = GetSavedDirectory();
            if (!string.IsNullOrEmpty(filePath))
            {
                if (Directory.Exists(filePath))
                    return filePath;
            }
            string bestDir = "";
            for (int j = 50; j > 0; j--)
            {
                string subKey = "HKEY_LOCAL_MACHINE\\SOFTWARE\\CSI\\SAP2000\\" + j.ToString();
                // Registry.GetValue returns null when the key is absent and the "" default when
                // the key exists without the value, so the first existing key ends the loop even
                // if its value is empty.
                object kv = Registry.GetValue(subKey, "InstallationDirectory", "");
                if (kv != null)
                {
                    bestDir = kv.ToString();
                    break;
                }
            }
            if(!Directory.Exists(bestDir))
            {
                List<string> testDirs = new List<string>();
                if (!string.IsNullOrEmpty(bestDir))
                    testDirs.Add(bestDir);
                if (!Directory.Exists(bestDir))
                {
                    string programFilesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Computers and Structures");
                    string prefix = "SAP2000 v";
                    if (Directory.Exists(programFilesDir))
                    {
                        string[] dirs = Directory.GetDirectories(programFilesDir, prefix + "*");
                        if (dirs.Length > 0)
                        {
                            // The folder taken is the last one in string order among those
                            // matching "SAP2000 v*".
                            bestDir = dirs.OrderBy(i => i).Last();
                            testDirs.Add(bestDir);
                        }
                    }
                }
                // If the folder still does not exist, further candidate paths are tried; when none
                // matches, each candidate tried is printed so the user can see what was searched.
                if (!Directory.Exists(bestDir))
                {
                    testDirs.Add(bestDir);
                    string path = bestDir + "\\" + "SAP2000.exe";
                    if(Directory.Exists(path))
                        bestDir = path;
                    else
                    {
                        testDirs.Add(bestDir);
                        path = bestDir + @"\bin\" + System.IO.Path.DirectorySeparatorChar + "SAP2000.exe";
                        if (Directory.Exists(path))
                            bestDir = path;
                        else
                        {
                            testDirs.Add(bestDir);
                            path = bestDir + "\\" + "SAP2000.exe";
                            if (Directory.Exists(path))
                                bestDir = path;
                            else
                            {
                                testDirs.Add(bestDir);
                                path = bestDir + @"\bin\" + System.IO.Path.DirectorySeparatorChar + "SAP2000.exe";
                                if (Directory.Exists(path))
                                    bestDir = path;
                                else
                                {
                                    ggBasic.printMessage("SAP Installation Location could not be determined for one of the scenarions");
                                    foreach( string s in testDirs)
                                        ggBasic.printMessage(s);
                                }
                            }
                        }
                    }
                }
            }
            return bestDir;
        }
        /// <summary>
        /// The setting may hold either a folder or a file; for a file its containing folder is
        /// used, and "" is returned when neither exists.
        /// </summary>
        internal static string GetSavedDirectory()
        {
            string settingPath = GGRhinoUtil.Instance.GetSetting(StringTable.GetString(27508), "");
            if (!string.IsNullOrEmpty(settingPath))
            {
                if (Directory.Exists(settingPath))
                        return settingPath;
                if (File.Exists(settingPath))
                {
                    settingPath = Path.GetDirectoryName(settingPath);
                    if (Directory.Exists(settingPath))
                        return settingPath;
                }
            }
            return "";
        }
        internal static double GetVersionNumber(cSapModel sapModel)
        {
            string cs = "";
            return GetVersionNumberAndText(sapModel, out cs);
        }
        /// <summary>
        /// Returns the version as a number and sets cs to the API's version text; a failed
        /// GetVersion call gives 0.
        /// </summary>
        internal static double GetVersionNumberAndText(cSapModel sapModel, out string cs)
        {
            double ret = 0;
            const string t = "";
            cs = t;
            if (sapModel.GetVersion(ref cs, ref ret) != 0)
                return 0;
            Version v;
            if (Version.TryParse(cs, out v))
            {
                // A parseable version string becomes Major plus Minor/10, so "24.1.0" gives 24.1.
                ret = v.Major + (double)v.Minor / 10;
                return ret;
            }
            // Otherwise the text is cut before its second dot, and if the API's own number is
            // about zero that cut text is parsed instead: "23.0.5 x" becomes "23.0", giving 23.
            int i = cs.IndexOf('.');
            if (i > 0)
            {
                i = cs.IndexOf('.', i + 1);
                if (i > 0)
                    cs = cs.Substring(0, i);
            }
            if (ret < 0.00001)
                double.TryParse(cs, out ret);
            return ret;
        }
        internal string GetTemplateName(string modelName)
        {
            return DefaultUnitsLabel;
        }
        internal string GetAppName()
        {
            return StringTable.GetString(27573);
        }
        /// <summary>
        /// Overwrites the chosen file with every AnalysisData log line in windows-1251 encoding;
        /// returns false only if the dialog is cancelled.
        /// </summary>
        internal bool SaveLogToFile()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = FileFilter
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                StreamWriter file = new StreamWriter(saveFileDialog.FileName, false, Encoding.GetEncoding("windows-1251"));
                for (int i = 0; i < AnalysisData.LogLines.Count; i++)
                    file.WriteLine(AnalysisData.LogLines[i]);
                file.Close();
            }
            else
                return false;
            return true;
        }
        /// <summary>
        /// Finds "$UNITS" case-insensitively and reads the comma list up to the next ")": for
        /// "$UNITS(a,b,c)" the fields are "(a", "b" and "c", and "b" goes through getXformUnitToSI.
        /// </summary>
        internal double ParseUnitScale(string line)
        {
            const string uu = "$UNITS";
            // A line without the marker returns -1 and leaves Scales unchanged.
            int ii = line.IndexOf(uu, StringComparison.CurrentCultureIgnoreCase);
            if (ii < 0)
                return -1;
            string th = line.Substring(ii + uu.Length);
            ii = th.IndexOf(")");
            string[] seps = th.Substring(0, ii).Split(",".ToCharArray());
            // The result is stored in Scales.ScaleLength as well as returned.
            return Scales.ScaleLength = ZenviNia.Structure.Units.getXformUnitToSI(seps[1]);
        }
        /// <summary>
        /// Builds factors from SI (N and m) into the given force and length units; the temperature
        /// argument is not used, and unlisted units keep the ScaleFactors defaults.
        /// </summary>
        internal static ScaleFactors GetScaleFactors(eForce f, eLength l, eTemperature t)
        {
            ScaleFactors ret = new ScaleFactors();
            switch(f)
            {
                case eForce.kip:
                    ret.ScaleMoment = 0.00022480894387;
                    break;
                case eForce.kN:
                    ret.ScaleMoment = 0.001;
                    break;
                case eForce.lb:
                    ret.ScaleMoment = 0.22480894387;
                    break;
            }
            // tonf is handled after the switch: 1 N is 0.000101972 tonf.
            if (f == eForce.tonf)
                ret.ScaleMoment = 0.000101972;
            // ScaleLength is units per metre: with mm, 1 m becomes 1000.
            switch (l)
            {
                case eLength.cm:
                    ret.ScaleLength = 100;
                    break;
                case eLength.ft:
                    ret.ScaleLength = 3.28084;
                    break;
                case eLength.inch:
                    ret.ScaleLength = 39.3708;
                    break;
                case eLength.micron:
                    ret.ScaleLength = 1000000;
                    break;
                case eLength.mm:
                    ret.ScaleLength = 1000;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// This is the combined-unit version of the method above. Unit sets not listed, and the N
        /// force part, keep the ScaleFactors defaults.
        /// </summary>
        internal static ScaleFactors GetScaleFactors(eUnits u)
        {
            switch(u)
            { 
                case eUnits.kgf_cm_C:
                    return new ScaleFactors() { ScaleMoment = 0.10197162129779283, ScaleLength = 100 };
                case eUnits.kgf_m_C:
                    // Metre-based sets leave ScaleLength at its default and set only the force
                    // factor.
                    return new ScaleFactors() { ScaleMoment = 0.10197162129779283 };
                case eUnits.kgf_mm_C:
                    return new ScaleFactors() { ScaleMoment = 0.10197162129779283, ScaleLength = 1000 };
                case eUnits.kip_ft_F:
                    return new ScaleFactors() { ScaleMoment = 0.00022480894387, ScaleLength = 3.28084 };
                case eUnits.kip_in_F:
                    return new ScaleFactors() { ScaleMoment = 0.00022480894387, ScaleLength = 39.3708 };
                case eUnits.kN_cm_C:
                    return new ScaleFactors() { ScaleMoment = 0.001, ScaleLength = 100 };
                case eUnits.kN_mm_C:
                    return new ScaleFactors() { ScaleMoment = 0.001, ScaleLength = 1000 };
                case eUnits.kN_m_C:
                    return new ScaleFactors() { ScaleMoment = 0.001 };
                case eUnits.lb_ft_F:
                    return new ScaleFactors() { ScaleMoment = 0.22480894387, ScaleLength = 3.28084 };
                case eUnits.lb_in_F:
                    return new ScaleFactors() { ScaleMoment = 0.22480894387, ScaleLength = 39.3708 };
                case eUnits.N_cm_C:
                    return new ScaleFactors() { ScaleLength = 100 };
                case eUnits.N_mm_C:
                    return new ScaleFactors() { ScaleLength = 1000 };
                case eUnits.Ton_cm_C:
                    return new ScaleFactors() { ScaleMoment = 0.000101972, ScaleLength = 100 };
                case eUnits.Ton_m_C:
                    return new ScaleFactors() { ScaleMoment = 0.000101972 };
                case eUnits.Ton_mm_C:
                    return new ScaleFactors() { ScaleMoment = 0.000101972, ScaleLength = 1000 };
                default:
                    return new ScaleFactors();

            }
        }
        /// <summary>
        /// Reads the section's properties back from SAP and rescales them; scale is the length
        /// factor applied to each value.
        /// </summary>
        private void ApplySectionProperties(cSapModel sm, SAPSect sect, double scale)
        {
            if (sect.SectionProperties == null)
                return;
            double ao = 0, a022 = 0, a023 = 0, torsion = 0, i22 = 0, i33 = 0, s22 = 0, s33 = 0, z22 = 0, z33 = 0, r22 = 0, r33 = 0;
            if (SapObject.SapModel.PropFrame.GetSectProps(sect.Name, ref ao, ref a022, ref a023, ref torsion, ref i22, ref i33, ref s22, ref s33, ref z22, ref z33, ref r22, ref r33) == 0)
            {
                // Areas scale with the square and inertias with the fourth power: at scale 0.001,
                // an area of 10000 mm² gives 0.01 m².
                double scale2 = scale * scale;
                double scale4 = scale2 * scale2;
                sect.SectionProperties.A = (scale2 * ao);
                // SAP's 2-axis shear area is stored as Asz and the 3-axis one as Asy; likewise I33
                // goes to Iyy and I22 goes to Izz. Section moduli, plastic moduli and radii are
                // read but not stored.
                sect.SectionProperties.Asz = (scale2 * a022);
                sect.SectionProperties.Asy = (scale2 * a023);
                sect.SectionProperties.It = (torsion * scale4);
                sect.SectionProperties.Iyy = (i33 * scale4);
                sect.SectionProperties.Izz = (i22 * scale4);
            }
        }
        /// <summary>
        /// Attaches if needed and opens the file; if that throws, the connection is dropped,
        /// reattached and the open is tried once more. false means both tries failed.
        /// </summary>
        private bool TryConnectToSap(LicenseLevel license, string templatePath, bool createApplicationIfNoneExists, ref string outcome)
        {
        if (SapObject == null)
        {
            AttachModel(license, false, createApplicationIfNoneExists, ref outcome);
        }
        try
        {
            return PromptAndOpenFile(license, createApplicationIfNoneExists, templatePath);
        }
        catch
        {
        }
            SapObject = null;
            try
            {
                AttachModel(license, false, createApplicationIfNoneExists, ref outcome);
                if(SapObject != null)
                    return PromptAndOpenFile(license, createApplicationIfNoneExists, templatePath);
            }
            catch
            {
            }
            return false;
    }

        /// <summary>
        /// Writes the whole model into the current SAP session in its present units, with API
        /// warnings suppressed while it runs.
        /// </summary>
        internal void ExportModelToSap(LicenseLevel ll)
        {
            ggBasic.warningsOLE(false);
            if (SapObject == null)
            {
                string oc = "";
                AttachModel(ll, true, false, ref oc);
                if (!string.IsNullOrEmpty(oc))
                    ggBasic.printMessage(oc);
            }
            // Factors come from the session's present units, not from this model's Units, so
            // values land correctly in whatever units SAP is showing.
            ScaleFactors sf = GetScaleFactors(SapObject.SapModel.GetPresentUnits());
            BakeOptions settings = new BakeOptions(this, true, false, false, false);
            double scaleLength = settings.ScaleFactor = sf.ScaleLength;
            settings.UnitFactor = sf.ScaleMoment;
            BakeFactory bakeFactory = new BakeFactory(SapObject.SapModel);
            string pcs = SapObject.SapModel.GetPresentCoordSystem();
            int n = AnalysisData.Sections.Last;
            // Collections are indexed from 1 to Last, and empty slots are skipped; only sections
            // with a non-empty ToString are written.
            for (int i = 1; i <= n; i++)
            {
                SAPSect sp = AnalysisData.Sections[i];
                if(sp != null)
                {
                    if (sp.ToString() != "")
                    {
                        int l = -1;
                        if (!sp.DisplayColor.IsEmpty)
                            l = ggBasic.ToRGB(sp.DisplayColor);
                        sp.SectionProperties.CreateBakeableSAPSection(SapObject.SapModel, sp.m_AnalyticalName, sp.Material, l, sp.Notes, sp.Guid == Guid.Empty ? "" : sp.Guid.ToString(), settings, bakeFactory);
                    }
                }
            }
            n = AnalysisData.Nodes.Last;
            for (int i = 1; i <= n; i++)
            {
                NodeRecord node = AnalysisData.Nodes[i];
                if (node == null)
                    continue;
                // Model coordinates are multiplied into SAP units: 2.5 m with a ft factor of
                // 3.28084 becomes about 8.202.
                Point3d pt = node.m_Location;
                double x = 0, y = 0, z = 0;
                int ret = SapObject.SapModel.PointObj.GetCoordCartesian(node.m_AnalyticalName, ref x, ref y, ref z, pcs);
                // If a point with this name already exists it is moved, which keeps its links.
                // Otherwise it is added, and the name the program gives it is kept.
                if (ret == 0)
                    SapObject.SapModel.EditPoint.ChangeCoordinates_1(node.m_AnalyticalName, pt.X * scaleLength, pt.Y * scaleLength, pt.Z * scaleLength, true);
                else
                    SapObject.SapModel.PointObj.AddCartesian(pt.X * scaleLength, pt.Y * scaleLength, pt.Z * scaleLength, ref node.m_AnalyticalName, node.m_AnalyticalName, System.String.Empty, true, 0);
                string newName = node.m_AnalyticalName;
                StructNodeRestraint structNodeRestraint = node.Restraint;
                if (structNodeRestraint != null)
                {
                    // A restraint is only assigned when at least one direction is fixed, in the
                    // order X, Y, Z, XX, YY, ZZ.
                    if (structNodeRestraint.X || structNodeRestraint.Y || structNodeRestraint.Z || structNodeRestraint.XX || structNodeRestraint.YY || structNodeRestraint.ZZ)
                    {
                        bool[] supports = { structNodeRestraint.X, structNodeRestraint.Y, structNodeRestraint.Z, structNodeRestraint.XX, structNodeRestraint.YY, structNodeRestraint.ZZ };
                        SapObject.SapModel.PointObj.SetRestraint(newName, ref supports, StructObj.GG_RESERVED);
                    }
                }
            }
            n = AnalysisData.Elements.Last;
            for (int i = 1; i <= n; i++)
            {
                SAPElem el = AnalysisData.Elements[i];
                if (el == null)
                    continue;
                el.Bake(SapObject.SapModel, settings, bakeFactory);
            }
            // Last+1 with a strict bound covers the same range, 1 to Last, as the loops above.
            n = AnalysisData.Areas.Last+1;
            for (int i = 1; i < n; i++)
            {
                SAPArea sa = AnalysisData.Areas[i];
                if (sa == null)
                    continue;
                sa.Bake(SapObject.SapModel, settings, bakeFactory);
            }
            // Warnings are switched back on and the view refreshed once all objects are written.
            ggBasic.warningsOLE(true);
            SapObject.SapModel.View.RefreshView(0, false);
        }
        #endregion

        /// <summary>
        /// Has each non-null design read its load-case and modal data from SAP using the length
        /// factor for this model's Units; the return value is always true.
        /// </summary>
        internal bool ExportDesigns(List<StructDesign> designs, List<string> input, List<string> output, List<ZenviNia.Structure.Elements.IStructBeam> barsDesign)
        {
            double scaleLength = 1;
            double scaleForce = 1;
            GetConversionFactors(
                (eUnits)(int)(Units + 1), out scaleLength, out scaleForce);

            for (int i = 0; i < designs.Count; i++)
                if (designs[i] != null)
                    designs[i].FindLoadCasesModals(SapObject.SapModel, scaleLength, input, output, barsDesign);
            return true;
        }
        /// <summary>
        /// Saves only when attached and the path ends with FileExtension (case-insensitive); any
        /// other path is ignored without a message.
        /// </summary>
        internal void SaveModel(string path)
        {
            if (SapObject == null)
                return;
            if (!string.IsNullOrEmpty(path) && path.EndsWith(FileExtension, true, System.Globalization.CultureInfo.CurrentCulture))
                SapObject.SapModel.File.Save(path);
        }
        /// <summary>
        /// A model counts as unsaved when SAP reports no file path; version 22 and later use
        /// File.GetFilePath instead of GetModelFilepath. SapObject must be attached.
        /// </summary>
        internal bool IsModelUnsaved()
        {
            cSapModel sapModel = SapObject.SapModel;
            double version = GetVersionNumberAndText(sapModel, out string verStr);
            string filePath = "";
            if(version < 22)
                filePath = sapModel.GetModelFilepath();
            else
                sapModel.File.GetFilePath(ref filePath);
            return string.IsNullOrEmpty(filePath);
        }
        /// <summary>
        /// Saves if asked, applies solver and degree-of-freedom settings, marks the cases to run
        /// and runs the analysis; false means not attached or a failed run.
        /// </summary>
        internal bool RunSapAnalysis(string path, bool writeToFile, SolveOptions so, ref string outcome)
        {
            ggBasic.warningsOLE(false);
            if (SapObject == null)
            {
                outcome = StringTable.GetString(28088);
                return false;
            }
            cSapModel sapModel = SapObject.SapModel;
            if (writeToFile)
            {
                // With no path given, the model is saved under a folder in the user's application
                // data, which is created if needed, and outcome reports where the model went.
                if (string.IsNullOrEmpty(path))
                {
                    if (path == null || !path.EndsWith(StringTable.GetString(28130), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        string sapDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(28141));
                        if (!System.IO.Directory.Exists(sapDir))
                            System.IO.Directory.CreateDirectory(sapDir);
                        path = System.IO.Path.Combine(sapDir, StringTable.GetString(27713));
                    }
                    outcome = "File has no path: Saved to " + path + StringTable.GetString(27786);
                }
                sapModel.File.Save(path);
            }
            // The version decides which solver-option call is used: 23 and above take the thread
            // and response-file settings.
            double version = GetVersionNumberAndText(sapModel, out LastErrorText);
            SAPSolverOptions o = so.SolverOptions;
            if (version >= 23)
                SapObject.SapModel.Analyze.SetSolverOption_3((int)o.MatrixSolver, (int)o.ProcessOrdering, o.NumberParallelRuns, o.MaximumSizeResponseFile,
                    o.NumberAnalysisThreads, o.UseProfileSolver);
            else
                SapObject.SapModel.Analyze.SetSolverOption_1((int)o.MatrixSolver, (int)o.ProcessOrdering, o.m32BitSolver, o.UseProfileSolver);
            StructNodeRestraint sns = so.GlobalRestraint;
            if (sns != null)
            {
                if (sns.X || sns.Y || sns.Z || sns.XX || sns.YY || sns.ZZ)
                {
                    // A globally restrained direction is made inactive: X and Y restrained gives
                    // {false, false, true, true, true, true}.
                    bool[] doFs = { !sns.X, !sns.Y, !sns.Z, !sns.XX, !sns.YY, !sns.ZZ };
                    SapObject.SapModel.Analyze.SetActiveDOF(ref doFs);
                }
            }
            SetRunCases(so.Tasks,so.IsEmpty);
            // RunAnalysis returns 0 on success; any other value is reported and returns false.
            if (SapObject.SapModel.Analyze.RunAnalysis() == 0)
                ggBasic.printMessage("Analysis Successful");
            else
            {
                ggBasic.printMessage("Analysis Failed");
                return false;
            }
            ggBasic.warningsOLE(true);
            return true;
        }
        /// <summary>
        /// With all set, every result is cleared and every case flagged to run; otherwise all flags
        /// are cleared first, then each listed case has its results deleted and is flagged alone.
        /// </summary>
        private bool SetRunCases(List<SAPLoadCase> cases, bool all)
        {
            int ret = 0;
            if (all)
            {
                ret = SapObject.SapModel.Analyze.DeleteResults("", true);
                ret = SapObject.SapModel.Analyze.SetRunCaseFlag("", true, true);
            }
            else
            {
                ret = SapObject.SapModel.Analyze.SetRunCaseFlag("", false, true);
                foreach (SAPLoadCase lc in cases)
                {
                    ret = SapObject.SapModel.Analyze.DeleteResults(lc.m_AnalyticalName, false);
                    ret = SapObject.SapModel.Analyze.SetRunCaseFlag(lc.m_AnalyticalName, true, false);
                }
            }
            // Only the last API return code decides the result; 0 gives true.
            return !Convert.ToBoolean(ret);
        }
        /// <summary>
        /// Reads the current run flags and turns back on any listed case, looked up by Name, that
        /// is currently off; cases SAP does not report are skipped.
        /// </summary>
        private bool RestoreRunCaseFlags(List<SAPLoadCase> cases)
        {
            bool[] runCase = new bool[0];
            string[] lcs = new string[0];
            int num = 0;
            int retNC = SapObject.SapModel.Analyze.GetRunCaseFlag(ref num, ref lcs, ref runCase);
            List<string> l = lcs.ToList();
            foreach (SAPLoadCase c in cases)
            {
                int i = l.IndexOf(c.Name);
                if(i > -1)
                {
                    if (runCase[i] == false)
                        SapObject.SapModel.Analyze.SetRunCaseFlag(c.Name, true, false); 
                }
            }
            // The result reflects only the GetRunCaseFlag call, with 0 giving true.
            return !Convert.ToBoolean(retNC);
        }
    }
}
