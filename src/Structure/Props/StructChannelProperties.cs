/*
 * Describes a channel by its depth, width, web and flange thicknesses and two radii. Its outline
 * is one polyline with the web at negative Y. The program receives only the four plate dimensions.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructChannelProperties : StructBaseProperties
    {
        internal double mtw, mtf;
        internal double mRootRadius, mToeRadius;
        public double tw { get { return mtw; } set { mtw = value; } }
        public double tf { get { return mtf; } set { mtf = value; } }

        public StructChannelProperties() { }
        /// <summary>
        /// Copies every stored value, including the catalogue flag, so the copy prints and exports
        /// the same way.
        /// </summary>
        public StructChannelProperties(StructChannelProperties p)
        {
            mName = p.mName;
            mIsCatalogue = p.mIsCatalogue;
            mh = p.mh;
            mb = p.mb;
            mtw = p.mtw;
            mtf = p.mtf;
            mRootRadius = p.mRootRadius;
            mToeRadius = p.mToeRadius;
        }
        /// <summary>
        /// Both radii default to 0 here.
        /// </summary>
        public StructChannelProperties(string name, double depth, double width, double webThick, double flangeThick) : this(name, depth, width, webThick, flangeThick, 0, 0) { }
        public StructChannelProperties(string name, double depth, double width, double webThick, double flangeThick, double rootRadius, double toeRadius)
        {
            mName = name;
            mh = depth;
            mb = width;
            mtw = webThick;
            mtf = flangeThick;
            mRootRadius = rootRadius;
            mToeRadius = toeRadius;
        }
        /// <summary>
        /// Six values in constructor order, so Parse and Create restore the radii too.
        /// </summary>
        internal override double[] Dims { get { return new double[] { mh, mb, mtw, mtf, mRootRadius, mToeRadius }; } }
        // The back of the channel is on the left (negative Y) and the flanges point to the right.
        // Fillets are not drawn for the plain channel.
        protected override Curve getCurve(bool fillets)
        {
            // Example: depth 200, width 80, web 6 and flange 10 give y = 40, z = 100, yi = −34 and
            // zi = 90. The web's inner face sits at Y = −34 and the flanges' inner faces at Z =
            // ±90.
            double y = mb / 2, z = mh / 2, yi = -y + mtw, zi = z - mtf;
            return poly(-y, -z, y, -z, y, -zi, yi, -zi, yi, zi, y, zi, y, z, -y, z);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The radii are not passed, and the flange thickness comes before the web thickness.
            return model.PropFrame.SetChannel(name, notes, mh * scale, mb * scale, mtf * scale, mtw * scale, color, GUID, modifiers) == 0;
        }
    }
}
