/*
 * Keeps a hidden settings object, flagged obsolete, inside a Grasshopper document. It carries bake
 * options and the model unit system. The file also declares enum parameter and wrapper types for
 * structural units. FindSettings and EnsureSettings look up or create the settings object. While a
 * document is opening, a pending instance in mOpeningSettings is returned instead, and
 * FinishOpeningDoc adds it only if no settings object was loaded. Write and Read keep the two bake
 * flags and the unit name in a SettingsData chunk, then defer to the base serializer.
 */
using Rhino;
using System;
using System.Linq;
using Grasshopper.Kernel;
using System.Windows.Forms;


namespace ZenviNia.GH
{
  public sealed class ggGHSettingsDocObject : GH_DocumentObject
  {
    /// <summary>
    /// Static and shared by all documents. While it is non-null, FindSettings returns it for any
    /// document, so FinishOpeningDoc has to clear it once the open is complete.
    /// </summary>
    internal static ggGHSettingsDocObject mOpeningSettings = null;

    public Rhino.UnitSystem DocumentUnits;
    public ZenviNia.Structure.StructureAnalysisModel.BakeOptions BakeOptions = new ZenviNia.Structure.StructureAnalysisModel.BakeOptions();

    public ggGHSettingsDocObject() : base("ggGrasshopperSettings", "ggGrasshopperSettings", "ggGrasshopperSettings", string.Empty, string.Empty)
    {

    }

    public override void CreateAttributes()
    {
      m_attributes = new ggGHSettingsAttributes(this);
    }

    public override Guid ComponentGuid
    {
      get { return new Guid("{631D7350-E868-456B-B562-172BA1424F58}"); }
    }
    public override GH_Exposure Exposure => GH_Exposure.hidden;
    public override bool Obsolete => true;

    #region Helpers
    /// <summary>
    /// Returns the pending instance if there is one. With a null document it creates that pending
    /// instance, and later calls reuse it. Otherwise it returns the first settings object in the
    /// document, or null if the document has none.
    /// </summary>
    public static ggGHSettingsDocObject FindSettings(GH_Document doc)
    {
      if (mOpeningSettings != null)
        return mOpeningSettings;
      if (doc == null)
        return mOpeningSettings = new ggGHSettingsDocObject();
      foreach (IGH_DocumentObject obj in doc.Objects)
      {
        ggGHSettingsDocObject rc = obj as ggGHSettingsDocObject;
        if (rc != null)
          return rc;
      }
      return null;
    }
    public static ggGHSettingsDocObject EnsureSettings(GH_DocumentObject docObject)
    {
      return EnsureSettings(docObject.OnPingDocument());
    }
    /// <summary>
    /// A new object is added only when FindSettings returns null, which happens only for a non-null
    /// document with no settings object. AddObject is therefore never reached with a null document.
    /// </summary>
    public static ggGHSettingsDocObject EnsureSettings(GH_Document doc)
    {
      ggGHSettingsDocObject settings = FindSettings(doc);
      if (settings == null)
      {
        settings = new ggGHSettingsDocObject();
        doc.AddObject(settings, false, Int32.MaxValue);
      }
      return settings;
    }

    /// <summary>
    /// The loop runs over a snapshot array because RemoveObject changes doc.Objects. Every settings
    /// object is removed, but a pending mOpeningSettings is left untouched.
    /// </summary>
    public static void RemoveSettings(GH_Document doc)
    {
      foreach (IGH_DocumentObject obj in doc.Objects.ToArray())
      {
        if (obj is ggGHSettingsDocObject)
          doc.RemoveObject(obj, false);
      }
    }

    /// <summary>
    /// The pending instance is added only if the loaded document has no settings object, so a saved
    /// one takes precedence. The static is cleared in either case, so later lookups scan the
    /// document.
    /// </summary>
    public static void FinishOpeningDoc(GH_Document doc)
    {
      if (mOpeningSettings != null)
      {
        if (!doc.Objects.OfType<ggGHSettingsDocObject>().Any())
          doc.AddObject(mOpeningSettings, false, Int32.MaxValue);
        mOpeningSettings = null;
      }
    }

    #endregion

