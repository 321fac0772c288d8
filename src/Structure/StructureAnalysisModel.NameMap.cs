using System;
using System.IO;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Builds a name map from lines of "name,alternate" pairs (comma, tab, semicolon or '='
        /// separated). With fromFile the text names the file holding the lines; an empty or missing
        /// file gives an empty map. Blank lines, lines starting with '#' and lines without a
        /// separator are skipped.
        /// </summary>
        internal StringMap concretePolyprops(string text, bool fromFile)
        {
            StringMap map = new StringMap();
            if (string.IsNullOrWhiteSpace(text))
                return map;
            string[] lines;
            if (fromFile)
            {
                if (!File.Exists(text))
                    return map;
                lines = File.ReadAllLines(text);
            }
            else
                lines = text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
            foreach (string line in lines)
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#"))
                    continue;
                int i = l.IndexOfAny(new[] { ',', '\t', ';', '=' });
                if (i > 0)
                    map.Add(l.Substring(0, i), l.Substring(i + 1));
            }
            return map;
        }
    }
}
