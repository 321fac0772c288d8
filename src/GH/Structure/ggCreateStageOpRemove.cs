/*
 * Grasshopper component that makes one RemoveObjects staged-construction operation for the group
 * it receives. The group's name is the only data taken from the input. The operation is built with
 * a trailing 0 and output wrapped in GH_StructStageOperation.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using GH_IO.Serialization;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateStageOpRemove : ggGHCompStructureElement
    {
        public ggCreateStageOpRemove()
          : base(ggGH.mPref + "CreateStageOpRemove", "ggStOpRem", "Create a Stage Operation which removes objects from a Staged Construction Load Case Stage")
        { }
        /// <summary>
        /// Septenary places the component in the seventh section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "R", "Group of Objects to Remove at particalur stage. This is set to none by default", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Stays null when the group has no name, and the output wrapper is then built around
            // null.
            SAPStageOperation oper = null;
            GH_List gl = null;
            string name = "";
            // No group means no output at all.
            if (DA.GetData(0, ref gl))
            {
                name = "";
                name = gl.Value.Name;
                string group = "";
                group = gl.Value.Name;
                // Only a non-empty group name produces a RemoveObjects operation.
                if(!String.IsNullOrEmpty(group))
                    oper = new SAPStageOperation(SAPStageOperationType.RemoveObjects, SAPStageOperation.ObjectType.Group, group, 0);
          
                DA.SetData(0, new GH_StructStageOperation(oper));
            }
        }

        public override bool Write(GH_IWriter writer)
        {            
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5D394935-D5AF-402B-AC4D-4A9695CF863D}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddBeam; } }
    }
}
