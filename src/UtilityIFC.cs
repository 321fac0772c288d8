using System.Windows.Forms;

namespace ZenviNia
{
    internal static class UtilityIFC
    {
        /// <summary>
        /// Asks for the IFC file to write; "" when cancelled or when there is no window to ask in.
        /// </summary>
        internal static string SeekSavePath()
        {
            if (Rhino.RhinoApp.IsRunningHeadless)
                return "";
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "IFC (*.ifc)|*.ifc", DefaultExt = "ifc" })
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
        }
    }
}
