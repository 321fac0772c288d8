/*
 * Object definitions that can hold aggregated parts and a material association; extraction goes
 * down through every aggregation relation into the parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcObjectDefinition : IfcRoot
	{
		internal List<IfcRelAggregates> mIsDecomposedBy = new List<IfcRelAggregates>();
		internal IfcRelAssociatesMaterial mMaterialAssociation = null;
		public BaseClassIfc MaterialSelect
		{
			get { return mMaterialAssociation?.mRelatingMaterial; }
			// Setting makes a new association relation each time; reading returns the material of
			// mMaterialAssociation, or null when there is none.
			set { new IfcRelAssociatesMaterial(value, this); }
		}
		protected IfcObjectDefinition() : base() { }
		protected IfcObjectDefinition(DatabaseIfc db) : base(db) { }
		public void AddAggregated(IfcObjectDefinition related)
		{
			// As in IfcGroup, only the first aggregation relation is extended.
			if (mIsDecomposedBy.Count == 0)
				new IfcRelAggregates(this, related);
			else
				mIsDecomposedBy[0].mRelatedObjects.Add(related);
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			foreach (IfcObjectDefinition o in mIsDecomposedBy.SelectMany(x => x.mRelatedObjects))
				list.AddRange(o.Extract<T>(type));
			return list;
		}
	}
}
