/*
 * Defines a plane area property and writes it to the analysis model, with its thickness scaled to
 * model units and a failure reported by message.
 */
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Plane (membrane) area property.
    /// </summary>
    public class SAPPlane : SAPAreaProp
    {
        internal PlaneType mType = PlaneType.Membrane;
        internal bool mIncompatible = false;

        public SAPPlane(string name, PlaneType type, string material, double angle, double thickness, bool incompatible, Color color)
        {
            Name = name;
            mType = type;
            mMaterial = material;
            mMaterialAngle = angle;
            mThickness = thickness;
            mIncompatible = incompatible;
            m_Color = color;
        }
        internal override bool AddToModel(cSapModel sap, double scale, double unit)
        {
            // Only the thickness is multiplied by scale: 200 at scale 0.001 gives 0.2. An empty
            // colour is sent as -1, otherwise as its RGB value.
            int ret = sap.PropArea.SetPlane(Name, (int)mType, MaterialName(), mMaterialAngle, mThickness * scale, mIncompatible, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), "", "");
            if (ret != 0)
                ggBasic.printMessage("Failed to add plane property " + Name);
            return ret == 0;
        }
        public override string ToString()
        {
            return "Plane " + Name + " " + mType.ToString() + " t=" + mThickness.ToString(ggBasic.niDOT);
        }
    }
}
