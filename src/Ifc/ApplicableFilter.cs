using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Ifc
{
	// IFC class names, comma delimited, that a conversion filter applies to.
	[Serializable]
	public class ApplicableFilter
	{
		internal List<string> mClassNames = new List<string>();
		public ApplicableFilter(string classNames) { mClassNames = classNames.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList(); }
		// Whether obj is of one of the classes or of a class derived from one, names compared without case.
		internal bool Applies(BaseClassIfc obj)
		{
			for (Type t = obj.GetType(); t != null && t != typeof(BaseClassIfc); t = t.BaseType)
			{
				if (mClassNames.Contains(t.Name, StringComparer.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}
	}
}
