/*
 * The shape of a product, holding its shape models. STEP writes two unset attributes and then the
 * list of representation links. Parsing skips those two tokens before reading the list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcProductDefinitionShape : BaseClassIfc
	{
		internal List<IfcShapeModel> mRepresentations = new List<IfcShapeModel>();
		internal IfcProductDefinitionShape() : base() { }
		/// <summary>
		/// Starts with one representation and takes that representation's database.
		/// </summary>
		public IfcProductDefinitionShape(IfcShapeModel representation) : base(representation.Database) { mRepresentations.Add(representation); }
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			// Each shape model's own extraction results are added after those of the base.
			foreach (IfcShapeModel r in mRepresentations)
				list.AddRange(r.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return "$,$," + ParserSTEP.ListLinkToString(mRepresentations); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			ParserSTEP.NextToken(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// Replaces the list rather than appending to it.
			mRepresentations = ParseLinks<IfcShapeModel>(strDef, ref ipos, len);
		}
	}
}
