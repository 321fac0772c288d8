/*
 * Attributes that make the owning settings object invisible and inert on the canvas. It has no
 * grips and no message balloon, and it cannot be selected, picked, hovered or opened by a menu. It
 * sits at a fixed pivot of (-50, -50) with zero-size bounds and draws nothing.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.GUI.Canvas;

using GH_IO.Serialization;
using Rhino;
using Rhino.Geometry.Intersect;
using Rhino.Collections;
using Rhino.DocObjects;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ListView;

namespace ZenviNia.GH
{
    public sealed class ggGHSettingsAttributes : GH_Attributes<ggGHSettingsDocObject>
    {
        public ggGHSettingsAttributes(ggGHSettingsDocObject owner) : base(owner) { }
        public override bool AllowMessageBalloon { get { return false; } }
        public override bool HasInputGrip { get { return false; } }
        public override bool HasOutputGrip { get { return false; } }
        /// <summary>
        /// The setters of Selected, Pivot and Bounds discard assignments, so canvas moves or
        /// selections cannot change these values.
        /// </summary>
        public override bool Selected { get { return false; } set { } }
        public override System.Drawing.PointF Pivot { get { return new System.Drawing.PointF(-50, -50); } set { } }
        public override System.Drawing.RectangleF Bounds { get { return new System.Drawing.RectangleF(Pivot, SizeF.Empty); } set { } }
        public override bool IsPickRegion(System.Drawing.PointF point) { return false; }
        public override bool IsPickRegion(System.Drawing.RectangleF box, GH_PickBox method) { return false; }
        public override bool IsTooltipRegion(System.Drawing.PointF point) { return false; }
        public override bool IsMenuRegion(System.Drawing.PointF point) { return false; }
        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel) { }
    }
}
