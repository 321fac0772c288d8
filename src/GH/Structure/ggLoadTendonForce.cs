/*
 * Grasshopper components that build structural loads and joint patterns: tendon force or stress
 * loads, cable target forces, named joint patterns, joint patterns defined by a linear function of
 * X, Y and Z, and area strain loads. Each SolveInstance reads its inputs by index and scales force
 * and length values by the selected force unit factor and the CAD scale. It then passes them to
 * pelnoVan allocation methods, which return loads or patterns that carry IDs. Every component
 * records those IDs in mExistData as it outputs them, and ClearData passes the same IDs back to
 * pelnoVan before emptying the list. Where an element input may be a single element or an element
 * list, the allocation overload is chosen by the input's runtime type.
 */
using System;
using Grasshopper.Kernel;
using System.Collections.Generic;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.StructLoads;

using SAP = ZenviNia.Structure.SAP;
using StructLoads = ZenviNia.Structure.StructLoads;
using StructLists = ZenviNia.Structure.StructLists;
namespace ZenviNia.GH.Structure
{
    
    /// <summary>
    /// Creates one tendon load per tendon element from a target force or stress plus friction and
    /// loss settings, for a single beam or for every frame in an element list.
    /// </summary>
    public class fensaNoLoadTendonForce : ggGHComp
    {
        public fensaNoLoadTendonForce() : base(ggGH.mPref + "LoadTendonForce", "ggTF", "Set Target Tendon Forces or Stress for Tendon Element/s. ONE Load per Tendon Object", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
        /// <summary>
        /// quinary places the component in the fifth exposure group of its subcategory panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
    
    
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // The enum names are used twice: the integer input shows them in its description, and
            // setIntParameterWithEnum attaches them as choices, so the integer read in
            // SolveInstance is an enum value.
            string[] enumNames = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPJACKPOSITION));
            pManager.AddIntegerParameter("Jack Pos", "J", "Tendon Jack Position: " + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            // pManager[2] must be the Jack Pos parameter. The indices here and in SolveInstance
            // follow registration order, so inserting an input shifts every later index.
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, enumNames);
            pManager.AddNumberParameter("Force or Stress", "F", "The load value in Force [F] or Stress [F/L2]", GH_ParamAccess.item);
            enumNames = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPTENDONLOADTYPE));
            pManager.AddIntegerParameter("Load Type", "T", "Tendon Load Type: " + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, enumNames);

            // Picks kip when the active Rhino document uses imperial units and kN otherwise. This
            // choice sets the stress default scale below and the default of the Load Units input.
            Units.Force fuType = isActiveRhinoImperial() ? Units.Force.kip : Units.Force.kN;
            // Length scale to CAD units: it divides the per-length wobble default, multiplies the
            // anchorage length default, and enters maxStress squared.
            double fLU = GGRhino.GGRhino.mScaleToCAD;
            // The 0.22481 factor applies only when kip is the default unit. The result is divided
            // by the length scale twice because stress is per area. For example, with kN and
            // mScaleToCAD = 1000, maxStress = 1 / 1000 / 1000 = 1e-6.
            double maxStress = (fuType == Units.Force.kip ? 0.22481 : 1) / fLU / fLU;
            pManager.AddNumberParameter("Curvature Coeff", "C", "The curvature coefficient used when calculating friction losses.", GH_ParamAccess.item, 0.15);
            pManager.AddNumberParameter("Wobble Coeff", "W", "The wobble coefficient used when calculating friction losses. [1/L]", GH_ParamAccess.item, 0.00328 / fLU);
            pManager.AddNumberParameter("Loss Anchorage", "LA", "The anchorage set slip. [L]", GH_ParamAccess.item, 0.00635 * fLU);
            pManager.AddNumberParameter("Loss Shortening", "LS", "The tendon stress loss due to elastic shortening. [F/L2]", GH_ParamAccess.item, 0);
            // With kN and mScaleToCAD = 1000, the creep default is 34473.79 × 1e-6 ≈ 0.0345. The
            // shrinkage and relaxation defaults scale the same way.
            pManager.AddNumberParameter("Loss Creep", "LC", "The tendon stress loss due to creep. [F/L2]", GH_ParamAccess.item, 34473.79*maxStress);
            pManager.AddNumberParameter("Loss Shrinkage", "LS", "The tendon stress loss due to shrinkage. [F/L2]", GH_ParamAccess.item, 48263.31 * maxStress);
            pManager.AddNumberParameter("Loss Steel Relax", "LS", "The tendon stress loss due to tendon steel relaxation. [F/L2]", GH_ParamAccess.item, 34473.79 * maxStress);
            enumNames = Enum.GetNames(typeof(Units.Force));
            // The default index is the enum value of fuType, so the unit shown at first agrees
            // with the unit used to scale the loss defaults above.
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item, (int)fuType);
            // pManager[12] is Load Units, the thirteenth input; see the index note at Jack Pos.
            ggGHBasic.setIntParameterWithEnum(pManager[12] as Param_Integer, enumNames);

            
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Declared as a list because an element list input yields one load per frame; a single
            // beam still produces one item.
            pManager.AddGenericParameter("Tendon Force", "L", "Tendon Force",  GH_ParamAccess.list);
        }
        /// <summary>
        /// Nothing is produced unless the pattern, the element input and the force or stress value
        /// are all supplied. The other inputs fall back to their defaults, or to zero.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase pattern = null;
            if (DA.GetData(0, ref pattern) && DA.GetData(1, ref goo))
            {
                // Holds the Force or Stress input despite its name. Below, it is scaled by either
                // the stress factor or the force factor, depending on the load type.
                double gravCoeff = 0;
                if (DA.GetData(3, ref gravCoeff))
                {
                    ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPJACKPOSITION jackPos = 0;
                    int ik = 0;
                    // If GetData fails, ik stays 0, so jackPos keeps enum value 0.
                    DA.GetData(2, ref ik);
                    try { jackPos = (ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPJACKPOSITION)ik; }
                    catch (Exception) { }

                    ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPTENDONLOADTYPE pType = 0;
                    int ik2 = 0;
                    DA.GetData(4, ref ik2);
                    try { pType = (ZenviNia.Structure.SAP.SAPLoadTendonForce.SAPTENDONLOADTYPE)ik2; }
                    catch (Exception) { }
                    double curveCoeff = 0, wobbleCoeff = 0,LossAnchorage = 0, LossShortening = 0, LossCreep = 0, LossShrinkage = 0, LossSteel = 0;
                    DA.GetData(5, ref curveCoeff);
                    DA.GetData(6, ref wobbleCoeff);
                    DA.GetData(7, ref LossAnchorage);
                    DA.GetData(8, ref LossShortening);
                    DA.GetData(9, ref LossCreep);
                    DA.GetData(10, ref LossShrinkage);
                    DA.GetData(11, ref LossSteel);

                    // kN is the fallback only if the unit input yields nothing. The input itself
                    // defaults to the Rhino-dependent unit chosen at registration.
                    ZenviNia.Structure.Units.Force fuType = ZenviNia.Structure.Units.Force.kN;
                    int ik3 = 0;
                    DA.GetData(12, ref ik3);
                    try { fuType = (Units.Force)ik3; }
                    catch (Exception) { }
                    // N keeps a factor of 1 without calling getForceUnitFactor; every other unit
                    // takes its factor from that method.
                    double fFactor = 1;
                    if (fuType != Units.Force.N)
                        fFactor = ZenviNia.Structure.Units.getForceUnitFactor(fuType);
                    double scaleFromCAD = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
                    // Stress scale: the force factor is divided out once and the CAD scale twice,
                    // because stress is per area. Example: fFactor = 2 and scaleFromCAD = 0.5 give
                    // maxLoad = 1 / 2 / 0.25 = 2.
                    double maxLoad = 1 / fFactor / scaleFromCAD/ scaleFromCAD;
                    // Each attribute is scaled by its dimension. Curvature passes as is, wobble
                    // (per length) is divided by scaleFromCAD, anchorage slip (a length) is
                    // multiplied by it, and the four stress losses are multiplied by maxLoad.
                    ZenviNia.Structure.SAP.SAPTendonForceAtts atts = new ZenviNia.Structure.SAP.SAPTendonForceAtts(curveCoeff, wobbleCoeff * (1/ scaleFromCAD), LossAnchorage * scaleFromCAD, LossShortening * maxLoad, LossCreep * maxLoad, LossShrinkage * maxLoad, LossSteel * maxLoad);
                
                    // An element list is tried first. A GH_List whose value is not a StructList
                    // falls through to the beam test and then to the error.
                    GH_List list = goo as GH_List;
                    if (list != null)
                    {
                        StructLists.StructList gsa = list.Value as StructLists.StructList;
                        if (gsa != null)
                        {
                            // A list with no frame IDs stops here with an error and no output.
                            if (gsa.mFrameIds.Count == 0)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List " + gsa.Name + " does not contain frames");
                                return;
                            }
                            // TENDONSTRESS values take the per-area factor maxLoad; any other load
                            // type is treated as a force and only divided by fFactor.
                            List<StructLoad> loads = pelnoVan.allocateLoadTendonForce(gsa, pattern.Value, jackPos, pType, gravCoeff * (pType == SAP.SAPLoadTendonForce.SAPTENDONLOADTYPE.TENDONSTRESS ? maxLoad: 1 / fFactor), atts, true);
                            List<GH_StructLoad> ghList = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {
                                // Each allocated load ID is recorded so that ClearData can release
                                // it when the component recomputes or is cleared.
                                mExistData.Add(loads[i].ID);
                                ghList.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, ghList);
                            return;
                        }
                    }
                    GH_Beam curve = goo as GH_Beam;
                    // A beam that is not valid is skipped and reaches the same error as an
                    // unsupported input type.
                    if(curve is not null && curve.IsValid)
                    {
                        // Uses the same scaling as the list branch; a single beam yields one load.
                        StructLoads.StructLoad load = pelnoVan.allocateLoadTendonForce(curve.Value, pattern.Value, jackPos, pType, gravCoeff * (pType == SAP.SAPLoadTendonForce.SAPTENDONLOADTYPE.TENDONSTRESS ? maxLoad : 1 / fFactor), atts, true);
                        GH_StructLoad ghload = new GH_StructLoad(load);
                        mExistData.Add(load.ID);
                        DA.SetData(0, ghload);
                        return;
                    }
                    // Reached when E is neither a StructList inside a GH_List nor a valid GH_Beam.
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary>
        /// Releases the loads allocated by earlier solutions. The IDs go to clearLoads before the
        /// list is emptied, since clearing first would lose them; base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary>
        /// The fixed GUID identifies the component in saved Grasshopper definitions, so changing it
        /// breaks existing files that use it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid(0x951d82b0,0x06CF,0x4482,0x98, 0xCE, 0xFB, 0xF3, 0x1B, 0x39, 0xA9, 0x54); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }       
    }

    
    /// <summary>
    /// Creates an axial target-force load at a relative position along each curve element, for one
    /// beam or for every frame of an element list.
    /// </summary>
    public class ggLoadTargetForce : ggGHComp
    {
        public ggLoadTargetForce() : base(ggGH.mPref + "LoadTargetForce", "ggTF", "Create Target Load for Curve Element/s. ***ONLY CABLE ELEMENT TYPE SUPPORTED*** contact support@vendor.example for further options", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

    
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // Target Force has no default, so the component produces nothing until it is connected
            // or set.
            pManager.AddNumberParameter("Target Force", "F", "This is the axial target force value", GH_ParamAccess.item);
            // rd is passed to the allocator exactly as read and defaults to 0.5, the midpoint.
            pManager.AddNumberParameter("Relative Dist", "D", "This is the relative distance along the cable object to the location where the target force value applies. The relative distance must be between 0 and 1, 0 <= RD <=1.", GH_ParamAccess.item, 0.5);
            // A dedicated force-unit parameter with persistent value 1, so the default unit is
            // enum value 1 of Units.Force. It is not derived from the Rhino units as in the tendon
            // component.
            ParameterForceUnit unit = new ParameterForceUnit();
            unit.SetPersistentData(1);
            ggGHBasic.setIntParameterWithEnum(unit, System.Enum.GetNames(typeof(Units.Force)));
            pManager.AddParameter(unit, "Load Units", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Curve Element Uniform Loads", "L", "Curve Elem Target Force", GH_ParamAccess.list);
        }
        /// <summary>
        /// Requires the pattern, the element and the target force. Relative distance and unit fall
        /// back to 0.5 and kN when their inputs yield nothing.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase pattern = null;
            if (DA.GetData(0, ref pattern) && DA.GetData(1, ref goo))
            {
                double load = 0;
                if (DA.GetData(2, ref load))
                {
                    double rd = 0.5;
                    DA.GetData(3, ref rd);

                    ZenviNia.Structure.Units.Force fuType = ZenviNia.Structure.Units.Force.kN;
                    int ik3 = 0;
                    // The cast runs only when the unit input yields a value; otherwise fuType
                    // stays kN.
                    if (DA.GetData(4, ref ik3))
                    {
                        try { fuType = (Units.Force)ik3; }
                        catch (Exception) { }
                    }
                    // Same factor rule as the tendon component: N keeps 1, and other units use
                    // getForceUnitFactor.
                    double fFactor = 1;
                    if (fuType != Units.Force.N)
                        fFactor = ZenviNia.Structure.Units.getForceUnitFactor(fuType);

                    GH_List list = goo as GH_List;
                    if (list != null)
                    {
                        StructLists.StructList gsa = list.Value as StructLists.StructList;
                        if (gsa != null)
                        {
                            if (gsa.mFrameIds.Count == 0)
                            {
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "List " + gsa.Name + " does not contain frames");
                                return;
                            }
                            // Only the force is scaled, by 1 / fFactor, with no length scaling.
                            // Example: a load of 10 with fFactor 2 passes 5.
                            List<StructLoads.StructLoad> loads = pelnoVan.allocateLoadBeamTargetForce(gsa, pattern.Value, load / fFactor, rd);
                            List<GH_StructLoad> ghList = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {
                                mExistData.Add(loads[i].ID);
                                ghList.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, ghList);
                            return;
                        }
                    }
                    GH_Beam curve = goo as GH_Beam;
                    // A beam that is not valid falls through to the type error.
                    if (curve is not null && curve.IsValid)
                    {
                        StructLoads.StructLoad load2 = pelnoVan.allocateLoadBeamTargetForce(curve.Value, pattern.Value, load / fFactor, rd);
                        GH_StructLoad ghload = new GH_StructLoad(load2);
                        mExistData.Add(load2.ID);
                        DA.SetData(0, ghload);
                        return;
                    }
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary>
        /// Passes the recorded IDs to clearLoads before emptying mExistData, in the same order as
        /// the tendon component.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid(0x4f4b74e0, 0x091b, 0x405d, 0xa0, 0x4b, 0x80, 0x56, 0x7f, 0x5b, 0x14, 0xb6); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }       
    }

    
    /// <summary>
    /// Allocates a named joint pattern and outputs it as a GH_JointPattern, which the XYZ and area
    /// strain components take as input.
    /// </summary>
    public class ggJointPattern : ggGHComp
    {
        public ggJointPattern() : base(ggGH.mPref + "JointPattern", "ggJP", "Create Joint Pattern", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("JointPattern", "P", "Joint Pattern", GH_ParamAccess.item);
        }
        /// <summary>
        /// With no name connected, nothing is allocated. Each solution allocates a fresh pattern
        /// and records its ID.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            if (DA.GetData(0, ref name))
            {
                ZenviNia.Structure.SAP.JointPattern gh = pelnoVan.allocateJointPattern(name);
                mExistData.Add(gh.ID);
                DA.SetData(0, new GH_JointPattern(gh));
            }
        }
        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("cd634abb-7c58-4fed-8c9a-134a4e1f18ef");
            }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return global::ZenviNia.Properties.Resources.TributoryLoad; }
        }
        /// <summary>
        /// Joint patterns are released one ID at a time through releaseJointPattern, while loads
        /// are cleared as a batch; the list is emptied afterwards.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseJointPattern(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }

    /// <summary>
    /// Builds a joint pattern whose values follow Value = Ax + By + Cz + D under the chosen
    /// restriction, for a named point group or for ALL.
    /// </summary>
    public class ggLoadJointPatternByXYZ : ggGHComp
    {
        public ggLoadJointPatternByXYZ() : base(ggGH.mPref + "LoadJointPatternByXYZ", "ggJPXYZ", "Create Joint Pattern By XYZ", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "G", "Default to ALL, Provide a point group for assignment", GH_ParamAccess.item);
            pManager.AddGenericParameter("JointPattern", "J", "Joint Pattern", GH_ParamAccess.item);
            pManager.AddNumberParameter("A", "A", "A in equation Value = Ax + By + Cz + D", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("B", "B", "B in equation Value = Ax + By + Cz + D", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("C", "C", "C in equation Value = Ax + By + Cz + D", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("D", "D", "D in equation Value = Ax + By + Cz + D", GH_ParamAccess.item, 0);
            string[] enumNames = Enum.GetNames(typeof(ZenviNia.Structure.SAP.JointPatternByXYZ.Restriction));
            pManager.AddIntegerParameter("Restriction", "R", "Restriction " + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, enumNames);
            // Only Group is optional. The coefficients and the restriction carry defaults, so in
            // practice only the joint pattern must be connected.
            pManager[0].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Falls back to the group name "ALL" when no group list is connected; otherwise the
            // list's own Name is used.
            string group = "ALL";
            GH_List goo0 = null;
            if (DA.GetData(0, ref goo0))
                group = goo0.Value.Name;

                GH_JointPattern goojoint = null;
                if (DA.GetData(1, ref goojoint))
                {
                    
                    double A = 0, B = 0, C = 0, D = 0;
                    // A to D default to 0, so with nothing connected the pattern is the constant
                    // 0.
                    if (DA.GetData(2, ref A) && DA.GetData(3, ref B) && DA.GetData(4, ref C) && DA.GetData(5, ref D))
                    {
                        int i0 = 0;
                        ZenviNia.Structure.SAP.JointPatternByXYZ.Restriction restriction = 0;
                        // restriction stays at enum value 0 if the input yields nothing.
                        if (DA.GetData(6, ref i0))
                        {
                            try { restriction = (ZenviNia.Structure.SAP.JointPatternByXYZ.Restriction)i0; }
                            catch { }
                        }
                        // The object is built here with 0 as its first argument and handed to
                        // allocateJointPatternByXYZ, which returns an integer cookie.
                        ZenviNia.Structure.SAP.JointPatternByXYZ gh = new ZenviNia.Structure.SAP.JointPatternByXYZ(0, group, goojoint.Value, A, B, C, D, restriction);
                        int cookie = pelnoVan.allocateJointPatternByXYZ(gh);
                        DA.SetData(0, new GH_StructObj(gh));
                        // The cookie, not an object ID, is what ClearData later passes to
                        // releasePatternByXYZ.
                        mExistData.Add(cookie);
                    }

                }
        }
        /// <summary>
        /// Releases all recorded cookies as one batch, then empties the list.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.releasePatternByXYZ(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("34dcfb0f-6dbd-4090-8045-d8d52ac8f0ee"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
    }

    /// <summary>
    /// Creates area strain loads for one area, one finite element or an element list, with an
    /// optional joint pattern passed by name.
    /// </summary>
    public class ggLoadAreaStrain : ggGHComp
    {
        public ggLoadAreaStrain() : base(ggGH.mPref + "LoadAreaStrain", "ggAS", "Create Pressure Loads for Area Strain", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Areas", "A", "Loaded Areas", GH_ParamAccess.item);
            pManager.AddNumberParameter("Strain", "S", "Strain", GH_ParamAccess.item);
            string[] enumNames = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPLoadAreaStrain.Component));
            // Unlike the other enum inputs in this file, Component has no default, so it must be
            // supplied before any load is made.
            pManager.AddIntegerParameter("Component", "C", "Component " + ggGHBasic.summarizeEnum(enumNames), GH_ParamAccess.item);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, enumNames);
            pManager.AddGenericParameter("JointPattern", "P", "JointPattern", GH_ParamAccess.item);
            // The joint pattern is the only optional input; when it is absent, an empty pattern
            // name is passed to the allocator.
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Area Strain", "S", "Area Strain", GH_ParamAccess.list);
        }

        /// <summary>
        /// Requires the load case, element, strain and component. If any of them is missing, the
        /// method returns without output or message.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase pattern = null;
            if (DA.GetData(0, ref pattern) && DA.GetData(1, ref goo))
            {
                double strain = 0;
                if (DA.GetData(2, ref strain))
                {
                    int i0 = 0;
                    ZenviNia.Structure.SAP.SAPLoadAreaStrain.Component mComp = 0;
                    if (DA.GetData(3, ref i0))
                    {
                        try { mComp = (ZenviNia.Structure.SAP.SAPLoadAreaStrain.Component)i0; }
                        catch { }

                        string pattternName = "";
                        GH_JointPattern goo0 = null;
                        // Only the pattern's Name is passed on, not the pattern object.
                        if (DA.GetData(4, ref goo0))
                        {
                            pattternName = goo0.Value.Name;
                        }


                        // Any GH_List goes to the list overload with its Value cast to StructList.
                        // Every returned load is output and has its ID recorded.
                        GH_List list = goo as GH_List;
                        if (list != null)
                        {
                            List<ZenviNia.Structure.StructLoads.StructLoad> loads = pelnoVan.allocateLoad2dStrain(list.Value as ZenviNia.Structure.StructLists.StructList, pattern.Value, mComp, strain, pattternName);
                            List<GH_StructLoad> ghList = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {
                                ghList.Add(new GH_StructLoad(loads[i]));
                                mExistData.Add(loads[i].ID);
                            }
                            DA.SetDataList(0, ghList);
                            return;
                        }
                        // A single area and a single finite element each yield one load, still
                        // output as a one-item list to match the list output parameter.
                        GH_SAPArea area = goo as GH_SAPArea;
                        if (area is not null)
                        {
                            ZenviNia.Structure.StructLoads.StructLoad load = pelnoVan.allocateLoad2dStrain(area.Value, pattern.Value, mComp, strain, pattternName);
                            mExistData.Add(load.ID);
                            DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(load) });
                            return;
                        }
                        GH_FiniteElem elem = goo as GH_FiniteElem;
                        if (elem is not null)
                        {
                            ZenviNia.Structure.StructLoads.StructLoad load = pelnoVan.allocateLoad2dStrain(elem.Value, pattern.Value, mComp, strain, pattternName);
                            mExistData.Add(load.ID);
                            DA.SetDataList(0, new List<GH_StructLoad>() { new GH_StructLoad(load) });
                            return;
                        }
                        // Reached when the element input is none of GH_List, GH_SAPArea or
                        // GH_FiniteElem.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
                    }
                    return;
                }
            }

        }
        /// <summary>
        /// Same release order as the other load components: clearLoads with the recorded IDs, then
        /// an empty list, then base.ClearData.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("008bf307-881a-41db-80a4-43a63aa93a6c"); } }
        protected override System.Drawing.Bitmap Icon { get { return global::ZenviNia.Properties.Resources.TributoryLoad; } }
    }
}
