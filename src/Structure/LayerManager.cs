using System;
using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The document layers the model is drawn on: a model layer named after the install
    /// subfolder, with sublayers for frames and areas (frameAttributes), polylines
    /// (polyLineAttributes), lines (lineAttributes) and sections (sectionsLayer). bLayersReady is
    /// true once they are set up for the current drawing.
    /// </summary>
    internal class LayerManager
    {
        internal bool bSuspendEvents, bLayersReady;
        internal Layer modelLayer, sectionsLayer;
        internal ObjectAttributes frameAttributes, polyLineAttributes, lineAttributes;

        /// <summary>
        /// Finds the layers in the document, making missing ones when create is set, and purges
        /// the model layer's contents when purge is set.
        /// </summary>
        internal void updateFromDocument(RhinoDoc doc, StructureModel model, bool create, bool purge)
        {
            if (doc == null)
                return;
            bSuspendEvents = true;
            string root = StructureAnalysisModel.InstallSubfolder ?? ggAssemblyInfo.mName;
            modelLayer = FindLayer(doc, root, create);
            sectionsLayer = FindLayer(doc, root + "::Sections", create);
            frameAttributes = Attributes(doc, FindLayer(doc, root + "::Frames", create));
            polyLineAttributes = Attributes(doc, FindLayer(doc, root + "::PolyLines", create));
            lineAttributes = Attributes(doc, FindLayer(doc, root + "::Lines", create));
            if (purge && modelLayer != null)
                LayerAssigner.purgeLayerContents(model, modelLayer, doc);
            bLayersReady = modelLayer != null;
            bSuspendEvents = false;
        }
        /// <summary>
        /// Deletes every object on the named layer and its sublayers.
        /// </summary>
        internal void purgeLayer(RhinoDoc doc, string layerName, bool create)
        {
            Layer layer = FindLayer(doc, layerName ?? ggAssemblyInfo.mName, create);
            if (layer != null)
                LayerAssigner.purgeLayerContents(null, layer, doc);
        }
        private static Layer FindLayer(RhinoDoc doc, string name, bool create)
        {
            Layer layer = doc.Layers.FindName(name);
            if (layer == null && create && doc.Layers.Add(new Layer { Name = name }) >= 0)
                layer = doc.Layers.FindName(name);
            return layer;
        }
        private static ObjectAttributes Attributes(RhinoDoc doc, Layer layer)
        {
            ObjectAttributes a = doc.CreateDefaultAttributes();
            if (layer != null)
                a.LayerIndex = layer.Index;
            return a;
        }
    }
}
