/*
 * A list type for STEP sets; it adds only constructors, one of which copies the given items in.
 */
using System;
using System.Collections.Generic;

namespace ZenviNia.STEP
{
	[Serializable]
	public class SET<T> : List<T>
	{
		public SET() { }
		public SET(IEnumerable<T> items) : base(items) { }
	}
}
