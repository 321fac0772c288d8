/*
 * Collects a load pattern name, a frame or group name, two positions with their intensities, a
 * direction, projection and axis flags and a force-per-length unit. It converts them and emits one
 * ModifyAppendFrameLoadDistributed wrapped in a GH_Modification. SolveInstance reads every input
 * by a fixed index, so those indices must follow the order of the Add calls in
 * RegisterInputParams. Both intensities are multiplied by one unit factor. Positive positions are
 * multiplied by the CAD scale, while negative positions pass through unchanged.
 */
using System;
using System.Drawing;
using System.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using Grasshopper.Kernel;
using Grasshopper;
using ZenviNia.Structure;
using Grasshopper.Kernel.Parameters;
using ZenviNia.GGRhino;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class fensaNoModifyAppendFrameDistributedLoad : ggGHCompStructureModify
    {
        public fensaNoModifyAppendFrameDistributedLoad() : base(ggGH.mPref + "ModifyAppendFrameDistributedLoad", "ggMAFDL", "Modify the model appending distributed loads to frame elements")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Pattern", "P", "Name of existing Load Pattern", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of existing frame or group for load assignment", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Goup", "G", "Name nominates group if true, frame if false", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Pos1", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            pManager.AddNumberParameter("Pos2", "B", "Position 2, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, -1.0);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at position 2, defaults to load at 1", GH_ParamAccess.item);
            ((GH_ParamManager)pManager)[6].Optional = true;
            string[] lstr = Enum.GetNames(typeof(DIRECTION));
            pManager.AddIntegerParameter("Direction", "D", "Direction " + ggGHBasic.summarizeEnum(lstr), GH_ParamAccess.item, (int)DIRECTION.Z);
            // The literal 7 points at the Direction input just added; it must move if an input is
            // inserted above it.
            ggGHBasic.setIntParameterWithEnum((Param_Integer)((GH_ParamManager)pManager)[7], lstr);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            lstr = Enum.GetNames(typeof(Units.ForcePerLength));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(lstr), GH_ParamAccess.item, (int)Units.ForcePerLength.ton_ft);
            // The literal 10 points at the Load Units input, the last one registered; it must stay
            // in step with the Add order above.
            ggGHBasic.setIntParameterWithEnum((Param_Integer)((GH_ParamManager)pManager)[10], lstr);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Modification add frame distributed load", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string pattern = "";
            // Both names must arrive and be non-empty, or no output is set. The name at index 1 is
            // read before the pattern at index 0.
            if (DA.GetData(1, ref name) && DA.GetData(0, ref pattern) && !string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pattern))
            {
                bool group = false;
                bool localAxis = false;
                bool projected = false;
                DA.GetData(2, ref group);
                int iUnit = 0;
                Units.ForcePerLength kUnits = Units.ForcePerLength.ton_ft;
                if (DA.GetData(10, ref iUnit))
                {
                    try { kUnits = (Units.ForcePerLength)iUnit; }
                    catch (Exception) { }
                }
                // For a kN per meter input, udatconv stays 1. Any other unit uses
                // getForcePerLengthUnitFactor(kUnits) directly as the multiplier.
                double udatconv = 1;
                // This scale turns Rhino document lengths into model lengths. It is applied below
                // only to positive positions.
                double factor = GGRhino.GGRhino.mScaleFromCAD;
                if (kUnits != Units.ForcePerLength.KiloNewtonPerMeter)
                    udatconv = Units.getForcePerLengthUnitFactor(kUnits);

                double position1 = 0;
                double position2 = -1;
                double loadIntensity1 = 0;
                double loadIntensity2 = 0;
                DA.GetData(3, ref position1);
                DA.GetData(4, ref loadIntensity1);
                // Without a second intensity the load is uniform. loadIntensity2 copies the raw
                // first intensity, and both are multiplied by udatconv in the same way later.
                if (!DA.GetData(6, ref loadIntensity2))
                    loadIntensity2 = loadIntensity1;
                DA.GetData(5, ref position2);
                DIRECTION kDir = DIRECTION.Z;
                // iUnit is reused for the direction. It is overwritten only when index 7 gives
                // data; otherwise kDir stays Z, matching the registered default.
                if (DA.GetData(7, ref iUnit))
                {
                    try { kDir = (DIRECTION)iUnit; }
                    catch (Exception) { }
                }
                DA.GetData(8, ref projected);
                DA.GetData(9, ref localAxis);
                // With the defaults, Pos1 = 0 gives 0 * factor = 0 and Pos2 = -1 passes as -1.
                // Pos1 = 2.5 becomes 2.5 * factor. An intensity of 3 in a unit with factor k
                // reaches the modification as 3 * k.
                ModifyAppendFrameLoadDistributed modify = new ModifyAppendFrameLoadDistributed(pattern,name,group,localAxis?StructLoads.AxisReference.Local:StructLoads.AxisReference.Global,projected,kDir, loadIntensity1*udatconv, position1 < 0?position1:position1*factor, loadIntensity2 * udatconv, position2 < 0? position2 : position2*factor);   
                DA.SetData(0, new GH_Modification(modify));
            }
        }

        /// <summary>
        /// Defers entirely to the base writer, so this component serializes nothing of its own.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find the component by this GUID, so it has to stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{dfa05599-0d0a-4fc8-9356-c8d84a74a6cb}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
