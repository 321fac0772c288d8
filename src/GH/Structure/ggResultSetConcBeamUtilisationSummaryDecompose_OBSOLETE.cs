/*
 * A hidden Grasshopper component that unpacks a GH_ResultSetConcBeamUtilisationSummary into
 * fourteen outputs. Element IDs come out as a flat list. Location, then top, bottom, major shear
 * and the two torsion combination/area pairs, then error and warning messages each come out as a
 * tree with one branch per element. SolveInstance reads the single result set and writes the ID
 * list. It then fills eleven trees in one loop and the two message trees in a second loop. Each
 * tree is sent to the output whose target path built its branches, so branch i in every tree holds
 * data for mIDs[i].
 */
using Grasshopper.Kernel;
using System;
using System.Linq;
using System.Drawing;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Grasshopper.Kernel.Data;

using Results = ZenviNia.Structure.Results;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Splits one concrete beam utilisation result set into per-element lists and per-location
    /// trees.
    /// </summary>
    public class ggResultSetConcBeamUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        /// <summary>
        /// The full name is the plugin prefix plus a fixed suffix, and the component is filed under
        /// the "Verify" subcategory.
        /// </summary>
        public ggResultSetConcBeamUtilisationSummaryDecompose_OBSOLETE() : base(ggGH.mPref + "DecomposeResultSetConcBeamDesignSummary", "ggRDCB", "Decompose Concrete Beam Design Utilisation Summary set results", ggGH.mGHCat, ggGH.mGHSubCat + "Verify") { }

        public override GH_Exposure Exposure
        {
            // Hidden exposure keeps the component off the ribbon, while definitions that already
            // contain it can still load it through its GUID.
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Item access means each solve handles exactly one result set.
            pManager.AddGenericParameter("Result Set", "R", "Set Results of 1d Elements", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output indices 0 to 13 follow registration order, and SolveInstance writes to them
            // by position. Inserting or removing an output shifts every later index used below.
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddNumberParameter("Location", "L", "The distance from the I-end of the frame object to the location where the results are reported", GH_ParamAccess.tree);
            pManager.AddTextParameter("Top Combo", "TC", "This is an array that includes the name of the design combination for which the controlling top longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Top Area", "TA", "This is an array that includes the total top longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("Bot Combo", "BC", "This is an array that includes the name of the design combination for which the controlling bottom longitudinal rebar area for flexure occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Bot Area", "TA", "This is an array that includes the total bottom longitudinal rebar area required for the flexure at the specified location. It does not include the area of steel required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("VMajor Combo", "VC", "This is an array that includes the name of the design combination for which the controlling shear occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("VMajor Area", "VA", "This is an array that includes the required area of transverse shear reinforcing per unit length along the frame object for shear at the specified location. [L2/L]", GH_ParamAccess.tree);
            pManager.AddTextParameter("TL Combo", "TLC", "This is an array that includes the name of the design combination for which the controlling longitudinal rebar area for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object). ", GH_ParamAccess.tree);
            pManager.AddNumberParameter("TL Area", "TLA", "This is an array that includes the total longitudinal rebar area required for torsion. [L2]", GH_ParamAccess.tree);
            pManager.AddTextParameter("TT Combo", "TTC", "This is an array that includes the name of the design combination for which the controlling transverse reinforcing for torsion occurs. A combination name followed by (Sp) indicates that the design loads were obtained by applying special, code-specific, multipliers to all or part of the specified design load combination, or that the design was based on the capacity of other objects (or other design locations for the same object).", GH_ParamAccess.tree);
            pManager.AddNumberParameter("TT Area", "TTA", "This is an array that includes the required area of transverse torsional shear reinforcing per unit length along the frame object for torsion at the specified location. [L2/L] ", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Summary", "Ë", "includes the design error messages for the frame object", GH_ParamAccess.tree);
            pManager.AddTextParameter("Error Warning", "W", "includes the design warning messages for the frame object", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetConcBeamUtilisationSummary gg = null;
            // When no result set is supplied, GetData returns false and no output is written.
            if (DA.GetData(0, ref gg))
            {
                Results.SAPResultsSetConcBeamUtilisationSummary res = gg.Value;
                // The ID list fixes element order, and every tree below uses the same index i for
                // its branches.
                DA.SetDataList(0, res.mIDs);

                // Eleven trees alternate between number and string types to match outputs 1 to 11,
                // starting with numeric locations.
                GH_Structure<GH_Number> oGH_Structure = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure2 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure3 = new GH_Structure<GH_Number>();    
                GH_Structure<GH_String> oGH_Structure4 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure5 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure6 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure7 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure8 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure9 = new GH_Structure<GH_Number>();
                GH_Structure<GH_String> oGH_Structure10 = new GH_Structure<GH_String>();
                GH_Structure<GH_Number> oGH_Structure11 = new GH_Structure<GH_Number>();
                // Every per-element array must have an entry for each index below mIDs.Count, or
                // indexing it throws before any tree is set.
                for (int i = 0; i < res.mIDs.Count; i++)
                {
                    // Each branch path is the output's target path with the element index
                    // appended. For IDs [12, 40] with target path {0}, element 40's locations form
                    // branch {0;1}.
                    oGH_Structure.AppendRange(res.mLocation[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(1).AppendElement(i));
                    oGH_Structure2.AppendRange(res.mTopCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(2).AppendElement(i));
                    oGH_Structure3.AppendRange(res.mTopArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(3).AppendElement(i));
                    oGH_Structure4.AppendRange(res.mBotCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(4).AppendElement(i));
                    oGH_Structure5.AppendRange(res.mBotArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(5).AppendElement(i));
                    oGH_Structure6.AppendRange(res.mVmajorCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(6).AppendElement(i));
                    oGH_Structure7.AppendRange(res.mVmajorArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(7).AppendElement(i));
                    oGH_Structure8.AppendRange(res.mTLCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(8).AppendElement(i));
                    oGH_Structure9.AppendRange(res.mTLArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(9).AppendElement(i));
                    oGH_Structure10.AppendRange(res.mTTCombo[i].ConvertAll(x => new GH_String(x)), DA.ParameterTargetPath(10).AppendElement(i));
                    oGH_Structure11.AppendRange(res.mTTArea[i].ConvertAll(x => new GH_Number(x)), DA.ParameterTargetPath(11).AppendElement(i));
                }
                // Each tree is assigned to the same output index whose target path it used, so the
                // branch paths line up with that output.
                DA.SetDataTree(1, oGH_Structure);
                DA.SetDataTree(2, oGH_Structure2);
                DA.SetDataTree(3, oGH_Structure3);
                DA.SetDataTree(4, oGH_Structure4);
                DA.SetDataTree(5, oGH_Structure5);
                DA.SetDataTree(6, oGH_Structure6);
                DA.SetDataTree(7, oGH_Structure7);
                DA.SetDataTree(8, oGH_Structure8);
                DA.SetDataTree(9, oGH_Structure9);
                DA.SetDataTree(10, oGH_Structure10);
                DA.SetDataTree(11, oGH_Structure11);

                // The two base paths are read once before the loop. AppendElement returns a new
                // path, so the base paths stay unchanged across iterations.
                Grasshopper.Kernel.Data.GH_Path ggGH_Path = DA.ParameterTargetPath(12);
                Grasshopper.Kernel.Data.GH_Path ggGH_Path2 = DA.ParameterTargetPath(13);
                GH_Structure<GH_String> oGH_Structure12 = new GH_Structure<GH_String>();     
                GH_Structure<GH_String> oGH_Structure13 = new GH_Structure<GH_String>();
                // This second pass walks the elements in the same order, so message branch i
                // matches ID i and branch i of the other trees.
                for (int i = 0; i < res.mIDs.Count; i++)
                {
                    // Error and warning messages are converted one string per item, so an element
                    // with several messages gets a branch with several items.
                    oGH_Structure12.AppendRange(res.mErrorSummary[i].ConvertAll(x => new GH_String(x)), ggGH_Path.AppendElement(i));
                    oGH_Structure13.AppendRange(res.mWarningSummary[i].ConvertAll(x => new GH_String(x)), ggGH_Path2.AppendElement(i));
                }
                // The message trees go to the last two outputs, 12 and 13.
                DA.SetDataTree(12, oGH_Structure12);
                DA.SetDataTree(13, oGH_Structure13);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only base component data is serialised; this component stores no settings of its
            // own.
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            // Saved definitions find this component by its GUID, so the value must not change even
            // though the component is hidden.
            get { return new Guid("{9BD3CBC8-6C72-496A-A815-F958B614F5A7}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // The icon reuses the shared beam attribute bitmap resource.
                return ZenviNia.Properties.Resources.BeamAttribute;
            }
        }
    }
}
