/*
 * Builds a gap-type structural link property in Grasshopper from a name, six degree-of-freedom
 * inputs and optional offset, mass, inertia, length, area and notes values. SolveInstance reads
 * every input by index, so the order set in RegisterInputParams must match those indices. Each DOF
 * input is either a boolean or a GH_LinkPropDirParamsGap wrapper made by ggLinkPropDirParamsGap,
 * and the wrappers' values are spread into six-slot arrays ordered U1, U2, U3, R1, R2, R3.
 * Length-type values are multiplied by the shared CAD scale, then everything goes to
 * pelnoVan.allocatePropertyGapLink, and a non-null result is wrapped, its ID added to mExistData,
 * and output.
 */
using System;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class ggCreateLinkGapProperty : ggGHCompStructureAttributeCurveLink
  {
        /// <summary>
        /// Passes the prefixed component name, nickname and description to the base class; nothing
        /// else is set up here.
        /// </summary>
        public ggCreateLinkGapProperty() : base(ggGH.mPref + "CreateLinkPropGAP", "ggLP", "Create Structural Link Gap Property") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
        pManager.AddTextParameter("Name", "N", "Name for GAP Link Property", GH_ParamAccess.item);
        // Inputs 1 to 6 are generic so each can take either a boolean or a direction-parameter
        // wrapper; SolveInstance tells them apart with a type test.
        pManager.AddGenericParameter("U1", "U1", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        pManager.AddGenericParameter("U2", "U2", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        pManager.AddGenericParameter("U3", "U3", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        pManager.AddGenericParameter("R1", "R1", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        pManager.AddGenericParameter("R2", "R2", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        pManager.AddGenericParameter("R3", "R3", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
        // The numeric inputs from here on carry defaults (0 for offsets, mass and inertias, 1 for
        // length and area), so an unconnected optional input still yields a value.
        pManager.AddNumberParameter("dj2", "D2", "The distance from the J-End of the link to the U2 shear spring. This item applies only when DOF(U2) = Not Linked.", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("dj3", "D3", "The distance from the J-End of the link to the U3 shear spring. This item applies only when DOF(U3) = Not Linked.", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("Mass", "M", "Mass of link in units consistent with SAP Model", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt1", "I1", "The rotational inertia of the link about its local 1 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt2", "I2", "The rotational inertia of the link about its local 2 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt3", "I3", "The rotational inertia of the link about its local 3 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("Length", "L", "The link property is defined for this length in a line (frame) spring.", GH_ParamAccess.item, 1);
        pManager.AddNumberParameter("Area", "A", "The link property is defined for this area in an area spring.", GH_ParamAccess.item, 1);
        pManager.AddGenericParameter("Stiffness Opts", "S", "***NOT IMPLEMENTED*** Define Linear and Non-Linear Stiffness Options. Contact support if required", GH_ParamAccess.item);
        pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
        // Marks inputs 7 to 16 optional; Name and the six DOF inputs stay required, so Grasshopper
        // flags them when they collect no data.
        pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = pManager[15].Optional = pManager[16].Optional = true; 
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
        // Single output that receives a GH_StructPropSec wrapping the allocated property.
        pManager.AddGenericParameter("Link Property ", "P", "Link Property", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
        // The locals start at the same values as the registered defaults, so a GetData call that
        // returns false leaves an equivalent value in place.
        string sName = "", notes = "";
        double[] d = new double[6];
        double u3 = 0, u2 = 0, mass = 0, rI1 = 0, rI2 = 0, rI3 = 0, l = 1, a = 1;
        // The CAD scale multiplies only length-type values (dj2, dj3, gap openings, length) and,
        // squared, the area; stiffness, damping, mass and inertias are passed as given.
        double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
        // Without a name nothing is computed and the output stays empty.
        if (DA.GetData(0, ref sName))
        {
            bool fixedX = false, fixedY = false, fixedZ = false, fixedXX = false, fixedYY = false, fixedZZ = false;
            IGH_Goo uX = null, uY = null, uZ = null, rX = null, rY = null, rZ = null;
                GH_LinkPropDirParamsGap uXParams = null, uYParams = null, uZParams = null, rXParams = null, rYParams = null, rZParams = null;
                IGH_Goo stiffData = null;
                // Index 7 (dj2) goes into u2 and index 8 (dj3) into u3; the other reads follow the
                // registration order up to Notes at index 16.
                DA.GetData(7, ref u2); DA.GetData(8, ref u3); DA.GetData(9, ref mass); DA.GetData(10, ref rI1); DA.GetData(11, ref rI2);
            DA.GetData(12, ref rI3); DA.GetData(13, ref l); DA.GetData(14, ref a); DA.GetData(15, ref stiffData); DA.GetData(16, ref notes);
            scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // Each DOF is resolved the same way: a GH_LinkPropDirParamsGap sets the flag true and
            // keeps the wrapper for its values, anything else must convert to a boolean, and a
            // failed conversion posts an error while the solve carries on. When GetData returns
            // false the flag stays false and no wrapper is kept.
            if (DA.GetData(1, ref uX))
            {
                    if (!(uX is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(uX, out fixedX, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                {
                        uXParams = uX as GH_LinkPropDirParamsGap;
                        fixedX = true;
                }
            }
                // U2, U3, R1, R2 and R3 repeat the U1 pattern, each with its own flag and wrapper
                // variable.
                if (DA.GetData(2, ref uY))
                {
                    if (!(uY is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(uY, out fixedY, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                    {
                        uYParams = uY as GH_LinkPropDirParamsGap;
                        fixedY = true;
                    }
                }
                if (DA.GetData(3, ref uZ))
                {
                    if (!(uZ is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(uZ, out fixedZ, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                    {
                        uZParams = uZ as GH_LinkPropDirParamsGap;
                        fixedZ = true;
                    }
                    
            }
                // The rotational DOFs fill fixedXX, fixedYY and fixedZZ, the last three slots of
                // every array built below.
                if (DA.GetData(4, ref rX))
                {
                    if (!(rX is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(rX, out fixedXX, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                    {
                        rXParams = rX as GH_LinkPropDirParamsGap;
                        fixedXX = true;
                    }
            }
                if (DA.GetData(5, ref rY))
                {
                    if (!(rY is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(rY, out fixedYY, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                    {
                        rYParams = rY as GH_LinkPropDirParamsGap;
                        fixedYY = true;
                    }
                }
                if (DA.GetData(6, ref rZ))
                {
                    if (!(rZ is GH_LinkPropDirParamsGap))
                    {
                        if (!GH_Convert.ToBoolean(rZ, out fixedZZ, GH_Conversion.Both))
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams");
                    }
                    else
                    {
                        rZParams = rZ as GH_LinkPropDirParamsGap;
                        fixedZZ = true;
                    }
                }
                // linkProps is true for each DOF that received true or a wrapper.
                bool[] linkProps = new bool[] { fixedX, fixedY, fixedZ, fixedXX, fixedYY, fixedZZ};
                // linkNotLinked is true only where the flag is set and no wrapper came in, which
                // is the plain boolean true case. Example: U1 = true gives linkProps[0] true and
                // linkNotLinked[0] true, while U2 = a wrapper gives linkProps[1] true and
                // linkNotLinked[1] false.
                bool[] linkNotLinked = new bool[] { fixedX && uXParams == null ? true : false, fixedY && uYParams == null ? true : false, fixedZ && uZParams == null ? true : false, fixedXX && rXParams == null ? true : false, fixedYY && rYParams == null ? true : false, fixedZZ && rZParams == null ? true : false };
                // A DOF without a wrapper gets 0 or false in this and the following arrays, so
                // boolean DOFs contribute no stiffness, damping, non-linear flag or gap data.
                double[] effStiffVals = new double[6] { uXParams != null ? uXParams.Value.Ke : 0, uYParams != null ? uYParams.Value.Ke : 0, uZParams != null ? uZParams.Value.Ke : 0, rXParams != null ? rXParams.Value.Ke : 0, rYParams != null ? rYParams.Value.Ke : 0, rZParams != null ? rZParams.Value.Ke : 0 };
                double[] effDampVals = new double[6] { uXParams != null ? uXParams.Value.Ce : 0, uYParams != null ? uYParams.Value.Ce : 0, uZParams != null ? uZParams.Value.Ce : 0, rXParams != null ? rXParams.Value.Ce : 0, rYParams != null ? rYParams.Value.Ce : 0, rZParams != null ? rZParams.Value.Ce : 0 };
                // The non-linear flag is copied from the wrapper as is.
                bool[] cPropNLVALS = new bool[6] { uXParams != null ? uXParams.Value.NonLinear : false, uYParams != null ? uYParams.Value.NonLinear : false, uZParams != null ? uZParams.Value.NonLinear : false, rXParams != null ? rXParams.Value.NonLinear : false, rYParams != null ? rYParams.Value.NonLinear : false, rZParams != null ? rZParams.Value.NonLinear : false};
                double[] initStiffnessVals = new double[6] { uXParams != null ? uXParams.Value.K : 0, uYParams != null ? uYParams.Value.K : 0, uZParams != null ? uZParams.Value.K : 0, rXParams != null ? rXParams.Value.K : 0, rYParams != null ? rYParams.Value.K : 0, rZParams != null ? rZParams.Value.K : 0 };
                // Gap openings are the only wrapper values that are scaled. Example: dis 10 with a
                // scale of 0.001 becomes 0.01, while K and Ke pass through unchanged.
                double[] initFLimitVals = new double[6] { uXParams != null ? uXParams.Value.dis * scale : 0, uYParams != null ? uYParams.Value.dis * scale : 0, uZParams != null ? uZParams.Value.dis * scale : 0, rXParams != null ? rXParams.Value.dis * scale : 0, rYParams != null ? rYParams.Value.dis * scale : 0, rZParams != null ? rZParams.Value.dis * scale : 0 };
                // Arrays go in U1..R3 order, then scaled dj2 and dj3, unscaled mass and inertias,
                // scaled length, and area scaled twice, so area 1 with a scale of 0.001 becomes
                // 0.000001.
                StructPropSec sp = pelnoVan.allocatePropertyGapLink(sName, linkProps, linkNotLinked, cPropNLVALS, effStiffVals, effDampVals,  initStiffnessVals, initFLimitVals, u2 * scale, u3 * scale, mass, rI1, rI2, rI3, l * scale, a * scale * scale, notes);
            // A null return posts an error and leaves the output unset.
            if (sp != null)
            {
                GH_StructPropSec gh = new GH_StructPropSec(sp);
                // The new property's ID is added to the inherited mExistData collection before the
                // wrapper is output.
                mExistData.Add(sp.ID);
                DA.SetData(0, gh);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
        }
    }
    /// <summary>
    /// Grasshopper identifies this component type by this GUID in saved definitions, so it must
    /// stay fixed and unique.
    /// </summary>
    public override Guid ComponentGuid
    {
      get { return new Guid("{49A830D1-1A45-46EC-BD48-2A7669980B33}"); }
    }
    }
}
