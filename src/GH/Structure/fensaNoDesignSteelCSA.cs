/*
 * Builds an SAPDesignSteelCSA design-code object from twenty-two settings and an optional list of
 * CSA overwrites, and outputs it as a GH_DesignCode. SolveInstance reads the version first and
 * rejects CSA_S16_14 with an error. It then constructs the object from the version and the
 * unwrapped overwrites, and writes the remaining inputs into its fields in index order. Input
 * indices in RegisterInputParams and SolveInstance must stay in step, with the overwrite list at
 * index 22.
 */
using System;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component whose single output is the CSA steel design code, shown in the same
    /// exposure group as the AISC components.
    /// </summary>
    public class fensaNoDesignSteelCSA : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelCSA() : base($"{ggGH.mPref}SteelDesignCSA", "ggSDCSA", "Steel Design CSA") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) => pManager.AddGenericParameter("Design Code", "D", "Steel Design Code CSA", GH_ParamAccess.item);
        public override GH_Exposure Exposure => GH_Exposure.senary;
        /// <summary>
        /// Declares twenty-three inputs, indices 0 to 22. The three enum inputs are integers whose
        /// descriptions and setIntParameterWithEnum setup use the enum's names.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            string[] sNames = Enum.GetNames(typeof(SAPDesignSteelCSA.Version));
            // Version defaults to enum value 0 rather than a named member.
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelCSA.MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "M", "MultiResponse" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelCSA.FramingType));
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, sNames);
            pManager.AddNumberParameter("SpectralAccelerationRatio", "A", "Spectral Acceleration Ratio, Ie*Fa*Sa(0.2)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Ductility", "D", "Ductility related modification factor, Rd", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Overstrength", "O", "Overstrength related modification factor, Ro", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PhiBending", "B", "Capacity factor, Phi Bending", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PhiCompression", "C", "Capacity factor, Phi Compression", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PhiTension", "T", "Capacity factor, Phi Tension", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PhiShear", "S", "Capacity factor, Phi Shear", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("SlenderSectionModifedFy", "S", "Slender section modification Modified Fy, else Modified geometry", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("IgnoreSeismic", "S", "Ignore seismic code", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("IgnoreSpecialSeismic", "S", "Ignore special seismic code", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("DoublerPlatePlugWelded", "D", "Doubler plate is plug welded", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Deflection", "D", "Consider Deflection", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, 0);
            // The overwrite list is the only optional input, so the component still solves with
            // nothing connected and passes an empty list to the constructor.
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            pManager[22].Optional = true;
        }
        /// <summary>
        /// Produces no output at all when the version input yields no data, because everything else
        /// sits inside this check.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int i = 0;
            if (DA.GetData(0, ref i))
            {
                SAPDesignSteelCSA.Version ver = SAPDesignSteelCSA.Version.CSA_S16_14;
                try { ver = (SAPDesignSteelCSA.Version)i; } catch (Exception) { }
                // CSA_S16_14 stops the solve with an error before any object is built, so no
                // design code is output for that version.
                if (ver == SAPDesignSteelCSA.Version.CSA_S16_14)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "CSA_S16_14 not supported in SAP api.  Please request to CSI and contact Alex.  Use 09 instead");
                    return;
                }
                // Each overwrite wrapper is unwrapped through Value, and the resulting list goes
                // into the constructor together with the version.
                List<GH_SAPDesignSteelCSADesignOverWrites> lOW = new List<GH_SAPDesignSteelCSADesignOverWrites>();
                DA.GetDataList(22, lOW);
                SAPDesignSteelCSA obj = new(ver, lOW.ConvertAll(x => x.Value));

                // Multi-response falls back to Design when input 1 yields no data. In that case i
                // still holds the version number, and the guard keeps it from being cast into this
                // enum.
                SAPDesignSteelCSA.MultiResponse mr = SAPDesignSteelCSA.MultiResponse.Design;
                if (DA.GetData(1, ref i))
                {
                    try { mr = (SAPDesignSteelCSA.MultiResponse)i; } catch (Exception) { }
                }
                obj.mMultiResponse = mr;

                // Framing type follows the same pattern, falling back to OtherMomentFramingMRFS
                // when input 2 yields no data.
                SAPDesignSteelCSA.FramingType ft = SAPDesignSteelCSA.FramingType.OtherMomentFramingMRFS;
                if (DA.GetData(2, ref i))
                {
                    try { ft = (SAPDesignSteelCSA.FramingType)i; } catch (Exception) { }
                }
                obj.mFramingType = ft;
                // From here on, each input is written straight into its field. A field keeps its
                // constructor value when its input yields no data.
                DA.GetData(3, ref obj.mSpectralAccelerationRatio);
                // Inputs 4 and 5, labelled as the ductility and overstrength modification factors,
                // fill mRd and mRo.
                DA.GetData(4, ref obj.mRd);
                DA.GetData(5, ref obj.mRo);
                DA.GetData(6, ref obj.mPhiBending);
                DA.GetData(7, ref obj.mPhiCompression);
                DA.GetData(8, ref obj.mPhiTension);
                DA.GetData(9, ref obj.mPhiShear);
                DA.GetData(10, ref obj.mSlenderSectionModifedFy);
                DA.GetData(11, ref obj.mIgnoreSeismic);
                DA.GetData(12, ref obj.mIgnoreSpecialSeismic);
                // Input 13, labelled doubler plate, fills mDoublePlatePlugWelded.
                DA.GetData(13, ref obj.mDoublePlatePlugWelded);
                DA.GetData(14, ref obj.mConsiderDeflection);
                DA.GetData(15, ref obj.mDeflectionDLLimit);
                DA.GetData(16, ref obj.mDeflectionSDLLLLimit);
                DA.GetData(17, ref obj.mDeflectionLLLimit);
                // The total deflection limit at index 18 lands in mDeflectionLimit.
                DA.GetData(18, ref obj.mDeflectionLimit);
                DA.GetData(19, ref obj.mCamberLimit);
                // The pattern live load factor defaults to -1, and that value is passed on
                // unchanged.
                DA.GetData(20, ref obj.mPatternLiveLoadFactor);
                DA.GetData(21, ref obj.mDemandCapacityFactor);
                // The finished object is wrapped in GH_DesignCode on output 0, the same output
                // type the AISC component uses.
                DA.SetData(0, new GH_DesignCode(obj));
            }
        }
        /// <summary>
        /// Grasshopper identifies the component by this GUID in saved definitions, so changing it
        /// stops existing files from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{7CF629E6-518B-40FD-B509-FE942095746B}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
