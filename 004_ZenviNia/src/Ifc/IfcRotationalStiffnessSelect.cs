using System;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Rigid (true), free (false) or a spring of the given rotational stiffness.
	[Serializable]
	public class IfcRotationalStiffnessSelect
	{
		public bool Rigid = false;
		public double Stiffness = double.NaN;
		public IfcRotationalStiffnessSelect(bool rigid) { Rigid = rigid; }
		public IfcRotationalStiffnessSelect(double stiffness) { Stiffness = stiffness; }
		public override string ToString() { return double.IsNaN(Stiffness) ? "IFCBOOLEAN(" + ParserSTEP.BoolToString(Rigid) + ")" : "IFCROTATIONALSTIFFNESSMEASURE(" + ParserSTEP.DoubleToString(Stiffness) + ")"; }
		internal static IfcRotationalStiffnessSelect Parse(string token)
		{
			return token.StartsWith("IFCBOOLEAN") ? new IfcRotationalStiffnessSelect(token.Contains(".T.")) : token == "$" ? null : new IfcRotationalStiffnessSelect(ParserSTEP.ParseDouble(token));
		}
	}
}
