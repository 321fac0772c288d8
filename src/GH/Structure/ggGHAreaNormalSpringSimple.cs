/*
 * Three components that each turn numeric inputs into a simple spring support: a normal spring on
 * an area face, an area spring along a chosen local axis, and a normal spring on a solid face.
 * Each one needs a stiffness; without it SolveInstance does nothing and the output stays empty.
 * The spring type arrives as an integer that lines up with SAPSpring.SIMPLESPRINGTYPE names
 * through the parameter setup. The finished spring is wrapped as GH_AreaSupport or GH_SolidSupport
 * for downstream components.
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
	/// <summary>
	/// Area spring normal to a face. The face and outward flag go straight into the SAPAreaSpring
	/// constructor.
	/// </summary>
	public class ggAreaNormalSpringSimple : ggGHCompStructureAttributes
  {
		public ggAreaNormalSpringSimple() : base(ggGH.mPref + @"AreaSpringSimple", @"ggANSS", "Create Simple Normal Area Spring, Units consistent with SAP application")
		{
		}
    public override GH_Exposure Exposure { get { return GH_Exposure.tertiary;  } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter(@"Stiffness", @"S", @"The simple spring stiffness per unit area of the specified area object face. [F/L3]", GH_ParamAccess.item);
			// The enum names feed both the input's description and its value list, so the integer
			// a user picks matches the enum member cast from it in SolveInstance.
			string[] ces = Enum.GetNames(typeof(SAPSpring.SIMPLESPRINGTYPE));
			pManager.AddIntegerParameter(@"Spring Type", @"T", @"Spring Type: " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0); 
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			pManager.AddIntegerParameter(@"Face", @"F", @"Face, This is -1 (Bottom face), -2 (Top face) or a nonzero, positive integer indicating the area object face to which the specified spring assignment applies", GH_ParamAccess.item, -2);
			pManager.AddBooleanParameter(@"Outward", @"O", @"This item is True if the spring positive local 1 axis is outward from the specified area object face", GH_ParamAccess.item, true);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Area Spring", @"S", @"Area Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double stiff = 0;
			bool outward = true;
			// Matches the input's own default of -2, which the Face description gives as the top
			// face.
			int face = -2;
			// Stiffness has no default, so GetData fails when it is unconnected and no spring is
			// produced. The other inputs all have defaults, so their return values are ignored.
			if(DA.GetData(0, ref stiff))
			{
				SAPSpring.SIMPLESPRINGTYPE ct = SAPSpring.SIMPLESPRINGTYPE.Compression;
				int ctInt = 0;
				_ = DA.GetData(1, ref ctInt);
				try { ct = (SAPSpring.SIMPLESPRINGTYPE)ctInt; } catch(Exception) { }

				_ = DA.GetData(2, ref face);
				_ = DA.GetData(3, ref outward);
				SAPAreaSpring areaSpring = new SAPAreaSpring(stiff, ct, face, outward);
				DA.SetData(0, new GH_AreaSupport(areaSpring));
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("df110caa-20fc-45be-9192-6923dc14886d");
		protected override System.Drawing.Bitmap Icon => ggGH.mGenFE;
  }
  /// <summary>
  /// Area spring whose direction follows an area local axis, or a normal spring when the Axis input
  /// is empty.
  /// </summary>
  public class ggAreaAxisSpringSimple : ggGHCompStructureAttributes
  {
		public ggAreaAxisSpringSimple() : base(ggGH.mPref + @"AreaAxisSpringSimple", @"ggAASS", "Create Simple Area Spring, Units consistent with SAP application")
		{
		}
    public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter(@"Stiffness", @"S", @"The simple spring stiffness per unit area of the specified area object face. [F/L3]", GH_ParamAccess.item);
			string[] ces = Enum.GetNames(typeof(SAPSpring.SIMPLESPRINGTYPE));
			pManager.AddIntegerParameter(@"Spring Type", @"T", @"Spring Type: " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0); 
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			// Axis has no default value. When it is empty, SolveInstance produces a normal spring.
			pManager.AddIntegerParameter(@"Axis", @"A", @"Optional (normal if not provided) Local Axis being -3, -2, -1, 1, 2 or 3 indicating the area object local axis that corresponds to the positive local 1-axis of the spring.", GH_ParamAccess.item);
			// Index 2 is Axis. Face is added after it, so SolveInstance reads face from index 3.
			pManager[2].Optional = true;
			pManager.AddIntegerParameter(@"Face", @"F", @"Face, This is -1 (Bottom face), -2 (Top face) or a nonzero, positive integer indicating the area object face to which the specified spring assignment applies", GH_ParamAccess.item, -2);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Area Spring", @"S", @"Area Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double stiff = 0;
			int face = -2;
			int axInt = 0;
			if(DA.GetData(0, ref stiff))
			{
				SAPSpring.SIMPLESPRINGTYPE ct = SAPSpring.SIMPLESPRINGTYPE.Compression;
				int ctInt = 0;
				_ = DA.GetData(1, ref ctInt);
				try { ct = (SAPSpring.SIMPLESPRINGTYPE)ctInt; } catch(Exception) { }

				_ = DA.GetData(3, ref face);
				// A value here means an axis spring. An empty Axis goes to the else branch
				// instead.
				if(DA.GetData(2, ref axInt))
				{
					// Rejects 0 and anything outside -3..3, so an input of 4 or -5 reports an
					// error and the component returns with its output empty.
					if(axInt == 0 || axInt < -3 || axInt > 3 )
					{
						AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Axis, must be -3, -2, -1, 1, 2 or 3");
						return;
					}
					// The sign sets the direction and the magnitude picks the axis. For example,
					// -2 becomes Y with outward true, and 3 becomes Z with outward false.
					bool outward = axInt < 0;
					CARTAXIS ax = CARTAXIS.X;
					if(axInt == 1 || axInt == -1)
						ax = CARTAXIS.X;
					else if(axInt == 2 || axInt == -2)
						ax = CARTAXIS.Y;
					else if(axInt == 3 || axInt == -3)
						ax = CARTAXIS.Z;
					// This overload takes axis and outward before face, unlike the normal-spring
					// overload used in the else branch.
					SAPAreaSpring areaSpring = new SAPAreaSpring(stiff, ct, ax, outward, face);
					DA.SetData(0, new GH_AreaSupport(areaSpring));
				}
				else
				{
					// With no axis, outward is fixed to true, so this matches the normal area
					// component with its Outward input left at its default.
					SAPAreaSpring areaSpring = new SAPAreaSpring(stiff, ct, face, true);
					DA.SetData(0, new GH_AreaSupport(areaSpring));
				}
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("73eab858-b55a-477e-8206-bb17affedc76");
		protected override System.Drawing.Bitmap Icon => ggGH.mGenFE;
  }
  /// <summary>
  /// Solid counterpart of the normal area spring. It reads its inputs in the same order, but the
  /// face is one of the solid's faces and the result is a SAPSolidSpring.
  /// </summary>
  public class ggSolidSpringSimple : ggGHCompStructureAttributes
  {
		public ggSolidSpringSimple() : base(ggGH.mPref + @"SolidSpringSimple", @"ggSSS", "Create Simple Normal Solid Spring, Units consistent with SAP application")
		{
		}
    public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddNumberParameter(@"Stiffness", @"S", @"The simple spring stiffness per unit area of the specified area object face. [F/L3]", GH_ParamAccess.item);
			string[] ces = Enum.GetNames(typeof(SAPSpring.SIMPLESPRINGTYPE));
			pManager.AddIntegerParameter(@"Spring Type", @"T", @"Spring Type: " + ggGHBasic.summarizeEnum(ces), GH_ParamAccess.item, 0); 
			ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, ces);
			// The default face is 1, unlike the area components' -2, because the description
			// numbers solid faces 1 to 6.
			pManager.AddIntegerParameter(@"Face", @"F", @"Face, This is 1, 2, 3, 4, 5 or 6, indicating the solid object face to which the specified spring assignment applies", GH_ParamAccess.item, 1);
			pManager.AddBooleanParameter(@"Outward", @"O", @"This item is True if the spring positive local 1 axis is outward from the specified area object face", GH_ParamAccess.item, true);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter(@"Solid Spring", @"S", @"Solid Support Spring", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			double stiff = 0;
			bool outward = true;
			// The input's default of 1 normally replaces this -2 before it reaches the
			// constructor.
			int face = -2;
			if(DA.GetData(0, ref stiff))
			{
				SAPSpring.SIMPLESPRINGTYPE ct = SAPSpring.SIMPLESPRINGTYPE.Compression;
				int ctInt = 0;
				_ = DA.GetData(1, ref ctInt);
				try { ct = (SAPSpring.SIMPLESPRINGTYPE)ctInt; } catch(Exception) { }

				_ = DA.GetData(2, ref face);
				_ = DA.GetData(3, ref outward);
				SAPSolidSpring solidSpring = new SAPSolidSpring(stiff, ct, face, outward);
				DA.SetData(0, new GH_SolidSupport(solidSpring));
			}
		}
		public override bool IsBakeCapable => false;
		public override Guid ComponentGuid => new Guid("de7c6e0d-7ba7-4197-bd60-5df124fc37b9");
		protected override System.Drawing.Bitmap Icon => ggGH.mGenFE;
  }
}
