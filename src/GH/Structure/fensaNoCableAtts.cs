/*
 * Builds a SAP cable attribute object from eleven Grasshopper inputs and outputs it wrapped in
 * GH_CableAtts. RegisterInputParams fixes the input order, and SolveInstance reads the same
 * indices back. It then scales the type value and the two loads by the chosen force unit or by the
 * CAD scale, and passes everything to the SAPCableAtts constructor. The component shares its name
 * and nickname with fensaNoCableAttsSS_OBSOLETE and differs from it in the segment-count input,
 * its exposure and its ComponentGuid.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Component to SAP Cable Attributes
	/// </summary>
	public class fensaNoCableAtts : ggGHCompStructureAttributeFrame
    {
        public fensaNoCableAtts() : base(ggGH.mPref + "CableAtts", "ggCA", "Create Cable Attributes") { }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// SolveInstance depends on this registration order: 0 type, 1 type value, 2 segments, 3
        /// additional weight, 4 projected load, 5 unit, 6 deformed geometry, 7 frame elements, 8
        /// low node id, 9 low cable id, 10 tolerance. Inserting an input shifts every later index.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParameterCableType enumParameter0 = new ParameterCableType();
            // The integer parameter is set up with the SAPCableType names, which the description
            // on the registration below also lists.
            ggGHBasic.setIntParameterWithEnum(enumParameter0, Enum.GetNames(typeof(SAPCableType)));
            // The default cable type is stored as its integer value, not its name.
            enumParameter0.SetPersistentData((int)SAPCableType.TensionI);
            pManager.AddParameter(enumParameter0, "Cable Type", "T", "Cable Type " + ggGHBasic.summarizeEnum(Enum.GetNames(typeof(SAPCableType))), GH_ParamAccess.item);

            pManager.AddNumberParameter("Cable Type Value", "V", "Cable Type Value\r\nMinTensionI , MinTensionJ: Not Used\r\nTensionI,TensionJ: Tension at End [F]\r\nHorizontal tension component [F]\r\nMaximum vertical sag [L]\r\nLow-point vertical sag [L]\r\nUndeformed length [L]\r\nRelative undeformed length", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Num Segments", "S", "The number of segments into which the program internally divides the cable", GH_ParamAccess.item, 3);
            pManager.AddNumberParameter("Additional Weight", "W", "Additional Weight", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Projected Load", "L", "Projected Load", GH_ParamAccess.item, 0);
            ParameterForceUnit enumParameter1 = new ParameterForceUnit();
            ggGHBasic.setIntParameterWithEnum(enumParameter1, Enum.GetNames(typeof(Units.Force)));
            enumParameter1.SetPersistentData((int)Units.Force.kN);
            pManager.AddParameter(enumParameter1, "Load Unit", "U", "Load Unit " + ggGHBasic.summarizeEnum(Enum.GetNames(typeof(Units.Force))), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Use Deformed Geometry", "D", "Use Deformed Geometry", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Use Frame Elements", "F", "Use Frame Elements", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Low Node ID", "N", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Cable ID", "C", "Generated cable id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Cable Atts", "A", "Attributes of Cable", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iVal = 0;
            // Without a cable type the method returns without setting the output.
            if (DA.GetData(0, ref iVal))
            {
                SAPCableType type = SAPCableType.ForceDensity;
                try { type = (SAPCableType)iVal; }
                catch (Exception) { }

                // The starting values mirror the defaults given at registration.
                double tension = 0, L = 0, W = 0, tol = 0;
                int iSegments = 3;
                DA.GetData(1, ref tension);
                DA.GetData(2, ref iSegments);
                // Input 3 (Additional Weight) is read into L and input 4 (Projected Load) into W,
                // and they reach the constructor in that order.
                DA.GetData(3, ref L);
                DA.GetData(4, ref W);

                Units.Force unit = Units.Force.kN;
                // iVal is reused here, so it still holds the cable type number if this read
                // returns no data.
                DA.GetData(5, ref iVal);
                try { unit = (Units.Force)iVal; }
                catch (Exception) { }
                // NONE leaves scale at 1, so nothing is converted; otherwise the factor from
                // Units.getForceUnitFactor multiplies force-based type values and divides both
                // loads.
                double scale = 1; if (unit != Units.Force.NONE) scale = Units.getForceUnitFactor(unit);

                bool deformed = true, frameElements = false;
                DA.GetData(6, ref deformed);
                DA.GetData(7, ref frameElements);
                int iNodeID = 1, iCableID = 1;
                DA.GetData(8, ref iNodeID);
                DA.GetData(9, ref iCableID);
                DA.GetData(10, ref tol);

                // ForceDensity, ModulusArea and EquivalentArea multiply by the force factor, so 2
                // with a factor of 0.001 gives 0.002. The four tension types multiply by
                // GGRhino.mScaleFromCAD, and any other type is passed unchanged.
                double v = tension;
                if (type == SAPCableType.ForceDensity || type == SAPCableType.ModulusArea || type == SAPCableType.EquivalentArea)
                    v = tension * scale;
                else if (type == SAPCableType.MinTensionI || type == SAPCableType.MinTensionJ || type == SAPCableType.TensionI || type == SAPCableType.TensionJ)
                    v = tension * GGRhino.GGRhino.mScaleFromCAD;

                // Loads are divided by the force factor, giving newtons, while the type value is
                // multiplied by it. For example, with kN (factor 0.001), L = 5 becomes 5000.
                SAPCableAtts atts = new SAPCableAtts(type, v, iSegments, L/scale, W/scale, deformed, frameElements, iNodeID, iCableID, tol);
                DA.SetData(0, new GH_CableAtts(atts));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        /// <summary>
        /// Grasshopper finds this component in saved definitions by this GUID, so changing it stops
        /// those definitions from locating it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{FB58BC7E-66E5-436E-B5D8-E6315ADB6448}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }

    }
}
