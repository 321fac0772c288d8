/*
 * A named group of loads of a given type. When made on a model, it adds itself to the model's
 * LoadedBy so the model writes it.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadGroup : IfcGroup
	{
		internal IfcLoadGroupTypeEnum mPredefinedType = IfcLoadGroupTypeEnum.LOAD_GROUP;
		internal IfcActionSourceTypeEnum mActionSource = IfcActionSourceTypeEnum.NOTDEFINED;
		public IfcLoadGroupTypeEnum PredefinedType { get { return mPredefinedType; } }
		/// <summary>
		/// ActionSource defaults to NOTDEFINED and is the only field here that can be set after
		/// construction.
		/// </summary>
		public IfcActionSourceTypeEnum ActionSource { get { return mActionSource; } set { mActionSource = value; } }
		internal IfcStructuralLoadGroup() : base() { }
		public IfcStructuralLoadGroup(IfcStructuralAnalysisModel sam, string name, IfcLoadGroupTypeEnum type) : base(sam.Database)
		{
			Name = name;
			mPredefinedType = type;
			sam.mLoadedBy.Add(this);
		}
		/// <summary>
		/// The action type is always written as NOTDEFINED, and the coefficient and purpose as $.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType) + ",.NOTDEFINED.," + ParserSTEP.EnumToString(mActionSource) + ",$,$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcLoadGroupTypeEnum>(strDef, ref ipos, len);
			// Skips the action type, which is not kept.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mActionSource = ParseEnum<IfcActionSourceTypeEnum>(strDef, ref ipos, len);
		}
	}
}
