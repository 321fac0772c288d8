/*
 * Links a system group to the buildings it serves, writing the system before the building list. It
 * adds itself to each building's mServicedBySystems both on creation and after parsing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelServicesBuildings : IfcRoot
	{
		internal IfcGroup mRelatingSystem = null;
		internal List<IfcBuilding> mRelatedBuildings = new List<IfcBuilding>();
		internal IfcRelServicesBuildings() : base() { }
		internal IfcRelServicesBuildings(IfcGroup system, IfcBuilding building) : base(system.Database)
		{
			mRelatingSystem = system;
			mRelatedBuildings.Add(building);
			// Appended, so a building can be serviced by several systems.
			building.mServicedBySystems.Add(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mRelatingSystem) + "," + ParserSTEP.ListLinkToString(mRelatedBuildings); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatingSystem = ParseLink<IfcGroup>(strDef, ref ipos, len);
			mRelatedBuildings = ParseLinks<IfcBuilding>(strDef, ref ipos, len);
			// Every parsed building gets the back link, matching what the constructor does for its
			// single building.
			mRelatedBuildings.ForEach(x => x.mServicedBySystems.Add(this));
		}
	}
}
