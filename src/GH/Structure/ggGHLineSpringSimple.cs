/*
 * Two components that build a SAPLineSpring from a stiffness per unit length, a spring type and a
 * direction axis, then wrap it as GH_LineSupport. The visible ggLineSpringSimple always sets
 * replace to true and passes the stiffness through unchanged. ggLineSpringSimple_OBSOLETE is
 * hidden from the toolbar and adds Replace and load-unit inputs. It multiplies the stiffness by
 * the chosen unit's factor before building the spring. Both produce nothing when the stiffness
 * input is empty.
 */
using System;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
	/// <summary>
	/// Derives from the frame attribute base, whereas the hidden variant below uses
	/// ggGHCompStructureAttributes.
	/// </summary>
	public class ggLineSpringSimple : ggGHCompStructureAttributeFrame
	{
		public ggLineSpringSimple() : base(ggGH.mPref + @"LineSpringSimple", @"ggLSS", "Create Simple Parrallel Line Spring, Units consistent with SAP application")
		{
		}
    public override GH_Exposure Exposure => GH_Exposure.tertiary;

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter(@"Stiffness", @"S", @"The simple spring stiffness per unit length of the frame object. [F/L2]", GH_ParamAccess.item);
			string[] ces = Enum.GetNames(typeof(SAPSpring.SIMPLESPRINGTYPE));
			pManager.AddIntegerParameter(@"Spring Type", @"T", @"Spring Type: " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0); 
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			// ces is reused for the axis names, so the Direction integer maps onto CARTAXIS the
			// same way the spring type maps onto its enum.
			ces = Enum.GetNames(typeof(CARTAXIS));
			pManager.AddIntegerParameter(@"Direction", @"D", "Direction " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0);
			ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, ces);
			pManager.AddBooleanParameter(@"Negative Dir", @"N", "If True, The Negative Axis of the Specified direction Vector will be taken", GH_ParamAccess.item, false);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Line Spring", @"S", @"Line Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double stiff = 0;
			// rep has no input here and is never changed, so every spring is built with replace
			// set to true.
			bool b = false, rep = true;
			if(DA.GetData(0, ref stiff))
			{
				SAPSpring.SIMPLESPRINGTYPE ct = SAPSpring.SIMPLESPRINGTYPE.Compression;
				int ctInt = 0;
				_ = DA.GetData(1, ref ctInt);
				try { ct = (SAPSpring.SIMPLESPRINGTYPE)ctInt; } catch(Exception) { }

				CARTAXIS ax = CARTAXIS.X;
				int axInt = 0;
				_ = DA.GetData(2, ref axInt);
				// axInt stays 0 if nothing is read. The input's default is also 0, so both paths
				// cast the same value.
				try { ax = (CARTAXIS)axInt; } catch(Exception) { }

				_ = DA.GetData(3, ref b);
				// The last argument is false here, whereas the hidden component, which also scales
				// the stiffness by a unit factor, passes true.
				SAPLineSpring ls = new SAPLineSpring(stiff, ct, ax, b, rep, false);
				DA.SetData(0, new GH_LineSupport(ls));
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("4b22f2ff-7b7b-4883-9586-994beb8dbf89");
		protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
  }
	/// <summary>
	/// Shares the name and nickname of ggLineSpringSimple but has its own ComponentGuid, so
	/// Grasshopper treats it as a separate component. Hidden exposure keeps it off the toolbar.
	/// </summary>
	public class ggLineSpringSimple_OBSOLETE : ggGHCompStructureAttributes
  {
		public ggLineSpringSimple_OBSOLETE() : base(ggGH.mPref + @"LineSpringSimple", @"ggLSS", "Create Simple Line Spring, Units consistent with SAP application")
		{
		}
    public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter(@"Stiffness", @"S", @"The simple spring stiffness per unit length of the frame object. [F/L2]", GH_ParamAccess.item);
			string[] ces = Enum.GetNames(typeof(SAPSpring.SIMPLESPRINGTYPE));
			pManager.AddIntegerParameter(@"Spring Type", @"T", @"Spring Type: " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0); 
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			ces = Enum.GetNames(typeof(CARTAXIS));
			pManager.AddIntegerParameter(@"Direction", @"D", "Direction " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0);
			ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, ces);
			pManager.AddBooleanParameter(@"Negative Dir", @"N", "If True, The Negative Axis of the Specified direction Vector will be taken", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter(@"Replace", @"R", "If this item is True, all existing spring assignments to the frame object are removed before assigning the specified spring. If it is False, the specified spring is added to any existing springs already assigned to the frame object", GH_ParamAccess.item, true);
			
			// The unit input's default follows the active Rhino document: pound-force per foot
			// when it is imperial, kilonewton per meter otherwise. This default is fixed at the
			// moment the parameters are registered.
			Units.ForcePerLength fpl = isActiveRhinoImperial() ? Units.ForcePerLength.PoundForcePerFoot : Units.ForcePerLength.KiloNewtonPerMeter;
			ces = Enum.GetNames(typeof(Units.ForcePerLength));
			pManager.AddIntegerParameter(@"Load Units", @"U", @"Load Unit" + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, (int)fpl);
			// Index 5 is Load Units, the sixth input after Stiffness, Spring Type, Direction,
			// Negative Dir and Replace.
			ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, ces);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Line Spring", @"S", @"Line Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double stiff = 0;
			bool b = false, rep = true;
			if(DA.GetData(0, ref stiff))
			{
				SAPSpring.SIMPLESPRINGTYPE ct = SAPSpring.SIMPLESPRINGTYPE.Compression;
				int ctInt = 0;
				_ = DA.GetData(1, ref ctInt);
				try { ct = (SAPSpring.SIMPLESPRINGTYPE)ctInt; } catch(Exception) { }

				CARTAXIS ax = CARTAXIS.X;
				int axInt = 0;
				_ = DA.GetData(2, ref axInt);
				try { ax = (CARTAXIS)axInt; } catch(Exception) { }

				_ = DA.GetData(3, ref b);
				_ = DA.GetData(4, ref rep);

				// Starts at kilonewton per meter with a factor of 1, so if no unit is read the
				// stiffness passes through unscaled.
				Units.ForcePerLength fpl = Units.ForcePerLength.KiloNewtonPerMeter;
				double units = 1;
				int unit = 0;
				if (DA.GetData(5, ref unit))
				{
					try { fpl = (Units.ForcePerLength)unit; }
					catch (Exception) { }
					// NoUnits leaves the factor at 1. Any other unit takes its factor from
					// Units.getForcePerLengthUnitFactor, which then multiplies the stiffness
					// below.
					if (fpl != Units.ForcePerLength.NoUnits)
					{
						units = Units.getForcePerLengthUnitFactor(fpl);
					}
				}

				SAPLineSpring ls = new SAPLineSpring(stiff * units, ct, ax, b, rep, true);
				DA.SetData(0, new GH_LineSupport(ls));
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("{56764C7F-7A00-4C88-A8E8-B602934DBF1F}");
		protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
	}
}
