using System;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Tests used to pick objects out of lists.
    /// </summary>
    public class Selectors
    {
        internal static readonly Selectors Instance = new Selectors();
        /// <summary>
        /// A fiber hinge with fibers defined.
        /// </summary>
        internal readonly Func<SAPHingeDefinitionFiber, bool> HasHingeData = h => h != null && h.mFibers.Count > 0;
    }
}
