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
	}
}
