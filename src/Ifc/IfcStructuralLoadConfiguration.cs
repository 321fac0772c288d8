/*
 * A named list of loads paired by index with their locations, used as the applied load of curve
 * actions. The constructors take one or two pairs, and the writer and reader keep both lists in
 * the same order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Loads at locations along a member, each location its distance from the start.
	[Serializable]
	public class IfcStructuralLoadConfiguration : BaseClassIfc
	{
		internal string mName = null;
		internal List<IfcStructuralLoad> mValues = new List<IfcStructuralLoad>();
		internal List<double> mLocations = new List<double>();
		internal IfcStructuralLoadConfiguration() : base() { }
		public IfcStructuralLoadConfiguration(IfcStructuralLoad load, double location) : base(load.Database)
		{
			mValues.Add(load);
			mLocations.Add(location);
		}
		public IfcStructuralLoadConfiguration(IfcStructuralLoad load0, double location0, IfcStructuralLoad load1, double location1) : this(load0, location0)
		{
			mValues.Add(load1);
			mLocations.Add(location1);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Each location goes in its own one-item list inside the outer list, so two locations
			// give two nested lists.
			return ParserSTEP.StringToString(mName) + "," + ParserSTEP.ListLinkToString(mValues) + ",(" + string.Join(",", mLocations.Select(x => "(" + ParserSTEP.DoubleToString(x) + ")")) + ")";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			mValues = ParseLinks<IfcStructuralLoad>(strDef, ref ipos, len);
			// Takes the first number of each inner list; an empty inner list gives 0.
			mLocations = ParserSTEP.SplitList(ParserSTEP.NextToken(strDef, ref ipos, len)).Select(x => ParserSTEP.SplitList(x).Select(ParserSTEP.ParseDouble).FirstOrDefault()).ToList();
		}
	}
}
