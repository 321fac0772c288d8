using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadCase : IfcStructuralLoadGroup
	{
		internal IfcStructuralLoadCase() : base() { }
		public IfcStructuralLoadCase(IfcStructuralAnalysisModel sam, string name) : base(sam, name, IfcLoadGroupTypeEnum.LOAD_CASE) { }
		internal override string StepClassName(ReleaseVersion release) { return release == ReleaseVersion.IFC2x3 ? "IFCSTRUCTURALLOADGROUP" : base.StepClassName(release); }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release == ReleaseVersion.IFC2x3 ? "" : ",$"); }
	}
}
