/*
 * Wraps structural-analysis objects as Grasshopper data types and adds one hidden component that
 * runs the analysis from them. SolveInstance reads its inputs by index and turns load cases and
 * combinations into one flat list of cases. It bundles them with the global restraint and solver
 * options into SolveOptions, and combines the model path and the New Model flag into BakeOptions.
 * It then hands everything to pelnoVan.solve, which fills a nested result list and a log string
 * that become the two outputs. Each wrapper class holds one value, builds a default in its
 * parameterless constructor, and duplicates itself through a copy constructor. The four
 * standard-material wrappers save their enum member name under a "ReferenceData" chunk and parse
 * it back, falling back to a fixed default member.
 */
using System;
using Rhino;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// SolveInstance reads inputs by position 0 to 6, and RegisterInputParams sets flags by
    /// position too, so reordering or inserting inputs means updating every index in both methods.
    /// </summary>
    public class ggDesignSS2_OBSOLETE : ggGHSolveBase
    {
        public ggDesignSS2_OBSOLETE() : base(ggGH.mPref + "Solver", "ggD", "This component will execute Structural Analysis solution process, query results and execute design checks.  Advisable to have only one solver/design component per model and manage result extraction using list access in Grasshopper.", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while definitions that already
        /// contain it, matched by ComponentGuid, still load and run.
        /// </summary>
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return Grasshopper.Kernel.GH_Exposure.hidden; } }
        /// <summary>
        /// Registration order fixes the indices: 0 Enabled, 1 Model File, 2 New Model, 3 Load
        /// Cases, 4 Global Restraint, 5 Result Queries, 6 Solver Options, 7 Log.
        /// </summary>
        protected override void RegisterInputParams(Grasshopper.Kernel.GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", Grasshopper.Kernel.GH_ParamAccess.item, true);
            // The empty default means no file; SolveInstance accepts either an empty string or a
            // name ending in ".sdb".
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", Grasshopper.Kernel.GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("New Model", "N", "New Model", Grasshopper.Kernel.GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Structural Load Cases", "C", "Structural Load Case", Grasshopper.Kernel.GH_ParamAccess.list);
            // Persistent data gives the restraint input a value when nothing is wired to it, with
            // all six restraint flags false.
            ggParamNodeRestraint u = new ggParamNodeRestraint();
            u.SetPersistentData(new GH_NodeRestraint(new StructNodeRestraint(false, false, false, false, false, false)));
            pManager.AddParameter(u, "Global Node Restraint", "R", "Global Restraint", Grasshopper.Kernel.GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", Grasshopper.Kernel.GH_ParamAccess.list);
            // Indices 3 and 4 are the load cases and the global restraint; flattening means nested
            // trees reach SolveInstance as one list per solve, not one solve per branch.
            pManager[3].DataMapping = pManager[4].DataMapping = Grasshopper.Kernel.GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", Grasshopper.Kernel.GH_ParamAccess.item);
            // Index 6 is Solver Options; being optional, the component still runs without it, and
            // SolveInstance then keeps a default GH_SolverOptions.
            pManager[6].Optional = true;
            pManager.AddBooleanParameter("Log", "L", "Capture Log file", Grasshopper.Kernel.GH_ParamAccess.item, false);
        }
        /// <summary>
        /// Output 0 receives the result tree built from the nested result list, and output 1
        /// receives the solver log text.
        /// </summary>
        protected override void RegisterOutputParams(Grasshopper.Kernel.GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", Grasshopper.Kernel.GH_ParamAccess.list);
            pManager.AddTextParameter("Log", "L", "Log", Grasshopper.Kernel.GH_ParamAccess.item);
        }
        protected override void SolveInstance(Grasshopper.Kernel.IGH_DataAccess DA)
        {
            // inclShells is never changed here and is passed as true; inclBars is overwritten by
            // the New Model input and ends up as BakeOptions.NewFile.
            bool inclShells = true, inclBars = true;
            Grasshopper.Kernel.Types.GH_Boolean run = new Grasshopper.Kernel.Types.GH_Boolean(false);
            // Outer list filled by pelnoVan.solve; it becomes output 0 only when the solve
            // finishes without throwing.
            System.Collections.Generic.List<System.Collections.Generic.List<object>> res = new System.Collections.Generic.List<System.Collections.Generic.List<object>>();
            string log = "";
            // If input 0 has no data, GetData returns false and run keeps its false default, so a
            // missing Enabled value skips the solve.
            if (DA.GetData(0, ref run) && run.Value)
            {
                // mEnabled is only ever set to true here; nothing in this method sets it back to
                // false.
                mEnabled = true;
            }
            // Returning before any SetData call leaves both outputs without data for this
            // solution.
            if (!run.Value)
                return;
            try
            {
                string path = "";
                DA.GetData(1, ref path);
                // The path check is case-sensitive: "" and "model.sdb" pass, while "model.SDB" or
                // a bare folder name fails and stops the solve with an error.
                if (path != "" && !path.EndsWith(".sdb"))
                {
                    AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "File must have extension .sdb");
                    return;
                }
                // Index 2 is the New Model flag; its registered default is true.
                DA.GetData(2, ref inclBars);
                System.Collections.Generic.List<GH_LoadAggregate> loadCases = new System.Collections.Generic.List<GH_LoadAggregate>();
                System.Collections.Generic.List<ZenviNia.Structure.SAP.SAPLoadCase> cases = new System.Collections.Generic.List<ZenviNia.Structure.SAP.SAPLoadCase>();
                // GetDataList returns false when the input holds no data, so the analysis needs at
                // least one case or combination.
                if (!DA.GetDataList(3, loadCases))
                {
                    AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "No Load Cases/Combos to Analzye");
                    return;
                }
                // Order is kept and nothing is de-duplicated: case A followed by a combination
                // whose Cases() yields A and B gives the list A, A, B.
                for (int i = 0; i < loadCases.Count; i++)
                {
                    // An item that is not GH_AnalysisCase is taken to be a GH_LoadCaseCombo and
                    // expanded through its StructLoadCaseCombination.Cases().
                    if (loadCases[i] is GH_AnalysisCase c)
                        cases.Add((ZenviNia.Structure.SAP.SAPLoadCase)c.Value);
                    else
                    {
                        System.Collections.Generic.List<ZenviNia.Structure.SAP.SAPLoadCase> lc = ((loadCases[i] as GH_LoadCaseCombo).Value as ZenviNia.Structure.StructLoads.StructLoadCaseCombination).Cases();
                        cases.AddRange(lc);
                    }
                }
                GH_NodeRestraint restrBase = new GH_NodeRestraint();
                // If GetData fails, restrBase stays a default GH_NodeRestraint; the persistent
                // default set at registration normally supplies a value first.
                DA.GetData(4, ref restrBase);
                System.Collections.Generic.List<GH_ResultsExtract> queries = new System.Collections.Generic.List<GH_ResultsExtract>();
                DA.GetDataList(5, queries);
                // Capacity is preset to the query count; results keeps query order, and solve
                // receives it alongside res.
                System.Collections.Generic.List<ZenviNia.Structure.Results.ResultsExtract> results = new System.Collections.Generic.List<ZenviNia.Structure.Results.ResultsExtract>(queries.Count);
                for (int i = 0; i < queries.Count; i++)
                    results.Add(queries[i].Value);
                GH_SolverOptions opts = new GH_SolverOptions();
                // When the optional input is empty, opts stays the default SAPSolverOptions built
                // by the GH_SolverOptions constructor.
                DA.GetData(6, ref opts);
                // SolveOptions receives the unwrapped values, not the Grasshopper wrappers: the
                // flat case list, the restraint value and the solver options value.
                SolveOptions solveOpts = new SolveOptions(cases, restrBase.Value, opts.Value);
                // NewFile comes from the New Model input; DocumentPath is the already validated
                // path, which may be empty.
                StructureAnalysisModel.BakeOptions bakeOpts = new StructureAnalysisModel.BakeOptions() { NewFile = inclBars, DocumentPath = path };
                // solve receives bake settings, shell flag, a null argument, solve options and
                // queries; it adds rows to res and writes the log through the ref parameter.
                pelnoVan.solve(bakeOpts, inclShells, null, solveOpts, results, res, ref log);
            }
            catch (Exception e)
            {
                // Every exception from gathering inputs, solving or extracting ends here; the
                // message appends e.Message, and the early return discards any partial res and
                // log.
                AddRuntimeMessage(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  If you have closed SAP application, please restart Rhino/Grasshoper and retry.  Else please contact Sam for assistance " + e.Message);
                return;
            }
            // GH_ResultsExtract.convert turns the nested list into the data tree for output 0.
            DA.SetDataTree(0, GH_ResultsExtract.convert(res));
            DA.SetData(1, new Grasshopper.Kernel.Types.GH_String(log));
        }

        /// <summary>
        /// Adds nothing to serialization, so only the base class state is stored.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so changing it stops existing files
        /// from loading it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5B16E9BC-473D-4723-88D2-5ED277261986}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }

    /// <summary>
    /// Wraps a design section assignment; the default has empty name strings and the Steel
    /// material, and GetModification hands back the stored value unchanged.
    /// </summary>
    public class GH_ModifyDesignSection : Grasshopper.Kernel.Types.GH_Goo<DesignSectionAssignment>
    {
        public GH_ModifyDesignSection() : base() { Value = new DesignSectionAssignment("", "", ZenviNia.Structure.Design.SAPDesignCode.Material.Steel); }
        /// <summary>
        /// The copy constructor assigns the same Value to the new wrapper; Duplicate relies on it.
        /// </summary>
        public GH_ModifyDesignSection(GH_ModifyDesignSection a) : base() { Value = a.Value; }
        public GH_ModifyDesignSection(DesignSectionAssignment a) : base(a) { }
        public override string ToString()
        {
            // A null Value prints as an empty string instead of throwing.
            if (Value != null)
                return Value.ToString();
            return "";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_ModifyDesignSection(this);
        }
        /// <summary>
        /// IsValid is fixed at true without inspecting Value, so Grasshopper treats every instance
        /// as valid data.
        /// </summary>
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Design Section Assignment"; } }
        public override string TypeName { get { return "Design Section Assignment"; } }
        public DesignSectionAssignment GetModification()
        {
            return Value;
        }
    }
    /// <summary>
    /// Wraps a general model modification and exposes it through IGH_StructureModification, so
    /// consumers can take it and GH_ModificationDeleteFrame through the same interface.
    /// </summary>
    public class GH_Modification : Grasshopper.Kernel.Types.GH_Goo<ModifyModel>, IGH_StructureModification
    {
        /// <summary>
        /// The default is a SectionAssignmentByName with two empty strings, held under the
        /// ModifyModel type.
        /// </summary>
        public GH_Modification() : base() { Value = new SectionAssignmentByName("", ""); }
        public GH_Modification(GH_Modification a) : base() { Value = a.Value; }
        public GH_Modification(ModifyModel a) : base(a) { }
        public override string ToString()
        {
            if (Value != null)
                return Value.ToString();
            return "";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_Modification(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Modification"; } }
        public override string TypeName { get { return "Modification"; } }

        /// <summary>
        /// Returns the stored ModifyModel as is; returns null if Value is null.
        /// </summary>
        public ModifyModel GetModification()
        {
            return Value;
        }
    }
    /// <summary>
    /// Stores a DeleteFrameElement, but GetModification returns it as ModifyModel to satisfy
    /// IGH_StructureModification, the same shape GH_Modification returns.
    /// </summary>
    public class GH_ModificationDeleteFrame : Grasshopper.Kernel.Types.GH_Goo<DeleteFrameElement>, IGH_StructureModification
    {
        /// <summary>
        /// The default deletes the frame named by an empty string.
        /// </summary>
        public GH_ModificationDeleteFrame() : base() { Value = new DeleteFrameElement(""); }
        public GH_ModificationDeleteFrame(GH_ModificationDeleteFrame a) : base() { Value = a.Value; }
        public GH_ModificationDeleteFrame(DeleteFrameElement a) : base(a) { }
        public override string ToString()
        {
            // Same null guard as the other modification wrappers: a null Value prints as an empty
            // string.
            if (Value != null)
                return Value.ToString();
            return "";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_ModificationDeleteFrame(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Modify Delete Frame"; } }
        public override string TypeName { get { return "Modify Delete Frame"; } }
        public ModifyModel GetModification()
        {
            return Value;
        }
    }
    /// <summary>
    /// Wraps the frame AutoMesh settings; ToString hands text straight to Value with no null check,
    /// unlike the modification wrappers above.
    /// </summary>
    public class GH_AutoMesh : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPFrame.AutoMesh>
    {
        public GH_AutoMesh() : base() { Value = new ZenviNia.Structure.SAP.SAPFrame.AutoMesh(); }
        public GH_AutoMesh(GH_AutoMesh a) : base() { Value = a.Value; }
        public GH_AutoMesh(ZenviNia.Structure.SAP.SAPFrame.AutoMesh a) : base(a) { }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_AutoMesh(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame AutoMesh"; } }
        public override string TypeName { get { return "AutoMesh"; } }
    }

    /// <summary>
    /// Wraps one shell material layer; ToString prints a fixed label and never reads Value.
    /// </summary>
    public class GH_ShellMaterialLayer : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapShellMaterialLayer>
    {
        public GH_ShellMaterialLayer() : base() { Value = new ZenviNia.Structure.SAP.SapShellMaterialLayer(); }
        public GH_ShellMaterialLayer(GH_ShellMaterialLayer a) : base() { Value = a.Value; }
        public GH_ShellMaterialLayer(ZenviNia.Structure.SAP.SapShellMaterialLayer a) : base(a) { }
        public override string ToString()
        {
            return "Shell Property Material Layer";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_ShellMaterialLayer(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Shell Property Material Layer"; } }
        public override string TypeName { get { return "Shell Property Material Layer"; } }
    }
    /// <summary>
    /// Wraps frame lateral bracing; TypeDescription and TypeName differ only by the space, and
    /// ToString prints a fixed label.
    /// </summary>
    public class GH_LateralBracing : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPFrameLateralBracing>
    {
        public GH_LateralBracing() : base() { Value = new ZenviNia.Structure.SAP.SAPFrameLateralBracing(); }
        public GH_LateralBracing(GH_LateralBracing a) : base() { Value = a.Value; }
        public GH_LateralBracing(ZenviNia.Structure.SAP.SAPFrameLateralBracing a) : base(a) { }
        public override string ToString()
        {
            return "Frame Hinge Assignment";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_LateralBracing(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame Lateral Bracing"; } }
        public override string TypeName { get { return "FrameLateralBracing"; } }
    }
    /// <summary>
    /// Wraps a frame hinge assignment; the display strings are fixed and never read Value.
    /// </summary>
    public class GH_HingeAssign : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPHingeAssign>
    {
        public GH_HingeAssign() : base() { Value = new ZenviNia.Structure.SAP.SAPHingeAssign(); }
        public GH_HingeAssign(GH_HingeAssign a) : base() { Value = a.Value; }
        public GH_HingeAssign(ZenviNia.Structure.SAP.SAPHingeAssign a) : base(a) { }
        public override string ToString()
        {
            return "Frame Hinge Assignment";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeAssign(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame Hinge Assign"; } }
        public override string TypeName { get { return "FrameHingeAssign"; } }
    }
    /// <summary>
    /// Wraps fiber hinge data; ToString defers to Value, while the type names are fixed.
    /// </summary>
    public class GH_HingeFiberData : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPFiberHingeData>
    {
        public GH_HingeFiberData() : base() { Value = new ZenviNia.Structure.SAP.SAPFiberHingeData(); }
        public GH_HingeFiberData(GH_HingeFiberData a) : base() { Value = a.Value; }
        public GH_HingeFiberData(ZenviNia.Structure.SAP.SAPFiberHingeData a) : base(a) { }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeFiberData(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Hinge Fiber Data"; } }
        public override string TypeName { get { return "SAPFiberHingeData"; } }
    }
    /// <summary>
    /// Value is typed as the general non-interacting hinge control, and the default instance is the
    /// force-control variant assigned through that type.
    /// </summary>
    public class GH_HingeNonIteractingControl : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPNonInteractingHingeControl>
    {
        public GH_HingeNonIteractingControl() : base() { Value = new ZenviNia.Structure.SAP.SAPNonInteractingHingeForceControl(); }
        public GH_HingeNonIteractingControl(GH_HingeNonIteractingControl a) : base() { Value = a.Value; }
        public GH_HingeNonIteractingControl(ZenviNia.Structure.SAP.SAPNonInteractingHingeControl a) : base(a) { }
        public override string ToString()
        {
            return "NonInteractingUserHingeControlForce";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeNonIteractingControl(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "UserHingeControl"; } }
        public override string TypeName { get { return "UserHingeControl"; } }
    }
    /// <summary>
    /// Wraps the displacement-control parameters nested in
    /// SAPNonInteractingHingeDeformationControl; all display strings are fixed.
    /// </summary>
    public class GH_HingeNonIteractingDeformationPoints : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPDisplacementControlParams>
    {
        public GH_HingeNonIteractingDeformationPoints() : base() { Value = new ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPDisplacementControlParams(); }
        public GH_HingeNonIteractingDeformationPoints(GH_HingeNonIteractingDeformationPoints a) : base() { Value = a.Value; }
        public GH_HingeNonIteractingDeformationPoints(ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPDisplacementControlParams a) : base(a) { }
        public override string ToString()
        {
            return "NonInteractingUserHingeControlDeformationPoints";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeNonIteractingDeformationPoints(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "UserHingeDeformationPoints"; } }
        public override string TypeName { get { return "UserHingeDeformationPoints"; } }
    }
    /// <summary>
    /// Wraps the acceptance criteria nested in SAPNonInteractingHingeControl; all display strings
    /// are fixed.
    /// </summary>
    public class GH_HingeAcceptanceCriteria : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPNonInteractingHingeControl.SAPHingeAcceptanceCriteria>
    {
        public GH_HingeAcceptanceCriteria() : base() { Value = new ZenviNia.Structure.SAP.SAPNonInteractingHingeControl.SAPHingeAcceptanceCriteria(); }
        public GH_HingeAcceptanceCriteria(GH_HingeAcceptanceCriteria a) : base() { Value = a.Value; }
        public GH_HingeAcceptanceCriteria(ZenviNia.Structure.SAP.SAPNonInteractingHingeControl.SAPHingeAcceptanceCriteria a) : base(a) { }
        public override string ToString()
        {
            return "UserHingeAcceptanceCriteria";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeAcceptanceCriteria(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "UserHingeAcceptanceCriteria"; } }
        public override string TypeName { get { return "UserHingeAcceptanceCriteria"; } }
    }
    /// <summary>
    /// Wraps the force-displacement scale parameters nested in
    /// SAPNonInteractingHingeDeformationControl; all display strings are fixed.
    /// </summary>
    public class GH_HingeNonInteractDeformScaleParams : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPForceDispScaleParams>
    {
        public GH_HingeNonInteractDeformScaleParams() : base() { Value = new ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPForceDispScaleParams(); }
        public GH_HingeNonInteractDeformScaleParams(GH_HingeNonInteractDeformScaleParams a) : base() { Value = a.Value; }
        public GH_HingeNonInteractDeformScaleParams(ZenviNia.Structure.SAP.SAPNonInteractingHingeDeformationControl.SAPForceDispScaleParams a) : base(a) { }
        public override string ToString()
        {
            return "UserHingeNonInteractingDeformForceDispScaleParams";
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_HingeNonInteractDeformScaleParams(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "UserHingeNonIntDeformForceDispScaleParams"; } }
        public override string TypeName { get { return "UserHingeNonIntDeformForceDispScaleParams"; } }
    }
    /// <summary>
    /// The solver component above reads this type at input 6 and passes its Value into
    /// SolveOptions.
    /// </summary>
    public class GH_SolverOptions : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPSolverOptions>
    {
        public GH_SolverOptions() : base() { Value = new ZenviNia.Structure.SAP.SAPSolverOptions(); }
        internal GH_SolverOptions(ZenviNia.Structure.SAP.SAPSolverOptions r) : base(r) { }
        /// <summary>
        /// Copy constructor passes the source's Value to the base constructor; Duplicate uses it.
        /// </summary>
        internal GH_SolverOptions(GH_SolverOptions restr) : base(restr.Value) { }

        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_SolverOptions(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Solver Options"; } }
        public override string TypeName { get { return "SAP Solver Options"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }
        /// <summary>
        /// Stores the options only as their ToString text, under the key "Sap Solver Options" in a
        /// "ReferenceData" chunk.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.CreateChunk("ReferenceData").SetString("Sap Solver Options", ToString());
            return true;
        }
    }
    /// <summary>
    /// Wraps material parameters; ToString appends the mSAPMaterialType enum name to a fixed
    /// prefix.
    /// </summary>
    public class GH_MaterialParams : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapMaterialParams>
    {
        public GH_MaterialParams() : base() { Value = new ZenviNia.Structure.SAP.SapMaterialParams(); }
        public GH_MaterialParams(GH_MaterialParams ba) : base() { Value = ba.Value; }
        public GH_MaterialParams(ZenviNia.Structure.SAP.SapMaterialParams ba) : base(ba) { }
        public override string ToString()
        {
            return "Sap Material Parameters: " + Value.mSAPMaterialType.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_MaterialParams(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Sap Material Parameters"; } }
        public override string TypeName { get { return "Sap Material Parameters"; } }
    }
    /// <summary>
    /// Wraps a standard steel enum member, defaulting to A992Fy50; Write and Read round-trip it by
    /// name under the "Steel" key.
    /// </summary>
    public class GH_StdSteel : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel>
    {
        public GH_StdSteel() : base() { Value = ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel.A992Fy50; }
        internal GH_StdSteel(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel r) : base(r) { }
        internal GH_StdSteel(GH_StdSteel restr) : base(restr.Value) { }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and also accepts numeric strings; "A992Fy50"
        /// returns that member, while an unknown name or null throws, is caught, and yields
        /// A992Fy50.
        /// </summary>
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel Parse(string str)
        {
            try
            {
                return (ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel)Enum.Parse(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel), str);
            }
            catch (Exception) { }
            return ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdSteel.A992Fy50;
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_StdSteel(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel"; } }
        public override string TypeName { get { return "SAP Steel"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // If the file has no "ReferenceData" chunk, Read returns false and Value stays as
            // constructed.
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string s = chunk.GetString("Steel");
                // Whatever string is stored goes through Parse, so an unrecognised name loads as
                // the default rather than failing the read.
                Value = Parse(s);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // ToString of an enum gives the member name, which is the same text Parse expects back
            // in Read under the same key.
            writer.CreateChunk("ReferenceData").SetString("Steel", ToString());
            return true;
        }
    }
    /// <summary>
    /// Same round-trip pattern as GH_StdSteel for rebar members, using the "Rebar" key and
    /// GradeBars40 as default and fallback.
    /// </summary>
    public class GH_StdRebar : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar>
    {
        public GH_StdRebar() : base() { Value = ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar.GradeBars40; }
        internal GH_StdRebar(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar r) : base(r) { }
        internal GH_StdRebar(GH_StdRebar restr) : base(restr.Value) { }

        /// <summary>
        /// An unknown or null name throws inside Enum.Parse, is caught, and returns GradeBars40.
        /// </summary>
        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar Parse(string str)
        {
            try
            {
                return (ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar)Enum.Parse(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar), str);
            }
            catch (Exception) { }
            return ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdRebar.GradeBars40;
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_StdRebar(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Rebar"; } }
        public override string TypeName { get { return "SAP Rebar"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            // A missing "ReferenceData" chunk returns false; a present chunk is always reported as
            // read, even when parsing fell back to the default.
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string s = chunk.GetString("Rebar");
                Value = Parse(s);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Key "Rebar" must match the GetString call in Read, or reloading yields the fallback
            // member.
            writer.CreateChunk("ReferenceData").SetString("Rebar", ToString());
            return true;
        }
    }
    /// <summary>
    /// Same round-trip pattern for tendon members, keyed "Tendon", with Gr250270LRelaxation as
    /// default and parse fallback.
    /// </summary>
    public class GH_StdTendon : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon>
    {
        public GH_StdTendon() : base() { Value = ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon.Gr250270LRelaxation; }
        internal GH_StdTendon(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon r) : base(r) { }
        internal GH_StdTendon(GH_StdTendon restr) : base(restr.Value) { }

        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon Parse(string str)
        {
            try
            {
                // A failed parse falls through the catch to the default member below.
                return (ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon)Enum.Parse(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon), str);
            }
            catch (Exception) { }
            return ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdTendon.Gr250270LRelaxation;
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_StdTendon(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Tendon"; } }
        public override string TypeName { get { return "SAP Tendon"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                // The stored name is parsed back, falling back to the default member.
                string s = chunk.GetString("Tendon");
                Value = Parse(s);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            writer.CreateChunk("ReferenceData").SetString("Tendon", ToString());
            return true;
        }
    }
    /// <summary>
    /// Same round-trip pattern for concrete members, keyed "Concrete", with Fc5000CustomARI523 as
    /// default and parse fallback.
    /// </summary>
    public class GH_StdConcrete : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete>
    {
        public GH_StdConcrete() : base() { Value = ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete.Fc5000CustomARI523; }
        internal GH_StdConcrete(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete r) : base(r) { }
        internal GH_StdConcrete(GH_StdConcrete restr) : base(restr.Value) { }

        internal ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete Parse(string str)
        {
            try
            {
                // A failed parse falls through the catch to Fc5000CustomARI523.
                return (ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete)Enum.Parse(typeof(ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete), str);
            }
            catch (Exception) { }
            return ZenviNia.Structure.SAP.SapMaterial.SapMaterialStdConcrete.Fc5000CustomARI523;
        }
        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_StdConcrete(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Concrete"; } }
        public override string TypeName { get { return "SAP Concrete"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string s = chunk.GetString("Concrete");
                Value = Parse(s);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Key "Concrete" pairs with the GetString call in Read.
            writer.CreateChunk("ReferenceData").SetString("Concrete", ToString());
            return true;
        }
    }
    /// <summary>
    /// Wraps list or group options; the default instance is passed to the base constructor rather
    /// than assigned to Value in the body.
    /// </summary>
    public class GH_GroupOptions : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.StructLists.SAPListOptions>
    {
        public GH_GroupOptions() : base(new ZenviNia.Structure.StructLists.SAPListOptions()) { }
        internal GH_GroupOptions(ZenviNia.Structure.StructLists.SAPListOptions r) : base(r) { }
        internal GH_GroupOptions(GH_GroupOptions restr) : base(restr.Value) { }

        public override string ToString()
        {
            return Value.ToString();
        }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            return new GH_GroupOptions(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Group Options"; } }
        public override string TypeName { get { return "SAP Group Options"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Stores only the ToString text of the options, under "Sap Group Options" in a
            // "ReferenceData" chunk.
            writer.CreateChunk("ReferenceData").SetString("Sap Group Options", ToString());
            return true;
        }
    }
}
