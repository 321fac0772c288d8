/*
 * Turns a point and an integer point type into a SAPTendonLayoutPoint, scaling the point's
 * coordinates by GGRhino.mScaleFromCAD, and outputs it wrapped in GH_TendonLayoutPoint. A list of
 * these outputs feeds the Layout Pts input of fensaNoCreateTendon.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
	/// Component to create Tendon Layout Point Data
	/// </summary>
	public class fensaNoTendonLayoutPoint : ggGHCompStructureElement
    {
        /// <summary>
        /// Wraps a point and a tendon point type into a layout point for fensaNoCreateTendon.
        /// </summary>
        public fensaNoTendonLayoutPoint() : base(ggGH.mPref + "TendonLayoutDataPoint", "ggTLDP", "Create a Tendon Layout Data Point to Assign to a Tendon Profile.") { }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Point Geometry to Represent Tendon Data Layout", GH_ParamAccess.item);
            // The TENDONPOINTTYPE names fill the description and, through setIntParameterWithEnum,
            // are attached to the integer parameter at index 1.
            string[] enums = Enum.GetNames(typeof(SAPTendonLayoutPoint.TENDONPOINTTYPE));
            pManager.AddIntegerParameter("Point Type", "T", "Tendon geometry definition parameter for the specified point: " + ggGHBasic.summarizeEnum(enums), GH_ParamAccess.item);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, enums);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Point", "P", "Point", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Point3d pt = Point3d.Unset; //Tendon Point
            // Without a point nothing is output.
            if (!DA.GetData(0, ref pt)) return;

            SAPTendonLayoutPoint.TENDONPOINTTYPE type = SAPTendonLayoutPoint.TENDONPOINTTYPE.INVALID;
            // The type input has no default, so when it is empty iType stays 0 and the cast below
            // yields the enum value numbered 0.
            int iType = 0;
            DA.GetData(1, ref iType);

            try { type = (SAPTendonLayoutPoint.TENDONPOINTTYPE)iType; }
            catch (Exception) { }

            //Scale Vector
            double scale = GGRhino.GGRhino.mScaleFromCAD;            
            // Each coordinate is multiplied by the same factor, e.g. (100,0,50) with a factor of
            // 0.01 becomes (1,0,0.5).
            Point3d ptcm = new Point3d(pt.X * scale, pt.Y * scale, pt.Z * scale);
            DA.SetData(0, new GH_TendonLayoutPoint(new SAPTendonLayoutPoint(ptcm, type)));            
        }       
                           
        public override Guid ComponentGuid { get { return new Guid("{6F0ED6FC-CDA6-4507-9DC6-A811DD3539A3}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhPoint; } }
    }
}
