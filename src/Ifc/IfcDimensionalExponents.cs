/*
 * Stores seven integer exponents, written as a comma-separated list and read back one by one.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcDimensionalExponents : BaseClassIfc
	{
		/// <summary>
		/// The array always has seven slots, and the parser fills exactly seven.
		/// </summary>
		internal int[] mExponents = new int[7];
		internal IfcDimensionalExponents() : base() { }
		/// <summary>
		/// Only index 0 is set here; the remaining six stay 0.
		/// </summary>
		internal IfcDimensionalExponents(DatabaseIfc db, int length) : base(db) { mExponents[0] = length; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return string.Join(",", mExponents); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			for (int i = 0; i < 7; i++)
				mExponents[i] = (int)ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
