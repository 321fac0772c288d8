/*
 * Describes a cold-formed Z that adds a lip angle to the Z dimensions, and writes it to the
 * program as a cold-formed Z.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructColdZProperties : StructZProperties
    {
        internal double LipAngle;
        public StructColdZProperties(string name, double depth, double width, double thickness, double rootRadius, double lipDepth, double lipAngle) : base(name, depth, width, lipDepth, thickness, rootRadius, rootRadius)
        {
            LipAngle = lipAngle;
        }
        /// <summary>
        /// The order matches this constructor's parameter order, so Create rebuilds the same
        /// section.
        /// </summary>
        internal override double[] Dims { get { return new double[] { mh, mb, t, RootRadius, Lip, LipAngle }; } }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The lip angle is an angle, so the length scale is not applied to it.
            return model.PropFrame.SetColdZ(name, notes, mh * scale, mb * scale, t * scale, RootRadius * scale, Lip * scale, LipAngle, color, GUID, modifiers) == 0;
        }
    }
}
