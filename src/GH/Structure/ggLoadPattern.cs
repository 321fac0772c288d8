/*
 * Three Grasshopper components each read a fixed set of inputs, build one SAP auto load pattern
 * per solve (NBCC 2005 seismic, Eurocode wind or NBCC wind), wrap it in a GH_LoadCase for their
 * single output and pass it to pelnoVan.allocateLoadCase. Each component records the ID of every
 * pattern it registered in mExistData. Its ClearData override hands those IDs to
 * pelnoVan.releaseLoadCase, so registrations follow the component's current solution. Z elevations
 * are multiplied by GGRhino.mScaleFromCAD on the way in, and every other numeric input is passed
 * unscaled. Input positions are set by registration order and read back by the same integer
 * indices in SolveInstance.
 */
using ZenviNia.GH.Structure;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using ZenviNia.Structure.SAP;
using System.Linq;
using ZenviNia.Structure;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component that builds one NBCC 2005 auto seismic load pattern per solve. It
    /// registers the pattern through pelnoVan and releases it again in ClearData.
    /// </summary>
    public class ggLoadPatternAutoSeismicNBCC2005 : ggGHComp
    {
        /// <summary>
        /// Name, nickname, description, category and a subcategory built by appending "Loads" to
        /// ggGH.mGHSubCat are passed to the base, so all three components share the same category
        /// and subcategory.
        /// </summary>
        public ggLoadPatternAutoSeismicNBCC2005() : base($"{ggGH.mPref}LoadPatternAutoSeismicNBCC2005", "ggLPASNBCC", "Create Load Pattern AutoSeismic NBCC2005", ggGH.mGHCat, $"{ggGH.mGHSubCat}Loads")
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Twenty inputs are registered, at indices 0 to 19. The enum pickers at 3, 4 and 13, the
        /// optional flags at 6 and 7, and every GetData index in SolveInstance depend on this exact
        /// order, so inserting or moving an input means updating all of them.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddBooleanParameter("XDir", "X", "Global X or Global Y if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Eccentricity", "E", "The eccentricity ratio that applies to all diaphragms.", GH_ParamAccess.item, 0.05);
            // summarizeEnum lists the enum names in the description, then setIntParameterWithEnum
            // attaches them to the integer parameter; pManager[3] must be the parameter just
            // added, so each pair stays directly after its AddIntegerParameter call.
            string[] ar = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNBCC2005.NBCC2005CtType));
            pManager.AddIntegerParameter("Type", "T", "Type" + ggGHBasic.summarizeEnum(ar), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, ar);
            ar = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNBCC2005.PeriodFlag));
            // The default is the integer 1, which SolveInstance casts to PeriodFlag; the UserT
            // input that follows is only meaningful for the UserDefined flag, yet it is always
            // passed on.
            pManager.AddIntegerParameter("PeriodFlag", "P", "Period Flag" + ggGHBasic.summarizeEnum(ar), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, ar);
            pManager.AddNumberParameter("UserT", "T", "The user specified time period. This item applies when the PeriodFlag is UserDefined", GH_ParamAccess.item, 0.0);
            // TopZ and BottomZ have no default value; they are made optional at the end of this
            // method, so with nothing connected SolveInstance keeps NaN for them.
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto seismic loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("PGA", "P", "The peak ground acceleration.", GH_ParamAccess.item);
            pManager.AddNumberParameter("S02", "A", "The spectral acceleration at a 0.2 second period.", GH_ParamAccess.item);
            pManager.AddNumberParameter("S05", "A", "The spectral acceleration at a 0.5 second period.", GH_ParamAccess.item);
            pManager.AddNumberParameter("S1", "A", "The spectral acceleration at a 1 second period.", GH_ParamAccess.item);
            pManager.AddNumberParameter("S2", "A", "The spectral acceleration at a 2 second period.", GH_ParamAccess.item);
            ar = Enum.GetNames(typeof(SAPLoadPatternAutoSeismicNBCC2005.SiteClass));
            pManager.AddIntegerParameter("SiteClass", "C", "SiteClass " + ggGHBasic.summarizeEnum(ar), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[13] as Param_Integer, ar);
            pManager.AddNumberParameter("Fa", "F", "The site coefficient, Fa. This item is read when the site class is F only.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Fv", "F", "The site coefficient, Fv. This item is read when the site class is F only.", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("I", "I", "The importance factor.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Mv", "M", "The higher mode factor.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Rd", "D", "The ductility modifier.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Ro", "O", "The overstrength modifier.", GH_ParamAccess.item, 1);
            // Only TopZ (6) and BottomZ (7) are optional; the other inputs without a default, such
            // as PGA and the four spectral accelerations, stay required.
            pManager[6].Optional = pManager[7].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // A generic parameter carries the GH_LoadCase wrapper; the same single output is
            // declared by all three components.
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Nothing is built unless the Name input yields a value; otherwise no output is set
            // and nothing is registered or recorded.
            string id = "";
            if (DA.GetData(0, ref id))
            {
                // GetData leaves the local unchanged when it returns false, so these starting
                // values only act as fallbacks; for example ecc starts at 0, but the input's own
                // default of 0.05 is what normally arrives.
                bool eX = true; DA.GetData(1, ref eX);
                double ecc = 0; DA.GetData(2, ref ecc);
                // nt is reused for all three enum inputs; each cast runs only inside the branch
                // where its own GetData succeeded, so an earlier read's value is never cast into a
                // later enum.
                int nt = 0;
                // The literal 0 converts implicitly to any enum type, so ct starts at the enum's
                // zero value until the Type input replaces it.
                SAPLoadPatternAutoSeismicNBCC2005.NBCC2005CtType ct = 0;
                if (DA.GetData(3, ref nt))
                {
                    try { ct = (SAPLoadPatternAutoSeismicNBCC2005.NBCC2005CtType)nt; } catch (Exception) { }
                }
                SAPLoadPatternAutoSeismicNBCC2005.PeriodFlag flag = SAPLoadPatternAutoSeismicNBCC2005.PeriodFlag.UserDefined;
                if (DA.GetData(4, ref nt))
                {
                    try { flag = (SAPLoadPatternAutoSeismicNBCC2005.PeriodFlag)nt; } catch (Exception) { }
                }
                double T = 0; DA.GetData(5, ref T);
                // NaN marks an unsupplied elevation: NaN multiplied by the scale factor stays NaN,
                // so an unconnected TopZ or BottomZ reaches the constructor as NaN rather than as
                // 0.
                double z2 = double.NaN; DA.GetData(6, ref z2);
                double z1 = double.NaN; DA.GetData(7, ref z1);
                double PGA = 0; DA.GetData(8, ref PGA);
                double s02 = 0, s05 = 0, s1 = 0, s2 = 0;
                DA.GetData(9, ref s02);
                DA.GetData(10, ref s05);
                DA.GetData(11, ref s1);
                DA.GetData(12, ref s2);

                // sc starts at the SiteClass zero value, matching the input default of 0; Fa and
                // Fv are read and passed for every site class.
                SAPLoadPatternAutoSeismicNBCC2005.SiteClass sc = 0;
                if (DA.GetData(13, ref nt))
                {
                    try { sc = (SAPLoadPatternAutoSeismicNBCC2005.SiteClass)nt; } catch (Exception) { }
                }
                double Fa = 0, Fv = 0, I= 0, Mv = 0, Rd = 0, Ro = 0;
                DA.GetData(14, ref Fa);
                DA.GetData(15, ref Fv);
                DA.GetData(16, ref I);
                DA.GetData(17, ref Mv);
                DA.GetData(18, ref Rd);
                DA.GetData(19, ref Ro);

                // Only the two elevations are scaled; with an mScaleFromCAD of 0.001, a TopZ of
                // 12000 would become 12 while PGA, the spectral values and the factors pass as
                // given.
                double cadToModel = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                // Arguments follow the constructor's order, with z2 (TopZ) before z1 (BottomZ);
                // the first argument is 0.
                SAPLoadPatternAutoSeismicNBCC2005 lp = new SAPLoadPatternAutoSeismicNBCC2005(0, id, eX, ecc, ct, flag, T, z2 * cadToModel, z1 * cadToModel, PGA, s02, s05, s1, s2, sc, Fa, Fv, I, Mv, Rd, Ro);
                GH_LoadCase ghlp = new GH_LoadCase(lp);
                // The output is set before registration, and lp.ID is read only after
                // allocateLoadCase has run, so mExistData receives whatever ID lp carries at that
                // point.
                DA.SetData(0, ghlp);
                pelnoVan.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }

        /// <summary>
        /// The GUID identifies the component in saved definitions and must stay unique among the
        /// three components.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{CC4D6AA4-699A-4DF6-97E8-1B4AB2472961}"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Grasshopper calls ClearData before recomputing, so each pattern registered by the
        /// previous solve is released before new ones are allocated. Emptying the list stops a
        /// second ClearData from releasing the same IDs again, and base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Grasshopper component that builds one Eurocode auto wind load pattern per solve. It creates
    /// the object from only an ID and a name, then assigns each property from the inputs, and it
    /// registers and releases patterns the same way as the seismic component.
    /// </summary>
    public class ggLoadPatternAutoWindEurocode : ggGHComp
    {
        public ggLoadPatternAutoWindEurocode() : base($"{ggGH.mPref}LoadPatternAutoWindEurocode"
                                               , "ggLPAWEur"
                                               , "Create Load Pattern AutoWind Eurocode 2005"
                                               , ggGH.mGHCat
                                               , $"{ggGH.mGHSubCat}Loads")
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Fourteen inputs, at indices 0 to 13. Index 8 (Terrain) carries the enum picker and
        /// indices 5 and 6 (TopZ, BottomZ) are made optional, so reordering inputs means updating
        /// these indices and the GetData indices in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // true maps to ExposureFromAreaElements and false to ExposureFromRigidDiaphragms in
            // SolveInstance; the DirAngle, Cpw and Cpl inputs are described as applying to the
            // rigid diaphragm case only.
            pManager.AddBooleanParameter("Exposure", "E", "ExposureFromAreaElements, Rigid Diphragms if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("DirAngle", "A", "DirAngle This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Cpw", "W", "The windward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("Cpl", "L", "The leeward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto wind loads are applied.", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto wind loads are applied.", GH_ParamAccess.item, 0.0);
            // WindSpeed has no default and is not optional, unlike TopZ and BottomZ.
            pManager.AddNumberParameter("WindSpeed", "S", "The basic wind speed, vb, in meters per second.", GH_ParamAccess.item);
            string[] a = Enum.GetNames(typeof(SAPLoadPatternAutoWindEurocode.TerrainType));
            pManager.AddIntegerParameter("Terrain", "T", "TerrainType " + ggGHBasic.summarizeEnum(a), GH_ParamAccess.item, 2);
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, a);
            pManager.AddNumberParameter("Orography", "O", "The orography factor, Co", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("k1", "K", "The turbulence factor, k1", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("CsCd", "C", "The structural factor, CsCd", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Rho", "R", "The air density in kg/m3, Rho", GH_ParamAccess.item, 1.25);
            pManager.AddBooleanParameter("UserExposure", "E", "If this item is True, the wind exposure widths are provided by the user. If it is False, the wind exposure widths are calculated by the program from the extents of the diaphragms", GH_ParamAccess.item, false);
            pManager[5].Optional = true; pManager[6].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string id = "";
            if (DA.GetData(0, ref id))
            {
                int n = 0;
                // lp exists before any input is read, so a property that is never assigned keeps
                // the value its constructor gives it; TopZ and BottomZ are the only properties
                // assigned conditionally.
                SAPLoadPatternAutoWindEurocode lp = new SAPLoadPatternAutoWindEurocode(0, id);
                bool eo= true; DA.GetData(1, ref eo);
                bool uw = false;
                lp.ExposureFrom = eo ? SAPLoadPatternAutoWindEurocode.SourceWindExposure.ExposureFromAreaElements : SAPLoadPatternAutoWindEurocode.SourceWindExposure.ExposureFromRigidDiaphragms;
                // These starting values matter only when GetData returns false; rho starts at 1
                // while the registered input default is 1.25, so 1.25 is what normally reaches
                // lp.Rho.
                double a = 0, cw = 0, cl = 0, ws = 0, topZ = double.NaN, botZ = double.NaN, orog = 1, k1 = 1, csd = 1, rho = 1;
                DA.GetData(2, ref a);
                lp.DirAngle = a;
                DA.GetData(3, ref cw);
                lp.Cpw = cw;
                DA.GetData(4, ref cl);
                lp.Cpl = cl;
                // Assigned only when the input yields a value, and scaled from CAD to model units
                // like the seismic elevations.
                if (DA.GetData(5, ref topZ))
                    lp.TopZ = topZ * ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                if (DA.GetData(6, ref botZ))
                    lp.BottomZ = botZ * ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                DA.GetData(7, ref ws);
                lp.WindSpeed = ws;
                DA.GetData(8, ref n);
                // n holds the Terrain integer, whose input default is 2; if the read fails it
                // stays 0, and the cast result is assigned directly to lp.Terrain.
                try { lp.Terrain = (SAPLoadPatternAutoWindEurocode.TerrainType)n; } catch { }
                DA.GetData(9, ref orog); lp.Orography = orog;
                DA.GetData(10, ref k1); lp.k1 = k1;
                DA.GetData(11, ref csd); lp.CsCd = csd;
                DA.GetData(12, ref rho); lp.Rho = rho;
                // The UserExposure flag is stored as read, with false as both the local and the
                // input default.
                DA.GetData(13, ref uw); lp.UserExposure = uw;

                double cadToModel = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                GH_LoadCase ghlp = new GH_LoadCase(lp);
                DA.SetData(0, ghlp);
                pelnoVan.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }

        public override Guid ComponentGuid { get { return new Guid("0e2010c2-508d-488f-82d9-fefdb465e39a"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Same release cycle as the seismic component: release each recorded ID, empty the list,
        /// then clear the base data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Grasshopper component that builds one NBCC auto wind load pattern per solve. The Version
    /// input is needed by the constructor, so it is read before lp exists, and every other input is
    /// assigned as a property afterwards.
    /// </summary>
    public class ggLoadPatternAutoWindNBCC : ggGHComp
    {
        public ggLoadPatternAutoWindNBCC() : base($"{ggGH.mPref}LoadPatternAutoWindNBCC", "ggLPAWNBCC", "Create Load Pattern AutoWind NBCC", ggGH.mGHCat, $"{ggGH.mGHSubCat}Loads")
        { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Nineteen inputs, at indices 0 to 18. The enum pickers sit at 1 (Version), 6 (Case) and
        /// 15 (Terrain), and 9 and 10 (TopZ, BottomZ) are optional; all are tied to the GetData
        /// indices in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            string[] a2 = Enum.GetNames(typeof(SAPLoadPatternAutoWindNBCC.Version));
            pManager.AddIntegerParameter("Version", "V", "Version " + ggGHBasic.summarizeEnum(a2), GH_ParamAccess.item, 2);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, a2);
            pManager.AddBooleanParameter("Exposure", "E", "ExposureFromAreaElements, Rigid Diphragms if false", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("DirAngle", "A", "DirAngle This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Cpw", "W", "The windward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Cpl", "L", "The leeward coefficient, Cp. This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            a2 = Enum.GetNames(typeof(SAPLoadPatternAutoWindNBCC.Case));
            pManager.AddIntegerParameter("Case", "C", "Case " + ggGHBasic.summarizeEnum(a2), GH_ParamAccess.item, 4);
            ggGHBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, a2);
            pManager.AddNumberParameter("e1", "E", "This is the value e1 in the NBCC 2015 Figure A-4.1.7.9(1). This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("e2", "E", "This is the value e2 in the NBCC 2015 Figure A-4.1.7.9(1). This item applies only when ExposureFrom Rigid Diaphragms", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("TopZ", "T", "It is the global Z-coordinate at the highest level where auto wind loads are applied.", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomZ", "B", "It is the global Z-coordinate at the lowest level where auto wind loads are applied.", GH_ParamAccess.item);
            // q has no default and is not optional; SolveInstance reads it into a local named vel.
            pManager.AddNumberParameter("q", "q", "The velocity pressure in kPa", GH_ParamAccess.item);
            pManager.AddNumberParameter("GustFactor", "G", "The gust effect factor", GH_ParamAccess.item, 2.0);
            pManager.AddNumberParameter("Topographic", "T", "The Topographic factor", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Importance", "I", "The importance factor.", GH_ParamAccess.item, 1.0);
            a2 = Enum.GetNames(typeof(SAPLoadPatternAutoWindNBCC.TerrainType));
            pManager.AddIntegerParameter("Terrain", "T", "TerrainType " + ggGHBasic.summarizeEnum(a2), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[15] as Param_Integer, a2);
            pManager.AddNumberParameter("CeWindward", "W", "The windward exposure factor, Ce. This item applies only when TerrainType = User", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("CeLeeward", "L", "The leeward exposure factor, Ce. This item applies only when TerrainType = User", GH_ParamAccess.item, 1.0);
            pManager.AddBooleanParameter("UserExposure", "E", "If this item is True, the wind exposure widths are provided by the user. If it is False, the wind exposure widths are calculated by the program from the extents of the diaphragms", GH_ParamAccess.item, false);
            pManager[9].Optional = true; pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string id = "";
            if (DA.GetData(0, ref id))
            {
                // vers starts at NBCC2015, but the cast below runs unconditionally, so when
                // GetData(1) returns false, n is still 0 and vers becomes Version's zero value.
                SAPLoadPatternAutoWindNBCC.Version vers = SAPLoadPatternAutoWindNBCC.Version.NBCC2015;
                int n = 0;
                DA.GetData(1, ref n);
                try { vers = (SAPLoadPatternAutoWindNBCC.Version)n; } catch (Exception) { }
                SAPLoadPatternAutoWindNBCC lp = new SAPLoadPatternAutoWindNBCC(0, id, vers);
                bool eo = true; DA.GetData(2, ref eo);
                // Here the boolean goes straight into ExposureFromAreaElements rather than into an
                // enum as in the Eurocode component.
                lp.ExposureFromAreaElements = eo;
                double a = 0, cw = 0, cl = 0, topZ = double.NaN, botZ = double.NaN, vel = 0, qfactor = 0, topogr = 0, importFact= 0;
                double e1 = 0, e2 = 0, ceW = 0, ceL = 0;
                DA.GetData(3, ref a);
                lp.DirAngle = a;
                DA.GetData(4, ref cw);
                lp.Cpw = cw;
                DA.GetData(5, ref cl);
                lp.Cpl = cl;
                DA.GetData(6, ref n);
                // ca starts at C and is replaced by the cast of n; the input default for Case is
                // 4.
                SAPLoadPatternAutoWindNBCC.Case ca = SAPLoadPatternAutoWindNBCC.Case.C;
                try { ca = (SAPLoadPatternAutoWindNBCC.Case)n; } catch (Exception) { }
                lp.NBCCCase = ca;
                DA.GetData(7, ref e1);
                lp.e1 = e1;
                DA.GetData(8, ref e2);
                lp.e2 = e2;
                // As in the Eurocode component, the elevations are assigned and scaled only when
                // the input yields a value, otherwise lp keeps its constructed values.
                if (DA.GetData(9, ref topZ))
                    lp.TopZ = topZ * ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                if (DA.GetData(10, ref botZ))
                    lp.BottomZ = botZ * ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                // The q input is read into vel and assigned to lp.q, and the GustFactor input
                // arrives through qfactor.
                DA.GetData(11, ref vel);
                lp.q = vel;
                DA.GetData(12, ref qfactor);
                lp.GustFactor = qfactor;
                DA.GetData(13, ref topogr); lp.TopographicFactor = topogr;
                DA.GetData(14, ref importFact); lp.ImportanceFactor = importFact;
                // te starts at C and is replaced by the cast of n; the Terrain input default is 1.
                SAPLoadPatternAutoWindNBCC.TerrainType te = SAPLoadPatternAutoWindNBCC.TerrainType.C;
                DA.GetData(15, ref n);
                try { te = (SAPLoadPatternAutoWindNBCC.TerrainType)n; } catch (Exception) { }
                lp.Terrain = te;
                // CeWindward and CeLeeward are assigned for every terrain type; their input
                // descriptions say they apply only when TerrainType is User.
                DA.GetData(16, ref ceW);
                lp.CeWindward = ceW;
                DA.GetData(17, ref ceL);
                lp.CeLeeward = ceL;
                bool uw = false; DA.GetData(18, ref uw);
                lp.UserExposure = uw;

                double cadToModel = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                GH_LoadCase ghlp = new GH_LoadCase(lp);
                DA.SetData(0, ghlp);
                // Registration and ID recording follow the same order as the other components:
                // output first, then allocateLoadCase, then lp.ID into mExistData.
                pelnoVan.allocateLoadCase(lp);
                mExistData.Add(lp.ID);
            }
        }

        public override Guid ComponentGuid { get { return new Guid("{5F858B5C-DB1A-4755-AE1A-658ED610D9E4}"); } }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Same release cycle as the other two components, so every ID allocated in SolveInstance
        /// is released once before the next solve.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
