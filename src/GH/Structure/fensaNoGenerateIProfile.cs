/*
 * Builds an I-shaped profile whose top and bottom flanges may differ, from six numeric inputs
 * given in model units. SolveInstance requires four values: depth, top flange width, web thickness
 * and top flange thickness. The two bottom-flange inputs fall back to the top-flange values when
 * they are empty. Every dimension is multiplied by the CAD scale factor and passed to
 * StructTapIProperties. The result goes out as a GH_StructProfileShape on the single output, and
 * if any required value is missing nothing is written.
 */
using System;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.GH;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
	/// <exclude />// Doxygen filter: EXCLUDE_ENTITY
	/// <dox> // Doxygen filter: READ_DOXYGEN
	/// <summary>Construct asymmetric I
	/// </summary>
	/// </dox>
    public class fensaNoGenerateIProfile : GH_Component
    {
        public fensaNoGenerateIProfile() : base(ggGH.mPref + "GenerateAsymmetricIShape", "ggAI", "Generates an Asymmetric I Shape Profile", ggGH.mGHCat, ggGH.mGHSubCat + "Att")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.quarternary | GH_Exposure.obscure;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Depth", "D", "Depth of I Profile", GH_ParamAccess.item);
            pManager.AddNumberParameter("Top Flange Width", "TW", "Width of top Flange", GH_ParamAccess.item);
            pManager.AddNumberParameter("Top Flange Thickness", "tf", "Thickness of Top Flange", GH_ParamAccess.item);
            pManager.AddNumberParameter("Web", "tw", "Thickness of Web", GH_ParamAccess.item);
            pManager.AddNumberParameter("Bot Flange Width", "BW", "Width of bottom Flange", GH_ParamAccess.item);
            pManager.AddNumberParameter("Bot Flange Thickness", "bf", "Thickness of Bottom Flange", GH_ParamAccess.item);
            int index = 4;
            // The left index++ is evaluated before the right one, and both before the assignment.
            // Starting from 4, this marks input 4 (bottom flange width) and input 5 (bottom flange
            // thickness) as optional.
            pManager[index++].Optional = pManager[index++].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Profile", "P", "Asymmetric I Shape Profile", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            int index = 0;
            double depth = 0, topwidth = 0, web = 0, botwidth =0, topflange = 0, botflange = 0;
            // The && chain short-circuits, so the first missing required input stops the reads and
            // the method ends with no output. Indices 3 and 2 are literals, which reads web
            // thickness from input 3 and top flange thickness from input 2, matching the
            // registration order.
            if (DA.GetData(index++, ref depth) && DA.GetData(index++, ref topwidth) && DA.GetData(3, ref web)
                && DA.GetData(2, ref topflange))
            {
                // The bottom flange is seeded from the top one. The following GetData calls
                // overwrite these values only when the optional inputs carry data, so an
                // unconnected bottom flange gives a section with equal flanges.
                botflange = topflange;
                botwidth = topwidth;
                DA.GetData(4, ref botwidth);
                DA.GetData(5, ref botflange);
                // Each dimension is multiplied by the same factor; for example, a depth of 12
                // becomes 12 * scale. The web value fills two consecutive arguments, and the name
                // is empty.
                ZenviNia.Structure.Props.StructTapIProperties profile = new ZenviNia.Structure.Props.StructTapIProperties("", depth * scale, topwidth * scale, botwidth * scale, web * scale, web * scale, topflange * scale, botflange * scale);
                if(profile != null)
                {
                    DA.SetData(0, new GH_StructProfileShape(profile));
                }
            }
        }
        /// <summary>
        /// Grasshopper identifies saved instances of this component by this GUID, so it must stay
        /// fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{77F642B0-CA6B-46B5-A9F0-D68E66438736}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.profUniverBeam;
    }
}
