/*
 * Base of every model entity. It holds the step id and database that DatabaseIfc's indexer
 * assigns, and writes the entity to JSON, XML and STEP. The JSON and XML writers put each entity
 * in full once and as a reference by id after that, tracked per export, while subclass overrides
 * fill in the fields. The parse helpers resolve STEP links through the database, so the entities
 * they point to must be registered first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class BaseClassIfc
	{
		/// <summary>
		/// Zero until the entity is placed in a database.
		/// </summary>
		internal int mStepId = 0;
		internal DatabaseIfc mDatabase = null;
		public int StepId { get { return mStepId; } }
		public DatabaseIfc Database { get { return mDatabase; } }
		internal virtual string StepClassName(ReleaseVersion release) { return GetType().Name.ToUpper(); }
		protected BaseClassIfc() { }
		protected BaseClassIfc(DatabaseIfc db) { if (db != null) db.appendObject(this); }
		/// <summary>
		/// After the copy has taken its own id from db, the options map the source's step id to
		/// this copy.
		/// </summary>
		protected BaseClassIfc(DatabaseIfc db, BaseClassIfc e, DuplicateOptions options) : this(db) { options.mDuplicated[e.mStepId] = this; }

		protected virtual List<T> Extract<T>(Type type)
		{
			List<T> list = new List<T>();
			if (type.IsInstanceOfType(this))
				list.Add((T)(object)this);
			return list;
		}
		public List<T> Extract<T>() { return Extract<T>(typeof(T)); }

		public string ToJSON() { return getJson(this, new SetJsonOptions()).ToString(); }
		internal JObject getJson(BaseClassIfc host, SetJsonOptions options)
		{
			JObject obj = new JObject();
			obj["type"] = GetType().Name;
			// An entity already written in this export becomes a stub with only type and href.
			// This also ends recursion on cycles.
			if (!options.mEncountered.Add(mStepId))
			{
				obj["href"] = mStepId;
				return obj;
			}
			obj["id"] = mStepId;
			setJSON(obj, host, options);
			return obj;
		}
		protected virtual void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options) { }
		protected void createArray<T>(JObject obj, string name, IEnumerable<T> items, BaseClassIfc host, SetJsonOptions options) where T : BaseClassIfc
		{
			obj[name] = new JArray(items.Where(x => x != null).Select(x => x.getJson(host, options)));
		}
		internal virtual void ReadJsonFaces(JObject obj) { }

		internal XmlElement getStepXmlNode(XmlDocument doc, string name, BaseClassIfc host, Dictionary<string, XmlElement> dict)
		{
			string id = "i" + mStepId;
			XmlElement element = doc.CreateElement(string.IsNullOrEmpty(name) ? GetType().Name : name, mDatabase.mXmlNamespace);
			if (dict.ContainsKey(id))
			{
				element.SetAttribute("ref", id);
				return element;
			}
			// The element is registered before its faces are written, so a nested reference back
			// to this entity becomes a ref element. Step id 12 gives "i12".
			dict[id] = element;
			element.SetAttribute("id", id);
			if (!string.IsNullOrEmpty(name))
				element.SetAttribute("type", GetType().Name);
			WriteXmlFaces(element, host, dict);
			return element;
		}
		internal virtual void ReadXmlFaces(XmlElement node) { }
		internal virtual void WriteXmlFaces(XmlElement node, BaseClassIfc host, Dictionary<string, XmlElement> dict) { }

		/// <summary>
		/// Step id 12 gives "#12=", then the upper-case class name and the fields in brackets.
		/// </summary>
		internal string StringSTEP(ReleaseVersion release) { return "#" + mStepId + "=" + StepClassName(release) + "(" + BuildStringSTEP(release) + ");"; }
		protected virtual string BuildStringSTEP(ReleaseVersion release) { return ""; }
		internal virtual void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) { }
		internal T ParseLink<T>(string s, ref int pos, int len) where T : BaseClassIfc { return mDatabase[ParserSTEP.StripLink(s, ref pos, len)] as T; }
		internal List<T> ParseLinks<T>(string s, ref int pos, int len) where T : BaseClassIfc { return ParserSTEP.StripListLink(s, ref pos, len).Select(x => mDatabase[x] as T).Where(x => x != null).ToList(); }
		/// <summary>
		/// A field that does not parse leaves the enum's default value.
		/// </summary>
		internal static E ParseEnum<E>(string s, ref int pos, int len) where E : struct { Enum.TryParse(ParserSTEP.StripField(s, ref pos, len), out E e); return e; }

		internal virtual bool IsGeometricallyEqual(BaseClassIfc o, double tol) { return o != null && o.GetType() == GetType(); }
		internal virtual BaseClassIfc DuplicateWithCache(DatabaseIfc db, DuplicateOptions options) { return null; }
		internal virtual int GetDeepestStepId() { return mStepId; }
		internal void ReplaceDatabase(BaseClassIfc revised)
		{
			if (mDatabase == null)
				return;
			// The old slot of revised is cleared first, because the indexer then rewrites
			// revised.mStepId to this id. This entity is left detached.
			mDatabase[revised.mStepId] = null;
			mDatabase[mStepId] = revised;
			mDatabase = null;
		}
		public bool Dispose(bool children) { return DisposeWorker(children); }
		protected virtual bool DisposeWorker(bool children)
		{
			if (mDatabase != null)
				mDatabase[mStepId] = null;
			mDatabase = null;
			return true;
		}
	}
}
