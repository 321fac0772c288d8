/*
 * Two Grasshopper components that take a load object and split it back into its parts: load
 * pattern, loaded element, load value, direction, axis reference and projection flag. Both read
 * the load from input 0 and an optional output unit from input 1. They turn that unit into a
 * numeric factor and pass it to the load's getLoad, so the magnitude comes out in the chosen unit.
 * The area component expects an SAPLoadAreaUniform and resolves its element through pelnoVan.FE.
 * The frame component expects a StructLoadBeamUDL and takes the element from the load itself. Any
 * other load type ends with an error message and no outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Unpacks a uniform area load into six outputs. The indices used in SolveInstance must match
    /// the order registered in RegisterOutputParams.
    /// </summary>
    public class ggDecomposeLoadAreaUniform : ggGHComp
    {
        public ggDecomposeLoadAreaUniform()
            : base(ggGH.mPref + "DecomposeUniformAreaLoad", "ggDecomposeUAL", "Decompose Uniform Area Load", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                // Places the component in the fifth group of its subcategory on the toolbar.
                return GH_Exposure.quinary;
            }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Uniform Area Load", GH_ParamAccess.item);
            // The default output unit follows the active Rhino document: psf when it is imperial,
            // kN_m2 otherwise.
            Units.Stress stressManUnit = isActiveRhinoImperial() ? Units.Stress.psf : Units.Stress.kN_m2;
            string[] names = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Output Units", "U", "Units" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)stressManUnit);
            // pManager[1] is the unit parameter added just above, and the enum names are attached
            // to it so the integer can be picked by name. Reordering the inputs would attach the
            // names to the wrong parameter.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "C", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "A", "SAP Area where load is applied", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            pManager.AddGenericParameter("Direction", "D", "Direction AXIS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Local Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructLoad goo = null;
            // With no load connected, the component stops quietly and leaves every output empty.
            if (!DA.GetData(0, ref goo))
                return;
            int v = 0;
            // val is the factor passed to getLoad. It stays 1 for Pa or when no unit is
            // supplied.
            double val = 1;
            // If input 1 supplies nothing, or anything in the try block throws, the exception is
            // dropped and val keeps its value of 1.
            if (DA.GetData(1, ref v))
            {
                try
                {
                    Units.Stress stress = (Units.Stress)v;
                    if (stress != Units.Stress.Pa)
                        val = Units.GetPressureUnitFactor(stress);
                }
                catch (Exception ) { }
            }
            // The as cast gives null for any other load type, which sends control to the error
            // branch.
            SAPLoadAreaUniform load = goo.Value as SAPLoadAreaUniform;
            List<SAPArea> areaes = new List<SAPArea>();
            if (load != null)
            {
                // The single applied element is resolved through pelnoVan.FE from mAppliedTo. The
                // output is still a list to match the list-access "Loaded Elements" parameter.
                areaes.Add(pelnoVan.FE(load.mAppliedTo) as SAPArea);
                // Outputs are set by index, so these indices must stay in step with the
                // registration order: 0 pattern, 1 elements, 2 pressure, 3 direction, 4 axis, 5
                // projected.
                DA.SetData(0, new GH_LoadCase(load.getLoadCase() as SAPLoadPattern));
                DA.SetDataList(1, new List<GH_SAPArea>(areaes.ConvertAll<GH_SAPArea>(x => new GH_SAPArea(x))));
                DA.SetData(2, load.getLoad(val));
                DA.SetData(3, new GH_Direction(load.mDir));
                DA.SetData(4, new GH_AxisReference(load.mAxisRef));
                DA.SetData(5, load.mProjected);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Load type must be a Grid Area Load");
                return;
            }
        }
        public override Guid ComponentGuid
        {
            // Saved Grasshopper definitions find this component by its GUID, so changing the GUID
            // makes existing files lose it.
            get { return new Guid("{A51AADD7-A639-40D0-A522-E9DD813CFD44}"); }
        }
        protected override Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }

    /// <summary>
    /// Works like the area component but for uniform frame loads. The element comes from
    /// load.Element() rather than a lookup, and the value is a force per length.
    /// </summary>
    public class ggDecomposeLoadFrameUniform : ggGHComp
    {
        public ggDecomposeLoadFrameUniform()
            : base(ggGH.mPref + "DecomposeFrameUniformLoad", "ggDecomposeFUL", "Decompose Frame Uniform Load", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.quinary;
            }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Frame Uniform Load", GH_ParamAccess.item);
            // The default unit is kip_in for an imperial Rhino document and N_mm otherwise.
            Units.ForcePerLength strManUnit = isActiveRhinoImperial() ? Units.ForcePerLength.kip_in : Units.ForcePerLength.N_mm;
            string[] names = Enum.GetNames(typeof(Units.ForcePerLength));
            pManager.AddIntegerParameter("Output Units", "U", "Units" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)strManUnit);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Pattern", "C", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Frame", "F", "SAP Frame where load is applied", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load", "L", "Load", GH_ParamAccess.item);
            pManager.AddGenericParameter("Direction", "D", "Direction AXIS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Local Axis", "A", "Axis", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_StructLoad goo = null;
            if (!DA.GetData(0, ref goo))
                return;
            int v = 0;
            double val = 1;
            if (DA.GetData(1, ref v))
            {
                try
                {
                    Units.ForcePerLength strUnit = (Units.ForcePerLength)v;
                    // The unit factor is inverted before it reaches getLoad, so a factor of 4
                    // gives val = 0.25. N_mm, or a failed read, keeps val at 1.
                    if (strUnit != Units.ForcePerLength.N_mm)
                        val = 1 / Units.getForcePerLengthUnitFactor(strUnit);
                }
                catch (Exception ) { }
            }

            StructLoads.StructLoadBeamUDL load = goo.Value as StructLoads.StructLoadBeamUDL;
            if (load != null)
            {
                DA.SetData(0, new GH_LoadCase(load.getLoadCase() as SAPLoadPattern));
                // Element() is cast directly to IStructBeam for the GH_Beam wrapper.
                DA.SetData(1, new GH_Beam((IStructBeam)load.Element()));
                DA.SetData(2, load.getLoad(val));
                DA.SetData(3, new GH_Direction(load.mDir));
                DA.SetData(4, new GH_AxisReference(load.mAxisRef));
                DA.SetData(5, load.mProjected);
            }
            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Load type must be a Grid Area Load");
                return;
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("a6adce1a-d9e6-4b59-85fa-82ad75adf30b"); }
        }
        protected override Bitmap Icon
        {
            // All four components in these files use the TributoryLoad icon.
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
