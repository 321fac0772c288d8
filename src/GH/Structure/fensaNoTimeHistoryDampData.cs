/*
 * Defines two small Grasshopper components that build damping data for time history load cases.
 * ggSAPTHDampingOverrides pairs a list of mode numbers with damping values into
 * SAPTimeHistoryDampOverrides, output as GH_ModalTimeHistoryConstantDampOverrides.
 * ggSAPTHInterpolatedDampData pairs a frequency or period list with damping values under a
 * DAMPTYPE choice, output as GH_ModalTimeHistoryInterpolatedDampingData. These output types are
 * the ones the modal time history load case component tests its inputs 8 and 9 against. Both
 * components report unequal list lengths as an error but still output the object.
 */
using System;
using System.Collections.Generic;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggSAPTHDampingOverrides : GH_Component
    {
        public ggSAPTHDampingOverrides() : base(ggGH.mPref + "TimeHistoryConstantDampOverrides", "ggIDDTH", "Constant Damping Overrides for Time History Load Cases", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Mode List", "M", "This is a list of modes for damping to be overriden", GH_ParamAccess.list);
            pManager.AddNumberParameter("Damp List", "D", "This is an array that includes the mass proportional damping coefficient.", GH_ParamAccess.list);
            // Both lists are optional, so an unconnected component outputs overrides built from
            // two empty lists.
            pManager[0].Optional = pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("TH Damp Overrides", "D", "Mode Damping Overrides Data for Time History Load Cases", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<int> modes = new List<int>();
            List<double> massDamps = new List<double>();
            DA.GetDataList(0, modes);
            DA.GetDataList(1, massDamps);
            // Modes and damping values pair by position: modes 1 and 3 with damping 0.02 and 0.04
            // give mode 1 → 0.02 and mode 3 → 0.04. Unequal counts raise an error, but
            // construction and output still follow.
            if (modes.Count != massDamps.Count)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "mode List and Damp List require the same number of Items");

            // Both lists go unchanged into the overrides object, which is then wrapped for output.
            GH_ModalTimeHistoryConstantDampOverrides ghinter = new GH_ModalTimeHistoryConstantDampOverrides(new SAPTimeHistoryDampOverrides( modes, massDamps));
            DA.SetData(0, ghinter);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{F96679D5-9D3A-47BC-81EB-C7EE2E90CA99}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
    /// <summary>
    /// Supplies the interpolated damping data that the modal time history load case accepts on its
    /// input 9, as the alternative to proportional damping data.
    /// </summary>
    public class ggSAPTHInterpolatedDampData : GH_Component
    {
        public ggSAPTHInterpolatedDampData() : base(ggGH.mPref + "TimeHistoryInterpolatedDampData", "ggIDDTH", "Interpolated Damping Data Options for Time History Load Cases", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] names = System.Enum.GetNames(typeof(SAPTimeHistoryInterpolatedData.DAMPTYPE));
            pManager.AddIntegerParameter("Damp Type", "T", "Damping Type: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // The cast to Param_Integer relies on index 0 being the Damp Type input registered
            // just above.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);

            pManager.AddNumberParameter("Freq or Period List", "F", "This is a list of frequencies or periods.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Damp List", "D", "This is an array that includes the mass proportional damping coefficient.", GH_ParamAccess.list);
            pManager[1].Optional = pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("TH Interpolated Damp", "D", "Interpolated Damping Data for Time History Load Cases", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int dType = 0;
            DA.GetData(0, ref dType);
            List<double> freqs = new List<double>();
            List<double> damps = new List<double>();
            DA.GetDataList(1, freqs);
            DA.GetDataList(2, damps);
            // A count mismatch only adds an error message; the data object below is still built
            // and output.
            if (freqs.Count != damps.Count || freqs.Count != damps.Count)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Freq List, Mass Damp List require the same number of Items");

            // dType is cast straight to DAMPTYPE; the two lists are stored as given, in their
            // input order.
            GH_ModalTimeHistoryInterpolatedDampingData ghinter = new GH_ModalTimeHistoryInterpolatedDampingData(new SAPTimeHistoryInterpolatedData((SAPTimeHistoryInterpolatedData.DAMPTYPE)dType, freqs, damps));
            DA.SetData(0, ghinter);
        }
        /// <summary>
        /// Defers entirely to base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("{C1A53247-FFF0-4AF8-A298-6E592C44D0F5}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
}
