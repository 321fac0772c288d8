/*
 * An ordered list of material layers with a set name, started from one layer. Later releases get
 * one extra unset field, which the parser does not read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMaterialLayerSet : BaseClassIfc
	{
		internal List<IfcMaterialLayer> mMaterialLayers = new List<IfcMaterialLayer>();
		internal string mLayerSetName = null;
		// Half the total thickness: the distance from a face of the set to its middle.
		public double midXY { get { return mMaterialLayers.Sum(x => x.mLayerThickness) / 2; } }
		internal IfcMaterialLayerSet() : base() { }
		public IfcMaterialLayerSet(IfcMaterialLayer layer, string name) : base(layer.Database)
		{
			mMaterialLayers.Add(layer);
			mLayerSetName = name;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The layers are written as one STEP list of links, followed by the set name.
			return ParserSTEP.ListLinkToString(mMaterialLayers) + "," + ParserSTEP.StringToString(mLayerSetName) + (release == ReleaseVersion.IFC2x3 ? "" : ",$");
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The parsed list replaces the field's list as a whole.
			mMaterialLayers = ParseLinks<IfcMaterialLayer>(strDef, ref ipos, len);
			mLayerSetName = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
