// Stand-in for RhinoCommon (Rhino, a CAD system) application and document: written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino.Commands;
using Rhino.DocObjects.Tables;
using Rhino.FileIO;
using Rhino.PlugIns;

namespace Rhino
{
  public enum UnitSystem { None = 0, Millimeters = 2, Inches = 8, Feet = 9 }

  public class DocumentEventArgs : EventArgs
  {
    public DocumentEventArgs(RhinoDoc doc) { Document = doc; }
    public RhinoDoc Document { get; }
  }

  public class DocumentOpenEventArgs : DocumentEventArgs
  {
    public DocumentOpenEventArgs(RhinoDoc doc, string fileName) : base(doc) { FileName = fileName; }
    public string FileName { get; }
  }

  public class RhinoDoc
  {
    static RhinoDoc active;
    UnitSystem units = UnitSystem.Millimeters;
    public static RhinoDoc ActiveDoc => active ?? (active = new RhinoDoc());
    public static event EventHandler<DocumentEventArgs> DocumentPropertiesChanged;
    public static event EventHandler<DocumentOpenEventArgs> EndOpenDocument;
    public UnitSystem ModelUnitSystem { get => units; set { units = value; DocumentPropertiesChanged?.Invoke(this, new DocumentEventArgs(this)); } }
    public double ModelAbsoluteTolerance { get; set; } = 0.001;
    public double ModelAngleToleranceRadians { get; set; } = Math.PI / 180;
    public ObjectTable Objects { get; } = new ObjectTable();
    public LayerTable Layers { get; } = new LayerTable();
    public ViewTable Views { get; } = new ViewTable();
    public NamedConstructionPlaneTable NamedConstructionPlanes { get; } = new NamedConstructionPlaneTable();
    public DocObjects.ObjectAttributes CreateDefaultAttributes() => new DocObjects.ObjectAttributes { LayerIndex = Layers.CurrentLayerIndex };

    // Saves the plug-ins' document data: per plug-in its id and the bytes its WriteDocument wrote.
    public bool Write3dmFile(string path, FileWriteOptions options)
    {
      using (var w = new BinaryWriter(File.Create(path)))
        foreach (var p in PlugIn.Loaded.Where(p => p.ShouldWrite(options)))
        {
          var archive = new BinaryArchiveWriter();
          p.Write(this, archive, options);
          byte[] data = archive.ToArray();
          w.Write(p.Id.ToString()); w.Write(data.Length); w.Write(data);
        }
      return true;
    }

    // Opens a file as a new active document: a .3dm file hands each plug-in its saved data,
    // any other file goes to the loaded import plug-in that registered its extension.
    public static RhinoDoc Open(string filePath)
    {
      var doc = new RhinoDoc();
      var options = new FileReadOptions();
      if (string.Equals(Path.GetExtension(filePath), ".3dm", StringComparison.OrdinalIgnoreCase))
      {
        using (var r = new BinaryReader(File.OpenRead(filePath)))
          while (r.BaseStream.Position < r.BaseStream.Length)
          {
            Guid id = new Guid(r.ReadString());
            byte[] data = r.ReadBytes(r.ReadInt32());
            PlugIn.Loaded.FirstOrDefault(p => p.Id == id)?.Read(doc, new BinaryArchiveReader(data), options);
          }
      }
      else
      {
        var found = PlugIn.Loaded.OfType<FileImportPlugIn>().Select(p => (p, i: p.FileTypes.IndexOf(filePath))).FirstOrDefault(t => t.i >= 0);
        if (found.p == null || !found.p.Read(filePath, found.i, doc, options)) return null;
      }
      active = doc;
      EndOpenDocument?.Invoke(null, new DocumentOpenEventArgs(doc, filePath));
      return doc;
    }
  }

  public static class RhinoApp
  {
    static readonly Queue<string> input = new Queue<string>();
    public static bool IsRunningHeadless => true;
    public static void Write(string message) => Console.Write(message);
    public static void WriteLine(string message) => Console.WriteLine(message);

    // Runs the command named by the script's first word in the active document; the remaining
    // words ("quoted" ones may hold spaces) are the answers its prompts read. Rhino's own Open
    // takes the first of them as the file to open. True when the command succeeded.
    public static bool RunScript(string script, bool echo)
    {
      var words = System.Text.RegularExpressions.Regex.Matches(script ?? "", "\"[^\"]*\"|\\S+").Cast<System.Text.RegularExpressions.Match>().Select(m => m.Value.Trim('"')).ToArray();
      if (words.Length == 0) return false;
      string name = words[0].TrimStart('_', '-', '!');
      bool open = string.Equals(name, "Open", StringComparison.OrdinalIgnoreCase);
      Command cmd = Command.Registered.FirstOrDefault(c => string.Equals(c.EnglishName, name, StringComparison.OrdinalIgnoreCase));
      if (cmd == null && !open) { if (echo) WriteLine("Unknown command: " + name); return false; }
      input.Clear();
      foreach (var w in words.Skip(1)) input.Enqueue(w);
      bool ok = open ? RhinoDoc.Open(NextInput() ?? "") != null : cmd.Run(RhinoDoc.ActiveDoc, RunMode.Scripted) == Result.Success;
      input.Clear();
      return ok;
    }

    internal static string NextInput() => input.Count > 0 ? input.Dequeue() : null;
  }
}
