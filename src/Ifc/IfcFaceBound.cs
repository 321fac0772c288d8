/*
 * A loop used as a face boundary, with an orientation flag. The flag decides whether the loop's
 * polygon is reversed. Geometric equality compares these oriented polygons up to a shift of start
 * point. Extraction and disposal pass down to the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcFaceBound : IfcTopologicalRepresentationItem
	{
		internal IfcLoop mBound = null;
		internal bool mOrientation = true;
		public IfcLoop Bound { get { return mBound; } }
		internal IfcFaceBound() : base() { }
		public IfcFaceBound(IfcLoop bound, bool orientation) : base(bound.Database)
		{
			mBound = bound;
			mOrientation = orientation;
		}
		// The loop's polygon, reversed when the bound runs against it.
		internal Polyline polyline(double tol)
		{
			// Polyline is a point list, so Reverse flips it in place on the polygon the loop
			// returned.
			Polyline pl = mBound.Polyline(tol);
			if (pl != null && !mOrientation)
				pl.Reverse();
			return pl;
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			list.AddRange(mBound.Extract<T>());
			return list;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mBound) + "," + ParserSTEP.BoolToString(mOrientation); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mBound = ParseLink<IfcLoop>(strDef, ref ipos, len);
			mOrientation = ParserSTEP.StripBool(strDef, ref ipos, len);
		}
		// The same points in the same turn, from any start.
		internal override bool IsGeometricallyEqual(BaseClassIfc o, double tol)
		{
			IfcFaceBound b = o as IfcFaceBound;
			// Both sides use the oriented polygon, so two bounds with opposite flags over reversed
			// loops can still match.
			Polyline p = polyline(tol), q = b == null ? null : b.polyline(tol);
			if (p == null || q == null || p.Count != q.Count)
				return false;
			// n leaves out the closing point, and each shift k is tried. For example, p = A, B, C,
			// A and q = B, C, A, B match at k = 2: p[i] is compared with q[(i+2)%3], giving A=A,
			// B=B, C=C.
			int n = p.Count - 1;
			for (int k = 0; k < n; k++)
			{
				bool equal = true;
				for (int i = 0; i < n && equal; i++)
					equal = p[i].DistanceTo(q[(i + k) % n]) < tol;
				if (equal)
					return base.IsGeometricallyEqual(o, tol);
			}
			return false;
		}
		/// <summary>
		/// Follows the loop, so mBound must be set.
		/// </summary>
		internal override int GetDeepestStepId() { return mBound.GetDeepestStepId(); }
		protected override bool DisposeWorker(bool children)
		{
			if (children)
				mBound.Dispose(children);
			return base.DisposeWorker(children);
		}
	}
}
