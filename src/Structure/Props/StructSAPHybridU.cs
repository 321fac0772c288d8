using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;
using System.Xml.Serialization;
using Rhino.Collections;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// This class manages a SAP2000 Hybrid U frame section.
    /// </summary>
    public class StructSAPHybridU : StructBaseProperties
    {
        /// <summary>
        /// The three materials are stored whole, but only their Name values reach SAP2000.
        /// </summary>
        private StructMaterial mWebMaterial;
        private StructMaterial mTopFlangeMaterial;
        private StructMaterial mBottomFlangeMaterial;
        internal double Depth;
        internal double TopWidth;
        internal double TopThickness;
        internal double WebThickness;
        internal double BottomWidth;
        internal double BottomThickness;
        internal double BottomLip;
        internal double FilletRadius;

        /// <summary>
        /// Internal, so only code in this assembly can create a hybrid U section. The dimensions
        /// are stored without checks.
        /// </summary>
        internal StructSAPHybridU(StructMaterial webMaterial, StructMaterial topFlangeMaterial, StructMaterial bottomFlangeMaterial, double depth, double topWidth, double topThickness, double webThickness, double bottomWidth, double bottomThickness, double bottomLip, double filletRadius)
        {
            mWebMaterial = webMaterial;
            mTopFlangeMaterial = topFlangeMaterial;
            mBottomFlangeMaterial = bottomFlangeMaterial;
            Depth = depth;
            TopWidth = topWidth;
            TopThickness = topThickness;
            WebThickness = webThickness;
            BottomWidth = bottomWidth;
            BottomThickness = bottomThickness;
            BottomLip = bottomLip;
            FilletRadius = filletRadius;
        }

        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The eight scaled dimensions are sent in a fixed order: depth, top width, top
            // thickness, web thickness, bottom width, bottom thickness, bottom lip, fillet radius.
            double[] dims = new double[8] { Depth * scale, TopWidth * scale, TopThickness * scale, WebThickness * scale, BottomWidth * scale, BottomThickness * scale, BottomLip * scale, FilletRadius * scale };
            // The array is passed by reference to SetHybridUSection with the web, top flange and
            // bottom flange material names, and the result is true only when the call returns
            // zero.
            return model.PropFrame.SetHybridUSection(name, mWebMaterial.Name, mTopFlangeMaterial.Name, mBottomFlangeMaterial.Name, ref dims, color, GUID, modifiers) == 0;
        }
        internal override bool UpdateSapSection(SAP2000v1.cSapModel model, string name, string concreteMat, string steelMat, string rebarMat, int color, double cover, double topBarSize, double botBarSize, double numBars) { return false; }
    }

    /// <summary>
    /// This class manages a SAP2000 Hybrid I frame section.
    /// </summary>
    public class StructSAPHybridI : StructBaseProperties
    {
        private StructMaterial mWebMaterial;
        private StructMaterial mTopFlangeMaterial;
        private StructMaterial mBottomFlangeMaterial;
        internal double BottomFlangeWidth;
        internal double TopFlangeWidth;
        internal double FlangeLip;
        internal double TopFlangeThickness;
        internal double BottomFlangeThickness;
        internal double WebThickness;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="webMaterial">Web material.</param>
        /// <param name="topFlangeMaterial">Top flange material.</param>
        /// <param name="bottomFlangeMaterial">Bottom flange material.</param>
        /// <param name="height">Total height.</param>
        /// <param name="topFlangeWidth">Top flange width.</param>
        /// <param name="topFlangeThickness">Top flange thickness.</param>
        /// <param name="bottomFlangeWidth">Bottom flange width.</param>
        /// <param name="bottomFlangeLip">Bottom flange lip.</param>
        /// <param name="webThickness">Web thickness.</param>
        /// <param name="bottomFlangeThickness">Bottom flange thickness.</param>
        public StructSAPHybridI(StructMaterial webMaterial, StructMaterial topFlangeMaterial, StructMaterial bottomFlangeMaterial, double height, double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeLip, double webThickness, double bottomFlangeThickness)
        {
            mWebMaterial = webMaterial;
            mTopFlangeMaterial = topFlangeMaterial;
            mBottomFlangeMaterial = bottomFlangeMaterial;
            // The height is stored in the base depth field mh, which CreateSapSection later scales
            // and sends as the total height.
            mh = height;
            TopFlangeWidth = topFlangeWidth;
            TopFlangeThickness = topFlangeThickness;
            BottomFlangeWidth = bottomFlangeWidth;
            WebThickness = webThickness;
            BottomFlangeThickness = bottomFlangeThickness;
        }

        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The material names go in the order top flange, web, bottom flange, which differs
            // from the constructor's order of web first. Height and dimensions are scaled, and the
            // result is true only when the call returns zero.
            return model.PropFrame.SetHybridISection(name, mTopFlangeMaterial.Name, mWebMaterial.Name, mBottomFlangeMaterial.Name, mh * scale, TopFlangeWidth * scale, TopFlangeThickness * scale, WebThickness * scale, BottomFlangeWidth * scale, BottomFlangeThickness * scale, color, GUID, modifiers) == 0;
        }
        internal override bool UpdateSapSection(SAP2000v1.cSapModel model, string name, string concreteMat, string steelMat, string rebarMat, int color, double cover, double topBarSize, double botBarSize, double numBars) { return false; }
    }
}
