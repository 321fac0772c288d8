/*
 * Wraps construction-stage data for Grasshopper: one goo type for a single stage operation and one
 * for a stage. Both follow the usual pattern of default, copy and value constructors, with
 * Duplicate going through the copy constructor.
 */
using Rhino.Geometry;

using ZenviNia.Structure.SAP;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Documentation;

using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;

using GH = Grasshopper.Kernel;
using Rhino;
using Grasshopper.Kernel.Special;
using Grasshopper.GUI.Gradient;

namespace ZenviNia.GH.Structure
{
    public class GH_StructStageOperation : GH_Goo<SAPStageOperation>
    {
        public GH_StructStageOperation() : base() { Value = new SAPStageOperation(); }
        public GH_StructStageOperation(GH_StructStageOperation ba) : base() { Value = ba.Value; }
        public GH_StructStageOperation(SAPStageOperation ba) : base() { Value = ba; }
        /// <summary>
        /// Appends the operation type to the fixed prefix, so the label changes whenever
        /// mOperationType changes.
        /// </summary>
        public override string ToString() { return "SAP Stage Operation: " + Value.mOperationType.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_StructStageOperation(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Construction Stage Operation"; } }
        public override string TypeName { get { return "SAPStageOperation"; } }
    }
    public class GH_SAPStructStage : GH_Goo<SAPStage>
    {
        public GH_SAPStructStage() : base() { Value = new SAPStage(); }
        public GH_SAPStructStage(GH_SAPStructStage ba) : base() { Value = ba.Value; }
        public GH_SAPStructStage(SAPStage ba) : base() { Value = ba; }
        /// <summary>
        /// Reaches ID through StructObj; for example, an ID of 3 gives the label "SAP Stage 3".
        /// </summary>
        public override string ToString() { return "SAP Stage " + ((StructObj)Value).ID.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SAPStructStage(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Construction Stage"; } }
        public override string TypeName { get { return "SAPStageOperation"; } }
    }
}
