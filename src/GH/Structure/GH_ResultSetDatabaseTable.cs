/*
 * Carries a SAP database table result through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps a new, empty-constructed table, and GH_ResultsExtract.convert
 * selects this wrapper for matching results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetDatabaseTable : GH_GG_Goo<SAPDatabaseTableResult>
    {
        public GH_ResultSetDatabaseTable()
            : base(new SAPDatabaseTableResult())
        {
        }

        public GH_ResultSetDatabaseTable(SAPDatabaseTableResult a)
            : base(a)
        {
        }

        public GH_ResultSetDatabaseTable(GH_ResultSetDatabaseTable a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetDatabaseTable(this);
        }

        public override string TypeDescription
        {
            get { return "SAPDatabaseTableResult"; }
        }

        public override string TypeName
        {
            get { return "SAPDBTableResult"; }
        }
    }
}
