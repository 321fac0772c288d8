/*
 * Adds an object type string to object definitions, written and read right after the base class
 * fields so the field order matches.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcObject : IfcObjectDefinition
	{
		internal string mObjectType = null;
		public string ObjectType { get { return mObjectType; } set { mObjectType = value; } }
		protected IfcObject() : base() { }
		protected IfcObject(DatabaseIfc db) : base(db) { }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.StringToString(mObjectType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The base fields must be parsed first because ipos moves through the record in order.
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mObjectType = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
