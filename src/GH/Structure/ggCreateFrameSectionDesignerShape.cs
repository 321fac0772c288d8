/*
 * Creates one section designer shape from a profile value and places it at a centre point and
 * rotation in section designer coordinates. SolveInstance tries three ways to turn the profile
 * into a SAPSect through pelnoVan.allocateSDShape. It first tries the profile as converted
 * StructBaseProperties, then as the profile's text, then, for a GH_String only, with a SapMaterial
 * built from the material name. The first non-null SAPSect is wrapped in SAPSectDesignerShape and
 * GH_StructPropShape and sent to the output. Its ID is added to mExistData, which ClearData hands
 * to pelnoVan.releaseSectionProperty.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using Rhino.DocObjects;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateFrameSectionDesignerShape : ggGHCompStructureAttributeFrame
    {
        public ggCreateFrameSectionDesignerShape() : base(ggGH.mPref + "FrameSectionDesignerShape", "ggSDS", "Create a Section Designer Shape Profile")
        {
        }

        public ggCreateFrameSectionDesignerShape(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription)
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Shape Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "The name of the material property for the shape. This is optional. The base material property of the Frame section property will be used if not assigned.", GH_ParamAccess.item);
            pManager.AddNumberParameter("X Centre", "X", "The X-coordinate of the center of the shape in the section designer coordinate system.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Y Centre", "Y", "The Y-coordinate of the center of the shape in the section designer coordinate system.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Rotation", "Rot", "The counter clockwise rotation of the shape from its default orientation. [deg]", GH_ParamAccess.item);
            // The file name defaults to an empty string, which is passed to allocateSDShape
            // unchanged.
            pManager.AddTextParameter("FileName", "F", "Optional FileName to search for catalogue profile ie Sections8.pro", GH_ParamAccess.item, "");
            // Only the profile is required. When the other inputs are left unconnected, the
            // defaults set at the top of SolveInstance apply.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional =
                    pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SD Shape", "P", "Frame Section Designer Shape Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {            
            try
            {
                // The centre and rotation stay 0 when their optional inputs are unconnected.
                double dX = 0;
                double dY = 0;
                double dRotation = 0;
                IGH_Goo yGHProfile = null;
                if (DA.GetData(0, ref yGHProfile))
                {
                    string sName = "";
                    string sFileName = "";
                    DA.GetData(1, ref sName);

                    IGH_Goo yGHMaterial = null;
                    
                    string sMaterial = "";
                    GH_StructMaterial yGH_StructMaterial = null;
                    StructMaterial yMaterial = null;
                    // With no material connected, yMaterial stays null and sMaterial stays empty.
                    // A connected value of any other type aborts the solution with an error.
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
                    
                    DA.GetData(3, ref dX);
                    DA.GetData(4, ref dY);
                    DA.GetData(5, ref dRotation);
                    DA.GetData(6, ref sFileName);
                    // The centre coordinates are multiplied by this factor but the rotation is
                    // not. For example, with a factor of 0.5, X = 200 gives a centre X of 100,
                    // while a 30 degree rotation stays 30.
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    SAPSect ySect = null;
                    // First path: a profile that converts to base properties is used directly. The
                    // method returns after this attempt whether or not allocation succeeded, so
                    // the text paths below are never tried for such a profile.
                    StructBaseProperties yBase = GH_StructProfileShape.convert(yGHProfile);
                    if(yBase != null)
                    {
                        ySect = pelnoVan.allocateSDShape(yBase, sName, yMaterial, sFileName);
                        if(ySect != null)
                        {
                            SAPSectDesignerShape yShape = new SAPSectDesignerShape(ySect, dX * scale, dY * scale, dRotation);
                            GH_StructPropShape yGHSect = new GH_StructPropShape(yShape);
                            DA.SetData(0, yGHSect);
                            this.mExistData.Add(yShape.ID);
                        }
                        return;
                    }
                    // Second path: the profile's ToString text is passed to allocateSDShape along
                    // with the optional catalogue file name.
                    ySect = pelnoVan.allocateSDShape(yGHProfile.ToString(), sName, yMaterial, sFileName);
                    if (ySect != null)
                    {
                        SAPSectDesignerShape yShape = new SAPSectDesignerShape(ySect, dX * scale, dY * scale, dRotation);
                        GH_StructPropShape yGHSect = new GH_StructPropShape(yShape);    
                        DA.SetData(0, yGHSect);
                        this.mExistData.Add(yShape.ID);
                        return;
                    }
                    // Third path, reached only when the text attempt returned null: a GH_String is
                    // retried with a SapMaterial built from the material name.
                    GH_String yGHProf = yGHProfile as GH_String;
                    if (yGHProf != null)
                    {
                        ySect = pelnoVan.allocateSDShape(yGHProf.Value, sName, new SapMaterial(0, sMaterial, 0, 0,0,0,0,0), sFileName);
                        if (ySect != null)
                        {
                            SAPSectDesignerShape yShape = new SAPSectDesignerShape(ySect, dX * scale, dY * scale, dRotation);
                            GH_StructPropShape yGHSect = new GH_StructPropShape(yShape);
                            DA.SetData(0, yGHSect);
                            this.mExistData.Add(yShape.ID);
                            return;
                        }
                    }
                    // Reached when the profile does not convert and no text attempt succeeds; the
                    // output stays empty.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
                }
            }
            catch (Exception ex)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Releases every shape ID gathered by SolveInstance and empties the list before the base
        /// class clears its data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++ )
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{B276568F-DFC1-409B-839D-9AF752EE13F8}"); }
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
