/*
 * Hidden variant that packs colour, an optional section modifier, notes, a GUID string and a
 * geometry tolerance into StructPropSec.Parameters. The result is output as
 * GH_StructPropSecParams. It has no concrete design attribute or notional size inputs, so its
 * indices run from 0 to 4. Empty inputs leave their defaults in place.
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
    public class ggFramePropertyParametersSS2_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS2_OBSOLETE() : base(ggGH.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD);
            // Colour, notes and tolerance are flagged optional. GUID has a default, and the
            // modifier input at index 1 is not flagged here.
            pManager[0].Optional = pManager[2].Optional = pManager[4].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dblTol = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            Color color = Color.Empty;
            GH_Colour GHcolor = new GH_Colour();
            if (DA.GetData(0, ref GHcolor))
                color = GHcolor.Value;

            Section_Analysis sectionMod = null;
            // gHSecMod stays null unless input 1 delivers data, and only then is its Value used.
            GH_PropSecMod gHSecMod = null;
            if (DA.GetData(1, ref gHSecMod))
                sectionMod = gHSecMod.Value;
            
            string notes = "";
            DA.GetData(2, ref notes);
            string gs = "";
            DA.GetData(3, ref gs);
            DA.GetData(4, ref dblTol);

            // An empty or malformed GUID string leaves this newly generated GUID in place, so in
            // that case the identifier differs on every solve. Parse errors are swallowed by the
            // empty catch.
            Guid guid = Guid.NewGuid();
            try
            {
                if (!string.IsNullOrEmpty(gs))
                    guid = new Guid(gs);
            }
            catch(Exception) { }
            
            // This uses the five-argument Parameters form, which sets no concrete attributes and
            // no insertion point.
            GH_StructPropSecParams setResult = new GH_StructPropSecParams(new Parameters(sectionMod, notes, guid, dblTol, color));
            DA.SetData(0, setResult);
        }

        public override Guid ComponentGuid => new Guid("{CCBC7959-2231-42DE-AB8F-249450FD1E28}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
