using System;
using System.Drawing;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.GGRhino
{
    /// <summary>
    /// Scale factors between the CAD document's units and the model's SI metres. They start at 1
    /// and follow the document units once setScales has run.
    /// </summary>
    public class GGRhino
    {
        public static double mScaleFromCAD = 1, mScaleToCAD = 1;
        public static Transform mXformFromCAD = Transform.Identity, mXformToCAD = Transform.Identity;
        // Metres per unit, indexed by the document unit system number (0 is no unit, taken as metres).
        private static readonly double[] MetresPerUnit = { 1, 1e-6, 1e-3, 1e-2, 1, 1e3, 2.54e-8, 2.54e-5, 0.0254, 0.3048, 1609.344, 1, 1e-10, 1e-9, 0.1, 10, 100, 1e6, 1e9, 0.9144 };

        public static void setScales(RhinoDoc doc)
        {
            if (doc != null)
                setScales(doc.ModelUnitSystem);
        }
        public static void setScales(UnitSystem units)
        {
            int i = (int)units;
            mScaleFromCAD = i > 0 && i < MetresPerUnit.Length ? MetresPerUnit[i] : 1;
            mScaleToCAD = 1 / mScaleFromCAD;
            mXformFromCAD = Transform.Scale(Point3d.Origin, mScaleFromCAD);
            mXformToCAD = Transform.Scale(Point3d.Origin, mScaleToCAD);
        }
        /// <summary>
        /// Colours the sublayers of parent ("parent::child") along a blue-to-red scale, the first
        /// sublayer at min and the last at max, and redraws when asked.
        /// </summary>
        public static void contourSubLayers(RhinoDoc doc, Layer parent, bool redraw, double min, double max)
        {
            if (doc == null || parent == null)
                return;
            System.Collections.Generic.List<Layer> subs = new System.Collections.Generic.List<Layer>();
            int n = 0;
            for (Layer l; (l = LayerAt(doc, n)) != null; n++)
                if (l.Name != null && l.Name.StartsWith(parent.Name + "::", StringComparison.OrdinalIgnoreCase))
                    subs.Add(l);
            for (int i = 0; i < subs.Count; i++)
            {
                double t = subs.Count < 2 ? min : min + (max - min) * i / (subs.Count - 1);
                // 0 is blue, then cyan, green, yellow, and 1 is red.
                double u = Math.Max(0, Math.Min(1, t)) * 4;
                int s = Math.Min(3, (int)u), k = (int)(255 * (u - s));
                subs[i].Color = s == 0 ? Color.FromArgb(0, k, 255) : s == 1 ? Color.FromArgb(0, 255, 255 - k) : s == 2 ? Color.FromArgb(k, 255, 0) : Color.FromArgb(255, 255 - k, 0);
            }
            if (redraw)
                doc.Views.Redraw();
        }
        internal static Layer LayerAt(RhinoDoc doc, int index)
        {
            try { return doc.Layers[index]; }
            catch (ArgumentOutOfRangeException) { return null; }
        }
    }
}
