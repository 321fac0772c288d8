/*
 * Imports from the attached analysis program when enabled, by passing an empty path to
 * ggKarambaAdapter.import, which sets outputs 0 to 6 itself.
 */
using System;
using Grasshopper.Kernel;

namespace ZenviNia
{
    public partial class ggGHImportKaramba
    {
        // Reads the model of the attached analysis program instance.
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool enabled = false;
                if (!DA.GetData(0, ref enabled) || !enabled)
                    return;
                mEnabled = true;
                // A failed Karamba compatibility check returns its reason before any output is
                // set, and that reason becomes a warning.
                string log = ggKarambaAdapter.import(DA, "");
                if (log.Length > 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, log);
            }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, e.Message); }
        }
    }
}
