namespace ZenviNia.Structure
{
	using System.Collections.Generic;
	using System.IO;
	using System;
	using System.Runtime.InteropServices;
	using Rhino.Geometry;
	using SAP2000v1;
	using ZenviNia.Geometry;
	using ZenviNia.Structure.SAP;
	using ZenviNia.Structure.Design;
	using ZenviNia.Structure.Props;
	using ZenviNia.Structure.Results;
	using System.Windows.Forms;
	using Rhino.Commands;
	using System.Linq;
	/// <summary>
	/// A class defining an analysis model. Includes units and preferences.
	/// </summary>
	public partial class StructureAnalysisModel : StructureModel
	{
		#region Methods
		/// <summary>
		/// Extracts results for given cases from a connected SAP model with given units.
		/// </summary>
		/// <param name="license">License level passed on when connecting</param>
		/// <param name="attachToInstance">If true and not yet connected, method will attempt to find an open instance of SAP 2000 and connect to that</param>
		/// <param name="extracts">List of results objects specifying data to extract</param>
		/// <param name="results">List of lists where an entry will be added per extraction object</param>
		/// <param name="errors">Collection which will be added description of any errors that were encountered</param>
		/// <returns>If false, no results were extracted</returns>
		internal bool ExtractResults(LicenseLevel license, bool attachToInstance, List<ResultsExtract> extracts, List<List<object>> results, ref string errors)
		{
			// OLE warnings are switched off for the COM calls and back on after all extracts have
			// run.
			ggBasic.warningsOLE(false);
			if (SapObject == null)
			{
				string modelPath = "", err = "";
				ConnectToSap(license, modelPath, attachToInstance, ref err);
			}
			double dispFac = 1, forceFac = 1;

			setFactors(Units, out dispFac, out forceFac);
			string displacementUnits = StringTable.sgk(28497), forceUnits = StringTable.sgk(28532);
			// Labels default to the values set above. The N_cm and N_mm cases change only the
			// length label, and units not listed keep both defaults.
			switch (Units)
			{
				case UNITS.kgf_cm_C:
					displacementUnits = StringTable.sgk(28530);
					forceUnits = StringTable.sgk(28543);
					break;
				case UNITS.kgf_mm_C:
					displacementUnits = StringTable.sgk(28539);
					forceUnits = StringTable.sgk(28543);
					break;
				case UNITS.kgf_m_C:
					displacementUnits = StringTable.sgk(28497);
					forceUnits = StringTable.sgk(28543);
					break;
				case UNITS.kip_ft_F:
					displacementUnits = StringTable.sgk(28536);
					forceUnits = StringTable.sgk(28550);
					break;
				case UNITS.kip_in_F:
					displacementUnits = StringTable.sgk(28554);
					forceUnits = StringTable.sgk(28550);
					break;
				case UNITS.kN_cm_C:
					displacementUnits = StringTable.sgk(28530);
					forceUnits = StringTable.sgk(28576);
					break;
				case UNITS.kN_m_C:
					displacementUnits = StringTable.sgk(28497);
					forceUnits = StringTable.sgk(28576);
					break;
				case UNITS.kN_mm_C:
					displacementUnits = StringTable.sgk(28539);
					forceUnits = StringTable.sgk(28576);
					break;
				case UNITS.lb_ft_F:
					displacementUnits = StringTable.sgk(28595);
					forceUnits = StringTable.sgk(28592);
					break;
				case UNITS.lb_in_F:
					displacementUnits = StringTable.sgk(28554);
					forceUnits = StringTable.sgk(28592);
					break;
				case UNITS.N_cm_C:
					displacementUnits = StringTable.sgk(28530);
					break;
				case UNITS.N_mm_C:
					displacementUnits = StringTable.sgk(28539);
					break;
				case UNITS.Ton_cm_C:
					displacementUnits = StringTable.sgk(28530);
					forceUnits = StringTable.sgk(28605);
					break;
				case UNITS.Ton_mm_C:
					displacementUnits = StringTable.sgk(28539);
					forceUnits = StringTable.sgk(28605);
					break;
			}
			// Each extract adds exactly one entry to results, in input order. The type tests go
			// from most specific to least, so each subtype is handled by its own branch.
			foreach (ResultsExtract ext in extracts)
			{
				ResultsExtract1dForce res = ext as ResultsExtract1dForce;
				if (res != null)
					results.Add(res.ExtractFrameForces(SapObject.SapModel, forceUnits, displacementUnits));
				else
				{
					if (ext is ResultsExtract2dPrincipalStress stress)
						results.Add(new List<object> { stress.ExtractPrincipalStresses(SapObject.SapModel, forceUnits, displacementUnits) });
					else
					{
						if (ext is ResultsExtract2d res2d)
							results.Add(res2d.ExtractAreaValues(SapObject.SapModel, forceUnits, displacementUnits));
						else results.Add(new List<object>() { ext.__nbc4142b606ddbf000b649052(SapObject.SapModel, forceUnits, displacementUnits) });
					}
				}
			}
			ggBasic.warningsOLE(true);
			return true;
		}
		/// <summary>
		/// Method to activate an instance of the SAP engine
		/// </summary>
		/// <param name="license">License level passed on when connecting</param>
		/// <param name="newInstance">If true method will initialize a new model</param>
		/// <param name="attachToInstance">If true, method will attempt to find an open instance of SAP 2000 and connect to that.  Otherwise a hidden version is started</param>
		/// <param name="error">if fails returns error message</param>
		/// <returns>If false, no instance of SAP 2000 is available</returns>
		internal bool AttachModel(LicenseLevel license, bool newInstance, bool attachToInstance, ref string error)
		{
			try
			{
				string modelPath = "";
				if (!ConnectToSap(license, modelPath, attachToInstance, ref error))
					return false;
				if (newInstance)
				{
					// Parses the SAP eUnits value from the UNITS name, so every UNITS member must
					// have a matching eUnits name.
					SAP2000v1.eUnits units = (SAP2000v1.eUnits)Enum.Parse(typeof(SAP2000v1.eUnits), Units.ToString());
					SapObject.SapModel.InitializeNewModel(units);
				}
				SapObject.Unhide();
				return true;
			}
			catch (Exception ex)
			{
				// The message is printed with DefaultModelPath; the full exception and stack trace
				// go back through error.
				ggBasic.printMessage(StringTable.sgk(28189) + DefaultModelPath);
				error = ex.Message + StringTable.sgk(28401) + ex.StackTrace;
			}
			return false;
		}
		/// <summary>
		/// Method to activate an instance of the SAP 2000 engine
		/// </summary>
		/// <param name="license">License level recorded for the application before start up</param>
		/// <param name="modelPath">Path to the application or its folder, if empty the default model path is used</param>
		/// <param name="attachToInstance">If true, method will attempt to find an open instance of SAP 2000 and connect to that.  Otherwise a hidden version is started</param>
		/// <param name="error">Method will add description of failure</param>
		/// <returns>If false, then method terminated with error</returns>
		bool ConnectToSap(LicenseLevel license, string modelPath, bool attachToInstance, ref string error)
		{
			string path = modelPath;
			// An explicit path wins; DefaultModelPath is used only when none is given. The path
			// may name the executable itself or the folder that holds it.
			if (string.IsNullOrEmpty(modelPath) && !string.IsNullOrEmpty(DefaultModelPath))
				path = DefaultModelPath;
			string appRootDir = StringTable.sgk(20848);
			bool hasAppPath = false;
			string appPath = "";
			if (!string.IsNullOrEmpty(path))
			{
				if (System.IO.File.Exists(path))
				{
					appPath = path;
					hasAppPath = true;
				}
				else if (!System.IO.Directory.Exists(path))
				{
					error = StringTable.sgk(20726) + ProductName + StringTable.sgk(20721) + path + StringTable.sgk(21260);
					if (!string.IsNullOrEmpty(DefaultModelPath))
						error += StringTable.sgk(21299);
					ggBasic.printMessage(error);
				}
				else
				{
					// appPath is still empty at this point, so the branch below builds the
					// executable path inside the folder.
					if (File.Exists(appPath))
						hasAppPath = true;
					else
					{
						appPath = Path.Combine(path, appRootDir + StringTable.sgk(21322));
						if (!System.IO.File.Exists(appPath))
						{
							error = StringTable.sgk(20726) + ProductName + StringTable.sgk(21333) + appPath + StringTable.sgk(21260);
							if (!string.IsNullOrEmpty(DefaultModelPath))
								error += StringTable.sgk(21299);
							ggBasic.printMessage(error);
						}
						else hasAppPath = true;
					}
				}
			}
			string runtimeFramework = RuntimeInformation.FrameworkDescription;
			// An empty framework description counts as .NET Framework; this only picks which
			// message is reported when the helper cannot be created.
			bool isFramework = string.IsNullOrEmpty(runtimeFramework) || runtimeFramework.ToLower().Contains(StringTable.sgk(21346));
			string version = "";
			double iapiVersion = 0;
			cHelper myHelper = null;
			try
			{
				myHelper = new SAP2000v1.Helper();
			}
			catch { myHelper = null; }
			if (myHelper == null)
			{
				if (!isFramework)
					error = StringTable.sgk(21352);
				else error = StringTable.sgk(21011);
				return false;
			}
			// Connection is tried in a fixed order, each step only if the previous one left
			// SapObject null: a running instance, then the resolved executable path, then the
			// registered ProgID, then the detected install folder.
			if (attachToInstance)
			{
				ggBasic.printMessage(StringTable.sgk(21091) + appRootDir);
				try
				{
					cOAPI attachTo = myHelper.GetObject(StringTable.sgk(21142));
					if (attachTo != null && attachTo.SapModel != null)
					{
						SapObject = attachTo as cOAPI;
						ggBasic.printMessage(StringTable.sgk(21164) + appRootDir);
					}
					else ggBasic.printMessage(StringTable.sgk(21195) + appRootDir);
				}
				catch (Exception ex)
				{
					ggBasic.printMessage(StringTable.sgk(21234) + appRootDir);
					error = StringTable.sgk(21786);
				}
			}
			if (SapObject == null)
			{
				if (hasAppPath)
				{
					try
					{
						ggBasic.printMessage(StringTable.sgk(21850) + ProductName + StringTable.sgk(21856) + appPath);
						SapObject = myHelper.CreateObject(appPath);
						if (SapObject != null && SapObject.SapModel != null)
							SapObject.SapModel.GetVersion(ref version, ref iapiVersion);
						else SapObject = null;
					}
					catch (Exception ex) { SapObject = null; error = StringTable.sgk(21885) + appPath; }
				}
			}
			if (SapObject == null)
			{
				try
				{
					SapObject = myHelper.CreateObjectProgID(StringTable.sgk(21142));
					if (SapObject != null && SapObject.SapModel != null)
						SapObject.SapModel.GetVersion(ref version, ref iapiVersion);
					else SapObject = null;
				}
				catch (Exception ex)
				{
					SapObject = null;
					ggBasic.printMessage(StringTable.sgk(21932) + ex.Message.ToString());
				}
			}
			if (SapObject == null)
			{
				// Last resort: the executable under the install directory; if it is absent, the
				// method returns false without the retry below.
				appPath = Path.Combine(FindInstallDirectory(), appRootDir + StringTable.sgk(21322));
				if (!File.Exists(appPath))
					return false;
				try
				{
					ggBasic.printMessage(StringTable.sgk(21983) + appPath);
					SapObject = myHelper.CreateObject(appPath);
					if (SapObject != null && SapObject.SapModel != null)
						SapObject.SapModel.GetVersion(ref version, ref iapiVersion);
					else SapObject = null;
				}
				catch { error = StringTable.sgk(21885) + appPath; }
			}
			if (SapObject != null)
			{
				string bakPath = "", shortestName = "";
				// While the engine starts, a per-user file under LocalApplicationData holds the
				// requested license level. Any existing file is moved aside first and put back
				// after ApplicationStart, so the user's own setting survives the call.
				if (license != LicenseLevel.NOTDEFINED)
				{
					string dir = appPath;
					if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
						dir = FindInstallDirectory();
					if (Directory.Exists(dir))
					{
						string folder = new DirectoryInfo(dir).Name;
						bakPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.sgk(22002), folder, StringTable.sgk(21527));
						if (File.Exists(bakPath))
						{
							shortestName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringTable.sgk(22002), folder, StringTable.sgk(21553));
							if (File.Exists(shortestName))
							{
								try { File.Delete(shortestName); }
								catch { }
							}
							// Move and write failures are swallowed, so a read-only folder never
							// blocks startup; the engine then starts with whatever file is there.
							try { File.Move(bakPath, shortestName); }
							catch { }
						}
						try { File.WriteAllText(bakPath, license.ToString().Replace(StringTable.sgk(21572), StringTable.sgk(21613))); }
						catch { }
					}
				}
				// The engine always starts in kip_in_F here. Callers that need other units set
				// them later, as AttachModel does through InitializeNewModel.
				try { SapObject.ApplicationStart(SAP2000v1.eUnits.kip_in_F, true, ""); }
				catch { }
				// Undo the swap: remove the temporary license file and restore the moved-aside
				// one, if there was one.
				if (!string.IsNullOrEmpty(bakPath))
				{
					try
					{
						File.Delete(bakPath);
						if (!string.IsNullOrEmpty(shortestName))
							File.Move(shortestName, bakPath);
					}
					catch { }
				}
			}
			if (SapObject != null)
			{
				if (SapObject.SapModel == null)
					SapObject = null;
				else return true;
			}
			else if (string.IsNullOrEmpty(modelPath))
				return ConnectToSap(license, FindInstallDirectory(), attachToInstance, ref error);
			ggBasic.printMessage(StringTable.sgk(21635) + (string.IsNullOrEmpty(appPath) ? "" : StringTable.sgk(21613) + appPath));
			return false;
		}

		internal bool IsConnected()
		{
			if (SapObject.SapModel == null)
				return false;
			return true;
		}
		/// <summary>
		/// Imports the SAP model currently loaded
		/// </summary>
		/// <param name="attachToInstance">If true, method will attempt to find an open instance of SAP 2000 and connect to that.  Otherwise a hidden version is started</param>
		/// <param name="path">Path to destination</param>
		/// <param name="exceptions">Method will add description of any errors that were encountered</param>
		internal void ImportModel(string path, bool attachToInstance, List<string> exceptions)
		{
			if (PromptAndOpenFile(LicenseLevel.NOTDEFINED, attachToInstance, path))
				CheckLicenseAndImport(StructObj.STATUS.EXTERNAL, path, new ImportOptions() { AttachToInstance = attachToInstance }, exceptions);
		}
		/// <summary>
		/// Removes all data which was imported from SAP
		/// </summary>
		internal void RemoveExternalObjects()
		{
			// Collections are indexed from 1 up to and including Last; slot 0 is never read. Only
			// items whose status is EXTERNAL are removed.
			int count = AnalysisData.mFrameSections.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.SAP.SAPSect sec = AnalysisData.mFrameSections[i];
				if (sec != null && sec.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.mFrameSections[sec.mId] = null;
			}
			count = AnalysisData.mAreaProps.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.Props.Struct2DProp sec = AnalysisData.mAreaProps[i];
				if (sec != null && sec.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.mAreaProps.allocate(sec.mId, false);
			}
			count = AnalysisData.mFrames.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.SAP.SAPFrame el = AnalysisData.mFrames[i];
				if (el != null && el.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.deAllocateFrame(el, false);
			}
			count = AnalysisData.mSapAreas.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.SAP.SAPArea el = AnalysisData.mSapAreas[i];
				if (el != null && el.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.deAllocateArea(el, false);
			}
			count = AnalysisData.mSapNodes.Last + 1;
			for (int i = 1; i < count; i++)
			{
				StructNode el = AnalysisData.mSapNodes[i];
				if (el != null && el.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.deAllocateNode(el.mId, false);
			}
			count = AnalysisData.mLoadPatterns.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.StructLoads.StructLoadCase loadCase = AnalysisData.mLoadPatterns[i];
				if (loadCase != null && loadCase.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.mLoadPatterns.allocate(loadCase.mId, false);
			}
			count = AnalysisData.mAnalysisCases.Last + 1;
			for (int i = 1; i < count; i++)
			{
				ZenviNia.Structure.StructLoads.StructAnalysisCase loadCase = AnalysisData.mAnalysisCases[i];
				if (loadCase != null && loadCase.Status == StructObj.STATUS.EXTERNAL)
					AnalysisData.mAnalysisCases.allocate(loadCase.mId, false);
			}
		}
		/// <summary>
		/// Method to identify if an active instance of SAP 2000 has been found
		/// </summary>
		internal bool EnsureConnected(LicenseLevel license, bool attachToInstance)
		{
			// Returns true if SapObject is non-null after the attempt, whatever ConnectToSap
			// returned.
			string modelPath = GetSavedDirectory(), err = "";
			ConnectToSap(license, modelPath, attachToInstance, ref err);
			if (SapObject != null)
				return true;
			return false;
		}
		/// <summary>
		/// Method to open and .SDB (native SAP) or .S2K model (SAP 2000 text file) and import into Rhino
		/// </summary>
		/// <param name="license">Specifies license status required to open model</param>
		/// <param name="attachToInstance">If true, method will attempt to find an open instance of SAP 2000 and connect to that.  Otherwise a hidden version is started</param>
		/// <param name="path">Path to .SDB or .s2k file to import</param>
		internal bool PromptAndOpenFile(LicenseLevel license, bool attachToInstance, string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				// With no path given, the user picks one; cancelling returns false before any
				// connection is made.
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.CheckFileExists = true;
				dialog.Filter = FileFilter;
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				path = dialog.FileName;
			}
			ggBasic.warningsOLE(false);
			if (SapObject == null)
			{
				string err = "";
				AttachModel(license, false, attachToInstance, ref err);
				if (!string.IsNullOrEmpty(err))
					ggBasic.printMessage(err);
			}
			return OpenFileInModel(path);
		}
		bool OpenFileInModel(string modelPath)
		{
			// A case-insensitive match with the file already open skips reopening, so unsaved
			// state in the open model is kept.
			int err = string.Compare(SapObject.SapModel.GetModelFilename(true), modelPath, true);
			if (err == 0)
				return true;
			err = SapObject.SapModel.File.OpenFile(modelPath);
			if (err != 0)
			{
				string error = StringTable.sgk(22360) + modelPath;
				ggBasic.printMessage(error);
				return false;
			}
			// Units follow the opened model's database units; a name with no match in UNITS falls
			// back to kN_m_C.
			if (!Enum.TryParse(SapObject.SapModel.GetDatabaseUnits().ToString(), out Units))
				Units = UNITS.kN_m_C;
			ggBasic.printMessage(modelPath + StringTable.sgk(22399) + ProductName + StringTable.sgk(22422));
			ggBasic.warningsOLE(true);
			return true;
		}
		internal void OpenModelFile(LicenseLevel license, bool attachToInstance, string path)
		{
			// A path that does not exist also leads to the file dialog instead of failing.
			if (!File.Exists(path))
			{
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.CheckFileExists = true;
				dialog.Filter = FileFilter;
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				path = dialog.FileName;
			}
			ggBasic.warningsOLE(false);
			string err = "";
			AttachModel(license, false, attachToInstance, ref err);
			if (!string.IsNullOrEmpty(err))
				ggBasic.printMessage(err);
			SapObject.SapModel.File.OpenFile(path);
			Units = (UNITS)((int)SapObject.SapModel.GetPresentUnits() - 1);
			ggBasic.printMessage(path + StringTable.sgk(22417));
			ggBasic.warningsOLE(true);
		}
		/// <summary>
		/// Applies the modifications to the currently open SAP models
		/// </summary>
		/// <param name="modify">Specifies modifications to apply</param>
		/// <param name="success">Adds error descriptions if unable to make changes</param>
		internal void ApplyModifications(List<ModifyModel> modify, ref string success)
		{
			success = "";
			UNITS unit = Units;
			double dimFac = 1, forceFac = 1;
			setFactors(unit, out dimFac, out forceFac);
			bool isLocked = SapObject.SapModel.GetModelIsLocked();
			if (isLocked)
				SapObject.SapModel.SetModelIsLocked(false);
			List<ModifyModel> reg = new List<ModifyModel>();
			List<SetHinge> sh = new List<SetHinge>();
			List<AssignHinge> ah = new List<AssignHinge>();
			// Edits are split into three groups and applied in this order: ordinary edits, then
			// hinge definitions as one batch, then hinge assignments as one batch.
			foreach (ModifyModel mod in modify)
			{
				if (mod is SetHinge s)
					sh.Add(s);
				else
				{
					if (mod is AssignHinge a)
						ah.Add(a);
					else reg.Add(mod);
				}
			}
			foreach (ModifyModel m in reg)
				m.Apply(SapObject.SapModel, dimFac, forceFac, ref success);

			if (sh.Count > 0)
			{
				// All hinge definitions are gathered first and committed once by ApplyHinges.
				HingeSetBuilder hins = new HingeSetBuilder(SapObject.SapModel, dimFac, forceFac);
				foreach (SetHinge s in sh)
					hins.AddHinge(s.Hinge);
				hins.ApplyHinges(SapObject.SapModel);
			}
			if (ah.Count > 0)
			{
				FrameAssignBatch phins = new FrameAssignBatch(SapObject.SapModel);
				foreach (AssignHinge a in ah)
					phins.AddFrameHinges(a.Frame, new List<ZenviNia.Structure.SAP.SAPHingeAssign> { a.HingeAssign }, dimFac);
				// Assignments are sent to the model in one batch by Apply.
				phins.Apply(true);
			}
			SapObject.SapModel.View.RefreshWindow();
		}
		internal void ApplyModificationsAndDesign(List<ModifyModel> modify, ref string success)
		{
			bool moddedSteel = false, moddedConcrete = false;
			UNITS unit = Units;
			double dimFac = 1, forceFac = 1;
			setFactors(unit, out dimFac, out forceFac);
			bool isLocked = SapObject.SapModel.GetModelIsLocked();
			// Each edit is applied in list order. Design starts only for materials touched by a
			// DesignSectionAssignment, and only after the window refresh.
			foreach (ModifyModel m in modify)
			{
				m.Apply(SapObject.SapModel, dimFac, forceFac, ref success);
				if (m is DesignSectionAssignment dsa)
				{
					if (dsa.DesignType == SAPDesignCode.Material.Steel)
						moddedSteel = true;
					else if (dsa.DesignType == SAPDesignCode.Material.Concrete)
						moddedConcrete = true;
				}
			}
			SapObject.SapModel.View.RefreshWindow();
			if (moddedSteel)
				SapObject.SapModel.DesignSteel.StartDesign();
			if (moddedConcrete)
				SapObject.SapModel.DesignConcrete.StartDesign();
		}
		internal bool StartDesignRun(SAPDesignCode prop, SAPDesignCode.SAPDesignInputs analysis)
		{
			int ret;
			switch (prop.mDesignType)
			{
				case SAPDesignCode.Material.ConcreteFrame:
					ret = SapObject.SapModel.DesignConcrete.StartDesign();
					break;
				case SAPDesignCode.Material.Steel:
					ret = SapObject.SapModel.DesignSteel.StartDesign();
					break;
				case SAPDesignCode.Material.ColdFormed:
					ret = SapObject.SapModel.DesignColdFormed.StartDesign();
					break;
				default:
					ret = 1;
					break;
			}
			// The OAPI returns 0 on success, so any non-zero code, including the 1 set for
			// unsupported materials, gives false.
			return !Convert.ToBoolean(ret);
		}
		internal static bool MoveNodesRecursive(int i, StructureAnalysisModel mod, double fac, int id, NodeOctree tree, StructureArray<StructNode> ints)
		{
			// Depth limit: past 100 nested calls a message is printed and false is returned for
			// that branch.
			if (i > 100)
			{
				string er = StringTable.sgk(22451);
				ggBasic.printMessage(er);
				return false;
			}
			StructNode s = mod.AnalysisData.mSapNodes[id];
			if (s != null)
			{
				Point3d pt = s.m_Location;
				// A node found in the tree at the target point is moved first, so its position is
				// vacated before this node is moved onto it.
				TreeNode<int, PointLocation> childTree = tree.nearestSearchPoint(pt);
				if (childTree != null)
					MoveNodesRecursive(i + 1, mod, fac, childTree.data, tree, ints);
				// A pending rename is applied before moving, and the old name is cleared so it
				// runs only once.
				if (s.m_SapNameToRename != "")
				{
					SapObject.SapModel.PointObj.ChangeName(s.m_SapNameToRename, s.m_Name);
					s.m_SapNameToRename = "";
				}
				int mergenumber = 0;
				// The merge number is saved, replaced by a fixed value for the move, then
				// restored, so the node's stored merge number stays unchanged afterwards.
				SapObject.SapModel.PointObj.GetMergeNumber(s.m_Name, ref mergenumber);
				SapObject.SapModel.PointObj.SetMergeNumber(s.m_Name, 1977, StructObj.ObjectItemType);
				int err = SapObject.SapModel.EditPoint.ChangeCoordinates_1(s.m_Name, pt.X * fac, pt.Y * fac, pt.Z * fac, true);
				if (err != 0)
					ggBasic.printMessage(s.m_Name + StringTable.sgk(22504));
				SapObject.SapModel.PointObj.SetMergeNumber(s.m_Name, mergenumber, StructObj.ObjectItemType);
				return true;
			}
			StructNode pn = ints[id];
			if (pn != null)
			{
				Point3d pt = pn.m_Location;
				int mergenumber = 0;
				SapObject.SapModel.PointObj.GetMergeNumber(pn.m_Name, ref mergenumber);
				SapObject.SapModel.PointObj.SetMergeNumber(pn.m_Name, 1977, StructObj.ObjectItemType);
				// Nodes from ints are placed one unit above their Z, scaled: Z = 3 with fac = 1000
				// gives (3 + 1) * 1000 = 4000.
				SapObject.SapModel.EditPoint.ChangeCoordinates_1(pn.m_Name, pt.X * fac, pt.Y * fac, (pt.Z + 1) * fac, true);
				SapObject.SapModel.PointObj.SetMergeNumber(pn.m_Name, mergenumber, StructObj.ObjectItemType);
				return true;
			}
			return true;
		}
		internal static int ParseDigitsFromIndex(string name, int start)
		{
			string s = "";
			// Reads the run of digits that starts at start: ("N12a", 1) gives 12. Returns -1 if
			// start is past the end, the run is empty, or the digits overflow int.
			if (name.Length <= start)
				return -1;
			for (int i = start; i < name.Length; i++)
			{
				char c = name[i];
				if (!Char.IsDigit(c))
					break;
				s += c;
			}
			if (int.TryParse(s, out int r))
				return r;
			return -1;
		}
		/// <summary>
		/// Provides the units unit factor and force factors for a given SAP model units 
		/// </summary>
		/// <param name="units">Target units</param>
		/// <param name="lengthFactor">Factor converting metres to the length units of the target units</param>
		/// <param name="loadFactor">Factor converting newtons to the force units of the target units</param>
		/// <returns>If false, the units are not supported</returns>
		public static bool setFactors(UNITS units, out double lengthFactor, out double loadFactor)
		{
			// Maps this tool's UNITS to the SAP2000 eUnits value one higher, so the two enums must
			// keep the same order with an offset of one. Factors convert from metres and newtons:
			// under kN_mm_C, 2.5 m becomes 2.5 * 1000 = 2500 mm and 1500 N becomes 1500 * 0.001 =
			// 1.5 kN.
			return GetConversionFactors((eUnits)((int)units + 1), out lengthFactor, out loadFactor);
		}
		internal static bool GetConversionFactors(eUnits units, out double dimFac, out double forceFac)
		{
			dimFac = 1;
			forceFac = 1;
			switch (units)
			{
				case eUnits.kgf_cm_C:
					dimFac = 100;
					forceFac = 0.10197162129779283;
					break;
				case eUnits.kgf_m_C:
					dimFac = 1;
					forceFac = 0.10197162129779283;
					break;
				case eUnits.kgf_mm_C:
					dimFac = 1000;
					forceFac = 0.10197162129779283;
					break;
				case eUnits.kip_ft_F:
					dimFac = 3.28084;
					forceFac = 0.000224809;
					break;
				case eUnits.kip_in_F:
					dimFac = 39.37007874;
					forceFac = 0.000224809;
					break;
				case eUnits.kN_cm_C:
					dimFac = 100;
					forceFac = 0.001;
					break;
				case eUnits.kN_m_C:
					dimFac = 1;
					forceFac = 0.001;
					break;
				case eUnits.kN_mm_C:
					dimFac = 1000;
					forceFac = 0.001;
					break;
				case eUnits.lb_ft_F:
					dimFac = 3.28084;
					forceFac = 0.22480894387;
					break;
				case eUnits.lb_in_F:
					dimFac = 39.37007874;
					forceFac = 0.22480894387;
					break;
				case eUnits.N_cm_C:
					dimFac = 100;
					break;
				case eUnits.N_m_C:
					dimFac = 1;
					break;
				case eUnits.N_mm_C:
					dimFac = 1000;
					break;
				case eUnits.Ton_cm_C:
					dimFac = 100;
					forceFac = 0.000101972;
					break;
				case eUnits.Ton_m_C:
					dimFac = 1;
					forceFac = 0.000101972;
					break;
				case eUnits.Ton_mm_C:
					dimFac = 1000;
					forceFac = 0.000101972;
					break;
				default:
					ggBasic.printMessage(StringTable.sgk(22022) + units.ToString() + StringTable.sgk(22044));
					return false;
			}
			return true;
		}
		/// <summary>
		/// Hides all running instances of SAP 2000 -> if any desktop editing to SAP made this change will remain
		/// </summary>
		internal void HideModel()
		{
			if (SapObject == null)
			{
				string err = "";
				// With no connection, this attaches to a running instance and starts a new model
				// before hiding it.
				AttachModel(LicenseLevel.NOTDEFINED, true, true, ref err);
				if (!string.IsNullOrEmpty(err))
					ggBasic.printMessage(err);
			}
			if (SapObject != null)
				SapObject.Hide();
		}
		/// <summary>
		/// Unhides all running instances of SAP 2000 -> if any desktop editing to SAP then this will revert back to state when Rhino connected
		/// </summary>
		internal void ShowModel()
		{
			SapObject.Unhide();
		}

		void BakeGroups(BakeOptions options)
		{
			int count = 0;
			string[] names = new string[0];
			SapObject.SapModel.GroupDef.GetNameList(ref count, ref names);
			// Groups that already exist in SAP are skipped by name. Only NEW lists are baked,
			// unless BakeAll is set.
			HashSet<string> set = count == 0 ? new HashSet<string>() : new HashSet<string>(names);
			count = AnalysisData.mStructLists.Last;
			for (int i = 1; i <= count; i++)
			{
				ZenviNia.Structure.StructLists.StructList list = AnalysisData.mStructLists[i];
				if (list == null || (list.Status != StructObj.STATUS.NEW && !options.BakeAll))
					continue;
				if (set.Contains(list.Name))
					continue;
				list.AddToModel(SapObject.SapModel);
			}
		}

		/// <summary>
		/// Imports content from running instance of SAP2000
		/// </summary>
		/// <param name="path">The path to the .sdb, .s2k file or an instance of SAP2000</param>
		/// <param name="options">Specify settings for import (include attempt at connecting directly to running instance of SAP2000)</param>
		/// <param name="exceptions">Collection to add any failures</param>
		internal bool OpenAttachedFile(string path, ImportOptions options, List<string> exceptions)
		{
			return CheckLicenseAndImport(StructObj.STATUS.ACTIVE, path, options, exceptions);
		}
		#endregion // Methods
	}
}
