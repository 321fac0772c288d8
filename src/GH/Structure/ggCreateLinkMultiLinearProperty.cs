/*
 * Builds one multi-linear elastic or plastic link property from a name, six degree-of-freedom
 * inputs, spring offsets, mass, inertia, length, area and notes, and outputs it wrapped as a
 * structural section. Each of U1 to R3 takes either a boolean or a direction-parameter object.
 * These are turned into parallel per-DOF arrays (linked, fixed, stiffness, damping, nonlinear)
 * plus two matching lists of DOF numbers and their definitions. The arrays and lists are handed to
 * pelnoVan.allocatePropertyMultiLinearLink. Lengths are scaled from CAD units first. Stiffness
 * options are attached only after the link exists, and the new link ID is recorded in mExistData
 * before output.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;


namespace ZenviNia.GH.Structure
{
    public class ggCreateLinkMultiLinearProperty: ggGHCompStructureAttributeCurveLink
    {
        public override Guid ComponentGuid => new Guid("{D594B153-A373-474D-A609-74B3338DF967}");
        public ggCreateLinkMultiLinearProperty() : base(ggGH.mPref + "CreateLinkPropMultiLinear", "ggLML", "Create Structural Link Multi-Linear Elastic or Plastic Property.") { }
        /// <summary>
        /// SolveInstance reads every input by its position here, so inserting or reordering a
        /// parameter means renumbering every DA.GetData index below, including the late read of
        /// index 16.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Link Property", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Plastic", "P", "Elastic or Plastic Multi Linear Link Type. (True = Plastic, False = Elastic)", GH_ParamAccess.item, false);

            // A DOF input may be a boolean (false = not linked, true = fixed) or a
            // GH_LinkPropDirParamsMultiLinear, which makes the DOF linked with its own stiffness,
            // damping and force-deformation points.
            pManager.AddGenericParameter("U1", "U1", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
            pManager.AddGenericParameter("U2", "U2", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
            pManager.AddGenericParameter("U3", "U3", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);

            pManager.AddGenericParameter("R1", "R1", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
            pManager.AddGenericParameter("R2", "R2", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);
            pManager.AddGenericParameter("R3", "R3", "Degree of Freedom, false = Not Linked, true = fixed, else provide direction parameters for specific link type", GH_ParamAccess.item);

            // dj2 and dj3 are given in CAD units and multiplied by the CAD scale factor before
            // allocation.
            pManager.AddNumberParameter("dj2", "D2", "The distance from the J-End of the link to the U2 shear spring. This item applies only when DOF(U2) = Not Linked.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("dj3", "D3", "The distance from the J-End of the link to the U3 shear spring. This item applies only when DOF(U3) = Not Linked.", GH_ParamAccess.item, 0);

            pManager.AddNumberParameter("Mass", "M", "Mass of link in units consistent with SAP Model", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("RtInrt1", "I1", "The rotational inertia of the link about its local 1 axis. [ML2]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("RtInrt2", "I2", "The rotational inertia of the link about its local 2 axis. [ML2]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("RtInrt3", "I3", "The rotational inertia of the link about its local 3 axis. [ML2]", GH_ParamAccess.item, 0);

            // Length and Area default to 1. Length is scaled by the CAD factor and area by its
            // square.
            pManager.AddNumberParameter("Length", "L", "The link property is defined for this length in a line (frame) spring.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Area", "A", "The link property is defined for this area in an area spring.", GH_ParamAccess.item, 1);

            pManager.AddGenericParameter("Stiffness Opts", "S", "Define Linear and Non-Linear Stiffness Options", GH_ParamAccess.item);

            pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");

            // Every input except Name (index 0) is optional. Without a name, SolveInstance
            // produces no output and no message.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = pManager[15].Optional = pManager[16].Optional = pManager[17].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Link Property ", "P", "Link Property", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string notes = "";
            double dJ2 = 0; double dJ3 = 0;
            // These initial values match the registered defaults, so an input that yields nothing
            // leaves the same value the parameter would have supplied.
            double m = 0; double rI1 = 0; double rI2 = 0; double rI3 = 0; double length = 1; double area = 1;

            if (DA.GetData(0, ref name))
            {
                bool plastMulti = false;

                // listiLinkDof and linkdirparams are filled together, so entry i of one always
                // belongs to entry i of the other. DOFs are numbered U1=1, U2=2, U3=3, R1=4, R2=5,
                // R3=6.
                List<SAPSectMultiLinearLink.MultiLinearDirParameters> linkdirparams = new List<SAPSectMultiLinearLink.MultiLinearDirParameters>();
                List<int> listiLinkDof = new List<int>();
                bool bu1 = false; bool bu2 = false; bool bu3 = false; bool br1 = false; bool br2 = false; bool br3 = false;

                IGH_Goo u1 = null; IGH_Goo u2 = null; IGH_Goo u3 = null; IGH_Goo r1 = null; IGH_Goo r2 = null; IGH_Goo r3 = null;
                GH_LinkPropDirParamsMultiLinear linkDParamsU1 = null;  GH_LinkPropDirParamsMultiLinear linkDParamsU2 = null;  GH_LinkPropDirParamsMultiLinear linkDParamsU3 = null; 
                GH_LinkPropDirParamsMultiLinear linkDParamsR1 = null;  GH_LinkPropDirParamsMultiLinear linkDParamsR2 = null;  GH_LinkPropDirParamsMultiLinear linkDParamsR3 = null; 

                // s converts CAD lengths to model units. Only the offsets, length and area are
                // scaled by it. Mass and rotational inertias are passed through unchanged.
                double s = GGRhino.GGRhino.mScaleFromCAD;

                DA.GetData(1, ref plastMulti);

                // The same pattern repeats for all six DOFs. A direction-parameter object sets the
                // flag and keeps the object. Anything else must convert to a boolean, which
                // becomes the flag directly.
                if (DA.GetData(2, ref u1))
                {
                    // If the value is neither a direction-parameter object nor convertible to a
                    // boolean, an error is recorded. bu1 stays false, so U1 is treated as not
                    // linked and solving continues.
                    if (!(u1 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(u1, out bu1, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsU1 = u1 as GH_LinkPropDirParamsMultiLinear;
                        bu1 = true;

                        // A DOF with parameters but a null force-deformation definition is still
                        // marked linked, yet it gets no entry in the two lists.
                        if (linkDParamsU1.Value.forceDeformationDefinition != null)
                        {
                            listiLinkDof.Add(1);
                            linkdirparams.Add(linkDParamsU1.Value);
                        }
                    }
                }
                if (DA.GetData(3, ref u2))
                {
                    if (!(u2 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(u2, out bu2, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsU2 = u2 as GH_LinkPropDirParamsMultiLinear;
                        bu2 = true;

                        if (linkDParamsU2.Value.forceDeformationDefinition != null)
                        {
                            listiLinkDof.Add(2);
                            linkdirparams.Add(linkDParamsU2.Value);
                        }
                    }
                }
                if (DA.GetData(4, ref u3))
                {
                    if (!(u3 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(u3, out bu3, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsU3 = u3 as GH_LinkPropDirParamsMultiLinear;
                        bu3 = true;

                        if (linkDParamsU3.Value.forceDeformationDefinition != null)
                        {
                            listiLinkDof.Add(3);
                            linkdirparams.Add(linkDParamsU3.Value);
                        }
                    }
                }
                if (DA.GetData(5, ref r1))
                {
                    if (!(r1 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(r1, out br1, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsR1 = r1 as GH_LinkPropDirParamsMultiLinear;
                        br1 = true;

                        if (linkDParamsR1.Value.forceDeformationDefinition != null)
                        {
                            // Rotational DOFs continue the numbering after the three translations,
                            // so R1 is 4.
                            listiLinkDof.Add(4);
                            linkdirparams.Add(linkDParamsR1.Value);
                        }
                    }
                }
                if (DA.GetData(6, ref r2))
                {
                    if (!(r2 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(r2, out br2, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsR2 = r2 as GH_LinkPropDirParamsMultiLinear;
                        br2 = true;

                        if (linkDParamsR2.Value.forceDeformationDefinition != null)
                        {
                            listiLinkDof.Add(5);
                            linkdirparams.Add(linkDParamsR2.Value);
                        }
                    }
                }
                if (DA.GetData(7, ref r3))
                {
                    if (!(r3 is GH_LinkPropDirParamsMultiLinear)) { if (!GH_Convert.ToBoolean(r3, out br3, GH_Conversion.Both)) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Insert Boolean or LinkDirParams"); } }
                    else
                    {
                        linkDParamsR3 = r3 as GH_LinkPropDirParamsMultiLinear;
                        br3 = true;

                        if (linkDParamsR3.Value.forceDeformationDefinition != null)
                        {
                            listiLinkDof.Add(6);
                            linkdirparams.Add(linkDParamsR3.Value);
                        }
                    }
                }

                // Index 16 (stiffness options) is skipped here and read only after the link has
                // been allocated, because it is assigned onto the created object.
                DA.GetData(8, ref dJ2);  DA.GetData(9, ref dJ3);
                DA.GetData(10, ref m);  DA.GetData(11, ref rI1);  DA.GetData(12, ref rI2);  DA.GetData(13, ref rI3);
                DA.GetData(14, ref length);
                DA.GetData(15, ref area);
                DA.GetData(17, ref notes);

                // linkDOFs is true for a DOF given either as boolean true or as direction
                // parameters.
                bool[] linkDOFs = new bool[6] { bu1, bu2, bu3, br1, br2, br3 };
                // pvt is true only for a DOF given as a plain boolean true. For example, U1 = true
                // gives linkDOFs[0] = true, pvt[0] = true and stiffness[0] = 0. U1 = parameters
                // gives linkDOFs[0] = true and pvt[0] = false.
                bool[] pvt = new bool[6] { bu1 && linkDParamsU1 == null, bu2 && linkDParamsU2 == null, bu3 && linkDParamsU3 == null, br1 && linkDParamsR1 == null, br2 && linkDParamsR2 == null, br3 && linkDParamsR3 == null };

                // DOFs without direction parameters contribute 0 stiffness, 0 damping and false
                // nonlinearity, whether they are fixed or unlinked.
                double[] stiffness = new double[6] { linkDParamsU1 != null ? linkDParamsU1.Value.Ke : 0, linkDParamsU2 != null ? linkDParamsU2.Value.Ke : 0, linkDParamsU3 != null ? linkDParamsU3.Value.Ke : 0,
                                                              linkDParamsR1 != null ? linkDParamsR1.Value.Ke : 0, linkDParamsR2 != null ? linkDParamsR2.Value.Ke : 0, linkDParamsR3 != null ? linkDParamsR3.Value.Ke : 0 };
                double[] damping = new double[6] { linkDParamsU1 != null ? linkDParamsU1.Value.Ce : 0, linkDParamsU2 != null ? linkDParamsU2.Value.Ce : 0, linkDParamsU3 != null ? linkDParamsU3.Value.Ce : 0,
                                                          linkDParamsR1 != null ? linkDParamsR1.Value.Ce : 0, linkDParamsR2 != null ? linkDParamsR2.Value.Ce : 0, linkDParamsR3 != null ? linkDParamsR3.Value.Ce : 0 };
                bool[] nonLinear = new bool[6] { linkDParamsU1 != null ? linkDParamsU1.Value.NonLinear : false, linkDParamsU2 != null ? linkDParamsU2.Value.NonLinear : false, linkDParamsU3 != null ? linkDParamsU3.Value.NonLinear : false,
                                                          linkDParamsR1 != null ? linkDParamsR1.Value.NonLinear : false, linkDParamsR2 != null ? linkDParamsR2.Value.NonLinear : false, linkDParamsR3 != null ? linkDParamsR3.Value.NonLinear : false };

                // With s = 0.001, a length of 1000 becomes 1, an area of 1,000,000 becomes 1, and
                // dj2 = 500 becomes 0.5.
                SAPSectMultiLinearLink link = pelnoVan.allocatePropertyMultiLinearLink(name, linkDOFs, pvt, nonLinear, stiffness, damping, plastMulti, listiLinkDof, linkdirparams, dJ2 * s, dJ3 * s,
                                                    m, rI1, rI2, rI3, length * s, area * s * s, notes);

                // A null result is reported as an error and the output stays empty. Nothing is
                // added to mExistData in that case.
                if (link != null)
                {
                    GH_LinkPropStiffnessOptions lso = null;

                    // Stiffness options replace mStiffnessOptions only when supplied. Otherwise
                    // the link keeps whatever the allocation set.
                    if (DA.GetData(16, ref lso))
                    {
                        link.mStiffnessOptions = lso.Value;
                    }
                    GH_StructPropSec gprop = new GH_StructPropSec(link);

                    // The new link's ID is recorded in the base class's mExistData before the
                    // wrapped property is output.
                    mExistData.Add(link.ID);

                    DA.SetData(0, gprop);
                }
                else { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!"); }
            }
        }
    }
}
