/*
 * Assigns occurrences to an element type. After IfcRoot it is written as the occurrence list and
 * then the type, and read back in that order; IfcSlab's constructor creates one of these for each
 * slab.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelDefinesByType : IfcRoot
	{
		internal List<IfcObject> mRelatedObjects = new List<IfcObject>();
		internal IfcElementType mRelatingType = null;
		internal IfcRelDefinesByType() : base() { }
		internal IfcRelDefinesByType(IfcElementType type, IfcObject related) : base(type.Database)
		{
			mRelatingType = type;
			// The list starts with one occurrence, and no back link is set on the type or on the
			// object.
			mRelatedObjects.Add(related);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedObjects) + "," + ParserSTEP.LinkToString(mRelatingType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatedObjects = ParseLinks<IfcObject>(strDef, ref ipos, len);
			mRelatingType = ParseLink<IfcElementType>(strDef, ref ipos, len);
		}
	}
}
