/*
 * Holds a solid property's name, material, three material angles, incompatible-modes flag and
 * colour. It writes them into the analysis model as a solid property through the model's PropSolid
 * interface.
 */
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Solid element property: material, material angles and whether incompatible bending modes
    /// are included.
    /// </summary>
    public class Solid3dProperty : StructObj
    {
        internal string mMaterial = "";
        internal double mAngleA, mAngleB, mAngleC;
        internal bool mIncompatible = true;

        public Solid3dProperty(string name, string material, double a, double b, double c, bool incompatible, Color color)
        {
            Name = name;
            mMaterial = material;
            mAngleA = a; mAngleB = b; mAngleC = c;
            mIncompatible = incompatible;
            m_Color = color;
        }
        internal bool AddToModel(cSapModel model)
        {
            // An empty colour is sent as -1 and any other through ggBasic.ToRGB. Notes and GUID go
            // as empty strings, and success means the call returned 0.
            return model.PropSolid.SetProp(Name, mMaterial, mAngleA, mAngleB, mAngleC, mIncompatible, m_Color.IsEmpty ? -1 : ggBasic.ToRGB(m_Color), "", "") == 0;
        }
        public override string ToString()
        {
            return "Solid " + Name + " " + mMaterial;
        }
    }
}
