/*
 * Provides the shared Grasshopper plumbing for this plug-in. It covers message and file-path
 * helpers, load-time checks that register the component category, and the hooks for document add
 * and remove events. A per-document event handler splits each solution into stages. On solution
 * start it locks plug-in components into buckets. On each solution end it unlocks the next
 * non-empty bucket and schedules another solution that expires that bucket. The file also has
 * enum-backed data types and integer parameters that read enum names back from saved chunks, and
 * the assembly's banner information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Rhino;
using System.Reflection;
using System.IO;
using ZenviNia.GGRhino;
using Grasshopper.Kernel.Data;
using Rhino.PlugIns;
using Grasshopper.Kernel.Parameters;
using System.Windows.Forms;
using GH_IO.Serialization;
using GH_IO.Types;

namespace ZenviNia.GH
{
	/// <summary>
	/// Static helpers for user-facing text and file paths, used by the components.
	/// </summary>
	public static class ggGHBasic
	{
		internal static string NotImplementedMsg()
		{
			return "XXX Feature not implemented. Please contact support@structure-tools.example";
		}
		internal static string NewFeatureMsg()
		{
			return "XXX New Feature. Please contact support@structure-tools.example if experiencing unexcepected behaviour";
		}
		internal static string summarizeEnum(Type enumType) { return summarizeEnum(Enum.GetNames(enumType)); }
		/// <summary>
		/// Builds an index legend from the names. For example, {"A","B","C"} gives "(0=A 1=B 2=C)".
		/// An empty array throws, because element 0 is read unconditionally.
		/// </summary>
		internal static string summarizeEnum(string[] enumStrings)
		{
			string str = "(0=" + enumStrings[0];
			for (int i = 1; i < enumStrings.Length; i++)
				str += " " + i.ToString() + "=" + enumStrings[i];
			return str + ")";
		}
		internal static void setIntParameterWithEnum(Param_Integer p, string[] enumStrings, bool addValueListExtract)
		{
			setIntParameterWithEnum(p, enumStrings);
		}
		/// <summary>
		/// Registers each name under its array index as a named value on the integer parameter, so
		/// index 0 maps to the first name.
		/// </summary>
		internal static void setIntParameterWithEnum(this Param_Integer p, string[] enumStrings)
		{
			for (int i = 0; i < enumStrings.Length; i++)
				p.AddNamedValue(enumStrings[i], i);
		}
		internal static string filePathInfo(string extension)
		{
			return "Provide direct FilePath (with extension " + extension + ") or folder directory OR just provide Name to save to Grasshopper File Directory.";
		}
		internal static string filePathExtensionRequirement(string extension)
		{
			return "FilePath to have extension(" + extension + ")";
		}
		/// <summary>
		/// The extension is compared case-insensitively against Path.GetExtension, which includes
		/// the leading dot. With extension ".txt", "dir/a.TXT" matches but "dir/a" does not. When
		/// checkIfExists is set, a matching path must also exist as a directory or as a file.
		/// </summary>
		internal static bool checkPathExtension(string Filepath, string extension, bool checkIfExists)
		{
			bool isValid = false;
			isValid = string.Compare(extension, Path.GetExtension(Filepath), true) == 0;
			if (isValid && checkIfExists)
			{
				isValid = Directory.Exists(Filepath);
				if (!isValid)
					isValid = File.Exists(Filepath);
			}
			return isValid;
		}
		/// <summary>
		/// Resolves a path relative to the saved Grasshopper file. If doc is saved as dir/a.gh and
		/// extension is ".txt", an empty path gives dir/a.txt, and "model" gives dir/model.txt. A
		/// path that already has a directory is kept as given. The first two cases throw when the
		/// document has never been saved.
		/// </summary>
		internal static string filePathWithGhDefault(string path, GH_Document doc, string extension, bool forceExtension = true)
		{
			string fn = doc.FilePath;
			if(string.IsNullOrEmpty(path))
			{
				if (string.IsNullOrEmpty(fn))
					throw new Exception("GH Document not saved, please do so or define file path");
				path = Path.Combine(Path.GetDirectoryName(fn), Path.GetFileNameWithoutExtension(fn) + extension);
			}
			else if (string.IsNullOrEmpty(Path.GetDirectoryName(path)))
			{
				if (string.IsNullOrEmpty(fn))
					throw new Exception("GH Document not saved, please do so or define file path");
				path = Path.Combine(Path.GetDirectoryName(fn), path);
			}
			// The extension is appended only if the lower-cased path does not already end with it.
			if (forceExtension && !path.ToLower().EndsWith(extension))
				path += extension;
			return path;
		}
	}

	/// <summary>
	/// Grasshopper runs this before loading the assembly's components; the instance records itself
	/// in the static Instance property.
	/// </summary>
	public class ggGHAssemblyPriority : GH_AssemblyPriority
	{
		internal bool mInsideRevit = false;
		public static ggGHAssemblyPriority Instance { get; private set; }
		/// <summary>
		/// Creating this handler also sets ggGHEventHandler.Instance, so the static refers to this
		/// object.
		/// </summary>
		internal ggGHEventHandler mEventHandler = new ggGHEventHandler();
		internal bool isLoaded = false;
		public ggGHAssemblyPriority() : base()
		{
			Instance = this;
		}
		/// <summary>
		/// The isLoaded flag makes a repeated call return Proceed without registering the category
		/// or the document events a second time.
		/// </summary>
		public override GH_LoadingInstruction PriorityLoad()
		{
			if (isLoaded)
				return GH_LoadingInstruction.Proceed;
			isLoaded = true;
			try
			{
				GH_ComponentServer cs = Instances.ComponentServer;
				cs.AddCategoryShortName(ggGH.mGHCat, ggGH.mGHCatShortName);
				// The category symbol is the first character of the category name.
				cs.AddCategorySymbolName(ggGH.mGHCat, ggGH.mGHCat[0]);
				GH_DocumentServer docServer = Instances.DocumentServer;
				if (docServer != null)
				{
					docServer.DocumentAdded += mEventHandler.OnDocumentAdded;
					docServer.DocumentRemoved += mEventHandler.OnDocumentRemoved;
				}

				PlugInInfo info = PlugIn.GetPlugInInfo(ggPluginBasic.mPlugInID);
				// The companion Rhino plug-in must be loaded. Headless runs try to initialise it
				// here and only log a failure, then still proceed. Interactive runs show a message
				// and abort loading.
				if (info == null || !info.IsLoaded)
				{
					if (Rhino.RhinoApp.IsRunningHeadless)
					{
						string msg = "";
						if (new GGRhinoUtil(null).init(ref msg) != LoadReturnCode.Success)
							Console.WriteLine("XX Error initializing " + ggAssemblyInfo.mName + " " + msg);
					}
					else
					{
						string str = string.IsNullOrEmpty(GetType().Assembly.Location) ? "" : Path.GetDirectoryName(GetType().Assembly.Location);
						string msg = "XX Related Rhino Plugin related " + ggAssemblyInfo.mName + " not loaded, check load protection in Rhino plugin options or contact support@structure-tools.example";
						ggBasic.printMessage(msg + " " + str);
						MessageBox.Show(msg);
						return GH_LoadingInstruction.Abort;
					}
				}
				return GH_LoadingInstruction.Proceed;
			}
			catch (Exception e)
			{
				// Any exception during setup is reported in a message box and loading is aborted.
				MessageBox.Show("Error in establishing " + ggAssemblyInfo.mName + ", please contact Sam. " + e.Message + " " + e.StackTrace);
			}
			return GH_LoadingInstruction.Abort;
		}
	}
	/// <summary>
	/// Stages solutions so that plug-in components compute in a fixed order. The order is import
	/// models, first solves, ordinary components, staged components and then enabled solvers. Each
	/// bucket is released in its own solution.
	/// </summary>
	internal class ggGHEventHandler
	{
		internal static ggGHEventHandler Instance = null;
		bool mInitDocChangedRequired = true;
		internal bool mSolutionEventEnabled = true;
		internal List<GH_Component> mImport = new List<GH_Component>();
		internal List<GH_Component> mFirst = new List<GH_Component>(); 
		internal List<GH_Component> mSecond = new List<GH_Component>();
		internal List<GH_Component> mStaged = new List<GH_Component>();
		internal List<GH_Component> mSolvers = new List<GH_Component>();
		/// <summary>
		/// Reset to null when a solution starts and replaced with a fresh cache when it ends.
		/// </summary>
		internal Ifc.IfcProduct.GeometryCache GeometryCache = null;
		/// <summary>
		/// True while a staged sequence is in progress. While it is set, a solution start skips the
		/// rescan and the bucket contents are left alone.
		/// </summary>
		internal bool mPartSolution = false;
		internal bool mDocClosed = false;
		internal bool mInitialized = false;
		internal bool mPoolIdChange = false;
		private bool mIsRunningOnTrustedService = false;
		internal ulong mActiveId = 0;

		internal ggGHEventHandler()
		{
			Instance = this;
		}
		public void RhinoDocPropChange(object sender, DocumentEventArgs e)
		{
			GGRhino.GGRhino.setScales(e.Document);
		}
		public void RhinoDocOpenEnd(object sender, DocumentOpenEventArgs e)
		{
			GGRhino.GGRhino.setScales(e.Document);
		}
		public void Initialize(GH_Document document)
		{
			mInitialized = true;
		}
		/// <summary>
		/// Syncs the active database to this document, then, unless a staged sequence is already
		/// running, classifies the plug-in components.
		/// </summary>
		public void OnSolutionStart(object sender, GH_SolutionEventArgs e)
		{
			GeometryCache = null;
			if (!mInitialized)
				Initialize(e.Document);
			if (e.Document.RuntimeID != mActiveId)
				DocumentChangedHandler(e.Document);
			// When solution events are disabled, the document sync above still happens but no
			// staging is done.
			if (!mSolutionEventEnabled)
				return;
			if (!mPartSolution)
			{
				bool isPartSolution = false;
				mImport.Clear();
				mFirst.Clear();
				mSecond.Clear();
				mStaged.Clear();
				mSolvers.Clear();
				List<ggGHComp> comps = new List<ggGHComp>();
				List<ggGHComp> staged = new List<ggGHComp>();
				List<ggGHComp> solvers = new List<ggGHComp>();
				// Locked components, non-plug-in components and decompose components are ignored.
				// Enabled solvers that have not failed are collected and skip the rest of the
				// checks. Import and first-solve components only mark the solution as staged.
				// Other non-failed components are counted in staged.
				foreach (IGH_DocumentObject ob in e.Document.Objects)
				{
					GH_Component c = ob as GH_Component;
					if (c == null || c.Locked)
						continue;
					ggGHComp ggc = c as ggGHComp;
					if (ggc == null || c is ggGHDecomposeComponent)
						continue;
					comps.Add(ggc);
					if (c.Phase != GH_SolutionPhase.Failed)
					{
						ggGHSolveBase solver = c as ggGHSolveBase;
						if (solver != null && solver.IsEnabled())
						{
							isPartSolution = true;
							solvers.Add(solver);
							continue;
						}
						if (c is ggGHImportModel || c is ggGHFirstSolve)
							isPartSolution = true;
						else
							staged.Add(ggc);
					}
					else
					{
						ggGHSolveBase solver = c as ggGHSolveBase;
						if (solver != null && solver.IsEnabled())
							solvers.Add(ggc);
					}
					// Staged components are also added to the solver list, so together with
					// ordinary components they can trigger staging below.
					if (c is ggGHStaged)
						solvers.Add(ggc);
				}
				// Staging also starts when there are both solvers or staged components and
				// ordinary components, even with no import or first-solve component present.
				if (!isPartSolution && solvers.Count > 0 && staged.Count > 0)
					isPartSolution = true;
				if (isPartSolution)
				{
					ggGHSettingsDocObject so = ggGHSettingsDocObject.EnsureSettings(e.Document);
					// Every collected component is locked into exactly one bucket so it is skipped
					// by this solution. Import components that have failed are left unlocked.
					foreach (GH_Component c in comps)
					{
						if (c.Locked)
							continue;
						if (c is ggGHImportModel)
						{
							if (c.Phase != GH_SolutionPhase.Failed)
							{
								mImport.Add(c);
								c.Locked = true;
								mPartSolution = true;
							}
						}
						else if (c is ggGHFirstSolve)
						{
							mFirst.Add(c);
							c.Locked = true;
							mPartSolution = true;
						}
						else if (c is ggGHStaged)
						{
							mStaged.Add(c);
							c.Locked = true;
							mPartSolution = true;
						}
						else if (c is ggGHSolveBase)
						{
							mSolvers.Add(c);
							c.Locked = true;
							mPartSolution = true;
						}
						else
						{
							mSecond.Add(c);
							c.Locked = true;
							mPartSolution = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Releases only the first non-empty bucket, in the order import, first, second, staged and
		/// solvers. It then schedules a new solution whose callback expires that bucket. Each later
		/// solution end moves on to the next bucket until all are empty and staging ends.
		/// </summary>
		public void OnSolutionEnd(object sender, GH_SolutionEventArgs e)
		{
			GeometryCache = new Ifc.IfcProduct.GeometryCache();
			int solveDelay = 0;
			if (mPartSolution)
			{
				// If no import component was still locked, nothing is scheduled. The import bucket
				// is cleared and ExpireComponents runs at once on whichever bucket is now first.
				if (mImport.Count > 0)
				{
					bool expireRequired = false;
					foreach (GH_Component c in mImport.ToList())
					{
						if (c.Locked)
						{
							c.Locked = false;
							expireRequired = true;
						}
					}
					if (expireRequired)
						e.Document.ScheduleSolution(solveDelay, ExpireComponents);
					else
					{
						mImport.Clear();
						ExpireComponents(e.Document);
					}
				}
				else if (mFirst.Count > 0)
				{
					foreach (GH_Component c in mFirst)
						c.Locked = false;
					e.Document.ScheduleSolution(solveDelay, ExpireComponents);
				}
				else if (mSecond.Count > 0)
				{
					foreach (GH_Component c in mSecond)
						c.Locked = false;
					e.Document.ScheduleSolution(solveDelay, ExpireComponents);
				}
				else if (mStaged.Count > 0)
				{
					foreach (GH_Component c in mStaged)
						c.Locked = false;
					e.Document.ScheduleSolution(solveDelay, ExpireComponents);
				}
				else if(mSolvers.Count > 0)
				{
					foreach (GH_Component c in mSolvers)
						c.Locked = false;
					e.Document.ScheduleSolution(solveDelay, ExpireComponents);
				}
				else 
					mPartSolution = false;
			}
		}
		/// <summary>
		/// Runs before the scheduled solution. It expires the same bucket that OnSolutionEnd
		/// unlocked, without triggering a recompute itself, and empties it so the next solution end
		/// picks the following bucket.
		/// </summary>
		private void ExpireComponents(GH_Document gh)
		{
			if (mImport.Count > 0)
			{
				foreach (GH_Component c in mImport)
					c.ExpireSolution(false);
				mImport.Clear();
			}
			else if (mFirst.Count > 0)
			{
				foreach (GH_Component c in mFirst)
					c.ExpireSolution(false);
				mFirst.Clear();
			}
			else if (mSecond.Count > 0)
			{
				foreach (GH_Component c in mSecond)
					c.ExpireSolution(false);
				mSecond.Clear();
			}
			else if (mStaged.Count > 0)
			{
				foreach (GH_Component c in mStaged)
					c.ExpireSolution(false);
				mStaged.Clear();
			}
			else if (mSolvers.Count > 0)
			{
				foreach (GH_Component c in mSolvers)
					c.ExpireSolution(false);
				mSolvers.Clear();
			}
		}
		/// <summary>
		/// Runs for every document added to the server. Settings are finished before the document's
		/// events are wired up.
		/// </summary>
		public void OnDocumentAdded(GH_DocumentServer sender, GH_Document doc)
		{
			if (doc != null)
			{
				ggGHSettingsDocObject.FinishOpeningDoc(doc);
				SetupDocument(doc);
			}
		}
		internal void SetupDocument(GH_Document doc)
		{
			// The canvas document-changed hook is attached only once, and only if a canvas exists
			// at the time.
			if (mInitDocChangedRequired)
			{
				GH_Canvas c = Instances.ActiveCanvas;
				if (c != null)
					c.DocumentChanged += OnDocumentChanged;
				mInitDocChangedRequired = false;
			}
			pelnoVan.changeDatabase(doc.RuntimeID);
			doc.SolutionStart += OnSolutionStart;
			doc.SolutionEnd += OnSolutionEnd;
			// A pending bake's update tag is handed to pelnoVan and the static is cleared, so it
			// applies to only one added document.
			GH_GGBakeStructure bake = GH_GGBakeStructure.mBake;
			if (bake != null)
				pelnoVan.UpdateTag = bake.UpdateTag;
			GH_GGBakeStructure.mBake = null;
			// In headless runs the scales come from the units stored in the document's settings
			// object, when those units are set.
			if (RhinoApp.IsRunningHeadless)
			{
				ggGHSettingsDocObject dso = ggGHSettingsDocObject.FindSettings(doc);
				if (dso != null && dso.DocumentUnits != Rhino.UnitSystem.None)
					GGRhino.GGRhino.setScales(dso.DocumentUnits);
			}
		}
		/// <summary>
		/// Every plug-in component's data is cleared before the document's database is closed.
		/// </summary>
		public void OnDocumentRemoved(GH_DocumentServer sender, GH_Document doc)
		{
			foreach (IGH_DocumentObject ob in doc.Objects)
			{
				ggGHComp c = ob as ggGHComp;
				if (c != null)
					c.ClearData();
			}
			pelnoVan.closeDatabase(doc.RuntimeID);
		}
		public void OnDocumentChanged(GH_Canvas sender, GH_CanvasDocumentChangedEventArgs e)
		{
			DocumentChangedHandler(e.NewDocument);
		}
		/// <summary>
		/// Switches the database only when the runtime id differs from the active one, so repeated
		/// notifications for the same document do nothing.
		/// </summary>
		internal void DocumentChangedHandler(GH_Document newDocument)
		{
			if (newDocument != null)
			{
				ulong doc = newDocument.RuntimeID;
				if (doc != mActiveId)
				{
					mActiveId = doc;
					pelnoVan.changeDatabase(doc);
				}
			}
		}
	}
	/// <summary>
	/// Wraps an enum value as Grasshopper data, using the enum type's name as both the chunk name
	/// and the item name.
	/// </summary>
	public abstract class GH_SSIEnum<T> : GH_Goo<T>
	{
		protected string mName = "unknown";
		public GH_SSIEnum(T t) : base(t)
		{
			mName = typeof(T).Name;
		}
		public override string ToString()
		{
			return Value.ToString();
		}
		public override IGH_Goo Duplicate()
		{
			return this;
		}
		public override bool IsValid { get { return true; } }
		public override string TypeDescription { get { return mName; } }
		public override string TypeName { get { return mName; } }
		/// <summary>
		/// Parses the stored member name back into the enum. A missing chunk or an unknown name
		/// leaves the current value unchanged, and the method returns true in every case.
		/// </summary>
		public override bool Read(GH_IReader reader)
		{
			GH_IReader chunk = reader.FindChunk(mName);
			try
			{
				if (chunk != null)
					Value = (T)Enum.Parse(typeof(T), chunk.GetString(mName));
			}
			catch (Exception) { }
			return true;
		}
		public override bool Write(GH_IWriter writer)
		{
			// The enum is written by member name rather than by numeric value.
			writer.CreateChunk(mName).SetString(mName, Value.ToString());
			return true;
		}
	}
	/// <summary>
	/// Integer parameter whose persistent values may have been saved as enum names. Read converts
	/// these back to the enum's integer values.
	/// </summary>
	public abstract class ggEnumParam<TEnum> : Param_Integer where TEnum : struct,IConvertible
	{
		string mItemName;
		string mChunkName = "";
		protected ggEnumParam()
		{
			mItemName = mChunkName = typeof(TEnum).Name;
		}
		protected ggEnumParam(string chunkName, string itemName)
		{
			mChunkName = chunkName;
			mItemName = itemName;
		}
		public override GH_Exposure Exposure
		{
			get { return GH_Exposure.hidden; }
		}
		/// <summary>
		/// Handles two saved layouts. If a PersistentData chunk exists, it is detached from the
		/// reader before base.Read and rebuilt below. Otherwise each Data chunk whose first
		/// sub-chunk holds exactly one item named after the enum has that item parsed
		/// case-insensitively as an enum name.
		/// </summary>
		public override bool Read(GH_IReader reader)
		{
			string typeName = typeof(TEnum).Name;
			GH_IReader pd = null;
			List<int> values = new List<int>();
			if (reader.ChunkExists("PersistentData"))
			{
				pd = reader.FindChunk("PersistentData");
				if (pd != null)
					(reader as GH_Chunk).RemoveChunk("PersistentData");
			}
			else
			{
				for (int i = reader.ChunkCount - 1; i >= 0; i--)
				{
					if (string.Compare(reader.Chunks[i].Name, "Data", true) == 0)
					{
						GH_Chunk data = ((reader.Chunks[i] as GH_Chunk).Chunks[0] as GH_Chunk);
						if (data.ItemCount == 1)
						{
							GH_Item it = data.Items[0];
							if (string.Compare(it.Name, typeName, true) == 0)
							{
								string istrE = it._string;
								TEnum eItem;
								if(istrE != null && Enum.TryParse<TEnum>(istrE, true, out eItem))
									values.Add(Convert.ToInt32(eItem));
							}
						}
					}
				}
			}
			try
			{
				// Errors from the base integer reader are swallowed, so the enum recovery below
				// still runs.
				base.Read(reader);
			}
			catch (Exception) { }
			// Values recovered from Data chunks are appended to branch {0} of the persistent data.
			if (values.Count > 0)
			{
				List<GH_Integer> pdata = PersistentData.EnsurePath(new GH_Path(0));
				for (int j = 0; j < values.Count; j++)
					pdata.Add(new GH_Integer(values[j]));
			}
			else if(pd != null)
			{
				// Rebuilds the tree branch by branch from the detached chunk. If it has no Count,
				// the method returns with the data cleared.
				PersistentData.Clear();
				int branchCount = 0;
				if (!pd.TryGetInt32("Count", ref branchCount))
					return true;
				for (int i = 0; i < branchCount; i++)
				{
					GH_IReader branch = pd.FindChunk("Branch", i);
					string path = branch.GetString("Path");
					GH_Path ghpath = new GH_Path();
					ghpath.FromString(path);
					List<GH_Integer> volatileData = PersistentData.EnsurePath(ghpath);
					int itemCount = branch.GetInt32("Count");
					for (int j = 0; j < itemCount; j++)
					{
						GH_IReader itemChunk = branch.FindChunk("Item", j);
						// A missing item chunk keeps its slot as a null entry, so item positions
						// stay aligned.
						if (itemChunk == null)
						{
							volatileData.Add(null);
							continue;
						}
						GH_IReader cpiParamsChunk = itemChunk.FindChunk(mChunkName);
						if (cpiParamsChunk != null)
						{
							if (cpiParamsChunk.ItemExists(mChunkName))
							{
								TEnum eItem;
								if (Enum.TryParse<TEnum>(cpiParamsChunk.GetString(mChunkName), true, out eItem))
									volatileData.Add(new GH_Integer(Convert.ToInt32(eItem)));
								else
									volatileData.Add(null);
							}
							else
							{
								// Without a named item, each item is tried as an enum name,
								// falling back to its stored integer. For an enum {A, B}, "b"
								// gives 1 and an unparseable item keeps its integer.
								foreach (GH_Item item in cpiParamsChunk.Items)
								{
									TEnum eItem;
									if (Enum.TryParse<TEnum>(item._string, true, out eItem))
										volatileData.Add(new GH_Integer(Convert.ToInt32(eItem)));
									else
										volatileData.Add(new GH_Integer(item._int32));
								}
							}
						}
						else
						{
							foreach (GH_Item item in itemChunk.Items)
								volatileData.Add(new GH_Integer(item._int32));
						}
					}
				}
			}
			return true;
		}
	}
	/// <summary>
	/// Area unit data that defaults to square metres when created without a value.
	/// </summary>
	public class GH_AreaUnit : GH_SSIEnum<Units.Area>
	{
		public GH_AreaUnit() : base(Units.Area.SquareMeter) { }
		public GH_AreaUnit(Units.Area a) : base(a) { }
	}
	public class ParameterInsertPoint : ggEnumParam<ZenviNia.Structure.Props.InsertPoint>
	{
		public ParameterInsertPoint() { }

		/// <summary>
		/// Grasshopper uses this fixed GUID to find the parameter type again when a saved file is
		/// loaded.
		/// </summary>
		public override Guid ComponentGuid
		{
			get { return new Guid("{5e7194a7-584c-4793-8090-81d2dc070951}"); }
		}
	}

	/// <summary>
	/// Supplies the name, version, icon and description that Grasshopper shows for this assembly.
	/// </summary>
	public class GHBanner : GH_AssemblyInfo
	{
		public override System.Drawing.Bitmap Icon
		{
			get
			{
				return ZenviNia.Properties.Resources.open_24x24;
			}
		}
		public override string Description
		{
			get
			{
				return "Components to generate SAP2000 Structural Analysis Data";
			}
		}
		public override string Name
		{
			get { return ggAssemblyInfo.mName; }
		}
		public override string Version
		{
			get
			{
				return ggAssemblyInfo.Version;
			}
		}
		public override string AuthorContact
		{
			get
			{
				return "support@structure-tools.example";
			}
		}
		public override string AuthorName
		{
			get
			{
				return "Example Structure Tools Pty Ltd";
			}
		}
	}
}
