/*
 * Builds a SAP section cut from a name, a group and an optional cutting plane or four-vertex brep,
 * then outputs it wrapped in a GH_SAPSectionCut. Geometry is copied and moved into the CAD frame
 * with GGRhino.mXformFromCAD before pelnoVan.allocateSectionCut receives it. Type, result side,
 * default result location and design angle come from later inputs, and the last three are set on
 * the returned cut. BeforeSolveInstance must run before SolveInstance so that mUseDegrees matches
 * the angle input. Each cut's ID goes into mExistData, and ClearData releases those IDs through
 * pelnoVan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GH.Structure;
using System.Data.Common;
using ZenviNia.Ifc;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionCut : ggGHCompStructureElement
    {
        /// <summary>
        /// Holds the angle input's degree setting. BeforeSolveInstance refreshes it once per
        /// solution, and SolveInstance reads it when converting the angle.
        /// </summary>
        bool mUseDegrees = false;
        public ggCreateSectionCut() : base(ggGH.mPref + "CreateSectionCut", "ggSC", "Creates a SAP Analysis or Design Section Cut by Group or by Group and Planar Brep") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Name", "N", "Name of the Section Cut", GH_ParamAccess.item);
            pManager.AddGenericParameter("Group", "G", "Group to define objects to be cut", GH_ParamAccess.item);
            pManager.AddGenericParameter("Plane or Brep", "B", "Plane or Planar Brep to designate the section cut. This is OPTIONAL, if no Plane or Brep selected the section cut will automatically be defined by the group selection. The axial reference vector in SAP is automatically generated from the provided Plane or Brep", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction Vector", "D", "Orientation Direction for User plane", GH_ParamAccess.item);

            string[] sTypes = Enum.GetNames(typeof(SAPSectionCutType));
            pManager.AddIntegerParameter("Type", "T", "Section Cut Type " + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, 0);
            // Attaches the enum names to the integer input, so the type can be picked by name as
            // well as by number.
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, sTypes);

            pManager.AddIntegerParameter("Side", "S", "Result Side", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Location", "L", "Results at default Location", GH_ParamAccess.item, true);
            pManager.AddAngleParameter("Angle", "A", "Local Axes Angle Design", GH_ParamAccess.item);
            pManager.AddGenericParameter("Co Ord System", "C", "Co-ordinate System for the Section Cut." + ggGHBasic.NotImplementedMsg() + "Default is Set to Global.", GH_ParamAccess.item);

            // Plane or brep, direction vector, angle and coordinate system are optional. Type,
            // side and location have defaults instead.
            pManager[2].Optional = pManager[3].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Section Cut", "C", "Structural Section Cut", GH_ParamAccess.item); }
        /// <summary>
        /// Reads UseDegrees from input 7, the angle parameter. Grasshopper supplies angle values in
        /// radians unless this flag is set.
        /// </summary>
        protected override void BeforeSolveInstance()
        {
            Param_Number param = Params.Input[7] as Param_Number;
            if (param != null)
                mUseDegrees = param.UseDegrees;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_List ghGP0 = null;
            Plane pln = Plane.Unset;
            Polyline pl = null;
            // Name and group are both required. Without either, no cut is made and no output is
            // set.
            if (DA.GetData(0, ref name) && DA.GetData(1, ref ghGP0))
            {
                IGH_Goo goo = null;
                if (DA.GetData(2, ref goo))
                {
                    if (goo is GH_Brep)
                    {
                        GH_Brep ghBrep = goo as GH_Brep;
                        if (GH_Convert.ToPlane(ghBrep, ref pln, GH_Conversion.Both) || ghBrep.Value.Vertices.Count != 4)
                        {
                            // Works on a duplicate, so transforming into the CAD frame leaves the
                            // incoming brep untouched.
                            Brep brep = ghBrep.Value.DuplicateBrep();
                            brep.Transform(GGRhino.GGRhino.mXformFromCAD);
                            pln.Transform(GGRhino.GGRhino.mXformFromCAD);
                            // The polyline is built only from a four-vertex brep, using its
                            // vertices in index order. Otherwise pl stays null.
                            if (brep.Vertices.Count == 4)
                                pl = new Polyline(new List<Point3d>() { brep.Vertices[0].Location, brep.Vertices[1].Location, brep.Vertices[2].Location, brep.Vertices[3].Location });
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Brep must be planar and have 4 vertices");
                            return;
                        }
                    }
                    else if (goo is GH_Plane)
                    {
                        // A plane input gives only pln. pl stays null.
                        pln = (goo as GH_Plane).Value;
                        pln.Transform(GGRhino.GGRhino.mXformFromCAD);
                    }
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be Brep with 4 points or Plane");
                        return;
                    }
                }
                // Stays Vector3d.Unset when no direction is connected, and is passed on in that
                // state.
                Vector3d vec = Vector3d.Unset;
                DA.GetData(3, ref vec);
                int i = 0;
                SAPSectionCutType eType = SAPSectionCutType.Group;
                if (DA.GetData(4, ref i))
                    try { eType = (SAPSectionCutType)i; } catch { }
                // Receives the group's name rather than the group object. The cut is built from
                // whichever of pl and pln were set: both, one or neither.
                SAPSectionCut sc = pelnoVan.allocateSectionCut(name, ghGP0.Value.Name, pl, pln, vec, eType);
                if (sc == null)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Brep or Input Plane");
                else
                {
                    bool b = true; int itment = 0;
                    if (DA.GetData(5, ref itment))
                        sc.ResultSide = itment;
                    if (DA.GetData(6, ref b))
                        sc.DefaultResultLocation = b;
                    double d = 0;
                    // Stores the design angle in degrees either way. For example, a radian input
                    // of 1.5708 becomes about 90, while a degree-mode input of 90 is kept as 90.
                    if (DA.GetData(7, ref d))
                        sc.AngleDesign = mUseDegrees ? d : Rhino.RhinoMath.ToDegrees(d);
                    DA.SetData(0, new GH_SAPSectionCut(sc));
                    // The ID is recorded only for a non-null cut that has been output, matching
                    // the releases in ClearData.
                    mExistData.Add(sc.ID);
                }
            }
        }

        /// <summary>
        /// Returns every recorded cut to pelnoVan before clearing the list, so cuts from earlier
        /// solutions don't accumulate.
        /// </summary>
        public override void ClearData()
        {
            foreach (int i in mExistData)
                pelnoVan.releaseSectionCut(i);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("ae1aac1f-c6a9-4219-b172-aa27924a89db"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }
    }
}
