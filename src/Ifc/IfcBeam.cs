/*
 * A beam element that adds a predefined type to the building element record. The type is omitted
 * when writing IFC2x3 and read only when text remains, so older records parse and keep NOTDEFINED.
 */
using System;
using System.Collections.Concurrent;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcBeam : IfcBuildingElement
	{
		internal IfcBeamTypeEnum mPredefinedType = IfcBeamTypeEnum.NOTDEFINED;
		internal IfcBeam() : base() { }
		/// <summary>
		/// Geometry, placement, type relation and material usage are all set by the base
		/// constructor.
		/// </summary>
		public IfcBeam(IfcSpatialElement host, IfcBeamType type, Line line, Vector3d direction, IfcCardinalPointReference cardinal, IfcLocalPlacement placement) : base(host, type, line, direction, cardinal, placement) { mPredefinedType = IfcBeamTypeEnum.BEAM; }
		/// <summary>
		/// IFC2x3 records have no predefined type attribute.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.EnumToString(mPredefinedType)); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// A record that ends after the base fields leaves the type NOTDEFINED.
			if (ipos < len)
				mPredefinedType = ParseEnum<IfcBeamTypeEnum>(strDef, ref ipos, len);
		}
	}
}
