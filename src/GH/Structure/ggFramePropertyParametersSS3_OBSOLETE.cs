/*
 * Hidden variant that adds concrete design attributes to colour, modifier, notes, GUID and
 * tolerance, but has no notional size input. SolveInstance reads inputs 0 to 5 in registration
 * order and falls back to defaults for any that are empty. It emits a single
 * GH_StructPropSecParams. A GUID string that is empty or cannot be parsed yields a newly generated
 * GUID.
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
    /// <exclude />// Doxygen filter: EXCLUDE_ENTITY
    public class ggFramePropertyParametersSS3_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS3_OBSOLETE() : base(ggGH.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);
            
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            // The default tolerance is 0.01 times mScaleToCAD, the same value dblTol starts with
            // in SolveInstance.
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD);
            // All six inputs are flagged optional, so the component solves with nothing connected
            // and outputs default parameters.
            pManager[0].Optional = pManager[3].Optional = pManager[5].Optional = pManager[4].Optional = pManager[2].Optional = pManager[1].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dblTol = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            Color color = Color.Empty;
            GH_Colour GHcolor = new GH_Colour();
            if (DA.GetData(0, ref GHcolor))
                color = GHcolor.Value;

            Section_Analysis sectionMod = null;
            // The placeholder GH_PropSecMod is replaced when input 1 has data; otherwise
            // sectionMod stays null.
            GH_PropSecMod gHSecMod = new GH_PropSecMod();
            if (DA.GetData(1, ref gHSecMod))
                sectionMod = gHSecMod.Value;
            
            GH_FramePropConcreteDesignAtts saAtts = null;
            SAPDesignConcreteElementAtts concreteAtts = null;
            // Attributes of any other type yield null through the as cast.
            if (DA.GetData(2, ref saAtts))
                concreteAtts = saAtts.Value != null ? saAtts.Value as SAPDesignConcreteElementAtts : null;

            string notes = "";
            DA.GetData(3, ref notes);
            string gs = "";
            DA.GetData(4, ref gs);
            DA.GetData(5, ref dblTol);

            // A new GUID is generated on every solve, so without valid GUID text the output
            // identifier differs after each recompute.
            Guid guid = Guid.NewGuid();
            try
            {
                if (!string.IsNullOrEmpty(gs))
                    guid = new Guid(gs);
            }
            catch(Exception) { }
            
            // Concrete attributes are passed by name; the remaining optional Parameters arguments
            // keep their defaults.
            GH_StructPropSecParams setResult = new GH_StructPropSecParams(new Parameters(sectionMod, notes, guid, dblTol, color, concreteAtts: concreteAtts));
            DA.SetData(0, setResult);
        }

        public override Guid ComponentGuid => new Guid("{B8DF4E93-ACCF-4E4E-A72E-3E18B4528DE0}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
