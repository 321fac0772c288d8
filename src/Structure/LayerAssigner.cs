using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    internal static class LayerAssigner
    {
        /// <summary>
        /// Deletes the objects on layer and on its sublayers ("layer::…"). The model's drawing
        /// state is left as is: callers reset it themselves.
        /// </summary>
        internal static void purgeLayerContents(StructureModel model, Layer layer, RhinoDoc doc)
        {
            if (doc == null || layer == null)
                return;
            List<Guid> ids = new List<Guid>();
            foreach (RhinoObject ro in doc.Objects.GetObjectList(new ObjectEnumeratorSettings()))
            {
                Layer l = GGRhino.GGRhino.LayerAt(doc, ro.Attributes.LayerIndex);
                if (l != null && (l.Index == layer.Index || (l.Name ?? "").StartsWith(layer.Name + "::", StringComparison.OrdinalIgnoreCase)))
                    ids.Add(ro.Id);
            }
            foreach (Guid id in ids)
                doc.Objects.Delete(id, true);
        }
    }
}
