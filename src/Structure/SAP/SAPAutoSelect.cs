/*
 * Describes a steel auto select list and writes it to the analysis program. The constructor copies
 * the candidate sections, and the import sends their names in list order together with the
 * starting section and the notes, succeeding only when the program returns 0.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto select list of frame sections: the candidate sections and the one analysis starts
    /// from (negative for the median).
    /// </summary>
    public class SAPAutoSelect : SAPSect
    {
        public enum Type { I, ALLOWSLENDERNESSOVERRIDES }
        internal List<StructPropSec> mSections = new List<StructPropSec>();
        internal int mStartIndex = -1;
        internal Type mType = Type.I;

        public SAPAutoSelect(string name, List<StructPropSec> sections, int startIndex, string notes, Type type) : base(0, name)
        {
            mSections.AddRange(sections);
            mStartIndex = startIndex;
            Notes = notes ?? "";
            mType = type;
        }
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            string[] names = mSections.Select(x => x.Name).ToArray();
            // An index outside the list sends "Median" instead of a section name, for example the
            // default -1, or 5 when there are three sections.
            string start = mStartIndex >= 0 && mStartIndex < names.Length ? names[mStartIndex] : "Median";
            // An empty Guid is sent as an empty string.
            return sap.PropFrame.SetAutoSelectSteel(Name, names.Length, ref names, start, Notes, Guid == System.Guid.Empty ? "" : Guid.ToString()) == 0;
        }
        public override string ToString()
        {
            return "AutoSelect " + Name + " " + mSections.Count.ToString();
        }
    }
}
