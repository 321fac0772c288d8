/*
 * Writes a cable property to the analysis model in two calls, first its area and then its area,
 * mass and weight modifiers. It succeeds only if both return zero. Because of the short-circuit
 * &&, the modifiers are not sent when the first call fails.
 */
using System;
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    // Cable property: a solid circular section of the diameter given, with modifiers of its
    // area, mass and weight.
    public class SAPPropCable : SAPSect
    {
        internal double mDiameter, mModArea = 1, mModMass = 1, mModWeight = 1;

        public SAPPropCable(string name, double diameter, StructMaterial material, double modArea, double modMass, double modWeight, Color color, string notes) : base(0, name, material)
        {
            mDiameter = diameter;
            mModArea = modArea; mModMass = modMass; mModWeight = modWeight;
            mColor = color;
            Notes = notes ?? "";
        }
        /// <summary>
        /// Area of a solid circle, πd²/4: a diameter of 20 gives about 314.16.
        /// </summary>
        internal double Area { get { return Math.PI * mDiameter * mDiameter / 4; } }
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double s = options.ScaleFactor;
            double[] mods = { mModArea, mModMass, mModWeight };
            // The area is a length squared, so it is scaled by s twice: 314.16 at scale 0.001
            // gives about 3.14e-4.
            return sap.PropCable.SetProp(Name, Material, Area * s * s, DisplayColor.IsEmpty ? -1 : ggBasic.ToRGB(DisplayColor), Notes, Guid == Guid.Empty ? "" : Guid.ToString()) == 0
                && sap.PropCable.SetModifiers(Name, ref mods) == 0;
        }
    }
}
