// Stand-in for GH_IO (Grasshopper's archive library): written from this project's calls; not the real library.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GH_IO { internal static class GH_IONamespace { } }
namespace GH_IO.Types { internal static class GH_TypesNamespace { } }

namespace GH_IO.Serialization
{
  public class GH_Item
  {
    internal object m_value;
    public GH_Item(string name, int index, object value) { Name = name; Index = index; m_value = value; }
    public string Name { get; }
    public int Index { get; }
    public int _int32 => m_value is int i ? i : Convert.ToInt32(m_value, CultureInfo.InvariantCulture);
    public string _string => m_value as string;
    public override string ToString() => Name + "=" + m_value;
  }

  public interface GH_IWriter
  {
    GH_IWriter CreateChunk(string name);
    GH_IWriter CreateChunk(string name, int index);
    void SetBoolean(string name, bool value);
    void SetString(string name, string value);
    void SetInt32(string name, int value);
  }

  public interface GH_IReader
  {
    string Name { get; }
    int ChunkCount { get; }
    List<GH_Chunk> Chunks { get; }
    List<GH_Item> Items { get; }
    bool ChunkExists(string name);
    bool ItemExists(string name);
    GH_IReader FindChunk(string name);
    GH_IReader FindChunk(string name, int index);
    int GetInt32(string name);
    string GetString(string name);
    bool TryGetBoolean(string name, ref bool value);
    bool TryGetInt32(string name, ref int value);
    bool TryGetString(string name, ref string value);
  }

  public class GH_Chunk : GH_IReader, GH_IWriter
  {
    public GH_Chunk(string name, int index = -1) { Name = name; Index = index; }
    public string Name { get; }
    public int Index { get; }
    public List<GH_Chunk> Chunks { get; } = new List<GH_Chunk>();
    public List<GH_Item> Items { get; } = new List<GH_Item>();
    public int ChunkCount => Chunks.Count;
    public int ItemCount => Items.Count;

    public GH_IWriter CreateChunk(string name) => CreateChunk(name, -1);
    public GH_IWriter CreateChunk(string name, int index)
    {
      var c = new GH_Chunk(name, index);
      Chunks.Add(c);
      return c;
    }
    public bool ChunkExists(string name) => FindChunk(name) != null;
    public GH_IReader FindChunk(string name) => Chunks.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    public GH_IReader FindChunk(string name, int index) => Chunks.FirstOrDefault(c => c.Index == index && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
    public bool RemoveChunk(string name) { var c = FindChunk(name) as GH_Chunk; return c != null && Chunks.Remove(c); }
    public bool RemoveChunk(GH_Chunk chunk) => Chunks.Remove(chunk);

    GH_Item Find(string name) => Items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
    void Set(string name, object value)
    {
      if (name == null) throw new ArgumentNullException(nameof(name));
      Items.RemoveAll(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
      Items.Add(new GH_Item(name, -1, value));
    }
    GH_Item Get(string name) => Find(name) ?? throw new KeyNotFoundException("Item '" + name + "' not found in chunk '" + Name + "'");
    bool TryGet<T>(string name, ref T value)
    {
      if (Find(name)?.m_value is T t) { value = t; return true; }
      return false;
    }
    public bool ItemExists(string name) => Find(name) != null;
    public void SetBoolean(string name, bool value) => Set(name, value);
    public void SetString(string name, string value) => Set(name, value);
    public void SetInt32(string name, int value) => Set(name, value);
    public int GetInt32(string name) => Get(name)._int32;
    public string GetString(string name) => Get(name)._string;
    public bool TryGetBoolean(string name, ref bool value) => TryGet(name, ref value);
    public bool TryGetInt32(string name, ref int value) => TryGet(name, ref value);
    public bool TryGetString(string name, ref string value) => TryGet(name, ref value);

    // Text form: "chunk NAME INDEX { ... }" blocks and "TYPE NAME = VALUE" lines, names and strings escaped.
    internal void WriteText(StringBuilder sb, int depth)
    {
      string pad = new string(' ', depth * 2);
      sb.Append(pad).Append("chunk ").Append(Esc(Name)).Append(' ').Append(Index).Append('\n');
      foreach (var it in Items)
      {
        object v = it.m_value;
        string type = v is int ? "int" : v is bool ? "bool" : v == null ? "null" : "string";
        string val = v == null ? "" : Esc(Convert.ToString(v, CultureInfo.InvariantCulture));
        sb.Append(pad).Append("  ").Append(type).Append(' ').Append(Esc(it.Name)).Append(' ').Append(val).Append('\n');
      }
      foreach (var c in Chunks) c.WriteText(sb, depth + 1);
      sb.Append(pad).Append("end\n");
    }
    internal static GH_Chunk ReadText(string[] lines, ref int at)
    {
      var head = lines[at++].Trim().Split(' ');
      if (head.Length < 3 || head[0] != "chunk") throw new FormatException("Expected a chunk at line " + at);
      var chunk = new GH_Chunk(Unesc(head[1]), int.Parse(head[2], CultureInfo.InvariantCulture));
      while (at < lines.Length)
      {
        string line = lines[at].Trim();
        if (line == "end") { at++; return chunk; }
        if (line.StartsWith("chunk ")) { chunk.Chunks.Add(ReadText(lines, ref at)); continue; }
        at++;
        var p = line.Split(new[] { ' ' }, 3);
        string s = p.Length > 2 ? Unesc(p[2]) : "";
        object v = p[0] == "int" ? int.Parse(s, CultureInfo.InvariantCulture) : p[0] == "bool" ? bool.Parse(s) : p[0] == "null" ? null : (object)s;
        chunk.Items.Add(new GH_Item(Unesc(p[1]), -1, v));
      }
      throw new FormatException("Chunk '" + chunk.Name + "' is not closed");
    }
    static string Esc(string s) => s == null ? "" : s.Replace("%", "%25").Replace(" ", "%20").Replace("\n", "%0A").Replace("\r", "%0D");
    static string Unesc(string s) => s.Replace("%0D", "\r").Replace("%0A", "\n").Replace("%20", " ").Replace("%25", "%");
  }

  public class GH_Archive
  {
    GH_Chunk m_root = new GH_Chunk("Root");
    public GH_Chunk GetRootNode => m_root;

    /// <summary>
    /// This reads only the stub's own line-based text format (first non-blank line "GH_Archive 1"),
    /// and any failure, including an exception, gives false. Grasshopper's GH_IO reads binary and
    /// XML archives, so files saved by Grasshopper cannot be read by this stub, and the stub's
    /// files cannot be read by Grasshopper.
    /// </summary>
    public bool ReadFromFile(string path)
    {
      try
      {
        var lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray();
        if (lines.Length == 0 || lines[0] != "GH_Archive 1") return false;
        int at = 1;
        m_root = GH_Chunk.ReadText(lines, ref at);
        return true;
      }
      catch (Exception) { return false; }
    }

    /// <summary>
    /// This writes the stub's own text format (the "GH_Archive 1" header, then nested chunk blocks
    /// produced by WriteText), whereas GH_IO writes binary or XML archives. The backup copy is the
    /// existing file under the same path with ".bak" added, overwritten when such a copy already
    /// exists.
    /// </summary>
    public bool WriteToFile(string path, bool overwrite, bool createBackup)
    {
      if (File.Exists(path))
      {
        if (!overwrite) return false;
        if (createBackup) File.Copy(path, path + ".bak", true);
      }
      var sb = new StringBuilder("GH_Archive 1\n");
      m_root.WriteText(sb, 0);
      File.WriteAllText(path, sb.ToString());
      return true;
    }
  }
}
