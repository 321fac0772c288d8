/*
 * Six Grasshopper components each build a structural analysis function: a Eurocode 8 or NZ1170
 * response spectrum, or a user-defined response spectrum, PSD, time history or steady state
 * function. Each SolveInstance reads its inputs by registration index and builds the function
 * object with id 0. It registers the object through pelnoVan.allocateResponseFunction, appends the
 * returned id to the inherited mExistData list, and outputs the same object wrapped for
 * Grasshopper. The Name input has no default, so a solve with no name registers nothing. ClearData
 * releases every recorded id through pelnoVan.releaseResponseFunction, empties mExistData and only
 * then calls base.ClearData, so each allocation is paired with one release.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Properties;
using ZenviNia.Structure;
using System.Data;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component that builds a Eurocode 8 response spectrum function and registers it
    /// through pelnoVan.allocateResponseFunction. Every id it registers is kept in mExistData so
    /// ClearData can release it.
    /// </summary>
    public class ggResponseSpectraEuroCode8 : ggGHComp
    {
        /// <summary>
        /// The base constructor receives the display name, nickname, description, category and
        /// subcategory; all six components here share the same category and the "Loads Assign"
        /// subcategory.
        /// </summary>
        public ggResponseSpectraEuroCode8() : base(ggGH.mPref + "FunctionResponseSpectrumEuroCode8", "ggRSEC", "Create a response spectrum function based on Eurocode8", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        /// <summary>
        /// Registration order fixes the indices SolveInstance reads: 0 name, 1 code, 2 country, 3
        /// soil, 4 spectrum type, 5 vertical direction, then 6 to 15 the numeric factors. Inserting
        /// or moving a parameter shifts every later index in both methods and in the pManager[n]
        /// lookups below.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item);
            // Each enum's names are used twice: summarizeEnum appends them to the description, and
            // setIntParameterWithEnum receives them along with the integer parameter just added;
            // the default is that enum member cast to int.
            string[] names = Enum.GetNames(typeof(SAPResponseSpectrumEuroCode8.CODE));
            pManager.AddIntegerParameter("Code", "C", "Eurocode Version." + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumEuroCode8.CODE.CODE2004);
            // pManager[1] is the Code parameter registered on the previous line; the indices 2, 3
            // and 4 that follow likewise point at the parameter added just before them.
            ggGHBasic.setIntParameterWithEnum(pManager[1] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPResponseSpectrumEuroCode8.COUNTRY));
            pManager.AddIntegerParameter("Country", "C", "Eurocode Country." + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumEuroCode8.COUNTRY.OTHER);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPResponseSpectrumEuroCode8.SOIL));
            pManager.AddIntegerParameter("Soil", "S", "Soil Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumEuroCode8.SOIL.TYPEA);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPResponseSpectrumEuroCode8.SPECTRUMTYPE));
            pManager.AddIntegerParameter("Spectrum", "T", "Spectrum Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumEuroCode8.SPECTRUMTYPE.ELASTIC);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);

            pManager.AddBooleanParameter("Direction Vert", "D", "Indicates whether the ground motion direction is Vertical opposed to Horizontal. False by Default", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Agr", "A", "Design ground acceleration, Agr", GH_ParamAccess.item, 0.4);
            pManager.AddNumberParameter("Soil Factor", "S", "The soil factor, S. This item only applies when the EURO2004Direction item is Horizontal.  If the EURO2004Country item is not Other, then the input value for this item is ignored", GH_ParamAccess.item, 1.2);
            pManager.AddNumberParameter("AvgOverAg", "A", "The vertical ground acceleration divided by the horizontal ground acceleration, Avg/Ag. This item only applies when the EURO2004Direction item is 2 (vertical). If the EURO2004Country item is not 0, then the input value for this item is ignored.", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Behaviour Factor", "Q", "Behaviour Factor, Q", GH_ParamAccess.item, 2.0);
            pManager.AddNumberParameter("Tb", "L", "The lower limit of period of the constant spectral acceleration branch, Tb. If the EURO2004Country item is not 0, then the input value for this item is ignored.", GH_ParamAccess.item, 0.15);
            pManager.AddNumberParameter("Tc", "U", "The upper limit of period of the constant spectral acceleration branch, Tc. If the EURO2004Country item is not 0, then the input value for this item is ignored", GH_ParamAccess.item, 0.5);
            pManager.AddNumberParameter("Td", "D", "The period defining the start of the constant displacement range, Td. If the EURO2004Country item is not 0, then the input value for this item is ignored.", GH_ParamAccess.item, 2.0);
            pManager.AddNumberParameter("Beta", "B", "The lower bound factor, Beta. If the EURO2004Country item is not 0, then the input value for this item is ignored.", GH_ParamAccess.item, 0.2);
            pManager.AddNumberParameter("Damping Ratio", "X", "The damping ratio for the function, 0 <= DampRatio < 1.", GH_ParamAccess.item, 0.05);
            pManager.AddNumberParameter("Damping Correction Factor", "N", "The damping correction factor, n, where n >= 0.7. Only Applies to CODE 1994", GH_ParamAccess.item, 1.0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Response Spectra", "S", "Response Spectrum Function", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads the sixteen inputs, converts the four integer choices into enums, and constructs,
        /// registers and outputs one SAPResponseSpectrumEuroCode8 per solve.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals repeat the registered defaults; GetData leaves a local untouched when
            // it finds no data, so the initial value is what reaches the constructor in that case.
            double tA = 0, tB = 0.15, tC = 0.5, tD = 2, beta = 0.2, behaviorFactor = 2, dampingCorrectionFactor = 1, dampRatio = 0.05, s = 1.2, avgOverAg = 1;
            int code = 0, country = (int)SAPResponseSpectrumEuroCode8.COUNTRY.OTHER, soil = 3, st = 0;
            string name = "";
            bool vert = false;
            // GetData returns false when Name has no data, and the whole body is then skipped:
            // nothing is allocated, nothing is added to mExistData and the output stays empty.
            if (DA.GetData(0, ref name))
            {
                // The integer read from input 1 is cast to CODE; the enum value starts at CODE2004
                // so it has a value before the cast.
                DA.GetData(1, ref code);
                SAPResponseSpectrumEuroCode8.CODE c = SAPResponseSpectrumEuroCode8.CODE.CODE2004;
                try { c = (SAPResponseSpectrumEuroCode8.CODE)code; } catch (Exception) { }
                DA.GetData(2, ref country);
                SAPResponseSpectrumEuroCode8.COUNTRY sm = (SAPResponseSpectrumEuroCode8.COUNTRY)0;
                try { sm = (SAPResponseSpectrumEuroCode8.COUNTRY)country; } catch (Exception) { }
                DA.GetData(3, ref soil);
                SAPResponseSpectrumEuroCode8.SOIL u = (SAPResponseSpectrumEuroCode8.SOIL)3;
                try { u = (SAPResponseSpectrumEuroCode8.SOIL)soil; } catch (Exception) { }
                DA.GetData(4, ref st);
                SAPResponseSpectrumEuroCode8.SPECTRUMTYPE steel = SAPResponseSpectrumEuroCode8.SPECTRUMTYPE.ELASTIC;
                try { steel = (SAPResponseSpectrumEuroCode8.SPECTRUMTYPE)st; } catch (Exception) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Spectrum Type out of Range."); }


                // Inputs 5 to 15 are read in registration order: 6 (Agr) into tA, 7 into s, 8 into
                // avgOverAg, 9 into behaviorFactor, 10 to 13 into tB, tC, tD and beta, 14 into
                // dampRatio and 15 into dampingCorrectionFactor.
                DA.GetData(5, ref vert);
                DA.GetData(6, ref tA);
                DA.GetData(7, ref s);
                DA.GetData(8, ref avgOverAg);
                DA.GetData(9, ref behaviorFactor);
                DA.GetData(10, ref tB);
                DA.GetData(11, ref tC);
                DA.GetData(12, ref tD);
                DA.GetData(13, ref beta);
                DA.GetData(14, ref dampRatio);
                DA.GetData(15, ref dampingCorrectionFactor);
                // The constructor's argument order differs from the input order: spectrum type
                // comes before soil, and behaviorFactor follows beta. For example, with defaults
                // the call receives tB 0.15, tC 0.5, tD 2, beta 0.2, then behaviorFactor 2. The id
                // argument is 0; the registered id comes from the next line.
                SAPResponseSpectrumEuroCode8 item = new SAPResponseSpectrumEuroCode8(0, name, c, sm, steel, u, vert, tA, s, avgOverAg, tB, tC, tD, beta, behaviorFactor, dampRatio, dampingCorrectionFactor);
                // allocateResponseFunction returns the id under which the item is registered;
                // storing it in mExistData is what lets ClearData release it later, one id per
                // successful solve.
                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                // The output wraps the same item instance that was registered, so downstream
                // components receive the registered object.
                DA.SetData(0, new GH_ResponseSpectra(item));
            }
        }
        /// <summary>
        /// Releases each recorded id in list order, then clears the list so a later ClearData call
        /// does not release the same ids again; base.ClearData runs last, after the releases.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseFunction(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper uses this fixed GUID to identify the component type, including when
        /// reopening saved definitions, so each component here carries its own distinct value.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{3EA19A8C-F358-4279-97C5-F07FC7EC0B54}"); } }
    }



    /// <summary>
    /// Builds an NZ1170 response spectrum; unlike the Eurocode component, it sets the hazard
    /// factor, return period, distance and spectrum type on the object after construction instead
    /// of passing them to the constructor.
    /// </summary>
    public class ggResponseSpectraNZ1170 : ggGHComp
    {
        public ggResponseSpectraNZ1170() : base(ggGH.mPref + "FunctionResponseSpectrumNZ1170", "ggRSNZ", "Create a response spectrum function based on NZ1170", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        /// <summary>
        /// Input indices: 0 name, 1 code version, 2 soil, 3 damping ratio, 4 hazard factor Z, 5
        /// return period R, 6 fault distance, 7 spectrum type.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum.", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPResponseSpectrumNZ1170.Version));
            pManager.AddIntegerParameter("Code", "C", "Code Version" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumNZ1170.Version.z2004);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            names = Enum.GetNames(typeof(SAPResponseSpectrumNZ1170.SOIL));
            pManager.AddIntegerParameter("Soil", "S", "Soil Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumNZ1170.SOIL.D);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Damping Ratio", "X", "The damping ratio for the function, 0 <= DampRatio < 1.", GH_ParamAccess.item, 0.05);

            pManager.AddNumberParameter("Hazard Factor", "Z", "The hazard factor, Z.", GH_ParamAccess.item, 0.4);
            pManager.AddNumberParameter("Return Period", "R", "The return period factor, R.", GH_ParamAccess.item, 1.3);
            pManager.AddNumberParameter("Distance", "D", "Distance to the fault in km, used to calculate the near fault factor.", GH_ParamAccess.item, 20.0);

            // Inputs 4 to 6 (hazard factor, return period, distance) are marked optional in one
            // chained assignment.
            pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;

            names = Enum.GetNames(typeof(SAPResponseSpectrumNZ1170.SPECTRUMTYPE));
            pManager.AddIntegerParameter("Spectrum", "T", "Spectrum Type" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)SAPResponseSpectrumNZ1170.SPECTRUMTYPE.ELASTIC);
            ggGHBasic.setIntParameterWithEnum(pManager[7] as global::Grasshopper.Kernel.Parameters.Param_Integer, names);
            // The spectrum type input at index 7 is optional as well; it is registered last, so
            // its index follows the three factor inputs.
            pManager[7].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Response Spectra", "S", "Response Spectrum Function", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads name, version, soil and damping before constructing the item, then writes the
        /// remaining inputs into the item's fields, so the order is construct first, fill fields
        /// second, register last.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int ver = (int)SAPResponseSpectrumNZ1170.Version.z2004, soil = 3;
            double dampRatio = 0.05;
            string name = "";
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref ver);
                SAPResponseSpectrumNZ1170.Version v = SAPResponseSpectrumNZ1170.Version.z2004;
                try { v = (SAPResponseSpectrumNZ1170.Version)ver; } catch (Exception) { }
                DA.GetData(2, ref soil);
                SAPResponseSpectrumNZ1170.SOIL so = (SAPResponseSpectrumNZ1170.SOIL)2;
                try { so = (SAPResponseSpectrumNZ1170.SOIL)soil; } catch (Exception) { }
                // Damping ratio is read from input 3 and passed to the constructor; the registered
                // description gives its range as 0 <= DampRatio < 1.
                DA.GetData(3, ref dampRatio);

                // Only version, soil and damping ratio go through the constructor; everything read
                // after this line writes directly into the new object.
                SAPResponseSpectrumNZ1170 item = new SAPResponseSpectrumNZ1170(0, name, v, so, dampRatio);
                // GetData writes straight into the item's fields by reference; when an input has
                // no data the field keeps whatever value the constructor gave it.
                DA.GetData(4, ref item.mZ);
                DA.GetData(5, ref item.mR);
                DA.GetData(6, ref item.mD);
                // i starts at 0, so when input 7 yields nothing the spectrum type is set to the
                // enum value 0.
                int i = 0;
                DA.GetData(7, ref i);
                // If the assignment throws, a warning is raised and the method returns before
                // allocateResponseFunction, so no id is recorded and no output is set.
                try { item.mSpectrumType = (SAPResponseSpectrumNZ1170.SPECTRUMTYPE)i; } catch (Exception) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Spectrum Type out of Range"); return; }

                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                DA.SetData(0, new GH_ResponseSpectra(item));
            }
        }

        /// <summary>
        /// Same release-then-clear sequence as the other components, written with foreach;
        /// mExistData is not modified inside the loop, only cleared after it.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseResponseFunction(id);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{469BADD3-E37C-4D06-A723-C9E5FB3AC19F}"); } }

    }

    /// <summary>
    /// Builds a response spectrum from paired period and value lists plus a damping ratio.
    /// </summary>
    public class ggResponseSpectraUserDefined : ggGHComp
    {
        public ggResponseSpectraUserDefined() : base(ggGH.mPref + "FunctionResponseSpectrumUser", "ggRSUD", "Create a User Defined response spectrum function from a list of Periods and Values", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item);
            pManager.AddNumberParameter("Periods", "P", "List of Periods for Response Spectrum", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "List of Values to match pariods for Response Spectrum", GH_ParamAccess.list);
            pManager.AddNumberParameter("Damping Ratio", "D", "The damping ratio for the function, 0 <= DampRatio < 1.", GH_ParamAccess.item, 0.05);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Response Spectra", "S", "Response Spectrum Function", GH_ParamAccess.item);
        }

        /// <summary>
        /// Name, Periods and Values must all have data; the &amp;&amp; chain stops at the first
        /// GetData that returns false, so later lists are not even read and nothing is registered.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dampRatio = 0.05;
            string name = "";
            List<double> periods = new List<double>(); List<double> values = new List<double>();
            if (DA.GetData(0, ref name) && DA.GetDataList(1, periods) && DA.GetDataList(2, values))
            {
                // Periods and values are paired by position, so their counts must match. For
                // example, 3 periods with 2 values raises the warning and returns with no
                // allocation. Two empty lists have equal counts and pass this check.
                if (periods.Count != values.Count)
                { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Periods and Values must be equal length lists"); return; }
                // Damping ratio is read only after the length check; it keeps 0.05 when input 3
                // gives no data.
                DA.GetData(3, ref dampRatio);

                // The lists are handed to the constructor as they were filled by GetDataList, in
                // input order.
                SAPResponseSpectrumUserDefined item = new SAPResponseSpectrumUserDefined(0, name, periods, values, dampRatio);
                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                DA.SetData(0, new GH_ResponseSpectra(item));
            }
        }
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseFunction(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{F5729241-0933-4188-AD91-474961561ABC}"); } }
    }

    /// <summary>
    /// Builds a user-defined power spectral density function from paired frequency and value lists.
    /// It registers through the same allocateResponseFunction as the spectra, but wraps its output
    /// in GH_ResponseFunction instead of GH_ResponseSpectra.
    /// </summary>
    public class fensaNoFunctionPSDUser : ggGHComp
    {
        public fensaNoFunctionPSDUser() : base(ggGH.mPref + "FunctionPSDUser", "ggFPSDU", "Create a User Defined PSD function from a list of Frequencies and Values", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item);
            pManager.AddNumberParameter("Frequencies", "F", "List of Frequencies for Response Spectrum", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "List of Values to match pariods for Response Spectrum", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Function", "F", "Power Spectral Density Function", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<double> frequencies = new List<double>(); List<double> values = new List<double>();
            // All three inputs are required by the && chain; a missing name or list leaves the
            // output empty and allocates nothing.
            if (DA.GetData(0, ref name) && DA.GetDataList(1, frequencies) && DA.GetDataList(2, values))
            {
                // Frequencies and values pair by index; unequal counts stop the solve with a
                // warning before anything is registered.
                if (frequencies.Count != values.Count)
                { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Periods and Values must be equal length lists"); return; }

                // Unlike the response spectrum components, this function takes no damping ratio,
                // only the name and the two lists.
                SAPFunctionPSDUserDefined item = new SAPFunctionPSDUserDefined(0, name, frequencies, values);
                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                DA.SetData(0, new GH_ResponseFunction(item));
            }
        }
        /// <summary>
        /// Releases each id this component registered, then empties the list before the base class
        /// clears its outputs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseFunction(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{4FBACE50-4473-40F5-85AE-A4843656CAF3}"); } }
    }
    /// <summary>
    /// Builds a user-defined time history function from paired time and value lists, registered and
    /// released the same way as the other functions.
    /// </summary>
    public class fensaNoFunctionTimeHistoryUser : ggGHComp
    {
        public fensaNoFunctionTimeHistoryUser() : base(ggGH.mPref + "FunctionTimeHistoryUser", "ggFTHU", "Create a User Defined Time History function from a list of Times and Values", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item);
            pManager.AddNumberParameter("Times", "T", "List of Times for Response Spectrum", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "List of Values to match pariods for Response Spectrum", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Function", "F", "Time History Function", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<double> times = new List<double>(); List<double> values = new List<double>();
            // Name, times and values are all required; the solve only proceeds when every GetData
            // call succeeds.
            if (DA.GetData(0, ref name) && DA.GetDataList(1, times) && DA.GetDataList(2, values))
            {
                // Each time is matched with the value at the same index, so a count mismatch, for
                // example 10 times against 9 values, warns and returns without allocating.
                if (times.Count != values.Count)
                { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Times and Values must be equal length lists"); return; }

                // Constructed with id 0 like the others; the registered id comes from
                // allocateResponseFunction on the next line.
                SAPFunctionTimeHistoryUserDefined item = new SAPFunctionTimeHistoryUserDefined(0, name, times, values);
                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                DA.SetData(0, new GH_ResponseFunction(item));
            }
        }
        /// <summary>
        /// Releases every recorded id, clears mExistData, then calls the base implementation.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseFunction(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{EDDD8272-EA40-483D-A0D0-A6F742DEEE53}"); } }
    }
    /// <summary>
    /// Builds a user-defined steady state function from paired frequency and value lists; its
    /// frequency input uses the nickname T.
    /// </summary>
    public class fensaNoFunctionSteadyStateUser : ggGHComp
    {
        public fensaNoFunctionSteadyStateUser() : base(ggGH.mPref + "FunctionSteadyStateUser", "ggFSSU", "Create a User Defined Steady State function from a list of Frequencies and Values", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override Bitmap Icon { get { return Resources.TributoryLoad; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Spectrum. Default will be provided", GH_ParamAccess.item);
            pManager.AddNumberParameter("Frequencies", "T", "List of Frequencies for Response Spectrum", GH_ParamAccess.list);
            pManager.AddNumberParameter("Values", "V", "List of Values to match pariods for Response Spectrum", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Function", "F", "Steady State Function", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            List<double> frequencies = new List<double>(); List<double> values = new List<double>();
            // All three inputs must supply data; otherwise the component produces no output and
            // registers nothing.
            if (DA.GetData(0, ref name) && DA.GetDataList(1, frequencies) && DA.GetDataList(2, values))
            {
                // Frequencies and values must have equal counts because they are paired by
                // position.
                if (frequencies.Count != values.Count)
                { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Frequencies and Values must be equal length lists"); return; }

                // Registration and output follow the same pattern as the PSD and time history
                // components: allocate, record the id, then output a GH_ResponseFunction wrapping
                // the item.
                SAPFunctionSteadyStateUserDefined item = new SAPFunctionSteadyStateUserDefined(0, name, frequencies, values);
                int id = pelnoVan.allocateResponseFunction(item);
                mExistData.Add(id);
                DA.SetData(0, new GH_ResponseFunction(item));
            }
        }
        /// <summary>
        /// Releases the ids this component recorded and clears the list so none is released twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseResponseFunction(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{7B5BD889-A115-4188-826B-2CF449044B87}"); } }
    }
}
