/*
 * Gives each response-analysis settings object its own Grasshopper goo wrapper: frequency options,
 * damping data, applied loads for PSD, steady-state and modal time-history cases, and modal
 * time-history damping overrides, interpolated damping and proportional damping. Every wrapper
 * follows one pattern: a default constructor that builds a fresh value, a copy constructor that
 * Duplicate uses, a constructor taking the raw value, and fixed display strings. None of them
 * overrides Read or Write, so persistence is whatever GH_Goo does by default. IsValid is always
 * true whatever the value holds.
 */
using Rhino.Geometry;

using ZenviNia.Structure.SAP;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Documentation;

using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;

using GH = Grasshopper.Kernel;
using Rhino;
using Grasshopper.Kernel.Special;
using Grasshopper.GUI.Gradient;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps the frequency data used by response analyses; the display strings are fixed and say
    /// nothing about the wrapped values.
    /// </summary>
    public class GH_FrequencyOptions : GH_Goo<SAPResponseAnalysisFrequencyData>
    {
        public GH_FrequencyOptions() : base() { Value = new SAPResponseAnalysisFrequencyData(); }
        /// <summary>
        /// Used by Duplicate; it assigns ba.Value to the new wrapper and performs no cloning of its
        /// own.
        /// </summary>
        public GH_FrequencyOptions(GH_FrequencyOptions ba) : base() { Value = ba.Value; }
        public GH_FrequencyOptions(SAPResponseAnalysisFrequencyData ba) : base() { Value = ba; }
        public override string ToString() { return "SAPAnalysisFrequnecyOptions"; }
        public override IGH_Goo Duplicate() { return new GH_FrequencyOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPFrequencyOptions"; } }
        public override string TypeName { get { return "SAPFrequencyOptions"; } }
    }
    /// <summary>
    /// Holds the damping value through its base type SAPResponseAnalysisDamping, so an instance of
    /// any subclass can be wrapped.
    /// </summary>
    public class GH_DampingData : GH_Goo<SAPResponseAnalysisDamping>
    {
        /// <summary>
        /// The default is an interpolated damping object stored under the base damping type; this
        /// assignment compiles only because SAPResponseAnalysisInterpolatedData is assignable to
        /// SAPResponseAnalysisDamping.
        /// </summary>
        public GH_DampingData() : base() { Value = new SAPResponseAnalysisInterpolatedData(); }
        public GH_DampingData(GH_DampingData ba) : base() { Value = ba.Value; }
        public GH_DampingData(SAPResponseAnalysisDamping ba) : base() { Value = ba; }
        public override string ToString() { return "SAPDampingData"; }
        public override IGH_Goo Duplicate() { return new GH_DampingData(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPDampingData"; } }
        public override string TypeName { get { return "SAPDampingData"; } }
    }
    /// <summary>
    /// This wrapper and the next two all hold the same SAPResponseAnalysisAppliedLoad type. Giving
    /// each loading kind its own goo class lets code that checks the wrapper type tell PSD,
    /// steady-state and modal time-history loading apart, even though the payload class is
    /// identical.
    /// </summary>
    public class GH_PSDAppliedLoading : GH_Goo<SAPResponseAnalysisAppliedLoad>
    {
        /// <summary>
        /// Starts from a fresh SAPResponseAnalysisAppliedLoad, so two default-constructed wrappers
        /// never share one load object.
        /// </summary>
        public GH_PSDAppliedLoading() : base() { Value = new SAPResponseAnalysisAppliedLoad(); }
        public GH_PSDAppliedLoading(GH_PSDAppliedLoading ba) : base() { Value = ba.Value; }
        public GH_PSDAppliedLoading(SAPResponseAnalysisAppliedLoad ba) : base() { Value = ba; }
        public override string ToString() { return "SAPPSDAppliedLoading"; }
        public override IGH_Goo Duplicate() { return new GH_PSDAppliedLoading(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPPSDAppliedLoading"; } }
        public override string TypeName { get { return "SAPPSDAppliedLoading"; } }
    }
    /// <summary>
    /// Same payload as GH_PSDAppliedLoading; only the wrapper type and the display strings differ.
    /// </summary>
    public class GH_SteadyStateAppliedLoading : GH_Goo<SAPResponseAnalysisAppliedLoad>
    {
        public GH_SteadyStateAppliedLoading() : base() { Value = new SAPResponseAnalysisAppliedLoad(); }
        public GH_SteadyStateAppliedLoading(GH_SteadyStateAppliedLoading ba) : base() { Value = ba.Value; }
        public GH_SteadyStateAppliedLoading(SAPResponseAnalysisAppliedLoad ba) : base() { Value = ba; }
        public override string ToString() { return "SAPSteadyStateAppliedLoading"; }
        public override IGH_Goo Duplicate() { return new GH_SteadyStateAppliedLoading(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPSteadyStateAppliedLoading"; } }
        public override string TypeName { get { return "SAPSteadyStateAppliedLoading"; } }
    }
    /// <summary>
    /// Third wrapper over SAPResponseAnalysisAppliedLoad; it differs from the PSD and steady-state
    /// wrappers only in its type and strings.
    /// </summary>
    public class GH_ModalTimeHistoryAppliedLoading : GH_Goo<SAPResponseAnalysisAppliedLoad>
    {
        public GH_ModalTimeHistoryAppliedLoading() : base() { Value = new SAPResponseAnalysisAppliedLoad(); }
        public GH_ModalTimeHistoryAppliedLoading(GH_ModalTimeHistoryAppliedLoading ba) : base() { Value = ba.Value; }
        public GH_ModalTimeHistoryAppliedLoading(SAPResponseAnalysisAppliedLoad ba) : base() { Value = ba; }
        public override string ToString() { return "SAPModalTimeHistoryAppliedLoading"; }
        public override IGH_Goo Duplicate() { return new GH_ModalTimeHistoryAppliedLoading(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPModalTimeHistoryAppliedLoading"; } }
        public override string TypeName { get { return "SAPModalTimeHistoryAppliedLoading"; } }
    }

    /// <summary>
    /// Wraps damping overrides for modal time-history analysis; the default value comes from the
    /// parameterless SAPTimeHistoryDampOverrides constructor.
    /// </summary>
    public class GH_ModalTimeHistoryConstantDampOverrides : GH_Goo<SAPTimeHistoryDampOverrides>
    {
        public GH_ModalTimeHistoryConstantDampOverrides() : base() { Value = new SAPTimeHistoryDampOverrides(); }
        public GH_ModalTimeHistoryConstantDampOverrides(GH_ModalTimeHistoryConstantDampOverrides ba) : base() { Value = ba.Value; }
        public GH_ModalTimeHistoryConstantDampOverrides(SAPTimeHistoryDampOverrides ba) : base() { Value = ba; }
        public override string ToString() { return "SAPModalTimeHistoryDampOverrides"; }
        public override IGH_Goo Duplicate() { return new GH_ModalTimeHistoryConstantDampOverrides(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPModalTimeHistoryDampOverrides"; } }
        public override string TypeName { get { return "SAPModalTimeHistoryDampOverrides"; } }
    }
    /// <summary>
    /// Wraps interpolated damping data for modal time-history analysis. Unlike GH_DampingData, it
    /// holds the concrete SAPTimeHistoryInterpolatedData type, so only that class or a subclass of
    /// it can be wrapped.
    /// </summary>
    public class GH_ModalTimeHistoryInterpolatedDampingData : GH_Goo<SAPTimeHistoryInterpolatedData>
    {
        public GH_ModalTimeHistoryInterpolatedDampingData() : base() { Value = new SAPTimeHistoryInterpolatedData(); }
        public GH_ModalTimeHistoryInterpolatedDampingData(GH_ModalTimeHistoryInterpolatedDampingData ba) : base() { Value = ba.Value; }
        public GH_ModalTimeHistoryInterpolatedDampingData(SAPTimeHistoryInterpolatedData ba) : base() { Value = ba; }
        public override string ToString() { return "SAPPSDInterpolatedDampingData"; }
        public override IGH_Goo Duplicate() { return new GH_ModalTimeHistoryInterpolatedDampingData(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPModalTimeHistoryInterpolatedDampingData"; } }
        public override string TypeName { get { return "SAPModalTimeHistoryInterpolatedDampingData"; } }
    }
    /// <summary>
    /// Wraps proportional damping for modal time-history analysis, again with the concrete
    /// SAPTimeHistoryDampProportional type as the value.
    /// </summary>
    public class GH_ModalTimeHistoryProportionalDampingData : GH_Goo<SAPTimeHistoryDampProportional>
    {
        public GH_ModalTimeHistoryProportionalDampingData() : base() { Value = new SAPTimeHistoryDampProportional(); }
        public GH_ModalTimeHistoryProportionalDampingData(GH_ModalTimeHistoryProportionalDampingData ba) : base() { Value = ba.Value; }
        /// <summary>
        /// Wraps the given object as it is; a null argument is accepted and IsValid still reports
        /// true.
        /// </summary>
        public GH_ModalTimeHistoryProportionalDampingData(SAPTimeHistoryDampProportional ba) : base() { Value = ba; }
        public override string ToString() { return "SAPPSDProportionalDampingData"; }
        public override IGH_Goo Duplicate() { return new GH_ModalTimeHistoryProportionalDampingData(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPModalTimeHistoryProportionalDampingData"; } }
        public override string TypeName { get { return "SAPModalTimeHistoryProportionalDampingData"; } }
    }
}
