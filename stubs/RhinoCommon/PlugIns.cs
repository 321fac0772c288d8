// Stand-in for RhinoCommon (Rhino, a CAD system) plug-ins and commands: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Rhino.Commands;
using Rhino.FileIO;

namespace Rhino.PlugIns
{
  public enum LoadReturnCode { Success, ErrorShowDialog }
  public enum PlugInLoadTime { AtStartup }
  public enum LicenseCapabilities { SupportsRhinoAccounts = 1 }
  public enum ValidateResult { ErrorHideMessage = 2 }
  public class LicenseData { }
  public class LicenseLease
  {
    public LicenseLease(string productId, DateTime expiration) { Expiration = expiration; }
    public DateTime Expiration { get; }
  }
  public class LicenseLeaseChangedEventArgs : EventArgs
  {
    public LicenseLeaseChangedEventArgs(LicenseLease lease) { Lease = lease; }
    public LicenseLease Lease { get; }
  }
  public delegate ValidateResult ValidateProductKeyDelegate(string productKey, out LicenseData licenseData);
  public delegate void OnLeaseChangedDelegate(LicenseLeaseChangedEventArgs args, System.Drawing.Icon icon);

  public class PlugInInfo
  {
    internal PlugInInfo(PlugIn p) { plugIn = p; }
    readonly PlugIn plugIn;
    public bool IsLoaded => PlugIn.Loaded.Contains(plugIn);
    public string Version => plugIn.GetType().Assembly.GetName().Version.ToString();
  }

  public class FileTypeList
  {
    readonly List<string> extensions = new List<string>();
    /// <summary>
    /// The description is dropped here, while Rhino shows it in its file dialogs. Only the
    /// extension is kept, and IndexOf matches it against the end of the file name.
    /// </summary>
    public int AddFileType(string description, string extension) { extensions.Add(extension ?? ""); return extensions.Count - 1; }
    internal int IndexOf(string path) => extensions.FindIndex(e => e.Length > 0 && path.EndsWith(e.StartsWith(".") ? e : "." + e, StringComparison.OrdinalIgnoreCase));
  }

  public abstract class PlugIn
  {
    internal static readonly List<PlugIn> Loaded = new List<PlugIn>();
    public Guid Id { get; private set; }
    /// <summary>
    /// Defaults to AtStartup here, whereas RhinoCommon's PlugIn defaults to
    /// PlugInLoadTime.WhenNeeded.
    /// </summary>
    public virtual PlugInLoadTime LoadTime => PlugInLoadTime.AtStartup;
    protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;
    protected virtual void OnShutdown() { }
    public virtual object GetPlugInObject() => null;
    protected virtual bool ShouldCallWriteDocument(FileWriteOptions options) => false;
    protected virtual void WriteDocument(RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options) { }
    protected virtual void ReadDocument(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options) { }
    internal bool ShouldWrite(FileWriteOptions o) => ShouldCallWriteDocument(o);
    internal void Write(RhinoDoc d, BinaryArchiveWriter a, FileWriteOptions o) => WriteDocument(d, a, o);
    internal void Read(RhinoDoc d, BinaryArchiveReader a, FileReadOptions o) => ReadDocument(d, a, o);
    internal virtual void Loading() { }

    // There is no licence service here: every request is refused and no lease is ever granted.
    protected bool GetLicense(LicenseCapabilities capabilities, string textMask, ValidateProductKeyDelegate validateProductKeyDelegate, OnLeaseChangedDelegate leaseChangedDelegate) => false;

    public static PlugInInfo GetPlugInInfo(Guid pluginId)
    {
      var p = Loaded.FirstOrDefault(x => x.Id == pluginId);
      return p == null ? null : new PlugInInfo(p);
    }

    public static string[] GetInstalledPlugInFolders() => Loaded.Select(p => Path.GetDirectoryName(p.GetType().Assembly.Location)).Distinct().ToArray();

    // Rhino's part: creates the plug-in of the given class (its id is its assembly's Guid attribute),
    // calls OnLoad, and on success registers it, its file types and every command of its assembly.
    public static PlugIn LoadPlugIn(Type plugInType, out string errorMessage)
    {
      errorMessage = "";
      try
      {
        var p = (PlugIn)Activator.CreateInstance(plugInType);
        var guid = plugInType.Assembly.GetCustomAttribute<GuidAttribute>();
        p.Id = guid == null ? Guid.Empty : new Guid(guid.Value);
        if (p.OnLoad(ref errorMessage) != LoadReturnCode.Success) return null;
        Loaded.Add(p);
        p.Loading();
        foreach (var t in plugInType.Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
          Command.Registered.Add((Command)Activator.CreateInstance(t));
        return p;
      }
      catch (Exception e)
      {
        errorMessage = (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString();
        return null;
      }
    }
  }

  public abstract class FileImportPlugIn : PlugIn
  {
    internal FileTypeList FileTypes { get; private set; } = new FileTypeList();
    protected abstract FileTypeList AddFileTypes(FileReadOptions options);
    protected abstract bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options);
    internal override void Loading() => FileTypes = AddFileTypes(new FileReadOptions()) ?? new FileTypeList();
    internal bool Read(string filename, int index, RhinoDoc doc, FileReadOptions options) => ReadFile(filename, index, doc, options);
  }
}

namespace Rhino.Commands
{
  public enum Result { Success = 0, Failure = 3 }
  public enum RunMode { Interactive, Scripted }
  public enum Style { ScriptRunner = 2 }

  [AttributeUsage(AttributeTargets.Class)]
  public sealed class CommandStyleAttribute : Attribute
  {
    /// <summary>
    /// The styles argument is discarded in this stub, whereas RhinoCommon's attribute keeps it in
    /// its Styles property.
    /// </summary>
    public CommandStyleAttribute(Style styles) { }
  }

  public abstract class Command
  {
    internal static readonly List<Command> Registered = new List<Command>();
    public abstract string EnglishName { get; }
    public virtual Guid Id => GetType().GUID;
    protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);
    internal Result Run(RhinoDoc doc, RunMode mode) => RunCommand(doc, mode);
  }
}
