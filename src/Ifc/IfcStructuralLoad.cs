/*
 * Base of the force records. Each holds a name and a component array whose length the subclass
 * fixes; both are written and read back in index order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A load given by its name and a fixed number of components, written in that order.
	[Serializable]
	public abstract class IfcStructuralLoad : BaseClassIfc
	{
		internal string mName = null;
		internal double[] mValues;
		/// <summary>
		/// Every component starts as NaN, meaning unset, until a setter or the reader fills it.
		/// </summary>
		protected IfcStructuralLoad(int count) : base() { mValues = Enumerable.Repeat(double.NaN, count).ToArray(); }
		protected IfcStructuralLoad(DatabaseIfc db, int count) : base(db) { mValues = Enumerable.Repeat(double.NaN, count).ToArray(); }
		/// <summary>
		/// Unset components read as 0, so a load with only Force set reports a zero moment.
		/// </summary>
		internal double Value(int i) { return double.IsNaN(mValues[i]) ? 0 : mValues[i]; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + "," + string.Join(",", mValues.Select(ParserSTEP.DoubleToString)); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			for (int i = 0; i < mValues.Length; i++)
				mValues[i] = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
