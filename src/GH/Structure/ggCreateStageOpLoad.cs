/*
 * Grasshopper component that turns a group and a list of load patterns into one
 * staged-construction load operation per pattern. Scale factors are matched to patterns by index,
 * and missing ones are filled with 1. The Load if New flag chooses between a load-if-new and a
 * plain uniform load type for every operation. Operations are output as a list of
 * GH_StructStageOperation wrappers.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using Rhino.Geometry;

using GH_IO.Serialization;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateStageOpLoad : ggGHCompStructureElement
    {
        public ggCreateStageOpLoad()
          : base(ggGH.mPref + "CreateStageOpLoad", "ggStOpLoad", "Create a Stage Operation which adds load patterns to a Staged Construction Load Case Stage")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "R", "Group of Objects to Assign Frame property at a particalur stage. This is set to none by default", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load Patterns", "P", "Frame property to assign at given structural stage", GH_ParamAccess.list);
            pManager.AddNumberParameter("Scale Factors", "A", "Optional update age of property at stage", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Load if New", "L", "True/False. Load Objects will apply the specified loading to all objects in the specified group, regardless of whether or not they were added in the current stage. Load Objects if New (True) will only load objects which are in the specified group and were added in the current stage.", GH_ParamAccess.item, false);
            // Scale factors and the flag are optional; missing factors become 1 and the flag
            // defaults to false.
            pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<SAPStageOperation> opers = new List<SAPStageOperation>();

            GH_List gl = new GH_List();
            List<GH_LoadCase> gnls = new List<GH_LoadCase>();
            List<double> sfs = new List<double>();
            bool load = false;
            string name = "ALL";
            // With no group the component produces no output.
            if (DA.GetData(0, ref gl))
            {
                name = "";
                name = gl.Value.Name;
                // Without any load patterns opers stays empty, and an empty list is still output
                // below.
                if (DA.GetDataList(1, gnls))
                {
                    DA.GetDataList(2, sfs);
                    DA.GetData(3, ref load);
                    // Both lists are sized to the pattern count, because exactly one factor is
                    // kept per pattern.
                    List<SAPLoadPattern> sls = new List<SAPLoadPattern>(gnls.Count);
                    List<double> sf = new List<double>(gnls.Count);
                    // Pairs each pattern with the factor at the same index: three patterns with
                    // factors [2.0] give [2.0, 1, 1]. Factors beyond the pattern count are
                    // ignored.
                    for (int i = 0; i < gnls.Count; i++)
                    {
                        sls.Add(gnls[i].Value);
                        if (i < sfs.Count)
                            sf.Add(sfs[i]);
                        else
                            sf.Add(1);
                    }

                    for (int i = 0; i < sls.Count; i++)
                    {
                        SAPLoadPattern lc = sls[i];
                        SAPStageOperation oper = new SAPStageOperation();
                        // True selects LoadIfNewUniform, per the L description loading only group
                        // members added in the current stage. False selects LoadUniform, which
                        // loads every member of the group.
                        if (load)
                            oper = new SAPStageOperation(SAPStageOperationType.LoadIfNewUniform, SAPStageOperation.ObjectType.Group, name, SAPStageOperation.LoadType.LoadPattern, lc, sf[i]);
                        else
                            oper = new SAPStageOperation(SAPStageOperationType.LoadUniform, SAPStageOperation.ObjectType.Group, name, SAPStageOperation.LoadType.LoadPattern, lc, sf[i]);
                        opers.Add(oper);
                    }
                }
                // Each operation gets its own wrapper, and the output order follows the order of
                // the load patterns.
                DA.SetDataList(0, new List<GH_StructStageOperation>(opers.ConvertAll(x => new GH_StructStageOperation(x))));
            }
        }


        /// <summary>
        /// Overridden to call the base ClearData so previous output is cleared.
        /// </summary>
        public override void ClearData()
        {
            base.ClearData();
        }
        public override bool Write(GH_IWriter writer)
        {            
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{8E0B295B-3E57-4FE1-8079-F66141644970}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mTribLoad; } }
    }
}
