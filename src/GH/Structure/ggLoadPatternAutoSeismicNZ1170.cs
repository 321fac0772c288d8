/*
 * Component that creates an NZS1170.5 auto-seismic load pattern from a name, code version, site
 * class, period flag and seismic factors, and outputs it wrapped in GH_LoadCase. The three enum
 * choices arrive as integers and are cast to the pattern's nested enums. The user period is read
 * only under the user-defined flag, and top and bottom elevations are scaled from CAD units. Each
 * solve registers the pattern with pelnoVan and records its ID in mExistData; ClearData releases
 * all recorded IDs, so each allocation is matched by a release across recomputes.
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
    public class ggLoadPatternAutoSeismicNZ1170 : ggGHComp
    {
        public ggLoadPatternAutoSeismicNZ1170()
          : base(ggGH.mPref + "LoadPatternAutoSeismicNZ1170", "ggLPASNZ", "Create Load Pattern AutoSeismic NZ1170.5", ggGH.mGHCat, ggGH.mGHSubCat + "Loads" )
        {            
        }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.Version));
            pManager.AddIntegerParameter("Version", "V", "Code Version. Only One Version Currently Available", GH_ParamAccess.item, 0);
            // The version input is only passed to setIntParameterWithEnum, while site class and
            // period flag also list their enum names in the description through summarizeEnum.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.SiteClass));
            pManager.AddIntegerParameter("Site Class", "C", "SiteClass " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNZ1170.PeriodFlag));
            pManager.AddIntegerParameter("Period Flag", "P", "Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag is UserDefined", GH_ParamAccess.item);
            pManager.AddNumberParameter("Hazard Factor", "Z", "The hazard factor, Z.", GH_ParamAccess.item, 0.09);
            pManager.AddNumberParameter("Return Period", "R", "The return period factor, R.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Distance", "D", "Distance to the fault in km, used to calculate the near fault factor.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Sp", "Sp", "The structural performance factor, Sp.", GH_ParamAccess.item, 0.77);
            pManager.AddNumberParameter("Ductility Factor", "U", "The structural ductility factor, u.", GH_ParamAccess.item, 2);
            pManager.AddBooleanParameter("UserZ", "T", "This item is True if the top and bottom elevations of the seismic load are to be user specified. It is False if the elevations are determined by the program.", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddBooleanParameter("XDir", "X", "Global X or Global Y if false", GH_ParamAccess.item, true);
            // Inputs 4 to 13 are optional. Name has no default and is the only input whose absence
            // stops the solve; version, site class, period flag and XDir fall back to their
            // defaults.
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional =
                pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                int input = 0;
                // Each enum starts at a fallback value (the listed version, site class A and
                // period flag User), which stays in place if its GetData call fails.
                SAPLoadPatternAutoSeismicNZ1170.Version version = SAPLoadPatternAutoSeismicNZ1170.Version.NZS1170_5_2004_with_Amdt_3__2017_;
                if (DA.GetData(1, ref input))
                {
                    // The integer is cast directly to the enum, so it is taken as the enum's
                    // underlying value, not looked up by name.
                    try { version = (SAPLoadPatternAutoSeismicNZ1170.Version)input; } catch (Exception) { }
                }
                SAPLoadPatternAutoSeismicNZ1170.SiteClass sc = SAPLoadPatternAutoSeismicNZ1170.SiteClass.A;
                if (DA.GetData(2, ref input))
                {
                    try { sc = (SAPLoadPatternAutoSeismicNZ1170.SiteClass)input; } catch (Exception) { }
                }
                SAPLoadPatternAutoSeismicNZ1170.PeriodFlag pf = SAPLoadPatternAutoSeismicNZ1170.PeriodFlag.User;
                if (DA.GetData(3, ref input))
                {
                    try { pf = (SAPLoadPatternAutoSeismicNZ1170.PeriodFlag)input; } catch (Exception) { }
                }

                SAPLoadPatternAutoSeismicNZ1170 lp = new SAPLoadPatternAutoSeismicNZ1170(0, name, version, sc, pf);
                // val is shared by the TopZ and BottomZ reads; each successful read overwrites it
                // before it is used.
                double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                double val = 0;
                DA.GetData(4, ref lp.mEccentricity);
                // mUserT is read only when the flag is UserDefined; otherwise it keeps its
                // constructor value. A missing value raises a warning, but the pattern is still
                // built.
                if (pf == SAPLoadPatternAutoSeismicNZ1170.PeriodFlag.UserDefined)
                {
                    if (!DA.GetData(5, ref lp.mUserT))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "User Period (T) required when period flag is user defined");
                }
                // Inputs without defaults, return period R and fault distance, leave their fields
                // untouched when unconnected. The others take their registered defaults, for
                // example a Z of 0.09, an Sp of 0.77 and a ductility factor of 2.
                DA.GetData(6, ref lp.mZ);
                DA.GetData(7, ref lp.mR);
                DA.GetData(8, ref lp.mDistance);
                DA.GetData(9, ref lp.mSp);
                DA.GetData(10, ref lp.mDuctilityFactor);
                DA.GetData(11, ref lp.mUserZ);
                // Elevations are multiplied by the CAD scale, so with a scale of 0.001, a TopZ of
                // 12000 becomes 12. With no input, the field keeps its constructor value.
                if (DA.GetData(12, ref val))
                    lp.mTopZ = val * scale;
                if (DA.GetData(13, ref val))
                    lp.mBottomZ = val * scale;
                DA.GetData(14, ref lp.mXDir);

                GH_LoadCase res = new GH_LoadCase(lp);
                DA.SetData(0, res);
                // The ID is recorded after allocation, so ClearData releases the same key that
                // pelnoVan holds.
                pelnoVan.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{C512FAE9-E3FA-4085-A6AF-0399C7A2540A}"); }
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
            // Releases every pattern from earlier solves before the list is emptied and the base
            // data is cleared.
            foreach (int key in mExistData)
                pelnoVan.releaseLoadCase(key);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
