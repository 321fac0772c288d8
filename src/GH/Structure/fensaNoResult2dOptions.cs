/*
 * Grasshopper component that packs two boolean inputs into a Results2DOption, wrapped as
 * GH_Results2dOptions, for components that consume 2d result options. It computes nothing: the
 * first input becomes the first constructor argument, and the second input becomes the second.
 */
using System;

using Grasshopper.Kernel;
using GH_IO.Serialization;

using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResult2dOptions : GH_Component
    {
        public fensaNoResult2dOptions() : base( ggGH.mPref + "QueryResult2dOptions", "ggQueryResult2dOpt", "Query Result 2d option", ggGH.mGHCat, ggGH.mGHSubCat+"Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults to true, so an unwired input yields the top-layer setting.
            pManager.AddBooleanParameter("Top Layer", "T", "Top Layer. Results for Top Layer as Default. False will Provide Bottom Layer Results. WHERE APPLICABLE", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values.", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Options 2d Result", "O", "Options 2d Result", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These initial values match the registered defaults. If GetData finds no data, the
            // local keeps its starting value.
            bool overrideAxes = true, abs = false; 
            DA.GetData(0, ref overrideAxes);
            DA.GetData(1, ref abs);
            // The last two constructor arguments are fixed at zero, so this component gives the
            // user no way to set them.
            GH_Results2dOptions opt = new GH_Results2dOptions(new Results2DOption(overrideAxes, abs, 0, 0));
            DA.SetData(0, opt);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        /// <summary>
        /// The GUID must stay fixed for saved definitions to reconnect to this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{0A555ECF-C4B2-4665-85F8-9E2618B53914}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.FEpoints; } }
    }

}
