/*
 * Holds one choice, either a flag or a stiffness, and converts it to and from STEP text.
 */
using System;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Rigid (true), free (false) or a spring of the given rotational stiffness.
	[Serializable]
	public class IfcRotationalStiffnessSelect
	{
		public bool Rigid = false;
		public IfcRotationalStiffnessMeasure Stiffness = null;
		public IfcRotationalStiffnessSelect(bool rigid) { Rigid = rigid; }
		public IfcRotationalStiffnessSelect(double stiffness) { Stiffness = new IfcRotationalStiffnessMeasure(stiffness); }
		/// <summary>
		/// A non-null stiffness takes precedence, and Rigid is then ignored.
		/// </summary>
		public override string ToString() { return Stiffness == null ? "IFCBOOLEAN(" + ParserSTEP.BoolToString(Rigid) + ")" : Stiffness.ToString(); }
		internal static IfcRotationalStiffnessSelect Parse(string token)
		{
			// "$" gives null, and an IFCBOOLEAN token without ".T." reads as free.
			return token.StartsWith("IFCBOOLEAN") ? new IfcRotationalStiffnessSelect(token.Contains(".T.")) : token == "$" ? null : new IfcRotationalStiffnessSelect(ParserSTEP.ParseDouble(token));
		}
	}
}
