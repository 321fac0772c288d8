/*
 * A Grasshopper component that builds a cable section property and outputs it wrapped in
 * GH_StructPropSecCable. Its inputs are a name, diameter and material, plus modifiers, notes and
 * colour. SolveInstance reads inputs by the indices that RegisterInputParams assigns, so the two
 * must keep the same order. Unless the name, diameter and material are all supplied, it returns
 * with no output and allocates nothing. Each allocated section's ID is appended to mExistData,
 * which is inherited from ggCreatePropFrame.
 */
using System;


using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreatePropCable : ggCreatePropFrame
    {
        public fensaNoCreatePropCable() : base(ggGH.mPref + "CreatePropCable", "ggCP", "Create Cable Property") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary | GH_Exposure.obscure; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Diameter", "D", "Diameter", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Area Modifier", "A", "Area Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Mass Modifier", "M", "Mass Modifier", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Weight Modifier", "W", "Weight Modifier", GH_ParamAccess.item, 1);
            pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Only the colour is marked optional. The three modifiers and the notes carry
            // defaults, so they still yield values when unwired.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Cable Prop", "P", "Cable Property", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_String name = null;
            // Notes starts as an empty string so the allocation call gets a value even if input 6
            // yields nothing.
            GH_String notes = new GH_String("");
            if (DA.GetData(0, ref name))
            {
                GH_Number diameter = null;
                // The modifiers start at 1, a neutral factor, so a failed read leaves the area,
                // mass and weight unchanged.
                GH_Number modA = new GH_Number(1), modM = new GH_Number(1), modW = new GH_Number(1);
                if (DA.GetData(1, ref diameter))
                {
                    GH_StructMaterial material = null;
                    if (DA.GetData(2, ref material))
                    {
                        DA.GetData(3, ref modA);
                        DA.GetData(4, ref modM);
                        DA.GetData(5, ref modW);
                        DA.GetData(6, ref notes);
                        // GetData leaves the reference untouched when no colour is wired, so
                        // Color.Empty is what gets passed on.
                        GH_Colour color = new GH_Colour(Color.Empty);
                        DA.GetData(7, ref color);
                        // The diameter is converted by the document scale. For example, a diameter
                        // of 20 with an mScaleFromCAD of 0.001 reaches allocatePropertyCable as
                        // 0.02.
                        StructPropSec section = pelnoVan.allocatePropertyCable(name.Value, diameter.Value * GGRhino.GGRhino.mScaleFromCAD, material.Value, modA.Value, modM.Value, modW.Value, color.Value, notes.Value);
                        GH_StructPropSecCable gh = new GH_StructPropSecCable(section);
                        DA.SetData(0, gh);
                        mExistData.Add(section.ID);
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{564e8afb-8870-4ddb-9656-14a132ded249}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
