/*
 * Creates shared entities for one target database and copies entities into it. Units, boundary
 * conditions and the owner history are built lazily and cached on the factory, so repeated
 * requests can return one instance. Boundary conditions are keyed by a string built from their
 * kind and their six stiffness values. Duplicate tries three things in order. It first checks the
 * map in DuplicateOptions, then the entity's own DuplicateWithCache, and last a reflected copy
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	public class FactoryIfc
	{
		/// <summary>
		/// The database that every entity made here is created in, and that copies are made into.
		/// </summary>
		internal DatabaseIfc mDatabase;
		public FactoryOptions Options { get; } = new FactoryOptions();
		private IfcOwnerHistory mOwnerHistory = null;
		private IfcSIUnit mSILength = null;
		/// <summary>
		/// Keyed by "Support" or "Release" followed by the six stiffness strings, so equal
		/// combinations map to one entity.
		/// </summary>
		private Dictionary<string, IfcBoundaryNodeCondition> mBoundaryConditions = new Dictionary<string, IfcBoundaryNodeCondition>();
		/// <summary>
		/// Built on first read and then reused. SIUnit itself makes a new unit on every call, so
		/// only this length unit is shared.
		/// </summary>
		public IfcSIUnit SILength { get { return mSILength ?? (mSILength = SIUnit(IfcUnitEnum.LENGTHUNIT, IfcSIPrefix.NONE, IfcSIUnitName.METRE)); } }
		public IfcSIUnit SIUnit(IfcUnitEnum type, IfcSIPrefix prefix, IfcSIUnitName name) { return new IfcSIUnit(mDatabase, type, prefix, name); }
		// A common unit by its size in SI units: degrees in radians, feet and inches in metres.
		public IfcConversionBasedUnit ConversionUnit(IfcConversionBasedUnit.CommonUnitName name)
		{
			if (name == IfcConversionBasedUnit.CommonUnitName.DEGREE)
				return new IfcConversionBasedUnit(IfcUnitEnum.PLANEANGLEUNIT, "DEGREE", new IfcMeasureWithUnit("IFCPLANEANGLEMEASURE", ggBasic.DEGREES_TO_RADIANS, SIUnit(IfcUnitEnum.PLANEANGLEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.RADIAN)));
			// Any name other than DEGREE is a length. FOOT scales by 0.3048 metres and every other
			// name by 0.0254, so twelve inches come to 0.3048 metres.
			return new IfcConversionBasedUnit(IfcUnitEnum.LENGTHUNIT, name.ToString(), new IfcMeasureWithUnit("IFCLENGTHMEASURE", name == IfcConversionBasedUnit.CommonUnitName.FOOT ? 0.3048 : 0.0254, SILength));
		}
		// One condition for each combination of stiffnesses, named as a support or a member end release.
		public IfcBoundaryNodeCondition FindOrCreateBoundaryNodeCondition(bool support, Triple<IfcTranslationalStiffnessSelect> translation, Triple<IfcRotationalStiffnessSelect> rotation)
		{
			// The key depends on the values' string forms. Two stiffness selects that print alike
			// share one condition.
			string key = (support ? "Support" : "Release") + string.Join(",", new object[] { translation.X, translation.Y, translation.Z, rotation.X, rotation.Y, rotation.Z });
			if (!mBoundaryConditions.TryGetValue(key, out IfcBoundaryNodeCondition condition))
				mBoundaryConditions[key] = condition = new IfcBoundaryNodeCondition(mDatabase, (support ? "Support" : "Release") + (mBoundaryConditions.Count + 1), translation.X, translation.Y, translation.Z, rotation.X, rotation.Y, rotation.Z);
			return condition;
		}
		// As above with each component rigid or free.
		public IfcBoundaryNodeCondition FindOrCreateBoundaryNodeCondition(bool support, bool x, bool y, bool z, bool rx, bool ry, bool rz)
		{
			return FindOrCreateBoundaryNodeCondition(support, new Triple<IfcTranslationalStiffnessSelect>(new IfcTranslationalStiffnessSelect(x), new IfcTranslationalStiffnessSelect(y), new IfcTranslationalStiffnessSelect(z)),
				new Triple<IfcRotationalStiffnessSelect>(new IfcRotationalStiffnessSelect(rx), new IfcRotationalStiffnessSelect(ry), new IfcRotationalStiffnessSelect(rz)));
		}
		internal FactoryIfc(DatabaseIfc db) { mDatabase = db; }
		// The owner history of new objects: this user and application, made once when first asked.
		internal IfcOwnerHistory OwnerHistory
		{
			get
			{
				// Built only while the option is on. Turning it off later makes the getter return
				// null but keeps the cached history.
				if (mOwnerHistory == null && Options.GenerateOwnerHistory)
				{
					IfcOrganization org = new IfcOrganization(mDatabase, "ZenviNia");
					// The person is the operating-system user name, and the version is this
					// assembly's version.
					mOwnerHistory = new IfcOwnerHistory(new IfcPersonAndOrganization(new IfcPerson(mDatabase, Environment.UserName), org), new IfcApplication(org, typeof(FactoryIfc).Assembly.GetName().Version.ToString(), "ZenviNia"));
				}
				return Options.GenerateOwnerHistory ? mOwnerHistory : null;
			}
		}

		/// <summary>
		/// Copies entity into this factory's database. The result is cast with as, so a copy of
		/// another type comes back as null.
		/// </summary>
		public T Duplicate<T>(T entity, DuplicateOptions options) where T : BaseClassIfc
		{
			if (entity == null)
				return null;
			// An entity already copied in this pass returns its earlier copy, so references shared
			// in the source stay shared in the copy.
			if (options.mDuplicated.TryGetValue(entity.StepId, out BaseClassIfc done))
				return done as T;
			// Reflection is used only when DuplicateWithCache returns null; if both give null, the
			// result is null.
			return (entity.DuplicateWithCache(mDatabase, options) ?? duplicateItem(entity, options)) as T;
		}
		// A copy through the entity's own (database, original, options) constructor.
		internal BaseClassIfc duplicateItem(BaseClassIfc entity, DuplicateOptions options)
		{
			// The second parameter must be exactly the runtime type, because constructors are not
			// inherited. A subclass without its own copy constructor therefore yields null.
			ConstructorInfo ctor = entity.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(DatabaseIfc), entity.GetType(), typeof(DuplicateOptions) }, null);
			return ctor == null ? null : ctor.Invoke(new object[] { mDatabase, entity, options }) as BaseClassIfc;
		}

		/// <summary>
		/// Settings that change what the factory generates.
		/// </summary>
		public class FactoryOptions
		{
			/// <summary>
			/// When false, OwnerHistory returns null and no person, organization or application is
			/// created.
			/// </summary>
			public bool GenerateOwnerHistory = true;
		}
	}
}
