using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Gathers hinge definitions and writes them to the hinge tables in one go: each
    /// deformation-controlled non-interacting hinge gives its deformation and acceptance rows.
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
            if (hinge != null && !mHinges.Contains(hinge))
                mHinges.Add(hinge);
        }
        internal void fqq(SAPHinge hinge) { AddHinge(hinge); }

        /// <summary>
        /// Replaces the rows of the gathered hinges in the tables and applies them.
        /// </summary>
        internal bool ApplyHinges(cSapModel model)
        {
            List<SAPHingeNonInteracting> hinges = new List<SAPHingeNonInteracting>();
            HashSet<string> names = new HashSet<string>();
            foreach (SAPHinge h in mHinges)
            {
                SAPHingeNonInteracting n = h as SAPHingeNonInteracting;
                if (n != null && n.mHingeControl is SAPNonInteractingHingeDeformationControl)
                {
                    hinges.Add(n);
                    names.Add(n.Name);
                }
            }
            if (hinges.Count == 0)
                return true;
            model = model ?? mModel;
            ExportContext.Prepare(model);
            HingeDeformationWriter d = new HingeDeformationWriter(model);
            HingeCriteriaWriter c = new HingeCriteriaWriter(model);
            ExportContext.ExportOptions options = new ExportContext.ExportOptions();
            d.LoadExisting();
            c.LoadExisting();
            d.RemoveRows("Type", names);
            c.RemoveRows("Type", names);
            foreach (SAPHingeNonInteracting n in hinges)
            {
                d.WriteHingeDeformations(n, options);
                c.WriteHingeCriteria(n, options);
            }
            return d.Commit(false) & c.Commit(true);
        }
        internal bool fqr(cSapModel model) { return ApplyHinges(model); }
    }
}
