/*
 * Pairs a frame name with a design section name and emits them as one DesignSectionAssignment
 * tagged with the concrete material, wrapped in a GH_ModifyDesignSection. The component holds no
 * state, and each solve builds a new assignment from the two text inputs. Apart from its names and
 * GUID, it differs from the steel version in this document only in the material value it passes.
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
    public class fensaNoUpdateConcFrameDesignSection : ggGHCompStructureModify
    {
        public fensaNoUpdateConcFrameDesignSection() : base(ggGH.mPref + "ModifyConcFrameDesignSection", "ggMFS", "Modify the Concrete Frame Design Section after the Design Process. Use this component with the Inline Modify component to test different sections after performing analysis and design") { }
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
            // Both names must arrive and be non-empty, or the output is left unset. The frame name
            // at index 0 is read before the section name.
            if (DA.GetData(0, ref frameName) && DA.GetData(1, ref sectionName) && !string.IsNullOrEmpty(frameName) && !string.IsNullOrEmpty(sectionName))
            {
                // The Concrete material value is the only thing that separates this assignment
                // from the steel one. A single wrapped assignment is set on an output registered
                // with list access.
                DA.SetData(0, new GH_ModifyDesignSection(new DesignSectionAssignment(frameName, sectionName, ZenviNia.Structure.Design.SAPDesignCode.Material.Concrete)));
               
            }          
        }
        /// <summary>
        /// Only calls the base writer, so no extra data is stored for this component.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find the component by this GUID, so changing it would detach existing
        /// instances.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{62AE8A45-2875-4AD4-8CCA-4F94F515CDE9}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
