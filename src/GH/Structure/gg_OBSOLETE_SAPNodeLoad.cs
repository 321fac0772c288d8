/*
 * Three Grasshopper components that attach loads to structural nodes: two create force and moment
 * loads in a load case, and one creates displacement loads. Each takes a load case plus either a
 * GH_List wrapping a StructList or a single GH_Node. It asks pelnoVan to allocate the load
 * objects, wraps each in GH_StructLoad for a list output and records every load ID in mExistData.
 * ClearData passes the recorded IDs to pelnoVan.clearLoads and empties the list, so loads from an
 * earlier solution are removed before the component solves again. The force components convert
 * vectors by a unit factor, and the displacement component scales by GGRhino.mScaleFromCAD.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Point force and moment component shown on the toolbar. It adds a Global toggle that can mark
    /// the created loads as local.
    /// </summary>
    public class ggLoadPoint : ggGHComp
    {
        public ggLoadPoint() : base(ggGH.mPref + "LoadPoint", "ggPL", "Create Point Load", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Points", "P", "Loaded structural point list or individual structural point", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Direction and Magnitude", "M", "Moment Direction and Magnitude", GH_ParamAccess.item);
            // The default unit index depends on whether the active Rhino document is imperial: 3
            // if it is, 1 otherwise.
            Units.Force defaultUnit = (Units.Force)(isActiveRhinoImperial() ? 3 : 1);
            string[] unitNames = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(unitNames), GH_ParamAccess.item, (int)defaultUnit);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, unitNames);
            pManager.AddBooleanParameter("Global", "G", "Global load if true, local if false", GH_ParamAccess.item, true);
            // Force and moment are each optional, but SolveInstance warns and stops when neither
            // is supplied.
            pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pointItem = null;
            GH_LoadCase loadCase = null;
            // Without a load case or a point item nothing is output and no message is raised.
            if (!DA.GetData(0, ref loadCase) || !DA.GetData(1, ref pointItem))
                return;
            // Unset vectors are invalid, so IsValid afterwards tells whether each optional vector
            // was actually supplied.
            Vector3d force = Vector3d.Unset;
            Vector3d moment = Vector3d.Unset;
            DA.GetData(2, ref force);
            DA.GetData(3, ref moment);
            if (!force.IsValid && !moment.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Force or moment vector should be defined!");
                return;
            }
            int unitIndex = 0;
            DA.GetData(4, ref unitIndex);
            // If the units input yields nothing, unitIndex stays 0 and that value is cast.
            Units.Force forceUnit = (Units.Force)1;
            try { forceUnit = (Units.Force)unitIndex; }
            catch (Exception) { }
            // Input already in N passes through unchanged. Otherwise, with a factor of 4, force
            // (0,0,-8) becomes (0,0,-2). For KIP or LB the moment is further multiplied by 0.3048,
            // so moment (4,0,0) becomes (0.3048,0,0).
            if (forceUnit != Units.Force.N)
            {
                double factor = Units.getForceUnitFactor(forceUnit);
                if (force.IsValid)
                    force /= factor;
                if (moment.IsValid)
                    moment = moment / factor * ((forceUnit == Units.Force.KIP) || (forceUnit == Units.Force.LB) ? 0.3048 : 1);
            }
            bool global = true;
            // Global defaults to true, meaning allocateLoadNode's setting is kept.
            DA.GetData(5, ref global);

            // A GH_List whose Value is not a StructList falls through to the node check, fails it
            // and ends at the final warning.
            GH_List ghList = pointItem as GH_List;
            if (ghList != null)
            {
                StructList list = ghList.Value as StructList;
                if (list != null)
                {
                    // An empty point list produces a warning and no output rather than an empty
                    // load list.
                    if (list.mPointIds.Count == 0)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "List " + list.Name + " does not contain points");
                        return;
                    }
                    // One call may return several loads for a list. Each one is wrapped and its ID
                    // recorded so ClearData can remove all of them.
                    List<StructLoadNode> listLoads = pelnoVan.allocateLoadNode(list, (StructLoadCase)loadCase.Value, force, moment, "");
                    List<GH_StructLoad> listResults = new List<GH_StructLoad>(listLoads.Count);
                    foreach (StructLoadNode nodeLoad in listLoads)
                    {
                        // The flag is only ever cleared here. When Global is true, mGlobal keeps
                        // whatever allocateLoadNode assigned.
                        if (!global)
                            nodeLoad.mGlobal = false;
                        mExistData.Add(nodeLoad.ID);
                        listResults.Add(new GH_StructLoad(nodeLoad));
                    }
                    DA.SetDataList(0, listResults);
                    return;
                }
            }
            GH_Node ghNode = pointItem as GH_Node;
            if (ghNode != null)
            {
                // A single node may also yield several loads, so the output is always a list.
                List<StructLoadNode> nodeLoads = pelnoVan.allocateLoadNode(ghNode.Value, (StructLoadCase)loadCase.Value, force, moment, "");
                List<GH_StructLoad> nodeResults = new List<GH_StructLoad>(nodeLoads.Count);
                foreach (StructLoadNode nodeLoad in nodeLoads)
                {
                    if (!global)
                        nodeLoad.mGlobal = false;
                    mExistData.Add(nodeLoad.ID);
                    nodeResults.Add(new GH_StructLoad(nodeLoad));
                }
                DA.SetDataList(0, nodeResults);
                return;
            }
            // Reached for any item that is neither a node nor a GH_List holding a StructList.
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input must be a structural node or an list of nodes");
        }
        public override void ClearData()
        {
            // All recorded IDs go to clearLoads in one call before the list is emptied.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// Grasshopper matches saved instances by this GUID, so changing it stops existing
        /// definitions from finding the component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("4532a26f-1343-4382-a169-5fa26ca128ac"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Hidden component with the same name and inputs as ggLoadPoint minus the Global toggle. Its
    /// loads keep whatever mGlobal allocateLoadNode gives them.
    /// </summary>
    public class ggLoadPoint_OBSOLETE : ggGHComp
    {
        public ggLoadPoint_OBSOLETE() : base(ggGH.mPref + "LoadPoint", "ggPL", "Create Point Load", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Direction and Magnitude", "M", "Moment Direction and Magnitude", GH_ParamAccess.item);
            Units.Force forceUnit = (Units.Force)(isActiveRhinoImperial() ? 3 : 1);
            string[] units = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Units", "U", "Units" + ggGHBasic.summarizeEnum(units), GH_ParamAccess.item, (int)forceUnit);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, units);
            pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo nodeItem = null;
            GH_LoadCase load = null;
            // Both the load case and the node item must be read, or the method ends silently.
            if (DA.GetData(0, ref load)&&DA.GetData(1, ref nodeItem))
            {
                Vector3d forceDir = Vector3d.Unset;
                Vector3d momentDir = Vector3d.Unset;
                DA.GetData(2, ref forceDir);
                DA.GetData(3, ref momentDir);
                if (!forceDir.IsValid && !momentDir.IsValid)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Force or moment vector should be defined!");
                    return;
                }
                int iUnit = 0;
                DA.GetData(4, ref iUnit);
                // The fallback index 1 is overwritten by the cast of iUnit, which is 0 when the
                // units input supplies nothing.
                Units.Force unit = (Units.Force)1;
                try { unit = (Units.Force)iUnit; }
                catch (Exception)
                {
                }
                // Same conversion as in ggLoadPoint: divide by the unit factor, with an extra
                // 0.3048 on moments for KIP and LB.
                if (unit != Units.Force.N)
                {
                    double dFactor = Units.getForceUnitFactor(unit);
                    if(forceDir.IsValid)
                        forceDir = forceDir / dFactor;
                    if (momentDir.IsValid)
                        momentDir = momentDir / dFactor * ((unit == Units.Force.KIP) || (unit == Units.Force.LB) ? 0.3048 : 1);
                }
                // When the GH_List's value is not a StructList, the else-if is skipped and control
                // reaches the warning below.
                if (nodeItem is GH_List)
                {
                    StructList list = (nodeItem as GH_List).Value as StructList;
                    if (list != null)
                    {
                        if (list.mPointIds.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "List " + list.Name + " does not contain points");
                            return;
                        }
                        // Every returned load's ID is recorded so ClearData can pass it to
                        // clearLoads.
                        List<StructLoadNode> loads = pelnoVan.allocateLoadNode(list, (StructLoadCase)load.Value, forceDir, momentDir, "");
                        List<GH_StructLoad> ghnodes = new List<GH_StructLoad>(loads.Count);
                        for (int i=0; i<loads.Count; i++)
                        {
                            mExistData.Add(loads[i].ID);
                            ghnodes.Add(new GH_StructLoad(loads[i]));
                        }
                        DA.SetDataList(0, ghnodes);
                        return;
                    }
                }
                else if (nodeItem is GH_Node)
                {
                    List<StructLoadNode> loads = pelnoVan.allocateLoadNode((nodeItem as GH_Node).Value, (StructLoadCase)load.Value, forceDir, momentDir, "");
                    List<GH_StructLoad> ghnodes = new List<GH_StructLoad>(loads.Count);
                    for (int i = 0; i < loads.Count; i++)
                    {
                        mExistData.Add(loads[i].ID);
                        ghnodes.Add(new GH_StructLoad(loads[i]));
                    }
                    DA.SetDataList(0, ghnodes);
                    return;
                }
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input must be a structural node or an list of nodes");
            }
        }
        /// <summary>
        /// Loads are cleared by ID before mExistData is emptied; the reverse order would leave them
        /// allocated.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{727AB9CE-AB2C-4F79-A6FF-80475939EE35}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Displacement load component for a node or a list of nodes. It has no units input, so the
    /// vector is scaled only by the CAD scale.
    /// </summary>
    public class ggLoadNodeDisp : ggGHComp
    {
        public ggLoadNodeDisp() : base(ggGH.mPref + "LoadPointDisplacment", "ggPDL", "Create Point Displacement Load, use settlement if node has restraint in applied direction", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
            pManager.AddGenericParameter("Point or List of Points", "P", "Point or List of Points", GH_ParamAccess.item);
            pManager.AddVectorParameter("Displacement", "D", "Vector representing Displacement Direction and Magnitude", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Displacement Loads", "D", "Displacement Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo nodeItem = null;
            GH_LoadCase load = null;
            // Load case and node item are both required. Otherwise nothing is output and no
            // message is shown.
            if (DA.GetData(0, ref load)&&DA.GetData(1, ref nodeItem))
            {
                Vector3d disp = Vector3d.Zero;
                // Zero is only the initial value. The displacement input is not optional, so
                // without it nothing is created.
                if (DA.GetData(2, ref disp))
                {
                    // Scaling happens once, before branching, so both node and list paths receive
                    // the same converted vector.
                    disp *= GGRhino.GGRhino.mScaleFromCAD;
                    if (nodeItem is GH_List)
                    {
                        // Unlike the force components, this list path has no empty-list check and
                        // passes the as-cast StructList straight to allocation.
                        List<StructLoad> loads = pelnoVan.allocateLoadNodeDisplacement((nodeItem as GH_List).Value as StructList, (StructLoadCase)load.Value, disp);
                        int iCount = loads.Count;
                        List<GH_StructLoad> ghnodes = new List<GH_StructLoad>(iCount);
                        for (int i = 0; i < iCount; i++)
                        {
                            mExistData.Add(loads[i].ID);
                            ghnodes.Add(new GH_StructLoad(loads[i]));
                        }
                        DA.SetDataList(0, ghnodes);
                        return;
                    }
                    else if (nodeItem is GH_Node)
                    {
                        // A single node can still produce several loads; every ID is recorded for
                        // ClearData.
                        List<StructLoad> loads = pelnoVan.allocateLoadNodeDisplacement((nodeItem as GH_Node).Value, (StructLoadCase)load.Value, disp);
                        int iCount = loads.Count;
                        List<GH_StructLoad> ghnodes = new List<GH_StructLoad>(iCount);
                        for (int i = 0; i < iCount; i++)
                        {
                            mExistData.Add(loads[i].ID);
                            ghnodes.Add(new GH_StructLoad(loads[i]));
                        }
                        DA.SetDataList(0, ghnodes);
                        return;
                    }
                    // Reached when the item is neither a GH_List nor a GH_Node.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input must be a node or list of nodes");
                }
            }    
        }
        public override void ClearData()
        {
            // Clears every load this component allocated, then resets the ID list and the base
            // data.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{b7a8342c-c852-4984-86d2-b3581bf80d7c}"); } }
    }
}
