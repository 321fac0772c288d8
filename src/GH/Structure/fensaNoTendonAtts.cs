/*
 * A Grasshopper component that gathers tendon generation settings into a SAPTendonAtts and outputs
 * it as GH_TendonAtts. The settings are a name, a loaded group, discretization length, force
 * limits, load unit, starting node and tendon IDs, and a node coincidence tolerance. Every input
 * is read without a required check, so unwired inputs fall back to local defaults and an output is
 * always produced. Lengths are scaled by GGRhino.mScaleFromCAD. Force limits are divided by the
 * factor of the chosen force unit.
 */
using System;


using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Karamba.GHopper.Geometry;


using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Rhino.Display;
using Grasshopper.Kernel.Geometry;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class fensaNoTendonAtts : ggGHCompStructureAttributeFrame
    {
        public fensaNoTendonAtts() : base(ggGH.mPref + "TendonAtts", "ggTA", "Create Tendon Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of " + ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddGenericParameter("Group Loaded", "G", "Group to be loaded by tendon", GH_ParamAccess.item);
            pManager.AddNumberParameter("Discretization", "D", "The maximum discretization length for the tendon. [L]", GH_ParamAccess.item);
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);

            // The default load unit follows the active Rhino document: pound when it is imperial,
            // otherwise newton. The default is stored as the enum's integer value.
            Units.Force eF = isActiveRhinoImperial() ? Units.Force.pound : Units.Force.newton;
            string[] forceNames = Enum.GetNames(typeof(Units.Force));
            string description = "Load Unit" + ggGHBasic.summarizeEnum(forceNames);
            pManager.AddIntegerParameter("Load Units", "U", description, GH_ParamAccess.item, (int)eF);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, forceNames);

            pManager.AddIntegerParameter("Low Node ID", "N", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Tendon ID", "T", "Generated tendond id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // The first five inputs are optional. Unwired, name is "", the group name is "", and
            // the discretization and both limits are 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Tendon Atts", "A", "Attributes of Tendon", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_List group = null;
            string grpName = "";
            string name = "";
            double discret = 0, ten = 0, comp = 0;

            DA.GetData(0, ref name);
            if (DA.GetData(1, ref group))
            {
                // A wired group whose Value is null leaves grpName as "". The tendon is then built
                // with no group to load.
                if(group.Value != null)
                    grpName = group.Value.Name;
            }
            DA.GetData(2, ref discret);
            DA.GetData(3, ref ten);
            DA.GetData(4, ref comp);

            // Newton and 0 are only fallbacks. The unit input has its own default, so iF normally
            // comes from the document-based choice above.
            Units.Force eF = Units.Force.newton;
            int iF = 0;
            DA.GetData(5, ref iF);
            try { eF = (Units.Force)iF; }
            catch (Exception) { }
            double force_scale = 1;
            // With an undefined unit, force_scale stays 1 and the limits pass through unchanged.
            // Otherwise each limit is divided by the unit factor, so a factor of 2 turns a limit
            // of 100 into 50.
            if (eF != Units.Force.undefined) force_scale = Units.getForceUnitFactor(eF);

            // These start at 0, but the inputs default to 1, so the zeros only survive if a read
            // fails.
            int idNodeFrom = 0, idTendonFrom = 0;
            double tol = 0;

            DA.GetData(6, ref idNodeFrom);
            DA.GetData(7, ref idTendonFrom);
            DA.GetData(8, ref tol);



            // The discretization length and the tolerance are converted with the document scale.
            // The force limits are divided by the force-unit factor instead.
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            // A negative tolerance forces node creation, and zero uses the plugin default. Both
            // stay so when scaled.
            SAPTendonAtts sapatts = new SAPTendonAtts(name, ten / force_scale, comp / force_scale, grpName, discret * scale, Color.Empty, idNodeFrom, idTendonFrom, tol * scale);

            // The attributes carry Color.Empty, since this component has no colour input.
            DA.SetData(0, new GH_TendonAtts(sapatts));
        }

        /// <summary>
        /// Adds nothing to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{793A32E3-8427-4086-8CEF-26AA6198F6CD}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
