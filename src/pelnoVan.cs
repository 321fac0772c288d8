/*
 * Static entry points that keep a list of structural analysis models, each keyed by a ulong id,
 * plus one ActiveModel that most methods act on. changeDatabase must run before anything that
 * reads ActiveModel, since it selects or creates that model; closeDatabase drops a model from the
 * list. On top of this sit model import and decomposition into caller-supplied lists, IFC export
 * and import, baking to SAP, and allocation, baking and release of nodes, points, constraints and
 * frames through the model's AnalysisData. Import and export paths first pass a license check,
 * which either throws or makes the method return false. Several release methods catch exceptions
 * and print them instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ggRhino = ZenviNia.GGRhino.GGRhino;

namespace ZenviNia
{
	public partial class pelnoVan
	{
		/// <summary>
		/// Open models; changeDatabase and closeDatabase match entries by ModelId, one entry per
		/// id.
		/// </summary>
		internal static List<StructureAnalysisModel> Models;
		/// <summary>
		/// Model targeted by the static methods below; changeDatabase sets it.
		/// </summary>
		internal static StructureAnalysisModel ActiveModel;
		/// <summary>
		/// When true, the next failed license check also shows a message box; ShowLicenseMessage
		/// sets it back to false.
		/// </summary>
		private static bool LicenseInvalid;
		private static double Tolerance;
		private static LicenseLevel LicenseLevel;
		/// <summary>
		/// Units given to each model that changeDatabase creates.
		/// </summary>
		private static StructureAnalysisModel.UNITS ModelUnits;

		/// <summary>
		/// Clears LicenseInvalid first, so after one message later failures only throw, unless the
		/// flag is set true again.
		/// </summary>
		private static void ShowLicenseMessage()
		{
			LicenseInvalid = false;
			if (!ggHelloPane.ValidLicense.bSuppressLicense)
				System.Windows.Forms.MessageBox.Show("ggRhino License Error. Contact " + ErrorMessages.SupportContact, "License Error", System.Windows.Forms.MessageBoxButtons.OK);
		}
		public static bool LicenseSuppression
		{
			get { return ggHelloPane.ValidLicense.bSuppressLicense; }
			set { ggHelloPane.ValidLicense.bSuppressLicense = value; }
		}

		/// <summary>
		/// Linear search by id; the first match becomes active. With no match, a new attached model
		/// with ModelUnits and this id is added and made active, so a later call with the same id
		/// reuses it.
		/// </summary>
		public static void changeDatabase(ulong id)
		{
			for (int i = 0; i < Models.Count; i++)
			{
				if (Models[i].ModelId == id)
				{
					ActiveModel = Models[i];
					return;
				}
			}
			ActiveModel = new StructureAnalysisModel();
			ActiveModel.IsAttached = true;
			ActiveModel.Units = ModelUnits;
			ActiveModel.ModelId = id;
			Models.Add(ActiveModel);
		}

		/// <summary>
		/// Clears the model's drawing from the active Rhino document, then removes it. An unknown
		/// id does nothing, and ActiveModel keeps whatever reference it held.
		/// </summary>
		public static void closeDatabase(ulong id)
		{
			RhinoDoc rhinoModel = RhinoDoc.ActiveDoc;
			for (int i = 0; i < Models.Count; i++)
			{
				if (Models[i].ModelId == id)
				{
					Models[i].ResetDrawing(rhinoModel, false);
					Models.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// Throws on any result other than VALID, with the checker's text followed by the support
		/// contact; the message box is shown only while LicenseInvalid is true.
		/// </summary>
		private static void ValidateLicense()
		{
			string errMessage = "";
			if (Validation.Instance.CheckLicense(ref errMessage) != Validation.VALIDATE.VALID)
			{
				if (LicenseInvalid)
				{
					ShowLicenseMessage();
				}
				throw new Exception(errMessage + " " + ErrorMessages.SupportContact);
			}
		}

		/// <summary>
		/// Same flow as ValidateLicense, using the alternate license check.
		/// </summary>
		private static void ValidateLicenseAlternate()
		{
			string errMessage = "";
			if (Validation.Instance.CheckAlternateLicense(ref errMessage) != Validation.VALIDATE.VALID)
			{
				if (LicenseInvalid)
				{
					ShowLicenseMessage();
				}
				throw new Exception(errMessage + " " + ErrorMessages.SupportContact);
			}
		}
		/// <summary>
		/// Result is index-aligned with the input: an entry whose element is null yields
		/// Plane.Unset. Each found plane is moved into CAD coordinates with mXformToCAD.
		/// </summary>
		public static List<Plane> getOrientations(List<int> elements)
		{
			List<Plane> ret = new List<Plane>(elements.Count);
			for (int i = 0; i < elements.Count; i++)
			{
				StructElem elem = (StructElem)ActiveModel.AnalysisData.finiteElements[elements[i]];
				Plane orientation = Plane.Unset;
				if(elem != null)
				{
					orientation = elem.OrientationPlane();
					orientation.Transform(ggRhino.mXformToCAD);
				}
				ret.Add(orientation);
			}
			return ret;
		}

		/// <summary>
		/// Fills the given lists from ActiveModel without a license check.
		/// </summary>
		public static List<List<string>> ModelDecompose(List<StructNode> nodes, List<IStructBeam> linElems, List<SAPArea> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<SAPLoadPattern> patterns, List<SAPLoadCase> tasks, List<StructLoadCaseCombination> combinations)
		{
			return ActiveModel.Decompose(nodes, linElems, finElems, mats, sps, aps, lists, patterns, tasks, combinations);
		}
		//Extract Model
		public static void extractModel(string filePath, string appPath, bool append, List<StructNode> nodes, List<IStructBeam> linElems, List<SAPArea> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<SAPLoadPattern> patterns, List<SAPLoadCase> tasks, List<StructLoadCaseCombination> combinations, List<String> errorMessages)
		{
			// Throws before any model is touched if the license is invalid.
			ValidateLicense();
			// When not appending, the model is local, so only the filled lists outlive the call.
			StructureAnalysisModel model = append ? ActiveModel : new StructureAnalysisModel();
			if (string.IsNullOrEmpty(appPath) == false)
				model.DefaultModelPath = appPath;
			// Case-insensitive extension test: ".opensees" files go through ImportModelFile; every
			// other file goes through CheckLicenseAndImport, which reports into errorMessages.
			if (string.Compare(System.IO.Path.GetExtension(filePath), ".opensees", true) == 0)
				model.ImportModelFile(filePath);
			else
				model.CheckLicenseAndImport(StructObj.STATUS.ACTIVE, filePath, new ImportOptions(), errorMessages);
			model.Decompose(nodes, linElems, finElems, mats, sps, aps, lists, patterns, tasks, combinations);
		}
		//Extract Model
		public static void extractModelCOM(List<StructNode> nodes, List<IStructBeam> linElems, List<SAPArea> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<SAPLoadPattern> patterns, List<SAPLoadCase> tasks, List<StructLoadCaseCombination> combinations, List<String> errorMessages)
		{
			ValidateLicense();
			StructureAnalysisModel model = new StructureAnalysisModel();
			// ImportModel is given no path here; the new model is local and only its decomposition
			// reaches the caller.
			model.ImportModel(StructObj.STATUS.ACTIVE, new ImportOptions(), errorMessages);
			model.Decompose(nodes, linElems, finElems, mats, sps, aps, lists, patterns, tasks, combinations);
		}

		public static StructNode RetrieveNode(int index)
		{
			return ActiveModel.AnalysisData.allNodes[index];
		}
		//IFC
		public static DatabaseIfc ExportToIFC(ModelView modelView)
		{
			ValidateLicense();
			// Returns the database in memory without writing it, using default conversion options.
			return ActiveModel.ConvertToIFC(modelView, new StructureAnalysisModel.ConvertToIfcOptions());
		}
		public static bool ExportToIFC(ModelView modelView, string path, StructureAnalysisModel.ConvertToIfcOptions options)
		{
			ValidateLicense();
			DatabaseIfc db = ActiveModel.ConvertToIFC(modelView, options);
			// An empty path asks the user for one; an empty answer returns false without writing.
			if (string.IsNullOrEmpty(path))
			{
				path = UtilityIFC.SeekSavePath();
				if (string.IsNullOrEmpty(path))
					return false;
			}
			return db.WriteFile(path);
		}

		/// <summary>
		/// Converts a file without touching ActiveModel: the source is imported into a temporary
		/// model flagged ImportForConversion. Returns the written path, or "" when no path was
		/// chosen or writing failed.
		/// </summary>
		public static string ExportToIFC(ModelView modelView, string sourceFile, string outputPath, StructureAnalysisModel.ConvertToIfcOptions options)
		{
			ValidateLicense();
			StructureAnalysisModel tempModel = new StructureAnalysisModel();
			List<string> errorMessages = new List<string>();
			tempModel.CheckLicenseAndImport(StructObj.STATUS.ACTIVE, sourceFile, new ImportOptions() { ImportForConversion = true }, errorMessages);
			DatabaseIfc db = tempModel.ConvertToIFC(modelView, options);
			if (string.IsNullOrEmpty(outputPath))
			{
				outputPath = UtilityIFC.SeekSavePath();
				if (string.IsNullOrEmpty(outputPath))
					return "";
			}
			if (db.WriteFile(outputPath))
				return outputPath;
			return "";
		}

		public static bool ConvertFromIFC(DatabaseIfc db, bool append, IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref string log)
		{
			ValidateLicense();
			// ValidateLicense above already throws on failure; this second check writes its text
			// into log and returns false.
			if (Validation.Instance.CheckLicense(ref log) != Validation.VALIDATE.VALID)
				return false;
			StructureAnalysisModel model = append ? ActiveModel : new StructureAnalysisModel();
			// Scale is set before extraction so extractStructureAnalysis reads it.
			model.AnalysisData.DistanceScale = 1e-3;

			IfcProject project = db.Context as IfcProject;
			if (project == null)
			{
				// log is overwritten, not appended to.
				log = "No Project found in ";
				return false;
			}
			project.extractStructureAnalysis(model, options);
			model.Information.Title = project.Name;
			model.Information.SubTitle = project.LongName;

			return true;
		}

		/// <summary>
		/// Returns false only when both the license check and the file license check fail; either
		/// one passing is enough. No exception is thrown for licensing here.
		/// </summary>
		public static bool BakeFromIFC(DatabaseIfc db, bool independent, string savePath, string templatePath, IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref string log)
		{
			if (Validation.Instance.CheckLicense(ref log) != Validation.VALIDATE.VALID && Validation.Instance.CheckFileLicense() != Validation.VALIDATE.VALID)
				return false;
			String errMessage = "";
			// A dependent bake starts from a model built from ActiveModel by its constructor; an
			// independent one starts empty.
			StructureAnalysisModel model = independent ? new StructureAnalysisModel() : new StructureAnalysisModel(ActiveModel);
			model.AnalysisData.DistanceScale = 1e-3;

			IfcProject project = db.Context as IfcProject;
			if (project == null)
			{
				log = "No Project found in ";
				return false;
			}
			bool bMeters = false;
			IfcUnitAssignment units = db.Context.UnitsInContext;
			if (units != null)
			{
				IfcConversionBasedUnit length = units[IfcUnitEnum.LENGTHUNIT] as IfcConversionBasedUnit;
				if (length != null)
				{
					// A FOOT conversion unit sets the flag, which switches the model
					// to kip_ft_F.
					if (string.Compare(length.Name, "FOOT", true) == 0)
						bMeters = true;
				}
			}
			project.extractStructureAnalysis(model, options);
			model.Information.Title = project.Name;
			model.Information.SubTitle = project.LongName;
			// Only the document and template paths are set; other bake options keep their
			// defaults.
			StructureAnalysisModel.BakeOptions newOptions = new StructureAnalysisModel.BakeOptions();
			newOptions.DocumentPath = savePath;
			newOptions.TemplatePath = templatePath;
			// Without the flag the model keeps the units it was constructed with.
			if (bMeters)
				model.Units = StructureAnalysisModel.UNITS.kip_ft_F;
			// Any bake error text stays in errMessage and is not copied into log.
			return model.BakeToSap(newOptions, ref errMessage);
		}

		public static bool bakeVirtual(StructureAnalysisModel.BakeOptions options, ref String errorMessage)
		{
			// Bakes ActiveModel. The save runs whenever SaveModelOnBake is set, even if BakeToSap
			// returned false; any exception is printed and turns into false.
			ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP7);
			try
			{
				bool bBaked = ActiveModel.BakeToSap(options, ref errorMessage);
				if(options.SaveModelOnBake)
					ActiveModel.SaveModel(options.DocumentPath);
				return bBaked;
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP8 + ex.Message);
			}
			return false;
		}

		public static void deleteRhinoStructureElement(RhinoDoc doc, Guid uuid)
		{
			ActiveModel.AnalysisData.deleteRhinoStructureElement(doc, uuid);
		}

		public static void releaseNode(int id)
		{
			releaseNode(ActiveModel, id);
		}
		/// <summary>
		/// A bad index or a failing release is printed with its stack trace and swallowed; a null
		/// slot is skipped.
		/// </summary>
		public static void releaseNode(StructureAnalysisModel model, int id)
		{
			try
			{
				NodeRecord sn = model.AnalysisData.allNodes[id];
				if (sn != null)
				{
					model.AnalysisData.releaseNode(sn);
				}
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP4 + id.ToString() + ggRhinoSAP.Properties.Resources.TextSAP5 + ex.Message + ggRhinoSAP.Properties.Resources.TextSAP5 + ex.StackTrace);
			}
		}
		/// <summary>
		/// Builds a detached NodeRecord, not added to the model: copied from the stored record when
		/// node.ID has one, otherwise from the given interface.
		/// </summary>
		public static IStructNode duplicateNode(IStructNode node)
		{
			NodeRecord old = ActiveModel.AnalysisData.allNodes[node.ID];
			if(old == null)
				return new NodeRecord(node);
			return new NodeRecord((StructNode)old);
		}
		/// <summary>
		/// Undo recording is suspended while the node is created and the earlier state is restored
		/// afterwards, so this step is not recorded as a separate undo.
		/// </summary>
		public static Guid bakeNode(RhinoDoc rhinoDoc, IStructNode node)
		{
			bool isUndoRecord = GGRhinoUtil.Instance.EventWatcher.getUndoRecord();
			GGRhinoUtil.Instance.EventWatcher.suspendUndoRecord();
			// Layer state is refreshed from the document first unless layer events are suspended.
			if (!StructureModel.LayerState.bSuspendEvents)
				StructureModel.LayerState.updateFromDocument(rhinoDoc, ActiveModel, true, false);
			// Reuses the stored record for node.ID or adds a new one; either way its point is
			// overwritten with node.Point before the Rhino object is created.
			NodeRecord sn = ActiveModel.AnalysisData.allNodes[node.ID];
			if (sn == null)
			{
				sn = new NodeRecord(node);
				ActiveModel.AnalysisData.addNode(sn);
			}
			sn.Point = node.Point;
			sn.CreateRhinoNode(rhinoDoc);
			GGRhinoUtil.Instance.EventWatcher.UndoRecord = isUndoRecord;
			return sn.Guid;
		}

		public static IStructNode Node(int index)
		{
			return ActiveModel.AnalysisData.allNodes[index];
		}
		/// <summary>
		/// One try wraps the whole loop, so an exception stops the remaining ids and is only
		/// printed.
		/// </summary>
		public static void releaseConstraint(List<int> ids)
		{
			try
			{
				foreach (int id in ids)
				{
					// Calls allocate with false for each id in turn.
					ActiveModel.AnalysisData.constraints.allocate(id, false);
				}
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP1 + ex.Message + ggRhinoSAP.Properties.Resources.TextSAP2 + ex.StackTrace);
			}
		}
		public static void releaseConstraint(int id)
		{
			try
			{
				ActiveModel.AnalysisData.constraints.allocate(id, false);
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP9 + id.ToString() + ggRhinoSAP.Properties.Resources.TextSP10 + ex.Message + ggRhinoSAP.Properties.Resources.TextSP10 + ex.StackTrace);
			}
		}
		public static IStructFiniteElement FE(int index)
		{
			return ActiveModel.AnalysisData.finiteElements[index];
		}
		/// <summary>
		/// Shortcut with no local axis and merge number 0.
		/// </summary>
		public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, int loID, double tol, bool scaleToSI)
		{
			return allocateNode(pt, atts, Plane.Unset, loID, 0, tol, scaleToSI);
		}
		public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, Plane localAxis, int loID, int merge = 0, double tol = 0, bool scaleToSI = true)
		{
			StructureAnalysisModel model = ActiveModel;
			// An invalid point becomes the default point; a valid one is scaled by mScaleFromCAD
			// when scaleToSI is true.
			Point3d pt2 = pt.IsValid ? new Point3d(pt.X, pt.Y, pt.Z) * (scaleToSI ? ggRhino.mScaleFromCAD : 1) : default(Point3d);
			// Levels below 1 are raised to 1.
			int level = Math.Max(1, loID);
			bool isRhinoNode = false;
			// Tolerance rules: negative tol gives -1 and sets ForceMerge below; tol of 1e-6 or
			// less keeps the 5e-4 default unscaled; larger tol is scaled like the point, e.g. tol
			// 0.01 with scaleToSI gives 0.01 * mScaleFromCAD.
			double dTol = 5e-4;
			if (tol < 0)
				dTol = -1;
			else if (Math.Abs(tol) > 1e-6)
				dTol = tol * (scaleToSI ? ggRhino.mScaleFromCAD : 1);
			NodeRecord sn = model.AnalysisData.allocateNode(pt2, ref level, dTol, out isRhinoNode);
			// Counted once per allocation, whether the record is new or matched.
			sn.ReferenceCount++;
			if (atts != null)
				sn.setAttributes(atts);
			// Enabled models always use the "Element" prefix: Identifier 12 with name "A" gives
			// "Element12_A", and no name gives "Element12".
			if (ActiveModel.IsEnabled)
				sn.Name = "Element" + sn.Identifier.ToString() + (atts != null && !string.IsNullOrEmpty(atts.Name) ? "_" + atts.Name : "");
			else
			{
				if (atts != null && string.IsNullOrEmpty(atts.Name) == false)
				{
					// Otherwise a name already held by a different node gets the identifier
					// prefixed, e.g. "12_A"; an unused name is kept as "A", and no name gives
					// "12".
					NodeRecord snMatching = ActiveModel.AnalysisData.allNodes.getByName(atts.Name);
					if (snMatching != null && snMatching != sn)
						sn.Name = sn.Identifier.ToString() + "_" + atts.Name;
					else
						sn.Name = atts.Name;
				}
				else
					sn.Name = sn.Identifier.ToString();
			}
			// An invalid plane, such as Plane.Unset from the shortcut, leaves the node's local
			// axis unchanged.
			if (localAxis.IsValid)
				sn.local = localAxis;
			sn.MergeNumber = merge;
			sn.ForceMerge = (tol < 0);
			return sn;
		}

		/// <summary>
		/// Released only when no finite element and no structural element still refers to the
		/// point; errors are printed, not thrown.
		/// </summary>
		public static void releasePoint(int id)
		{
			try
			{
				StructNode sn = ActiveModel.AnalysisData.allPoints[id];
				if (sn != null && sn.StructuralFEs.Count == 0 && sn.associatedStructElems.Count == 0)
				{
					ActiveModel.AnalysisData.releasePoint(sn, false);
				}
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP11 + id.ToString() + ggRhinoSAP.Properties.Resources.TextSAP12 + ex.Message + ggRhinoSAP.Properties.Resources.TextSAP12 + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same usage test as releasePoint, for a point already in hand; a null point is skipped.
		/// </summary>
		private static void ReleasePointIfUnused(StructNode sn)
		{
			try
			{
				if (sn != null && sn.StructuralFEs.Count == 0 && sn.associatedStructElems.Count == 0)
				{
					ActiveModel.AnalysisData.releasePoint(sn, false);
				}
			}
			catch (Exception ex)
			{
				ggBasic.printMessage(ggRhinoSAP.Properties.Resources.TextSAP3 + (sn == null ? ggRhinoSAP.Properties.Resources.Null : sn.ID.ToString()) + ggRhinoSAP.Properties.Resources.TextSAP6 + ex.Message + ggRhinoSAP.Properties.Resources.TextSAP6 + ex.StackTrace);
			}
		}

		/// <summary>
		/// Builds a detached copy, from the stored point when node.ID has one, else from the
		/// interface.
		/// </summary>
		public static IStructNode duplicatePoint(IStructNode node)
		{
			StructNode old = ActiveModel.AnalysisData.allPoints[node.ID];
			return old != null?new StructNode(old) : new StructNode(node);
		}

		/// <summary>
		/// Unlike bakeNode, undo recording is read and restored but not suspended, and the point is
		/// stored before the layer state refresh.
		/// </summary>
		public static Guid bakePoint(RhinoDoc rhinoDoc, IStructNode node)
		{
			bool isUndoRecord = GGRhinoUtil.Instance.EventWatcher.getUndoRecord();
			StructNode sn = ActiveModel.AnalysisData.allPoints[node.ID];
			if (sn == null)
			{
				sn = new StructNode(node);
				ActiveModel.AnalysisData.addPoint(sn);
			}
			sn.Point = node.Point;
			if (!StructureModel.LayerState.bSuspendEvents)
				StructureModel.LayerState.updateFromDocument(rhinoDoc, ActiveModel, true, false);
			sn.CreateRhinoNode(rhinoDoc);
			GGRhinoUtil.Instance.EventWatcher.setUndoRecord(isUndoRecord);
			return sn.Guid;
		}
		/// <summary>
		/// The point is moved with mXformFromCAD, while tol is passed on unchanged. No reference
		/// count or name is set here.
		/// </summary>
		public static IStructNode allocatePoint(Point3d pt, StructNodeAttributes atts, int loID, double tol)
		{
			Point3d pt2 = pt.IsValid ? new Point3d(pt.X, pt.Y, pt.Z) : default(Point3d);
			pt2.Transform(ggRhino.mXformFromCAD);
			int level = Math.Max(1, loID);
			bool isRhinoNode = false;
			StructNode sn = ActiveModel.AnalysisData.allocatePoint(pt2, ref level, tol, out isRhinoNode);
			sn.setAttributes(atts);
			return sn;
		}
		/// <summary>
		/// Forwards every argument unchanged to allocateFrame.
		/// </summary>
		public static SAPFrame allocateBeam(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
		{
			return allocateFrame(atts, prop, nodeIDOne, nodeIDTwo, nPt1, nPt2, cl, nodeIDOrient, ptOrient, angle);
		}
	}
}
