/*
 * Defines Grasshopper components that turn canvas inputs into structural-model data for the SAP
 * side of the library: frame property parameters, point masses, point support springs,
 * staged-construction stages and stage operations. Each component registers its inputs and
 * outputs, reads them by index in SolveInstance, fills a model object and wraps it in a goo type
 * for its output. The GH_StructStageOperation list made by ggCreateStageOpAdd is the same type
 * that ggCreateStage reads as its Operations input. ggCreateStage is the only component here that
 * keeps state between solutions: it records the IDs of the stages it allocates and releases them
 * in ClearData.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.SAP;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Bundles an optional colour, section modifier, concrete design attributes, notes, GUID text and
  /// tolerance into one StructPropSec.Parameters value; its hidden exposure keeps it off the
  /// toolbar.
  /// </summary>
  public class ggFramePropertyParameters4_OBSOLETE : ggGHCompStructureAttributeFrame
  {
    public ggFramePropertyParameters4_OBSOLETE() : base(ggGH.mPref + "FramePropParams", "ggFPP", "Frame Property Parameters")
    { }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Frame Property Params", "P", "Frame Property Parameters", GH_ParamAccess.item);
    }
    public override GH_Exposure Exposure => GH_Exposure.hidden;

    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, System.Drawing.Color.Empty);
      pManager.AddGenericParameter("Property Section Modifier", "M", "Optional Property Section Modifiers", GH_ParamAccess.item);
      pManager.AddGenericParameter("Concrete Design Atts", "D", "Concrete Beam OR Concrete Column Design Attributes found under the Design Tab", GH_ParamAccess.item);
      pManager.AddTextParameter("Notes", "N", "Optional Notes", GH_ParamAccess.item, "");
      pManager.AddTextParameter("GUID", "G", "Optional Global Unique Identifier", GH_ParamAccess.item, "");
      // The default tolerance is 0.01 times GGRhino.mScaleToCAD, so the actual value depends on
      // that scale factor. SolveInstance uses the same expression as its fallback.
      pManager.AddNumberParameter("Tolerance for geometry detection", "T", "Tolerance for converting Geometry to user profile", GH_ParamAccess.item, 0.01 * GGRhino.GGRhino.mScaleToCAD);
      // Only colour, modifier and design attributes are marked optional. Notes, GUID and tolerance
      // carry defaults, so they still give a value when nothing is connected.
      pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = true;
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // Seeded with the same default as input 5, so tol keeps this value if GetData(5) fails.
      double tol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
      System.Drawing.Color col = System.Drawing.Color.Empty;
      GH_Colour ghcol = new GH_Colour();
      // prop and designAtts stay null when their inputs are empty, and the nulls are passed
      // straight into the Parameters constructor.
      ZenviNia.Structure.Props.StructPropSec.Section_Analysis prop = null;
      GH_PropSecMod gprop = new GH_PropSecMod();
      string notes = "", strGuid = "";
      if (DA.GetData(0, ref ghcol))
        col = ghcol.Value;

      // The cardinal point is not an input. Every result is built with TopRight.
      SAPSect.Cardinal cardinal = SAPSect.Cardinal.TopRight;
      if (DA.GetData(1, ref gprop))
        prop = gprop.Value;

      // The design input is read as a GH_FramePropConcreteDesignAtts, and its Value is taken as
      // the SAPDesignConcreteElementAtts.
      GH_FramePropConcreteDesignAtts gds = null;
      SAPDesignConcreteElementAtts designAtts = null;
      if (DA.GetData(2, ref gds))
        designAtts = gds.Value;
      DA.GetData(3, ref notes);
      DA.GetData(4, ref strGuid);
      DA.GetData(5, ref tol);
      // A new GUID is created on every solve. It is kept when the GUID text is empty, or when new
      // Guid(string) throws on unparsable text, because that exception is swallowed.
      System.Guid guid = System.Guid.NewGuid();
      try
      {
        if (!string.IsNullOrEmpty(strGuid))
          guid = new System.Guid(strGuid);
      }
      catch (Exception) { }
      GH_StructPropSecParams res = new GH_StructPropSecParams(new ZenviNia.Structure.Props.StructPropSec.Parameters(prop, notes, guid, tol, ghcol.Value, cardinal, designAtts));
      DA.SetData(0, res);
    }

    public override Guid ComponentGuid => new Guid("{C95648DB-FCF0-4374-A13F-6572101132CB}");
    protected override Bitmap Icon => Properties.Resources.props;
  }
  /// <summary>
  /// Creates an SAPPointMass from up to three translational masses and three mass moments of
  /// inertia, plus a flag choosing local or global axes.
  /// </summary>
  public class fensaNoPointMass : ggGHCompStructureAttributePoint
  {
    public fensaNoPointMass() : base(ggGH.mPref + "CreatePointMass", "ggPointMass", "Create Point Mass Data")
    { }
    public override GH_Exposure Exposure => GH_Exposure.quarternary;
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddNumberParameter("Mass1", "M1", "Mass in direction 1, units of mass consistent with model", GH_ParamAccess.item);
      pManager.AddNumberParameter("Mass2", "M2", "Mass in direction 2, units of mass consistent with model, will default to direction 1", GH_ParamAccess.item);
      pManager.AddNumberParameter("Mass3", "M3", "Mass in direction 2, units of mass consistent with model, will default to direction 1", GH_ParamAccess.item);
      pManager.AddNumberParameter("Inertia1", "I1", "Interial Mass in direction 1, units of mass consistent with model", GH_ParamAccess.item);
      pManager.AddNumberParameter("Inertia2", "I2", "Interial Mass in direction 2, units of mass consistent with model", GH_ParamAccess.item);
      pManager.AddNumberParameter("Inertia3", "I3", "Interial Mass in direction 3, units of mass consistent with model", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Local", "L", "Local axis if true, global if false", GH_ParamAccess.item, false);
      // Mass1 and Local are the only inputs not marked optional; Local still carries a default of
      // false.
      pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Mass", "M", "Structural Mass", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double m1 = 0, m2 = 0, m3 = 0, i1 = 0, i2 = 0, i3 = 0;
      bool local = false;
      // Mass1 gates everything. Without it no SAPPointMass is created and the output stays empty
      // for this iteration.
      if (DA.GetData(0, ref m1))
      {
        SAPPointMass pm = new SAPPointMass(m1);
        // Each later value overwrites the matching property only when its input holds data. An
        // unconnected M2, M3 or inertia leaves whatever the SAPPointMass(m1) constructor assigned.
        if (DA.GetData(1, ref m2))
          pm.MassTranslation2 = m2;
        if (DA.GetData(2, ref m3))
          pm.MassTranslation3 = m3;
        if (DA.GetData(3, ref i1))
          pm.MassMomentInertia1 = i1;
        if (DA.GetData(4, ref i2))
          pm.MassMomentInertia2 = i2;
        if (DA.GetData(5, ref i3))
          pm.MassMomentInertia3 = i3;
        // Local has a default of false, so this read normally succeeds and LocalCoordinates is set
        // to false when nothing is connected.
        if (DA.GetData(6, ref local))
          pm.LocalCoordinates = local;
        DA.SetData(0, new GH_PointMass(pm));
      }
    }

    public override Guid ComponentGuid => new Guid("{B98FCBDA-1639-4619-AFF1-EA187CA2B233}");
    protected override System.Drawing.Bitmap Icon => ggGH.mAddBeam;
  }
  /// <summary>
  /// Builds a StructNodeSupport from six spring values in the order X, Y, Z, XX, YY, ZZ.
  /// </summary>
  public class ggNodeSupport : ggGHCompStructureAttributes
  {
    public ggNodeSupport() : base(ggGH.mPref + "PointSupport", "ggPS", "Create Point Support Spring, Units consistent with SAP application")
    { }
    public override GH_Exposure Exposure => GH_Exposure.quarternary;
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddNumberParameter("Support X", "X", "Support X Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support Y", "Y", "Support Y Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support Z", "Z", "Support Z Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support XX", "XX", "Support XX Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support YY", "YY", "Support YY Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support ZZ", "ZZ", "Support ZZ Direction", GH_ParamAccess.item, 0.0);
      // All six inputs are optional with a default of 0.0, so an unconnected direction contributes
      // 0 to the support.
      pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Support", "S", "Point Support Spring", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double X = 0, Y = 0, Z = 0, XX = 0, YY = 0, ZZ = 0;
      // Return values are ignored. A failed read leaves the local at its starting 0.
      DA.GetData(0, ref X);
      DA.GetData(1, ref Y);
      DA.GetData(2, ref Z);
      DA.GetData(3, ref XX);
      DA.GetData(4, ref YY);
      DA.GetData(5, ref ZZ);
      // The argument order X, Y, Z, XX, YY, ZZ must match the order of the StructNodeSupport
      // constructor parameters.
      GH_NodeSupport ns = new GH_NodeSupport(new StructNodeSupport(X, Y, Z, XX, YY, ZZ));
      DA.SetData(0, ns);
    }
    /// <summary>
    /// Baking is switched off for this component.
    /// </summary>
    public override bool IsBakeCapable => false;
    public override Guid ComponentGuid => new Guid("{61F89303-F763-4631-ABE3-14E052FDF055}");
    protected override System.Drawing.Bitmap Icon => ggGH.mNodeSupport;
  }
  /// <summary>
  /// Produces the same GH_NodeSupport as ggNodeSupport, but its six values sit at inputs 1 to 6
  /// behind a leading Name input. It shares the registered name "PointSupport" but has a different
  /// ComponentGuid and hidden exposure.
  /// </summary>
  public class ggNodeSupport_OBSOLETE : ggGHCompStructureAttributes
  {
    public ggNodeSupport_OBSOLETE() : base(ggGH.mPref + "PointSupport", "ggPS", "Create Point Support Spring, Units consistent with SAP application")
    { }
    public override GH_Exposure Exposure => GH_Exposure.hidden;
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Support Name. Not Applicable for SAP2000", GH_ParamAccess.item);
      pManager.AddNumberParameter("Support X", "X", "Support X Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support Y", "Y", "Support Y Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support Z", "Z", "Support Z Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support XX", "XX", "Support XX Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support YY", "YY", "Support YY Direction", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Support ZZ", "ZZ", "Support ZZ Direction", GH_ParamAccess.item, 0.0);
      pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Support", "S", "Point Support Spring", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      double X = 0, Y = 0, Z = 0, XX = 0, YY = 0, ZZ = 0;
      // Reads start at index 1 because index 0 holds the Name input.
      DA.GetData(1, ref X);
      DA.GetData(2, ref Y);
      DA.GetData(3, ref Z);
      DA.GetData(4, ref XX);
      DA.GetData(5, ref YY);
      DA.GetData(6, ref ZZ);
      GH_NodeSupport ns = new GH_NodeSupport(new StructNodeSupport( X, Y, Z, XX, YY, ZZ));
      DA.SetData(0, ns);
    }
    public override bool IsBakeCapable => false;
    public override Guid ComponentGuid => new Guid("{53aeed2c-92a8-4bf1-91e3-891ba5145c75}");
    protected override System.Drawing.Bitmap Icon => ggGH.mNodeSupport;
  }
  /// <summary>
  /// Stages made here are registered with pelnoVan.allocateStage. Their IDs are kept in mExistData
  /// so ClearData can release them before the next solution.
  /// </summary>
  public class ggCreateStage : ggGHCompStructureElement
  {
    public ggCreateStage() : base(ggGH.mPref + "CreateStage", "ggStage", "Create a Stage for a Staged Construction Load Case. This is early work in progress so please contact support@structures.example if not behaving as intended or to implement further options")
    { }
    public override GH_Exposure Exposure => GH_Exposure.octonary;
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddIntegerParameter("Stage ID", "I", "Stage lowest acceptable ID. SAP requires Stages to Start at One and be in sequential order.", GH_ParamAccess.item, 1);
      pManager.AddGenericParameter("Operations", "O", "Operations to be completed at specific stage.", GH_ParamAccess.list);
      pManager.AddNumberParameter("Duration", "D", "Duration in days for the stage", GH_ParamAccess.item, 0.0);
      pManager.AddTextParameter("Comment", "D", "User Defined additional comments for the stage", GH_ParamAccess.item, "");
      pManager.AddBooleanParameter("Output", "O", "True or False, indicating if analysis output is to be saved for this stage.", GH_ParamAccess.item, false);
      // Only Comment and Output are marked optional. Stage ID and Duration carry defaults, while
      // Name and Operations do not.
      pManager[4].Optional = pManager[5].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Stage", "S", "Stage", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string strName = "";
      string strComment = "";

      double duration = 0;
      bool runCase = false;
      List<GH_StructStageOperation> ghoperations = new List<GH_StructStageOperation>();
      List<SAPStageOperation> operations = new List<SAPStageOperation>();
      int stageID = 1;
      // Without a Name, nothing is allocated and no stage is output.
      if (DA.GetData(0, ref strName))
      {
        DA.GetData(1, ref stageID);
        // If the Operations list cannot be read, duration, comment and output flag keep their
        // defaults (0, empty, false). The stage is still created, with an empty operation list.
        if (DA.GetDataList(2, ghoperations))
        {
          // ConvertAll unwraps each goo to its SAPStageOperation in input order.
          operations = ghoperations.ConvertAll<SAPStageOperation>(x => x.Value);
          DA.GetData(3, ref duration);
          DA.GetData(4, ref strComment);
          DA.GetData(5, ref runCase);

        }
        SAPStage sstage = new SAPStage(stageID, strName, operations, duration, strComment, runCase);
        // The ID is read from sstage after allocateStage, so the stored value is whatever the
        // stage holds once it is registered with pelnoVan.
        pelnoVan.allocateStage(sstage);
        // One ID is added per solve iteration, so a component run over N data branches holds N IDs
        // until the next ClearData.
        mExistData.Add(sstage.ID);
        DA.SetData(0, new GH_SAPStructStage(sstage));
      }
    }
    /// <summary>
    /// Grasshopper calls ClearData before recomputing. Each allocated ID is released first, then
    /// the list is emptied so that no ID is released a second time on a later call.
    /// </summary>
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        pelnoVan.releaseStage(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }
    public override Guid ComponentGuid => new Guid("{300B892F-B4CF-449B-B0C8-CE9F3DDFA419}");
    protected override Bitmap Icon => ggGH.mCreateList;
  }
  /// <summary>
  /// Builds the operation list for one stage: an ADD of a group at a given age, followed by one
  /// load operation per load pattern.
  /// </summary>
  public class ggCreateStageOpAdd : ggGHCompStructureElement
  {
    public ggCreateStageOpAdd() : base(ggGH.mPref + "CreateStageOpAdd", "ggStOpAdd", "Create a Stage Operation which adds objects for a Staged Construction Load Case Stage")
    { }
    public override GH_Exposure Exposure => GH_Exposure.octonary;
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Group", "O", "Group of Objects to Add to a particalur stage. If no Input this will default to ALL", GH_ParamAccess.item);
      pManager.AddNumberParameter("Age", "A", "The optional age of the added structure, at the time it is added, in days", GH_ParamAccess.item, 0.0);
      pManager.AddGenericParameter("Load Patterns", "P", "Load patterns to applied to the objects", GH_ParamAccess.list);
      pManager.AddNumberParameter("Scale Factors", "F", "Load factors to applied to the associated patterns", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Load if New", "L", "True/False. Load Objects will apply the specified loading to all objects in the specified group, regardless of whether or not they were added in the current stage. Load Objects if New (True) will only load objects which are in the specified group and were added in the current stage.", GH_ParamAccess.item,false);
      // Group, Scale Factors and Load if New are optional. Age carries a default, while Load
      // Patterns has none.
      pManager[0].Optional = pManager[3].Optional = pManager[4].Optional = true; 
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Stage Operations", "O", "Stage Operations which can be applied to a specific stage",GH_ParamAccess.list);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<SAPStageOperation> operations = new List<SAPStageOperation>();
      List<GH_StructStageOperation> ghoperations = new List<GH_StructStageOperation>();
      GH_List ghlist = new GH_List();
      double age =0;
      List<GH_LoadCase> ghLoads = new List<GH_LoadCase>();
      List<double> loadFactors= new List<double>();
      bool lifNew =false;
      // "ALL" is used when no group is connected. A connected group replaces it with its list's
      // Name.
      string groupName = "ALL";
      if (DA.GetData(0, ref ghlist))
      {
        groupName="";
        groupName = ghlist.Value.Name;
      }
      DA.GetData(1, ref age);
      // The ADD operation is always first in the output, ahead of any load operations.
      SAPStageOperation addOperation = new SAPStageOperation(SAPStageOperationType.ADD,SAPStageOperation.ObjectType.GROUP,groupName, age);
      operations.Add(addOperation);
      // Without load patterns, only the ADD operation is output, and the factors and flag are
      // never read.
      if (DA.GetDataList(2,ghLoads))
      {
        DA.GetDataList(3, loadFactors);
        DA.GetData(4,ref lifNew);
        List<SAPLoadPattern> ploads = new List<SAPLoadPattern>(ghLoads.Count);
        List<double> factors = new List<double>(ghLoads.Count);
        // Factors are paired with patterns by index and padded with 1.0. For example, patterns P1,
        // P2, P3 with factors [1.5] give 1.5, 1.0, 1.0. Factors beyond the pattern count are
        // ignored.
        for (int i = 0; i < ghLoads.Count; i++)
        {
          ploads.Add(ghLoads[i].Value);
          if (i<loadFactors.Count)
            factors.Add(loadFactors[i]);
          else factors.Add(1.0);
        }
        for (int i = 0; i < ploads.Count; i++)
        {
          SAPLoadPattern pload = ploads[i];
          SAPStageOperation pops = new SAPStageOperation();
          // True builds a LOAD operation and false builds a LOAD_ADD. Both use the same group
          // name, the pattern and its paired factor.
          if (lifNew == true)
          {
            pops = new SAPStageOperation(SAPStageOperationType.LOAD, SAPStageOperation.ObjectType.GROUP, groupName, SAPStageOperation.LoadType.LOAD, pload, factors[i]);
          }
          else
          {
            pops = new SAPStageOperation(SAPStageOperationType.LOAD_ADD, SAPStageOperation.ObjectType.GROUP, groupName, SAPStageOperation.LoadType.LOAD, pload, factors[i]);
          }
          operations.Add(pops);
        }        
      }
      // Each SAPStageOperation is wrapped as a GH_StructStageOperation in list order: the ADD
      // first, then one entry per pattern in input order.
      DA.SetDataList(0, new List<GH_StructStageOperation>(operations.ConvertAll<GH_StructStageOperation>(x=> new GH_StructStageOperation(x))));
    }

    public override bool Write(GH_IWriter writer)
    {
      return base.Write(writer);
    }
    public override Guid ComponentGuid => new Guid("{5311F76E-5FD8-43CD-86AA-44C3AB25980A}");
    protected override Bitmap Icon => ggGH.mAddBeam;
  }


}
