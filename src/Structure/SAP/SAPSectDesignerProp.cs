using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Section designer section: its shapes (solid rectangles, polygons, plates, tubes, pipes, double angles and catalogue I-sections) and how it is designed.
    /// </summary>
    public class SAPSectDesignerProp : SAPSect
    {
        public enum DesignType { NoDesign, GeneralSteel, ConcreteColumnCheck, ConcreteColumnDesign }
        internal DesignType mDesignType = DesignType.NoDesign;
        internal List<SAPSectDesignerShape> mShapes = new List<SAPSectDesignerShape>();

        public SAPSectDesignerProp(int id, string name, StructMaterial material, DesignType design, StructPropSec.Parameters parameters, List<SAPSectDesignerShape> shapes)
            : base(id, name, material, parameters)
        {
            mDesignType = design;
            if (shapes != null)
                mShapes.AddRange(shapes);
        }
        /// <summary>
        /// Defines the section, then each shape: a plate by its thickness and width, a tube, a pipe and
        /// a double angle as those shapes with their walls (the double angle's width is both angles and
        /// the gap), a catalogue name with a section file as an I-section taking the dimensions of the
        /// frame property imported from that file, any other profile with an outline as a polygon of
        /// its sharp outline turned by the shape's rotation and moved to its centre (a drawn polygon
        /// keeps its corner radii), any other shape as a solid rectangle of its depth and width; all
        /// lengths scaled to model units.
        /// </summary>
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double s = options.ScaleFactor;
            int ret = sap.PropFrame.SetSDSection(Name, Material, (int)mDesignType, replaceColour.IsEmpty ? -1 : ggBasic.ToRGB(replaceColour), Notes, Guid == System.Guid.Empty ? "" : Guid.ToString());
            if (ret != 0)
                return false;
            int i = 1;
            foreach (SAPSectDesignerShape shape in mShapes)
            {
                if (shape == null)
                    continue;
                string shapeName = string.IsNullOrEmpty(shape.Name) ? "Shape" + i.ToString() : shape.Name;
                i++;
                SAPSectDesignerShapePlate plate = shape as SAPSectDesignerShapePlate;
                StructBaseProperties p = shape.mSectionProps;
                StructRHSProperties tube = p as StructRHSProperties;
                StructCHSProperties pipe = p as StructCHSProperties;
                StructAngleDoubleProperties dbl = p as StructAngleDoubleProperties;
                double x0 = shape.XCentre * s, y0 = shape.YCentre * s;
                if (plate != null)
                    sap.PropFrame.SDShape.SetPlate(Name, ref shapeName, plate.Material, -1, plate.XCentre * s, plate.YCentre * s, plate.Thickness * s, plate.Width * s, plate.Rotation);
                else if (tube != null)
                    sap.PropFrame.SDShape.SetTube(Name, ref shapeName, shape.Material, "", -1, x0, y0, tube.h * s, tube.b * s, tube.tf * s, tube.tw * s, shape.Rotation);
                else if (pipe != null)
                    sap.PropFrame.SDShape.SetPipe(Name, ref shapeName, shape.Material, "", -1, x0, y0, pipe.h * s, pipe.tw * s);
                else if (dbl != null)
                    sap.PropFrame.SDShape.SetDblAngle(Name, ref shapeName, shape.Material, "", -1, x0, y0, dbl.h * s, (2 * dbl.b + dbl.Spacing) * s, dbl.tf * s, dbl.tw * s, dbl.Spacing * s, shape.Rotation);
                else if (p == null && shape.ImportFile != "")
                {
                    // The catalogue section is imported as a frame property of its own name (in the shape's
                    // material, else the section's), which the shape then names.
                    sap.PropFrame.ImportProp(shape.OriginalName, string.IsNullOrEmpty(shape.Material) ? Material : shape.Material, shape.ImportFile, shape.OriginalName, -1, "", "");
                    sap.PropFrame.SDShape.SetISection(Name, ref shapeName, shape.Material, shape.OriginalName, -1, x0, y0, 0, 0, 0, 0, 0, 0, shape.Rotation);
                }
                else
                {
                    Curve c = p == null || p is StructRectProperties ? null : p.SharpOutline();
                    Polyline pl;
                    if (c != null && c.TryGetPolyline(out pl))
                    {
                        pl.Transform(Transform.Translation(new Vector3d(0, shape.XCentre, shape.YCentre)) * Transform.Rotation(shape.Rotation * Math.PI / 180, Vector3d.XAxis, Point3d.Origin));
                        int n = pl.Count - 1;
                        StructGeoPerim g = p as StructGeoPerim;
                        double[] x = pl.Take(n).Select(q => q.Y * s).ToArray(), y = pl.Take(n).Select(q => q.Z * s).ToArray();
                        double[] r = Enumerable.Range(0, n).Select(k => g != null && k < g.mPointRadi.Count ? g.mPointRadi[k] * s : 0).ToArray();
                        sap.PropFrame.SDShape.SetPolygon(Name, ref shapeName, shape.Material, "", n, ref x, ref y, ref r, -1, false, "");
                    }
                    else
                        sap.PropFrame.SDShape.SetSolidRect(Name, ref shapeName, shape.Material, "", -1, shape.XCentre * s, shape.YCentre * s, (p == null ? 0 : p.h) * s, (p == null ? 0 : p.b) * s, shape.Rotation, false, "");
                }
            }
            ApplyAnalysisProperties(sap, options.ScaleFactor, options.UnitFactor);
            return true;
        }
    }
}
