/*
 * A named set of six stiffnesses for a node: three translations and three rotations. They are
 * written and read in the order X, Y, Z translation, then X, Y, Z rotation, after the name.
 * FactoryIfc builds these and shares equal ones.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcBoundaryNodeCondition : BaseClassIfc
	{
		internal string mName = null;
		/// <summary>
		/// Public and mutable. Changing one after the factory cached this condition leaves the
		/// cache key describing the old values.
		/// </summary>
		public IfcTranslationalStiffnessSelect TranslationalStiffnessX, TranslationalStiffnessY, TranslationalStiffnessZ;
		public IfcRotationalStiffnessSelect RotationalStiffnessX, RotationalStiffnessY, RotationalStiffnessZ;
		internal IfcBoundaryNodeCondition() : base() { }
		public IfcBoundaryNodeCondition(DatabaseIfc db, string name, IfcTranslationalStiffnessSelect x, IfcTranslationalStiffnessSelect y, IfcTranslationalStiffnessSelect z, IfcRotationalStiffnessSelect rx, IfcRotationalStiffnessSelect ry, IfcRotationalStiffnessSelect rz) : base(db)
		{
			mName = name;
			TranslationalStiffnessX = x;
			TranslationalStiffnessY = y;
			TranslationalStiffnessZ = z;
			RotationalStiffnessX = rx;
			RotationalStiffnessY = ry;
			RotationalStiffnessZ = rz;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// A null stiffness is written as "$"; any other uses its ToString, the same text the
			// factory's key uses.
			return ParserSTEP.StringToString(mName) + "," + string.Join(",", new object[] { TranslationalStiffnessX, TranslationalStiffnessY, TranslationalStiffnessZ, RotationalStiffnessX, RotationalStiffnessY, RotationalStiffnessZ }.Select(x => x == null ? "$" : x.ToString()));
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Each stiffness is parsed from the next raw token, in the order the writer uses.
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			TranslationalStiffnessX = IfcTranslationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
			TranslationalStiffnessY = IfcTranslationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
			TranslationalStiffnessZ = IfcTranslationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
			RotationalStiffnessX = IfcRotationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
			RotationalStiffnessY = IfcRotationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
			RotationalStiffnessZ = IfcRotationalStiffnessSelect.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
		}
	}
}
