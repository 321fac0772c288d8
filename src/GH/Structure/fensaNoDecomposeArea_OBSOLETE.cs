/*
 * Takes apart an area element given as a GH_SAPArea or as a GH_FiniteElem that holds a SAPArea,
 * and is hidden from the toolbar. It outputs the property ID, the perimeter curve as returned, the
 * orientation, the name and the ID. It only reads from the element, allocates nothing and keeps no
 * state between solves.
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
    public class fensaNoDecomposeArea_OBSOLETE : ggGHCompStructureElement
    {
        public fensaNoDecomposeArea_OBSOLETE()
            : base(ggGH.mPref + "DecomposeAreaElement", "ggDA", "Decompose an Area Element such as Floor or Wall")
        {
        }

        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Element", "A", "Area Element to Decompose", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Output 0 is generic here and receives the area's PropID.
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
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
                // The generic input is cast to both wrapper types, and the SAPArea wrapper takes
                // precedence.
                GH_SAPArea sa = gh as GH_SAPArea;
                GH_FiniteElem fe = gh as GH_FiniteElem;
                SAPArea va = null;
                // Input that is neither wrapper raises an error. A GH_FiniteElem that holds some
                // other element type leaves va null and returns without a message.
                if (sa!=null)
                   va = sa.Value;
                else if (fe != null)
                    va = fe.Value as SAPArea;
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Provide Area Element Input");
                if (va == null)
                    return;
                // The perimeter is output exactly as Perimeter() returns it, with no scaling
                // applied.
                Curve gc = va.Perimeter();
                DA.SetData(0, va.PropID);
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

        public override Guid ComponentGuid
        {
            // Saved definitions refer to the component by this GUID.
            get { return new Guid("{4FCA162B-F47B-4868-9862-F0896EB0F316}"); }
        }

        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
