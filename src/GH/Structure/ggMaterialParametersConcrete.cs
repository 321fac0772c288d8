/*
 * A Grasshopper component that turns concrete design inputs into a SapMaterialParamsConcrete and
 * outputs it as GH_MaterialParams for a user-defined material component. The inputs are strength,
 * weight option, lightweight flag, shear factor, stress-strain curve settings and Drucker-Prager
 * angles. Strength is converted from MPa to Pa by multiplying by 10^6, and weight from kN/m3 to
 * N/m3 by multiplying by 1000. Required values go to the constructor. Optional values overwrite
 * its fields only when they are supplied and, for the angles, only when they are in range.
 */
using System;



using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggMaterialParametersConcrete : ggGHCompStructureAttributeMaterial
    {
        public ggMaterialParametersConcrete() : base(ggGH.mPref + "MaterialParamsConcrete", "ggMPC", "Generate Concrete Material Parameters for input into the user defined Material Component.") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary | GH_Exposure.obscure; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Fc", "Fc", "The concrete compressive strength. MPa", GH_ParamAccess.item, 32.0);
            pManager.AddBooleanParameter("Set by Weight", "W", "Set the Material by Weight Desity, rather than Mass Density", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Weight", "W", "The Weight of the material kN/m3", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Lightweight", "L", "If this item is True, the concrete is assumed to be lightweight concrete.", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Fcs Factor", "F", "The shear strength reduction factor for lightweight concrete.", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SapMaterialParamsConcrete.ConcreteSSType));
            // The curve type is passed as the integer value of ConcreteSSType and defaults to 2.
            pManager.AddIntegerParameter("SS Curve Type", "SC", " stress-strain curve type: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 2);
            ggGHBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, names);


            pManager.AddNumberParameter("Strain at Fc", "S", "This item applies only to parametric stress-strain curves. It is the strain at the unconfined compressive strength.", GH_ParamAccess.item, 0.002219);
            pManager.AddNumberParameter("Strain Ultimate", "U", "This item applies only to parametric stress-strain curves. It is the ultimate unconfined strain capacity. This item must be larger than the StrainAtfc item.", GH_ParamAccess.item, 0.005);
            pManager.AddNumberParameter("Final Slope", "S", "This item applies only to parametric stress-strain curves. It is a multiplier on the material modulus of elasticity, E. This value multiplied times E gives the final slope on the compression side of the curve.", GH_ParamAccess.item, -1);
           


            pManager.AddNumberParameter("Friction Angle", "F", "The Drucker-Prager friction angle, 0 <= FrictionAngle < 90. [deg]", GH_ParamAccess.item);
            pManager.AddNumberParameter("Dilation Angle", "D", "The Drucker-Prager dilatational angle, 0 <= DilatationalAngle < 90. [deg]", GH_ParamAccess.item);

            // Weight, the shear factor and both angles have no defaults. For these, a missing
            // input leaves whatever the constructor set.
            pManager[2].Optional = pManager[4].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Material Params", "M", "Structural Material Params. Wire into a User defined Material Component to Set Material Type", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Friction Angle & Dilation Angle
            double frictionAngle = 0, dilationAngle = 0;

            // 30 is only a fallback. Input 0 defaults to 32, so fc is normally 32 when unwired.
            double fc = 30;
            double fcsfactor = 0;
            bool lightweight = false, setByWeight = false;
            double w = 0;
            DA.GetData(0, ref fc);
            DA.GetData(1, ref setByWeight);

            DA.GetData(3, ref lightweight);

            // The constructor gets the strength in Pa, so the default 32 MPa arrives as
            // 32,000,000. It also gets the lightweight and weight flags. Later field assignments
            // override what it sets.
            SapMaterialParamsConcrete mat = new SapMaterialParamsConcrete(fc * Math.Pow(10, 6), lightweight, setByWeight);

            // The weight is read only when setByWeight is true, because the short-circuit skips
            // GetData otherwise. 25 kN/m3 is stored as 25000.
            if (setByWeight && DA.GetData(2, ref w))
                mat.mWeight = w * 1000;
            // The shear reduction factor replaces the constructor's value only when wired.
            if (DA.GetData(4, ref fcsfactor))
                mat.mFcsFactor = fcsfactor;

            int ssType = 0;
            DA.GetData(5, ref ssType);
            // The integer is cast straight into the enum field.
            try { mat.mConcreteSSType = (SapMaterialParamsConcrete.ConcreteSSType)ssType; }
            catch (Exception) { }
            // These reads write directly into the material's fields. Since the inputs have
            // defaults, they normally replace the constructor's values with 0.002219, 0.005 and
            // -1.
            DA.GetData(6, ref mat.mStrainAtfc);
            DA.GetData(7, ref mat.mStrainUltimate);
            DA.GetData(8, ref mat.mFinalSlope);

            if (DA.GetData(9, ref frictionAngle))
            {
                // The check accepts 0 and 90 themselves. A value outside that range only adds a
                // warning and keeps the constructor's angle.
                if (frictionAngle > 90 || frictionAngle < 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Friction Angle to be within 0 and 90 Degs");
                else
                    mat.mFrictionAngle = frictionAngle;
            }
            if (DA.GetData(10, ref dilationAngle))
            {
                // Same bounds and behaviour as the friction angle.
                if (dilationAngle > 90 || dilationAngle < 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Dilation Angle to be within 0 and 90 Degs");
                else mat.mDilationAngle = dilationAngle;
            }

            GH_MaterialParams gh = new GH_MaterialParams(mat);
            DA.SetData(0, gh);
        }

        /// <summary>
        /// Defers entirely to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{C101BE81-FB0F-4C6E-BB8B-55045C854C51}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.rhMaterial; } }
    }
}
