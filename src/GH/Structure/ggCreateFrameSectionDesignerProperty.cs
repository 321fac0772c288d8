/*
 * Builds a section designer frame property from a list of shape values wrapped as
 * GH_StructPropShape, together with a name, a base material, a design type index and optional
 * section parameters. SolveInstance reads the inputs in registration order and passes the
 * unwrapped shapes to pelnoVan.allocateSDSection. A non-null result is wrapped as GH_StructPropSec
 * on the single output, and its ID is recorded in the inherited mExistData list. ClearData later
 * hands each recorded ID to pelnoVan.releaseSectionProperty, so the properties allocated in
 * earlier solutions are released before the list is emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using Rhino.DocObjects;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateFrameSectionDesignerProperty : ggGHCompStructureAttributeFrame
    {
        public ggCreateFrameSectionDesignerProperty() : base(ggGH.mPref + "CreateFramePropSectionDesigner", "ggSDFP", "Creates Section Designer Frame Property from a list of Profile Shapes")
        {
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Prop", "P", "Frame Element Property", GH_ParamAccess.item);
        }
        public ggCreateFrameSectionDesignerProperty(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription)
        {
        }
        /// <summary>
        /// Places the component in the fourth toolbar section, with the other section designer
        /// components in this document.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// Releases each ID recorded by SolveInstance and then empties the list, so no ID is
        /// released twice. After that the base class clears its own data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();    
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Shapes", "P", "List of shapes for property", GH_ParamAccess.list);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Base Material Property for the Section", GH_ParamAccess.item);
            // The same enum name array feeds both the description summary and the setup of the
            // integer parameter at index 3. If the inputs are reordered, index 3 must remain the
            // Design Type input.
            string[] sDesign = Enum.GetNames(typeof(SAPSectDesignerProp.DesignType));
            pManager.AddIntegerParameter("Design Type", "D", "Section Design Type: " + ggGHBasic.summarizeEnum(sDesign), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sDesign);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            // When these inputs are not connected, Design Type falls back to its registered
            // default of 0, and Frame Prop Params falls back to the default built in
            // SolveInstance.
            pManager[3].Optional = pManager[4].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                List<GH_StructPropShape> yGHShapes = new List<GH_StructPropShape>(); 
                // Nothing is produced unless the shapes list yields data.
                if (DA.GetDataList(0, yGHShapes))
                {
                    int iDesign = 0;
                    string sName = "";
                    DA.GetData(1, ref sName);

                    IGH_Goo yGHMaterial = null;

                    string sMaterial = "";
                    GH_StructMaterial yGH_StructMaterial = null;
                    StructMaterial yMaterial = null;
                    // A connected material that is not a GH_StructMaterial stops the solution with
                    // an error. With no material connected, yMaterial stays null and is passed on
                    // as it is.
                    if (DA.GetData(2, ref yGHMaterial))
                    {
                        yGH_StructMaterial = yGHMaterial as GH_StructMaterial;
                        if (yGH_StructMaterial != null)
                        {
                            yMaterial = yGH_StructMaterial.Value;
                            if (yMaterial != null)
                                sMaterial = yMaterial.Name;
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                            return;
                        }
                    }

                    // Default parameters are created first, so an unconnected input 4 still gives
                    // allocateSDSection a Parameters value.
                    GH_StructPropSecParams yGHPropParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                    DA.GetData(3, ref iDesign);
                    DA.GetData(4, ref yGHPropParams);

                    StructPropSec yProp = null;
                    // Each wrapper's Value is cast with as, so an item that is not a
                    // SAPSectDesignerShape becomes a null entry rather than throwing.
                    List<SAPSectDesignerShape> yShapes = yGHShapes.ConvertAll(x=>x.Value as SAPSectDesignerShape);
                    if (yShapes.Count > 0)
                    {
                        yProp = pelnoVan.allocateSDSection(yShapes, sName, yMaterial, iDesign, yGHPropParams.Value);
                        if (yProp != null)
                        {
                            GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                            // The ID is recorded only after a non-null allocation, so ClearData
                            // releases exactly what this component created.
                            mExistData.Add(yProp.ID);
                            DA.SetData(0, yGHProp);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes an error message with its text and stack trace instead of
                // escaping to Grasshopper.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Identifies this component in saved definitions; changing it stops existing files from
        /// finding the component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{84F02144-04FF-44E8-89AA-EF221446816E}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.props;
            }
        }
    }
}
