using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create shell Property from nominated material Layers
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ggCreateProp2dLayers : ggCreateProp2dAbstract
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ggCreateProp2dLayers" /> class.
        /// </summary>
        public ggCreateProp2dLayers()
          : base(ggGH.mPref + "Create Shell Prop Layers", "ggSPL", "Create Shell Prop with Layers")
        {
        }

        /// <summary>
        /// Inputs are read back by index in SolveInstance, so their order is fixed: 0 name, 1
        /// layers, 2 colour, 3 modifiers.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("ShellLayers", "L", "Shell Layers", GH_ParamAccess.list);
            pManager.AddGenericParameter("Color", "C", "Color", GH_ParamAccess.item);
            pManager.AddGenericParameter("Modifiers", "M", "Modifiers", GH_ParamAccess.item);
            // Only colour and modifiers are optional; without a name or a layer list SolveInstance
            // produces no output.
            pManager[2].Optional = pManager[3].Optional = true;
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
                string sName = "";

                if (DA.GetData(0, ref sName))
                {
                    List<GH_ShellMaterialLayer> lLayer = new List<GH_ShellMaterialLayer>();
                    if (DA.GetDataList(1, lLayer))
                    {
                        // A connected but empty list still makes GetDataList succeed, so an empty
                        // layer list is rejected here.
                        if (lLayer.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sName + " : Must have at least one layer nominated");
                            return;
                        }
                        // Layer names must be unique within one property; the first repeated name
                        // stops the solve with an error naming it.
                        HashSet<string> lsName = new HashSet<string>();
                        foreach (GH_ShellMaterialLayer gh in lLayer)
                        {
                            if (!lsName.Add(gh.Value.Name))
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sName + " : Layer names must be unique, duplicate " + gh.Value.Name);
                                return;
                            }
                        }
                        // Color.Empty is passed on when no colour is supplied.
                        Color cl = System.Drawing.Color.Empty;
                        GH_Colour ghcl = null;
                        if (DA.GetData(2, ref ghcl))
                            cl = ghcl.Value;
                        SAPShell.PROP_SHELL_MOD ghshMod = null;
                        GH_ShellPropMod gsm = null;
                        if (DA.GetData(3, ref gsm))
                            ghshMod = gsm.Value;

                        // The shell is built from the unwrapped layer values in input order.
                        SAPShell sh = new SAPShell(sName, lLayer.ConvertAll(x => x.Value), cl, ghshMod);
                        // The property is recorded in mExistData with type 1, the same type the
                        // standard shell component passes.
                        mExistData.Add(pelnoVan.allocate2dProp(sh, 1));
                        GH_Struct2dProp gh2dp = new GH_Struct2dProp(sh);
                        DA.SetData(0, gh2dp);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure becomes an error on the component carrying the message and the stack
                // trace, instead of being thrown to the host.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("ea41f144-f646-4fac-8fc9-6f9fbaf23920"); }
        }
    }
}
