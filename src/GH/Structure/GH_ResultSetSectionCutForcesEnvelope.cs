/*
 * Carries an envelope of SAP section cut forces through Grasshopper on the shared result wrapper
 * base. A parameterless instance wraps a newly constructed envelope, and GH_ResultsExtract.convert
 * tests for this type right after plain section cut results.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultSetSectionCutForcesEnvelope : GH_GG_Goo<SAPResultsSetSectionCutEnvelope>
    {
        public GH_ResultSetSectionCutForcesEnvelope()
            : base(new SAPResultsSetSectionCutEnvelope())
        {
        }

        public GH_ResultSetSectionCutForcesEnvelope(SAPResultsSetSectionCutEnvelope a)
            : base(a)
        {
        }

        public GH_ResultSetSectionCutForcesEnvelope(GH_ResultSetSectionCutForcesEnvelope a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value, with no separate clone step.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultSetSectionCutForcesEnvelope(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Result Set Section Cut Forces Envelope"; }
        }

        public override string TypeName
        {
            get { return "StrResultSetSectionCutForcesEnvelope"; }
        }
    }
}
