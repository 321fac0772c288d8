/*
 * Creates fiber hinge section properties for a Grasshopper structural model, along with the
 * per-fiber data they use. The data component turns an area and two Rhino-unit coordinates into a
 * SAPFiberHingeData wrapped in GH_HingeFiberData. The two hinge components collect a list of those
 * records, convert an absolute hinge length into model units and ask pelnoVan to allocate a
 * StructPropSec. Each allocated property ID is stored in mExistData during SolveInstance and
 * released through pelnoVan.releaseSectionProperty in ClearData, so each new solution first frees
 * the properties the previous one recorded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{

    /// <summary>
    /// Allocates a fiber hinge property that has a deformation DOF type, on top of the name, length
    /// and fiber list that fensaNoPropHingeFiber takes.
    /// </summary>
    public class fensaNoPropHingeFiberDeformation : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeFiberDeformation() : base(ggGH.mPref + "CreatePropHingeFiberDeform", "ggHPHFD", "Create a Fiber Hinge Property Deformation")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Fiber Hinge Property", GH_ParamAccess.item);
            // The same name array feeds both the Type description and setIntParameterWithEnum, so
            // the text and the integer input both draw on the members of DOFType.
            string[] arr = Enum.GetNames(typeof(SAPHingeDefinitionFiberDeformation.DOFType));
            pManager.AddIntegerParameter("Type", "T", "Type: " + ggGHBasic.summarizeEnum(arr), GH_ParamAccess.item, 0);
            // pManager[1] is the Type input because parameters are indexed in registration order;
            // inserting an input above it would shift this index and the Optional index below.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer, arr);
            pManager.AddBooleanParameter("Relative", "R", "Relative length below if true, absolute length if false", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Length", "L", "Hinge Length, relative or absolute (Rhino units) based on input above", GH_ParamAccess.item);
            pManager.AddGenericParameter("FiberData", "F", "User Defined Fiber Data", GH_ParamAccess.list);
            // Only FiberData is optional; when it is unconnected, SolveInstance still runs and
            // receives an empty list.
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            bool isRelative = false;
            double hingeLength = 0;
            // Name, Relative and Length must all yield data; the && chain stops at the first
            // failed read, and then nothing is allocated or output.
            if (DA.GetData(0, ref name) && DA.GetData(2, ref isRelative) && DA.GetData(3, ref hingeLength))
            {
                int type = 0;
                // Stays at the enum's zero value when the Type input yields nothing.
                SAPHingeDefinitionFiberDeformation.DOFType hingeType = 0;
                if (DA.GetData(1, ref type))
                {
                    try { hingeType = (SAPHingeDefinitionFiberDeformation.DOFType)type; }
                    catch { }
                }
                List<GH_HingeFiberData> fibrList=new List<GH_HingeFiberData>();
                DA.GetDataList(4, fibrList);
                // Unwraps each goo to the SAPFiberHingeData it carries; an empty input gives an
                // empty list.
                List<SAPFiberHingeData> fiberData = fibrList.ConvertAll((x) => x.Value);
                double scale = GGRhino.GGRhino.mScaleFromCAD;
                // Relative lengths are ratios and pass through unscaled, while absolute lengths in
                // Rhino units are multiplied by mScaleFromCAD; with a factor of 0.001 an absolute
                // 500 becomes 0.5, whereas a relative 0.5 stays 0.5.
                ZenviNia.Structure.Props.StructPropSec sec = pelnoVan.allocationPropertyHingeFiberDeformation(name, hingeType, isRelative, hingeLength * (isRelative ? 1 : scale), fiberData);
                if (sec != null)
                {
                    // Recording the ID is what lets ClearData release this property later; a null
                    // result records nothing and leaves the output empty.
                    mExistData.Add(sec.ID);
                    DA.SetData(0, new GH_StructPropSec(sec));
                }
            }
        }
        /// <summary>
        /// Releases every property recorded since the last clear, then empties the list so no ID is
        /// released twice, before the base class clears its own data.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseSectionProperty(id);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("60fe6487-b14a-4f69-a9e8-bbe3912fc77e"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Allocates a fiber hinge property from a name, a relative or absolute length and optional
    /// fiber data, with no DOF type input.
    /// </summary>
    public class fensaNoPropHingeFiber : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeFiber() : base(ggGH.mPref + "CreatePropHingeFiber", "ggHPHF", "Create a Fiber Hinge Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Fiber Hinge Property", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Relative", "R", "Relative length below if true, absolute length if false", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Length", "L", "Hinge Length, relative or absolute (Rhino units) based on input above", GH_ParamAccess.item);
            pManager.AddGenericParameter("FiberData", "F", "User Defined Fiber Data", GH_ParamAccess.list);
            // FiberData sits at index 3 here, one lower than in the deformation variant, because
            // this component has no Type input.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            bool isRelative=false;
            double hingeLength = 0;
            if (DA.GetData(0, ref name) && DA.GetData(1, ref isRelative) && DA.GetData(2, ref hingeLength))
            {
                List<GH_HingeFiberData> fibrList = new List<GH_HingeFiberData>();
                DA.GetDataList(3, fibrList);
                List<SAPFiberHingeData> fiberData = fibrList.ConvertAll((x) => x.Value);
                double scale = GGRhino.GGRhino.mScaleFromCAD;
                ZenviNia.Structure.Props.StructPropSec sec = pelnoVan.allocationPropertyHingeFiber(name, isRelative, hingeLength * (isRelative ? 1 : scale), fiberData);
                if (sec != null)
                {
                    mExistData.Add(sec.ID);
                    DA.SetData(0, new GH_StructPropSec(sec));
                }
            }
        }
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseSectionProperty(id);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("ad4b8498-f497-4f38-9840-a54db5a4655a"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Produces one fiber record for the hinge components' FiberData list; it allocates nothing, so
    /// it tracks no IDs and keeps the base ClearData.
    /// </summary>
    public class fensaNoHingeFiberData : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoHingeFiberData() : base(ggGH.mPref + "CreateHingeFiberData", "ggHHFD", "Create data for a Fiber Hinge Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Area is taken as already being in model units and is not scaled, unlike the two
            // coordinates below, which arrive in Rhino units.
            pManager.AddNumberParameter("Area", "A", "Area in model units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Coord3", "C", "Coord3 in Rhino units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Coord2", "C", "Coord2 in Rhino units", GH_ParamAccess.item);
            pManager.AddTextParameter("Material", "M", "Material", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("FiberData", "D", "Fiber Data for Hinge Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double area = 0;
            double coord3 = 0;
            double coord2 = 0;
            if (DA.GetData(0, ref area) && DA.GetData(1, ref coord3) && DA.GetData(2, ref coord2))
            {
                double scale = GGRhino.GGRhino.mScaleFromCAD;
                // Each coordinate is multiplied by the scale factor while the area passes
                // unchanged; with a factor of 0.001, coordinates 100 and 50 become 0.1 and 0.05.
                SAPFiberHingeData value = new SAPFiberHingeData(area, coord3 * scale, coord2 * scale);
                string material = "";
                // Material is optional; when it is absent the record keeps whatever material its
                // constructor set.
                if( DA.GetData(3,ref material))
                {
                    value.Material = material;
                }
                DA.SetData(0, new GH_HingeFiberData(value));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("db3f182d-b1f5-4932-a527-2cf7f9c74cbb"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }
}
