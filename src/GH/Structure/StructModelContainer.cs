/*
 * Holds a structural analysis model's state for Grasshopper. StructModelContainer records bake
 * options, solve options and baked and analysed flags. GH_StructModel wraps that container for
 * wires and also has an internal mModel field. The wrapper refuses all casts, reports every value
 * as valid, and shows the container's fixed text.
 */
using Grasshopper.Kernel.Geometry;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System.Collections.Concurrent;
using System.Windows.Forms;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class StructModelContainer
    {
        /// <summary>
        /// The parameterless and baked-only constructors leave this unset.
        /// </summary>
        public StructureAnalysisModel.BakeOptions mBakeOptions;
        /// <summary>
        /// No constructor sets this, so it keeps its default until assigned.
        /// </summary>
        public SolveOptions mSolveOptions;
        /// <summary>
        /// Both flags start false, and no constructor sets mAnalysed.
        /// </summary>
        public bool mBaked = false, mAnalysed = false;

        public StructModelContainer()
        {
        }

        public StructModelContainer(bool baked)
        {
            mBaked = baked;
        }

        public StructModelContainer(bool baked, StructureAnalysisModel.BakeOptions bakeOptions)
        {
            mBaked = baked;
            mBakeOptions = bakeOptions;
        }

        public override string ToString()
        {
            return "SAPMODEL";
        }
    }

    /// <summary>
    /// The parameterless constructor wraps a new container whose flags are both false.
    /// </summary>
    public class GH_StructModel : GH_Goo <StructModelContainer>
    {
            internal StructureAnalysisModel mModel = null;

        public GH_StructModel() : base(new StructModelContainer())
        {
        }

        public GH_StructModel(StructModelContainer a)
        : base(a)
        { }

        public GH_StructModel(GH_StructModel a)
        : base(a.Value)
        { }

        /// <summary>
        /// Every cast fails and leaves target at its default.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }

        public override string ToString ()
        {
            return Value.ToString();
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructModel(this);
        }

        public override bool IsValid
        {
            get { return true; }
        }
       
        public override string TypeDescription
        {
            get { return "StructuralModel"; }
        }

        public override string TypeName
        {
            get { return "StrModel"; }
        }

        /// <summary>
        /// Read reports failure and Write reports success without storing anything, so a saved
        /// model is not read back.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
}
