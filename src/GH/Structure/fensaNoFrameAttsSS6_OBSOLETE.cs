/*
 * Builds frame element attributes from fifteen inputs and emits them as a GH_BeamAtts. No Name
 * input exists, so the name passed is always empty. SolveInstance first reads releases, offsets,
 * ID seeds and tolerance to construct StructCurveElemAtts, scaling offsets and tolerance by
 * GGRhino.mScaleFromCAD. It then resolves the force unit factor. Afterwards it sets stiffness
 * transformation, auto mesh, property modifier, design procedure, force limits and line spring on
 * that object, each only when its input holds data. The component is hidden from the ribbon and
 * kept loadable through its fixed GUID.
 */
using System;

using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using ZenviNia.Ifc;

using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component 
    /// </summary>
    public class fensaNoFrameAttsSS6_OBSOLETE : ggGHCompStructureAttributeFrame
    {
       public fensaNoFrameAttsSS6_OBSOLETE() : base(ggGH.mPref+ggCreateFrame.mLabel+"Atts", "ggFA", "Create "+ ggCreateFrame.mLabel+" Attributes") { }
      
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;//hides from ribbon
            }
        }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Separate parameter instances, each seeded with a default GH_ElemRelease, let either
            // release end stay unwired and still produce a value.
            ggParamBeamRelease release = new ggParamBeamRelease(); release.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease release2 = new ggParamBeamRelease(); release2.SetPersistentData(new GH_ElemRelease());
            // The registration order fixes the indices SolveInstance reads: releases 0 and 1,
            // offsets 2 and 3, stiffness flag 4, mesh 5, modifier 6, design 7, limits 8 and 9,
            // spring 10, units 11, IDs 12 and 13, tolerance 14.
            pManager.AddParameter(release, "Release A", "RA", ggGH.mLabelBeam+" End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(release2, "Release B", "RB", ggGH.mLabelBeam+" End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", ggGH.mLabelBeam+" offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", ggGH.mLabelBeam + " offset end B", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item,false);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes. XXXX Not Enabled in ETABS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            // The design procedure is an integer input labelled with the names of
            // SAPElem.DESIGNPROCEDURE; SolveInstance casts it back to that enum.
            string[] designText = Enum.GetNames(typeof(SAPElem.DESIGNPROCEDURE));
            pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element", GH_ParamAccess.item, 0);
            // Index 7 must remain the position of the Design Procedure input for the enum names to
            // attach to it.
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, designText);
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            // The default force unit is POUND for an imperial Rhino document and NEWTON otherwise.
            Units.Force forceTypeDefault = isActiveRhinoImperial() ? Units.Force.POUND : Units.Force.NEWTON;
            string[] textForce = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(textForce), GH_ParamAccess.item, (int)forceTypeDefault);
            // Index 11 is the Load Units input, which is read at the same index in SolveInstance.
            ggGHBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, textForce);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item,0);
            // Inputs 0 to 3 and 5 to 10 are optional; input 4 and the last four carry defaults of
            // false, the default unit, 1, 1 and 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel+" Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // name stays empty and gcol stays Color.Empty when both are handed to the constructor.
            string name = ""; GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);

            GH_ElemRelease start = new GH_ElemRelease(), end = new GH_ElemRelease();
            DA.GetData(0, ref start);
            DA.GetData(1, ref end);
            Vector3d offsetStart = new Vector3d(), offsetEnd = new Vector3d();
            DA.GetData(2, ref offsetStart);
            DA.GetData(3, ref offsetEnd);
            int lowNodeID = 1, lowFrameID = 1;
            // Passed as false to the constructor; the wired value is applied later through
            // mTransformFrameStiff.
            bool transformStiff = false;
            DA.GetData(12, ref lowNodeID);
            DA.GetData(13, ref lowFrameID);
            double detectTol = 0;
            DA.GetData(14, ref detectTol);
            // Scaling example: with a factor of 0.01, an offset of (0,0,50) becomes (0,0,0.5) and
            // a tolerance of 2 becomes 0.02.
            double units = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            double compressionLimit = double.NaN;
            double tensionLimit = double.NaN;
            // Remains 1 when no load unit is read or the unit is NOT_DEFINED, so the limits are
            // stored undivided.
            double factorForce = 1;

            StructElem.StructCurveElemAtts val; 
            val = new StructElem.StructCurveElemAtts(lowFrameID, name, gcol.Value, transformStiff,lowNodeID, start.Value, end.Value, offsetStart * units, offsetEnd * units, detectTol * units);

            GH_AutoMesh auto = null;
            GH_LineSupport ls = null;
            Units.Force forceLoadText = Units.Force.NEWTON;
            int fForceLoad = 0;
            // Resolved before the limits at indices 8 and 9 because their division uses
            // factorForce.
            if (DA.GetData(11, ref fForceLoad))
            {
                try { forceLoadText = (Units.Force)fForceLoad; }
                catch (Exception) { }
                if (forceLoadText != Units.Force.NOT_DEFINED)
                    factorForce = Units.getForceUnitFactor(forceLoadText);
            }
            // Because this runs after construction, it decides the final flag whenever input 4 has
            // data; with the input's default of false the result is still false.
            if (DA.GetData(4, ref transformStiff))
                val.mTransformFrameStiff = transformStiff;
            if (DA.GetData(5, ref auto))
                val.mAutoMesh = auto.Value;
            // pmod starts as an empty wrapper, and mPropertyModifier is assigned only when input 6
            // has data.
            GH_PropSecMod pmod = new GH_PropSecMod();
            if (DA.GetData(6, ref pmod))
                val.mPropertyModifier = pmod.Value;
            int designIndex = 0;
            SAPElem.DESIGNPROCEDURE design = SAPElem.DESIGNPROCEDURE.DEFAULT;
            // The integer is cast to DESIGNPROCEDURE and stored; without data at input 7, val
            // keeps its own design procedure.
            if (DA.GetData(7, ref designIndex))
            {
                try
                {
                    design = (SAPElem.DESIGNPROCEDURE)designIndex;
                    val.mDesignProcedure = design;
                }
                catch (Exception) { }
            }
            // Dividing by the unit factor: with a factor of 2, a compression input of 40 is stored
            // as 20.
            if (DA.GetData(8, ref compressionLimit))
                val.CompressionLimit = compressionLimit / factorForce;
            if (DA.GetData(9, ref tensionLimit))
                val.TensionLimit = tensionLimit / factorForce;
            if (DA.GetData(10, ref ls))
                val.mLineSpring = ls.Value;
            DA.SetData(0, new GH_BeamAtts(val));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        
        /// <summary>
        /// Saved definitions locate this component by this GUID, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{3AA54BF4-AB27-4880-BB87-4E126D49E94F}"); }
        }
        
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
}
