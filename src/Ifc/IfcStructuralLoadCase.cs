/*
 * A load group of type load case. In IFC4 and later it also carries an optional self-weight factor
 * vector; in IFC2x3 it is written as a plain load group without that field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadCase : IfcStructuralLoadGroup
	{
		internal Vector3d mSelfWeightVector = Vector3d.Unset;
		// The factors of self weight in x, y and z (IFC4); unset when there is none.
		public Vector3d SelfWeightVector { get { return mSelfWeightVector; } set { mSelfWeightVector = value; } }
		internal IfcStructuralLoadCase() : base() { }
		public IfcStructuralLoadCase(IfcStructuralAnalysisModel sam, string name) : base(sam, name, IfcLoadGroupTypeEnum.LOAD_CASE) { }
		internal override string StepClassName(ReleaseVersion release) { return release == ReleaseVersion.IFC2x3 ? "IFCSTRUCTURALLOADGROUP" : base.StepClassName(release); }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// An unset vector, the default, is written as $.
			return base.BuildStringSTEP(release) + (release == ReleaseVersion.IFC2x3 ? "" : "," + (mSelfWeightVector.IsValid ? "(" + ParserSTEP.DoubleToString(mSelfWeightVector.X) + "," + ParserSTEP.DoubleToString(mSelfWeightVector.Y) + "," + ParserSTEP.DoubleToString(mSelfWeightVector.Z) + ")" : "$"));
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Skips the coefficient and purpose fields, which the inherited reader leaves unread.
			for (int i = 0; i < 2; i++)
				ParserSTEP.NextToken(strDef, ref ipos, len);
			// IFC2x3 records end here. The vector is set only when exactly three factors are read;
			// otherwise it stays unset.
			List<double> factors = ipos < len ? ParserSTEP.StripListDouble(strDef, ref ipos, len) : new List<double>();
			if (factors.Count == 3)
				mSelfWeightVector = new Vector3d(factors[0], factors[1], factors[2]);
		}
	}
}
