/*
 * Defines two load-pattern components. fensaNoLoadPattern builds a SAPLoadPattern from a name, a
 * composition type and a self-weight multiplier, outputs it wrapped as a GH_LoadCase, and
 * registers it through pelnoVan.allocateLoadCase. It keeps the pattern's ID in mExistData so that
 * ClearData can call pelnoVan.releaseLoadCase. ggDecomposeLoadPattern reads a GH_LoadCase back out
 * into its ID, name, loads with keywords, type and multiplier, and allocates nothing.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;

using ZenviNia.Structure.SAP;

using System.Drawing;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class fensaNoLoadPattern : ggGHComp
    {
        /// <summary>
        /// mName and mAbrev build the output parameter name "LoadPattern" and its nickname "P".
        /// </summary>
        internal static string mName = "Pattern";
        internal static string mAbrev = "P";
        public fensaNoLoadPattern()
            : base(ggGH.mPref + "LoadPattern", "ggLP", "Create Load Pattern", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.primary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The enum names are listed in the input description and attached to the integer
            // input, so that each integer maps to the LOADTYPE at that value.
            String [] enumNames = Enum.GetNames(typeof(SAPLoadPattern.LOADTYPE));
            // Composition defaults to the integer value of LOADTYPE.OTHER when nothing is
            // connected.
            pManager.AddIntegerParameter("Composition", "C", "Composition" + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item, (int)SAPLoadPattern.LOADTYPE.OTHER);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, enumNames);
            // The multiplier defaults to 0, so no self weight is applied unless a value is given.
            pManager.AddNumberParameter("Self Weight Multiplier", "W", "Self Weight Multiplier", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            // A name is required; without one the solve ends with no output and nothing is
            // allocated.
            if (!DA.GetData(0, ref name)) { return; }
            // The pattern is built with ID 0. The ID recorded below is read from lp after
            // allocateLoadCase has been called.
            int lpID = 0;
            SAPLoadPattern.LOADTYPE loadType = SAPLoadPattern.LOADTYPE.OTHER;
            int val = 0;
            if (DA.GetData(1, ref val))
            {
                try
                {
                    // The integer input is converted straight to LOADTYPE; when it is missing,
                    // OTHER is kept.
                    loadType = (SAPLoadPattern.LOADTYPE)val;
                } catch (Exception) { }
            }
            double mult = 0;
            DA.GetData(2, ref mult);
            SAPLoadPattern lp = new SAPLoadPattern(lpID, name, loadType, mult);
            GH_LoadCase glp = new GH_LoadCase(lp);

            DA.SetData(0, glp);
            // Output is set before registration. The ID stored afterwards is what ClearData
            // releases later.
            pelnoVan.allocateLoadCase(lp);
            mExistData.Add(lp.ID);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("28defb5a-1ca5-4ebd-b0b5-b63d1e19f544"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Releases every load case registered since the last clear, then empties the list so that
        /// none is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
    /// <summary>
    /// Reads a GH_LoadCase and exposes its stored fields and the loads attached to it. It does not
    /// register or release anything.
    /// </summary>
    public class ggDecomposeLoadPattern : ggGHComp
    {
        public ggDecomposeLoadPattern()
            : base(ggGH.mPref + "DecomposeLoadPattern", "ggDecomposeLP", "Decompose a Pattern and retrieve all associated loading", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "L", "Load Pattern", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads", "C", "Loads associated with the load case", GH_ParamAccess.list);
            pManager.AddTextParameter("Load Keyword", "K", "Keyword associated with load type", GH_ParamAccess.list);
            pManager.AddTextParameter("Type", "T", "Load Pattern Type", GH_ParamAccess.item);
            pManager.AddNumberParameter("Self Weight Multiplier", "S", "Self Weight Multiplier", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_LoadCase stco = null;
            if (DA.GetData(0, ref stco))
            {
                SAPLoadPattern lc = stco.Value;
                DA.SetData(0, lc.ID);
                DA.SetData(1, lc.Name);
                List<string> keywords = new List<string>();
                // keywords starts empty and is passed into getLoads, and whatever that call adds
                // is output on K beside the loads.
                List<StructLoad> loads = lc.getLoads(keywords);
               // Each StructLoad is wrapped as a GH_StructLoad for the generic list output.
               DA.SetDataList(2, loads.ConvertAll((x) => new GH_StructLoad(x)));
                DA.SetDataList(3, keywords);
                // mLoadType goes to a text output, so Grasshopper converts the value to text on
                // output.
                DA.SetData(4, lc.mLoadType);
                DA.SetData(5, lc.mSelfWeightMltpr);
            }
        }

        public override Guid ComponentGuid
        {
            // This GUID identifies the decompose component in saved definitions.
            get { return new Guid("{07E8C072-1CC8-4844-8023-B3050D354411}"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    }
}
