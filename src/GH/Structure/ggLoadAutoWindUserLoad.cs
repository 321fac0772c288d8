/*
 * Produces one user wind load for a diaphragm from forces Fx and Fy, a moment Mz and an
 * application point, all given in a chosen force unit. SolveInstance needs the diaphragm and the
 * point, while missing forces or moment fall back to 0. Load values are divided by the unit's
 * factor from Units.getForceUnitFactor, and the coordinates and the moment are also multiplied by
 * GGRhino.mScaleFromCAD, before a SAPAutoWindUserLoad is built and wrapped in GH_UserWindLoad.
 */
using System;

using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggLoadAutoWindUserLoad : ZenviNia.GH.ggGHComp
    {
        public ggLoadAutoWindUserLoad()
          : base(ggGH.mPref+"AutoWindUserLoad", "ggLPASUS", "Create User Load Input Loads to be inputed into Load Pattern AutoWind",
              ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Diaphram", "D", "Diaphram for the load to be applied", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fx", "X", "Force in Global X Direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fy", "Y", "Force in Global Y Direction", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mz", "M", "Moment around Global Z Direction", GH_ParamAccess.item);
            pManager.AddPointParameter("Load Position", "P", "Point location where load is to be applied. This will correspond to the X / Y co-ordinate. The Z co-ordinate will be ignored.", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(Units.Force)); pManager.AddIntegerParameter("Load Units", "U", "Load Unit " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1); ggGHBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Load", "L", "Structural User Wind Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Diaphragm diaphram = null;
            if (DA.GetData(0, ref diaphram))
            {
                double fx = 0, fy = 0, mz = 0;DA.GetData(1, ref fx); DA.GetData(2, ref fy); DA.GetData(3, ref mz);
                Point3d pt = new Point3d(); if (DA.GetData(4, ref pt))
                {
                    // KN is used only when the unit input yields nothing; the registered default
                    // of 1 normally supplies a value.
                    int unitInt = 0;Units.Force ft = Units.Force.KN;
                    if (DA.GetData(5, ref unitInt))
                    {
                        try { ft = (Units.Force)unitInt; } catch (Exception) { }
                    }
                    double factor = 1;
                    // N skips conversion and leaves factor at 1; for any other unit a force of 10
                    // becomes 10 / f, where f is getForceUnitFactor for that unit.
                    if (ft != Units.Force.N)
                        factor = 1 / Units.getForceUnitFactor(ft);
                    // Only X and Y of the point are used, and among the load values only the
                    // moment takes the CAD scale, since it carries a length term.
                    double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                    // The diaphragm is passed on by its Name rather than as an object.
                    SAPAutoWindUserLoad data = new SAPAutoWindUserLoad(diaphram.Value.Name, fx * factor, fy * factor, mz * factor * scale, pt.X * scale, pt.Y * scale);
                    DA.SetData(0, new GH_UserWindLoad(data));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("7cd9c39a-3ad5-48c4-b73a-fff89dcd420f");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
