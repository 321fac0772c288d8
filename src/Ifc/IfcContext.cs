/*
 * Abstract context that owns the representation contexts and unit assignment of a database and
 * registers itself as that database's context. It does this both when built in code and when
 * parsed. Each level writes its base class's attributes first and then its own. The parser reads
 * them back in the same order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcContext : IfcObjectDefinition
	{
		internal string mObjectType = null, mLongName = null, mPhase = null;
		/// <summary>
		/// A context built in code starts with one default geometric representation context. A
		/// parsed context replaces this list with the linked contexts.
		/// </summary>
		internal List<IfcGeometricRepresentationContext> mRepresentationContexts = new List<IfcGeometricRepresentationContext>();
		internal IfcUnitAssignment mUnitsInContext = null;
		public string LongName { get { return mLongName; } set { mLongName = value; } }
		public IfcUnitAssignment UnitsInContext { get { return mUnitsInContext; } set { mUnitsInContext = value; } }
		protected IfcContext() : base() { }
		protected IfcContext(DatabaseIfc db) : base(db)
		{
			// Registering here makes the newest context built on a database the one the database
			// points to.
			db.mContext = this;
			mRepresentationContexts.Add(new IfcGeometricRepresentationContext(db));
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The attribute order here is object type, long name, phase, contexts, units.
			// ParseStepFaces must read them in exactly this order.
			return base.BuildStringSTEP(release) + "," + ParserSTEP.StringToString(mObjectType) + "," + ParserSTEP.StringToString(mLongName) + "," + ParserSTEP.StringToString(mPhase) + "," +
				ParserSTEP.ListLinkToString(mRepresentationContexts) + "," + ParserSTEP.LinkToString(mUnitsInContext);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mObjectType = ParserSTEP.StripString(strDef, ref ipos, len);
			mLongName = ParserSTEP.StripString(strDef, ref ipos, len);
			mPhase = ParserSTEP.StripString(strDef, ref ipos, len);
			mRepresentationContexts = ParseLinks<IfcGeometricRepresentationContext>(strDef, ref ipos, len);
			mUnitsInContext = ParseLink<IfcUnitAssignment>(strDef, ref ipos, len);
			// Registration repeats after parsing, because the parameterless constructor gives no
			// database to register with.
			mDatabase.mContext = this;
		}
	}
}
