/*
 * Component that creates an AS1170.5 auto-seismic load pattern from a name, site class, period
 * flag and seismic factors, and outputs it wrapped in GH_LoadCase. Enum choices arrive as integers
 * and are cast to the pattern's nested enums. The period inputs kt and UserT are read only for the
 * period flag that uses them, and elevations are scaled from CAD units. Each solve registers the
 * pattern with pelnoVan and records its ID in mExistData, and ClearData releases all recorded IDs.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    public class ggLoadPatternAutoSeismicAS1170 : ggGHComp
    {
        public ggLoadPatternAutoSeismicAS1170()
          : base(ggGH.mPref + "LoadPatternAutoSeismicAS1170", "ggLPSAS", "Create Load Pattern AutoSeismic AS1170.5", ggGH.mGHCat, ggGH.mGHSubCat + "Loads" )
        {            
        }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Enum names are summarized into the input's description and passed to ggGHBasic to
            // configure the integer parameter.
            string[] names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.SiteClass));
            pManager.AddIntegerParameter("Site Class", "C", "SiteClass " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.PeriodFlag));
            pManager.AddIntegerParameter("Period Flag", "P", "Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            pManager.AddNumberParameter("kt", "k", "The code-specified kt factor. This item applies when the PeriodFlag is approximate", GH_ParamAccess.item);
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag is UserDefined", GH_ParamAccess.item);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Hazard Factor", "Z", "The hazard factor, Z.", GH_ParamAccess.item, 0.09);
            pManager.AddNumberParameter("Probability Factor", "P", "The probability factor kp", GH_ParamAccess.item, 1.2);
            pManager.AddNumberParameter("Sp", "Sp", "The structural performance factor, Sp.", GH_ParamAccess.item, 0.77);
            pManager.AddNumberParameter("Ductility Factor", "U", "The structural ductility factor, u.", GH_ParamAccess.item, 2);
            pManager.AddBooleanParameter("UserZ", "T", "This item is True if the top and bottom elevations of the seismic load are to be user specified. It is False if the elevations are determined by the program.", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("XDir", "X", "Global X or Global Y if false", GH_ParamAccess.item, true);
            // Inputs 3 to 9, 11 and 12 are optional. Name, the two enum inputs, UserZ and XDir
            // stay required, though all but Name carry defaults.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[11].Optional = pManager[12].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Name is the only input without a default; with no name, nothing is built, output or
            // allocated.
            if (DA.GetData(0, ref name))
            {
                // input is reused for both enum reads. sc and pf keep their starting values (site
                // class A and period flag User) if their GetData call fails.
                int input = 0;
                SAPLoadPatternAutoSeismicAS1170.SiteClass sc = SAPLoadPatternAutoSeismicAS1170.SiteClass.A;
                if (DA.GetData(1, ref input))
                {
                    // The integer is cast directly to the enum, so it is taken as the enum's
                    // underlying value, not looked up by name.
                    try { sc = (SAPLoadPatternAutoSeismicAS1170.SiteClass)input; } catch (Exception) { }
                }
                SAPLoadPatternAutoSeismicAS1170.PeriodFlag pf = SAPLoadPatternAutoSeismicAS1170.PeriodFlag.User;
                if (DA.GetData(2, ref input))
                {
                    try { pf = (SAPLoadPatternAutoSeismicAS1170.PeriodFlag)input; } catch (Exception) { }
                }

                SAPLoadPatternAutoSeismicAS1170 lp = new SAPLoadPatternAutoSeismicAS1170(0, name, sc, pf);
                double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                double val = 0;
                // Only the factor that the chosen period flag uses is read; the other keeps its
                // constructor value. A missing value raises a warning, but the pattern is still
                // built.
                if (pf == SAPLoadPatternAutoSeismicAS1170.PeriodFlag.Approximate)
                {
                    if (!DA.GetData(3, ref lp.kt))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "User Period (T) required when period flag is user defined");
                }
                else if (pf == SAPLoadPatternAutoSeismicAS1170.PeriodFlag.UserDefined)
                {
                    if (!DA.GetData(4, ref lp.mUserT))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "User Period (T) required when period flag is user defined");
                }
                // These calls write straight into the pattern's fields. An unconnected input falls
                // back to its registered default, for example an eccentricity of 0.1 or a Z of
                // 0.09.
                DA.GetData(5, ref lp.mEccentricity);
                DA.GetData(6, ref lp.Z);
                DA.GetData(7, ref lp.kp);
                DA.GetData(8, ref lp.Sp);
                DA.GetData(9, ref lp.DuctilityFactor);
                DA.GetData(10, ref lp.mUserZ);
                // TopZ and BottomZ have no defaults, so a field changes only when a value arrives.
                // The value is multiplied by the CAD scale, so with a scale of 0.001, a TopZ of
                // 12000 is stored as 12.
                if (DA.GetData(11, ref val))
                    lp.mTopZ = val * scale;
                if (DA.GetData(12, ref val))
                    lp.mBottomZ = val * scale;
                DA.GetData(13, ref lp.mXDir);

                GH_LoadCase res = new GH_LoadCase(lp);
                DA.SetData(0, res);
                // The ID is recorded after allocation, so ClearData releases exactly what pelnoVan
                // was given.
                pelnoVan.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("1bc93513-9af5-4002-a706-ffa4439c516e"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.TributoryLoad;
            }
        }
        public override void ClearData()
        {
            // Every ID from earlier solves is released before the list is emptied and the base
            // data is cleared.
            foreach (int key in mExistData)
                pelnoVan.releaseLoadCase(key);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
