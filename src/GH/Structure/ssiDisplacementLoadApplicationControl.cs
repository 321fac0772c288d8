/*
 * Builds a SAP displacement load application control from a conjugate-or-monitored flag, a
 * monitored displacement magnitude, a node and a degree of freedom. The result is output wrapped
 * in a GH_FullLoadApplicationControl. The flag and magnitude inputs have defaults of true and
 * 2.88. The degree of freedom input is a custom ssiDOF parameter seeded with a default GH_DOF.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ssiDisplacementLoadApplicationControl : GH_Component
    {
        override public GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        public ssiDisplacementLoadApplicationControl() : base(ggGH.mPref + "Displacement Load Application Control", "ggDLAC", "Displacement Load Application Control", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Conjugate Displacement", "C", "Conjugate Displacement, Monitored if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Monitored Displacment Magnitude", "D", "Monitored Displacment Magnitude", GH_ParamAccess.item, 2.88);
            pManager.AddGeometryParameter("Node", "N", "Node", GH_ParamAccess.item);
            // Seeding persistent data gives input 3 a value when nothing is connected, so the
            // GH_DOF read in SolveInstance has data to return.
            ssiDOF dofParam = new ssiDOF();
            dofParam.SetPersistentData(new GH_DOF());
            pManager.AddParameter(dofParam);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Displacment Load Application Control", "C", "Displacment Load Application Control", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Boolean ghB0 = null;
            GH_Number ghD0 = null;
            // The flag and the magnitude must both be read before a node is requested. The node is
            // also required.
            if (DA.GetData(0, ref ghB0) && DA.GetData(1, ref ghD0))
            {
                GH_Node ghN0 = null;
                if (DA.GetData(2, ref ghN0))
                {
                    GH_DOF gh = null;
                    DA.GetData(3, ref gh);
                    // Passes the unwrapped flag, magnitude, node and degree of freedom straight to
                    // the SAP control, with no checks here.
                    SAPDisplacementLoadApplicationControl dsp = new SAPDisplacementLoadApplicationControl(ghB0.Value, ghD0.Value, ghN0.Value, gh.Value);
                    DA.SetData(0, new GH_FullLoadApplicationControl(dsp));
                }
            }
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{B1541A99-0273-4746-8117-98A6E8D13B66}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
