/*
 * Wraps a steel utilisation summary result set as a Grasshopper data item so it can pass between
 * components. Its display text comes from the wrapped value. The item always reports itself valid
 * and offers no casts to other types.
 */
using Grasshopper.Kernel;
using Rhino.Geometry.Collections;
using Rhino.Geometry;
using Rhino;
using GH_IO.Serialization;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetSteelUtilisationSummary : Grasshopper.Kernel.Types.GH_Goo<SAPResultsSetSteelUtilisationSummary>
    {
        public GH_ResultSetSteelUtilisationSummary() : base(new SAPResultsSetSteelUtilisationSummary()) { }

        public GH_ResultSetSteelUtilisationSummary(SAPResultsSetSteelUtilisationSummary a) : base(a) { }

        /// <summary>
        /// Builds a new wrapper around the same wrapped value as the given one, which is how
        /// Duplicate produces its result.
        /// </summary>
        public GH_ResultSetSteelUtilisationSummary(GH_ResultSetSteelUtilisationSummary a) : base(a.Value) { }      

        public override bool CastTo<T>(ref T target)
        {
            // Leaves the target at its default and reports failure, so any conversion request is
            // refused.
            target = default(T);
            return false;
        }

        public override string ToString() { return Value.ToString(); }


        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSetSteelUtilisationSummary(this); }

        public override bool IsValid { get { return true; } }        

        public override string TypeDescription { get { return "StructuralResultSetSteelUtilisationSummary"; } }

        public override string TypeName { get { return "StrResultSetSteelUtilisationSummary"; } }

        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }        
    }

}
