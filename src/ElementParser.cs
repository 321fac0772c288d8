using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits lines of the analysis program's text files (s2k "Key=Value" records) and of the
/// model's own records into fields.
/// </summary>
internal static class ElementParser
{
    /// <summary>
    /// Fields are separated by runs of spaces, or by single commas or tabs (so two commas give
    /// an empty field). Text in double quotes stays in one field, quotes included.
    /// </summary>
    internal static List<string> splitFields(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false, open = false, afterSpace = false;
        foreach (char c in line.Trim())
        {
            if (!quoted && (c == ',' || c == '\t'))
            {
                // A comma right after spaces closes nothing new.
                if (open || !afterSpace)
                    fields.Add(sb.ToString());
                sb.Clear();
                open = afterSpace = false;
            }
            else if (!quoted && c == ' ')
            {
                if (open)
                {
                    fields.Add(sb.ToString());
                    sb.Clear();
                    open = false;
                    afterSpace = true;
                }
            }
            else
            {
                if (c == '"') quoted = !quoted;
                sb.Append(c);
                open = true;
                afterSpace = false;
            }
        }
        if (open)
            fields.Add(sb.ToString());
        return fields;
    }
    internal static List<string> getComponents(string line)
    {
        return splitFields(line);
    }
    internal static List<string> splitOn(string line, char separator)
    {
        return new List<string>(line.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries));
    }
    /// <summary>
    /// Splits a record keyword such as "GRID_SURFACE.1" into its name, returned, and its
    /// version number, set in version when the part after the last dot is an integer.
    /// </summary>
    internal static string splitKeyword(string keyword, ref int version)
    {
        int i = keyword.LastIndexOf('.');
        if (i < 0)
            return keyword;
        int v;
        if (int.TryParse(keyword.Substring(i + 1), out v))
            version = v;
        return keyword.Substring(0, i);
    }
    /// <summary>
    /// True for lines that hold no data: comments ($), table headers and table ends.
    /// </summary>
    internal static bool NO_SAP(string line)
    {
        string s = line.Trim();
        return s.Length == 0 || s.StartsWith("$") || s.StartsWith("TABLE:", StringComparison.OrdinalIgnoreCase) || s.StartsWith("END TABLE", StringComparison.OrdinalIgnoreCase);
    }
}
