/*
 * Builds a non-layered shell property from a name, thickness, material and optional settings, and
 * outputs it wrapped in a GH_Struct2dProp. SolveInstance reads the three leading inputs in nested
 * checks, so if any of them is missing the solve ends with no output. The material can arrive as a
 * GH_StructMaterial or as anything castable to a string, and which one it is decides the SAPShell
 * constructor. The new shell goes through pelnoVan.allocate2dProp, with the result added to the
 * inherited mExistData, before it is output. ggCreatePropShell takes the same inputs plus a design
 * input.
 */
using System;
using System.Linq;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create shell Property without Layers where Stiffness, Membrane Stiffness and Weight are enough
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ggCreateProp2d_OBSOLETE : ggCreateProp2dAbstract
    {
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it still load and solve.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ggCreateProp2d_OBSOLETE" /> class.
        /// </summary>
        public ggCreateProp2d_OBSOLETE()
            : base(ggGH.mPref + "Create Shell Prop", "ggSP", "Create Shell Prop")
        {
        }

        /// <summary>
        /// Input order matters: SolveInstance reads indices 0 to 3 through an incrementing counter
        /// and 4 to 8 by literal index, so inserting or reordering a parameter here shifts both.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            string[] sTypes = Enum.GetNames(typeof(ShellType));
            // The integer is cast straight to ShellType below with no offset, so the default 0
            // selects the enum member whose value is 0.
            pManager.AddIntegerParameter("Shell Type", "T", "Shell Type" + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sTypes);
            pManager[3].Optional = true;
            pManager.AddNumberParameter("Material Angle", "A", "Material Angle", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Drilling Degrees of Freedom", "D", "Drilling Degrees of Freedom included", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item);
            pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
            // Only inputs 3 and 6 to 8 are optional; 4 and 5 carry defaults of 0 and true. Bending
            // thickness has no default, so when it is empty SolveInstance uses the membrane
            // thickness.
            pManager[6].Optional = pManager[7].Optional =  pManager[8].Optional = true;
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA"> The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                // count moves past Name, Thickness, Material and Shell Type and ends at 4, where
                // the literal indices take over.
                int count = 0;
                string sName = "";
                if (DA.GetData(count++, ref sName))
                {
                    // Passed unchanged as the second argument of allocate2dProp; nothing in this
                    // method changes it.
                    int iType = 1;
                    int iShell = 0;
                    double thick = 0;
                    if (DA.GetData(count++, ref thick))
                    {
                        IGH_Goo ghm = null;
                        if (DA.GetData(count++, ref ghm))
                        {
                            string sMat = "";
                            // A structural material object is kept whole; otherwise only a name is
                            // kept and the string-based SAPShell constructor is used further down.
                            GH_StructMaterial gsm = ghm as GH_StructMaterial;
                            if (gsm != null)
                                sMat = gsm.Value.Name;
                            else
                            {
                                // Input that cannot be cast to a string stops the solve with an
                                // error and no output.
                                if (!ghm.CastTo<string>(out sMat))
                                { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material"); return; }
                                    new StructMaterial(0, sMat);
                            }

                            // Stays at the zero-valued member if no shell type arrives.
                            ShellType type = 0;
                            DA.GetData(count++, ref iShell);
                            
                            try { type = (ShellType)iShell; } catch (Exception) { }
                            
                            // Layered shells need a list of layers, which only
                            // ggCreateProp2dLayers accepts, so this type is refused here.
                            if (type == ShellType.ShellLayered)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Use dedicated component to nominate layers");
                                return;
                            }
                            double angle = 0;
                            DA.GetData(4, ref angle);
                            bool drill = false;
                            DA.GetData(5, ref drill);
                            // Starting bending at the membrane thickness means that when input 6
                            // is empty, GetData leaves it unchanged and both thicknesses are
                            // equal.
                            double bending = thick;
                            DA.GetData(6, ref bending);
                            // Color.Empty and a null modifier set mean not supplied when inputs 7
                            // and 8 are empty.
                            Color cl = System.Drawing.Color.Empty;
                            GH_Colour ghcl = null;
                            if (DA.GetData(7, ref ghcl))
                                cl = ghcl.Value;
                            SAPShell.PROP_SHELL_MOD ghshMod = null;
                            GH_ShellPropMod gsm2 = null;
                            if (DA.GetData(8, ref gsm2))
                                ghshMod = gsm2.Value;
                            SAPShell sap;
                            // gsm is non-null only when a material object arrived, so this branch
                            // passes the object rather than its name.
                            if (gsm != null)
                            {
                                // Both thicknesses are multiplied by the CAD scale factor; with a
                                // factor of 0.001, a thickness of 200 and an empty bending input
                                // both become 0.2.
                                sap = new SAPShell(sName, type, drill,  gsm.Value, angle,
                                    thick * GGRhino.GGRhino.mScaleFromCAD, bending * GGRhino.GGRhino.mScaleFromCAD, cl, ghshMod);
                            }
                            else
                            {
                                // This overload takes the material as the name string read above,
                                // with a leading 0 argument.
                                sap = new SAPShell(0, sName, type, drill,  sMat, angle,
                                    thick * GGRhino.GGRhino.mScaleFromCAD, bending * GGRhino.GGRhino.mScaleFromCAD, cl, ghshMod);
                            }
                            // The return value of allocate2dProp is stored in mExistData before
                            // the wrapper is sent to output 0.
                            mExistData.Add(pelnoVan.allocate2dProp(sap, iType));
                            GH_Struct2dProp gh2dp = new GH_Struct2dProp(sap);
                            DA.SetData(0, gh2dp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a SAPShell constructor, becomes an error
                // message with its stack trace instead of propagating.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions find this component by this GUID, so changing it breaks files that
            // use it.
            get { return new Guid("{4C7CD756-DED9-495b-8193-BE755C501C72}"); }
        }
    }
}
