/*
 * Direction vector that keeps track of whether it is 2D or 3D, using NaN in Z. It reads and writes
 * a list of two or three numbers to match.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcDirection : IfcGeometricRepresentationItem
	{
		/// <summary>
		/// A NaN Z marks a two-component direction.
		/// </summary>
		internal double mX = 0, mY = 0, mZ = double.NaN;
		/// <summary>
		/// Callers always get a 3D vector, with a missing Z given as 0.
		/// </summary>
		public Vector3d Vector { get { return new Vector3d(mX, mY, double.IsNaN(mZ) ? 0 : mZ); } }
		internal IfcDirection() : base() { }
		/// <summary>
		/// Built from a Vector3d, the direction always has a Z, so it is written with three values.
		/// </summary>
		public IfcDirection(DatabaseIfc db, Vector3d v) : base(db) { mX = v.X; mY = v.Y; mZ = v.Z; }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return "(" + ParserSTEP.DoubleToString(mX) + "," + ParserSTEP.DoubleToString(mY) + (double.IsNaN(mZ) ? "" : "," + ParserSTEP.DoubleToString(mZ)) + ")";
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// For example, "(1.,0.)" gives mX 1, mY 0 and mZ NaN, and is written back with two
			// values. Missing values default to 0 for Y and NaN for Z.
			List<double> xyz = ParserSTEP.StripListDouble(strDef, ref ipos, len);
			mX = xyz[0];
			mY = xyz.Count > 1 ? xyz[1] : 0;
			mZ = xyz.Count > 2 ? xyz[2] : double.NaN;
		}
	}
}
