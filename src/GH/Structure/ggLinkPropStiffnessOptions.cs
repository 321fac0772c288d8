/*
 * Builds a SAPSectLink.StiffnessOptions and outputs it wrapped for the multi-linear link
 * component. It sets the stiffness used for linear and modal load cases, the stiffness used for
 * stiffness-proportional viscous damping, and a damping modification factor. Both choices are
 * integers cast to their enums. Each field changes only when its input yields a value, so unset
 * fields keep the constructor's values.
 */
using System;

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
    public class ggLinkPropStiffnessOptions : ggGHCompStructureAttributeCurveLink
    {
        public override Guid ComponentGuid => new Guid("12ed45ca-dbb8-41af-ac36-621c0390f840");
        protected override Bitmap Icon => ZenviNia.Properties.Resources.props;
        public ggLinkPropStiffnessOptions() : base(ggGH.mPref + "LinkPropStiffnessOptions", "ggLPSO", "Stiffness Options for creating a Multi Linear (Elastic/Plasctic) link in SAP2000") { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The same names variable is reused for the second enum, so each summarizeEnum and
            // setIntParameterWithEnum call must follow its own GetNames.
            string[] names = Enum.GetNames(typeof(SAPSectLink.StiffnessOptions.StiffnessLinearModalLoadCases));
            pManager.AddIntegerParameter("LinearModal", "L", "Stiffness used for Linear and Modal Load Cases " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);

            names = Enum.GetNames(typeof(SAPSectLink.StiffnessOptions.StiffnessViscousDamping));
            pManager.AddIntegerParameter("Viscous", "V", "Stiffness used for Stiffness-proportional Viscous Damping " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            // Factor has no default value. When it is empty, mDampingFactor keeps its constructor
            // value.
            pManager.AddNumberParameter("Factor", "F", "Stiffness-proportional Viscous Damping Coefficient Modification Factor", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("StiffnessOptions", "O", "Link Stiffness Options", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // A fresh object on every solve, so the output carries no state from an earlier run.
            SAPSectLink.StiffnessOptions stiffnessOptions = new SAPSectLink.StiffnessOptions();

            // myInput is shared by both enum inputs. Each cast runs only after its own successful
            // GetData has overwritten it.
            int myInput = 0; double fact = 1;
            if (DA.GetData(0, ref myInput))
            {
                try { stiffnessOptions.mStiffnessLinearModalLoadCases = (SAPSectLink.StiffnessOptions.StiffnessLinearModalLoadCases)myInput; }
                catch { }
            }

            if (DA.GetData(1, ref myInput))
            {
                try { stiffnessOptions.mStiffnessViscousDamping = (SAPSectLink.StiffnessOptions.StiffnessViscousDamping)myInput; }
                catch { }
            }

            // Only a supplied factor overwrites the constructor's damping factor. The initial 1 in
            // fact is never assigned by itself.
            if(DA.GetData(2, ref fact)) { stiffnessOptions.mDampingFactor = fact; }

            DA.SetData(0, new GH_LinkPropStiffnessOptions(stiffnessOptions)); 
        }

    }
}
