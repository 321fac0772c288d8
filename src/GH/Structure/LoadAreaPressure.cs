/*
 * Grasshopper components that turn canvas inputs into structural loads and a mass source: pressure
 * loads on area faces (a current form and a hidden legacy form), temperature loads on areas, point
 * loads on curve elements, and a mass source definition. Each SolveInstance reads its inputs by
 * index and returns silently when a required input has no data. It then turns the chosen unit into
 * a scale factor and dispatches on the runtime type of the element input to a pelnoVan allocation
 * overload. Every created load or mass source ID is recorded in mExistData. ClearData hands those
 * IDs back to pelnoVan, empties the record and then calls the base ClearData.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure;
using ZenviNia.Properties;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.StructLists;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current pressure-load component: applies one pressure value to a chosen face of an area
    /// element, a finite element, or every member of a StructList, optionally tagged with a joint
    /// pattern name.
    /// </summary>
    public class ggLoadAreaPressure : ggGHComp
    {
        /// <summary>
        /// senary places the component in the sixth toolbar section of its subcategory, beside the
        /// area temperature component.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;

        /// <summary>
        /// Shares its name, nickname and description with ggLoad2dFace_OBSOLETE, so only
        /// ComponentGuid tells saved definitions which of the two classes to load.
        /// </summary>
        public ggLoadAreaPressure()
          : base(ggGH.mPref + "LoadAreaPressure", "ggAP", "Create Pressure Loads for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }

        /// <summary>
        /// Inputs 0 to 5 are read by position in SolveInstance and by the pManager[3], [4] and [5]
        /// lookups here, so inserting or reordering a parameter means updating all of them.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Areas", "A", "Loaded Areas", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            String[] sa = Enum.GetNames(typeof(AreaFace));
            // Face is an integer index into AreaFace with default 0, and the enum names are
            // summarised into its description.
            pManager.AddIntegerParameter("Face", "F", "Face " + ggGHBasic.summarizeEnum(sa), GH_ParamAccess.item, 0);
            // pManager[3] must be the Face parameter just added, because the cast to Param_Integer
            // relies on it having been created by AddIntegerParameter.
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sa);
            pManager.AddGenericParameter("JointPattern", "P", "JointPattern", GH_ParamAccess.item);
            sa = Enum.GetNames(typeof(Units.Stress));
            // Units defaults to index 1 of Units.Stress; in SolveInstance only Pa skips the
            // conversion.
            pManager.AddIntegerParameter("Units", "U", "Units " + ggGHBasic.summarizeEnum(sa), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, sa);
            // Only the joint pattern is optional, and when it is absent the load gets an empty
            // pattern ID.
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access because a StructList input yields one load per created item, while
            // single elements yield a one-item list.
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        /// <summary>
        /// Required inputs are nested, so a missing load case, element, pressure or face value ends
        /// the method with no output and no message from this code.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo dataElem = null;
            GH_LoadCase ghLC = null;
            if (DA.GetData<GH_LoadCase>(0, ref ghLC))
            {
                if (DA.GetData(1, ref dataElem))
                {
                    double val = 0;
                    if (DA.GetData(2, ref val))
                    {
                        int intVal = 0;
                        // Face must resolve for the rest of the method to run, and the cast result
                        // then replaces this starting value of Top.
                        AreaFace faceSelect = AreaFace.Top;
                        if (DA.GetData(3, ref intVal))
                        {
                            try
                            {
                                faceSelect = (AreaFace)intVal;
                            }
                            catch
                            {
                            }
                            // kN_m2 is only the starting value before the units input is cast.
                            Units.Stress val_units = Units.Stress.kN_m2;
                            // The face integer variable is reused as the buffer for the units
                            // index.
                            DA.GetData(5, ref intVal);
                            try
                            {
                                val_units = (Units.Stress)intVal;
                            }
                            catch (Exception)
                            {
                            }
                            // Pa leaves the factor at 1; any other unit scales the pressure by the
                            // reciprocal of Units.GetPressureUnitFactor, so with a factor f an
                            // input of 4 is passed on as 4/f.
                            double unit_factor = 1;
                            if (val_units != Units.Stress.Pa)
                                unit_factor = 1 / Units.GetPressureUnitFactor(val_units);
                            // The empty pattern ID is what gets passed when no joint pattern is
                            // connected.
                            String patternID = "";
                            GH_JointPattern ghJP = null;
                            if (DA.GetData(4, ref ghJP))
                                patternID = ghJP.Value.Name;
                            // The element input is tried as GH_List, then GH_SAPArea, then
                            // GH_FiniteElem; any other type raises the error message.
                            GH_List ghList = dataElem as GH_List;
                            if (ghList != null)
                            {
                                // The list overload returns a list of StructLoad; each one is
                                // wrapped for output and has its ID recorded.
                                List<StructLoad> madeLoads = pelnoVan.allocateLoad2dFace(ghList.Value as StructList, ghLC.Value as StructLoadCase, faceSelect, unit_factor * val, patternID);
                                List<GH_StructLoad> generatedLoads = new List<GH_StructLoad>(madeLoads.Count);
                                for (int i = 0; i < madeLoads.Count; i++)
                                {
                                    generatedLoads.Add(new GH_StructLoad(madeLoads[i]));
                                    // mExistData collects every ID created in this solution so
                                    // that ClearData can pass them to pelnoVan.clearLoads.
                                    mExistData.Add(madeLoads[i].ID);
                                }
                                DA.SetDataList(0, generatedLoads);
                            }
                            else
                            {
                                GH_SAPArea ghSA = dataElem as GH_SAPArea;
                                if (ghSA != null)
                                {
                                    // A single area gives one load, sent as a one-item list to
                                    // match the list output.
                                    StructLoad madeLoad = pelnoVan.allocateLoad2dFace(ghSA.Value, ghLC.Value as StructLoadCase, faceSelect, unit_factor * val, patternID);
                                    mExistData.Add(madeLoad.ID);
                                    DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(madeLoad) });
                                }
                                else
                                {
                                    GH_FiniteElem ghElem = dataElem as GH_FiniteElem;
                                    if (ghElem != null)
                                    {
                                        // Same single-load path as for an area, using the finite
                                        // element overload.
                                        StructLoad madeLoad = pelnoVan.allocateLoad2dFace(ghElem.Value, ghLC.Value as StructLoadCase, faceSelect, unit_factor * val, patternID);
                                        mExistData.Add(madeLoad.ID);
                                        DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(madeLoad) });
                                    }
                                    else
                                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes the IDs made by the previous solve to pelnoVan.clearLoads, empties the record,
        /// then lets the base class clear its own data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// The GUID identifies the component in saved definitions and must stay fixed for them to
        /// reopen with this class.
        /// </summary>
        public override Guid ComponentGuid => new Guid("00608c45-7df5-4764-ad72-28b2e8ab7d18");
        protected override Bitmap Icon => Resources.TributoryLoad;
    }
    /// <summary>
    /// Hidden legacy form of the pressure component: the face comes from a GH_SAPAreaFace geometry
    /// input, only list inputs are accepted, and no joint pattern is used.
    /// </summary>
    public class ggLoad2dFace_OBSOLETE : ggGHComp
    {
        /// <summary>
        /// hidden keeps the component off the toolbar, while definitions that already contain it
        /// still load it by GUID.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        public ggLoad2dFace_OBSOLETE()
          : base(ggGH.mPref + "LoadAreaPressure", "ggAP", "Create Pressure Loads for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Areas", "A", "Loaded Areas", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);
            // Face here is a geometry input holding a GH_SAPAreaFace, not an enum index.
            pManager.AddGeometryParameter("Face", "F", "Face", GH_ParamAccess.item);
            String[] sa = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + ggGHBasic.summarizeEnum(sa), GH_ParamAccess.item, 1);
            // pManager[4] is the units input in this layout, because this form registers no
            // joint-pattern parameter.
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, sa);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo dataElem = null;
            GH_LoadCase ghLC = null;
            if (DA.GetData<GH_LoadCase>(0, ref ghLC))
            {
                if (DA.GetData(1, ref dataElem))
                {
                    double val = 0;
                    if (DA.GetData(2, ref val))
                    {
                        GH_SAPAreaFace ghFace = null;
                        // All four required inputs, including the face geometry, must resolve
                        // before any load is made.
                        if (DA.GetData(3, ref ghFace))
                        {
                            Units.Stress val_units = Units.Stress.kN_m2;
                            int intVal = 0;
                            DA.GetData(4, ref intVal);
                            try
                            {
                                val_units = (Units.Stress)intVal;
                            }
                            catch (Exception)
                            {
                            }
                            // Same conversion as the current component: Pa keeps factor 1, and
                            // other units divide by Units.GetPressureUnitFactor.
                            double unit_factor = 1;
                            if (val_units != Units.Stress.Pa)
                                unit_factor = 1 / Units.GetPressureUnitFactor(val_units);
                            // Only a GH_List is accepted here, so a single area or element raises
                            // the error message.
                            GH_List ghList = dataElem as GH_List;
                            if (ghList != null)
                            {
                                // The pattern ID is always empty in this form.
                                List<StructLoad> madeLoads = pelnoVan.allocateLoad2dFace(ghList.Value as StructList, ghLC.Value as StructLoadCase, ghFace.Value, unit_factor * val, "");
                                List<GH_StructLoad> generatedLoads = new List<GH_StructLoad>(madeLoads.Count);
                                for (int i = 0; i < madeLoads.Count; i++)
                                {
                                    generatedLoads.Add(new GH_StructLoad(madeLoads[i]));
                                    mExistData.Add(madeLoads[i].ID);
                                }
                                DA.SetDataList(0, generatedLoads);
                            }
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same release cycle as the current component: clear the recorded loads, empty the record,
        /// then clear the base data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// Fixed GUID that lets existing definitions resolve this legacy component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{23F3342A-94AB-4A39-A4BB-F0141E51E82D}");
        protected override Bitmap Icon => Resources.TributoryLoad;
    }
    /// <summary>
    /// Temperature load on area elements: accepts a single GH_SAPArea, a StructList that holds
    /// areas, or a valid GH_FiniteElem, plus a gradient flag that is forwarded to pelnoVan.
    /// </summary>
    public class ggLoadAreaTemp : ggGHComp
    {
        public override GH_Exposure Exposure => GH_Exposure.senary;

        public ggLoadAreaTemp()
          : base(ggGH.mPref + "LoadAreaTemp", "ggLAT", "Create Temperature Load for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        protected override Bitmap Icon => Resources.TributoryLoad;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // The thermal value is passed as given, with no unit conversion in this component.
            pManager.AddNumberParameter("Thermal", "T", "Thermal Units as per ggBake setting", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Gradient", "G", "Gradient temperature", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("AreaThermalLoads", "L", "Area Element Thermal Loads", GH_ParamAccess.list);
        }
        /// <summary>
        /// Load case, element and thermal value are required; the gradient flag keeps false if it
        /// cannot be read.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo dataElem = null;
            GH_LoadCase ghLC = null;
            if (DA.GetData<GH_LoadCase>(0, ref ghLC))
            {
                if (DA.GetData(1, ref dataElem))
                {
                    GH_Number ghVal = null;
                    // Read as GH_Number, so ghVal.Value carries the raw double.
                    if (DA.GetData(2, ref ghVal))
                    {
                        bool grad = false;
                        DA.GetData(3, ref grad);
                        // GH_SAPArea is checked first here, while the pressure component checks
                        // lists first.
                        GH_SAPArea ghArea = dataElem as GH_SAPArea;
                        if (ghArea != null)
                        {
                            StructLoad madeLoad = pelnoVan.allocateLoadAreaThermal(ghArea.Value, ghLC.Value as StructLoadCase, grad, ghVal.Value);
                            mExistData.Add(madeLoad.ID);
                            // A single load is set with SetData on the list output, which yields a
                            // one-item list.
                            DA.SetData(0, new GH_StructLoad(madeLoad));
                        }
                        else
                        {
                            GH_List ghList = dataElem as GH_List;
                            if (ghList != null)
                            {
                                StructList sl = ghList.Value as StructList;
                                // A GH_List whose value is not a StructList falls through to the
                                // GH_FiniteElem check and ends with the type error.
                                if (sl != null)
                                {
                                    // A list with no area IDs is rejected before allocation, for
                                    // example a list holding only frames.
                                    if (sl.mAreaIds.Count == 0)
                                    {
                                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List " + sl.Name + " does not contain areas");
                                        return;
                                    }
                                    List<StructLoad> madeLoads = pelnoVan.allocateLoadAreaThermal(sl, ghLC.Value as StructLoadCase, grad, ghVal.Value);
                                    // The IDs of every created load are recorded in one step, and
                                    // the wrapped loads are output in the same order.
                                    mExistData.AddRange(madeLoads.ConvertAll(x => x.ID));
                                    DA.SetDataList(0, madeLoads.ConvertAll(x => new GH_StructLoad(x)));
                                    return;
                                }
                            }
                            GH_FiniteElem ghElem = dataElem as GH_FiniteElem;
                            // IsValid is also required, so an invalid finite element gets the type
                            // error rather than a load.
                            if (ghElem != null && ghElem.IsValid)
                            {
                                StructLoad madeLoad = pelnoVan.allocateLoadAreaThermal(ghElem.Value, ghLC.Value as StructLoadCase, grad, ghVal.Value);
                                mExistData.Add(madeLoad.ID);
                                DA.SetData(0, new GH_StructLoad(madeLoad));
                            }
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the loads recorded by the previous solve through pelnoVan before clearing the
        /// base data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// Fixed GUID that identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{936211CF-A845-4522-9E6E-5C8FECE0E0CE}");
    }

    /// <summary>
    /// Builds a SAPMassSource from a name, two inclusion flags, optional load patterns with factors
    /// and a default flag, then registers it through pelnoVan.allocateMassSource.
    /// </summary>
    public class ggMassSource : ggGHComp
    {
        /// <summary>
        /// primary places this component in the first toolbar section of its subcategory.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        public ggMassSource()
          : base(ggGH.mPref + "MassSource", "ggMS", "Create Mass Source", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            // Both inclusion flags use the nickname M and are told apart only by their indices 1
            // and 2 in SolveInstance.
            pManager.AddBooleanParameter("Elem Mass", "M", "If this item is True then element self mass is included in the mass", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Mass Mass", "M", "If this item is True then assigned masses are included in the mass", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Struct Load Patterns", "P", "Struct Load Patterns", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factors", "F", "Load Case Factors", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Is Default", "D", "Set mass source as default for mass source for modal load cases. Only one can be nominated as default", GH_ParamAccess.item, false);
            // Patterns and factors are optional; without patterns the mass source is built with
            // empty lists and lc set to false.
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MassSource", "M", "Mass Source to be provided to SAP/Etabs Load Case", GH_ParamAccess.item);
        }
        /// <summary>
        /// Only the name is required; without it nothing is output or registered.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            String name = "";
            bool eMass = true, mMass = true, isDefault = false;
            // lc becomes true only when the pattern list input delivers data.
            bool lc = false;
            List<SAPLoadPattern> lcs = new List<SAPLoadPattern>();
            List<double> factors = new List<double>();
            if (DA.GetData(0, ref name))
            {
                DA.GetData(1, ref eMass);
                DA.GetData(2, ref mMass);
                List<GH_LoadCase> ghLCs = new List<GH_LoadCase>();
                if (DA.GetDataList(3, ghLCs))
                {
                    lc = true;
                    List<double> facs = new List<double>();
                    // Factors may be shorter than the patterns; missing ones default to 1 and
                    // extra ones are ignored, so 3 patterns with factors [0.5] give [0.5, 1, 1].
                    DA.GetDataList(4, facs);
                    lcs = new List<SAPLoadPattern>(ghLCs.Count);
                    factors = new List<double>(ghLCs.Count);
                    for (int i = 0; i < ghLCs.Count; i++)
                    {
                        // Each pattern is added by an as cast, which keeps list positions aligned
                        // with the factors.
                        lcs.Add(ghLCs[i].Value as SAPLoadPattern);
                        if (i < facs.Count)
                            factors.Add(facs[i]);
                        else factors.Add(1);
                    }
                }
                DA.GetData(5, ref isDefault);
                // The argument order is name, element mass flag, assigned mass flag, pattern flag,
                // default flag, patterns, factors.
                SAPMassSource newLoad = new SAPMassSource(name, eMass, mMass, lc, isDefault, lcs, factors);

                GH_MassSource ghMassSource = new GH_MassSource(newLoad);
                DA.SetData(0, ghMassSource);
                // Registered after it is output, and its ID is kept so that ClearData can release
                // it.
                pelnoVan.allocateMassSource(newLoad, false);
                mExistData.Add(newLoad.ID);
            }
        }
        public override Guid ComponentGuid => new Guid("{CE848D24-191E-465B-8C43-DB5E285F3B17}");
        protected override Bitmap Icon => Resources.TributoryLoad;
        /// <summary>
        /// Releases each recorded ID through pelnoVan.releaseMassSource rather than clearLoads,
        /// then empties the record and clears the base data.
        /// </summary>
        public override void ClearData()
        { for (int i = 0; i < mExistData.Count; i++) pelnoVan.releaseMassSource(mExistData[i]); mExistData.Clear(); base.ClearData(); }
    }

    /// <summary>
    /// Point load on curve elements: a force at a position along a GH_Beam, or on each frame of a
    /// StructList, in a chosen direction on global or local axes, optionally projected.
    /// </summary>
    public class ggLoadBeamPoint : ggGHComp
    {
        /// <summary>
        /// quinary places the component in the fifth toolbar section of its subcategory.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public ggLoadBeamPoint()
          : base(ggGH.mPref + "LoadCrvPoint", "ggCLP", "Create Point Loads for Curve Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }

        protected override Bitmap Icon => Resources.TributoryLoad;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // Default -0.5; per the description, negative values are proportional and positive
            // ones are distances in Rhino document units.
            pManager.AddNumberParameter("Position", "P", "Position, -ve propotional, +ve distance rhino document units", GH_ParamAccess.item, -0.5);
            pManager.AddNumberParameter("Load Intensity", "L", "Load Intensity at Position 1", GH_ParamAccess.item);
            String[] sa = Enum.GetNames(typeof(DIRECTION));
            // Direction defaults to index 2 of DIRECTION, while GLOBAL_Z in SolveInstance is kept
            // when the input cannot be read.
            pManager.AddIntegerParameter("Direction", "D", "Direction " + ggGHBasic.summarizeEnum(sa), GH_ParamAccess.item, 2);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, sa);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Local Axis", "A", "Local Axis", GH_ParamAccess.item, false);
            sa = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit " + ggGHBasic.summarizeEnum(sa), GH_ParamAccess.item, 1);
            // pManager[7] is the load units input, and indices 4 and 7 both depend on the
            // registration order above.
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, sa);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Point Load", "L", "Curve Element Point Load", GH_ParamAccess.list);
        }
        /// <summary>
        /// Load case, element, position and force are required and nested; if any is missing the
        /// method returns with no output.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo dataElem = null;
            GH_LoadCase ghLC = null;
            if (DA.GetData(0, ref ghLC))
            {
                if (DA.GetData(1, ref dataElem))
                {
                    double force = 0, position = 0;
                    if (DA.GetData(2, ref position))
                    {
                        if (DA.GetData(3, ref force))
                        {
                            DIRECTION eDir = DIRECTION.GLOBAL_Z;
                            int intVal = 0;
                            if (DA.GetData(4, ref intVal))
                            {
                                try
                                {
                                    eDir = (DIRECTION)intVal;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // Both flags default to false, and local_axis is passed to pelnoVan
                            // negated.
                            bool projected = false, local_axis = false;
                            DA.GetData(5, ref projected);
                            DA.GetData(6, ref local_axis);
                            // kN stays the unit when the units input gives no data.
                            Units.Force force_units = Units.Force.kN;
                            if (DA.GetData(7, ref intVal))
                            {
                                try
                                {
                                    force_units = (Units.Force)intVal;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // N leaves the factor at 1; other units divide the force by
                            // Units.getForceUnitFactor.
                            double unit_factor = 1;
                            if (force_units != Units.Force.N)
                                unit_factor = 1 / Units.getForceUnitFactor(force_units);
                            GH_List ghList = dataElem as GH_List;
                            if (ghList != null)
                            {
                                StructList sl = ghList.Value as StructList;
                                if (sl != null)
                                {
                                    // A list without frame IDs is rejected with its name in the
                                    // message.
                                    if (sl.mFrameIds.Count == 0)
                                    {
                                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List " + sl.Name + " has no frame elements");
                                        return;
                                    }
                                    // Only positive positions are scaled by
                                    // GGRhino.GGRhino.mScaleFromCAD, while zero and negative
                                    // values pass unchanged, so -0.5 stays -0.5 and 2 becomes 2
                                    // times mScaleFromCAD.
                                    List<StructLoad> madeLoads = pelnoVan.allocateLoadBeamPoint(sl, ghLC.Value as StructLoadCase, !local_axis, eDir, position > 0 ? GGRhino.GGRhino.mScaleFromCAD * position : position, unit_factor * force, projected);
                                    mExistData.AddRange(madeLoads.ConvertAll(x => x.ID));
                                    DA.SetDataList(0, madeLoads.ConvertAll(x => new GH_StructLoad(x)));
                                    return;
                                }
                            }
                            // A GH_List that is not a StructList falls through here and fails the
                            // GH_Beam check.
                            GH_Beam ghBeam = dataElem as GH_Beam;
                            if (ghBeam != null && ghBeam.IsValid)
                            {
                                // Same position scaling and unit factor as the list branch,
                                // producing a single load sent as a one-item list.
                                StructLoad madeLoad  = pelnoVan.allocateLoadBeamPoint(ghBeam.Value, ghLC.Value as StructLoadCase, !local_axis, eDir, position > 0 ? GGRhino.GGRhino.mScaleFromCAD * position : position, unit_factor * force, projected);
                                mExistData.Add(madeLoad.ID);
                                DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(madeLoad) });
                            }
                            else
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes the loads recorded by the previous solve to pelnoVan.clearLoads, empties the
        /// record, then clears the base data.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }

        /// <summary>
        /// Fixed GUID that identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{93F5C043-8C7F-46A3-9D95-8D64C2DF8A04}");
    }
}
