/*
 * Builds, writes and parses typed values of the form TYPE(value). The subclasses of IfcValue are
 * found once by reflection and keyed by their upper-case class names. A value holds either text or
 * a number; text takes precedence when writing, and NaN with no text is written as $.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A typed value as STEP writes it, such as IFCAREAMEASURE(0.01) or IFCLABEL('Name'); a type
	// with its own class here is read back as that class.
	[Serializable]
	public class IfcValue
	{
		/// <summary>
		/// Keys are upper-cased class names, so IfcThermodynamicTemperatureMeasure is found under
		/// IFCTHERMODYNAMICTEMPERATUREMEASURE, the form STEP writes.
		/// </summary>
		private static Dictionary<string, Type> mTypes = typeof(IfcValue).Assembly.GetTypes().Where(x => x.IsSubclassOf(typeof(IfcValue))).ToDictionary(x => x.Name.ToUpper());
		internal string mType;
		/// <summary>
		/// NaN marks the absence of a number; DoubleToString writes it as $.
		/// </summary>
		internal double mMeasure = double.NaN;
		internal string mText = null;
		public double Measure { get { return mMeasure; } }
		internal IfcValue(string type, double measure) { mType = type; mMeasure = measure; }
		protected IfcValue(double measure) { mType = GetType().Name.ToUpper(); mMeasure = measure; }
		protected IfcValue(string text) { mType = GetType().Name.ToUpper(); mText = text; }
		public override string ToString() { return mType + "(" + (mText != null ? ParserSTEP.StringToString(mText) : ParserSTEP.DoubleToString(mMeasure)) + ")"; }
		internal static IfcValue Parse(string token)
		{
			int i = token.IndexOf('(');
			// A token with no parenthesis, or with one at the very start, has no type name, so no
			// value is returned.
			if (i <= 0)
				return null;
			// inner drops the type name and the final character, which is taken to be the closing
			// parenthesis: IFCLABEL('Wall') gives type IFCLABEL and inner 'Wall'.
			string type = token.Substring(0, i).Trim(), inner = token.Substring(i + 1, token.Length - i - 2).Trim();
			bool text = inner.StartsWith("'");
			if (!mTypes.TryGetValue(type, out Type t))
				return text ? new IfcValue(type, double.NaN) { mText = ParserSTEP.ParseString(inner) } : new IfcValue(type, ParserSTEP.ParseDouble(inner));
			// A known subclass is built through its public constructor that takes a string or a
			// double, so it needs the matching one; IFCTHERMODYNAMICTEMPERATUREMEASURE(20.) gives
			// that class holding 20.
			return Activator.CreateInstance(t, text ? (object)ParserSTEP.ParseString(inner) : ParserSTEP.ParseDouble(inner)) as IfcValue;
		}
	}
}
