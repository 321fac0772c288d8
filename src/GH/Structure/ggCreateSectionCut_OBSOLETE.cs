/*
 * Creates a SAP section cut from a name, a group and an optional cutting plane or four-vertex
 * brep, then outputs it wrapped in a GH_SAPSectionCut. It handles geometry the same way as
 * ggCreateSectionCut: the brep is duplicated, the copy and the plane are transformed with
 * GGRhino.mXformFromCAD, and a polyline is built only from four brep vertices. It sets no result
 * side, default location or design angle on the cut. The direction vector is read through a
 * GH_Vector wrapper. Each created cut's ID is stored in mExistData, and ClearData releases those
 * IDs through pelnoVan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GH.Structure;
using System.Data.Common;
using ZenviNia.Ifc;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggCreateSectionCut_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// Combining the hidden and obscure exposure flags keeps this component off the toolbar.
        /// Its own GUID still lets it load as a separate component type.
        /// </summary>
        override public GH_Exposure Exposure { get { return (GH_Exposure)((int)GH_Exposure.hidden | (int)GH_Exposure.obscure); } }
        public ggCreateSectionCut_OBSOLETE() : base(ggGH.mPref + "CreateSectionCut", "ggSC", "Creates a SAP Analysis or Design Section Cut by Group or by Group and Planar Brep") { }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Name", "N", "Name of the Section Cut", GH_ParamAccess.item);
            pManager.AddGenericParameter("Group", "G", "Group to define objects to be cut", GH_ParamAccess.item);
            pManager.AddGenericParameter("Plane or Brep", "B", "Plane or Planar Brep to designate the section cut. This is OPTIONAL, if no Plane or Brep selected the section cut will automatically be defined by the group selection. The axial reference vector in SAP is automatically generated from the provided Plane or Brep", GH_ParamAccess.item);
            pManager.AddVectorParameter("Direction Vector", "D", "Orientation Direction for User plane", GH_ParamAccess.item);

            string[] sTypes = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPSectionCutType));
            pManager.AddIntegerParameter("Type", "T", "Section Cut Type " + ggGHBasic.summarizeEnum(sTypes), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, sTypes);

            pManager.AddGenericParameter("Co Ord System", "C", "Co-ordinate System for the Section Cut." + ggGHBasic.NotImplementedMsg() + "Default is Set to Global.", GH_ParamAccess.item);

            // Plane or brep, direction vector and the coordinate system input are optional. Type
            // has a default of 0.
            pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGenericParameter("Section Cut", "C", "Structural Section Cut", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            GH_List ghGP0 = null;
            Plane pln = Plane.Unset;
            Polyline pl = null;
            // A missing name or group skips the solve without output or message.
            if (DA.GetData(0, ref name) && DA.GetData(1, ref ghGP0))
            {
                Grasshopper.Kernel.Types.IGH_Goo goo = null;
                if (DA.GetData(2, ref goo))
                {
                    if (goo is Grasshopper.Kernel.Types.GH_Brep)
                    {
                        Grasshopper.Kernel.Types.GH_Brep ghBrep = goo as Grasshopper.Kernel.Types.GH_Brep;
                        if (Grasshopper.Kernel.GH_Convert.ToPlane(ghBrep, ref pln, Grasshopper.Kernel.GH_Conversion.Both) || ghBrep.Value.Vertices.Count != 4)
                        {
                            // Duplicates before transforming, so the upstream brep is unchanged.
                            // The four vertices are read from the transformed copy.
                            Brep brep = ghBrep.Value.DuplicateBrep();
                            brep.Transform(GGRhino.GGRhino.mXformFromCAD);
                            pln.Transform(GGRhino.GGRhino.mXformFromCAD);
                            if (brep.Vertices.Count == 4)
                                pl = new Polyline(new List<Point3d>() { brep.Vertices[0].Location, brep.Vertices[1].Location, brep.Vertices[2].Location, brep.Vertices[3].Location });
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Brep must be planar and have 4 vertices");
                            return;
                        }
                    }
                    else if (goo is Grasshopper.Kernel.Types.GH_Plane)
                    {
                        pln = (goo as Grasshopper.Kernel.Types.GH_Plane).Value;
                        // The plane value is transformed into the CAD frame. pl stays null, so
                        // only the plane describes the cut.
                        pln.Transform(GGRhino.GGRhino.mXformFromCAD);
                    }
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be Brep with 4 points or Plane");
                        return;
                    }
                }
                Vector3d vec = Vector3d.Unset;
                // Reads the vector through its Goo wrapper and unpacks it. vec stays
                // Vector3d.Unset when nothing is connected.
                Grasshopper.Kernel.Types.GH_Vector ghVec = null;
                if (DA.GetData(3, ref ghVec))
                    vec = ghVec.Value;
                int i = 0;
                ZenviNia.Structure.SAP.SAPSectionCutType eType = ZenviNia.Structure.SAP.SAPSectionCutType.Group;
                // The integer is cast straight to the enum. When the input can't be read, the
                // Group type set above is kept.
                if (DA.GetData(4, ref i))
                    try { eType = (ZenviNia.Structure.SAP.SAPSectionCutType)i; } catch { }
                // The group's name, not the group itself, is passed. pl and pln carry whatever
                // geometry was set above, possibly neither.
                ZenviNia.Structure.SAP.SAPSectionCut sc = pelnoVan.allocateSectionCut(name, ghGP0.Value.Name, pl, pln, vec, eType);
                if (sc == null)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Brep or Input Plane");
                else
                {
                    DA.SetData(0, new GH_SAPSectionCut(sc));
                    // Records the ID only for a successfully created cut, so ClearData releases
                    // exactly what this component made.
                    mExistData.Add(sc.ID);
                }
            }
        }

        /// <summary>
        /// Walks the recorded IDs by index and releases each through pelnoVan before clearing and
        /// calling the base class.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionCut(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer) { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{756A93B4-823B-4074-AE9B-9B1F0C2ACD55}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.Area; } }

    }
}
