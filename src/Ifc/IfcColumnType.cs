/*
 * A column type that holds a predefined kind and a material profile set. The kind is written after
 * the base type fields in every release and is always read back.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcColumnType : IfcElementType
	{
		internal IfcColumnTypeEnum mPredefinedType = IfcColumnTypeEnum.NOTDEFINED;
		internal IfcColumnType() : base() { }
		public IfcColumnType(string name, IfcMaterialProfile profile, IfcColumnTypeEnum type) : base(profile.Database, name)
		{
			mPredefinedType = type;
			// The set is named like the type and wraps the one given profile. Columns built from
			// this type take their extrusion profile from it.
			MaterialSelect = new IfcMaterialProfileSet(name, profile);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Read with no check on remaining length, unlike IfcColumn.
			mPredefinedType = ParseEnum<IfcColumnTypeEnum>(strDef, ref ipos, len);
		}
	}
}
