/*
 * Gathers optional frame property settings into one StructPropSec.Parameters value for downstream
 * components. SolveInstance reads colour, section modifier, concrete design attributes, notional
 * size, notes, a GUID string and a geometry tolerance. Each keeps its default when its input is
 * empty. The result is wrapped in GH_StructPropSecParams on the single output. Input indices in
 * SolveInstance must match the registration order: notional size sits at index 3 even though it is
 * read last.
 */
using System;
using System.Drawing;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using static ZenviNia.Structure.Props.StructPropSec;

namespace ZenviNia.GH.Structure
{
    public class ggFramePropertyParameters : ggGHCompStructureAttributeFrame
    {
        public ggFramePropertyParameters() : base(ggGH.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);
            pManager.AddGenericParameter("NotionalSize", "N", "NotionalSize", GH_ParamAccess.item);
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            // The default tolerance is 0.01 multiplied by mScaleToCAD, the same expression that
            // seeds dblTol in SolveInstance, so an empty input and the initial value agree.
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD);
            // Inputs 0 to 3 are flagged optional; notes, GUID and tolerance already carry
            // defaults.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dblTol = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            Color color = Color.Empty;
            GH_Colour GHcolor = new GH_Colour();
            if (DA.GetData(0, ref GHcolor))
                color = GHcolor.Value;

            Section_Analysis sectionMod = null;
            GH_PropSecMod gHSecMod = new GH_PropSecMod();
            if (DA.GetData(1, ref gHSecMod))
                sectionMod = gHSecMod.Value;
            
            GH_FramePropConcreteDesignAtts saAtts = null;
            SAPDesignConcreteElementAtts concreteAtts = null;
            // Attributes of any other type become null through the as cast instead of raising an
            // error.
            if (DA.GetData(2, ref saAtts))
                concreteAtts = saAtts.Value != null ? saAtts.Value as SAPDesignConcreteElementAtts : null;

            
            string notes = "";
            DA.GetData(4, ref notes);
            string gs = "";
            DA.GetData(5, ref gs);
            DA.GetData(6, ref dblTol);

            // A fresh GUID is drawn on every solve, so when no GUID text is supplied the output
            // identifier changes each time the component recomputes.
            Guid guid = Guid.NewGuid();
            // Text that is not a valid GUID makes the Guid constructor throw. The empty catch
            // keeps the random GUID and reports nothing.
            try
            {
                if (!string.IsNullOrEmpty(gs))
                    guid = new Guid(gs);
            }
            catch(Exception) { }
            // Concrete attributes are passed by named argument. Notional size is not a constructor
            // argument here, so it is set on the built object afterwards.
            Parameters parameters = new Parameters(sectionMod, notes, guid, dblTol, color, concreteAtts: concreteAtts);
            GH_TimeDependentNotionalSize n = null;
            // Although read last, this comes from input 3; mNotionalSize stays unset when that
            // input is empty.
            if (DA.GetData(3, ref n))
                parameters.mNotionalSize = n.Value;
            GH_StructPropSecParams setResult = new GH_StructPropSecParams(parameters);
            DA.SetData(0, setResult);
        }

        public override Guid ComponentGuid => new Guid("b484cf34-0e27-446f-9145-77298afe87cf");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
