/*
 * Six mass values for a point, three translational masses and three mass moments of inertia, which
 * ApplyToPoint writes to a named point together with a flag for local or global coordinates.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPPointMass
    {
        public double MassTranslation1;
        public double MassTranslation2;
        public double MassTranslation3;
        public double MassMomentInertia1;
        public double MassMomentInertia2;
        public double MassMomentInertia3;
        public bool LocalCoordinates;
        public SAPPointMass()
            : base()
        {
        }
        /// <summary>
        /// Sets all three translational masses to one value and leaves the inertias at zero.
        /// </summary>
        public SAPPointMass(double massTranslation)
            : base()
        {
            MassTranslation1 = MassTranslation2 = MassTranslation3 = massTranslation;
        }

        internal bool ApplyToPoint(SAP2000v1.cSapModel model, string ptName)
        {
            // Both factors are 1, so the values are sent as stored, even though translations are
            // multiplied by forceFactor and inertias by lengthFactor squared. Returns true when
            // SetMass returns 0.
            double lengthFactor = 1;
            double forceFactor = 1;
            double length = lengthFactor * lengthFactor;
            double[] mass = { MassTranslation1 * forceFactor, MassTranslation2 * forceFactor, MassTranslation3 * forceFactor, MassMomentInertia1 * length, MassMomentInertia2 * length, MassMomentInertia3 * length };
            return (model.PointObj.SetMass(ptName, ref mass, StructObj.ObjectItemType, LocalCoordinates, true) == 0);
        }
        public override string ToString()
        {
            return "Translation1=" + MassTranslation1.ToString() + " Translation2=" + MassTranslation2.ToString() + " Translation3=" + MassTranslation3.ToString() + " MomentInertia1=" + MassMomentInertia1.ToString() + " MomentInertia2=" + MassMomentInertia2.ToString() + " MomentInertia3=" + MassMomentInertia3.ToString() + (LocalCoordinates ? " LocalCoordinates" : " GlobalCoordinates");
        }
    }
}
