/*
 * A building that records the systems serving it. It can find or create a structural analysis
 * model among them and adds their entities to extraction results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcBuilding : IfcSpatialElement
	{
		internal List<IfcRelServicesBuildings> mServicedBySystems = new List<IfcRelServicesBuildings>();
		internal IfcBuilding() : base() { }
		public IfcBuilding(DatabaseIfc db, string name) : base(db)
		{
			Name = name;
			// Placed at the world origin with world axes.
			mObjectPlacement = new IfcLocalPlacement(new IfcAxis2Placement3D(db, Plane.WorldXY));
		}
		// The analysis model serving this building, made when there is none.
		public IfcStructuralAnalysisModel CreateOrFindStructAnalysisModel()
		{
			// Returns the first analysis model among the serving systems, if any.
			IfcStructuralAnalysisModel sam = mServicedBySystems.Select(x => x.mRelatingSystem).OfType<IfcStructuralAnalysisModel>().FirstOrDefault();
			// A new model takes this building and its name, with LOADING_3D as the only type.
			return sam ?? new IfcStructuralAnalysisModel(this, Name, IfcAnalysisModelTypeEnum.LOADING_3D);
		}
		protected override List<T> Extract<T>(Type type)
		{
			List<T> list = base.Extract<T>(type);
			// Entities held by each serving system are added after those the base finds.
			foreach (IfcRelServicesBuildings r in mServicedBySystems)
				list.AddRange(r.mRelatingSystem.Extract<T>());
			return list;
		}
		/// <summary>
		/// Three trailing attributes are written as unset.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + ",$,$,$"; }
	}
}
