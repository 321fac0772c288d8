/*
 * Builds a linear structural link property from a name, six numeric DOF codes and optional
 * offsets, mass, inertias, length, area and notes. Each DOF number encodes a state: 0 means not
 * linked, exactly 1 means rigid, and any other value is an effective stiffness. SolveInstance
 * turns the six codes into linked, fixed and stiffness arrays in U1, U2, U3, R1, R2, R3 order. It
 * scales offsets, length and area by the shared CAD factor and passes everything to
 * pelnoVan.allocatePropertyLink, outputting a GH_StructPropSec when a property comes back.
 */
using System;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class ggCreateLinkProperty : ggGHCompStructureAttributeCurveLink
  {
        public ggCreateLinkProperty() : base(ggGH.mPref + "CreateLinkPropLinear", "ggLP", "Create Linear Link Property") { }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
        pManager.AddTextParameter("Name", "N", "Name for Property, Coupled Stiffness.  If you need uncoupled please contact Alex!", GH_ParamAccess.item);       
        // With the default codes, U1, U2, U3 and R3 are rigid and R1 and R2 are not linked.
        pManager.AddNumberParameter("U1", "U1", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness F/L", GH_ParamAccess.item, 1);
        pManager.AddNumberParameter("U2", "U2", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness F/L", GH_ParamAccess.item, 1);
        pManager.AddNumberParameter("U3", "U3", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness F/L", GH_ParamAccess.item, 1);
        pManager.AddNumberParameter("R1", "R1", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness FL", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("R2", "R2", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness FL", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("R3", "R3", "Degree of Freedom, 0 Not Linked, 1 Rigid, else Stiffness FL", GH_ParamAccess.item, 1);
        pManager.AddGenericParameter("Ce", "C", "Coupled or non coupled Damping (Not implemented yet, please contact Alex)", GH_ParamAccess.item);
        pManager.AddNumberParameter("dj2", "D2", "The distance from the J-End of the link to the U2 shear spring. This item applies only when DOF(U2) = Not Linked.", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("dj3", "D3", "The distance from the J-End of the link to the U3 shear spring. This item applies only when DOF(U3) = Not Linked.", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("Mass", "M", "Mass of link in units consistent with SAP Model", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt1", "I1", "The rotational inertia of the link about its local 1 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt2", "I2", "The rotational inertia of the link about its local 2 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("RtInrt3", "I3", "The rotational inertia of the link about its local 3 axis. [ML2]", GH_ParamAccess.item, 0);
        pManager.AddNumberParameter("Length", "L", "The link property is defined for this length in a line (frame) spring.", GH_ParamAccess.item, 1);
        pManager.AddNumberParameter("Area", "A", "The link property is defined for this area in an area spring.", GH_ParamAccess.item, 1);
        pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
        // Inputs 7 to 16 are optional, while Name and the six DOF codes stay required.
        pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[14].Optional = pManager[15].Optional = pManager[16].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
        pManager.AddGenericParameter("Link Property ", "P", "Link Property", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
        string sName = "", notes = "";
        if (DA.GetData(0, ref sName))
        {
            double[] d = new double[6];
            // These defaults mirror the registered ones, so missing optional values fall back to
            // the same numbers.
            double u3 = 0, u2 = 0, mass= 0, rI1= 0, rI2= 0, rI3= 0, l= 1, a= 1;
            double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // The codes are read into d in DOF order; the next reads map indices 8 to 16 to dj2,
            // dj3, mass, the three inertias, length, area and notes.
            DA.GetData(1, ref d[0]); DA.GetData(2, ref d[1]); DA.GetData(3, ref d[2]); DA.GetData(4, ref d[3]); DA.GetData(5, ref d[4]); DA.GetData(6, ref d[5]);
            DA.GetData(8, ref u2);  DA.GetData(9, ref u3);  DA.GetData(10, ref mass); DA.GetData(11, ref rI1);
            DA.GetData(12, ref rI2);DA.GetData(13, ref rI3); DA.GetData(14, ref l); DA.GetData(15, ref a); DA.GetData(16, ref notes);
            // Example: codes [1, 1, 1, 0, 0, 250] give bLinked [T,T,T,F,F,T], bFixed [T,T,T,F,F,F]
            // and effStiff [0,0,0,0,0,250]. The comparisons are exact, so a stiffness of exactly 1
            // reads as rigid and any other non-zero value, negative included, reads as a linked
            // stiffness.
            bool[] bLinked = new bool[]{ d[0] != 0, d[1] != 0, d[2] != 0, d[3] != 0, d[4] != 0, d[5] != 0 };
            bool[] bFixed = new bool[]{ d[0] == 1, d[1] == 1, d[2] == 1, d[3] == 1, d[4] == 1, d[5] == 1 };
            // Rigid and unlinked slots both carry 0 stiffness; only bLinked and bFixed tell them
            // apart.
            double[] effStiff = new double[] { d[0]  == 1 ? 0 : d[0], d[1]  == 1 ? 0 : d[1] , d[2]  == 1 ? 0 : d[2], d[3]  == 1 ? 0 : d[3], d[4]  == 1 ? 0 : d[4], d[5]  == 1 ? 0 : d[5] };
            // Damping goes to the allocator as six zeros.
            double[] effDamp = new double[6];
            // Offsets and length are multiplied by the scale and the area by its square; mass and
            // inertias are passed as given.
            StructPropSec sp = pelnoVan.allocatePropertyLink(sName, bLinked, bFixed, effStiff, effDamp, u2 * scale, u3 * scale, mass, rI1, rI2, rI3, l * scale, a * scale * scale, notes);
            if (sp != null)
            {
                GH_StructPropSec gh = new GH_StructPropSec(sp);
                mExistData.Add(sp.ID);
                DA.SetData(0, gh);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Profile!");
        }
    }
    /// <summary>
    /// Saved definitions refer to this component type by this GUID, so it must not change.
    /// </summary>
    public override Guid ComponentGuid
    {
      get { return new Guid("{FF8707B6-3612-48C7-8AA2-2C0B0C5CA0CF}"); }
    }
    protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