    /// <summary>
    /// The bake flags are always written. The units are refreshed from the active Rhino document
    /// when Rhino is not headless, and are written only when they are not UnitSystem.None. Any
    /// exception in that block is swallowed, so the save still completes.
    /// </summary>
    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("SettingsData");
      chunk.SetBoolean("PlaceInClipboard", BakeOptions.PlaceInClipboard);
      chunk.SetBoolean("NewFile", BakeOptions.NewFile);
      try
      {
        if (!RhinoApp.IsRunningHeadless)
        {
          var doc = RhinoDoc.ActiveDoc;
          if (doc != null)
            DocumentUnits = doc.ModelUnitSystem;
        }
        if (DocumentUnits != UnitSystem.None)
          chunk.SetString("DocumentUnits", DocumentUnits.ToString());
      }
      catch { }
      return base.Write(writer);
    }
    /// <summary>
    /// Each value is applied only if its key is present, so older files keep the current defaults.
    /// Units are parsed by enum name, which matches the ToString form that Write stores; an unknown
    /// name leaves DocumentUnits unchanged.
    /// </summary>
    public override bool Read(GH_IO.Serialization.GH_IReader reader)
    {
      GH_IO.Serialization.GH_IReader chunk = reader.FindChunk("SettingsData");
      if (chunk != null)
      {
        bool val = false;
        if (chunk.TryGetBoolean("PlaceInClipboard", ref val))
          BakeOptions.PlaceInClipboard = val;
        if (chunk.TryGetBoolean("NewFile", ref val))
          BakeOptions.NewFile = val;

        string temp = "";
        UnitSystem temp2;
        if (chunk.TryGetString("DocumentUnits", ref temp) && Enum.TryParse<UnitSystem>(temp, out temp2))
          DocumentUnits = temp2;
      }
      return base.Read(reader);
    }
  }
  public class ParameterForceUnit : ggEnumParam<Units.Force>
  {
    public ParameterForceUnit() { }
    public override Guid ComponentGuid => new Guid("{ea5e8c69-ad0e-42b1-af6c-3792b4f5c8d1}");
  }
  public class ParameterMomentUnit : ggEnumParam<Units.Moment>
  {
    public ParameterMomentUnit() { }
    public override Guid ComponentGuid => new Guid("{148ae96b-7486-4100-9ed9-3599730338fd}");
  }
  public class ParameterForcePerLength : ggEnumParam<Units.ForcePerLength>
  {
    public ParameterForcePerLength() { }
    public override Guid ComponentGuid => new Guid("{b3403a1e-08f8-412c-aed7-f93a94330a6c}");
  }
  public class ParameterStress : ggEnumParam<Units.Stress>
  {
    public ParameterStress() { }
    public override Guid ComponentGuid => new Guid("{66821270-1c9a-482b-a675-80ce7adab2f8}");
  }
  public class ParameterPressure : ggEnumParam<Units.Stress>
  {
    public ParameterPressure() { }
    public override Guid ComponentGuid => new Guid("{1a2f6ead-328b-4aa1-aebf-a153aaa7d59d}");
  }
  public class ParameterMass : ggEnumParam<Units.Mass>
  {
    public ParameterMass() { }
    public override Guid ComponentGuid => new Guid("{ee16811e-58e4-4bd1-8cc0-7d7beaacad20}");
  }
  /// <summary>
  /// The parameterless constructors pick the default unit, for example NewtonPerMeter for force per
  /// length, N for force and kg for mass. GH_Pressure reuses the Stress enum.
  /// </summary>
  public class GH_ForcePerLength : GH_SSIEnum<Units.ForcePerLength>
  {
    public GH_ForcePerLength() : base(Units.ForcePerLength.NewtonPerMeter) { }
    public GH_ForcePerLength(Units.ForcePerLength value) : base(value) { }
  }
  public class GH_Stress : GH_SSIEnum<Units.Stress>
  {
    public GH_Stress() : base(Units.Stress.NewtonPerSquareMeter) { }
    public GH_Stress(Units.Stress value) : base(value) { }
  }
  public class GH_Pressure : GH_SSIEnum<Units.Stress>
  {
    public GH_Pressure() : base(Units.Stress.NewtonPerSquareMeter) { }
    public GH_Pressure(Units.Stress value) : base(value) { }
  }
  public class GH_ForceUnit : GH_SSIEnum<Units.Force>
  {
    public GH_ForceUnit() : base(Units.Force.N) { }
    public GH_ForceUnit(Units.Force value) : base(value) { }
  }
  public class GH_MomentUnit : GH_SSIEnum<Units.Moment>
  {
    public GH_MomentUnit() : base(Units.Moment.NM) { }
    public GH_MomentUnit(Units.Moment value) : base(value) { }
  }
  public class GH_MassUnit : GH_SSIEnum<Units.Mass>
  {
    public GH_MassUnit() : base(Units.Mass.kg) { }
    public GH_MassUnit(Units.Mass value) : base(value) { }
  }
}
