/*
 * Binds a context to a list of declared definitions. It writes the context before the list, and
 * neither the constructor nor the parser sets a back link on either side.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// The types and other definitions a project declares (IFC4).
	[Serializable]
	public class IfcRelDeclares : IfcRoot
	{
		internal IfcContext mRelatingContext = null;
		internal List<IfcObjectDefinition> mRelatedDefinitions = new List<IfcObjectDefinition>();
		internal IfcRelDeclares() : base() { }
		internal IfcRelDeclares(IfcContext context, IfcObjectDefinition definition) : base(context.Database)
		{
			mRelatingContext = context;
			// The list starts with one definition; more can only be added to the list directly.
			mRelatedDefinitions.Add(definition);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mRelatingContext) + "," + ParserSTEP.ListLinkToString(mRelatedDefinitions); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatingContext = ParseLink<IfcContext>(strDef, ref ipos, len);
			// Reads in the same context-then-list order that BuildStringSTEP writes.
			mRelatedDefinitions = ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len);
		}
	}
}
