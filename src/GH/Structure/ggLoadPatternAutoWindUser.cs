/*
 * Combines a list of user wind loads, such as those output by the AutoWindUserLoad component, into
 * one SAPLoadPatternAutoWindUser named by the first input, and outputs it as GH_LoadCase. Both the
 * name and the load list must arrive before anything is built. Like the other pattern components,
 * it registers each pattern with ZenviNia.pelnoVan.allocateLoadCase, keeps the ID in mExistData
 * and releases it in ClearData.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggLoadPatternAutoWindUser : ZenviNia.GH.ggGHComp
    {
        public ggLoadPatternAutoWindUser() : base(ggGH.mPref + "LoadPatternAutoWindUser", "ggLPASUser", "Create Load Pattern AutoWind Based on User Load Input Loadsets", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loads", "L", "Loads to define the Load Pattern", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("LoadPattern", "P", "Structural Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if(DA.GetData(0,ref name))
            {
                List<GH_UserWindLoad> loads = new List<GH_UserWindLoad>(); 
                if(DA.GetDataList(1, loads))
                {
                    // ConvertAll unwraps each GH_UserWindLoad to its Value, keeping the list order
                    // of the input.
                    SAPLoadPatternAutoWindUser pattern = new SAPLoadPatternAutoWindUser(0, name, loads.ConvertAll(x => x.Value));
                    GH_LoadCase gh = new GH_LoadCase(pattern);
                    DA.SetData(0, gh);
                    ZenviNia.pelnoVan.allocateLoadCase(pattern);mExistData.Add(pattern.ID);
                }
            }
        }
        public override Guid ComponentGuid => new Guid("c9e92594-578d-4fd5-b848-42e53163d4a4");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
        public override void ClearData() {
            // Releases every pattern allocated since the last clear before emptying the list.
            for (int i = 0; i < mExistData.Count; i++) ZenviNia.pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
