/*
 * Abstract base for topological representation items; its three constructors only pass an empty
 * start, a database, or a copy source with duplicate options on to IfcRepresentationItem.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem
	{
		protected IfcTopologicalRepresentationItem() : base() { }
		protected IfcTopologicalRepresentationItem(DatabaseIfc db) : base(db) { }
		protected IfcTopologicalRepresentationItem(DatabaseIfc db, IfcTopologicalRepresentationItem item, DuplicateOptions options) : base(db, item, options) { }
	}
}
