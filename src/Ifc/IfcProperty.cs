using System;
using System.Collections.Generic;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcProperty : BaseClassIfc
	{
		internal string mName = "";
		public string Name { get { return mName; } }
		protected IfcProperty() : base() { }
		protected IfcProperty(DatabaseIfc db, string name) : base(db) { mName = name; }
		// The properties of a set by name; of two with one name the later is kept.
		internal static Dictionary<string, IfcProperty> ByName(IEnumerable<IfcProperty> properties)
		{
			Dictionary<string, IfcProperty> result = new Dictionary<string, IfcProperty>();
			foreach (IfcProperty p in properties)
				result[p.Name ?? ""] = p;
			return result;
		}
	}
}
