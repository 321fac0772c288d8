/*
 * Gathers distinct hinges, then writes the non-interacting ones to three hinge tables of the
 * analysis program. ApplyHinges sorts them by control kind, reads each table, deletes rows whose
 * Type names a gathered hinge and adds fresh rows, with the deformation and criteria rows coming
 * from their writers. Only the last Commit applies, and it applies every table committed before it
 * on the model.
 */
using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Gathers hinge definitions and writes them to the hinge tables in one go: each
    /// deformation-controlled non-interacting hinge gives its deformation and acceptance rows,
    /// each force-controlled one a row of its force control.
    /// </summary>
    public class HingeSetBuilder
    {
        private cSapModel mModel;
        private List<SAPHinge> mHinges = new List<SAPHinge>();

        public HingeSetBuilder(cSapModel model, double scale, double unit)
        {
            mModel = model;
        }

        internal void AddHinge(SAPHinge hinge)
        {
            // Null hinges, and hinges already gathered as List.Contains judges them, are skipped.
            if (hinge != null && !mHinges.Contains(hinge))
                mHinges.Add(hinge);
        }

        /// <summary>
        /// Replaces the rows of the gathered hinges in the tables and applies them.
        /// </summary>
        internal bool ApplyHinges(cSapModel model)
        {
            List<SAPHingeNonInteracting> hinges = new List<SAPHingeNonInteracting>(), forces = new List<SAPHingeNonInteracting>();
            HashSet<string> names = new HashSet<string>();
            foreach (SAPHinge h in mHinges)
            {
                SAPHingeNonInteracting n = h as SAPHingeNonInteracting;
                if (n != null && n.mHingeControl is SAPNonInteractingHingeDeformationControl)
                    hinges.Add(n);
                else if (n != null && n.mHingeControl is SAPNonInteractingHingeForceControl)
                    forces.Add(n);
                else
                    continue;
                names.Add(n.Name);
            }
            if (names.Count == 0)
                return true;
            model = model ?? mModel;
            // Pending table edits on the model are applied first so that LoadExisting reads
            // current rows.
            ExportContext.Prepare(model);
            HingeDeformationWriter d = new HingeDeformationWriter(model);
            HingeCriteriaWriter c = new HingeCriteriaWriter(model);
            ExportContext f = new ExportContext(model, "Hinge Property Assignments - Nonlinear Force-Controlled Controls (Non-Interacting Hinges)");
            ExportContext.ExportOptions options = new ExportContext.ExportOptions();
            // A table with no new rows stays inactive, so its Commit leaves it unchanged.
            d.SetActive(hinges.Count > 0);
            c.SetActive(hinges.Count > 0);
            f.SetActive(forces.Count > 0);
            foreach (ExportContext t in new ExportContext[] { d, c, f })
            {
                t.LoadExisting();
                // The old rows of each gathered hinge are dropped first, so running again replaces
                // them rather than duplicating them.
                t.RemoveRows("Type", names);
            }
            foreach (SAPHingeNonInteracting n in hinges)
            {
                d.WriteHingeDeformations(n, options);
                c.WriteHingeCriteria(n, options);
            }
            foreach (SAPHingeNonInteracting n in forces)
            {
                SAPNonInteractingHingeForceControl fc = (SAPNonInteractingHingeForceControl)n.mHingeControl;
                TableRecord r = f.AddRecord();
                r["Type"] = n.Name;
                r["UserSpecified"] = fc.mUserSpecifiedForce ? "Yes" : "No";
                r["Symmetric"] = fc.mIsSymetric ? "Yes" : "No";
                r["ForcePos"] = fc.mPositive.ToString(ggBasic.ni);
                r["ForceNeg"] = fc.mNegative.ToString(ggBasic.ni);
                r["LoseCapacityAtMax"] = fc.mLoseCapacityAtMax ? "Yes" : "No";
            }
            // The single & runs every Commit; the last one applies all tables left pending, d and
            // c included.
            return d.Commit(false) & c.Commit(false) & f.Commit(true);
        }
    }
}
