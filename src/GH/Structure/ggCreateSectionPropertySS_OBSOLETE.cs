/*
 * Hidden component that builds a registered section property from a profile, a name and a material
 * name. SolveInstance first tries GH_StructProfileShape.convert on the profile input and, if that
 * yields properties, allocates the section from them. Otherwise a GH_String profile is allocated
 * by its text, and any other input produces no output. Each allocated section ID is recorded in
 * mExistData, and ClearData releases those IDs through pelnoVan before clearing, so recomputes do
 * not keep sections from earlier solves.
 */
using System;
using System.Drawing;

using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using static ZenviNia.Structure.Props.StructPropSec;

namespace ZenviNia.GH.Structure
{
	/// <exclude />// Doxygen filter: EXCLUDE_ENTITY
	public class ggCreateSectionPropertySS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public ggCreateSectionPropertySS_OBSOLETE() : base(ggGH.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            for (int IIndex = 0; IIndex < mExistData.Count; IIndex++)
                pelnoVan.releaseSectionProperty(mExistData[IIndex]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            // The material arrives as a name only and has a default value; the input is also
            // flagged optional below.
            pManager.AddTextParameter("Material", "M", "Property Material", GH_ParamAccess.item, "A992Fy50");
            pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Property Section", "P", "Structural Property Section", GH_ParamAccess.item);
        }
        
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo GHprofile = null ;
            string s = "";
            string matname = "";
            int LowID = 1;
			if (!DA.GetData(0, ref GHprofile))
				return;

            // An empty name is passed on when input 1 has no text.
            DA.GetData(1, ref s);

            DA.GetData(2, ref matname);
            
            DA.GetData(3, ref LowID);
            
            // The same fixed parameters serve both branches: no modifier, empty notes, an empty
            // GUID, a tolerance of 0.01 and no colour.
            ZenviNia.Structure.Props.StructPropSec.Parameters parameters = new ZenviNia.Structure.Props.StructPropSec.Parameters(null, "", Guid.Empty, 0.01, Color.Empty);

            // The converted-profile branch takes precedence. It returns after trying even when
            // allocateSection yields null, so the string branch never runs for an input that
            // convert accepts.
            StructBaseProperties profile = GH_StructProfileShape.convert(GHprofile);
            if(profile != null)
            {
                // The SapMaterial is built from the name alone, with every numeric argument set to
                // zero.
                StructPropSec section = pelnoVan.allocateSection(profile, s, new SapMaterial(0, matname, 0, 0, 0, 0, 0, 0), "", parameters);
                if (section != null)
                {
                    GH_StructPropSec o = new GH_StructPropSec(section);
                    mExistData.Add(section.ID);

                    DA.SetData(0, o);
                }
                return;
            }
            // This is reached only when convert returned null; a GH_String profile is then
            // allocated by its Value text.
            if(GHprofile is GH_String)
            {
                StructPropSec section = pelnoVan.allocateSection((GHprofile as GH_String).Value, s, new SapMaterial(0, matname, 0, 0, 0, 0, 0, 0), "", parameters);
                if (section != null)
                {
                    GH_StructPropSec o = new GH_StructPropSec(section);
                    mExistData.Add(section.ID);

                    DA.SetData(0, o);
                }
                return;
            }
        }

        public override Guid ComponentGuid => new Guid("{92470b5a-939b-4ea9-8dd9-63592cd916bc}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
