/*
 * A named property set. Its property links follow the base's root attributes in STEP. One
 * IfcRelDefinesByProperties relation ties the set to its objects: it is created on the first
 * RelateObjectDefinition call and extended on later calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcPropertySet : IfcRoot
	{
		internal List<IfcProperty> mProperties = new List<IfcProperty>();
		internal IfcRelDefinesByProperties mDefinesOccurrence = null;
		/// <summary>
		/// A new dictionary on each get, keyed by property name.
		/// </summary>
		public Dictionary<string, IfcProperty> Properties { get { return IfcProperty.ByName(mProperties); } }
		internal IfcPropertySet() : base() { }
		/// <summary>
		/// properties[0] supplies the database, so an empty list throws.
		/// </summary>
		public IfcPropertySet(string name, List<IfcProperty> properties) : base(properties[0].Database)
		{
			Name = name;
			mProperties.AddRange(properties);
		}
		// Attaches the set to an object, through one relation shared by all objects it is attached to.
		public void RelateObjectDefinition(IfcObjectDefinition related)
		{
			if (mDefinesOccurrence == null)
				mDefinesOccurrence = new IfcRelDefinesByProperties(this, related);
			else
				mDefinesOccurrence.mRelatedObjects.Add(related);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mProperties); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Replaces any properties held before.
			mProperties = ParseLinks<IfcProperty>(strDef, ref ipos, len);
		}
	}
}
