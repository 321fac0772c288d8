/*
 * Turns Grasshopper inputs into a SAPLoadCaseModalTimeHistoryLinear and outputs it wrapped in a
 * GH_AnalysisCase. SolveInstance needs a name and a modal case whose value is a SAPLoadCaseModal.
 * It then reads the motion type, the flattened applied loads, the step count and size, the
 * constant damping, and the optional damping override and interpolated-or-proportional data. Each
 * case it builds is passed to pelnoVan.allocateAnalysisCase and its ID is kept in mExistData,
 * which ClearData walks to release the IDs, so allocation and recording must stay paired.
 */
using System;
using System.Collections.Generic;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class fensaNoAnalysisModalTimeHistoryLinear : ggGHComp
    {
        public fensaNoAnalysisModalTimeHistoryLinear() : base(ggGH.mPref + "LoadCaseModalTimeHistoryLinear", "ggLCTHL", "Create a Modal Time History Linear Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Case", "C", "Initial Load Case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modal Case", "M", "Modal Load Case", GH_ParamAccess.item);

            // The enum names feed both the description text and setIntParameterWithEnum on
            // pManager[3], so index 3 must stay the position of this Motion Type input.
            string[] names = System.Enum.GetNames(typeof(SAPLoadCaseModalTimeHistoryLinear.MOTIONTYPE));
            pManager.AddIntegerParameter("Motion Type", "T", "Motion type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);

            pManager.AddGenericParameter("Applied Loads", "L", "List of Applied Loadings", GH_ParamAccess.list);
            // Flatten collapses any tree reaching input 4 into one branch, so a single solve
            // receives every applied load as one list.
            pManager[4].DataMapping = GH_DataMapping.Flatten;
            pManager.AddIntegerParameter("No Time Steps", "S", "Number of Output Time Steps.", GH_ParamAccess.item, 100);
            pManager.AddNumberParameter("Output Time Step Size", "T", "Output time step size", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Constant Damping", "C", "The constant damping for all modes (0 <= Damp < 1)", GH_ParamAccess.item, 0.05);

            pManager.AddGenericParameter("Constant Damp Override", "D", "Mode Damping Overrides", GH_ParamAccess.item);
            pManager.AddGenericParameter("Interpolated or Proportional Damp", "D", "Interpolated of Proportional Damping Data Inputs. This overrides Constant Damping values provided above", GH_ParamAccess.item);
            // Only the two damping data inputs at indices 8 and 9 are marked optional; the name
            // and the two case inputs are not.
            pManager[9].Optional = pManager[8].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case", "C", "Response Spectrum Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values remain only when a GetData call does not assign; the
            // registered default motion type 0 would replace the local 1.
            string sName = "";
            GH_AnalysisCase refCase = null;
            string refCaseName = "";
            double damping = 0.05;
            int motionType = 1;
            int numSteps = 100;
            double stepSize = 0.1;
            SAPTimeHistoryDampOverrides overrides = null;
            SAPTimeHistoryDampProportional proportional = null;
            SAPTimeHistoryInterpolatedData interpolatedData = null;
            List<GH_ModalTimeHistoryAppliedLoading> appliedLoads = new List<GH_ModalTimeHistoryAppliedLoading>();
            List<SAPResponseAnalysisAppliedLoad> loads = new List<SAPResponseAnalysisAppliedLoad>();
            GH_ModalTimeHistoryConstantDampOverrides ghOverrides = new GH_ModalTimeHistoryConstantDampOverrides();
            if (DA.GetData(0, ref sName))
            {
                // Only the initial case's name is carried into the new case; without that input
                // refCaseName keeps its starting value.
                if (DA.GetData(1, ref refCase))
                    refCaseName = refCase.Value.Name;
                GH_AnalysisCase modalcase = null;
                SAPLoadCaseModal itsMC = null;
                if (DA.GetData(2, ref modalcase))
                {
                    // A case of any other kind raises an error and returns before any output is
                    // set or any case allocated.
                    if (modalcase.Value is SAPLoadCaseModal)
                        itsMC = (SAPLoadCaseModal)modalcase.Value;
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Modal Load Case");
                        return;
                    }
                    DA.GetData(3, ref motionType);
                    // ConvertAll unwraps each goo item into its SAPResponseAnalysisAppliedLoad; if
                    // the read fails, loads stays the empty list created above.
                    if (DA.GetDataList(4, appliedLoads))
                        loads = appliedLoads.ConvertAll(x => x.Value);
                    DA.GetData(5, ref numSteps);
                    DA.GetData(6, ref stepSize);
                    DA.GetData(7, ref damping);
                    if (DA.GetData(8, ref ghOverrides))
                        overrides = ghOverrides.Value;
                    IGH_Goo itsInput = null;
                    // Input 9 takes either of two goo types, and the type pattern picks which
                    // constructor argument is filled, so at most one of interpolatedData and
                    // proportional is non-null; data of any other type leaves both null with no
                    // message.
                    if (DA.GetData(9, ref itsInput))
                    {
                        if (itsInput is GH_ModalTimeHistoryInterpolatedDampingData gh)
                            interpolatedData = gh.Value;
                        else if (itsInput is GH_ModalTimeHistoryProportionalDampingData proGH)
                            proportional = proGH.Value;
                    }
                    // motionType is cast straight to MOTIONTYPE, and itsMC is non-null here
                    // because the other branch above returned.
                    SAPLoadCaseModalTimeHistoryLinear msc = new SAPLoadCaseModalTimeHistoryLinear(sName, damping, itsMC.Name,  (SAPLoadCaseModalTimeHistoryLinear.MOTIONTYPE)motionType, numSteps, stepSize, overrides, interpolatedData, proportional, refCaseName, loads);
                    DA.SetData(0, new GH_AnalysisCase(msc));

                    // The ID added to mExistData is the one ClearData later releases.
                    pelnoVan.allocateAnalysisCase(msc);
                    mExistData.Add(msc.ID);
                }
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
            get { return new Guid("{46FFE5D4-A3BB-4310-BC87-F0CBC96FE729}"); }
        }
        /// <summary>
        /// Hands each ID recorded by earlier solves to releaseAnalysisCase, then empties the list
        /// so no ID is released twice, before the base clearing runs.
        /// </summary>
        public override void ClearData()
        {
            for (int icounter = 0; icounter < mExistData.Count; icounter++)
                pelnoVan.releaseAnalysisCase(mExistData[icounter]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
