/*
 * Builds a line spring from a link section property rather than from a stiffness value.
 * SolveInstance needs input 0 to hold a GH_StructPropSec whose value is a SAPSectLink. It then
 * reads direction, negative flag, angle and replace, and wraps the resulting SAPLineSpring as
 * GH_LineSupport. Any other property value raises an error, and an empty input yields neither
 * output nor message.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;


namespace ZenviNia.GH.Structure
{
	public class ggLineSpringLink : ggGHCompStructureAttributeCurveLink
  {
		public ggLineSpringLink() : base(ggGH.mPref + @"LineSpringLink", @"ggLS", "Create Line Spring by Link Property, Units consistent with SAP application")
		{
		}
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Link Prop", @"L", @"Link Property to assign to Line Spring", GH_ParamAccess.item);

			string[] ces = Enum.GetNames(typeof(CARTAXIS));
			pManager.AddIntegerParameter(@"Direction", @"D", "Direction " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0);
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			pManager.AddBooleanParameter(@"Negative Dir", @"N", "If True, The Negative Axis of the Specified direction Vector will be taken", GH_ParamAccess.item, false);
			// Angle is in degrees and is passed to the SAPLineSpring constructor without
			// conversion.
			pManager.AddNumberParameter(@"Angle", @"A", "This is the angle that the link local 2-axis is rotated from its default orientation." +
				"This item applies only when MyType = 2. [deg]", GH_ParamAccess.item, 0);
			pManager.AddBooleanParameter(@"Replace", @"R", "If this item is True, all existing spring assignments to the frame object are removed before assigning the specified spring. If it is False, the specified spring is added to any existing springs already assigned to the frame object", GH_ParamAccess.item, true);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Line Spring", @"S", @"Line Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StructPropSec link = null;
			bool b = false;
			double angle = 0;
			bool rep = true;
			// If nothing is connected, GetData fails and the method ends silently. The error below
			// fires only for a property that is present but is not a link.
			if(DA.GetData(0, ref link))
			{
				if(link.Value is SAPSectLink)
				{
					CARTAXIS ax = CARTAXIS.X;
					int axInt = 0;
					_ = DA.GetData(1, ref axInt);
					try { ax = (CARTAXIS)axInt; } catch(Exception) { }

					_ = DA.GetData(2, ref b);
					_ = DA.GetData(3, ref angle);
					_ = DA.GetData(4, ref rep);
					// Direction, negative flag, angle and replace come from inputs 1 to 4. Each
					// keeps its initial value if unread: axis integer 0, false, 0 and true.
					SAPLineSpring ls = new SAPLineSpring(link.Value as SAPSectLink, ax, b, angle, rep);
					DA.SetData(0, new GH_LineSupport(ls));
					return;
				}
				else AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "XXX Provide Link Property");
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("{E1AB2E39-1623-4B58-9441-7382768BE957}");
		protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
  }
}
