/*
 * Wraps a SAP interpolated response-analysis data object as a Grasshopper goo value so components
 * can pass it along, with fixed display and type names.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;

namespace ZenviNia.GH.Structure
{
  public class GH_InterpolatedDampingData : GH_Goo<ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData>
  {
    public GH_InterpolatedDampingData() {  Value = new ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData(); }
    /// <summary>
    /// Takes the other wrapper's Value as it is; Duplicate relies on this constructor.
    /// </summary>
    public GH_InterpolatedDampingData(GH_InterpolatedDampingData ba) { Value = ba.Value; }
    public GH_InterpolatedDampingData(ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData ba) { Value = ba; }
    public override string ToString() { return "SAPInterpolatedDampingData"; }
    public override IGH_Goo Duplicate() { return new GH_InterpolatedDampingData(this); }
    /// <summary>
    /// Reports valid for any wrapped value, including a null passed to the constructor below.
    /// </summary>
    public override bool IsValid { get { return true; } }
    public override string TypeDescription { get { return "SAPInterpolatedDampingData"; } }
    public override string TypeName { get { return "SAPInterpolatedDampingData"; } }
  }
}
