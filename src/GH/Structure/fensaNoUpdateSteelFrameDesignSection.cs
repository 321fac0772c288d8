/*
 * Pairs a frame name with a design section name and emits them as one DesignSectionAssignment
 * tagged with the steel material, wrapped in a GH_ModifyDesignSection. Each solve builds a new
 * assignment from the two text inputs and keeps nothing between solves. Apart from its names and
 * GUID, the component matches the concrete version in this document except for the material value.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Collections;
using Rhino.UI;
using Grasshopper.Kernel;
using Grasshopper;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using Grasshopper.Kernel.Data;
using static ZenviNia.Structure.Design.SAPDesignCode;

namespace ZenviNia.GH.Structure
{
    public class fensaNoUpdateSteelFrameDesignSection : ggGHCompStructureModify
    {
        public fensaNoUpdateSteelFrameDesignSection() : base(ggGH.mPref + "ModifySteelFrameDesignSection", "ggNFS", "Modify the Steel Frame Design Section after the Design Process. Use this component with the Inline Modify component to test different sections after performing analysis and design") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Frame Name", "F", "Name of frame for assignment", GH_ParamAccess.item);
            pManager.AddTextParameter("Design Section Name", "S", "Name of Design Section for assignment", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Modification", "M", "Design Section Frame Section Modification", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string frameName = "";
            string sectionName = "";
            // Nothing is output unless both names are present and non-empty. The frame name at
            // index 0 is read first, and an empty text fails the IsNullOrEmpty checks.
            if (DA.GetData(0, ref frameName) && DA.GetData(1, ref sectionName) && !string.IsNullOrEmpty(frameName) && !string.IsNullOrEmpty(sectionName))
            {
               // Passing Steel rather than Concrete is what routes this assignment to steel
               // frames. One wrapped assignment goes to an output registered with list access.
               DA.SetData(0, new GH_ModifyDesignSection(new DesignSectionAssignment(frameName,sectionName,ZenviNia.Structure.Design.SAPDesignCode.Material.Steel)));
            } 
        }  
        /// <summary>
        /// Adds nothing to the base serialization, as the component has no fields of its own.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// The GUID is how saved definitions match this component, so it has to stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D6B6FC3D-A940-4719-839A-BACB857CC8EE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
