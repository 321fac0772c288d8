/*
 * Exports a Karamba model when the component is enabled and given a model, with the independent
 * flag fixed to true and no material mapping, and writes the log to output 0.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia
{
  public partial class ggGHExportKarambaSS_OBSOLETE
  {
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      try
      {
        bool enabled = false;
        IGH_Goo model = null;
        if (DA.GetData(0, ref enabled) && enabled && DA.GetData(1, ref model) && model != null)
          DA.SetData(0, ggKarambaAdapter.exportToSAP(model, true, null));
      }
      catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, e.Message); }
    }
  }
}
