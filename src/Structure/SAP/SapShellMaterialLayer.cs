/*
 * Plain data for one layer of a layered shell, held in public fields with defaults. A layer is
 * filled either field by field after the empty constructor or through the second constructor with
 * its name, distance, thickness and material.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// One layer of a layered shell: its position and thickness, material and the behaviour of
    /// each stress component.
    /// </summary>
    public class SapShellMaterialLayer
    {
        /// <summary>
        /// ShellType numbers from 1 and MaterialBehaviour from 0, so the two enums' values don't
        /// line up with each other.
        /// </summary>
        public enum ShellType { Membrane = 1, Plate = 2, Shell = 3 }
        public enum MaterialBehaviour { Linear = 0, Nonlinear = 1, Inactive = 2 }
        public string Name = "";
        public double Distance = 0;
        public double Thickness = 0;
        public string Material = "";
        public ShellType Type = ShellType.Shell;
        public int NumIntegrationPoints = 1;
        public double MaterialAngle = 0;
        public bool Directional = true;
        public MaterialBehaviour S11 = MaterialBehaviour.Linear;
        public MaterialBehaviour S22 = MaterialBehaviour.Linear;
        public MaterialBehaviour S12 = MaterialBehaviour.Linear;

        public SapShellMaterialLayer() { }
        /// <summary>
        /// Sets only the four identifying values; the layer stays a Shell with one integration
        /// point, angle 0, directional, and all three stress components linear.
        /// </summary>
        public SapShellMaterialLayer(string name, double distance, double thickness, string material)
        {
            Name = name;
            Distance = distance;
            Thickness = thickness;
            Material = material;
        }
        public override string ToString()
        {
            // Distance, type and behaviours are left out of the label, so two layers differing
            // only in those print alike.
            return "Layer " + Name + " " + Material + " t=" + Thickness.ToString(ggBasic.niDOT);
        }
    }
}
