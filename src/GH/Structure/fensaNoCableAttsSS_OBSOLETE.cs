/*
 * Builds the same SAP cable attributes as fensaNoCableAtts, but from ten inputs with no segment
 * count, so every object it outputs uses 3 segments. Values arrive as Grasshopper wrapper objects
 * and are unwrapped through Value at the constructor call. The unit and CAD scaling are the same
 * as in the newer component. Hidden exposure keeps it off the toolbar, while its own ComponentGuid
 * still lets saved definitions load it.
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
	public class fensaNoCableAttsSS_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public fensaNoCableAttsSS_OBSOLETE() : base(ggGH.mPref + "CableAtts", "ggCA", "Create Cable Attributes") { }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        /// <summary>
        /// SolveInstance reads these indices: 0 type, 1 type value, 2 additional weight, 3
        /// projected load, 4 unit, 5 deformed geometry, 6 frame elements, 7 low node id, 8 low
        /// cable id, 9 tolerance. This order must match those reads.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParameterCableType enumParameter0 = new ParameterCableType();
            ggGHBasic.setIntParameterWithEnum(enumParameter0, Enum.GetNames(typeof(SAPCableType)));
            enumParameter0.SetPersistentData((int)SAPCableType.TensionI);
            pManager.AddParameter(enumParameter0, "Cable Type", "T", "Cable Type " + ggGHBasic.summarizeEnum(Enum.GetNames(typeof(SAPCableType))), GH_ParamAccess.item);

            pManager.AddNumberParameter("Cable Type Value", "V", "Cable Type Value\r\nMinTensionI , MinTensionJ: Not Used\r\nTensionI,TensionJ: Tension at End [F]\r\nHorizontal tension component [F]\r\nMaximum vertical sag [L]\r\nLow-point vertical sag [L]\r\nUndeformed length [L]\r\nRelative undeformed length", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Additional Weight", "W", "Additional Weight", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Projected Load", "L", "Projected Load", GH_ParamAccess.item, 0);
            ParameterForceUnit enumParameter1 = new ParameterForceUnit();
            ggGHBasic.setIntParameterWithEnum(enumParameter1, Enum.GetNames(typeof(Units.Force)));
            // The default unit is stored as the integer value of kN, the same way the cable type
            // default is stored.
            enumParameter1.SetPersistentData((int)Units.Force.kN);
            pManager.AddParameter(enumParameter1, "Load Unit", "U", "Load Unit " + ggGHBasic.summarizeEnum(Enum.GetNames(typeof(Units.Force))), GH_ParamAccess.item);
            pManager.AddBooleanParameter("Use Deformed Geometry", "D", "Use Deformed Geometry", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Use Frame Elements", "F", "Use Frame Elements", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Low Node ID", "N", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Cable ID", "C", "Generated cable id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Cable Atts", "A", "Attributes of Cable", GH_ParamAccess.item);
        }
        /// <summary>
        /// Input indices are shifted by one compared with fensaNoCableAtts because there is no
        /// segment input.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iVal = 0;
            // Returns without output when no cable type is given.
            if (DA.GetData(0, ref iVal))
            {
                SAPCableType type = SAPCableType.ForceDensity;
                try { type = (SAPCableType)iVal; }
                catch (Exception) { }

                // Unlike the newer component, values are received as wrapper objects and their
                // Value properties are read only when the attributes are built.
                GH_Number tension = null, L = null, W = null, tol = null;
                DA.GetData(1, ref tension);
                // Input 2 (Additional Weight) goes to L and input 3 (Projected Load) goes to W.
                DA.GetData(2, ref L);
                DA.GetData(3, ref W);

                Units.Force unit = Units.Force.kN;
                // iVal is reused for the unit and still holds the cable type number if this read
                // gets nothing.
                DA.GetData(4, ref iVal);
                try { unit = (Units.Force)iVal; }
                catch (Exception) { }
                // scale is 1 for NONE and the force factor otherwise; it multiplies force-based
                // type values and divides both loads.
                double scale = 1; if (unit != Units.Force.NONE) scale = Units.getForceUnitFactor(unit);

                GH_Boolean deformed = null, frameElements = null;
                DA.GetData(5, ref deformed);
                DA.GetData(6, ref frameElements);
                GH_Integer iNodeID = null, iCableID = null;
                DA.GetData(7, ref iNodeID);
                DA.GetData(8, ref iCableID);
                DA.GetData(9, ref tol);

                // With TensionJ and a value of 4, v becomes 4 times GGRhino.mScaleFromCAD. With
                // EquivalentArea, v becomes 4 times the force factor, and other types keep 4.
                double v = tension.Value;
                if (type == SAPCableType.ForceDensity || type == SAPCableType.ModulusArea || type == SAPCableType.EquivalentArea)
                    v = tension.Value * scale;
                else if (type == SAPCableType.MinTensionI || type == SAPCableType.MinTensionJ || type == SAPCableType.TensionI || type == SAPCableType.TensionJ)
                    v = tension.Value * GGRhino.GGRhino.mScaleFromCAD;

                // The segment count is the constant 3, which is also the default of the newer
                // component's Num Segments input.
                SAPCableAtts atts = new SAPCableAtts(type, v, 3, L.Value/scale, W.Value/scale, deformed.Value, frameElements.Value, iNodeID.Value, iCableID.Value, tol.Value);
                DA.SetData(0, new GH_CableAtts(atts));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }

        public override Guid ComponentGuid { get { return new Guid("{FE0F78EA-BD00-4f26-96FB-8511679B7DFE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }

    }
}
