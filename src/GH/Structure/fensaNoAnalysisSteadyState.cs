/*
 * Builds a SAPLoadCaseSteadyState from Grasshopper inputs and outputs it as a GH_AnalysisCase. A
 * name is the only thing that gates construction. The initial case, the flattened applied loads,
 * damping and frequency data are each taken when present. Damping is either the interpolated data
 * from input 5 or a constant damping built from the mass and stiffness coefficients. As with the
 * other load case components, each case built is allocated through pelnoVan and its ID kept in
 * mExistData so that ClearData can release it.
 */
using System;
using System.Collections.Generic;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class fensaNoAnalysisSteadyState : ggGHComp
    {
        public fensaNoAnalysisSteadyState() : base(ggGH.mPref + "LoadCaseSteadyState", "ggLCSS", "Create Steady State Analysis Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Case", "C", "Initial Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Applied Loads", "L", "List of Applied Loadings", GH_ParamAccess.list);
            // Flatten merges every branch of input 2 into the one list read per solve.
            pManager[2].DataMapping = GH_DataMapping.Flatten;
            pManager.AddNumberParameter("Mass Prop Coeff", "M", "Mass Proportional Coefficient for Constant Hysteretic Damping", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Stiff Prop Coeff", "S", "Stiff Proportional Coefficient for Constant Hysteretic Damping", GH_ParamAccess.item, 0.05);
            pManager.AddGenericParameter("Interpolated Damping", "O", "Parameters to Specify Intepolated Hysterectic Damping by Frequency. This overrids Constant Hysteretic Damping values provided above", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frequency Data", "F", "Provide Frequency Step Data", GH_ParamAccess.item);
            // Inputs 3 to 6 are optional; the two coefficients also carry defaults of 0 and 0.05.
            pManager[6].Optional = pManager[5].Optional = pManager[4].Optional = pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "";
            GH_AnalysisCase refCase = null;
            string refCaseName = "";
            double massCoeff = 0;
            double stiffCoeff = 0.05;
            SAPResponseAnalysisFrequencyData itsFreqData = null;
            SAPResponseAnalysisDamping damp = null;
            List<GH_SteadyStateAppliedLoading> appliedLoads = new List<GH_SteadyStateAppliedLoading>();
            List<SAPResponseAnalysisAppliedLoad> loads = new List<SAPResponseAnalysisAppliedLoad>();
            GH_FrequencyOptions ghFreqData = new GH_FrequencyOptions();
            GH_DampingData ghSAPInterpolatedData = null;
            // Without a name nothing is output or allocated.
            if (DA.GetData(0, ref sName))
            {
                if (DA.GetData(1, ref refCase))
                    refCaseName = refCase.Value.Name;
                if (DA.GetDataList(2, appliedLoads))
                    loads = appliedLoads.ConvertAll(x => x.Value);
                DA.GetData(3, ref massCoeff);
                DA.GetData(4, ref stiffCoeff);
                // Interpolated damping takes precedence. Only when input 5 supplies no data is a
                // constant damping built, for example with mass 0 and stiffness 0.05 when both
                // inputs keep their defaults. Any supplied coefficients are then ignored when
                // interpolated data is present.
                if (DA.GetData(5, ref ghSAPInterpolatedData))
                    damp = ghSAPInterpolatedData.Value;
                else
                    damp = new SAPResponseAnalysisConstantDamping(massCoeff, stiffCoeff);
                // Without input 6, itsFreqData stays null and is passed to the constructor as
                // null.
                if (DA.GetData(6, ref ghFreqData))
                    itsFreqData = ghFreqData.Value;
                SAPLoadCaseSteadyState msc = new SAPLoadCaseSteadyState(sName, itsFreqData, damp, refCaseName,  loads);
                DA.SetData(0, new GH_AnalysisCase(msc));

                // Allocate and record together, so that ClearData can find every case this
                // component created.
                pelnoVan.allocateAnalysisCase(msc);
                mExistData.Add(msc.ID);
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.TributoryLoad;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{DFEF075B-AE1B-4680-9C8B-365429EBE63A}"); }
        }
        /// <summary>
        /// Releases each ID gathered in earlier solves, empties the list so none is released twice,
        /// then runs the base clearing.
        /// </summary>
        public override void ClearData()
        {
            for(int icounter=0; icounter<mExistData.Count; icounter++)
                pelnoVan.releaseAnalysisCase(mExistData[icounter]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
