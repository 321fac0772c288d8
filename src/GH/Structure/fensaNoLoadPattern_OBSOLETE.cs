/*
 * Grasshopper component that turns a name, a load pattern type and a self-weight multiplier into a
 * SAPLoadPattern. It outputs the pattern wrapped in GH_LoadCase and registers it with
 * pelnoVan.allocateLoadCase. The ID of each created pattern is kept in mExistData, and ClearData
 * releases those IDs through pelnoVan.releaseLoadCase before emptying the list. Here the static
 * mName and mAbrev supply the output parameter's name, nickname and description.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using System;

namespace ZenviNia.GH.Structure
{
    public class fensaNoLoadPattern_OBSOLETE : ggGHComp
    {
        internal static string mName = "Pattern";
        internal static string mAbrev = "P";
        public fensaNoLoadPattern_OBSOLETE() : base(ggGH.mPref + "LoadPattern", "ggLP", "Create Load Pattern", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The type input is an integer parameter whose persistent default is LOADTYPE.OTHER.
            // setIntParameterWithEnum attaches the enum names, and summarizeEnum lists them in the
            // description.
            ParamLoadCaseType type = new ParamLoadCaseType(); type.SetPersistentData(new GH_LoadCaseType(SAPLoadPattern.LOADTYPE.OTHER));
            string[] caseTypes = Enum.GetNames(typeof(SAPLoadPattern.LOADTYPE));
            ggGHBasic.setIntParameterWithEnum(type, caseTypes);
            pManager.AddParameter(type, "Load Pattern Type", "T", "Load Pattern Type " + ggGHBasic.summarizeEnum(caseTypes), GH_ParamAccess.item);
            pManager.AddNumberParameter("Self Weight Multiplier", "W", "Self Weight Multiplier", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                // Every pattern is constructed with ID 0. The ID stored in mExistData is read from
                // lc only after allocateLoadCase has run.
                int currID = 0;
                SAPLoadPattern.LOADTYPE type = SAPLoadPattern.LOADTYPE.OTHER;
                int iTemp = 0;
                // If the type input yields nothing, type stays OTHER.
                if (DA.GetData(1, ref iTemp))
                {
                    try { type = (SAPLoadPattern.LOADTYPE)iTemp; }
                    catch (Exception) { }
                }
                double selfWeightMultiplier = 0;
                // The return value is ignored, so a missing multiplier leaves 0.
                DA.GetData(2, ref selfWeightMultiplier);
                SAPLoadPattern lc = new SAPLoadPattern(currID, name, type, selfWeightMultiplier);
                GH_LoadCase ghLC = new GH_LoadCase(lc);
                DA.SetData(0, ghLC);
                pelnoVan.allocateLoadCase(lc);
                mExistData.Add(lc.ID);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{9446382f-9149-4279-b3ad-16d00d10cf7d}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Releases are issued before mExistData is cleared, so no recorded pattern is skipped.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
