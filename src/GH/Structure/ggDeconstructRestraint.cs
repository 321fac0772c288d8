/*
 * A Grasshopper component that splits a node restraint into six booleans. When a GH_NodeRestraint
 * arrives, it reads the restraint and writes the X, Y, Z, XX, YY and ZZ flags to outputs 0 to 5 in
 * that order. Any exception is passed on to Grasshopper.
 */
using System;

using Grasshopper.Kernel;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggDeconstructRestraint : ggGHCompStructureElement
    {
        public ggDeconstructRestraint() : base(ggGH.mPref + "DeconstructRestraint", "ggDR", "Deconstruct Restraint")
        {
        }
        /// <summary>
        /// The obscure flag shows the component in the primary section of the toolbar only when
        /// obscure components are displayed.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
			pManager.AddGenericParameter("Restraint", "R", "Structural Restraint", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
			// The output order here must match the SetData indices in SolveInstance.
			pManager.AddBooleanParameter("X", "X", "X Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Y", "Y", "Y Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Z", "Z", "Z Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("XX", "XX", "X Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("YY", "YY", "YY Restraint", GH_ParamAccess.item);
			pManager.AddBooleanParameter("ZZ", "ZZ", "ZZ Restraint", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_NodeRestraint ghNode = null;
            try
            {
                // If no restraint arrives, nothing is set and all six outputs stay empty.
                if (DA.GetData(0, ref ghNode))
                {
                    StructNodeRestraint nr = ghNode.Value;
                    DA.SetData(0, nr.X);
                    DA.SetData(1, nr.Y);
                    DA.SetData(2, nr.Z);
                    DA.SetData(3, nr.XX);
                    DA.SetData(4, nr.YY);
                    DA.SetData(5, nr.ZZ);
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown rather than handled, so Grasshopper reports the
                // failure on the component.
                throw ex;
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("fc943338-0317-48b6-b981-220fb852fe5d"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mAddNode; }
        }
    }
}
