using System.Collections.Generic;
using System.IO;
using Grasshopper.Kernel;
using ZenviNia.Ifc;

namespace ZenviNia
{
    /// <summary>
    /// Runs the Karamba jobs through the adapter of the detected Karamba version. This build holds
    /// one adapter, ggKaramba, for the version detection calls Penultimate (v3_0).
    /// </summary>
    internal static class ggKarambaAdapter
    {
        // "" when the adapter serves the detected Karamba, else the reason it does not.
        internal static string check()
        {
            string log = "";
            KarambaReference reference = ggKarambaDetect.CheckKaramba(ref log);
            if (reference == KarambaReference.Penultimate || reference == KarambaReference.None)
                return log;
            return "Incompatible Karamba Installed " + ggKarambaDetect.getKarambaVersion(ref log).ToString() + ", please contact support@zenvinia.com";
        }
        // Karamba model to the analysis program; the mapping lines are handed over as a file.
        internal static string exportToSAP(object model, bool independent, List<string> materialMapping)
        {
            string log = check();
            if (log.Length > 0)
                return log;
            string mapFile = "";
            if (materialMapping != null && materialMapping.Count > 0)
            {
                mapFile = Path.GetTempFileName();
                File.WriteAllLines(mapFile, materialMapping);
            }
            if (!ggKaramba.exportFromKaramba(model, independent, mapFile, ref log) && string.IsNullOrEmpty(log))
                log = "Karamba model not exported";
            return log;
        }
        // Karamba model to an IFC file of the release, at a path asked for; "" when written or cancelled.
        internal static string exportToIFC(object model, ReleaseVersion release)
        {
            string log = check();
            if (log.Length > 0)
                return log;
            if (model == null)
                return "No Karamba model";
            string path = UtilityIFC.SeekSavePath();
            if (string.IsNullOrEmpty(path))
                return "";
            DatabaseIfc db = ggKaramba.exportKaramba(model, new ExportOptions() { IFC4 = release != ReleaseVersion.IFC2x3 });
            return db.WriteFile(path) ? "" : "Could not write " + path;
        }
        // Analysis model (the attached instance for "") to Karamba objects, set as outputs 0 to 6.
        internal static string import(IGH_DataAccess DA, string path)
        {
            string log = check();
            if (log.Length > 0)
                return log;
            ggKarambaModel model = ggKaramba.importKaramba(path);
            DA.SetDataList(0, model.mPoints);
            DA.SetDataList(1, model.mElements);
            DA.SetDataList(2, model.mSupports);
            DA.SetDataList(3, model.mLoads);
            DA.SetDataList(4, model.mSections);
            DA.SetDataList(5, model.mMaterials);
            DA.SetDataList(6, model.mJoints);
            return "";
        }
    }
}
