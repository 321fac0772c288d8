/*
 * Holds a model's entities in a list indexed by step id, and reads and writes them. A STEP file is
 * read in two passes. The first creates an empty entity for each known class name under its file
 * id, and the second parses the fields, so links to ids further on in the file resolve. JSON and
 * XML reading creates entities by type name under new ids, keeping the file's ids in maps for
 * later references.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace ZenviNia.Ifc
{
	public class DatabaseIfc
	{
		/// <summary>
		/// Keys are upper-case class names, so a STEP name such as IFCX finds the class IfcX.
		/// </summary>
		private static Dictionary<string, Type> mTypes = loadableTypes().Where(x => x.Namespace == "ZenviNia.Ifc" && !x.IsAbstract && typeof(BaseClassIfc).IsAssignableFrom(x)).ToDictionary(x => x.Name.ToUpper());
		private static IEnumerable<Type> loadableTypes()
		{
			try
			{
				return typeof(DatabaseIfc).Assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(x => x != null);
			}
		}
		/// <summary>
		/// Slot 0 stays null, so step ids start at 1 and the getter returns null for ids of zero or
		/// less.
		/// </summary>
		private List<BaseClassIfc> mItems = new List<BaseClassIfc>() { null };
		private Dictionary<int, BaseClassIfc> mJsonIds = new Dictionary<int, BaseClassIfc>();
		internal Dictionary<string, IfcConnectedFaceSet> equivalentItems = new Dictionary<string, IfcConnectedFaceSet>();
		internal string mXmlNamespace = "http://www.buildingsmart-tech.org/ifcXML/IFC4/final";
		internal ModelView mModelView = ModelView.Ifc4;
		internal ReleaseVersion mRelease = ReleaseVersion.IFC4;
		internal IfcContext mContext = null;
		public ReleaseVersion Release { get { return mRelease; } }
		public double ScaleSI { get { return mContext?.mUnitsInContext?.LengthScale ?? 1; } }
		private double mTolerance = double.NaN;
		/// <summary>
		/// NaN means unset. The default is 0.0001 divided by ScaleSI, which is 1 without a context
		/// or units, so ScaleSI 0.001 gives 0.1.
		/// </summary>
		public double Tolerance { get { return double.IsNaN(mTolerance) ? 0.0001 / ScaleSI : mTolerance; } set { mTolerance = value; } }
		public double ToleranceAngleRadians { get { return Math.PI / 1800; } }
		public FactoryIfc Factory { get; }
		public IfcContext Context { get { return mContext; } }
		public BaseClassIfc this[int id]
		{
			get { return id > 0 && id < mItems.Count ? mItems[id] : null; }
			set
			{
				// Setting id 10 on a list of 3 entries first pads it with nulls up to index 10. A
				// null value empties the slot without touching the entity that was there.
				while (mItems.Count <= id)
					mItems.Add(null);
				mItems[id] = value;
				if (value != null)
				{
					value.mStepId = id;
					value.mDatabase = this;
				}
			}
		}
		public DatabaseIfc() : this(ModelView.Ifc4) { }
		public DatabaseIfc(ModelView view)
		{
			mModelView = view;
			// Views at or after Ifc2x3Coordination in the enum's order map to IFC2x3.
			mRelease = view >= ModelView.Ifc2x3Coordination ? ReleaseVersion.IFC2x3 : ReleaseVersion.IFC4;
			Factory = new FactoryIfc(this);
		}
		// An empty model of the release, making owner histories for its objects when generate is set.
		public DatabaseIfc(bool generate, ReleaseVersion release) : this(release == ReleaseVersion.IFC2x3 ? ModelView.Ifc2x3NotAssigned : ModelView.Ifc4NotAssigned)
		{
			mRelease = release;
			Factory.Options.GenerateOwnerHistory = generate;
		}
		public DatabaseIfc(string path) : this(ModelView.Ifc4)
		{
			List<Tuple<BaseClassIfc, string>> parsed = new List<Tuple<BaseClassIfc, string>>();
			ConcurrentDictionary<int, BaseClassIfc> dictionary = new ConcurrentDictionary<int, BaseClassIfc>();
			foreach (string record in SplitRecords(File.ReadAllText(path)))
			{
				// This switches the release passed to every record's field parsing in the second
				// pass.
				if (record.StartsWith("FILE_SCHEMA") && record.ToUpper().Contains("IFC2X3"))
				{
					mRelease = ReleaseVersion.IFC2x3;
					mModelView = ModelView.Ifc2x3NotAssigned;
				}
				int eq = record.IndexOf('='), open = record.IndexOf('(');
				// Header records, and any record without '=' before '(', are skipped.
				if (!record.StartsWith("#") || eq < 0 || open < eq)
					continue;
				// Records of unknown classes are skipped, which leaves their ids empty so links to
				// them resolve to null.
				if (!mTypes.TryGetValue(record.Substring(eq + 1, open - eq - 1).Trim(), out Type type))
					continue;
				// Passing true lets a non-public parameterless constructor be used.
				BaseClassIfc entity = Activator.CreateInstance(type, true) as BaseClassIfc;
				int id = int.Parse(record.Substring(1, eq - 1).Trim());
				this[id] = entity;
				dictionary[id] = entity;
				// The record "#5=IFCX(#1,'a')" gives id 5, class IFCX and the field text "#1,'a'"
				// between the first '(' and the last ')'.
				parsed.Add(Tuple.Create(entity, record.Substring(open + 1, record.LastIndexOf(')') - open - 1)));
			}
			foreach (Tuple<BaseClassIfc, string> t in parsed)
			{
				int pos = 0;
				try
				{
					t.Item1.ParseStepFaces(t.Item2, ref pos, mRelease, t.Item2.Length, dictionary);
				}
				catch (Exception)
				{
					// A record not in the form written for its type keeps what was read before.
				}
			}
		}
		// The statements of a STEP file, split at semicolons outside strings, comments removed.
		private static IEnumerable<string> SplitRecords(string text)
		{
			StringBuilder sb = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (!quoted && c == '/' && i + 1 < text.Length && text[i + 1] == '*')
				{
					int end = text.IndexOf("*/", i + 2);
					i = end < 0 ? text.Length : end + 1;
					continue;
				}
				// A doubled quote inside a string toggles twice, so the string stays open.
				if (c == '\'')
					quoted = !quoted;
				if (!quoted && c == ';')
				{
					yield return sb.ToString().Trim();
					sb.Clear();
				}
				else if (quoted || (c != '\r' && c != '\n'))
					sb.Append(c);
			}
		}
		internal int NextStepId { get { return mItems.Count; } }
		internal void appendObject(BaseClassIfc entity) { this[mItems.Count] = entity; }

		public bool WriteFile(string path)
		{
			try
			{
				string view = mModelView == ModelView.CoordinationView_V2 ? "CoordinationView_V2.0" : mModelView == ModelView.Ifc2x3Coordination ? "CoordinationView" : mModelView == ModelView.DesignTransferView ? "DesignTransferView" : "NotAssigned";
				StringBuilder sb = new StringBuilder("ISO-10303-21;\r\nHEADER;\r\nFILE_DESCRIPTION(('ViewDefinition [" + view + "]'),'2;1');\r\n");
				sb.Append("FILE_NAME(" + STEP.ParserSTEP.StringToString(Path.GetFileName(path)) + ",'" + DateTime.Now.ToString("s") + "',(''),(''),'ZenviNia','ZenviNia','');\r\n");
				sb.Append("FILE_SCHEMA(('" + (mRelease == ReleaseVersion.IFC2x3 ? "IFC2X3" : "IFC4") + "'));\r\nENDSEC;\r\n\r\nDATA;\r\n");
				foreach (BaseClassIfc entity in mItems)
				{
					if (entity != null)
						sb.Append(entity.StringSTEP(mRelease)).Append("\r\n");
				}
				sb.Append("ENDSEC;\r\n\r\nEND-ISO-10303-21;\r\n");
				File.WriteAllText(path, sb.ToString());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal T parseJObject<T>(JObject obj) where T : BaseClassIfc
		{
			if (obj == null)
				return null;
			JToken href = obj["href"];
			if (href != null)
				return mJsonIds.TryGetValue(href.Value<int>(), out BaseClassIfc found) ? found as T : null;
			if (!mTypes.TryGetValue(obj["type"]?.ToString().ToUpper() ?? "", out Type type))
				return null;
			BaseClassIfc entity = Activator.CreateInstance(type, true) as BaseClassIfc;
			// The entity takes the next step id here; the file's id goes only into mJsonIds. It is
			// mapped before its fields are read, so nested hrefs back to it resolve.
			appendObject(entity);
			if (obj["id"] != null)
				mJsonIds[obj["id"].Value<int>()] = entity;
			entity.ReadJsonFaces(obj);
			return entity as T;
		}
		internal List<T> fromJson<T>(JArray array) where T : BaseClassIfc
		{
			return array == null ? new List<T>() : array.OfType<JObject>().Select(x => parseJObject<T>(x)).Where(x => x != null).ToList();
		}
		internal T fromXmlNode<T>(XmlElement node) where T : BaseClassIfc
		{
			if (node == null)
				return null;
			string id = node.GetAttribute("ref");
			if (!string.IsNullOrEmpty(id))
				return mXmlIds.TryGetValue(id, out BaseClassIfc found) ? found as T : null;
			string name = node.HasAttribute("type") ? node.GetAttribute("type") : node.LocalName;
			if (!mTypes.TryGetValue(name.ToUpper(), out Type type))
				return null;
			BaseClassIfc entity = Activator.CreateInstance(type, true) as BaseClassIfc;
			appendObject(entity);
			// The id is mapped before ReadXmlFaces, so nested ref elements pointing back to this
			// node resolve.
			mXmlIds[node.GetAttribute("id")] = entity;
			entity.ReadXmlFaces(node);
			return entity as T;
		}
		private Dictionary<string, BaseClassIfc> mXmlIds = new Dictionary<string, BaseClassIfc>();
	}
}
