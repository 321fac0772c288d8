/*
 * Packs the design attributes of a concrete beam section: the names of the longitudinal and
 * confinement rebar materials, the cover depths to the top and bottom reinforcement, and four end
 * reinforcement area overwrites. Numeric inputs are entered in CAD units and converted with
 * GGRhino.mScaleFromCAD before SAPDesignConcreteBeamAtts is constructed; lengths are scaled by the
 * factor and areas by its square. The result is emitted as GH_FramePropConcreteDesignAtts for
 * assignment to a frame section property. Output is produced only when both material inputs carry
 * data.
 */
using System;
using System.Linq;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using static ZenviNia.Structure.Design.SAPDesignConcreteEurocode;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;
using static ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite;

namespace ZenviNia.GH.Structure
{
    public class ggConcreteBeamDesignAtts:ggGHCompStructureDesign
    {
        public ggConcreteBeamDesignAtts()
          : base(ggGH.mPref + "ConcreteBeamDesignSectionAtts", "ggCDB", "Assign Concrete Design Section Parameters to a Frame Section Property")
        {}
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default cover depths are scaled into CAD units here, so the conversion back in
            // SolveInstance returns the model-unit value.
            double cscale = GGRhino.GGRhino.mScaleToCAD;
            pManager.AddGenericParameter("Rebar Material Longitudinal", "M", "Rebar material property for the longitudinal rebar", GH_ParamAccess.item);
            pManager.AddGenericParameter("Rebar Material Confinement", "M", "Rebar material property for the confinement rebar", GH_ParamAccess.item);
            pManager.AddNumberParameter("D Top", "T", "The distance from the top of the beam to the centroid of the top longitudinal reinforcement.[L]", GH_ParamAccess.item, 0.0635 * cscale);
            pManager.AddNumberParameter("D Bot", "B", "The distance from the bottom of the beam to the centroid of the bottom longitudinal reinforcement. [L2]", GH_ParamAccess.item, 0.0635 * cscale);
            pManager.AddNumberParameter("Top Left Area", "TLA", "Area Overwrite for Ductile Beams, The total area of longitudinal reinforcement at the top left end of the beam. [L2]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Top Right Area", "TRA", "Area Overwrite for Ductile Beams, The total area of longitudinal reinforcement at the top right end of the beam. [L2]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Bot Left Area", "BLA", "Area Overwrite for Ductile Beams, The total area of longitudinal reinforcement at the bottom left end of the beam. [L2]", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Bot Right Area", "BRA", "Area Overwrite for Ductile Beams, The total area of longitudinal reinforcement at the bottom right end of the beam. [L2]", GH_ParamAccess.item, 0);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Atts", "A", "Design Attributes for Concrete Beam Design", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double TLA = 0;
            double TRA = 0;
            double BLA = 0;
            double BRA = 0;
            double dtop = 0;
            double dbot = 0;
            IGH_Goo go=null;
            string nameLong = "";
            string nameConf = "";
            GH_StructMaterial matGH = null;
            SapMaterial matLong = null;
            SapMaterial matConf = null;
            // The two material reads are nested. If either input has no data, the solve ends
            // silently with no output.
            if (DA.GetData(0, ref go))
            {
                matGH = go as GH_StructMaterial;
                if (matGH != null)
                {
                    // If the GH_StructMaterial's Value is not a SapMaterial, the name stays empty
                    // and no error is raised.
                    matLong = matGH.Value as SapMaterial;
                    if (matLong != null)
                    {
                        // A material that is not rebar raises only a remark, and its name is still
                        // used.
                        if (matLong.mSAPMaterialType != SAPMaterialType.Rebar)
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Ensure Material is appropriate for Longitudinal Rebar");
                        nameLong = matLong.Name;
                    }
                }
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                    return;
                }
                if (DA.GetData(1, ref go))
                {
                    matGH = go as GH_StructMaterial;
                    if (matGH != null)
                    {
                        matConf = matGH.Value as SapMaterial;
                        if (matConf != null)
                        {
                            if (matConf.mSAPMaterialType != SAPMaterialType.Rebar)
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "Ensure Material is appropriate for Confiement Rebar");
                            nameConf = matConf.Name;
                        }
                    }
                    else
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                        return;
                    }

                   DA.GetData(2, ref dtop);
                   DA.GetData(3, ref dbot);
                    DA.GetData(4, ref TLA);
                    DA.GetData(5, ref TRA);
                    DA.GetData(6, ref BLA);
                    DA.GetData(7, ref BRA);

                    // Example: with a factor of 0.001, a cover of 63.5 becomes 0.0635 and an area
                    // of 500 becomes 500 × 0.000001 = 0.0005, because areas scale by the square of
                    // the length factor.
                    double sFTF = GGRhino.GGRhino.mScaleFromCAD;
                    double sa = sFTF * sFTF;
                    SAPDesignConcreteBeamAtts cba = new SAPDesignConcreteBeamAtts(nameLong, nameConf, dtop*sFTF, dbot * sFTF, TLA * sa, TRA * sa, BLA * sa, BRA * sa);
                    DA.SetData(0, new GH_FramePropConcreteDesignAtts(cba));
                }
            }
        }


        /// <summary>
        /// Adds nothing to the base serialization, since this class holds no fields of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions locate this component by its GUID, so the value must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{C0D175BA-1778-4D31-9C94-C794030334D2}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
