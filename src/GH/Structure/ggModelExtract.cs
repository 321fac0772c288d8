/*
 * Grasshopper component that, when Active is true and a file name is given, passes that name to
 * pelnoVan.comExtract and outputs true, or reports the exception message as an error and outputs
 * false if the call throws. ClearData calls pelnoVan.comRemove before the base clear, so clearing
 * the component always undoes what the last extraction set up.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    public class ggModelExtract : GH_Component
    {
        public ggModelExtract() : base(ggGH.mPref + "OpenModelandExtract", "ggOM", "Open Model and Extract Model Objects",
            ggGH.mGHCat, ggGH.mGHSubCat + "Attributes") { }
        public override GH_Exposure Exposure
        { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("File Name", "F", "Filename", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Active", "A", "Active", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Success", "S", "Success", GH_ParamAccess.item);
        }
        /// <summary>
        /// The file name is read only after Active is read and found true; when Active is false or
        /// unreadable, no output is set and the file is not touched.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Boolean active = new GH_Boolean(false);
            if (DA.GetData(1, ref active))
            {
                if (active.Value)
                {
                    GH_String st = new GH_String("");
                    if (DA.GetData(0, ref st))
                    {
                        try { 
                        pelnoVan.comExtract(st.Value);
                        // The output is set to true only after comExtract returns without
                        // throwing.
                        DA.SetData(0, new GH_Boolean(true));
                        }
                        catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message); DA.SetData(0, new GH_Boolean(false)); }
                    }
                }
            }


        }

        /// <summary>
        /// Runs comRemove on every clear, whether or not an extraction succeeded.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.comRemove();
            base.ClearData();
        }

        /// <summary>
        /// Adds nothing to the base serialization.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        #region (de)serialization

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        { get { return new Guid("{CDC21060-BE1E-4e67-9FC4-CA9EC703240C}"); } }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        { get { return global::ZenviNia.Properties.Resources.GWAExtract; } }


        #endregion
    }
}
