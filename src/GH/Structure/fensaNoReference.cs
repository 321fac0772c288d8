/*
 * Grasshopper components that turn a name into a reference to an item already defined in an
 * existing structural model: a material, a frame, link, hinge or shell property, or a design code.
 * Each SolveInstance reads the name from input 0, asks pelnoVan to allocate a matching object, and
 * wraps the result in a Grasshopper goo type on output 0. Every component except the design-code
 * one records the allocation's ID or handle in the inherited mExistData list. Its ClearData
 * override passes each recorded entry to the matching pelnoVan release call before emptying the
 * list, so allocations made during one solution are released the next time the component's data is
 * cleared.
 */
using System;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;
using ZenviNia.Structure;
using SAP = ZenviNia.Structure.SAP;
using Props = ZenviNia.Structure.Props;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Material reference component: builds a SapMaterial that carries only the name, registers it
    /// through pelnoVan.allocateMaterial with true as the second argument, and outputs the same
    /// material object wrapped in GH_StructMaterial.
    /// </summary>
    public class fensaNoMaterialByRef : ggGHCompReference
    {
        public fensaNoMaterialByRef() : base(ggGH.mPref + "MaterialByRef", "ggMR", "Reference a Material in an Existing Model by name") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Name Ref", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }
        /// <summary>
        /// Releases must run before mExistData.Clear(), because clearing first would drop the
        /// handles and leave the allocations unreleased; base.ClearData() runs last.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseMaterial(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Created only so its Value can fill the material-parameter argument of the
            // SapMaterial constructor.
            GH_MaterialParams matParams = new GH_MaterialParams();
            string strName = null, description = null;
            // Every numeric property is passed as 0 and the description as null, so the name is
            // the only value taken from the input.
            double eThermal = 0, minStress = 0, compressiveStrength = 0, flexuralStrength = 0, unitWeight = 0, prestress = 0;
            // With no name on input 0, nothing is allocated or recorded and output 0 stays empty.
            if (DA.GetData(0, ref strName))
            {
                SAP.SapMaterial mat = new SAP.SapMaterial(0, strName, eThermal, minStress, compressiveStrength, flexuralStrength, unitWeight, prestress, matParams.Value)
                {
                    Description = description
                };
                // The value returned by allocateMaterial, not the SapMaterial itself, is what
                // ClearData later hands to releaseMaterial.
                mExistData.Add(pelnoVan.allocateMaterial(mat, true));
                // Wraps the same mat instance that was passed to allocateMaterial.
                GH_StructMaterial strct_mat = new GH_StructMaterial(mat);
                DA.SetData(0, strct_mat);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{B7E30DBA-6812-4D23-B0A4-FAAD2D9A5E16}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.rhMaterial;
    }
    /// <summary>
    /// Frame property reference component: resolves the name with allocateReferenceSection and
    /// releases recorded IDs with releaseSectionProperty.
    /// </summary>
    public class fensaNoPropFrameByRef : ggGHCompReference
    {
        public fensaNoPropFrameByRef() : base(ggGH.mPref + "FramePropByRef", "ggFPR", "Reference a Frame Property in an Existing Model by name") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Name Ref", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Frame Prop By Ref", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            if (DA.GetData(0, ref strName))
            {
                // A null result records nothing and leaves output 0 empty.
                Props.StructPropSec prop = pelnoVan.allocateReferenceSection(strName);
                if (prop != null)
                {
                    // Material is set to an empty string before the property is recorded and
                    // output, so downstream consumers see no material name on it.
                    prop.Material = "";
                    // The section ID is the key that ClearData passes back to
                    // releaseSectionProperty.
                    mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructPropSec(prop));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{F2307B86-A7B1-42B9-B887-AF9685584127}"); 
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
    /// <summary>
    /// Link property reference component: the same flow as the frame version, but it resolves the
    /// name through allocateReferenceLink. Its IDs are still released with releaseSectionProperty.
    /// </summary>
    public class fensaNoPropLinkByRef : ggGHCompReference
    {
        public fensaNoPropLinkByRef() : base(ggGH.mPref + "LinkPropByRef", "ggLPR", "Reference a Link Property in an Existing Model by name") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Name Ref", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Link Prop By Ref", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            if (DA.GetData(0, ref strName))
            {
                // Null means nothing is recorded and no output is set; otherwise the material is
                // blanked and the ID recorded, as for frames.
                Props.StructPropSec prop = pelnoVan.allocateReferenceLink(strName);
                if (prop != null)
                {
                    prop.Material = "";
                    mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructPropSec(prop));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("ee713ee0-ab1c-4374-8c87-ce72ed761561");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.BeamAttribute;
    }
    /// <summary>
    /// Hinge property reference component: resolves the name through allocationPropertyHingeByRef
    /// and releases with releaseSectionProperty. Unlike the frame and link versions, it leaves
    /// prop.Material unchanged and does not override Icon.
    /// </summary>
    public class fensaNoPropHingeByRef : ggGHCompReference
    {
        public fensaNoPropHingeByRef() : base(ggGH.mPref + "PropHingeByRef", "ggHPR", "Reference a Hinge Property in an Existing Model by name") { }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Name Ref", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Prop By Ref", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            if (DA.GetData(0, ref strName))
            {
                // The null check below keeps a missing hinge from being recorded or output.
                Props.StructPropSec prop = pelnoVan.allocationPropertyHingeByRef(strName);
                if (prop != null)
                {
                    mExistData.Add(prop.ID);
                    DA.SetData(0, new GH_StructPropSec(prop));
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{D19D33EF-89AC-4454-8340-127153C2366F}"); 
        public override GH_Exposure Exposure => GH_Exposure.secondary;
    }
    /// <summary>
    /// Shell property reference component: resolves the name with allocate2dPropByRef, outputs a
    /// GH_Struct2dProp, and releases recorded IDs through release2dProp rather than
    /// releaseSectionProperty.
    /// </summary>
    public class fensaNoPropShellByRef : ggGHCompReference
    {
        public fensaNoPropShellByRef() : base(ggGH.mPref + "PropShellByRef", "ggSPR", "Reference a Shell Property in an Existing Model by a String") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Name Ref", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Shell Prop By Reference", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            if(DA.GetData(0, ref strName))
            {
                Props.Struct2DProp prop = pelnoVan.allocate2dPropByRef(strName);
                // The 2D property's ID is recorded so ClearData can pass it to release2dProp.
                mExistData.Add(prop.ID);
                GH_Struct2dProp ghprop = new GH_Struct2dProp(prop);
                DA.SetData(0, ghprop);
            }
        }
        public override void ClearData()
        {
            // Same release-then-clear order as the other reference components, but using the
            // 2D-property release call.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.release2dProp(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("{84CCBD46-5AB5-4ED2-960C-C7A0079F356B}");
        protected override System.Drawing.Bitmap Icon => ggGH.mAddFE;
    }
    /// <summary>
    /// Design code reference component: builds a SAPDesignCodeByReference straight from the name
    /// and a material type. It allocates nothing through pelnoVan, so it keeps no mExistData
    /// entries and has no ClearData override.
    /// </summary>
    public class fensaNoDesignCodeByRef : ggGHCompReference
    {
        public fensaNoDesignCodeByRef() : base(ggGH.mPref + "DesignCodeByRef", "ggDCR", "Reference a Design Code in an Existing Model by name. Use already preset default values as per the file") { }
        public override GH_Exposure Exposure => GH_Exposure.septenary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name Ref", "N", "Reference Name", GH_ParamAccess.item);
            // The material enum's names drive both the summary in input 1's description and the
            // named values set on that integer input, which defaults to 0.
            string[] vals = Enum.GetNames(typeof(ZenviNia.Structure.Design.SAPDesignCode.Material));
            pManager.AddIntegerParameter("Code Design Type", "T", "Design Code Search Type: " + ggGHBasic.summarizeEnum(vals), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, vals);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Ref Design Code", "C", "Reference Design Code", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string strName = "";
            if (DA.GetData(0, ref strName))
            {
                // If input 1 yields no data, material keeps the enum value 0.
                int mat = 0;
                ZenviNia.Structure.Design.SAPDesignCode.Material material = 0;
                if (DA.GetData(1, ref mat))
                {
                    try
                    {
                        // The integer is cast directly, so its value reaches
                        // SAPDesignCodeByReference unchanged; for example, 2 becomes the member
                        // whose value is 2.
                        material = (ZenviNia.Structure.Design.SAPDesignCode.Material)mat;
                    }
                    catch (Exception) { }
                }
                // The design code object is created on each solution and only wrapped for output.
                GH_DesignCode ghdes = new GH_DesignCode(new ZenviNia.Structure.Design.SAPDesignCodeByReference(strName, material));
                DA.SetData(0, ghdes);
            }
        }
        public override Guid ComponentGuid => new Guid("{BFBE56D6-7F81-4E0D-864F-13FFB45E07B2}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
