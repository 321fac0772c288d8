/*
 * Two Grasshopper components set up Eurocode 3 cold-formed design settings. The overwrite
 * component reads an element (a list or a beam) and builds a named
 * SAPDesignColdFormedEurocode.DesignOverWrite. That overwrite is fed into input 12 of the
 * design-code component. The design-code component fills a SAPDesignColdFormedEurocode from its
 * inputs and outputs it wrapped in a GH_DesignCode. Input positions are hard-coded in both
 * registration and SolveInstance, so each index must match the order in which the parameters are
 * added.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;

using static ZenviNia.GH.ggGH;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Collects country, response, combination, reliability, K-factor, P-Delta, partial factor,
    /// live load and buckling settings plus any element overwrites into one design-code object.
    /// </summary>
    public class fensaNoDesignColdFormedEurocode3 : ggGHCompStructureDesign
    {
        public fensaNoDesignColdFormedEurocode3()
          : base(mPref + "ColdFormedDesignEurocode3", "ggCFDEC", "ColdFormed Design Eurocode3")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Design Code", "D", "ColdFormed Design Code Eurecode", GH_ParamAccess.item); }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Parameters are addressed later by position (pManager[n] here, DA.GetData(n) in
        /// SolveInstance), so inserting or reordering an Add call shifts every later index in both
        /// places.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each enum input is an integer parameter: summarizeEnum appends the enum's options to
            // the description, and setIntParameterWithEnum is given the parameter just added,
            // which is found by its index.
            Type t = typeof(SAPDesignColdFormedEurocode.Country);
            pManager.AddIntegerParameter("Country", "C", "Country" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, Enum.GetNames(t)); 
            t = typeof(SAPDesignColdFormedEurocode.MultiResponse);
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, Enum.GetNames(t));
            // This input has no default, so when it is unconnected GetData fails and
            // DemandCapacityRatio is left as the constructed object holds it.
            pManager.AddNumberParameter("DemandCapacity", "C", "Demand Capacity Ratio", GH_ParamAccess.item);
            t = typeof(SAPDesignColdFormedEurocode.CombosEquation);
            pManager.AddIntegerParameter("Combos Eq", "CE", "Combos equation" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, Enum.GetNames(t)); 
            t = typeof(SAPDesignColdFormedEurocode.ReliabilityClass);
            pManager.AddIntegerParameter("Reliability Class", "RC", "Reliability Class" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, Enum.GetNames(t));
            t = typeof(SAPDesignColdFormedEurocode.KFactorMethod);
            pManager.AddIntegerParameter("K Factor Method", "K", "K Factor Method" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, Enum.GetNames(t));
            pManager.AddBooleanParameter("PDelta", "D", "Consider P Delta", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("GammaM0", "M0", "Gamma M0", GH_ParamAccess.item);
            pManager.AddNumberParameter("GammaM1", "M1", "Gamma M1", GH_ParamAccess.item);
            pManager.AddNumberParameter("GammaM2", "M2", "Gamma M2", GH_ParamAccess.item);
            pManager.AddNumberParameter("PatternLiveLoad", "L", "Pattern Live Load Factor", GH_ParamAccess.item);
            t = typeof(SAPDesignColdFormedEurocode.BucklingEquation);
            pManager.AddIntegerParameter("BucklingEquation", "B", "BucklingEquation" + ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, Enum.GetNames(t)); 
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            // Indices 2 to 10 and 12 are optional, so no overwrites at all is accepted. Indices 0,
            // 1 and 11 are left out of this, but each has a default of 0.
            for (int i = 2; i < 11; i++)
                pManager[i].Optional = true;
            pManager[12].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Reading Country gates the whole solve: if it yields nothing, no design code is
            // output.
            int iVal = 0;
            if (DA.GetData(0, ref iVal))
            {
                // Overwrites are read before anything else because the constructor takes them; an
                // unconnected input gives an empty list.
                List<GH_SAPDesignColdFormedEurocodeDesignOverWrites> overWrites = new List<GH_SAPDesignColdFormedEurocodeDesignOverWrites>();
                DA.GetDataList(12, overWrites);
                SAPDesignColdFormedEurocode sdc = new SAPDesignColdFormedEurocode(overWrites.ConvertAll(x => x.Value));
                try { sdc.mCountry = (SAPDesignColdFormedEurocode.Country)iVal; } catch (Exception ) { }
                // Each enum field is first reset to its default and then replaced by the input
                // cast to the enum type, if that input yields a value.
                sdc.mMultiResponse = default(SAPDesignColdFormedEurocode.MultiResponse);
                // iVal is reused for every integer input, but it is only applied inside a
                // successful GetData, so a value left from an earlier input is never written to
                // the wrong field.
                if (DA.GetData(1, ref iVal))
                {
                    try { sdc.mMultiResponse = (SAPDesignColdFormedEurocode.MultiResponse)iVal; } catch (Exception ) { }
                }
                double dVal = 0;
                if (DA.GetData(2, ref dVal))
                    sdc.DemandCapacityRatio=dVal;
                sdc.mComboEquation = default(SAPDesignColdFormedEurocode.CombosEquation);
                if(DA.GetData(3, ref iVal))
                {
                    try { sdc.mComboEquation = (SAPDesignColdFormedEurocode.CombosEquation)iVal; } catch (Exception ) { }
                }
                sdc.mReliabilityClass = default(SAPDesignColdFormedEurocode.ReliabilityClass);
                if (DA.GetData(4, ref iVal))
                {
                    try { sdc.mReliabilityClass = (SAPDesignColdFormedEurocode.ReliabilityClass)iVal; } catch (Exception ) { }
                }
                sdc.mKFactorMethod = default(SAPDesignColdFormedEurocode.KFactorMethod);
                if (DA.GetData(5, ref iVal))
                {
                    try { sdc.mKFactorMethod = (SAPDesignColdFormedEurocode.KFactorMethod)iVal; } catch (Exception ) { }
                }
                // The initial true is never applied; the field is only set when the input is read,
                // and the input's own default of false is used when nothing is connected.
                bool b = true;
                if (DA.GetData(6, ref b))
                    sdc.ConsiderPDelta = b;
                double dPLLF = 0;
                // dVal is shared by the three partial factors, and each is assigned only when its
                // own input has data; for example, connecting only GammaM1 changes mGammaM1 and
                // leaves mGammaM0 and mGammaM2 as constructed.
                if(DA.GetData(7, ref dVal))
                    sdc.mGammaM0=dVal;
                if(DA.GetData(8, ref dVal))
                    sdc.mGammaM1=dVal;
                if(DA.GetData(9, ref dVal))
                    sdc.mGammaM2=dVal;
                if(DA.GetData(10, ref dPLLF))
                    sdc.mPatternLiveLoadFactor=dPLLF;
                sdc.mBucklingEquation = default(SAPDesignColdFormedEurocode.BucklingEquation);
                if(DA.GetData(11, ref iVal))
                {
                    try { sdc.mBucklingEquation = (SAPDesignColdFormedEurocode.BucklingEquation)iVal; } catch (Exception ) { }
                }
                // The settings leave the component wrapped as a GH_DesignCode, the type other
                // design components take as a design code.
                DA.SetData(0, new GH_DesignCode(sdc));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("e7135a35-2314-4162-b7e0-28c59b4222ae"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    /// <summary>
    /// Builds one per-element design overwrite: an element name, which property is overwritten and
    /// its value.
    /// </summary>
    public class fensaNoDesignColdFormedEurocode3OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignColdFormedEurocode3OverWrite()
          : base(mPref + "ColdFormedDesignEurocode3OverWrite", "ggSDCCFAOW", "ColdFormed Design Eurocode OverWrite")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("ColdFormed Design OW", "O", "ColdFormed Design Eurocode OverWrite", GH_ParamAccess.item); }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item); 
            Type t = typeof(SAPDesignColdFormedEurocode.DesignOverWrite.OverWriteNature);
            // The default of 1 picks whichever OverWriteNature member has the integer value 1.
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite "+ ggGHBasic.summarizeEnum(t), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, Enum.GetNames(t)); 
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo centreLine = null;
            // Without an element nothing is output.
            if (DA.GetData(0, ref centreLine))
            {
                int iVal = 0;
                if (DA.GetData(1, ref iVal))
                {
                    double dVal = 0;
                    // Beta is only a starting value; the cast from the input replaces it.
                    SAPDesignColdFormedEurocode.DesignOverWrite.OverWriteNature ow = SAPDesignColdFormedEurocode.DesignOverWrite.OverWriteNature.Beta;
                    try { ow = (SAPDesignColdFormedEurocode.DesignOverWrite.OverWriteNature)iVal; } catch (Exception ) { }
                    // The result of GetData is ignored, so an empty Value input leaves dVal at 0,
                    // the same as the parameter default.
                    DA.GetData(2, ref dVal);
                    // A list is tried first and marks the overwrite as applying to a list;
                    // otherwise a beam is tried. Any other type leaves name empty.
                    GH_List ggList = centreLine as GH_List;
                    string name = "";
                    bool isLIst = false;
                    if (ggList != null)
                    {
                        isLIst = true;
                        name = ggList.Value.Name;
                    }
                    else
                    {
                        GH_Beam ggStructBeam = centreLine as GH_Beam;
                        if (ggStructBeam != null)
                            name = ggStructBeam.Value.Name;
                    }
                    // An empty name covers both unsupported element types and elements whose name
                    // is empty; either case stops with an error and no output.
                    if (string.IsNullOrEmpty(name))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                        return;
                    }
                    // isLIst is passed along so the overwrite records whether its name refers to a
                    // list or to a single beam.
                    SAPDesignColdFormedEurocode.DesignOverWrite dow = new SAPDesignColdFormedEurocode.DesignOverWrite(name, ow, dVal, isLIst);
                    DA.SetData(0, new GH_SAPDesignColdFormedEurocodeDesignOverWrites(dow));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("c5d3980c-2ed0-45ea-b762-ddef7552573a"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
