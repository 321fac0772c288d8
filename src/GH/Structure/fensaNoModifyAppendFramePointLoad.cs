/*
 * Builds a ModifyAppendFramePointLoad from a load pattern, a frame or group name, one position and
 * its load value, a direction, projection and axis flags and a force unit, and emits it wrapped in
 * a GH_Modification. SolveInstance reads inputs by index, so the order of the Add calls in
 * RegisterInputParams decides what each index means. The load is brought to kN by a ratio of unit
 * factors. A positive position is scaled from Rhino document units, and a negative one is passed
 * unscaled.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.GGRhino;
using ZenviNia.Structure;

using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class fensaNoModifyAppendFramePointLoad : ggGHCompStructureModify
    {
        public fensaNoModifyAppendFramePointLoad() : base(ggGH.mPref + "ModifyAppendFramePointLoad", "ggMAFPL", "Modify the model appending point loads to frame elements")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Pattern", "P", "Name of existing Load Pattern", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of existing frame or group for load assignment", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Goup", "G", "Name nominates group if true, frame if false", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Pos1", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            string[] lstr = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "Direction " + ggGHBasic.summarizeEnum(lstr), GH_ParamAccess.item, (int)DIRECTION.Z);
            // The literal 5 is the Direction input just added; it has to follow the Add order
            // above.
            ggGHBasic.setIntParameterWithEnum((Param_Integer)((GH_ParamManager)pManager)[5], lstr);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            lstr = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(lstr), GH_ParamAccess.item, (int)Units.Force.ton);
            // Index 8 is the unit selector, a force unit.
            ggGHBasic.setIntParameterWithEnum((Param_Integer)((GH_ParamManager)pManager)[8], lstr);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Modification add frame point load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string pattern = "";
            // Nothing is output unless both the name (index 1, read first) and the pattern (index
            // 0) are present and non-empty.
            if (DA.GetData(1, ref name) && DA.GetData(0, ref pattern) && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pattern))
            {
                bool group = false;
                bool localAxis = false;
                bool projected = false;
                DA.GetData(2,ref group);
                int iUnit = 0;
                Units.Force kUnits = Units.Force.ton;
                // If index 8 gives no data, the unit stays ton, the same as the registered
                // default.
                if(DA.GetData(8, ref iUnit))
                {
                    try { kUnits = (Units.Force)iUnit; }
                    catch (Exception) { }
                }
                // udatconv is getForceUnitFactor(kN) divided by getForceUnitFactor(kUnits). If
                // those returned 1 and 2, a load of 10 would reach the model as 5.
                double udatconv = 1;
                // The CAD scale applies only to positive positions; negative ones are passed as
                // given.
                double factor = GGRhino.GGRhino.mScaleFromCAD;
                // kN is the base, as for the appended point force: only other units get a factor.
                if (kUnits != Units.Force.kN)
                    udatconv = Units.getForceUnitFactor(Units.Force.kN) / Units.getForceUnitFactor(kUnits);
              
                double position1 = 0;
                double loadIntensity1 = 0;
                DA.GetData(3, ref position1);
                DA.GetData(4, ref loadIntensity1);
                DIRECTION kDir = DIRECTION.Z;
                // iUnit is reused for the direction. kDir changes from Z only when index 5 yields
                // data.
                if (DA.GetData(5, ref iUnit))
                {
                    try { kDir = (DIRECTION)iUnit; }
                    catch (Exception) { }
                }
                DA.GetData(6, ref projected);
                DA.GetData(7, ref localAxis);
                // Pos1 = 0 stays 0 with or without scaling, Pos1 = -0.5 is passed as -0.5, and
                // Pos1 = 4 becomes 4 * factor. The load value carries the unit ratio.
                ModifyAppendFrameLoadPoint modify = new ModifyAppendFrameLoadPoint(pattern, name, group, localAxis ? StructLoads.AxisReference.Local : StructLoads.AxisReference.Global, projected, kDir, loadIntensity1 * udatconv, position1 < 0 ? position1 : position1 * factor);
                DA.SetData(0, new GH_Modification(modify));
            }
        }
        /// <summary>
        /// Defers to the base writer; there is no extra state to store.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("12418883-c9b0-41c2-a0dc-010b75f69088"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
