/*
 * Turns a load pattern name, a point or group name, a force vector and a force unit into a
 * ModifyAppendPointForce and emits it wrapped in a GH_Modification. The vector is brought to kN by
 * a ratio of unit factors. No CAD length scale is used, since no position is passed, only the
 * force.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class fensaNoModifyAppendPointForce : ggGHCompStructureModify
    {
        public fensaNoModifyAppendPointForce() : base(ggGH.mPref + "ModifyAppendPointForce", "ggMAPF", "Modify the model appending forces to points")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Pattern", "P", "Name of existing Load Pattern", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of existing frame or group for load assignment", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Goup", "G", "Name nominates group if true, point if false", GH_ParamAccess.item, false);
            pManager.AddVectorParameter("Force", "F", "Force to apply", GH_ParamAccess.item);
            string[] lstr = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Unit " + ggGHBasic.summarizeEnum(lstr), GH_ParamAccess.item, (int)Units.Force.ton);
            // The literal 4 is the Units input, the last one registered; it must follow the Add
            // order above.
            ggGHBasic.setIntParameterWithEnum((Param_Integer)((GH_ParamManager)pManager)[4], lstr);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Modification add point force", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string pattern = "";
            // Both the name and the pattern must be supplied and non-empty. The name at index 1 is
            // read first, and if either fails the output stays unset.
            if (DA.GetData(1, ref name) && DA.GetData(0, ref pattern) && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pattern))
            {
                bool group = false;
                DA.GetData(2, ref group);

                int iUnit = 0;
                Units.Force kUnits = Units.Force.ton;
                // If index 4 gives no data, the unit stays ton, which matches the registered
                // default.
                if (DA.GetData(4, ref iUnit))
                {
                    try { kUnits = (Units.Force)iUnit; }
                    catch (Exception) { }
                }
                // For kN the factor stays 1. Otherwise it is getForceUnitFactor(kN) /
                // getForceUnitFactor(kUnits): with factors 1 and 4, a force of (0,0,-8) would
                // become (0,0,-2).
                double udatconv = 1;
                if (kUnits != Units.Force.kN)
                    udatconv = Units.getForceUnitFactor(Units.Force.kN) / Units.getForceUnitFactor(kUnits);
                
                Vector3d force = new Vector3d();
                // The Force input has no default, so without a vector no output is set even when
                // both names are valid.
                if (DA.GetData(3, ref force))
                {
                    // One scalar multiplies all three components, so the force keeps its direction
                    // and only its size changes.
                    ModifyAppendPointForce modify = new ModifyAppendPointForce(pattern, name, group, force * udatconv);
                    DA.SetData(0, new GH_Modification(modify));
                }
            }
        }
        /// <summary>
        /// Defers to the base writer, so nothing beyond the base data is serialized.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("76372889-d811-44a2-a66e-1a35e78dab61"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
