/*
 * Grasshopper components that build structural frame attributes: hybrid U, tube and tapered
 * section properties, a cold-formed Z profile shape, and lateral bracing at a point or along a
 * span. Each section component reads its inputs and multiplies every length by
 * GGRhino.GGRhino.mScaleFromCAD. It then asks pelnoVan to allocate the section, records the
 * returned ID in mExistData and outputs the wrapped property. Each section component's ClearData
 * override later passes every recorded ID to pelnoVan.releaseSectionProperty and empties the list,
 * so allocations made while solving are balanced by releases when the component's data is cleared.
 * The Z profile and bracing components only construct value objects, so they keep no list of IDs
 * and release nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Display;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Builds a hybrid U section from three materials, eight dimensions and optional section
    /// parameters, and tracks each section it allocates so ClearData can release it.
    /// </summary>
    public class ggCreateSectionHybridU : ggGHCompStructureAttributes
    {
        public ggCreateSectionHybridU()
            : base(ggGH.mPref + "CreateFramePropHybridU", "ggFPHU", "Create Frame Element HybridU Section Property")
        { }
        #region Custom UI
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Releases each section allocated by earlier solves so the pelnoVan store does not keep
        /// sections this component no longer outputs. The list is emptied afterwards so a later
        /// ClearData cannot release the same ID a second time.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseSectionProperty(id);
            mExistData.Clear();
            base.ClearData();
        }
        #endregion
        /// <summary>
        /// Thirteen inputs at indices 0 to 12, and only index 12 is optional. Several nicknames
        /// repeat ("M", "D", "W"), so SolveInstance refers to each input by index and never by
        /// nickname.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("WebMaterial", "M", "Web Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("TopFlangeMaterial", "M", "Top Flange Material", GH_ParamAccess.item);
            pManager.AddGenericParameter("BotFlangeMaterial", "M", "Bottom Flange Material", GH_ParamAccess.item);

            pManager.AddNumberParameter("WebDepth", "D", "Web Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("WebDistance", "D", "Web Distance", GH_ParamAccess.item);
            pManager.AddNumberParameter("WebThickness", "W", "Web thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("TopFlangeWidth", "W", "Each Top Flange Width", GH_ParamAccess.item);
            pManager.AddNumberParameter("TopFlangeThickness", "T", "Top Flange thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("BottomFlangeWidth", "W", "Bottom Flange Width", GH_ParamAccess.item);
            pManager.AddNumberParameter("BotFlangeThickness", "B", "Bottom Flange thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("BotFlangeLip", "L", "Bottom Flange lip", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P","Frame Section Property Parameters", GH_ParamAccess.item);
            // Index 12 is the section parameters input; when it is unconnected SolveInstance keeps
            // its default Parameters object.
            pManager[12].Optional = true;
        }


        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Property", "P", "Frame Element Hybrid U Section Property", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The name is required; without it the solve ends with no output and nothing is
            // allocated.
            string name = "";
            if (!DA.GetData(0, ref name))
                return;

            // The default is built before reading so that an empty optional input leaves a usable
            // Parameters value; the result of GetData is deliberately not checked.
            GH_StructPropSecParams param = new GH_StructPropSecParams(new StructPropSec.Parameters());
            DA.GetData(12, ref param);

            // All three materials are required, and any missing one stops the solve before a
            // section is allocated.
            GH_StructMaterial gsmaterialweb = null, gstopfmaterial = null, gsbotfmaterial = null;
            if (!DA.GetData(1, ref gsmaterialweb))
                return;
            if (!DA.GetData(2, ref gstopfmaterial))
                return;
            if (!DA.GetData(3, ref gsbotfmaterial))
                return;
            
            // The eight dimensions are read from inputs 4 to 11 in order, and any missing value
            // ends the solve with no output.
            double dwebsep = 0, dwebwidth = 0, dwtop=0, dwtopthick=0, dwbot=0, dwbotthick=0, dwlip=0, dwdepth = 0;
            if (!DA.GetData(4, ref dwdepth))
                return;
            if (!DA.GetData(5, ref dwebsep))
                return;
            if (!DA.GetData(6, ref dwebwidth))
                return;
            if (!DA.GetData(7, ref dwtop))
                return;
            if (!DA.GetData(8, ref dwtopthick))
                return;
            if (!DA.GetData(9, ref dwbot))
                return;
            if (!DA.GetData(10, ref dwbotthick))
                return;
            if (!DA.GetData(11, ref dwlip))
                return;
            // Only lengths are multiplied by this factor; materials and the parameters object pass
            // through unchanged.
            double scale = GGRhino.GGRhino.mScaleFromCAD;

            // The argument order differs from the input order: web depth, web distance, bottom
            // flange width, top flange width, lip, web thickness, top flange thickness, bottom
            // flange thickness. With a scale of 0.001 and a WebDepth of 300, the first length
            // argument is 0.3.
            StructPropSec ssec = pelnoVan.allocateHybridUSection(name, gsmaterialweb.Value, gstopfmaterial.Value, gsbotfmaterial.Value
                        , scale * dwdepth, scale * dwebsep, scale * dwbot, scale * dwtop, scale * dwlip, scale * dwebwidth, scale * dwtopthick, scale * dwbotthick, param.Value);
            // A null result means no section was allocated, so the output stays empty and no ID is
            // recorded.
            if (ssec != null)
            {
                // Recording the ID ties the section's lifetime to this component, since ClearData
                // releases it.
                mExistData.Add(ssec.ID);
                DA.SetData(0, new GH_StructPropSec(ssec));
            }
        }
        /// <summary>
        /// Grasshopper identifies the component in saved definitions by this GUID, so changing it
        /// stops existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{c831756f-8584-456d-a1b4-8060da2cfdb7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    #region ggCreateSectionTube
    /// <summary>
    /// Builds a tube section from one wall material; missing optional dimensions fall back to other
    /// inputs as shown in SolveInstance.
    /// </summary>
    public class ggCreateSectionTube : ggGHCompStructureAttributes
    {
        public ggCreateSectionTube()
            : base(ggGH.mPref + "CreateFramePropTube", "ggFPT", "Create Frame Element Tube Section Property")
        { }
        #region Custom UI
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// Same release pattern as the hybrid U component: every recorded ID is freed, then the
        /// list is emptied before the base class clears its data.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseSectionProperty(id);
            mExistData.Clear();
            base.ClearData();
        }
        #endregion
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Wall Material", GH_ParamAccess.item);
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Flange", "T", "Flange wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Wall", "W", "Wall thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("Radius", "R", "Corner Radius", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Prop Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            // Depth (index 2) and the value at index 4 are required; Breadth (3), the value at
            // index 5, Radius (6) and the parameters (7) are optional.
            pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }


        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Property", "P", "Frame Element Non-Prismatic Section Property", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (!DA.GetData(0, ref name))
                return;

            // Default parameters survive when input 7 is empty because the GetData result is
            // ignored.
            GH_StructPropSecParams param = new GH_StructPropSecParams(new StructPropSec.Parameters());
            DA.GetData(7, ref param);

            GH_StructMaterial gsmaterial = null;
            if (!DA.GetData(1, ref gsmaterial))
                return;

            // dwdbreadth holds the value read from index 4 (the input named Flange), not from the
            // Breadth input.
            double dwdepth = 0, dwdbreadth = 0;
            if (!DA.GetData(2, ref dwdepth))
                return;
            if (!DA.GetData(4, ref dwdbreadth))
                return;
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            // Breadth defaults to depth, so a missing Breadth gives equal sides: Depth 200 with no
            // Breadth gives 200 by 200.
            double dwbreadth = dwdepth;
            DA.GetData(3, ref dwbreadth);
            // Index 5 defaults to the index 4 value and index 6 defaults to 0. For example, Flange
            // 8 with Wall and Radius unconnected passes 8, 8 and 0.
            double dwflange = dwdbreadth, dwwall=0;
            DA.GetData(5, ref dwflange);
            DA.GetData(6, ref dwwall);

            // Arguments in order are depth, breadth, the index 4 value, the index 5 value and the
            // index 6 value, each scaled, followed by the material and the parameters, which are
            // unscaled.
            StructPropSec ssec = pelnoVan.allocateTubeSection(name, scale * dwdepth, scale * dwbreadth, scale * dwdbreadth, scale * dwflange, scale * dwwall, gsmaterial.Value, param.Value);
            if (ssec != null)
            {
                mExistData.Add(ssec.ID);
                DA.SetData(0, new GH_StructPropSec(ssec));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{bd5a964e-8fcc-4603-9bbc-2a8e78b74690}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    #endregion

    #region ggGenerateColdFormedZ
    /// <summary>
    /// Outputs a cold-formed Z profile shape; nothing is allocated in pelnoVan, so there is no
    /// ClearData override.
    /// </summary>
    public class ggGenerateColdFormedZ : GH_Component, ggGHFirstSolve
    {
        public ggGenerateColdFormedZ()
            : base(ggGH.mPref + "GenerateZ", "ggZ", "Generates a ColdFormed Z Section", ggGH.mGHCat, ggGH.mGHSubCat + "Att")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Flange Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("LipDepth", "L", "LipDepth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("RootRadius", "R", "Root Radius", GH_ParamAccess.item);
            pManager.AddNumberParameter("LipAngle", "A", "LipAngle Degrees", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Z Profile", "Z","Cold Formed Z Profile", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Depth and breadth must be strictly positive, otherwise the solve ends with no
            // output.
            double dwdepth = 0, dwdbreadth = 0, dwdlipdepth = 0, dwthick = 0, dwroot = 0, dwlipangle = 0;
            if (!DA.GetData(0, ref dwdepth))
                return;
            if (dwdepth <= 0)
                return;
            // The GetData result is not checked here, but a missing breadth leaves 0, which the
            // next test rejects.
            DA.GetData(1, ref dwdbreadth);
            if (dwdbreadth <= 0)
                return;
            // Lip depth, thickness, root radius and lip angle are required, but their values are
            // not range-checked here.
            if (!DA.GetData(2, ref dwdlipdepth))
                return;
            if (!DA.GetData(3, ref dwthick))
                return;
            if (!DA.GetData(4, ref dwroot))
                return;
            if (!DA.GetData(5, ref dwlipangle))
                return;
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            // The lip angle is in degrees and is passed unscaled, while every length is scaled.
            // The constructor takes depth, breadth, thickness, root radius, lip depth and angle,
            // in that order, with an empty name.
            StructColdZProperties scold = new StructColdZProperties("", dwdepth * scale, dwdbreadth * scale, dwthick * scale, dwroot * scale, dwdlipdepth * scale, dwlipangle);
            if (scold != null)
                DA.SetData(0, new GH_StructProfileShape(scold));
        }
        public override Guid ComponentGuid { get { return new Guid("{FCE54374-26FC-4451-9669-88D6945A8AE7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    #endregion

    /// <summary>
    /// Builds a tapered section by pairing start and end section properties index by index, with
    /// per-segment lengths, relative or absolute flags and variation types for the 33 and 22 axes.
    /// </summary>
    public class ggCreateSectionPropNonPrismatic : ggGHCompStructureAttributeFrame, ggGHFirstSolve
    {
        public ggCreateSectionPropNonPrismatic()
            : base(ggGH.mPref + "CreateFramePropNonPrismatic", "ggNPFP", "Create Non Prismatic Frame Element Section Property")
        { }
        #region Custom UI
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        /// <summary>
        /// Releases every recorded allocation by index, then empties the list so no ID is released
        /// twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        #endregion
        /// <summary>
        /// Inputs 5, 6 and 7 are optional; missing entries in those lists are padded with defaults
        /// in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name for Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Frame Property Params", "P", "Frame Section Property Parameters", GH_ParamAccess.item);
            pManager.AddGenericParameter("Start Frame Properties", "S", "Start Frame Element Section Properties", GH_ParamAccess.list);
            pManager.AddGenericParameter("End Frame Properties", "E", "End Frame Element Section Properties", GH_ParamAccess.list);
            pManager.AddNumberParameter("Segment Lengths", "L", "Segment Lengths, equidistant if not supplied", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Relative length segments, Absolute if false", "A", "Absolute length segments, defaults to relative lengths (ratio)", GH_ParamAccess.list);
            // The variation types are one-based here; SolveInstance subtracts 1 before casting to
            // the enum.
            pManager.AddIntegerParameter("Segment Variation Type 33", "V", "Axis 33 Segment Variations: Type 1 = Linear, 2 = Parabolic, 3 = Cubic Defaults to Linear", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Segment Variation Type 22", "V", "Axis 22 Segment Variations: Type 1 = Linear, 2 = Parabolic, 3 = Cubic Defaults to Linear", GH_ParamAccess.list);
            pManager[5].Optional=pManager[6].Optional=pManager[7].Optional=true;
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Frame Property", "P", "Frame Element Non-Prismatic Section Property", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The name is read as a GH_String and unwrapped with .Value when allocating.
            GH_String name = new GH_String("");
            if (!DA.GetData(0, ref name))
                return;

            GH_StructPropSecParams param = new GH_StructPropSecParams(new StructPropSec.Parameters());
            // An empty parameters input keeps the default Parameters built above.
            DA.GetData(1, ref param);

            List<GH_StructPropSec> start = new List<GH_StructPropSec>();
            List<GH_StructPropSec> end = new List<GH_StructPropSec>();
            // Both section lists are required, and entry i of start is paired with entry i of end.
            if(!DA.GetDataList(2, start))
                return;
            if (!DA.GetDataList(3, end))
                return;
            // Rejects empty lists and lists of unequal length, since the pairing needs exactly one
            // end for each start.
            if(start.Count < 1 || start.Count != end.Count)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XX List lengths for start and end profiles must match and be greater than 0");
                return;
            }
            List<GH_Number> dwlens = new List<GH_Number>();
            // When no lengths arrive, generated fractions i/count for i = 1 to count are used
            // instead; for 4 pairs these are 0.25, 0.5, 0.75 and 1.0.
            if (!DA.GetDataList(4, dwlens))
                for (int i = 1; i <= start.Count; i++)
                    dwlens.Add(new GH_Number(i / (double)start.Count));
            // Supplied lengths must number exactly as many as the start sections, e.g. 3 lengths
            // for 4 pairs is an error.
            if(dwlens.Count != start.Count)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XX List of lengths must match count of segments!");
                return;
            }
            List<GH_Boolean> dwrel = new List<GH_Boolean>();
            DA.GetDataList(5, dwrel);
            // Missing flags are padded with true so that dwrel[i] exists for each length index
            // read below. Generated default lengths are therefore treated as relative.
            if (dwrel.Count < start.Count)
                for (int i = dwrel.Count; i <start.Count; i++)
                    dwrel.Add(new GH_Boolean(true));

            double scale = GGRhino.GGRhino.mScaleFromCAD;
            List<double> vals = new List<double>();
            // A true flag keeps the value as a ratio, while a false flag treats it as an absolute
            // length and scales it. For flags true, false and lengths 0.5, 3000 with a scale of
            // 0.001, vals becomes 0.5, 3.0.
            for (int i = 0; i < dwlens.Count; i++)
            {
                double d = dwlens[i].Value;
                if (dwrel[i].Value)
                    vals.Add(d);
                else
                    vals.Add(scale * d);
            }
            List<GH_Integer> typ3 = new List<GH_Integer>(), typ2 = new List<GH_Integer>();
            DA.GetDataList(6, typ3);
            DA.GetDataList(7, typ2);
            // Missing variation types are padded with 1, which maps to enum value 0 after the
            // subtraction below; the descriptions name type 1 Linear.
            if (typ3.Count < start.Count)
                for (int i = typ3.Count; i < start.Count; i++)
                    typ3.Add(new GH_Integer(1));
            if (typ2.Count < start.Count)
                for (int i = typ2.Count; i < start.Count; i++)
                    typ2.Add(new GH_Integer(1));

            // Each start and end property is passed as SAPSect via "as", so an entry whose value
            // is not a SAPSect becomes null in the list. Types 1, 2 and 3 become enum values 0, 1
            // and 2.
            StructPropSec ssec = pelnoVan.allocateTaperedSection(name.Value, start.ConvertAll(x => x.Value as SAPSect), end.ConvertAll(x => x.Value as SAPSect),
                vals, dwrel.ConvertAll(x => x.Value), typ3.ConvertAll(x => (SapSectNonPrismatic.Variation)(x.Value - 1)), typ2.ConvertAll(x => (SapSectNonPrismatic.Variation)(x.Value - 1)), param.Value);
            if (ssec != null)
            {
                mExistData.Add(ssec.ID);
                DA.SetData(0, new GH_StructPropSec(ssec));
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{D90A4F2E-02AB-40c0-9831-AF3E8EB3C9BB}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
    #region fensaNoLateralBracingPoint
    /// <summary>
    /// Component to create a SAP Lateral Bracing at a Point
    /// </summary>
    public class fensaNoLateralBracingPoint : ggGHCompStructureAttributeFrame
    {
        public fensaNoLateralBracingPoint()
            : base(ggGH.mPref + "CreateLateralBracingPoint", "ggLBP", "Create a Frame Lateral Bracing at a Point")
        { }
        #region Custom UI
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        #endregion
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The Type input lists the BraceLocation names in its description, defaults to 0, and
            // is set up through setIntParameterWithEnum with the same names.
            string[] sat = Enum.GetNames(typeof(SAPFrameLateralBracing.BraceLocation));
            pManager.AddIntegerParameter("Type", "T", "Type: " + ggGHBasic.summarizeEnum(sat), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sat);
            pManager.AddNumberParameter("Postion", "P", "Distance or relative position", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Relative", "R", "Relative distance if true, absolute length if false", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Bracing", "B","Lateral Bracing", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int ity = 0;
            if (!DA.GetData(0, ref ity))
                return;
            // Type starts as Top before the integer from the input is cast onto it.
            SAPFrameLateralBracing.BraceLocation type = SAPFrameLateralBracing.BraceLocation.Top;
            try
            {
                type = (SAPFrameLateralBracing.BraceLocation)ity;
            }
            catch { }
            double dwdepth = 0;
            bool rel = false;
            // Position and the relative flag are required; the flag has a default of false when
            // unconnected.
            if (!DA.GetData(1, ref dwdepth))
                return;
            if (!DA.GetData(2, ref rel))
                return;
            // Relative positions are ratios and stay unscaled, while absolute distances are
            // converted. With rel false, 2500 and a scale of 0.001 give 2.5.
            double scale = rel ? 1.0 : GGRhino.GGRhino.mScaleFromCAD;
            // The first argument is false here and true in the uniform component; the second
            // position is 0 because only one position is read.
            SAPFrameLateralBracing p = new SAPFrameLateralBracing(false, type, dwdepth * scale, 0, rel);
            DA.SetData(0, new GH_LateralBracing(p));
        }
        /// <summary>
        /// Method called that implements write.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Adds nothing to serialization; all writing is done by the base class.
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{7ba5bc31-5c12-4669-8a94-ad949f8408fb}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    #endregion

    #region fensaNoLateralBracingUniform
    /// <summary>
    /// Component to create a SAP Uniform Lateral Bracing 
    /// </summary>
    public class fensaNoLateralBracingUniform : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// Produces bracing between two positions on a frame; like the point version, it allocates
        /// nothing.
        /// </summary>
        public fensaNoLateralBracingUniform()
            : base(ggGH.mPref + "CreateLateralBracingUniform", "ggLBU", "Create a Frame Uniform Lateral Bracing")
        { }
        #region Custom UI
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        #endregion
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The Type input is set up exactly as in the point bracing component, with a default
            // of 0.
            string[] sat = Enum.GetNames(typeof(SAPFrameLateralBracing.BraceLocation));
            pManager.AddIntegerParameter("Type", "T", "Type: " + ggGHBasic.summarizeEnum(sat), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sat);
            pManager.AddNumberParameter("Postion1", "P", "First Distance or relative position", GH_ParamAccess.item);
            pManager.AddNumberParameter("Postion2", "P", "Second Distance or relative position", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Relative", "R", "Relative distance if true, absolute length if false", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Bracing", "B", "Lateral Bracing", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int ity = 0;
            if (!DA.GetData(0, ref ity))
                return;
            // Type defaults to Top before the cast from the input integer.
            SAPFrameLateralBracing.BraceLocation type = SAPFrameLateralBracing.BraceLocation.Top;
            try
            {
                type = (SAPFrameLateralBracing.BraceLocation)ity;
            }
            catch { }
            double dwpos = 0, dwspos = 0;
            bool rel = false;
            // Both positions and the relative flag are required, and any missing value ends the
            // solve with no output.
            if (!DA.GetData(1, ref dwpos))
                return;
            if (!DA.GetData(2, ref dwspos))
                return;
            if (!DA.GetData(3, ref rel))
                return;
            // One flag governs both positions, so they are either both ratios or both absolute
            // distances scaled by mScaleFromCAD.
            double scale = rel? 1.0 : GGRhino.GGRhino.mScaleFromCAD;

            // The first argument is true to mark uniform bracing, and both positions receive the
            // same scale.
            SAPFrameLateralBracing p = new SAPFrameLateralBracing(true, type, dwpos * scale, dwspos * scale, rel);
            DA.SetData(0, new GH_LateralBracing(p));
        }
        /// <summary>
        /// Method called that implements write.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Delegates entirely to the base class, so nothing beyond the base data is saved.
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{2ed4aa04-3432-40e0-9010-3121f80cbad5}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    #endregion
}
