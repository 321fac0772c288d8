/*
 * Grasshopper component that builds one staged-construction operation assigning a frame property
 * to a named group of objects. It reads the group's name and the section's name. It picks the
 * age-carrying operation type when an age is supplied and outputs the result wrapped in
 * GH_StructStageOperation.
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
    public class ggCreateStageOpChangeFrameProp : ggGHCompStructureElement
    {
        public ggCreateStageOpChangeFrameProp()
          : base(ggGH.mPref + "CreateStageOpChangeFrameProp", "ggStOpFP", "Create a Stage Operation which adds or removes objects from a for a Staged Construction Load Case Stage")
        { }
        /// <summary>
        /// Septenary places the component in the seventh section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "R", "Group of Objects to Assign Frame property at a particalur stage. This is set to none by default", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop", "P", "Frame property to assign at given structural stage", GH_ParamAccess.item);
            pManager.AddNumberParameter("Age", "A", "Optional update age of property at stage", GH_ParamAccess.item);
            // Only the age is optional; group and frame property must be supplied for the
            // component to run.
            pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.item);
        }
   
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starts as a default operation, which is output unchanged when the group has no name
            // or no frame property arrives.
            SAPStageOperation oper = new SAPStageOperation();

            GH_List gl = new GH_List();
            double age = 0;
            string name = "";
            // Without a group nothing is output at all.
            if (DA.GetData(0, ref gl))
            {
                name = "";
                name = gl.Value.Name;
                // An empty or null group name skips building the operation, so the default one is
                // output.
                if (!String.IsNullOrEmpty(name) )
                {
                    GH_StructPropSec gsp = new GH_StructPropSec();
                    if (DA.GetData(1, ref gsp))
                    {               
                        // With an age such as A = 28, ChangeFramePropertyWithAge carries 28;
                        // without one, ChangeFrameProperty is used and age stays 0.
                        if (DA.GetData(2, ref age))
                            oper = new SAPStageOperation(SAPStageOperationType.ChangeFramePropertyWithAge, SAPStageOperation.ObjectType.Group, name, SAPStageOperation.ObjectType.FrameProperty, gsp.Value.Name, age);
                        else
                            oper = new SAPStageOperation(SAPStageOperationType.ChangeFrameProperty, SAPStageOperation.ObjectType.Group, name, SAPStageOperation.ObjectType.FrameProperty, gsp.Value.Name, age);
                    }
                }
                // One operation wrapper is output per solution whenever a group was supplied.
                DA.SetData(0, new GH_StructStageOperation(oper));
            }
        }


        /// <summary>
        /// Overridden to clear data through the base ClearData.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer)
        {            
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{A3AB9218-F860-488E-83C6-29B5777663B7}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
