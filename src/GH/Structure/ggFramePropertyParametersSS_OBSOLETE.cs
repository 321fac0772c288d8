/*
 * Hidden variant that carries a section insertion point instead of concrete attributes or notional
 * size. The insert-point input is an integer parameter labelled with the SAPSect.Cardinal names
 * and preset to MIDCENTER. SolveInstance casts that integer to Cardinal and passes it, together
 * with colour, modifier, notes, GUID and tolerance, into StructPropSec.Parameters. The result is
 * output as GH_StructPropSecParams. Empty inputs keep their defaults, and an empty or unparseable
 * GUID string gives a new random GUID.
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
    public class ggFramePropertyParametersSS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggFramePropertyParametersSS_OBSOLETE() : base(ggGH.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters") { }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
            ParameterInsertPoint param = new ParameterInsertPoint();
            // The persistent value is the integer form of MIDCENTER, so an unconnected
            // insert-point input still supplies that cardinal.
            param.SetPersistentData(new GH_Integer((int)SAPSect.Cardinal.MIDCENTER));
            // This gives the integer input named choices taken from the Cardinal enum names.
            ggGHBasic.setIntParameterWithEnum(param, Enum.GetNames(typeof(SAPSect.Cardinal)));
            pManager.AddParameter(param, "Insert Point", "I", "Insert Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
            pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");
            pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
            pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD);
            // Colour, modifier and tolerance are flagged optional. The insert point has persistent
            // data, and notes and GUID have defaults.
            pManager[0].Optional = pManager[2].Optional = pManager[5].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dblTol = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            Color color = Color.Empty;
            GH_Colour GHcolor = new GH_Colour();
            if (DA.GetData(0, ref GHcolor))
                color = GHcolor.Value;

            // If input 1 yields nothing, layout stays 0, and the cast below sets type to the
            // enum's 0 value rather than keeping this MIDCENTER initial value.
            SAPSect.Cardinal type = SAPSect.Cardinal.MIDCENTER;
            int layout = 0;
            DA.GetData(1, ref layout);
            try
            {
                // The input's named values are the Cardinal values themselves (0 is BOTLEFT). The
                // cast does not throw on out-of-range values, so the catch never fires.
                type = (SAPSect.Cardinal)layout;
            }
            catch (Exception) { }

            Section_Analysis sectionMod = null;
            // gHSecMod stays null unless input 2 delivers data, and only then is its Value used.
            GH_PropSecMod gHSecMod = null;
            if (DA.GetData(2, ref gHSecMod))
                sectionMod = gHSecMod.Value;
            
            string notes = "";
            DA.GetData(3, ref notes);
            string gs = "";
            DA.GetData(4, ref gs);
            DA.GetData(5, ref dblTol);

            // An empty or malformed GUID string leaves this newly generated GUID in place, so in
            // that case the identifier differs on every solve.
            Guid guid = Guid.NewGuid();
            try
            {
                if (!string.IsNullOrEmpty(gs))
                    guid = new Guid(gs);
            }
            catch(Exception) { }
            
            // The cardinal goes in as the sixth positional argument of Parameters, after the
            // colour.
            GH_StructPropSecParams setResult = new GH_StructPropSecParams(new Parameters(sectionMod, notes, guid, dblTol, color, type));
            DA.SetData(0, setResult);
        }

        public override Guid ComponentGuid => new Guid("{FDD6A983-0BF6-4936-A05A-8508AB98A3C0}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
