/*
 * A Grasshopper component that builds a modal eigen analysis case. It takes a name, an optional
 * initial load case, optional modal applied loads and eigen solver settings, and turns them into a
 * SAPLoadCaseModalEigen. That case goes out, wrapped in GH_AnalysisCase, on the single output.
 * Each solve that gets a name passes its new case to pelnoVan.allocateAnalysisCase and records the
 * case ID in mExistData. ClearData later hands every recorded ID to pelnoVan.releaseAnalysisCase,
 * so each allocation is paired with a release.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component which creates a modal eigen Loadcase
    /// </summary>
    public class fensaNoAnalysisModalEigen : ggGHComp
    {
        public fensaNoAnalysisModalEigen() : base(ggGH.mPref + "LoadCaseModalEigen", "ggMLC", "Create Modal Eigen Load Case", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        /// <summary>
        /// Sits in the quarternary section, the same section as the other load case components
        /// here.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Initial Load Case", "I", "If No intial load case is Set Preset P-Delta Settings are Used. You can set Preset P-Delta Settings via the Bake component.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads Applied", "L", "Applied Modal Loads", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Max Modes", "M", "Maximum Number of modes", GH_ParamAccess.item, 12);
            pManager.AddIntegerParameter("Min Modes", "M", "Minimum Number of modes", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Eigen Value Shift", "S", "Eigen Value Shift", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Eigen Value Cutoff", "C", "Eigen Value Cutoff", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Convergence", "C", "Convergence", GH_ParamAccess.item, 1e-09);
            pManager.AddBooleanParameter("Allow Eigen Shift", "S", "Allow Eigen Shift", GH_ParamAccess.item, false);

            // Only the initial case and the loads may be left unwired; the solver settings carry
            // registered defaults, so the name is the one input whose absence stops a solve.
            pManager[1].Optional = pManager[2].Optional = true;

        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modal Load Case", "C", "Modal Load Case", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Nothing is built, output or allocated unless a name arrives.
            if (DA.GetData(0, ref name))
            {
                GH_AnalysisCase ghlc = null;
                // These locals repeat the defaults registered for inputs 3 to 8, so a value is
                // kept if its GetData call fails.
                int modes = 12, minModes = 1;
                double shift = 0, cutoff = 0, convergence = 1e-09;
                bool edit = false;
                SAPLoadCase lc = null;
                // This is an explicit cast, so goo holding any other type throws
                // InvalidCastException; with nothing wired, lc stays null and is passed on as
                // null.
                if (DA.GetData(1, ref ghlc))
                    lc = (SAPLoadCase)ghlc.Value;
                List<GH_ModalAppliedLoad> loads = new List<GH_ModalAppliedLoad>();
                List<SAPModalCaseAppliedLoad> aLoads = new List<SAPModalCaseAppliedLoad>();
                // With no loads wired, GetDataList returns false and aLoads stays an empty list,
                // not null.
                if (DA.GetDataList(2, loads))
                    aLoads = loads.ConvertAll(x => x.Value);

                // The return values are ignored: each read either overwrites the default or leaves
                // it as it is.
                DA.GetData(3, ref modes);
                DA.GetData(4, ref minModes);
                DA.GetData(5, ref shift);
                DA.GetData(6, ref cutoff);
                DA.GetData(7, ref convergence);
                DA.GetData(8, ref edit);

                // The constructor arguments follow input order 0 to 8, except that the initial
                // case and the loads come last.
                SAPLoadCaseModalEigen ls = new SAPLoadCaseModalEigen(name, modes, minModes, shift, cutoff, convergence, edit, lc, aLoads);
                DA.SetData(0, new GH_AnalysisCase(ls));
                // Registration comes after the output is set; the ID kept in mExistData is what
                // ClearData releases later.
                pelnoVan.allocateAnalysisCase(ls);
                mExistData.Add(ls.ID);

            }
        }

        /// <summary>
        /// Releases each ID recorded since the last clear, then empties the list so those IDs are
        /// not released again, and only then runs the base clear.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAnalysisCase(mExistData[i]);
            this.mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{DF20AC39-B5C3-4AEC-A585-4B06ADEDB32F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }


    }
}
