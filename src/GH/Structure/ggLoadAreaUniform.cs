/*
 * Creates uniform pressure loads on area elements, for either a single element or a StructList.
 * Load pattern, elements and pressure are required, and direction, local axis, projection and unit
 * have defaults. The unit input is a ParameterPressure whose persistent value is kN_m2. The
 * pressure is scaled by the inverse of the unit factor and passed to
 * pelnoVan.allocateLoadAreaUniform. Created load IDs are stored in mExistData so that ClearData
 * can remove them.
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
    public class ggLoadAreaUniform : ggGHComp
    {
        public ggLoadAreaUniform()
            : base(ggGH.mPref + "LoadAreaUniform", "ggLAU", "Create Uniform Loads for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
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
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(CARTAXIS));
            pManager.AddIntegerParameter("Direction", "D", "Direction " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)CARTAXIS.Z);
            // pManager[3] is the direction parameter that receives the CARTAXIS names.
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddBooleanParameter("Local Axis", "L", "Local Axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            // The unit input stores kN_m2 as persistent data, so it has a value even when nothing
            // is wired to it. The enum names are set on the parameter before it is added.
            ParameterPressure param = new ParameterPressure();
            param.SetPersistentData((int)Units.Stress.kN_m2);
            ggGHBasic.setIntParameterWithEnum(param, Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(param, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase loadCase = null;
            if (!DA.GetData(0, ref loadCase))
                return;
            if (!DA.GetData(1, ref goo))
                return;
            double val = 0;
            // Missing pattern, elements or pressure stops the solve without output.
            if (!DA.GetData(2, ref val))
                return;
            int v = 0;
            CARTAXIS cartAxis = CARTAXIS.Z;
            if (DA.GetData(3, ref v))
            {
                try
                {
                    cartAxis = (CARTAXIS)v;
                }
                catch (Exception ) { }
            }
            bool proj = false, localAxis = false;
            // Inputs are read by index, so reading 5 before 4 has no effect on the result. Both
            // proj and localAxis default to false.
            DA.GetData(5, ref proj);
            DA.GetData(4, ref localAxis);
            Units.Stress stress = Units.Stress.kN_m2;
            // Resetting v stops the direction integer from input 3 being read as a pressure unit.
            v = 0;
            DA.GetData(6, ref v);
            try
            {
                stress = (Units.Stress)v;
            }
            catch (Exception) { }
            // Values given in Pa pass through unchanged. Any other unit is divided by its
            // pressure factor. For example, with a factor f, an input of 2 becomes 2 / f.
            double unitFactor = 1;
            if (stress != Units.Stress.Pa)
                unitFactor = 1 / Units.GetPressureUnitFactor(stress);
            StructLoads.AxisReference axis = localAxis ? StructLoads.AxisReference.LOCAL : StructLoads.AxisReference.GLOBAL;
            // The checks run in order: GH_List, then GH_SAPArea, then GH_FiniteElem. The first
            // match decides which allocateLoadAreaUniform overload runs, and every branch outputs
            // a list.
            if (goo as GH_List != null)
            {
                List<StructLoads.StructLoad> loads = pelnoVan.allocateLoadAreaUniform((goo as GH_List).Value as StructList, loadCase.Value, axis, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads2 = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    loads2.Add(new GH_StructLoad(loads[i]));
                    // Each stored ID is what ClearData later hands to pelnoVan.clearLoads.
                    mExistData.Add(loads[i].ID);
                }
                DA.SetDataList(0, loads2);
            }
            else if (goo as GH_SAPArea != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadAreaUniform((goo as GH_SAPArea).Value, loadCase.Value, axis, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else if (goo as GH_FiniteElem != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadAreaUniform((goo as GH_FiniteElem).Value, loadCase.Value, axis, proj, cartAxis, unitFactor * val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
        }
        /// <summary>
        /// clearLoads must run before mExistData is emptied, or no IDs would reach it.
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
            get { return new Guid("{99DBC15B-6BDC-473A-AA69-EE3ED02A288E}"); }
        }
        protected override Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
