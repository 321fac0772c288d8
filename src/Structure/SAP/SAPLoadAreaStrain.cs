/*
 * Stores one strain or curvature component on an area element and writes it to the analysis
 * program. The area is looked up through the base load, and a null joint pattern is kept as an
 * empty string.
 */
using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Strain on an area element in one component, optionally varied by a joint pattern.
    /// </summary>
    public class SAPLoadAreaStrain : StructLoad
    {
        public enum Component { Strain11, Strain22, Strain12, Curvature11, Curvature22, Curvature12, Strain13, Strain23 }
        internal Component mComponent;
        internal double mValue;
        internal string mJointPattern;

        public SAPLoadAreaStrain(int area, int loadCase, Component component, double value, string jointPattern) : base(loadCase, area)
        {
            mComponent = component;
            mValue = value;
            mJointPattern = jointPattern ?? "";
        }
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            if (area == null)
                return false;
            bool curvature = mComponent == Component.Curvature11 || mComponent == Component.Curvature22 || mComponent == Component.Curvature12;
            // The program's code is the component's position plus one, so Strain11 is 1 and
            // Strain23 is 8. Curvatures are divided by the length scale and strains are not.
            return model.AreaObj.SetLoadStrain(area.Name, LoadCaseName, (int)mComponent + 1, mValue / (curvature ? scale : 1), true, mJointPattern, StructObj.ObjectItemType) == 0;
        }
    }
}
