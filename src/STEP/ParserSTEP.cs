/*
 * Reads and writes the text of STEP attributes. NextToken splits an attribute list at commas
 * outside parentheses and quoted strings and moves a shared position forward. Each Strip method
 * reads one attribute that way and converts it, so callers pass the same pos along and read
 * attributes in order. The ToString methods produce the matching text: $ for unset, .T. or .F. for
 * booleans, #id for links, and quoted, escaped strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZenviNia.STEP
{
	public static class ParserSTEP
	{
		// The next attribute at depth 0 from pos; pos moves past its comma.
		internal static string NextToken(string s, ref int pos, int len)
		{
			int depth = 0, start = pos;
			bool quoted = false;
			for (; pos < len; pos++)
			{
				char c = s[pos];
				// A quote toggles quoting; a doubled quote '' inside a string toggles twice and so
				// stays quoted. Brackets and commas inside quotes are ignored.
				if (c == '\'')
					quoted = !quoted;
				else if (quoted)
					continue;
				else if (c == '(')
					depth++;
				else if (c == ')')
					depth--;
				else if (c == ',' && depth == 0)
					break;
			}
			// With s = 1.5,(2,3),'a,b' successive calls return 1.5, then (2,3), then 'a,b', each
			// trimmed of spaces.
			string token = s.Substring(start, Math.Min(pos, len) - start).Trim();
			// Steps past the comma; at the end of the text pos becomes len + 1, which ends any
			// loop that tests pos < len.
			pos++;
			return token;
		}
		internal static List<string> SplitList(string token)
		{
			List<string> result = new List<string>();
			// Anything that does not start with a parenthesis, such as $, gives an empty list.
			if (token.Length < 2 || token[0] != '(')
				return result;
			// Drops the outer parentheses, taking the last character as the closing one; (1,(2,3))
			// gives 1 and (2,3).
			string inner = token.Substring(1, token.Length - 2);
			int pos = 0;
			while (pos < inner.Length)
				result.Add(NextToken(inner, ref pos, inner.Length));
			return result;
		}
		/// <summary>
		/// Anything other than #n, such as $, gives 0.
		/// </summary>
		internal static int ParseLink(string token) { return token.StartsWith("#") ? int.Parse(token.Substring(1)) : 0; }
		internal static double ParseDouble(string token)
		{
			// A typed value such as IFCLENGTHMEASURE(2.5) is unwrapped to 2.5; $ and * become NaN,
			// and numbers are parsed in the invariant culture, so a point is the decimal
			// separator.
			int i = token.IndexOf('(');
			if (i > 0)
				token = token.Substring(i + 1, token.Length - i - 2);
			return token == "$" || token == "*" ? double.NaN : double.Parse(token, CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// A link list such as (#3,#4) gives 3 and 4.
		/// </summary>
		public static List<int> StripListLink(string s, ref int pos, int len) { return SplitList(NextToken(s, ref pos, len)).ConvertAll(ParseLink); }
		internal static int StripLink(string s, ref int pos, int len) { return ParseLink(NextToken(s, ref pos, len)); }
		internal static double StripDouble(string s, ref int pos, int len) { return ParseDouble(NextToken(s, ref pos, len)); }
		internal static List<double> StripListDouble(string s, ref int pos, int len) { return SplitList(NextToken(s, ref pos, len)).ConvertAll(ParseDouble); }
		/// <summary>
		/// Removes surrounding dots, so .T. gives T and an enum .METRE. gives METRE.
		/// </summary>
		internal static string StripField(string s, ref int pos, int len) { return NextToken(s, ref pos, len).Trim('.'); }
		/// <summary>
		/// Only .T. is true; .F., .U. and $ are all false.
		/// </summary>
		internal static bool StripBool(string s, ref int pos, int len) { return StripField(s, ref pos, len) == "T"; }
		internal static string StripString(string s, ref int pos, int len) { return ParseString(NextToken(s, ref pos, len)); }
		internal static string ParseString(string token)
		{
			// Returns null for $ or for any token that does not open with a quote.
			if (token.Length < 2 || token[0] != '\'')
				return null;
			// Takes the last character as the closing quote.
			string str = token.Substring(1, token.Length - 2);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				// A doubled quote stands for one quote: the first is skipped and the second is
				// appended below.
				if (c == '\'' && i + 1 < str.Length && str[i + 1] == '\'')
					i++;
				else if (c == '\\' && i + 1 < str.Length)
				{
					// A doubled backslash stands for one backslash: skip ahead and append it
					// below.
					if (str[i + 1] == '\\')
						i++;
					else if (string.CompareOrdinal(str, i, "\\X2\\", 0, 4) == 0)
					{
						// \X2\ starts a run of four-digit hex groups, each one UTF-16 code unit,
						// ended by \X0\; for example, \X2\00E9\X0\ gives é.
						int end = str.IndexOf("\\X0\\", i + 4);
						for (int j = i + 4; j + 4 <= end; j += 4)
							sb.Append((char)Convert.ToInt32(str.Substring(j, 4), 16));
						// The loop's i++ then lands just after the last backslash of the end
						// marker.
						i = end + 3;
						continue;
					}
					else if (string.CompareOrdinal(str, i, "\\X\\", 0, 3) == 0)
					{
						// \X\ is followed by two hex digits for one character, so \X\E9 gives é; i
						// += 4 plus the loop's i++ skips the escape and both digits.
						sb.Append((char)Convert.ToInt32(str.Substring(i + 3, 2), 16));
						i += 4;
						continue;
					}
					else if (string.CompareOrdinal(str, i, "\\S\\", 0, 3) == 0)
					{
						// \S\ shifts the next character up by 128, so \S\A (65) gives character
						// 193.
						sb.Append((char)(str[i + 3] + 128));
						i += 3;
						continue;
					}
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
		internal static string StringToString(string str)
		{
			// null is written as the unset marker $.
			if (str == null)
				return "$";
			StringBuilder sb = new StringBuilder("'");
			foreach (char c in str)
			{
				// Quotes and backslashes are doubled so that ParseString reads them back
				// unchanged.
				if (c == '\'')
					sb.Append("''");
				else if (c == '\\')
					sb.Append("\\\\");
				else if (c < 32 || c > 126)
					sb.Append("\\X2\\" + ((int)c).ToString("X4") + "\\X0\\");
				else
					sb.Append(c);
			}
			return sb.Append("'").ToString();
		}
		internal static string DoubleToString(double d)
		{
			// NaN is how an unset number is held, so it is written as $.
			if (double.IsNaN(d))
				return "$";
			// R gives round-trip text in the invariant culture.
			string s = d.ToString("R", CultureInfo.InvariantCulture);
			int e = s.IndexOf('E');
			// A decimal point is added when missing so the number reads as a real: 3 becomes 3.,
			// 1E-05 becomes 1.E-05, and 2.5 stays as it is.
			return s.Contains(".") ? s : e < 0 ? s + "." : s.Insert(e, ".");
		}
		/// <summary>
		/// An enum is written between dots, for example .METRE.
		/// </summary>
		internal static string EnumToString(Enum e) { return "." + e + "."; }
		internal static string BoolToString(bool b) { return b ? ".T." : ".F."; }
		/// <summary>
		/// null gives $; otherwise # followed by the object's StepId, for example #12.
		/// </summary>
		internal static string LinkToString(Ifc.BaseClassIfc e) { return e == null ? "$" : "#" + e.StepId; }
		/// <summary>
		/// For example (#5,$,#7) when the middle item is null.
		/// </summary>
		internal static string ListLinkToString(IEnumerable<Ifc.BaseClassIfc> list) { return "(" + string.Join(",", list.Select(LinkToString)) + ")"; }
	}
}
