/*
 * Assembles a Eurocode 2 concrete frame design code object from nineteen inputs and outputs it
 * wrapped as GH_DesignCode. The version input is the only one that must be present. The object is
 * created from the version together with the overwrite items from the last input. Each remaining
 * input that supplies data then replaces the matching setting. Enum settings arrive as integer
 * indices whose names are listed in the input descriptions, and numeric and boolean settings are
 * read straight into the object's fields.
 */
using System;
using System.Collections.Generic;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using static ZenviNia.Structure.Design.SAPDesignConcreteEurocode;
using ZenviNia.Structure.SAP;
using Version = ZenviNia.Structure.Design.SAPDesignConcreteEurocode.Version;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignConcreteEurocode2 : ggGHCompStructureDesign
    {
        public fensaNoDesignConcreteEurocode2()
          : base(ggGH.mPref + "ConcreteDesignEurocode2", "ggCDEC2", "Concrete Fram Design Eurocode")
        {}

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Concrete Design Code Eurocode 2", GH_ParamAccess.item);            
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// The input order fixes both the indices read in SolveInstance and the pManager[n] lookups
        /// below, so inserting an input shifts every later index.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            string[] names = Enum.GetNames(typeof(Version));
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);
            names = Enum.GetNames(typeof(Country));
            pManager.AddIntegerParameter("Country", "C", "Country" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);
            names = Enum.GetNames(typeof(CombosEquation));
            pManager.AddIntegerParameter("Combos Eq", "CE", "Combos equation" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);
            names = Enum.GetNames(typeof(SecondOrderMethod));
            pManager.AddIntegerParameter("Second Order Method", "CE", "Combos equation" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item,1);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, names);
            // The defaults 24 and 11 satisfy the rules stated in these descriptions; SolveInstance
            // only warns when the rules are broken.
            pManager.AddIntegerParameter("No Interaction Curves", "IC", "Number of interaction curves. Value >= 4 and divisible by 4", GH_ParamAccess.item, 24);
            pManager.AddIntegerParameter("No Interaction Points", "IP", "Number of interaction Points. Value >= 5 and odd", GH_ParamAccess.item, 11);
            pManager.AddBooleanParameter("Consider Min Ecc", "E", "Consider Minimum Eccentricity", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Theta", "T", "Theta0 ratio", GH_ParamAccess.item, 0.005);
            pManager.AddNumberParameter("GammaS", "GS", "Gamma S (Steel)", GH_ParamAccess.item, 1.15);
            pManager.AddNumberParameter("GammaC", "GC", "Gamma C (Concrete)", GH_ParamAccess.item, 1.5);
            pManager.AddNumberParameter("AlphaCC", "CC", "AlphaCC (Compression)", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("AlphaCT", "CT", "AlphaCT (Tension)", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("AlphaLCC", "LCC", "AlphaLCC (Lightweight Compression)", GH_ParamAccess.item, 0.85);
            pManager.AddNumberParameter("AlphaLCT", "LCT", "AlphaLCT (Lightweight Tension)", GH_ParamAccess.item, 0.85);
            pManager.AddNumberParameter("Pattern LL Factor", "P", "Pattern Live Load Factor", GH_ParamAccess.item, 0.75);
            pManager.AddNumberParameter("Utilization Factor Limit", "U", "Utilization Factor Limit", GH_ParamAccess.item, 0.75);
            names = Enum.GetNames(typeof(MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 4);
            // 16 and 17 are the positions of MultiResponse and ReliabilityClass in the
            // registration order above.
            ggGHBasic.setIntParameterWithEnum(pManager[16] as Param_Integer, names);
            names = Enum.GetNames(typeof(ReliabilityClass));
            pManager.AddIntegerParameter("Reliability Class", "RC", "Reliability Class" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[17] as Param_Integer, names);
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            // The overwrites list is optional, so an empty list yields a design code with no
            // overwrites.
            pManager[18].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int index=0;
            // Without a version nothing is output.
            if (!DA.GetData(0, ref index) ) { return; }
            Version ver = Version.Code2004;
            try { ver = (Version)index; }
            catch (Exception) { }
            // The overwrites are gathered before construction because the constructor takes them,
            // unwrapped from each Goo through Value.
            List<GH_SAPDesignConcreteEurocodeDesignOverWrites> overwritesGH = new List<GH_SAPDesignConcreteEurocodeDesignOverWrites>();
            DA.GetDataList(18, overwritesGH);

            SAPDesignConcreteEurocode des = new SAPDesignConcreteEurocode(ver, overwritesGH.ConvertAll(x => x.Value));
            Country cy = Country.EN1992;
            // index is reused for every enum input. The GetData check stops a failed read from
            // applying the previous input's index, so the default set just above is kept instead.
            if (DA.GetData(1, ref index))
                try { cy = (Country)index; }
                catch (Exception) { }
            des.mCountry=cy;
            CombosEquation ce = CombosEquation.EN1990_6_10a_b;
            if (DA.GetData(2, ref index))
                try { ce = (CombosEquation)index; }
                catch (Exception) { }
            des.mComboEquation=ce;
            SecondOrderMethod som = SecondOrderMethod.ModelAdaptiveSecondOrderSlenderness;
            if (DA.GetData(3, ref index))
                try { som = (SecondOrderMethod)index; }
                catch (Exception) { }
            des.mSecondOrderMethod = som;
            // Counts that break the rules only raise a warning and are still stored. For example,
            // 24 curves pass because 24 % 4 == 0, while 10 points warn because 10 % 2 == 0.
            int nCurves = 4, nPoints=5;
            DA.GetData(4, ref nCurves);
            if (nCurves < 4 || nCurves % 4 != 0)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Curve number should >= 4 and divisable by 4");
            DA.GetData(5, ref nPoints);
            if (nPoints < 5 || nPoints % 2 == 0)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Interaction Points number should >= 5 and odd");
            des.mInteractionCurves = nCurves; des.mInteractionPoints = nPoints;
            // These calls read directly into the object's fields. When an input gives no data, the
            // field keeps whatever value the constructor set.
            DA.GetData(6, ref des.mMinimumEccentricity);
            DA.GetData(7, ref des.mTheta0);
            DA.GetData(8, ref des.mGammaS);
            DA.GetData(9, ref des.mGammaC);
            DA.GetData(10, ref des.mAlphaCC);
            DA.GetData(11, ref des.mAlphaCT);
            DA.GetData(12, ref des.mAlphaLCC);
            DA.GetData(13, ref des.mAlphaLCT);
            DA.GetData(14, ref des.mPatternLiveLoadFactor);
            DA.GetData(15, ref des.mUtilizationFactor);
            MultiResponse mr = MultiResponse.WorstResponse;
            if (DA.GetData(16, ref index))
                try { mr = (MultiResponse)index; }
                catch (Exception) { }
            des.mMultiResponse=mr;
            ReliabilityClass rc = ReliabilityClass.RC1;
            if (DA.GetData(17, ref index))
                try { rc = (ReliabilityClass)index; }
                catch (Exception) { }
            des.mReliabilityClass=rc;
            
            DA.SetData(0, new GH_DesignCode(des));
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{E6355F0B-D2CC-4AE5-AFA0-D313DB6EAEBE}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
