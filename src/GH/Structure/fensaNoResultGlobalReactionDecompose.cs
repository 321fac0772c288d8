/*
 * Grasshopper component that splits one wrapped global reaction result into four outputs: the case
 * name, the force reaction, the moment reaction and the centre point. The force vector is built
 * from RX, RY and RZ, and the moment vector from MX, MY and MZ. Output indices follow the order of
 * registration, so SolveInstance writes index 0 to the case and index 3 to the centre.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;

using Rhino.Geometry;

using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultGlobalReactionDecompose : GH_Component
    {
        public fensaNoResultGlobalReactionDecompose() : base(ggGH.mPref + "DecomposeResultGlobalReaction", "ggRDGlobReact", " Decompose Global Reaction Result", ggGH.mGHCat, ggGH.mGHSubCat+"Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Global Reaction Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddVectorParameter("Force", "F", "Force Reaction", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment", "M", "Moment Reaction", GH_ParamAccess.item);
            // This output shares the nickname "C" with the case output at index 0, so the two are
            // told apart by index.
            pManager.AddPointParameter("Centre", "C", "Centre", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultBaseReaction gh = null;
            // When the input is empty or cannot be read as GH_ResultBaseReaction, nothing is
            // written and all four outputs stay empty.
            if (DA.GetData(0, ref gh))
            {
                ResultBaseReaction rbr = gh.Value;
                DA.SetData(0, rbr.mCase);
                // The components are copied straight into a vector; for example, RX 0, RY 0 and RZ
                // 12.5 give the vector (0, 0, 12.5).
                DA.SetData(1, new Vector3d(rbr.RX, rbr.RY, rbr.RZ));
                DA.SetData(2, new Vector3d(rbr.MX, rbr.MY, rbr.MZ));
                DA.SetData(3, rbr.Centre);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{D5D89B12-F3CF-4F3D-8848-DD6AAA389F7F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.NodeAttribute; } }
    }
}
