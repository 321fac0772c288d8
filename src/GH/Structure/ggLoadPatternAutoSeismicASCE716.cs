/*
 * Builds a SAPLoadPatternAutoSeismicASCE716 from eighteen inputs: direction, eccentricity, Ct and
 * period options, the top and bottom levels, system factors, spectral coefficients, site class and
 * site coefficients. Only the name gates the solution; the other reads do not stop it, so a value
 * that fails to arrive keeps the local's initial value. Integer inputs for Ct type, period flag
 * and site class are cast to enums, TopZ and BottomZ are scaled from CAD units, and the pattern is
 * output as GH_LoadCase. Each built pattern is registered with ZenviNia.pelnoVan.allocateLoadCase
 * and released again in ClearData.
 */
using System;

using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggLoadPatternAutoSeismicASCE716 : ZenviNia.GH.ggGHComp
    {
        public ggLoadPatternAutoSeismicASCE716() : base(ggGH.mPref+ "LoadPatternAutoSeismicASCE716", "ggLPASASCE", "Create Load Pattern AutoSeismic ASCE716",ggGH.mGHCat, ggGH.mGHSubCat + "Loads")  { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("XDir", "X", "Global X or Global Y if false", GH_ParamAccess.item,true);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item,0.05);
            // Enum-backed integer inputs list their names in the description and are set up by
            // ggGHBasic.setIntParameterWithEnum, which takes the parameter by index, so that index
            // must match the order of the Add calls.
            string[] names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicASCE716.CtType)); pManager.AddIntegerParameter("Ct", "C", "Ct Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item,0); ggGHBasic.setIntParameterWithEnum(pManager[3] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicASCE716.PeriodFlag)); pManager.AddIntegerParameter("PeriodFlag", "P", "Period Flag" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1); ggGHBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag item is 3", GH_ParamAccess.item,0);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("R", "R", "The response modification factor.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Omega", "O", "The system overstrength factor.", GH_ParamAccess.item);
            pManager.AddNumberParameter("Cd", "C", "The deflection amplification factor.", GH_ParamAccess.item);
            pManager.AddNumberParameter("I", "I", "The occupancy importance factor", GH_ParamAccess.item);
            pManager.AddNumberParameter("SS", "S", "The seismic coefficients Ss and S1. This item is used only when ASCE716Option = 2", GH_ParamAccess.item,2.29);
            pManager.AddNumberParameter("S1", "S", "The seismic coefficients Ss and S1. This item is used only when ASCE716Option = 2", GH_ParamAccess.item, 0.869);
            pManager.AddNumberParameter("TL", "L", "The long-period transition period", GH_ParamAccess.item,8);
            names = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNBCC2005.SiteClass)); pManager.AddIntegerParameter("SiteClass", "C", "SiteClass " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0); ggGHBasic.setIntParameterWithEnum(pManager[15] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Fa", "F", "The site coefficients Fa and Fv. These items are used only when ASCE716SiteClass is E or F", GH_ParamAccess.item,0.8);
            pManager.AddNumberParameter("Fv", "F", "The site coefficients Fa and Fv. These items are used only when ASCE716SiteClass is E or F", GH_ParamAccess.item,0.9);
            // TopZ and BottomZ are optional with no default; when unconnected they stay NaN in
            // SolveInstance and are passed on as NaN, since NaN times the scale is still NaN.
            pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            string name = "";
            if (DA.GetData(0, ref name)) {
                // Direction and eccentricity fall back to true and 0 only if their reads fail; the
                // registered defaults of true and 0.05 normally supply values.
                bool dir = true;DA.GetData(1, ref dir);double ecc = 0;DA.GetData(2, ref ecc);
                // inttype is reused for the three enum inputs, but each enum is assigned only
                // inside its own successful GetData, so a failed read leaves that enum at its
                // default (Other, Direct, A) rather than taking the previous input's number.
                int inttype = 0;SAPLoadPatternAutoSeismicASCE716.CtType type = SAPLoadPatternAutoSeismicASCE716.CtType.Other;
                if (DA.GetData(3, ref inttype)) {
                    try { type = (SAPLoadPatternAutoSeismicASCE716.CtType)inttype; } catch (Exception) { }
                }SAPLoadPatternAutoSeismicASCE716.PeriodFlag period = SAPLoadPatternAutoSeismicASCE716.PeriodFlag.Direct;
                if (DA.GetData(4, ref inttype)) {
                    try { period = (SAPLoadPatternAutoSeismicASCE716.PeriodFlag)inttype; } catch (Exception) { }
                }
                double userT = 0, topZ = double.NaN, bottomZ = double.NaN, R = 0, omega = 0, cd = 0, I = 0, SS = 0, S1 = 0, TL = 0;
                DA.GetData(5, ref userT);DA.GetData(6, ref topZ);DA.GetData(7, ref bottomZ);DA.GetData(8, ref R);DA.GetData(9, ref omega);DA.GetData(10, ref cd);DA.GetData(11, ref I);DA.GetData(12, ref SS);DA.GetData(13, ref S1);DA.GetData(14, ref TL);
                SAPLoadPatternAutoSeismicASCE716.SiteClass siteClass = SAPLoadPatternAutoSeismicASCE716.SiteClass.A;
                if (DA.GetData(15, ref inttype)) {
                    try { siteClass = (SAPLoadPatternAutoSeismicASCE716.SiteClass)inttype; } catch (Exception) { }
                }
                double Fa = 0, Fv = 0;DA.GetData(16, ref Fa);DA.GetData(17, ref Fv);
                // Only the two Z levels carry lengths, so only they are multiplied by the CAD
                // scale, while ratios, factors, periods and coefficients pass unchanged.
                double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                SAPLoadPatternAutoSeismicASCE716 lp = new SAPLoadPatternAutoSeismicASCE716(0, name, dir, ecc, period, type, userT, topZ*scale, bottomZ*scale, R, omega, cd, I, SS, S1, TL, siteClass, Fa, Fv);
                GH_LoadCase gh_lc = new GH_LoadCase(lp);
                DA.SetData(0, gh_lc);
                // The pattern's ID is stored so ClearData can release it before the next solution.
                ZenviNia.pelnoVan.allocateLoadCase(lp);mExistData.Add(lp.ID);
            }
        }
        public override Guid ComponentGuid => new Guid("9c31cb3a-0172-4b96-9c17-b89107243919");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData() {
            // Releases each pattern registered since the last clear, then empties the list so no
            // ID is released twice.
            for (int i = 0; i < mExistData.Count; i++) ZenviNia.pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
