/*
 * Splits an area element back into its property name, perimeter, orientation, name and ID. The
 * element may arrive wrapped as a GH_SAPArea or as a GH_FiniteElem that holds a SAPArea. The
 * perimeter curve is scaled by GGRhino.mScaleToCAD before it is output. The component only reads
 * the element and allocates nothing, so it keeps no IDs and does not override ClearData.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using System;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using System.Drawing;

using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDecomposeArea : ggGHCompStructureElement
    {
        public fensaNoDecomposeArea()
            : base(ggGH.mPref + "DecomposeAreaElement", "ggDA", "Decompose an Area Element such as Floor or Wall")
        {
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.quinary; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Element", "A", "Area Element to Decompose", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Prop", "P", "Struct 2D Property Name", GH_ParamAccess.item);
            pManager.AddCurveParameter("Perimeter", "R", "Perimeter", GH_ParamAccess.item);
            pManager.AddVectorParameter("Orientation", "D", "Orientation Direction", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddTextParameter("Id", "I", "Unique Identifier", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo gh = null;
            if (DA.GetData(0, ref gh))
            {
                // Both casts are tried because the input is generic. The SAPArea wrapper is
                // checked first.
                GH_SAPArea sa = gh as GH_SAPArea;
                GH_FiniteElem fe = gh as GH_FiniteElem;
                SAPArea va = null;
                // A GH_FiniteElem whose value is not a SAPArea leaves va null, so the solve ends
                // silently without the error message.
                if (sa!=null)
                   va = sa.Value;
                else if (fe != null)
                    va = fe.Value as SAPArea;
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Area Element Input");
                if (va == null)
                    return;
                // Perimeter may return null. In that case the scale is skipped and output 1 is set
                // to null.
                Curve gc = va.Perimeter();
                if (gc != null)
                    gc.Scale(GGRhino.GGRhino.mScaleToCAD);
                // Output 0 is a text parameter, so the area's AnalysisSection is sent as its
                // property name.
                DA.SetData(0, va.AnalysisSection);
                DA.SetData(1, gc);
                DA.SetData(2, va.OrientationPlane());
                DA.SetData(3, va.Name);
                DA.SetData(4, va.ID);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// The GUID keeps saved definitions linked to this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("c3a6f8ab-645f-4151-90d3-8f6dde3c0764"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
