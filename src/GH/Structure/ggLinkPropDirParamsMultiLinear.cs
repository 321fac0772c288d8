/*
 * Collects the per-direction data for one multi-linear link DOF and outputs it as a
 * GH_LinkPropDirParamsMultiLinear for the link-property component. The data are effective
 * stiffness and damping, a nonlinear flag, paired force and deformation points, a plastic
 * hysteresis type and pivot parameters. Effective stiffness and damping are always read. The point
 * lists, type and pivot values are read only when the nonlinear input yields a value. A
 * force-deformation definition is always built from the two lists, so objects from this component
 * never carry a null definition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;


using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggLinkPropDirParamsMultiLinear : ggGHCompStructureAttributeCurveLink
    {
        public override Guid ComponentGuid => new Guid("{A1A06D68-F93A-448E-9CDC-A8598810F526}");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.props;
        public ggLinkPropDirParamsMultiLinear() : base(ggGH.mPref + "LinkPropDirParamsMultiLinear", "ggLPP", "Directional and rotational values for creating a Multi Linear (Elastic/Plasctic) link in SAP2000") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Effective Stiffness", "Ke", "Effective stiffness for direction or rotation axis. Used for Linear Analysis Cases", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Effective Damping", "Ce", "Effective damping for direction or rotation axis. Used for Linear Analysis Cases", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Non Linear", "NL", "Set whether the directional values are to be analysed as Non-linear. False by default", GH_ParamAccess.item, false);

            pManager.AddNumberParameter("Force Points", "F", "When DOF is U1, U2 or U3, this is a force. When DOF is R1, R2 or R3. this is a moment", GH_ParamAccess.list);
            pManager.AddNumberParameter("Deformation Points", "F", "When DOF is U1, U2 or U3, this is a translation. When DOF is R1, R2 or R3, this is a rotation", GH_ParamAccess.list);

            // The plastic type is entered as an integer. The enum's names are listed in the
            // description and attached to parameter index 5, so that index must stay in step with
            // the registration order.
            string[] names = Enum.GetNames(typeof(SAPSectMultiLinearLink.MultiLinearDirParameters.MyType));
            pManager.AddIntegerParameter("Plastic Type", "K", "This item applies only to multilinear plastic link properties. Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, names);

            pManager.AddNumberParameter("a1", "a1", "This item applies only to multilinear plastic link properties that have a pivot hysteresis type. It is the Alpha1 hysteresis parameter.", GH_ParamAccess.item);
            pManager.AddNumberParameter("a2", "a2", "This item applies only to multilinear plastic link properties that have a pivot hysteresis type. It is the Alpha2 hysteresis parameter.", GH_ParamAccess.item);
            pManager.AddNumberParameter("b1", "b1", "This item applies only to multilinear plastic link properties that have a pivot hysteresis type. It is the Beta1 hysteresis parameter.", GH_ParamAccess.item);
            pManager.AddNumberParameter("b2", "b2", "This item applies only to multilinear plastic link properties that have a pivot hysteresis type. It is the Beta2 hysteresis parameter.", GH_ParamAccess.item);
            pManager.AddNumberParameter("eta", "eta", "This item applies only to multilinear plastic link properties that have a pivot hysteresis type. It is the Eta hysteresis parameter.", GH_ParamAccess.item);

            // Inputs 0 to 2 carry defaults. Inputs 3 to 10 are optional, so the lists may arrive
            // empty and the pivot values unset.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Link Dir Params", "M", "Link property direction parameters", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Unread inputs keep these values: 0 for numbers, empty point lists and the Isotropic
            // plastic type.
            double ke = 0; double ce = 0; bool nonL = false; List<double> force = new List<double>(); List<double> deformation = new List<double>();
            int hysType = 0; SAPSectMultiLinearLink.MultiLinearDirParameters.MyType mytype = SAPSectMultiLinearLink.MultiLinearDirParameters.MyType.Isotropic; double a1 = 0; double a2 = 0; double b1 = 0; double b2 = 0; double et = 0;

            DA.GetData(0, ref ke); DA.GetData(1, ref ce);
            // Points, plastic type and pivot parameters are read only inside this branch. If the
            // nonlinear input yields nothing, they keep their initial values even when the lists
            // are connected.
            if (DA.GetData(2, ref nonL))
            {
                DA.GetDataList(3, force); DA.GetDataList(4, deformation);

                if (DA.GetData(5, ref hysType))
                {
                    // The integer is cast straight to the enum, so 0 selects the first declared
                    // member.
                    try { mytype = (SAPSectMultiLinearLink.MultiLinearDirParameters.MyType)hysType; }
                    catch { }
                }

                DA.GetData(6, ref a1); DA.GetData(7, ref a2); DA.GetData(8, ref b1); DA.GetData(9, ref b2); DA.GetData(10, ref et);
            }

            // A count mismatch is only reported. The definition below is still built from both
            // lists as given, and the object is still output.
            if(force.Count != deformation.Count)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Mismatch in counts for force and deformation");
            }

            // The definition is created even when both lists are empty. This keeps
            // forceDeformationDefinition non-null, which the link-property component checks before
            // adding a DOF to its lists.
            SAPForceDeformationDefinition sAPForceDeformationDefinition = new SAPForceDeformationDefinition(force, deformation);
            SAPSectMultiLinearLink.MultiLinearDirParameters linkdirparam = new SAPSectMultiLinearLink.MultiLinearDirParameters(ke, ce, nonL, sAPForceDeformationDefinition, mytype, a1, a2, b1, b2, et);
            
            DA.SetData(0, new GH_LinkPropDirParamsMultiLinear(linkdirparam));
        }
    }
}
