/*
 * A slab type holding a predefined kind and a material layer set, which slabs read for their
 * thickness. The kind is written after the IfcElementType attributes.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcSlabType : IfcElementType
	{
		internal IfcSlabTypeEnum mPredefinedType = IfcSlabTypeEnum.NOTDEFINED;
		internal IfcSlabType() : base() { }
		public IfcSlabType(string name, IfcMaterialLayerSet layerSet, IfcSlabTypeEnum type) : base(layerSet.Database, name)
		{
			mPredefinedType = type;
			MaterialSelect = layerSet;
		}
		/// <summary>
		/// Null when the material is missing or is not a layer set; IfcSlab then uses a depth of
		/// zero.
		/// </summary>
		public IfcMaterialLayerSet getLayerSet() { return MaterialSelect as IfcMaterialLayerSet; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcSlabTypeEnum>(strDef, ref ipos, len);
		}
	}
}
