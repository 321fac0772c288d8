/*
 * A Grasshopper component pairs a node with a degree of freedom and outputs them as an
 * SAPFullLoadApplicationControl wrapped in GH_FullLoadApplicationControl. The DOF input is an
 * ssiDOF parameter seeded with a default GH_DOF, so it has a value unless the user clears or
 * replaces it.
 */
using Rhino.Geometry;

using System;
using System.Windows.Forms;

using ZenviNia.Ifc;

using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using ZenviNia.Forms;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ssiFullLoadApplicationControl : GH_Component
    {
        public ssiFullLoadApplicationControl() : base(ggGH.mPref + "Full Load Application Control", "ggFLAC", "Full Load Application Control", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Node", "N", "Node", GH_ParamAccess.item);
            ssiDOF dof = new ssiDOF();
            // Seeding the persistent data gives the second input a value when nothing is
            // connected.
            dof.SetPersistentData(new GH_DOF());
            pManager.AddParameter(dof as IGH_Param);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Full Load Application Control", "C", "Full Load Application Control", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node node = null;
            // The geometry input must convert to GH_Node; if it cannot, GetData returns false and
            // no output is set.
            if(DA.GetData(0, ref node))
            {
                GH_DOF dof = null;
                DA.GetData(1, ref dof);
                // Node and DOF are unwrapped from their Grasshopper types before being passed to
                // the SAP object.
                SAPFullLoadApplicationControl flac = new SAPFullLoadApplicationControl(node.Value, dof.Value);
                DA.SetData(0, new GH_FullLoadApplicationControl(flac));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{85473A35-C3AA-40f7-B577-0B170CE73767}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
