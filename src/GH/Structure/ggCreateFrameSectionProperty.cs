/*
 * Holds two frame section property components, both hidden from the toolbar, that build a
 * StructPropSec from a profile, a name, a material and optional section parameters. Each
 * SolveInstance calls pelnoVan.allocateSection up to three times. It first tries the profile as
 * converted StructBaseProperties, then as its text, then as a GH_String with a SapMaterial built
 * from the material name. A non-null property is wrapped as GH_StructPropSec, recorded by ID in
 * mExistData and sent to the output, and ClearData releases the recorded IDs. The first class also
 * takes a catalogue file name and catches exceptions; the second passes an empty file name and has
 * no exception handler.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using Rhino.DocObjects;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Variant with an optional catalogue FileName input and a try/catch that turns exceptions into
    /// error messages.
    /// </summary>
    public class ggCreateSectionProperty4SS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggCreateSectionProperty4SS_OBSOLETE() : base(ggGH.mPref + "CreateFrameProp", "ggFP", "Create Frame Property")
        {
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FrameProperty", "P", "Frame Property", GH_ParamAccess.item);
        }
        public ggCreateSectionProperty4SS_OBSOLETE(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription)
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that reference
        /// its GUID still load it.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// Releases each property allocated by earlier solutions, then empties the list so no ID is
        /// released twice.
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
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            pManager.AddTextParameter("FileName", "F", "Optional FileName to search for catalogue profile ie Sections8.pro", GH_ParamAccess.item, "");
            // The section parameters and file name are optional; the profile, name and material
            // inputs are required.
            pManager[3].Optional = pManager[4].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                IGH_Goo yGHProfile = null;
                if (DA.GetData(0, ref yGHProfile))
                {
                    // The profile's text is the default name, and it is kept when the name input
                    // yields nothing.
                    string sName = yGHProfile.ToString();
                    string sFileName = "";
                    DA.GetData(1, ref sName);

                    IGH_Goo yGHMaterial = null;
                    
                    string sMaterial = "";
                    GH_StructMaterial yGH_StructMaterial = null;
                    StructMaterial yMaterial = null;
                    // A connected value that is not a GH_StructMaterial aborts with an error. With
                    // no material connected, yMaterial stays null.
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

                    // Default parameters ensure allocateSection still receives a Parameters value
                    // when input 3 is unconnected.
                    GH_StructPropSecParams yGHPropParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                    DA.GetData(3, ref yGHPropParams);
                    DA.GetData(4, ref sFileName);

                    StructPropSec yProp = null;
                    // A profile that converts is allocated directly. The method returns after this
                    // attempt even if allocation returned null.
                    StructBaseProperties yBase = GH_StructProfileShape.convert(yGHProfile);
                    if(yBase != null)
                    {
                        yProp = pelnoVan.allocateSection(yBase, sName, yMaterial, sFileName, yGHPropParams.Value);
                        if (yProp != null)
                        {
                            GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                            this.mExistData.Add(yProp.ID);
                            DA.SetData(0, yGHProp);
                        }
                        return;
                    }
                    // Otherwise the profile's text is passed as the section to allocate, together
                    // with the optional file name.
                    yProp = pelnoVan.allocateSection(yGHProfile.ToString(), sName, yMaterial, sFileName, yGHPropParams.Value);
                    if (yProp != null)
                    {
                        GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                        this.mExistData.Add(yProp.ID);
                        DA.SetData(0, yGHProp);
                        return;
                    }
                    // Only when the text attempt returned null is a GH_String retried, this time
                    // with a SapMaterial that carries just the material name.
                    GH_String yGHProf = yGHProfile as GH_String;
                    if (yGHProf != null)
                    {
                        yProp = pelnoVan.allocateSection(yGHProf.Value, sName, 
                            new SapMaterial(0, sMaterial, 0, 0,0,0,0,0), sFileName, yGHPropParams.Value);
                        if (yProp != null)
                        {
                            GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                            this.mExistData.Add(yProp.ID);
                            DA.SetData(0, yGHProp);
                        }
                        return;
                    }
                    // Reached only for profiles that neither convert nor succeed through either
                    // text attempt.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
                }
            }
            catch (Exception ex)
            {
                // The message text and stack trace go to the component's error message instead of
                // propagating.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Identifies this component in saved definitions, so it must not change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{c0912572-ef65-49c3-9ec7-d78bf0fd809f}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.props;
            }
        }
    }

    /// <summary>
    /// Takes the same inputs without FileName: every allocation call receives an empty file name,
    /// and exceptions are not caught here, so they reach Grasshopper.
    /// </summary>
    public class ggCreateSectionPropertySS3_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// Registers the same name and nickname as the class above; the two are told apart only by
        /// ComponentGuid.
        /// </summary>
        public ggCreateSectionPropertySS3_OBSOLETE() : base(ggGH.mPref + "CreateFrameProp", "ggFP", "Create Frame Property")
        {
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FrameProperty ", "P", "Frame Property", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
       
        public override void ClearData()
        {
            for(int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();    
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Section Property Parameters", "P", "Section Property Parameters", GH_ParamAccess.item);
            // Only the section parameters input is optional.
            pManager[3].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo yGHProfile = null;
            if (DA.GetData(0, ref yGHProfile))
            {
                string sName = yGHProfile.ToString();
                DA.GetData(1, ref sName);

                IGH_Goo yGHMaterial = null;
                
                string sMaterial = "";
                GH_StructMaterial yGH_StructMaterial = null;
                StructMaterial yMaterial = null;
                if (DA.GetData(2, ref yGHMaterial))
                {
                    yGH_StructMaterial = yGHMaterial as GH_StructMaterial;
                    if (yGH_StructMaterial != null)
                    {
                        yMaterial = yGH_StructMaterial.Value;
                        // A GH_StructMaterial holding no value gives an empty material name rather
                        // than a null dereference.
                        sMaterial = (yMaterial == null ? "" : yMaterial.Name);
                    }
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                        return;
                    }
                }
	
                // Default parameters stand in when input 3 is unconnected.
                GH_StructPropSecParams yGHPropParams = new GH_StructPropSecParams(new StructPropSec.Parameters());
                DA.GetData(3, ref yGHPropParams);

                StructPropSec yProp = null;
                // First path: converted base properties are allocated, and the method returns
                // whatever the result.
                StructBaseProperties yBase = GH_StructProfileShape.convert(yGHProfile);
                if(yBase != null)
                {
                    yProp = pelnoVan.allocateSection(yBase, sName, yMaterial, "", yGHPropParams.Value);
                    if (yProp != null)
                    {
                        GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                        this.mExistData.Add(yProp.ID);
                        DA.SetData(0, yGHProp);
                    }
                    return;
                }
                // Second path: the profile's text is tried with an empty file name.
                yProp = pelnoVan.allocateSection(yGHProfile.ToString(), sName, yMaterial, "", yGHPropParams.Value);
                if (yProp != null)
                {
                    GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                    this.mExistData.Add(yProp.ID);
                    DA.SetData(0, yGHProp);
                    return;
                }
                // Third path, reached only when the text attempt returned null: a GH_String is
                // retried with a SapMaterial carrying the material name.
                GH_String yGHProf = yGHProfile as GH_String;
                if (yGHProf != null)
                {
                    yProp = pelnoVan.allocateSection(yGHProf.Value, sName, 
                        new SapMaterial(0, sMaterial, 0,0,0,0,0,0), "", yGHPropParams.Value);
                    if (yProp != null)
                    {
                        GH_StructPropSec yGHProp = new GH_StructPropSec(yProp);
                        this.mExistData.Add(yProp.ID);
                        DA.SetData(0, yGHProp);
                    }
                    return;
                }
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");

            }
        }

        /// <summary>
        /// This GUID differs from the first class's GUID, which is how saved definitions pick
        /// between the two components.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{0EB1D739-5A5D-48a2-BD6D-A81385DEE006}"); }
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
