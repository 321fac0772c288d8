/*
 * Provides four goo wrappers so that structural area attributes, diaphragm constraints, user wind
 * loads and model options can be passed through Grasshopper, plus two components. One component
 * builds an orthotropic elastic material from per-axis vectors and fills in any zero shear modulus
 * from E and ν. It then registers the material through pelnoVan and keeps the returned handle in
 * mExistData so that ClearData can release it. The other component, hidden by its Exposure,
 * assembles beam attributes from end releases, offsets, starting ids and a coincidence tolerance,
 * falling back to preset values for any input that yields nothing.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Windows.Forms;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps a StructFiniteElemAtts. Both the copy and the value constructor pass the object
    /// through to the base, and ToString prints a fixed label rather than anything from the
    /// attributes.
    /// </summary>
    public class GH_SAPAreaAtts : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts>
    {
        public GH_SAPAreaAtts() : base(new ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts()) { }
        public GH_SAPAreaAtts(GH_SAPAreaAtts ba) : base(ba.Value) { }
        public GH_SAPAreaAtts(ZenviNia.Structure.Elements.StructElem.StructFiniteElemAtts ba) : base(ba) { }
        public override string ToString() { return "Area Atts"; }
        public override IGH_Goo Duplicate() { return new GH_SAPAreaAtts(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Area Attributes"; } }
        public override string TypeName { get { return "StrAreaAtts"; } }
    }
    public class GH_Diaphragm : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPConstraintDiaphragm>
    {
        /// <summary>
        /// Unlike the other wrappers here, these constructors assign Value after the base
        /// constructor runs rather than passing it in; the parameterless one starts from a new
        /// diaphragm constraint.
        /// </summary>
        public GH_Diaphragm() : base() { Value = new ZenviNia.Structure.SAP.SAPConstraintDiaphragm(); }
        public GH_Diaphragm(GH_Diaphragm ba) { Value = ba.Value; }
        public GH_Diaphragm(ZenviNia.Structure.SAP.SAPConstraintDiaphragm ba) { Value = ba; }
        /// <summary>
        /// The label is the constraint name with a fixed prefix, so a diaphragm named D1 shows as
        /// SAP Diaphragm:D1.
        /// </summary>
        public override string ToString() { return ("SAP Diaphragm:" + Value.Name); }
        public override IGH_Goo Duplicate() { return new GH_Diaphragm(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Diaphragm Constraint"; } }
        public override string TypeName { get { return "SAP Diaphragm Constraint"; } }
    }
    /// <summary>
    /// Same assign-after-base pattern as the diaphragm wrapper, here for an auto-wind user load,
    /// with display text taken from the load's own ToString.
    /// </summary>
    public class GH_UserWindLoad : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPAutoWindUserLoad>
    {
        public GH_UserWindLoad() : base() { Value = new ZenviNia.Structure.SAP.SAPAutoWindUserLoad(); }
        public GH_UserWindLoad(GH_UserWindLoad ba) { Value = ba.Value; }
        public GH_UserWindLoad(ZenviNia.Structure.SAP.SAPAutoWindUserLoad ba) { Value = ba; }
        public override IGH_Goo Duplicate() { return new GH_UserWindLoad(this); }
        public override string ToString() { return Value.ToString(); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP AutoWind User Load"; } }
        public override string TypeName { get { return "SAPAutoWindUserLoad"; } }
    }
    /// <summary>
    /// Wraps SAPModelOptions using the same constructor trio as the area attributes wrapper.
    /// </summary>
    public class GH_ModelOptions : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPModelOptions>
    {
        public GH_ModelOptions() : base(new ZenviNia.Structure.SAP.SAPModelOptions()) { }
        public GH_ModelOptions(ZenviNia.Structure.SAP.SAPModelOptions a) : base(a) { }
        public GH_ModelOptions(GH_ModelOptions a) : base(a.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ModelOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "File Options"; } }
        public override string TypeName { get { return "FileOpt"; } }
    }
    public class ggCreateOrthotropicMaterial : ggGHCompStructureAttributeMaterial
    {
        public ggCreateOrthotropicMaterial() : base(ggGH.mPref + "Create Elastic Orthotropic Material", "ggEOM", "Create Elastic Orthotropic Material") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // The defaults describe the same isotropic material on every axis: E of 2.05E11 Pa, ν
            // of 0.3, 7850 kg/m3 and 1.2E-5 per degree. Once a name is given, an otherwise
            // untouched component still yields a complete material.
            pManager.AddVectorParameter("Elastic Modulus Pa", "E", "Elastic Modulus Pascal", GH_ParamAccess.item,new Vector3d(2.05E11,2.05E11,2.05E11));
            pManager.AddVectorParameter("Poisson's Ratio", "ν", "Poisson's Ratio x", GH_ParamAccess.item, new Vector3d(0.3,0.3,0.3));
            pManager.AddNumberParameter("Density", "ρ", "Density kg/m3", GH_ParamAccess.item, 7850);
            pManager.AddVectorParameter("Coefficient of Thermal expansion", "α", "Coefficient of Thermal expansion / degree celsius", GH_ParamAccess.item,new Vector3d(0.000012, 0.000012, 0.000012));
            // The zero-vector default is what triggers the per-axis calculation of G in
            // SolveInstance.
            pManager.AddVectorParameter("Shear Modulus Pa", "G", "Shear Modulus Pascal , 0 autocalc G = E /(2*1+ν)", GH_ParamAccess.item, new Vector3d(0,0,0));
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
            // Only G and Color are marked optional; the other inputs carry defaults, except Name,
            // which has none and so gates the whole solve.
            pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Othotropic Material", "M", "Structural Orthotropic Material", GH_ParamAccess.item); }
        /// <summary>
        /// Releases each material handle allocated by earlier solves, then empties the list, so a
        /// handle is released only once before the base clears the outputs.
        /// </summary>
        public override void ClearData() { for (int i = 0; i < mExistData.Count; i++)pelnoVan.releaseMaterial(mExistData[i]); mExistData.Clear(); base.ClearData(); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String name = null;
            GH_Number density = null;
            GH_Vector E=null, ν=null, A = null, G=null;
            GH_Colour c = new GH_Colour(Color.Empty);
            // When Name yields no data, none of the other inputs are read and no output is set.
            if (DA.GetData(0, ref name))
            {
                int index = 1;
                DA.GetData(index++, ref E);
                DA.GetData(index++, ref ν);
                DA.GetData(index++, ref density);
                DA.GetData(index++, ref A);
                // G is first filled per axis with G = E / (2(1 + ν)); with the defaults that is
                // 2.05E11 / 2.6 ≈ 7.88E10 Pa on each axis.
                G = new GH_Vector(new Vector3d(E.Value.X/(2* (1 +ν.Value.X)), E.Value.Y/(2* (1 + ν.Value.Y)), E.Value.Z/(2* (1 + ν.Value.Z))));
                // Reading the input then replaces that precomputed vector, and the default zero
                // vector brings all three components back to zero.
                DA.GetData(index++, ref G);
                Vector3d vg = G.Value;
                // Each axis is patched on its own, so a G input of (8E10, 0, 0) keeps 8E10 on X
                // and computes Y and Z from their own E and ν.
                if (vg.X == 0) vg.X = E.Value.X / (2 * (1 + ν.Value.X));
                if (vg.Y == 0) vg.Y = E.Value.Y / (2 * (1 + ν.Value.Y));
                if (vg.Z == 0) vg.Z = E.Value.Z / (2 * (1 + ν.Value.Z));
                DA.GetData(index++, ref c);
                // After the name, the arguments follow the order E, ν, density, α, G, with each
                // vector split into its X, Y and Z components.
                ZenviNia.Structure.SAP.SapMaterialOrtho m = new ZenviNia.Structure.SAP.SapMaterialOrtho(0, name.Value, E.Value.X, E.Value.Y, E.Value.Z, ν.Value.X,ν.Value.Y,ν.Value.Z, density.Value, A.Value.X,A.Value.Y,A.Value.Z, vg.X,vg.Y,vg.Z);
                m.Color = c.Value;
                // The value returned by allocateMaterial is kept so that ClearData can pair each
                // allocation with a release.
                mExistData.Add(pelnoVan.allocateMaterial(m, false));
                // The output wraps m itself, not the value returned by allocateMaterial.
                var x = new GH_StructMaterial(m);
                DA.SetData(0, x);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{5dbfd77d-eabb-48bd-a98f-8177a4fabd7a}"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.rhMaterial; } }
    }
    /// <summary>
    /// Hidden from the toolbar through its Exposure; its fixed ComponentGuid is what identifies it
    /// in saved documents.
    /// </summary>
    public class ggBeamAttsSS2_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggBeamAttsSS2_OBSOLETE() : base(ggGH.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each release parameter gets a default GH_ElemRelease as persistent data, so an
            // unconnected end still supplies a release.
            ggParamBeamRelease relA = new ggParamBeamRelease();
            relA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease relB = new ggParamBeamRelease();
            relB.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(relA, "ReleaseA", "RA", "Beam End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(relB, "ReleaseB", "RB", "Beam End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", "Beam offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", "Beam offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item,0);
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Name and colour are not inputs; every attribute built here gets an empty name and
            // Color.Empty.
            GH_String name = new GH_String(""); GH_Colour c1 = new GH_Colour(Color.Empty);
            int index = 0;
            // Each local is preset before its GetData call and serves as the fallback when that
            // input yields nothing: default releases, zero offsets, ids of 1 and a tolerance of 0.
            GH_ElemRelease relA = new GH_ElemRelease(), relB = new GH_ElemRelease();
            DA.GetData(index++, ref relA);
            DA.GetData(index++, ref relB);
            GH_Vector oA = new GH_Vector(new Vector3d()), oB = new GH_Vector(new Vector3d());
            DA.GetData(index++, ref oA);
            DA.GetData(index++, ref oB);
            GH_Integer lowerNode = new GH_Integer(1), lowerBeam = new GH_Integer(1);
            DA.GetData(index++, ref lowerNode);
            DA.GetData(index++, ref lowerBeam);
            GH_Number tol = new GH_Number(0);
            DA.GetData<GH_Number>(index++, ref tol);
            // The beam id comes before the node id here, the reverse of the input order. The
            // tolerance is passed through unchanged, so its negative and zero cases are
            // interpreted inside StructCurveElemAtts.
            GH_BeamAtts ba = new GH_BeamAtts(new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(lowerBeam.Value, name.Value, c1.Value, false, lowerNode.Value, relA.Value, relB.Value,oA.Value,oB.Value,tol.Value));
            DA.SetData(0, ba);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{9344fd6b-8527-497f-b081-4dcb5f3010a7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
