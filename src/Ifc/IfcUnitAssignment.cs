/*
 * Holds the list of units a model uses and finds a named unit by its unit type. An assignment
 * built from a Length choice starts with one length unit: millimetre, metre, or a foot defined as
 * 0.3048 of an SI metre. assignStandard then adds SI units for other quantities, but only where no
 * unit of that type is present. The indexer and LengthScale look only at named units, and the list
 * is written to and read back from STEP as links.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcUnitAssignment : BaseClassIfc
	{
		public enum Length { Millimetre, Metre, Foot }
		internal List<IfcUnit> mUnits = new List<IfcUnit>();
		/// <summary>
		/// Returns the first named unit of that type, or null; derived units in the list are
		/// skipped.
		/// </summary>
		public IfcNamedUnit this[IfcUnitEnum unitType] { get { return mUnits.OfType<IfcNamedUnit>().FirstOrDefault(x => x.mUnitType == unitType); } }
		// Metres per length unit of the model.
		internal double LengthScale { get { return this[IfcUnitEnum.LENGTHUNIT]?.SIFactor ?? 1; } }
		internal IfcUnitAssignment() : base() { }
		/// <summary>
		/// The database is taken from the first unit, so an empty list throws.
		/// </summary>
		public IfcUnitAssignment(List<IfcUnit> units) : base((units[0] as BaseClassIfc).Database) { mUnits.AddRange(units); }
		internal IfcUnitAssignment(DatabaseIfc db, Length length) : base(db)
		{
			// A foot becomes a conversion-based unit wrapping 0.3048 SI metres; millimetre and
			// metre are SI metres with or without the MILLI prefix.
			if (length == Length.Foot)
				mUnits.Add(new IfcConversionBasedUnit(IfcUnitEnum.LENGTHUNIT, "FOOT", new IfcMeasureWithUnit("IFCLENGTHMEASURE", 0.3048, new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.NONE, IfcSIUnitName.METRE))));
			else
				mUnits.Add(new IfcSIUnit(db, IfcUnitEnum.LENGTHUNIT, length == Length.Millimetre ? IfcSIPrefix.MILLI : IfcSIPrefix.NONE, IfcSIUnitName.METRE));
		}
		// Adds the SI unit of each quantity a structural model uses that has no unit yet.
		public void assignStandard()
		{
			foreach (Tuple<IfcUnitEnum, IfcSIPrefix, IfcSIUnitName> t in new[] {
				Tuple.Create(IfcUnitEnum.AREAUNIT, IfcSIPrefix.NONE, IfcSIUnitName.SQUARE_METRE), Tuple.Create(IfcUnitEnum.VOLUMEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.CUBIC_METRE),
				Tuple.Create(IfcUnitEnum.PLANEANGLEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.RADIAN), Tuple.Create(IfcUnitEnum.MASSUNIT, IfcSIPrefix.KILO, IfcSIUnitName.GRAM),
				Tuple.Create(IfcUnitEnum.TIMEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.SECOND), Tuple.Create(IfcUnitEnum.FORCEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.NEWTON),
				Tuple.Create(IfcUnitEnum.PRESSUREUNIT, IfcSIPrefix.NONE, IfcSIUnitName.PASCAL), Tuple.Create(IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT, IfcSIPrefix.NONE, IfcSIUnitName.DEGREE_CELSIUS) })
			{
				// A unit already assigned for a type, such as a non-SI pressure unit, is kept, and
				// no second unit of that type is added.
				if (this[t.Item1] == null)
					mUnits.Add(new IfcSIUnit(mDatabase, t.Item1, t.Item2, t.Item3));
			}
		}
		/// <summary>
		/// Only units that are BaseClassIfc objects are written, as a link list such as (#5,#6).
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mUnits.OfType<BaseClassIfc>()); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Links that resolve to objects that are not units are dropped, and the list read
			// replaces any units already held.
			mUnits = ParseLinks<BaseClassIfc>(strDef, ref ipos, len).OfType<IfcUnit>().ToList();
		}
	}
}
