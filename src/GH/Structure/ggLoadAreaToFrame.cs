/*
 * Creates area loads that are distributed onto frame elements, for either a single element or a
 * whole StructList. Load pattern, elements and pressure are required. Direction, two-way
 * distribution, local axis, projection and pressure unit fall back to defaults when they are not
 * supplied. The pressure is scaled by the unit factor and passed to
 * pelnoVan.allocateLoadAreaToFrame, and the runtime type of the element input chooses which
 * overload runs. Each created load's ID is kept in mExistData, so ClearData can remove those loads
 * through pelnoVan before the next solve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class ggLoadAreaToFrame : ggGHComp
    {
        public ggLoadAreaToFrame()
            : base(ggGH.mPref + "LoadAreaToFrame", "ggFL", "Create Area Load to Frame Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // Places the component in the sixth toolbar group.
                return GH_Exposure.senary;
            }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Direction", "D", "Direction " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // pManager[3] is the direction parameter, so the CARTAXIS names are attached by
            // position.
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddBooleanParameter("TwoWay", "T", "Two Way Distribution", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Local Axis", "L", "Local Axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            names = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Pressure Unit", "U", "Pressure Unit " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, isActiveRhinoImperial() ? (int)Units.Stress.psf : (int)Units.Stress.kN_m2);
            // pManager[7] is the pressure unit parameter. Its default is psf in an imperial Rhino
            // document and kN_m2 otherwise.
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, names);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase loadCase = null;
            // A missing pattern, element or pressure ends the solve with no output and no message.
            if (!DA.GetData(0, ref loadCase))
                return;
            if (!DA.GetData(1, ref goo))
                return;
            double val = 0;
            if (!DA.GetData(2, ref val))
                return;

            int v = 0;
            CARTAXIS cartAxis = CARTAXIS.Z;
            // When input 3 gives nothing, cartAxis stays at Z.
            if (DA.GetData(3, ref v))
            {
                try
                {
                    cartAxis = (CARTAXIS)v;
                }
                catch (Exception ) { }
            }
            bool twoway = true, proj = false, localAxis = false;
            // A failed read leaves each flag at its initial value, so two-way distribution is on
            // and local axis and projection are off.
            DA.GetData(4, ref twoway);
            DA.GetData(5, ref localAxis);
            DA.GetData(6, ref proj);
            Units.Stress stress = Units.Stress.kN_m2;
            // v is reused from the direction read. If input 7 gives nothing, stress stays kN_m2.
            if (DA.GetData(7, ref v))
            {
                try
                {
                    stress = (Units.Stress)v;
                }
                catch (Exception) { }
            }
            // Values in Pa pass through unchanged. Other units are divided by their pressure
            // factor, so with a factor f an input of 3 becomes 3 / f.
            double unitFactor = 1;
            if (stress != Units.Stress.Pa)
                unitFactor = 1 / Units.GetPressureUnitFactor(stress);
            StructLoads.AxisReference axis = localAxis ? StructLoads.AxisReference.LOCAL : StructLoads.AxisReference.GLOBAL;
            // A GH_List is tried first and goes to the list overload, which can return several
            // loads. A single element is wrapped in a one-item list, so the output is a list in
            // every branch.
            if (goo as GH_List != null)
            {
                List<StructLoads.StructLoad> loads = pelnoVan.allocateLoadAreaToFrame((goo as GH_List).Value as StructList, loadCase.Value, axis, twoway, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads2 = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    loads2.Add(new GH_StructLoad(loads[i]));
                    // Recording each ID here lets ClearData pass it to pelnoVan.clearLoads when
                    // the component recomputes. A load that is not recorded is never handed to
                    // clearLoads.
                    mExistData.Add(loads[i].ID);
                }
                DA.SetDataList(0, loads2);
            }
            else if (goo as GH_FiniteElem != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadAreaToFrame((goo as GH_FiniteElem).Value, loadCase.Value, axis, twoway, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else if (goo as GH_SAPArea != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadAreaToFrame((goo as GH_SAPArea).Value, loadCase.Value, axis, twoway, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
        }
        /// <summary>
        /// Loads are removed by their recorded IDs before the list is emptied, because clearing
        /// mExistData first would give clearLoads nothing to remove. base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // Saved definitions refer to the component by this GUID.
            get { return new Guid("{3B04E871-7C48-4DA4-93E0-E11C58B9DB06}"); }
        }
        protected override Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
