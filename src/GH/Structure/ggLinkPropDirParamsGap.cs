/*
 * Packs the values for one gap-link degree of freedom into a GH_LinkPropDirParamsGap: effective
 * stiffness and damping, a non-linear flag, a non-linear stiffness and an initial gap opening. Its
 * output is meant for the DOF inputs of ggCreateLinkGapProperty, which counts such a wrapper as a
 * set DOF and reads its values into per-direction arrays.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggLinkPropDirParamsGap : ggGHCompStructureAttributeCurveLink
  {
        public ggLinkPropDirParamsGap() : base(ggGH.mPref + "LinkPropDirParamsGap", "ggLPP", "Directional and rotational values for creating a Linear link in SAP2000"){ }
       protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Every input has a default, so with nothing connected the component still outputs a
            // wrapper holding zeros and NonLinear false.
            pManager.AddNumberParameter("Effective Stiffness", "Ke", "Effective stiffness for direction or rotation axis. Used for Linear Analysis Cases", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Effective Damping", "Ce", "Effective damping for direction or rotation axis. Used for Linear Analysis Cases", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Non Linear", "NL", "Set whether the directional values are to be analysed as Non-linear. False by default", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Stiffness", "K", "Stiffness used for Non-Linear Analysis Cases. Only used if Non-linear is set to True", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Open", "G", "Initial gap opening distance for the link property in direction. The initial gap opening applies for Non-Linear Analysis Cases. Only used if Non-linear is set to True", GH_ParamAccess.item, 0);
        }

    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
        pManager.AddGenericParameter("LinkPropertyDir", "L", "Link Property Direction", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
        // Values are kept as entered; no CAD scaling happens here, because the gap-property
        // component scales the opening it reads.
        double effStiff = 0, effDamp = 0, gap = 0, gapStiff = 0;
        bool nonLinear = false;
        DA.GetData(0, ref effStiff); DA.GetData(1, ref effDamp); DA.GetData(2, ref nonLinear); DA.GetData(3, ref gapStiff); DA.GetData(4, ref gap);
        // The locals are passed as effective stiffness, effective damping, non-linear flag, gap
        // stiffness and gap opening, with input 3 read into gapStiff and input 4 into gap.
        ZenviNia.Structure.SAP.SAPSectGapLink.GapDirParameters prop = new ZenviNia.Structure.SAP.SAPSectGapLink.GapDirParameters(effStiff, effDamp, nonLinear, gapStiff, gap);
        DA.SetData(0, new GH_LinkPropDirParamsGap( prop));
    }
    /// <summary>
    /// Saved definitions locate this component by this GUID, so it must stay unchanged.
    /// </summary>
    public override Guid ComponentGuid
    {
      get { return new Guid("{D21A55A1-BBF4-443E-900B-8CA737580EE7}"); }
      }
      protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
