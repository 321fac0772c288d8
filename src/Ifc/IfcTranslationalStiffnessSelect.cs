/*
 * Holds a translational stiffness as either a boolean (rigid or free) or a linear stiffness
 * measure, and converts it to and from STEP text; a set Stiffness takes precedence when writing.
 */
using System;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Rigid (true), free (false) or a spring of the given linear stiffness.
	[Serializable]
	public class IfcTranslationalStiffnessSelect
	{
		public bool Rigid = false;
		public IfcLinearStiffnessMeasure Stiffness = null;
		public IfcTranslationalStiffnessSelect(bool rigid) { Rigid = rigid; }
		public IfcTranslationalStiffnessSelect(double stiffness) { Stiffness = new IfcLinearStiffnessMeasure(stiffness); }
		public override string ToString() { return Stiffness == null ? "IFCBOOLEAN(" + ParserSTEP.BoolToString(Rigid) + ")" : Stiffness.ToString(); }
		internal static IfcTranslationalStiffnessSelect Parse(string token)
		{
			// A token starting with IFCBOOLEAN is rigid when it contains .T.; the unset marker $
			// gives null; anything else is read as a number, so 1000. or
			// IFCLINEARSTIFFNESSMEASURE(1000.) both give a stiffness of 1000.
			return token.StartsWith("IFCBOOLEAN") ? new IfcTranslationalStiffnessSelect(token.Contains(".T.")) : token == "$" ? null : new IfcTranslationalStiffnessSelect(ParserSTEP.ParseDouble(token));
		}
	}
}
