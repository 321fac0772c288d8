/*
 * Keeps a profile's dimensions as a name array and a parallel value array, each value NaN until
 * set. Subclasses pass their names to a constructor and index the values. STEP writes the position
 * link and then every value in name order, with one extra unset field in IFC2x3; the parser reads
 * the values back in the same order.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A profile with a placement and named dimensions, written in the order of their names.
	[Serializable]
	public abstract class IfcParameterizedProfileDef : IfcProfileDef
	{
		internal IfcAxis2Placement2D mPosition = null;
		internal string[] mNames;
		internal double[] mValues;
		public IfcAxis2Placement2D Position { get { return mPosition; } set { mPosition = value; } }
		/// <summary>
		/// The value array gets the same length as names, so mValues[i] always belongs to
		/// mNames[i].
		/// </summary>
		protected IfcParameterizedProfileDef(params string[] names) : base() { mNames = names; mValues = names.Select(x => double.NaN).ToArray(); }
		protected IfcParameterizedProfileDef(DatabaseIfc db, string name, params string[] names) : base(db, name) { mNames = names; mValues = names.Select(x => double.NaN).ToArray(); }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			if (mPosition != null)
				obj["Position"] = mPosition.getJson(host, options);
			// JSON leaves out NaN values, so unset dimensions do not appear.
			for (int i = 0; i < mNames.Length; i++)
				if (!double.IsNaN(mValues[i]))
					obj[mNames[i]] = mValues[i];
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mPosition) + "," + string.Join(",", mValues.Select(ParserSTEP.DoubleToString)) + (release == ReleaseVersion.IFC2x3 ? ",$" : "");
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPosition = ParseLink<IfcAxis2Placement2D>(strDef, ref ipos, len);
			for (int i = 0; i < mValues.Length; i++)
				mValues[i] = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
