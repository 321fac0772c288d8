/*
 * Options for JSON output; mEncountered holds integer ids, each at most once.
 */
using System.Collections.Generic;

namespace ZenviNia.Ifc
{
	public class SetJsonOptions
	{
		internal HashSet<int> mEncountered = new HashSet<int>();
	}
}
