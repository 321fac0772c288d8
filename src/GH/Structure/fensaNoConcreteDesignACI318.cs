/*
 * Two Grasshopper components that gather concrete frame design settings from their inputs into one
 * Design.SAPDesignConcreteACI318 object and output it wrapped in GH_DesignCode.
 * RegisterInputParams fixes the order of the inputs, and SolveInstance reads them back by those
 * same integer positions, so the two methods must always be changed together. Each solve first
 * reads the version. Only when that input gives a value does it build the design code from the
 * version and the optional overwrite list, copy the remaining inputs into the object's public
 * fields, and emit it. The second class takes a shorter input list without the BC capacity ratio,
 * Omega0 and ICC_ESR inputs, and it is hidden from the toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using Rhino.Geometry;
using Rhino.UI;

using ZenviNia.Structure;
using static ZenviNia.Structure.Design.SAPDesignConcreteACI318;
using Design = ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    /// @cond
#pragma warning disable 1591

    public class fensaNoDesignConcreteACI318 : ggGHCompStructureDesign
    {
        /// <summary>
        /// Passes the shared prefix plus name, the nickname and the description to the base
        /// component. The hidden class below uses the same name and nickname, so the two are told
        /// apart only by ComponentGuid and Exposure.
        /// </summary>
        public fensaNoDesignConcreteACI318() : base(ggGH.mPref + "ConcreteDesignACI318", "ggCDACI318",
                "Concrete Fram Design ACI318")
        { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // The single output at index 0 is the value SolveInstance writes with SetData(0, ...).
            pManager.AddGenericParameter("Design Code", "D", "Concrete Design Code ACI318 2", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure
        {
            // senary places the component in the sixth section of its toolbar panel.
            get { return GH_Exposure.senary; }
        }

        /// <summary>
        /// The order of registration sets the indices read in SolveInstance: 0 version, 1–2
        /// interaction counts, 3–4 flags, 5 seismic category, 6–17 numeric factors and the ICC_ESR
        /// flag, 18 multi-response, 19 overwrites. Inserting an input shifts every later index,
        /// including the pManager[...] lookups below.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            Design.SAPDesignConcreteACI318.Version ver = Design.SAPDesignConcreteACI318.Version.year2014;
            // The version input is an integer whose default is the integer value of year2014. The
            // member names are summarised into the description and attached to the input as its
            // choices.
            string[] sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.Version));
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)ver);
            // pManager[0] must be the version input just added, because the cast to Param_Integer
            // relies on AddIntegerParameter having created it.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sNames);
            // These limits are not enforced at registration. SolveInstance only warns when they
            // are broken and still stores the value.
            pManager.AddIntegerParameter("No Interaction Curves", "IC", "Number of interaction curves. Value >= 4 and divisible by 4", GH_ParamAccess.item, 24);
            pManager.AddIntegerParameter("No Interaction Points", "IP", "Number of interaction Points. Value >= 5 and odd", GH_ParamAccess.item, 11);
            pManager.AddBooleanParameter("Consider Min Ecc", "E", "Consider Minimum Eccentricity", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("DesignForBCCapacityRatio", "BC", "Design For BC Capacity Ratio", GH_ParamAccess.item, false);

            sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.SeismicCategory));
            pManager.AddIntegerParameter("Seismic Design Cat", "S", "Seismic Design Category:" + ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)Design.SAPDesignConcreteACI318.SeismicCategory.CategoryF);
            // Index 5 is the seismic category input, since four inputs were added after the
            // version.
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, sNames);
            
            pManager.AddNumberParameter("Design System Omega0", "O", "Design System Omega0", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Design System Rho", "R", "Design System Rho", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Design System Sds", "S", "Design System Rho", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("ICC_ESR 2017", "E", "Consider ICC_ESR 2017", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Phi Tension Controlled", "T", "Phi tension controlled value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Comp Control Tied", "CT", "Phi compression controlled tied value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Comp Control Spiral", "CS", "Phi compression controlled spiral value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Shear Torsion", "S", "Phi shear and/or torsion value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Shear Seismic", "SS", "Phi shear seismic", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Joint Shear", "JS", "Phi joint shear", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Pattern LL Factor", "P", "Pattern Live Load Factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Utilization Factor Limit", "U", "Utilization Factor Limit", GH_ParamAccess.item, 0);
            sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse"+ ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)Design.SAPDesignConcreteACI318.MultiResponse.SRSS);
            // Index 18 must stay the MultiResponse input. The inputs registered before it fix this
            // position, so adding or removing one of them means changing this index.
            ggGHBasic.setIntParameterWithEnum(pManager[18] as Param_Integer, sNames);
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            // Only the overwrite list is optional, so leaving it unconnected does not block the
            // solve. Every other input has a default.
            pManager[19].Optional = true;
        }

        /// <summary>
        /// Builds one design code per solve iteration. If the version input gives no value, nothing
        /// is written to the output for that iteration.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iver = 0;
            if (DA.GetData(0, ref iver))
            {
                Design.SAPDesignConcreteACI318.Version ver = Design.SAPDesignConcreteACI318.Version.year2014;
                try
                {
                    // Casting an int to an enum does not check the value, so a number with no
                    // matching member is kept as that raw number.
                    ver = (Design.SAPDesignConcreteACI318.Version)iver;
                }
                catch (Exception) { }
                // The error is reported but the solve carries on, so a year2014 design code is
                // still built and output.
                if (ver == Design.SAPDesignConcreteACI318.Version.year2014)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX ACI318_14 Not Supported by SAP.");
                List<GH_SAPDesignConcreteACI318DesignOverWrites> olist = new List<GH_SAPDesignConcreteACI318DesignOverWrites>();
                // Index 19 is the optional overwrite list. When nothing is connected, the list
                // stays empty and the constructor receives an empty list.
                DA.GetDataList(19, olist);
                // ConvertAll unwraps each Grasshopper wrapper to its Value, so the design code
                // receives the underlying overwrite objects rather than the wrappers.
                Design.SAPDesignConcreteACI318 desCode = new Design.SAPDesignConcreteACI318(ver, olist.ConvertAll(x => x.Value));

                // These starting values are used only if the inputs give no data. Normally they
                // are replaced by the inputs' registered defaults, 24 and 11.
                int intcur = 4, intpts = 5;
                DA.GetData(1, ref intcur);
                // Example: 24 passes because 24 % 4 == 0. 10 warns because 10 % 4 == 2, and 0
                // warns because it is below 4. The value is assigned in every case.
                if (intcur < 4 || intcur % 4 != 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Curve number should >= 4 and divisable by 4");
                DA.GetData(2, ref intpts);
                // Example: 11 passes. 8 warns because it is even, and 3 warns because it is below
                // 5, even though it is odd.
                if (intpts < 5 || intpts % 2 == 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Points number should >= 5 and odd");
                desCode.mInteractionCurves = intcur; desCode.mInteractionPoints = intpts;
                // Passing the field by ref lets GetData write the boolean straight into the design
                // code, with no local variable in between.
                DA.GetData(3, ref desCode.mMinimumEccentricity);
                DA.GetData(4, ref desCode.mDesignForBCCapacityRatio);

                // iver is reused for the seismic category. If this input gives nothing, the branch
                // is skipped and the version number left in iver is never applied.
                if (DA.GetData(5, ref iver))
                {
                    try
                    {
                        desCode.mSeismicCategory = (Design.SAPDesignConcreteACI318.SeismicCategory)iver;
                    }
                    catch (Exception) { }
                }
                // Indices 6 to 17 map one to one onto the fields below, in the order the inputs
                // were registered.
                DA.GetData(6, ref desCode.mDesignSystemOmega0);
                DA.GetData(7, ref desCode.mDesignSystemRho);
                DA.GetData(8, ref desCode.mDesignSytemSds);
                DA.GetData(9, ref desCode.mConsiderICC_ESR2017);
                DA.GetData(10, ref desCode.mPhiTensionControlled);
                DA.GetData(11, ref desCode.mPhiCompressionControlledTied);
                DA.GetData(12, ref desCode.mPhiCompressionControlledSpiral);
                DA.GetData(13, ref desCode.mPhiShearTorsion);
                DA.GetData(14, ref desCode.mPhiShearSeismic);
                DA.GetData(15, ref desCode.mPhiJointShear);
                DA.GetData(16, ref desCode.mPatternLiveLoadFactor);
                DA.GetData(17, ref desCode.mUtilizationFactor);

                // iver is reused a third time. The same skip-on-no-data rule applies to the
                // multi-response choice.
                if (DA.GetData(18, ref iver))
                {
                    try
                    {
                        desCode.mMultiResponse = (Design.SAPDesignConcreteACI318.MultiResponse)iver;
                    }
                    catch (Exception) { }
                }
                // Wraps the design code so it can travel through generic Grasshopper parameters to
                // other components.
                DA.SetData(0, new GH_DesignCode(desCode));
            }
        }

        public override Guid ComponentGuid
        {
            // Grasshopper identifies the component by this GUID in saved definitions, so changing
            // it stops existing files from finding this component.
            get { return new Guid("cd8f5f3a-120b-4748-953e-23b982db0420"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return (Properties.Resources.props); }
        }
    }

    /// <summary>
    /// A hidden variant with a shorter input list and its own GUID. Definitions that reference this
    /// GUID can still load it, so its input order must stay as registered.
    /// </summary>
    public class fensaNoDesignConcreteACI318_OBSOLETE : ggGHCompStructureDesign
    {
        public fensaNoDesignConcreteACI318_OBSOLETE() : base(ggGH.mPref + "ConcreteDesignACI318", "ggCDACI318",
                "Concrete Fram Design ACI318")
        { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Concrete Design Code ACI318 2", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure
        {
            // hidden keeps the component out of the toolbar while still letting definitions that
            // use its GUID open it.
            get { return GH_Exposure.hidden; }
        }

        /// <summary>
        /// Indices: 0 version, 1–2 interaction counts, 3 minimum eccentricity, 4 seismic category,
        /// 5–14 numeric factors, 15 multi-response, 16 overwrites. SolveInstance reads these same
        /// positions.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            Design.SAPDesignConcreteACI318.Version ver = Design.SAPDesignConcreteACI318.Version.year2014;
            string[] sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.Version));
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)ver);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sNames);
            pManager.AddIntegerParameter("No Interaction Curves", "IC", "Number of interaction curves. Value >= 4 and divisible by 4", GH_ParamAccess.item, 24);
            pManager.AddIntegerParameter("No Interaction Points", "IP", "Number of interaction Points. Value >= 5 and odd", GH_ParamAccess.item, 11);
            pManager.AddBooleanParameter("Consider Min Ecc", "E", "Consider Minimum Eccentricity", GH_ParamAccess.item, true);

            sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.SeismicCategory));
            pManager.AddIntegerParameter("Seismic Design Cat", "S", "Seismic Design Category:" + ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)Design.SAPDesignConcreteACI318.SeismicCategory.CategoryF);
            // Index 4 here, one lower than in the class above, because the BC capacity ratio flag
            // is absent.
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, sNames);

            pManager.AddNumberParameter("Design System Rho", "R", "Design System Rho", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Design System Sds", "S", "Design System Sds", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Tension Controlled", "T", "Phi tension controlled value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Comp Control Tied", "CT", "Phi compression controlled tied value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Comp Control Spiral", "CS", "Phi compression controlled spiral value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Shear Torsion", "S", "Phi shear and/or torsion value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Shear Seismic", "SS", "Phi shear seismic", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Joint Shear", "JS", "Phi joint shear", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Pattern LL Factor", "P", "Pattern Live Load Factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Utilization Factor Limit", "U", "Utilization Factor Limit", GH_ParamAccess.item, 0);
            sNames = Enum.GetNames(typeof(Design.SAPDesignConcreteACI318.MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(sNames),
                GH_ParamAccess.item, (int)Design.SAPDesignConcreteACI318.MultiResponse.SRSS);
            // Index 15 for MultiResponse, because Omega0 and the ICC_ESR flag are also absent from
            // this variant.
            ggGHBasic.setIntParameterWithEnum(pManager[15] as Param_Integer, sNames);
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            pManager[16].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iver = 0;
            if (DA.GetData(0, ref iver))
            {
                // The cast below replaces this starting value with the input's integer, whose
                // registered default is the integer value of year2014.
                Design.SAPDesignConcreteACI318.Version ver = Design.SAPDesignConcreteACI318.Version.year2019;
                try
                {
                    ver = (Design.SAPDesignConcreteACI318.Version)iver;
                }
                catch (Exception) { }
                if (ver == Design.SAPDesignConcreteACI318.Version.year2014)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX ACI318_14 Not Supported by SAP.");
                List<GH_SAPDesignConcreteACI318DesignOverWrites> olist = new List<GH_SAPDesignConcreteACI318DesignOverWrites>();
                // Index 16 here, not 19, because three inputs are absent from this variant.
                DA.GetDataList(16, olist);
                Design.SAPDesignConcreteACI318 desCode = new Design.SAPDesignConcreteACI318(ver, olist.ConvertAll(x => x.Value));

                int intcur = 4, intpts = 5;
                DA.GetData(1, ref intcur);
                if (intcur < 4 || intcur % 4 != 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Curve number should >= 4 and divisable by 4");
                DA.GetData(2, ref intpts);
                if (intpts < 5 || intpts % 2 == 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Points number should >= 5 and odd");
                desCode.mInteractionCurves = intcur; desCode.mInteractionPoints = intpts;
                DA.GetData(3, ref desCode.mMinimumEccentricity);

                // The seismic category sits at index 4, and iver is reused the same way as in the
                // class above.
                if (DA.GetData(4, ref iver))
                {
                    try
                    {
                        desCode.mSeismicCategory = (Design.SAPDesignConcreteACI318.SeismicCategory)iver;
                    }
                    catch (Exception) { }
                }
                // Indices 5 to 14 follow this variant's registration order, so
                // mDesignSystemOmega0, mDesignForBCCapacityRatio and mConsiderICC_ESR2017 are
                // never set here.
                DA.GetData(5, ref desCode.mDesignSystemRho);
                DA.GetData(6, ref desCode.mDesignSytemSds);
                DA.GetData(7, ref desCode.mPhiTensionControlled);
                DA.GetData(8, ref desCode.mPhiCompressionControlledTied);
                DA.GetData(9, ref desCode.mPhiCompressionControlledSpiral);
                DA.GetData(10, ref desCode.mPhiShearTorsion);
                DA.GetData(11, ref desCode.mPhiShearSeismic);
                DA.GetData(12, ref desCode.mPhiJointShear);
                DA.GetData(13, ref desCode.mPatternLiveLoadFactor);
                DA.GetData(14, ref desCode.mUtilizationFactor);

                if (DA.GetData(15, ref iver))
                {
                    try
                    {
                        desCode.mMultiResponse = (Design.SAPDesignConcreteACI318.MultiResponse)iver;
                    }
                    catch (Exception) { }
                }
                // Output is the same wrapped design code type as the visible component produces.
                DA.SetData(0, new GH_DesignCode(desCode));
            }
        }

        public override Guid ComponentGuid
        {
            // A different GUID from the visible class, so both can exist in a definition and be
            // told apart when it is loaded.
            get { return new Guid("{AD211186-40D7-4B28-AB5D-AA3DED6DBD5D}"); }
        }
        
        protected override System.Drawing.Bitmap Icon
        {
            get { return (Properties.Resources.props); }
        }
    }
#pragma warning restore 1591
    /// @endcond
}
