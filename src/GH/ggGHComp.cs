/*
 * Provides the base classes shared by the plugin's Grasshopper components. ggGHComp records the
 * ids of baked objects so that each new bake first deletes the previous one. It also offers static
 * helpers that select, lock and unlock, or hide the preview of every ggGHComp in a document.
 * ggGHSolveBase adds an enable flag that ClearData turns off after a computed solution, and
 * several thin subclasses only fix the toolbar subcategory. ggGuidComp hands out ids from a
 * GuidStorage cursor and rewinds the cursor on each ClearData, so the same ids come back in order.
 * It saves them in the document keyed to its instance GUID so they survive reloading.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.GUI.Canvas;
using System.Windows.Forms;
using Grasshopper.Kernel.Special;

namespace ZenviNia.GH
{
  public abstract class ggGHComp : GH_Component
  {
        private static bool mIsRunningOnTrustedService = false;
        /// <summary>
        /// The parameterless constructor uses placeholder names and category A.
        /// </summary>
        public ggGHComp() : base("ABlank", "Agg", "ANot to be used", "A", "A") { }
        public ggGHComp(GH_InstanceDescription description) : base(description.Name, description.NickName, description.Description, description.Category, description.SubCategory) { }
        public ggGHComp(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        /// <summary>
        /// Deletes every element recorded by the previous bake before baking again.
        /// </summary>
        public override void BakeGeometry(Rhino.RhinoDoc doc, List<Guid> obj_ids)
        {
            for (int iRun = 0; iRun < mBaked.Count; iRun++)
                pelnoVan.deleteRhinoStructureElement(doc, mBaked[iRun]);
            // mBaked now refers to the caller's list itself, not a copy, so ids appended to
            // obj_ids during the base bake are the ones the next bake deletes.
            mBaked = obj_ids;
            base.BakeGeometry(doc, obj_ids);
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager) { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { }
        /// <summary>
        /// Both solve entry points route into the private overload and differ only in the flag they
        /// pass.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA){ SolveInstance(DA, false); }
        protected void SolveInstanceIFCImport(IGH_DataAccess DA) { SolveInstance(DA, true); }
        private void SolveInstance(IGH_DataAccess DA, bool ifcImportCheck)
        {
            GH_Document doc = OnPingDocument();
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden | GH_Exposure.obscure; } }
        /// <summary>
        /// Ids from the last bake, used and then replaced by BakeGeometry.
        /// </summary>
        internal List<Guid> mBaked = new List<Guid>();

        /// <summary>
        /// Integer handles collected by subclasses; ggGHCompStructureAttributeCurveLink releases
        /// each one through pelnoVan when its data is cleared.
        /// </summary>
        protected List<int> mExistData = new List<int>();
        /// <summary>
        /// Selects every ggGHComp in the document, leaving other components as they are; the canvas
        /// is refreshed only when one is active.
        /// </summary>
        public static void SelectSSI(GH_Document doc)
        {
            List<GH_Component> components = new List<GH_Component>();
            foreach (IGH_DocumentObject docObj in doc.Objects)
            {
              GH_Component comp = docObj as GH_Component;
              if (comp != null && comp is ggGHComp)
                comp.Attributes.Selected = true;
            }
            GH_Canvas canvas = Instances.ActiveCanvas;
            if (canvas != null)
                canvas.Refresh();
        }
        public static void enableSSI(GH_Document doc, bool enable)
        {
            // The global solution-event switch is set before the components, so it matches the
            // lock state they receive.
            ggGHAssemblyPriority.Instance.mEventHandler.mSolutionEventEnabled = enable;
            List<GH_Component> components = new List<GH_Component>();
            if(enable)
            {
            // Unlocking calls ExpireSolution(true), which asks Grasshopper to recompute each
            // expired component.
            foreach (IGH_DocumentObject docObj in doc.Objects)
            {
              GH_Component comp = docObj as GH_Component;
              if (comp != null)
              {
                ggGHComp cd = comp as ggGHComp;
                if (cd != null)
                {
                  cd.Locked = false;
                  cd.ExpireSolution(true);
                }
              }
            }
            }
            else
            {
              foreach (IGH_DocumentObject docObj in doc.Objects)
              {
                GH_Component comp = docObj as GH_Component;
                if (comp != null)
                {
                  ggGHComp cd = comp as ggGHComp;
                  if (cd != null)
                  {
                    // Locking calls ExpireSolution(false), which only marks the components expired
                    // without starting a new solution.
                    cd.Locked = true;
                    cd.ExpireSolution(false);
                  }
                }
              }
            }
            GH_Canvas canvas = Instances.ActiveCanvas;
            if (canvas != null)
                canvas.Refresh();
        }
        /// <summary>
        /// Components already in the requested preview state are skipped, so only changed previews
        /// are expired and redrawn.
        /// </summary>
        public static void previewStatusSSI(GH_Document doc, bool hidden)
        {
            List<GH_Component> components = new List<GH_Component>();
            foreach (IGH_DocumentObject docObj in doc.Objects)
            {
              GH_Component comp = docObj as GH_Component;
              if (comp != null)
              {
                ggGHComp cd = comp as ggGHComp;
                if (cd != null && cd.Hidden != hidden)
                {
                  cd.Hidden = hidden;
                  cd.ExpirePreview(true);
                }
              }
            }
            GH_Canvas canvas = Instances.ActiveCanvas;
            if (canvas != null)
                canvas.Refresh();
        }
        /// <summary>
        /// Returns true only for Inches or Feet. Other imperial units such as Yards or Miles give
        /// false, and so does having no active Rhino document.
        /// </summary>
        protected bool isActiveRhinoImperial()
        {
            Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
            if(doc != null)
            {
                Rhino.UnitSystem unit = doc.ModelUnitSystem;
                return unit == Rhino.UnitSystem.Inches || unit == Rhino.UnitSystem.Feet;
            }
            return false;
        }
    }

    public abstract class ggGHSolveBase : ggGHComp
    {
        /// <summary>
        /// Set by the first IsEnabled call, so that call alone bypasses mEnabled.
        /// </summary>
        internal bool mPreviouslySolved = false;
        // The analysis program's model file extension, without its dot, as source inputs name it.
        internal static string mStrFileExt = ggPluginBasic.mExt.TrimStart('.');
        /// <summary>
        /// For example, a new component answers true on its first call whatever mEnabled holds.
        /// After that it answers mEnabled, which ClearData sets to false once a solution has been
        /// computed.
        /// </summary>
        internal virtual bool IsEnabled() { if (!mPreviouslySolved) { mPreviouslySolved = true; return true; } else return mEnabled; }
     
        internal bool mEnabled = true;
        public ggGHSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) {  }
        /// <summary>
        /// Clearing data after a computed solution disables the component until something sets
        /// mEnabled again, as the Enabled input does in ggConvertIfc_OBSOLETE.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();
            if (Phase == GH_SolutionPhase.Computed)
                mEnabled = false;
        }
    }
    /// <summary>
    /// Derives from GH_Component directly, so the document-wide ggGHComp helpers above do not reach
    /// it.
    /// </summary>
    public abstract class ggGHCompStructureModify : GH_Component
    {
        public ggGHCompStructureModify(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Modify") { }
    }
    public abstract class ggGHCompStructureElement : ggGuidCompIFC
    {
        public ggGHCompStructureElement(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Elem") { }
        /// <summary>
        /// The middle, in CAD units, of an element between two ends, each a point or else the node
        /// with its ID (the origin when there is no such node, as allocateNode then places it).
        /// </summary>
        protected static Point3d elementMiddle(int id1, Point3d pt1, int id2, Point3d pt2)
        {
            // Adding the two points and dividing by 2 averages each coordinate: ends (0,0,0) and
            // (4,2,0) give (2,1,0).
            Point3d end(int id, Point3d pt) => pt.IsValid ? pt : pelnoVan.Node(id) != null ? pelnoVan.Node(id).Point * GGRhino.GGRhino.mScaleToCAD : Point3d.Origin;
            return (end(id1, pt1) + end(id2, pt2)) / 2;
        }
    }
    public abstract class ggGHCompReference : ggGuidCompIFC
    {
        public ggGHCompReference(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Reference") { }
    }
    public abstract class ggGHCompStructureDesign : ggGHComp
    {
        public ggGHCompStructureDesign(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }
    }
    public abstract class ggGHCompProject : ggGHComp
    {
        public ggGHCompProject(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat) { }
    }
    public abstract class ggGHCompStructureAttributeFrame : ggGHComp
    {
        protected ggGHCompStructureAttributeFrame(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "AttElementFrame") { }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props;  } }
    }
    public abstract class ggGHCompStructureAttributeFrameAdvanced : ggGHComp
    {
        protected ggGHCompStructureAttributeFrameAdvanced(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "AttElementFrameAdvanced") { }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    public abstract class ggGHCompStructureAttributeCurveLink : ggGHCompStructureAttributeFrameAdvanced
    {
        protected ggGHCompStructureAttributeCurveLink(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
        /// <summary>
        /// Handles are released before the list is cleared and before the base clears its own data,
        /// so none is kept past a reset.
        /// </summary>
        public override void ClearData()
        {
            foreach (int ig in mExistData)
                pelnoVan.releaseSectionProperty(ig);
            mExistData.Clear();
            base.ClearData();
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
    }
    public abstract class ggGHCompStructureAttributes : ggGHComp
    {
        protected ggGHCompStructureAttributes(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "AttElement") { }
    }
    public abstract class ggGHCompStructureAttributeMaterial : ggGHComp
    {
        protected ggGHCompStructureAttributeMaterial(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Att") { }
    }
    public abstract class ggGHCompStructureAttributePoint : ggGHComp
    {
        protected ggGHCompStructureAttributePoint(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "Att") { }
    }
    /// <summary>
    /// Ids handed out to one component in a stable order. mCount is the cursor for the current
    /// solution, mMax is the number of ids treated as in use, and mStoredMax is the mMax for which
    /// mSaveList was last built.
    /// </summary>
    internal class GuidStorage
    {
        internal string mSaveList = "";
        internal List<Guid> mIds = new List<Guid>();
        internal int mCount = 0, mMax = 0, mStoredMax = 0;
        internal Guid getGuid()
        {
            // Reuses the id at the cursor when one exists and otherwise appends a new one, so
            // repeated solutions receive the same ids in the same order.
            if (mCount == mIds.Count)
                mIds.Add(Guid.NewGuid());
            return mIds[mCount++];
        }
        internal void Clear()
        {
            mStoredMax = mMax = mCount = 0;
            mIds.Clear();
            mSaveList = "";
        }
        /// <summary>
        /// Drops the ids past the cursor and shrinks mMax to the cursor. Zeroing mStoredMax marks
        /// the cached save list as stale for Write, which rebuilds it when the two values differ.
        /// </summary>
        internal void Minimize()
        {
            mIds.RemoveRange(mCount, mIds.Count - mCount);
            mMax = mCount;
            mStoredMax = 0;
        }
    }

    public abstract class ggGuidCompIFC : ggGuidComp
    {
        public ggGuidCompIFC(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
    }
    public abstract class ggGuidCompBCF : ggGuidComp
    {
        public ggGuidCompBCF(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
    }
    public abstract class ggGuidComp : ggGHComp
    {
        public ggGuidComp(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory) : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        /// <summary>
        /// Instance GUID that the stored ids belong to; ClearData discards all ids when it no
        /// longer matches InstanceGuid.
        /// </summary>
        private Guid mReadCompId = Guid.Empty;
        internal GuidStorage mActiveIds = new GuidStorage();

        protected Guid getGuid()
        {
            // The first id handed out from an empty store claims the store for this instance.
            if (mActiveIds.mIds.Count == 0)
                mReadCompId = InstanceGuid;
            if (mActiveIds.mCount == mActiveIds.mIds.Count)
            {
                Guid g = Guid.NewGuid();
                mActiveIds.mIds.Add(g);
            }
            return mActiveIds.mIds[mActiveIds.mCount++];
        }
        /// <summary>
        /// Returns ids allocated earlier but not handed out in the current solution. For example,
        /// with five ids, mMax 5 and mCount 3, the ids at indices 3 and 4 come back. If mCount has
        /// reached 6, mMax rises to 6, the document is marked modified so the new id is saved, and
        /// the returned list is empty.
        /// </summary>
        internal List<Guid> UnusedIds()
        {
            List<Guid> guids = new List<Guid>();
            for (int iRun = Math.Min(mActiveIds.mMax, mActiveIds.mIds.Count), iCount = mActiveIds.mCount; iCount < iRun; iCount++)
                guids.Add(mActiveIds.mIds[iCount]);
            if (mActiveIds.mCount > mActiveIds.mMax)
            {
                mActiveIds.mMax = mActiveIds.mCount;
                OnPingDocument().Modified();
            }
            return guids;
        }
        public override void ClearData()
        {
            // Ids whose owner differs from InstanceGuid, such as ids read for another instance,
            // are dropped so that fresh ids are generated.
            if (mReadCompId != InstanceGuid)
              mActiveIds.Clear();
            // Rewinding the cursor lets the next solution receive the same ids again, in order.
            mActiveIds.mCount = 0;
            base.ClearData();
        }
        /// <summary>
        /// The stored string holds the owner's instance GUID followed by the ids, separated by
        /// semicolons. Ids are loaded only when that owner matches this instance.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            try
            {
                base.Read(reader);
                if (reader.ChunkExists(ggGH.mGHSubCat))
                {
                    GH_IReader ccReader = reader.FindChunk(ggGH.mGHSubCat);
                    if (ccReader.ItemExists("ggIds"))
                    {
                        string[] idArray = ccReader.GetString("ggIds").Split(";".ToCharArray());
                        int count = idArray.Length;
                        // If the owner cannot be parsed, mReadCompId is left empty and no ids are
                        // loaded.
                        Guid.TryParse(idArray[0], out mReadCompId);
                        if (InstanceGuid == mReadCompId)
                        {
                            for (int iRun = 1; iRun < count; iRun++)
                                mActiveIds.mIds.Add(new Guid(idArray[iRun]));
                        }
                        // mMax becomes the loaded count and mStoredMax becomes 0, so the next
                        // Write rebuilds the save list unless nothing was loaded.
                        mActiveIds.mMax = mActiveIds.mIds.Count;
                        mActiveIds.mStoredMax = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // A malformed id stops loading partway, keeping the ids already added; the error
                // is printed and Read still returns true.
                ggBasic.printMessage(ex.Message);
            }
            return true;
        }

        public override bool Write(GH_IWriter writer)
        {
            // The semicolon list is rebuilt only when mMax has changed since it was last built;
            // otherwise the cached string is reused.
            if (mActiveIds.mStoredMax != mActiveIds.mMax)
            {
                mActiveIds.mSaveList = "";
                mActiveIds.mStoredMax = mActiveIds.mMax;
                if (mActiveIds.mMax > 0)
                {
                    mActiveIds.mSaveList = mActiveIds.mIds[0].ToString();
                    // Ids are joined starting at index 0 and stopping before the smaller of mMax +
                    // 1 and the list length.
                    for (int iRun = 1, iCount = Math.Min(mActiveIds.mMax + 1, mActiveIds.mIds.Count); iRun < iCount; iRun++)
                    {
                        mActiveIds.mSaveList += ";";
                        mActiveIds.mSaveList += mActiveIds.mIds[iRun].ToString();
                    }
                }
            }
            // No chunk is written when the list is empty. The instance GUID is put first so that
            // Read can check ownership.
            if (!string.IsNullOrEmpty(mActiveIds.mSaveList))
                writer.CreateChunk(ggGH.mGHSubCat).SetString("ggIds", InstanceGuid.ToString() + ";" + mActiveIds.mSaveList);
            return base.Write(writer);
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to generating one id.
            pManager.AddIntegerParameter("Number", "N", "Number of global ids to generate", GH_ParamAccess.item, 1);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Ids", "I", "Ids", GH_ParamAccess.list);
        }
        /// <summary>
        /// Trims the stored ids of every ggGuidCompIFC in the document to those handed out in the
        /// latest solution; ggGuidCompBCF components are left alone.
        /// </summary>
        public static void MinimizeUniqueIds(GH_Document doc)
        {
            foreach (IGH_DocumentObject docObj in doc.Objects)
            {
                GH_Component comp = docObj as GH_Component;
                if (comp != null)
                {
                    ggGuidCompIFC cd = comp as ggGuidCompIFC;
                    if (cd != null)
                        cd.mActiveIds.Minimize();
                }
            }
            GH_Canvas canvas = Instances.ActiveCanvas;
            if (canvas != null)
                canvas.Refresh();
        }
        /// <summary>
        /// Removes the ggIFC chunk from each object container of a chosen .gh or .ghx file and
        /// writes the result to a second chosen file. Cancelling either dialog, or a missing
        /// Definition or DefinitionObjects chunk, ends it without writing.
        /// </summary>
        public static void MinimizeUniqueIdsExternal()
        {
            GH_Archive archive = new GH_Archive();
            string filter = "GH (*.gh,*.ghx)|*.gh;*.ghx";

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.CheckFileExists = true;
            dlg.Filter = filter;

            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            if (!archive.ReadFromFile(dlg.FileName))
                return;
            GH_Chunk root = archive.GetRootNode;
            if (root == null)
                return;
            GH_Chunk main = root.FindChunk("Definition") as GH_Chunk;
            if (main == null)
                return;
            GH_Chunk objects = main.FindChunk("DefinitionObjects") as GH_Chunk;
            if (objects == null)
                return;
            // Objects are looked up by index from 0 to ObjectCount, and missing object or
            // container chunks are skipped.
            int count = objects.GetInt32("ObjectCount");

            for (int iRun = 0; iRun < count; iRun++)
            {
                GH_Chunk obj = objects.FindChunk("Object", iRun) as GH_Chunk;
                if (obj == null)
                    continue;
                GH_Chunk container = obj.FindChunk("Container") as GH_Chunk;
                if (container == null)
                    continue;
                GH_Chunk data = container.FindChunk("ggIFC") as GH_Chunk;
                if (data == null)
                    continue;
                else
                    container.RemoveChunk(data);
            }
            SaveFileDialog outDlg = new SaveFileDialog();
            outDlg.Filter = filter;
            if (outDlg.ShowDialog() != DialogResult.OK)
                return;
            archive.WriteToFile(outDlg.FileName, true, false);
        }
    }
}
