/*
 * Abstract element type. It writes three unset attributes before its tag and element type, and
 * skips three tokens when parsing, so the two positions stay aligned.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcElementType : IfcObjectDefinition
	{
		internal string mTag = null, mElementType = null;
		protected IfcElementType() : base() { }
		protected IfcElementType(DatabaseIfc db, string name) : base(db) { Name = name; }
		/// <summary>
		/// Returns null when the material selection is missing or is not a profile set.
		/// </summary>
		public IfcMaterialProfileSet getMaterialProfileSet() { return MaterialSelect as IfcMaterialProfileSet; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + ",$,$,$," + ParserSTEP.StringToString(mTag) + "," + ParserSTEP.StringToString(mElementType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Must match the three "$" in BuildStringSTEP. Changing either count shifts the tag
			// and type onto the wrong attributes.
			for (int i = 0; i < 3; i++)
				ParserSTEP.NextToken(strDef, ref ipos, len);
			mTag = ParserSTEP.StripString(strDef, ref ipos, len);
			mElementType = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
