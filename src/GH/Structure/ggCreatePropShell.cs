/*
 * Builds a non-layered shell property and outputs it as a GH_Struct2dProp. It reads name,
 * thickness and material as required inputs, then shell type, angle, drilling flag, bending
 * thickness, color, modifiers and an optional design object. The material is either a
 * GH_StructMaterial, passed whole to SAPShell, or a value cast to a name, passed to the
 * string-based constructor. After construction the design object, if any, is attached to the
 * shell. Then the shell is passed to pelnoVan.allocate2dProp, the result is stored in mExistData,
 * and the wrapper is output.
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
    public class ggCreatePropShell : ggCreateProp2dAbstract
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ggCreatePropShell" /> class.
        /// </summary>
        public ggCreatePropShell()
            : base(ggGH.mPref + "Create Shell Prop", "ggSP", "Create Shell Prop")
        {
        }

        /// <summary>
        /// SolveInstance reads the first four inputs through a counter and the rest by fixed index,
        /// so this order must stay in step with those literal indices.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
            string[] sTypes = Enum.GetNames(typeof(ShellType));
            // The shell type integer is cast directly to ShellType later, without the +1 offset
            // used for layer types, and defaults to 0.
            pManager.AddIntegerParameter("Shell Type", "T", "Shell Type" + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sTypes);
            pManager[3].Optional = true;
            pManager.AddNumberParameter("Material Angle", "A", "Material Angle", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Drilling Degrees of Freedom", "D", "Drilling Degrees of Freedom included", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Bending Thickness", "B", "Bending Thickness", GH_ParamAccess.item);
            pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
            // The design input is read last, at index 9, after the SAPShell has been built.
            pManager.AddGenericParameter("Design", "D", "Design", GH_ParamAccess.item);
            // Inputs 0 to 2 are left required: if any of them yields no data, the nested checks in
            // SolveInstance produce no output.
            pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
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
                // After the four counted reads count is 4; the later inputs use literal indices
                // starting there.
                int count = 0;
                string sName = "";
                if (DA.GetData(count++, ref sName))
                {
                    // Always 1 here and handed to allocate2dProp unchanged.
                    int iType = 1;
                    int iShell = 0;
                    double thick = 0;
                    if (DA.GetData(count++, ref thick))
                    {
                        IGH_Goo ghm = null;
                        if (DA.GetData(count++, ref ghm))
                        {
                            string sMat = "";
                            // gsm also decides the constructor below: non-null means the material
                            // object is used, null means only sMat is.
                            GH_StructMaterial gsm = ghm as GH_StructMaterial;
                            if (gsm != null)
                                sMat = gsm.Value.Name;
                            else
                            {
                                // Input that cannot be cast to a string stops with an error, so
                                // sMat is always set past this point.
                                if (!ghm.CastTo<string>(out sMat))
                                { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material"); return; }
                                new StructMaterial(0, sMat);
                            }

                            ShellType type = 0;
                            DA.GetData(count++, ref iShell);
                            try { type = (ShellType)iShell; } catch (Exception) { }
                            // A layered shell needs per-layer data that only ggCreateProp2dLayers
                            // collects, so this component refuses that type.
                            if (type == ShellType.ShellLayered)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Use dedicated component to nominate layers");
                                return;
                            }
                            double angle = 0;
                            DA.GetData(4, ref angle);
                            bool drill = false;
                            DA.GetData(5, ref drill);
                            // If input 6 is empty GetData does not assign, so bending keeps the
                            // membrane thickness; for example, thickness 150 gives bending 150.
                            double bending = thick;
                            DA.GetData(6, ref bending);
                            // Empty color and null modifiers are passed through to SAPShell when
                            // those inputs are not connected.
                            Color cl = System.Drawing.Color.Empty;
                            GH_Colour ghcl = null;
                            if (DA.GetData(7, ref ghcl))
                                cl = ghcl.Value;
                            SAPShell.PROP_SHELL_MOD ghshMod = null;
                            GH_ShellPropMod gsm2 = null;
                            if (DA.GetData(8, ref gsm2))
                                ghshMod = gsm2.Value;
                            SAPShell sap;
                            if (gsm != null)
                            {
                                // Thickness and bending are scaled from CAD units by the same
                                // factor; with 0.001, 150 becomes 0.15 for both.
                                sap = new SAPShell(sName, type, drill, gsm.Value, angle,
                                    thick * GGRhino.GGRhino.mScaleFromCAD, bending * GGRhino.GGRhino.mScaleFromCAD, cl, ghshMod);
                            }
                            else
                            {
                                // Name-only overload with a leading 0 argument, used when the
                                // material input was a string.
                                sap = new SAPShell(0, sName, type, drill, sMat, angle,
                                    thick * GGRhino.GGRhino.mScaleFromCAD, bending * GGRhino.GGRhino.mScaleFromCAD, cl, ghshMod);
                            }
                            // The design is set on the finished shell, so it is only present when
                            // input 9 supplied a GH_ShellDesign; otherwise mShellDesign is left as
                            // SAPShell sets it.
                            GH_ShellDesign gsd = null;
                            if (DA.GetData(9, ref gsd))
                                sap.mShellDesign = gsd.Value;
                            // Allocation happens after the design is attached, so the allocated
                            // shell carries the design.
                            mExistData.Add(pelnoVan.allocate2dProp(sap, iType));
                            GH_Struct2dProp gh2dp = new GH_Struct2dProp(sap);
                            DA.SetData(0, gh2dp);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported on the component with their stack trace and the output
                // stays empty.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Identifies this component in saved definitions; it must not change.
            get { return new Guid("6d207feb-2516-4351-9f8a-e1c3146feb43"); }
        }
    }
}
