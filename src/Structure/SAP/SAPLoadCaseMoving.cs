/*
 * Sends a moving-load case to SAP2000 in stages that all key on Name. SetCase creates the case,
 * SetLoads sends one row per applied vehicle load, SetMultiLaneSF sends the multi-path scale
 * factors, and SetLanesLoaded then assigns paths to each load. Rows are matched to their paths by
 * position, so the order of AppliedLoads decides which paths each vehicle uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Load case defining moving load and load pattern to define behaviour of moving load
    /// </summary>
    public class SAPLoadCaseMoving : SAPLoadCase
    {
        internal List<SAPMovingLoadApplied> AppliedLoads = new List<SAPMovingLoadApplied>();
        internal List<double> MultiPathScaleFactors = new List<double>();

        public SAPLoadCaseMoving() {}
        /// <summary>
        /// AddRange copies the list contents into the case's own lists, so later adds or removes on
        /// the caller's lists do not change the case, though the items themselves are shared.
        /// </summary>
        public SAPLoadCaseMoving(string name, List<SAPMovingLoadApplied> appliedLoads, List<double> multiPathScaleFactors) : base(name)
        {
            AppliedLoads.AddRange(appliedLoads);
            MultiPathScaleFactors.AddRange(multiPathScaleFactors);
        }
        public override string ToString()
        {
            return "MVL (" + Name.Replace("DEFAULT_MOVLOAD", "") + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseMovingLoad x = Model.LoadCases.Moving;
            x.SetCase(Name);
            string[] loadnm = new string[AppliedLoads.Count];
            // ldd and ldl carry MinPaths and MaxPaths, widened from int to double.
            double[] sf = new double[AppliedLoads.Count], ldd = new double[AppliedLoads.Count], ldl = new double[AppliedLoads.Count];
            for (int i = 0; i < AppliedLoads.Count; i++)
            {
                SAPMovingLoadApplied app = AppliedLoads[i];
                // Vehicle must be set on every applied load, because its Name is read here.
                loadnm[i] = app.Vehicle.Name;
                sf[i] = app.ScaleFactor; ldd[i] = app.MinPaths; ldl[i] = app.MaxPaths;
            }  
            x.SetLoads(Name, AppliedLoads.Count, ref loadnm, ref sf, ref ldd, ref ldl);

            double[] sc = MultiPathScaleFactors.ToArray();
            x.SetMultiLaneSF(Name, MultiPathScaleFactors.Count, ref sc);
            // Loads are addressed by 1-based position, so AppliedLoads[2] is sent as load 3. A
            // load with no paths gets no SetLanesLoaded call.
            for(int i=0; i < AppliedLoads.Count; i++)
            {
                SAPMovingLoadApplied app = AppliedLoads[i];
                if (app.LoadedPaths.Count > 0)
                {
                    string[] path = app.LoadedPaths.Select(y => y.Name).ToArray();
                    x.SetLanesLoaded(Name, i + 1, app.LoadedPaths.Count, ref path);
                }
            }
            return true;
        }

        /// <summary>
        /// One vehicle row of the moving case. ScaleFactor defaults to 1, MinPaths and MaxPaths
        /// default to 0, and LoadedPaths starts empty.
        /// </summary>
        public class SAPMovingLoadApplied
        {
            internal SAPVehicle Vehicle;
            internal int MinPaths, MaxPaths;
            internal List<SAPMovingLoadPath> LoadedPaths = new List<SAPMovingLoadPath>();
            internal double ScaleFactor = 1;
            public SAPMovingLoadApplied() {}
            public SAPMovingLoadApplied(SAPVehicle vehicle, List<SAPMovingLoadPath> loadedPaths, double scaleFactor, int minPaths, int maxPaths)
            {
                Vehicle = vehicle;
                LoadedPaths.AddRange(loadedPaths);
                ScaleFactor = scaleFactor; MinPaths = minPaths; MaxPaths = maxPaths;
            }
        }
    }
}
