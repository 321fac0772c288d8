using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Section designer section: its shapes (solid rectangles and plates) and how it is designed.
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
        /// Defines the section, then each shape: a plate by its thickness and width, any other
        /// shape as a solid rectangle of its depth and width; all lengths scaled to model units.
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
                if (plate != null)
                    sap.PropFrame.SDShape.SetPlate(Name, ref shapeName, plate.Material, -1, plate.XCentre * s, plate.YCentre * s, plate.Thickness * s, plate.Width * s, plate.Rotation);
                else
                {
                    StructRectProperties r = shape.drf as StructRectProperties;
                    double h = r == null ? 0 : r.h, w = r == null ? 0 : r.b;
                    sap.PropFrame.SDShape.SetSolidRect(Name, ref shapeName, shape.Material, "", -1, shape.XCentre * s, shape.YCentre * s, h * s, w * s, shape.Rotation, false, "");
                }
            }
            ApplyAnalysisProperties(sap, options.ScaleFactor, options.UnitFactor);
            return true;
        }
    }
}
