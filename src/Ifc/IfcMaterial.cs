/*
 * A named material that can carry property sets of single values; its description and category are
 * written to STEP only beyond IFC2x3. SetMechanical and SetSteel pass their numbers to
 * addProperties. It turns each non-zero value into a property, groups them into a set tied to this
 * material, and records the new step ids in the caller's list. Property and convert read those
 * values back, so an analysis material gets 0 for any property never set or dropped as zero.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMaterial : BaseClassIfc
	{
		internal string mName = "", mDescription = null, mCategory = null;
		internal List<IfcMaterialProperties> mHasProperties = new List<IfcMaterialProperties>();
		public string Name { get { return mName; } set { mName = value; } }
		public string Category { get { return mCategory; } set { mCategory = value; } }
		internal IfcMaterial() : base() { }
		public IfcMaterial(DatabaseIfc db, string name) : base(db) { mName = name; }
		// Mechanical properties in SI units: viscosity, elastic and shear moduli, Poisson's ratio,
		// thermal expansion and mass density; zero values are left out. ids takes the new step ids.
		public void SetMechanical(double viscosity, double youngs, double shear, double poisson, double expansion, double density, List<int> ids)
		{
			// Each tuple is property name, STEP measure type and value; the five mechanical values
			// share one set, and density goes to a separate common set.
			addProperties("Pset_MaterialMechanical", ids, Tuple.Create("DynamicViscosity", "IFCDYNAMICVISCOSITYMEASURE", viscosity), Tuple.Create("YoungModulus", "IFCMODULUSOFELASTICITYMEASURE", youngs),
				Tuple.Create("ShearModulus", "IFCMODULUSOFELASTICITYMEASURE", shear), Tuple.Create("PoissonRatio", "IFCPOSITIVERATIOMEASURE", poisson),
				Tuple.Create("ThermalExpansionCoefficient", "IFCTHERMALEXPANSIONCOEFFICIENTMEASURE", expansion));
			addProperties("Pset_MaterialCommon", ids, Tuple.Create("MassDensity", "IFCMASSDENSITYMEASURE", density));
		}
		// As SetMechanical, with the steel strengths and strains.
		public void SetSteel(double viscosity, double youngs, double shear, double poisson, double expansion, double density, double yieldStress, double ultimateStress, double ultimateStrain, double hardeningModule, double proportionalStress, double plasticStrain, List<int> ids)
		{
			// The steel set is added after the mechanical and common ones, so ids gets their
			// entries first.
			SetMechanical(viscosity, youngs, shear, poisson, expansion, density, ids);
			addProperties("Pset_MaterialSteel", ids, Tuple.Create("YieldStress", "IFCPRESSUREMEASURE", yieldStress), Tuple.Create("UltimateStress", "IFCPRESSUREMEASURE", ultimateStress),
				Tuple.Create("UltimateStrain", "IFCPOSITIVERATIOMEASURE", ultimateStrain), Tuple.Create("HardeningModule", "IFCMODULUSOFELASTICITYMEASURE", hardeningModule),
				Tuple.Create("ProportionalStress", "IFCPRESSUREMEASURE", proportionalStress), Tuple.Create("PlasticStrain", "IFCPOSITIVERATIOMEASURE", plasticStrain));
		}
		private void addProperties(string name, List<int> ids, params Tuple<string, string, double>[] values)
		{
			// IFC2x3 has no material property sets: make no values that nothing would refer to.
			if (mDatabase.Release == ReleaseVersion.IFC2x3)
				return;
			// Zero and NaN values become no property; for example, a shear modulus of 0 is left
			// out and later reads back as NaN from Property.
			List<IfcPropertySingleValue> properties = values.Where(x => x.Item3 != 0 && !double.IsNaN(x.Item3)).Select(x => new IfcPropertySingleValue(mDatabase, x.Item1, x.Item2, x.Item3)).ToList();
			if (properties.Count == 0)
				return;
			// The set's constructor adds it to mHasProperties, which is how Property finds these
			// values.
			IfcMaterialProperties pset = new IfcMaterialProperties(name, this);
			pset.mProperties.AddRange(properties);
			// Property ids go into the list before the set's own id.
			ids.AddRange(properties.Select(x => x.StepId));
			ids.Add(pset.StepId);
		}
		// The value of a property in any of the material's property sets, or NaN.
		internal double Property(string name)
		{
			// The first match across all sets wins, taken in the order the sets were added.
			IfcPropertySingleValue p = mHasProperties.SelectMany(x => x.mProperties).FirstOrDefault(x => x.mName == name);
			return p == null || p.mNominalValue == null ? double.NaN : p.mNominalValue.mMeasure;
		}
		// An analysis material with the mechanical properties of this one; those not given are 0.
		public StructMaterial convert()
		{
			Func<string, double> value = name => { double d = Property(name); return double.IsNaN(d) ? 0 : d; };
			// Fy comes from YieldStress, which only SetSteel writes, so after SetMechanical alone
			// it is 0.
			return new SapMaterial(0, mName, value("YoungModulus"), value("PoissonRatio"), value("ShearModulus"), value("MassDensity"), value("ThermalExpansionCoefficient"), 0) { Fy = value("YieldStress") };
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.StringToString(mName) + (release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.StringToString(mDescription) + "," + ParserSTEP.StringToString(mCategory));
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			// An IFC2x3 record ends after the name, so parsing stops there and description and
			// category stay null.
			if (ipos >= len)
				return;
			mDescription = ParserSTEP.StripString(strDef, ref ipos, len);
			mCategory = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
