/*
 * A storey whose elevation is kept as NaN when unset. It reads as zero through Elevation and is
 * written and parsed after the base spatial fields.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcBuildingStorey : IfcSpatialElement
	{
		internal double mElevation = double.NaN;
		/// <summary>
		/// An unset elevation reads as 0 but stays NaN for writing.
		/// </summary>
		public double Elevation { get { return double.IsNaN(mElevation) ? 0 : mElevation; } set { mElevation = value; } }
		internal IfcBuildingStorey() : base() { }
		/// <summary>
		/// This constructor leaves the elevation unset.
		/// </summary>
		public IfcBuildingStorey(IfcSpatialElement host, string name, IfcLocalPlacement placement, IfcProductDefinitionShape representation) : base(host, name, placement) { mRepresentation = representation; }
		/// <summary>
		/// Placed relative to the host at (0, 0, elevation). An elevation of 3.5 puts the storey's
		/// origin 3.5 above the host's.
		/// </summary>
		public IfcBuildingStorey(IfcSpatialElement host, string name, double elevation) : base(host, name, new IfcLocalPlacement(host.ObjectPlacement, new IfcAxis2Placement3D(new IfcCartesianPoint(host.Database, 0, 0, elevation))))
		{
			mElevation = elevation;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.DoubleToString(mElevation); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mElevation = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
