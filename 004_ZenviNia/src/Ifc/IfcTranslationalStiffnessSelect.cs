using System;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Rigid (true), free (false) or a spring of the given linear stiffness.
	[Serializable]
	public class IfcTranslationalStiffnessSelect
	{
		public bool Rigid = false;
		public double Stiffness = double.NaN;
		public IfcTranslationalStiffnessSelect(bool rigid) { Rigid = rigid; }
		public IfcTranslationalStiffnessSelect(double stiffness) { Stiffness = stiffness; }
		public override string ToString() { return double.IsNaN(Stiffness) ? "IFCBOOLEAN(" + ParserSTEP.BoolToString(Rigid) + ")" : "IFCLINEARSTIFFNESSMEASURE(" + ParserSTEP.DoubleToString(Stiffness) + ")"; }
		internal static IfcTranslationalStiffnessSelect Parse(string token)
		{
			return token.StartsWith("IFCBOOLEAN") ? new IfcTranslationalStiffnessSelect(token.Contains(".T.")) : token == "$" ? null : new IfcTranslationalStiffnessSelect(ParserSTEP.ParseDouble(token));
		}
	}
}
