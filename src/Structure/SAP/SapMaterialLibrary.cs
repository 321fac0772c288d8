using System;
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    // A material taken from the analysis program's library by region and grade. Its properties
    // are the library's: it is added to the program by that reference, not by values of its own.
    // The library known here holds the standard grades the material enums name; the region is
    // the kind of material they are named for.
    public class SapMaterialLibrary : SapMaterial
    {
        static readonly (string region, eMatType type, MaterialTypes kind, Type grades)[] kinds =
        {
            ("Steel", eMatType.Steel, MaterialTypes.STEEL, typeof(SapMaterialStdSteel)), ("Concrete", eMatType.Concrete, MaterialTypes.CONCRETE, typeof(SapMaterialStdConcrete)),
            ("Rebar", eMatType.Rebar, MaterialTypes.STEEL, typeof(SapMaterialStdRebar)), ("Tendon", eMatType.Tendon, MaterialTypes.STEEL, typeof(SapMaterialStdTendon)),
            ("Aluminium", eMatType.Aluminum, MaterialTypes.ALUMINIUM, typeof(SapMaterialStdAluminium)), ("ColdFormed", eMatType.ColdFormed, MaterialTypes.STEEL, typeof(SapMaterialStdColdFormed))
        };
        internal string mRegion, mGrade;
        internal eMatType mMatType;

        public SapMaterialLibrary(string region, string grade, eMatType type) : base(0, grade, 0, 0, 0, 0, 0, 0)
        {
            mRegion = region;
            mGrade = grade;
            mMatType = type;
        }
        static bool same(string a, string b) { return string.Compare(a.TrimStart('_'), b.TrimStart('_'), true) == 0; }
        // A grade named by its standard answers to its short name too (EN10025GradeS355 to S355).
        static bool named(string name, string g) { return same(name, g) || name.EndsWith("Grade" + g, StringComparison.OrdinalIgnoreCase); }
        internal static IEnumerable<string> Regions { get { return kinds.Select(k => k.region); } }
        // The grades of a region, of all regions when none is given.
        internal static IEnumerable<string> Keys(string region)
        {
            return kinds.Where(k => string.IsNullOrEmpty(region) || same(k.region, region)).SelectMany(k => Enum.GetNames(k.grades).Select(g => g.TrimStart('_')));
        }
        // The library material of this grade (in this region when one is given); null when there is none.
        internal static SapMaterialLibrary Find(string region, string grade)
        {
            foreach (var k in kinds.Where(x => string.IsNullOrEmpty(region) || same(x.region, region)))
                foreach (string g in Enum.GetNames(k.grades).Where(x => !string.IsNullOrEmpty(grade) && named(x, grade)))
                    return new SapMaterialLibrary(k.region, g.TrimStart('_'), k.type) { mMaterialType = k.kind };
            return null;
        }
        internal static SapMaterialLibrary Find(Enum grade)
        {
            var k = kinds.FirstOrDefault(x => x.grades == grade.GetType());
            return k.grades == null || !Enum.IsDefined(k.grades, grade) ? null : Find(k.region, grade.ToString());
        }
        // Added once: a material of this name already in the program is left as it is.
        internal override bool BakeToModel(cSapModel model, double LengthFactor, double ForceFactor, StructureAnalysisModel.BakeFactory bf)
        {
            int n = 0;
            string[] names = new string[0];
            if (model.PropMaterial.GetNameList(ref n, ref names, 0) == 0 && names.Any(x => string.Compare(x, m_Name, true) == 0))
                return true;
            string name = "";
            return model.PropMaterial.AddMaterial(ref name, mMatType, mRegion, "", mGrade, m_Name) == 0;
        }
    }
}
