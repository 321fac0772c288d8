/*
 * A Grasshopper component that turns a name, a material, an optional parameter set and fourteen
 * numeric section values into a general frame section property. SolveInstance reads the inputs and
 * multiplies each value by a power of GGRhino.mScaleFromCAD that matches its dimension. It then
 * passes them to pelnoVan.allocateGeneralSection. Each allocated property's ID is kept in
 * mExistData, so that ClearData can pass it back through pelnoVan.releaseSectionProperty before
 * the component solves again.
 */
using System;
using ggSTRT = ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    using GGRhino = ZenviNia.GGRhino.GGRhino;

    public class ggCreateSectionGeneral : ggGHCompStructureAttributeFrame
    {
        public ggCreateSectionGeneral()
            : base(ggGH.mPref + "CreateFramePropGeneral", "ggFPG", "Create General Frame Property, all values must be derived from rhino document units (ie mm, inches, metres etc)")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Releases every section property allocated by earlier solutions before the ID list is
        /// emptied. The IDs must be read before Clear, or those properties could no longer be
        /// released.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Depth", "D", "Cross Section Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Width", "W", "Cross Section Width", GH_ParamAccess.item); 
            pManager.AddNumberParameter("Area", "A", "Cross Section Area", GH_ParamAccess.item);
            pManager.AddNumberParameter("Shear Area for forces 2 local axis", "S", "Shear Area for forces in the section 2 local axis direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("Shear Area for forces 3 local axis", "S", "Shear Area for forces in the section 3 local axis direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("Torsional Constant", "T", "Cross Section Torsional Constant", GH_ParamAccess.item);
            pManager.AddNumberParameter("Moment Inertia 2 local axis", "I", "The moment of inertia for bending about the local 2 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Moment Inertia 3 local axis", "I", "The moment of inertia for bending about the local 3 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Section Modulus 2 local axis", "S", "Section Modulus for bending about the local 2 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Section Modulus 3 local axis", "S", "Section Modulus for bending about the local 3 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Plastic Modulus 2 local axis", "Z", "Plastic Modulus for bending about the local 2 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Plastic Modulus 3 local axis", "Z", "Plastic Modulus for bending about the local 3 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Radius Gyration 2 local axis", "R", "Radius Gyration about the local 2 axis", GH_ParamAccess.item);
            pManager.AddNumberParameter("Radius Gyration 3 local axis", "R", "Radius Gyration about the local 3 axis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Element Section Property Parameters", GH_ParamAccess.item);
            // Only the parameter set (index 16) may be left unconnected; the name, material and
            // all fourteen numbers are registered as required.
            pManager[16].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property", "P", "General Frame Element Section Property", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String oLabel = new GH_String("");
            if (DA.GetData(0, ref oLabel))
            {
                GH_StructPropSecParams oP =new GH_StructPropSecParams(new ggSTRT.Props.StructPropSec.Parameters());
                // If input 16 is empty, GetData leaves oP untouched, so the default, freshly
                // constructed Parameters object is used.
                DA.GetData(16, ref oP);
			    GH_StructMaterial gMat = null;
                if (DA.GetData(1, ref gMat))
                {
                    // Each number starts at 0, so any value GetData cannot supply reaches the
                    // allocator as zero.
                    GH_Number oDepth = new GH_Number(0), oWidth = new GH_Number(0), oArea = new GH_Number(0), oShearArea2 = new GH_Number(0), oShearArea3 = new GH_Number(0), oTorsion = new GH_Number(0), oI2 = new GH_Number(0), oI3 = new GH_Number(0), oS2 = new GH_Number(0), oS3 = new GH_Number(0), oZ2 = new GH_Number(0), oZ3 = new GH_Number(0), oR2 = new GH_Number(0), oR3 = new GH_Number(0);
                    DA.GetData(2, ref oDepth);DA.GetData(3, ref oWidth);DA.GetData(4, ref oArea);DA.GetData(5, ref oShearArea2);DA.GetData(6, ref  oShearArea3);DA.GetData(7, ref  oTorsion);DA.GetData(8, ref  oI2);DA.GetData(9, ref  oI3);
                    DA.GetData(10, ref oS2); DA.GetData(11, ref oS3); DA.GetData(12, ref oZ2); DA.GetData(13, ref oZ3); DA.GetData(14, ref oR2); DA.GetData(15, ref oR3);
                    // Powers of the scale factor match the dimension of each quantity: lengths use
                    // scale, areas scale2, section and plastic moduli scale3, and inertia and
                    // torsion scale4. For example, with a scale of 0.001, depth 300 becomes 0.3,
                    // area 5000 becomes 0.005, and I3 8e6 becomes 8e-6.
                    double scale = GGRhino.mScaleFromCAD, scale2 = scale * scale, scale3 = scale * scale * scale, scale4 = scale * scale * scale * scale;
                    ggSTRT.Props.StructPropSec ps = pelnoVan.allocateGeneralSection(oLabel.Value, gMat.Value, oDepth.Value * scale, oWidth.Value * scale, oArea.Value * scale2, oShearArea2.Value * scale2, oShearArea3.Value * scale2, oTorsion.Value * scale4, oI2.Value * scale4, oI3.Value * scale4, oS2.Value * scale3, oS3.Value * scale3, oZ2.Value * scale3, oZ3.Value * scale3, oR2.Value * scale, oR3.Value * scale, oP.Value);
                    // Only a non-null property is recorded and output. If the allocation returns
                    // null, the output stays empty and nothing is added for ClearData to release.
                    if (ps != null)
                    {
                        mExistData.Add(ps.ID);
                        DA.SetData(0, new GH_StructPropSec(ps));
                    }
                }
            }
        }
        /// <summary>
        /// Grasshopper identifies this component type by this fixed GUID in saved definitions, so
        /// it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D95E08B9-029D-4dc9-AA51-C001D0F3130A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
