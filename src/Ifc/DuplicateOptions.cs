/*
 * Holds the state of one copy pass: the source database, a shared-geometry flag, and the copies
 * already made, keyed by source step id.
 */
using System;
using System.Collections.Generic;

namespace ZenviNia.Ifc
{
	public class DuplicateOptions
	{
		public bool CommonGeometry = false;
		internal DatabaseIfc originalDataModel;
		internal Dictionary<int, BaseClassIfc> mDuplicated = new Dictionary<int, BaseClassIfc>();
		public DuplicateOptions(DatabaseIfc original) { originalDataModel = original; }
	}
}
