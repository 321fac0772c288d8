/*
 * Abstract base for geometric items. Each constructor passes straight to the representation-item
 * base.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcGeometricRepresentationItem : IfcRepresentationItem
	{
		protected IfcGeometricRepresentationItem() : base() { }
		protected IfcGeometricRepresentationItem(DatabaseIfc db) : base(db) { }
		protected IfcGeometricRepresentationItem(DatabaseIfc db, IfcGeometricRepresentationItem item, DuplicateOptions options) : base(db, item, options) { }
	}
}
