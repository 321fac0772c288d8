/*
 * Karamba export component that works like the current one: enable, model, independent flag and
 * IFC export. It has no material mapping input, so exportToSAP gets null and writes no map file.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Ifc;

namespace ZenviNia
{
    public partial class ggGHExportKarambaSS2_OBSOLETE
    {
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool enabled = false;
                IGH_Goo model = null;
                DA.GetData(1, ref model);
                // Kept for the IFC export menu items.
                mKarambaModel = model as IGH_GeometricGoo;
                // The model is already stored at this point, so IFC export works while export to
                // the analysis program is switched off.
                if (!DA.GetData(0, ref enabled) || !enabled || model == null)
                    return;
                mEnabled = true;
                bool independent = true;
                DA.GetData(2, ref independent);
                DA.SetData(0, ggKarambaAdapter.exportToSAP(model, independent, null));
            }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, e.Message); }
        }
        private void ExportToIFC(ReleaseVersion release)
        {
            // An empty log means the file was written or the save dialog was cancelled.
            string log = ggKarambaAdapter.exportToIFC(mKarambaModel, release);
            if (log.Length > 0)
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, log);
        }
    }
}
