/*
 * Reads the analysis model at the given path into Karamba objects. ggKarambaAdapter.import sets
 * outputs 0 to 6, and a non-empty log is shown as a warning.
 */
using System;
using Grasshopper.Kernel;

namespace ZenviNia
{
    public partial class ggGHImportKarambaFile
    {
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                string path = "";
                if (!DA.GetData(0, ref path) || string.IsNullOrEmpty(path))
                    return;
                string log = ggKarambaAdapter.import(DA, path);
                if (log.Length > 0)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, log);
            }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, e.Message); }
        }
    }
}
