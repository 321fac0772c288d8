/*
 * Wraps a profile, an optional name, a material, section parameters and an optional catalogue file
 * name into a frame section property, and outputs it wrapped in a GH_StructPropSec. The profile
 * input is tried first as a profile shape, then as text through its ToString form, and last as a
 * plain string paired with a material built from the material name alone. Every property allocated
 * through pelnoVan has its ID recorded in mExistData. ClearData later hands each recorded ID back
 * to pelnoVan, so allocation and release stay paired across solutions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GH.Structure;
using ZenviNia.Ifc;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreatePropFrame : ggGHCompStructureAttributeFrame, ggGHFirstSolve
    {
        public ggCreatePropFrame() : base(ggGH.mPref + "CreateFrameProp", "ggFP", "Create Frame Property") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Frame Prop", "P", "Frame Element Property", GH_ParamAccess.item); }

        public ggCreatePropFrame(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }


        /// <summary>
        /// Releases every section allocated since the last clear, by ID, before clearing the list
        /// and calling the base class. This keeps pelnoVan from holding properties left over from
        /// earlier solutions.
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
            pManager.AddGenericParameter("Profile", "P", "String or profile for property", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);

            pManager.AddTextParameter("FileName", "F", "Optional FileName to search for catalogue profile ie euro.xml or legacy Sections8.pro", GH_ParamAccess.item, "");
            // Name, section parameters and file name are optional. Profile and material are not
            // marked optional.
            pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = true;
        }
        /// <summary>
        /// Does nothing when no profile arrives at input 0. Any exception is turned into an error
        /// message instead of escaping the solver.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                IGH_Goo input = null;
                if (DA.GetData(0, ref input))
                {
                    String name = "";
                    String sFileName = "";
                    DA.GetData(1, ref name);
                    IGH_Goo mat = null; String sMaterialName = "";
                    GH_StructMaterial gm = null;
                    StructMaterial material = null;
                    // A material that is not a GH_StructMaterial stops the solve with an error. A
                    // GH_StructMaterial holding a null value is accepted, and it leaves material
                    // null and sMaterialName empty.
                    if (DA.GetData(2, ref mat))
                    {
                        gm = mat as GH_StructMaterial;
                        if (gm != null)
                        {
                            material = gm.Value;
                            if (material != null)
                                sMaterialName = material.Name;
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                            return;
                        }
                    }
                    // Starts from default section parameters, so an unconnected input 3 still
                    // passes a usable parameter set to allocateSection.
                    GH_StructPropSecParams par = new GH_StructPropSecParams(new StructPropSec.Parameters());
                    DA.GetData(3, ref par);
                    DA.GetData(4, ref sFileName);
                    StructPropSec prop = null;
                    // A null result means the input is not a profile shape, which sends control to
                    // the text-based attempts below.
                    StructBaseProperties profile = GH_StructProfileShape.convert(input);
                    if (profile != null)
                    {
                        prop = pelnoVan.allocateSection(profile, name, material, sFileName, par.Value);
                        if (prop != null)
                        {
                            GH_StructPropSec ghp = new GH_StructPropSec(prop);
                            // Records the ID only after a successful allocation. ClearData then
                            // releases exactly the properties this component created.
                            mExistData.Add(prop.ID);
                            DA.SetData(0, ghp);
                        }
                    }
                    else
                    {
                        // Second attempt, using the input's text form as the profile identifier
                        // together with the supplied material.
                        prop = pelnoVan.allocateSection(input.ToString(), name, material, sFileName, par.Value);
                        if (prop != null)
                        {
                            GH_StructPropSec ghp = new GH_StructPropSec(prop);
                            mExistData.Add(prop.ID);
                            DA.SetData(0, ghp);
                        }
                        else
                        {
                            GH_String ghs = input as GH_String;
                            if (ghs != null)
                            {
                                // Last attempt, for string inputs only. It builds a SapMaterial
                                // carrying just the material name, with every numeric field zero.
                                // With no material connected, that name is the empty string.
                                prop = pelnoVan.allocateSection(ghs.Value, name, new SapMaterial(0, sMaterialName, 0, 0, 0, 0, 0, 0), sFileName, par.Value);
                                if (prop != null)
                                {
                                    GH_StructPropSec ghp = new GH_StructPropSec(prop);
                                    mExistData.Add(prop.ID);
                                    DA.SetData(0, ghp);
                                }
                                else
                                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
                            }
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Appends the stack trace to the message so the failure point shows in the
                // component's runtime messages.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{505EC863-F691-49A7-9028-2D6E2365E383}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
