/*
 * Gathers object definitions into a group through assignment relations; AddRelated makes a new
 * relation while IsGroupedBy is empty and otherwise adds to the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcGroup : IfcObject
	{
		internal List<IfcRelAssignsToGroup> mIsGroupedBy = new List<IfcRelAssignsToGroup>();
		public List<IfcRelAssignsToGroup> IsGroupedBy { get { return mIsGroupedBy; } }
		internal IfcGroup() : base() { }
		protected IfcGroup(DatabaseIfc db) : base(db) { }
		/// <summary>
		/// The group joins the database of the first member, so members must not be empty or First
		/// throws.
		/// </summary>
		public IfcGroup(IEnumerable<IfcObjectDefinition> members) : base(members.First().Database) { new IfcRelAssignsToGroup(this, members); }
		public void AddRelated(IfcObjectDefinition related)
		{
			if (mIsGroupedBy.Count == 0)
				new IfcRelAssignsToGroup(this, new[] { related });
			else
				mIsGroupedBy[0].Add(related);
		}
	}
}
