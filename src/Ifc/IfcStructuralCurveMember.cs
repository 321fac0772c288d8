/*
 * Builds a structural curve member of an analysis model: an edge topology between two point
 * connections, a local axis direction, and one connection relation per end. The second constructor
 * sends each end through connect, which chooses an eccentric relation when an offset is given and
 * a plain one otherwise. MaterialProfile reads the material and profile back from whichever
 * material selection is set. BuildStringSTEP and ParseStepFaces write and read the predefined type
 * and then the axis, after the base fields and in the same order.
 */
using System;
using System.Collections.Concurrent;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralCurveMember : IfcStructuralMember
	{
		internal IfcStructuralCurveMemberTypeEnum mPredefinedType = IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER;
		internal IfcDirection mAxis = null;
		public IfcStructuralCurveMemberTypeEnum PredefinedType { get { return mPredefinedType; } set { mPredefinedType = value; } }
		public IfcDirection Axis { get { return mAxis; } }
		internal IfcStructuralCurveMember() : base() { }
		// A member along an edge from start to end, with its local z axis along axis.
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sam, IfcStructuralPointConnection start, IfcStructuralPointConnection end, IfcDirection axis, int id) : base(sam, id)
		{
			mAxis = axis;
			mRepresentation = new IfcProductDefinitionShape(new IfcTopologyRepresentation("Edge", new IfcEdge(start.Vertex, end.Vertex)));
			// Neither end gets a boundary condition here.
			new IfcRelConnectsStructuralMember(this, start, null);
			new IfcRelConnectsStructuralMember(this, end, null);
		}
		// A member as above of material profile, its ends with the conditions and eccentricities of their attributes.
		public IfcStructuralCurveMember(IfcStructuralAnalysisModel sam, IfcStructuralPointConnection start, ExtremityAttributes startAttributes, IfcStructuralPointConnection end, ExtremityAttributes endAttributes, IfcMaterialProfile profile, Vector3d axis, int id) : base(sam, id)
		{
			mAxis = new IfcDirection(sam.Database, axis);
			mRepresentation = new IfcProductDefinitionShape(new IfcTopologyRepresentation("Edge", new IfcEdge(start.Vertex, end.Vertex)));
			connect(start, startAttributes);
			connect(end, endAttributes);
			if (profile != null)
				MaterialSelect = profile;
		}
		private void connect(IfcStructuralPointConnection connection, ExtremityAttributes attributes)
		{
			// Null attributes also land in the plain branch, giving a relation with a null
			// boundary condition.
			if (attributes?.Eccentricity != null)
				new IfcRelConnectsWithEccentricity(this, connection, attributes.BoundaryCondition, attributes.Eccentricity);
			else
				new IfcRelConnectsStructuralMember(this, connection, attributes?.BoundaryCondition);
		}
		// The material and profile of the member's material profile set, if it has one.
		public void MaterialProfile(ref IfcMaterial material, ref IfcProfileDef profile)
		{
			BaseClassIfc m = MaterialSelect;
			// A usage leads to its profile set; otherwise the selection itself may be the set.
			IfcMaterialProfileSet set = m is IfcMaterialProfileSetUsage usage ? usage.mForProfileSet : m as IfcMaterialProfileSet;
			// With a set, only its first profile is read, and an empty set gives none; without a
			// set, the selection may itself be a single profile.
			IfcMaterialProfile mp = set == null ? m as IfcMaterialProfile : (set.mMaterialProfiles.Count > 0 ? set.mMaterialProfiles[0] : null);
			// If no profile is found, a bare material still fills material. Any reference not
			// assigned keeps the caller's value.
			if (mp != null)
			{
				material = mp.mMaterial;
				profile = mp.mProfile;
			}
			else if (m is IfcMaterial mat)
				material = mat;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// IFC2x3 gets no axis field; other releases append the axis link after the type.
			return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType) + (release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.LinkToString(mAxis));
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcStructuralCurveMemberTypeEnum>(strDef, ref ipos, len);
			// A record that ends after the type, as IFC2x3 writes it, leaves the axis null.
			mAxis = ipos < len ? ParseLink<IfcDirection>(strDef, ref ipos, len) : null;
		}

		// The end condition of a member and the offset (x, y, z) of the member's end from its connection.
		public class ExtremityAttributes
		{
			public IfcBoundaryNodeCondition BoundaryCondition = null;
			/// <summary>
			/// A non-null offset makes connect create an eccentric relation instead of a plain one.
			/// </summary>
			public Tuple<double, double, double> Eccentricity = null;
		}
	}
}
