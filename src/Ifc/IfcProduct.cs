/*
 * An abstract IFC product with a local placement and a product definition shape. Both are written
 * and read as STEP links after the attributes of its base. The nested GeometryCache keeps computed
 * geometry lists per item in a concurrent dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcProduct : IfcObject
	{
		internal IfcLocalPlacement mObjectPlacement = null;
		internal IfcProductDefinitionShape mRepresentation = null;
		public IfcLocalPlacement ObjectPlacement { get { return mObjectPlacement; } set { mObjectPlacement = value; } }
		/// <summary>
		/// Has no setter, so outside callers can't replace the representation through this
		/// property.
		/// </summary>
		public IfcProductDefinitionShape Representation { get { return mRepresentation; } }
		protected IfcProduct() : base() { }
		protected IfcProduct(DatabaseIfc db) : base(db) { }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mObjectPlacement) + "," + ParserSTEP.LinkToString(mRepresentation);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The base's attributes come first in the STEP text. They must be parsed before the
			// placement and representation, in the same order BuildStringSTEP writes them.
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mObjectPlacement = ParseLink<IfcLocalPlacement>(strDef, ref ipos, len);
			mRepresentation = ParseLink<IfcProductDefinitionShape>(strDef, ref ipos, len);
		}

		// Geometry already computed for representation items, kept for one solution.
		public class GeometryCache
		{
			private ConcurrentDictionary<BaseClassIfc, List<GeometryBase>> mGeometry = new ConcurrentDictionary<BaseClassIfc, List<GeometryBase>>();
			/// <summary>
			/// Returns null for an item not cached yet, which callers can tell apart from a cached
			/// empty list.
			/// </summary>
			internal List<GeometryBase> getGeometryCache(BaseClassIfc item) { return mGeometry.TryGetValue(item, out List<GeometryBase> g) ? g : null; }
			/// <summary>
			/// Setting the same item again replaces its earlier list.
			/// </summary>
			internal void setGeometryCache(BaseClassIfc item, List<GeometryBase> geometry) { mGeometry[item] = geometry; }
		}
	}
}
