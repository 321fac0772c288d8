/*
 * Collects a frequency unit choice and three parallel lists into a
 * SAPResponseAnalysisInterpolatedData, wrapped as GH_DampingData for the steady state and PSD load
 * cases. The unit is an integer input tied to the FREQUENCYUNITS enum names. The three lists are
 * meant to align item by item, and a mismatch is reported as an error.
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
    public class fensaNoInterpolatedDampData : GH_Component
    {
        public fensaNoInterpolatedDampData() : base(ggGH.mPref + "DampingInterpolated", "ggDI", "Interpolated Damping Data Options for PSD and Steady State Load Cases", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] names = System.Enum.GetNames(typeof(SAPResponseAnalysisInterpolatedData.FREQUENCYUNITS));
            pManager.AddIntegerParameter("Frequency Unit", "U", "Frequency Unit: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // The cast to Param_Integer relies on index 0 being the integer input registered just
            // above.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);

            pManager.AddNumberParameter("Freq List", "F", "This is an array of frequencies. The frequency is either in Hz or RPM depending on the value of HysIntFreqUnits", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mass Damp List", "D", "This is an array that includes the mass proportional damping coefficient.", GH_ParamAccess.list);
            pManager.AddNumberParameter("Mass Stiff List", "S", "This is an array that includes the stiffness proportional damping coefficient.", GH_ParamAccess.list);
            // All three lists are optional, so each may arrive empty.
            pManager[2].Optional = pManager[3].Optional = pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Damping", "D", "Interpolated Damping Data for Steady State and PSD Load Cases", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int itsUnits = 0;
            DA.GetData(0, ref itsUnits);
            List<double> freqs = new List<double>();
            List<double> massDamps = new List<double>();
            List<double> massStiffs = new List<double>();
            DA.GetDataList(1, freqs);
            DA.GetDataList(2, massDamps);
            DA.GetDataList(3, massStiffs);
            // The count check only raises a message; the data object is still built and output.
            // For example, 3 frequencies with 2 mass damping values produce an error and an output
            // holding the uneven lists.
            if (freqs.Count != massDamps.Count || freqs.Count != massStiffs.Count)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Freq List, Mass Damp List and Mass Stiff List require the same number of Items");

            // itsUnits is cast straight to FREQUENCYUNITS, so the stored unit is whatever integer
            // arrived.
            GH_DampingData ghData = new GH_DampingData(new SAPResponseAnalysisInterpolatedData((SAPResponseAnalysisInterpolatedData.FREQUENCYUNITS)itsUnits, freqs, massDamps, massStiffs));
            DA.SetData(0, ghData);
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
            get { return new Guid("{D7F54FD9-B4A9-4CE8-8EBD-0349EAC750E3}"); }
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
