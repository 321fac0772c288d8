/*
 * Hidden component that turns a profile input, an optional name and a structural material into a
 * registered section property. SolveInstance passes four things to pelnoVan.allocateSection: the
 * profile's text form, the name (defaulting to that same text), the material and a fixed parameter
 * set. Each returned section ID is recorded in mExistData before the section is output wrapped as
 * GH_StructPropSec. ClearData releases every recorded ID through pelnoVan before emptying the list
 * and clearing base data, so each recompute starts without sections left over from the previous
 * solve.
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
	public class ggCreateSectionPropertySS2_OBSOLETE : ggCreatePropFrame
    {
        public ggCreateSectionPropertySS2_OBSOLETE() : base(ggGH.mPref + "CreateSectionProp", "ggSP", "Create Structural Section Property") { }

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public override void ClearData()
        {
            // Release has to run before mExistData.Clear. Clearing first would leave the allocated
            // sections with no record to release them by.
            for (int IIndex = 0; IIndex < mExistData.Count; IIndex++)
                pelnoVan.releaseSectionProperty(mExistData[IIndex]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Profile", "P", "String, planar curve or surface defining property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Prop ID", "I", "Generated property id lowest number", GH_ParamAccess.item, 1);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
        }
        
        protected override void SolveInstance(IGH_DataAccess DA)
        {
		    IGH_Goo GHprofile = null ;

            int LowID = 1;
			if (!DA.GetData(0, ref GHprofile))
				return;

			// The profile's string form is the default name; input 1 replaces it only when it
			// carries text.
			string s = GHprofile.ToString();
            DA.GetData(1, ref s);

            IGH_Goo GHMaterial = null;

            GH_StructMaterial scMaterial = null;
            StructMaterial material = null;
            // Material data that is not a GH_StructMaterial stops the solve with an error and no
            // output. A GH_StructMaterial whose Value is null leaves material null, and the solve
            // continues with that null.
            if (DA.GetData(2, ref GHMaterial))
            {
                scMaterial = GHMaterial as GH_StructMaterial;
                if (scMaterial != null)
                {
                    material = scMaterial.Value;
                    if (material != null)
                    {
                        String basename = material.Name;
                    }
                }
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material");
                    return;
                }
            }
            
            DA.GetData(3, ref LowID);

            Color color = Color.Empty;
            GH_Colour GHcolor = new GH_Colour();

            StructPropSec section = null;
            GH_Number dblTol = new GH_Number(0.01);
            // Fixed parameters are used: no section modifier, empty notes, an empty GUID, a
            // tolerance of 0.01 and no colour.
            StructPropSec.Parameters parameters = new StructPropSec.Parameters(null, "", Guid.Empty, dblTol.Value, color);
            // The profile goes in as text through ToString rather than as the wrapped object, so
            // any input reaches allocateSection only in its string form.
            section = pelnoVan.allocateSection(GHprofile.ToString(), s , material, "", parameters) ;
            // A null section produces no output and records nothing, so ClearData has nothing to
            // release for this solve.
            if (section != null)
            {
                GH_StructPropSec o = new GH_StructPropSec(section);
                // The ID is recorded before output so that the next ClearData releases this
                // allocation.
                mExistData.Add(section.ID);
                
                DA.SetData(0, o);
            }
        }

        public override Guid ComponentGuid => new Guid("{a41b6c4d-3f03-4c4d-9874-74b2b92ad428}");

        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
