/*
 * A surface member of an analysis model. Its representation wraps a topological face, or any other
 * item as a tessellation, and a material layer, when given, supplies thickness and material. The
 * type and thickness follow the inherited fields in STEP. A nested holder collects slab face sets
 * per storey.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralSurfaceMember : IfcStructuralMember
	{
		internal IfcStructuralSurfaceMemberTypeEnum mPredefinedType = IfcStructuralSurfaceMemberTypeEnum.SHELL;
		/// <summary>
		/// Stays NaN when no layer is given.
		/// </summary>
		internal double mThickness = double.NaN;
		public double Thickness { get { return mThickness; } }
		internal IfcStructuralSurfaceMember() : base() { }
		// A member over a face (or other surface item) with the thickness and material of layer.
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sam, IfcRepresentationItem item, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer layer, int id) : base(sam, id)
		{
			mPredefinedType = type;
			// A topological item such as a face gets a Face topology representation; any other
			// item gets a Tessellation shape representation.
			mRepresentation = new IfcProductDefinitionShape(item is IfcTopologicalRepresentationItem t ? new IfcTopologyRepresentation("Face", t) : (IfcShapeModel)new IfcShapeRepresentation("Tessellation", item));
			if (layer != null)
			{
				mThickness = layer.mLayerThickness;
				MaterialSelect = layer.mMaterial;
			}
		}
		// As above, placed at placement.
		public IfcStructuralSurfaceMember(IfcStructuralAnalysisModel sam, IfcLocalPlacement placement, IfcRepresentationItem item, IfcStructuralSurfaceMemberTypeEnum type, IfcMaterialLayer layer, int id) : this(sam, item, type, layer, id)
		{
			// Replaces the shared model placement set by the base constructor.
			mObjectPlacement = placement;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType) + "," + ParserSTEP.DoubleToString(mThickness); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcStructuralSurfaceMemberTypeEnum>(strDef, ref ipos, len);
			mThickness = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}

		// The slab faces of one storey, by area section, collected while the areas are exported.
		public class HolderSurface
		{
			internal IfcSpatialElement mStorey;
			internal Dictionary<int, IfcConnectedFaceSet> mSlabsInternal = new Dictionary<int, IfcConnectedFaceSet>();
			public HolderSurface(IfcSpatialElement storey) { mStorey = storey; }
		}
	}
}
