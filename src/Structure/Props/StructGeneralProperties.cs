namespace ZenviNia.Structure.Props
{
    // A general section known by all its properties: besides those of the base, the elastic and
    // plastic moduli and radii of gyration as given (about the local 2 and 3 axes).
    public class StructGeneralProperties : StructBaseProperties
    {
        internal double S22, S33, Z22, Z33, R22, R33;

        public StructGeneralProperties(string name, double depth, double width, double area, double shearArea2, double shearArea3, double torsion, double i22, double i33, double s22, double s33, double z22, double z33, double r22, double r33)
            : base(name, area, i33, i22, torsion, shearArea2, shearArea3)
        {
            mh = depth; mb = width;
            S22 = s22; S33 = s33; Z22 = z22; Z33 = z33; R22 = r22; R33 = r33;
        }
        // Lengths scale with the length factor, areas with its square, moduli with its cube and
        // inertias with its fourth power.
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double s = opt.ScaleFactor, s2 = s * s, s3 = s2 * s, s4 = s2 * s2;
            return model.PropFrame.SetGeneral(name, notes, mh * s, mb * s, A * s2, Asz * s2, Asy * s2, It * s4, Izz * s4, Iyy * s4, S22 * s3, S33 * s3, Z22 * s3, Z33 * s3, R22 * s, R33 * s, color, GUID, modifiers) == 0;
        }
    }
}
