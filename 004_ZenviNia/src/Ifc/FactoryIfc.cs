using System;
using System.Reflection;

namespace ZenviNia.Ifc
{
	public class FactoryIfc
	{
		internal DatabaseIfc mDatabase;
		public FactoryOptions Options { get; } = new FactoryOptions();
		private IfcOwnerHistory mOwnerHistory = null;
		internal FactoryIfc(DatabaseIfc db) { mDatabase = db; }
		// The owner history of new objects: this user and application, made once when first asked.
		internal IfcOwnerHistory OwnerHistory
		{
			get
			{
				if (mOwnerHistory == null && Options.GenerateOwnerHistory)
				{
					IfcOrganization org = new IfcOrganization(mDatabase, "ZenviNia");
					mOwnerHistory = new IfcOwnerHistory(new IfcPersonAndOrganization(new IfcPerson(mDatabase, Environment.UserName), org), new IfcApplication(org, typeof(FactoryIfc).Assembly.GetName().Version.ToString(), "ZenviNia"));
				}
				return Options.GenerateOwnerHistory ? mOwnerHistory : null;
			}
		}

		public T Duplicate<T>(T entity, DuplicateOptions options) where T : BaseClassIfc
		{
			if (entity == null)
				return null;
			if (options.mDuplicated.TryGetValue(entity.StepId, out BaseClassIfc done))
				return done as T;
			return (entity.DuplicateWithCache(mDatabase, options) ?? duplicateItem(entity, options)) as T;
		}
		// A copy through the entity's own (database, original, options) constructor.
		internal BaseClassIfc duplicateItem(BaseClassIfc entity, DuplicateOptions options)
		{
			ConstructorInfo ctor = entity.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(DatabaseIfc), entity.GetType(), typeof(DuplicateOptions) }, null);
			return ctor == null ? null : ctor.Invoke(new object[] { mDatabase, entity, options }) as BaseClassIfc;
		}

		public class FactoryOptions
		{
			public bool GenerateOwnerHistory = true;
		}
	}
}
