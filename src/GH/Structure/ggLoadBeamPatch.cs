/*
 * Grasshopper component that creates patch loads on frame elements through the two
 * pelnoVan.allocateLoadBeamPatch overloads. It handles either every frame in a StructList or a
 * single beam. SolveInstance reads the load case and the element, two positions with their
 * intensities, a direction, a projection flag, a local-axis flag and a force-per-length unit. It
 * then scales positive positions from document units and multiplies both intensities by the unit
 * factor. IDs of the created loads go into mExistData, and ClearData removes those loads through
 * pelnoVan.clearLoads before emptying the collection.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;
using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create ggLoadBeamPatch, derived from GH_Component
    /// </summary>
    public class ggLoadBeamPatch : ggGHComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ggLoadBeamPatch()
          : base(ggGH.mPref + "LoadFramePatch", "ggFP", "Create Patch Loads for Frame Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        /// <summary>
        /// Quinary exposure places the component in the fifth toolbar group.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // Pos1 defaults to 0 and Pos2 to -1. Per the descriptions, negative values are
            // proportional and positive values are distances in document units, which
            // SolveInstance scales before allocation.
            var p4 = pManager.AddNumberParameter("Pos1", "A", "Position 1, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item, 0);
            var p5 = pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            var p6 = pManager.AddNumberParameter("Pos2", "B", "Position 2, -ve propotional, +ve distance from start rhino document units", GH_ParamAccess.item , -1);
            var p7 = pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at position 2, defaults to load at 1", GH_ParamAccess.item);
            // Index 5 is the second intensity. Making it optional lets SolveInstance fall back to
            // the first intensity, so a single value gives equal intensity at both positions.
            pManager[5].Optional = true;

            ParameterDirection p2 = new ParameterDirection();
            // The default direction is Z. The DIRECTION names feed both the integer mapping and
            // the parameter description.
            p2.SetPersistentData(new GH_Direction(DIRECTION.Z));
            string[] stype = Enum.GetNames(typeof(DIRECTION));
            ggGHBasic.setIntParameterWithEnum(p2, stype);
            pManager.AddParameter(p2, "Direction", "D", "Direction " + ggGHBasic.summarizeEnum(stype), GH_ParamAccess.item);

            var p3 = pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            var p1 = pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);

            ParameterForcePerLength p = new ParameterForcePerLength();
            // Persistent value 1 is the default unit index into the Units.ForcePerLength names.
            p.SetPersistentData(1);
            ggGHBasic.setIntParameterWithEnum(p, Enum.GetNames(typeof(Units.ForcePerLength)));
            pManager.AddParameter(p, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Element Patch Loads", "L", "Curve Element Patch Loads", GH_ParamAccess.list); }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pGoo = null;
            GH_LoadCase gLC = null;
            // The load case and the element are both required. If either read fails, nothing is
            // output.
            if (DA.GetData(0, ref gLC) && DA.GetData(1, ref pGoo))
            {
                double dPos1 = 0, dPos2 = -1;
                // Return values are ignored, so an unread position keeps its initial value: 0 for
                // Pos1 and -1 for Pos2, the same as the registered defaults.
                DA.GetData(2, ref dPos1);
                DA.GetData(4, ref dPos2);
                double dVal1 = 0;
                if (DA.GetData(3, ref dVal1))
                {
                    // Seeded with dVal1 because GetData leaves the ref untouched when optional
                    // input 5 has no data. The patch then gets the same intensity at both
                    // positions.
                    double dVal2 = dVal1;
                    DA.GetData(5, ref dVal2);
                    // iIndex walks inputs 6 to 9 in registration order: direction, projected,
                    // local axis and unit.
                    int iIndex = 6;
                    int val = 0;
                    DIRECTION dir = DIRECTION.Z;
                    if (DA.GetData(iIndex++, ref val))
                    {
                        try
                        {
                            dir = (DIRECTION)val;
                        }
                        catch (Exception)
                        { }
                    }
                    bool proj = false, bLocal =false;
                    DA.GetData(iIndex++, ref proj);
                    DA.GetData(iIndex++, ref bLocal);
                    // When input 9 gives no value, the default unit is the enum member right after
                    // NOT_DEFINED.
                    Units.ForcePerLength u = Units.ForcePerLength.NOT_DEFINED + 1;
                    if (DA.GetData(iIndex++, ref val))
                    {
                        try
                        {
                            u = (Units.ForcePerLength)val;
                        }
                        catch (Exception)
                        { }
                    }
                    double dFactor = 1;
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    // Both intensities are multiplied by this factor. For example, a factor of 2
                    // turns an intensity of 3 into 6.
                    if (u != Units.ForcePerLength.NOT_DEFINED)
                        dFactor = Units.getForcePerLengthUnitFactor(u);
                    GH_List gList = pGoo as GH_List;
                    if (gList != null)
                    {
                        StructList list = gList.Value as StructList;
                        if (list != null)
                        {
                            // An empty frame list gets a warning and returns before any allocation
                            // is attempted.
                            if (list.mFrameIds.Count == 0)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "List " + list.Name + " does not contain frames");
                                return;
                            }
                            // Only positions above zero are multiplied by scale. For example, with
                            // a scale of 1000, Pos1 = 2.5 becomes 2500, while Pos1 = 0 or -0.5
                            // passes unchanged.
                            List<StructLoad> loads = pelnoVan.allocateLoadBeamPatch(gList.Value as StructList, (StructLoadCase)gLC.Value, bLocal ? AxisReference.LOCAL : AxisReference.GLOBAL, dir, dPos1 > 0 ? scale * dPos1 : dPos1, dFactor * dVal1, dPos2 > 0 ? scale * dPos2 : dPos2, dFactor * dVal2, proj);
                            // Recording the IDs lets ClearData remove these loads before the next
                            // solution.
                            mExistData.AddRange(loads.ConvertAll(x => x.ID));
                            DA.SetDataList(0, loads.ConvertAll(x => new GH_StructLoad(x)));
                            return;
                        }
                    }
                    // Reached when E is not a StructList, including a GH_List holding something
                    // else. A valid beam gets one load.
                    GH_Beam gBeam = pGoo as GH_Beam;
                    if (gBeam != null)
                        if (gBeam.IsValid)
                        {
                            StructLoad load = pelnoVan.allocateLoadBeamPatch(gBeam.Value, (StructLoadCase)gLC.Value, bLocal ? AxisReference.LOCAL : AxisReference.GLOBAL,  dir, dPos1 > 0 ? scale * dPos1 : dPos1, dFactor * dVal1, dPos2 > 0 ? scale * dPos2 : dPos2, dFactor * dVal2, proj);
                            GH_StructLoad gLoad = new GH_StructLoad(load);
                            mExistData.Add(load.ID);
                            DA.SetData(0, gLoad);
                            return;
                        }
                        else
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary> Clears the loads created by this component </summary>
        public override void ClearData()
        {
            // The IDs must reach clearLoads before the collection is emptied. base.ClearData runs
            // last.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary> Unique identifier of the component </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches saved instances by this GUID, so changing it would detach
            // existing definitions from this component.
            get { return new Guid("{fd48e159-0e55-43c6-9684-2969022bc80f}"); }
        }
    }
}
