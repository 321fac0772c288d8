// Stand-in for Grasshopper (the host that loads this plug-in) data trees: written from this project's calls; not the real library.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
  /// <summary>
  /// GH_Path is a struct in this stub, whereas Grasshopper's GH_Path is a class, so a default or
  /// unassigned path here reads as the empty path {} (Indices falls back to an empty array) instead
  /// of being null, and copies are values rather than shared references.
  /// </summary>
  public struct GH_Path : IComparable<GH_Path>, IEquatable<GH_Path>
  {
    int[] m_path;
    public GH_Path(params int[] path) { m_path = (int[])path.Clone(); }
    internal int[] Indices => m_path ?? new int[0];
    public GH_Path AppendElement(int index) => new GH_Path(Indices.Concat(new[] { index }).ToArray());
    public bool FromString(string path)
    {
      var parts = (path ?? "").Trim().Trim('{', '}').Split(';').Where(p => p.Trim().Length > 0).ToArray();
      var r = new int[parts.Length];
      for (int i = 0; i < parts.Length; i++) if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out r[i])) return false;
      m_path = r;
      return true;
    }
    public override string ToString() => "{" + string.Join(";", Indices) + "}";
    public int CompareTo(GH_Path other)
    {
      int[] a = Indices, b = other.Indices;
      for (int i = 0; i < Math.Min(a.Length, b.Length); i++) if (a[i] != b[i]) return a[i].CompareTo(b[i]);
      return a.Length.CompareTo(b.Length);
    }
    public bool Equals(GH_Path other) => CompareTo(other) == 0;
    public override bool Equals(object obj) => obj is GH_Path p && Equals(p);
    public override int GetHashCode() => Indices.Aggregate(17, (h, i) => h * 31 + i);
  }

  public interface IGH_Structure
  {
    IList<GH_Path> Paths { get; }
    int DataCount { get; }
    IList get_Branch(GH_Path path);
  }

  // A tree of goo: branches of items kept in path order.
  public class GH_Structure<T> : IGH_Structure, IEnumerable<T> where T : IGH_Goo
  {
    readonly SortedDictionary<GH_Path, List<T>> m_branches = new SortedDictionary<GH_Path, List<T>>();
    public GH_Structure() { }
    public IList<GH_Path> Paths => m_branches.Keys.ToList();
    public int DataCount => m_branches.Values.Sum(b => b.Count);
    public bool IsEmpty => DataCount == 0;
    IList IGH_Structure.get_Branch(GH_Path path) => m_branches.TryGetValue(path, out var b) ? b : null;
    public List<T> EnsurePath(GH_Path path)
    {
      if (!m_branches.TryGetValue(path, out var b)) m_branches[path] = b = new List<T>();
      return b;
    }
    public void Append(T data) => Append(data, m_branches.Count == 0 ? new GH_Path(0) : m_branches.Keys.Last());
    public void Append(T data, GH_Path path) => EnsurePath(path).Add(data);
    public void AppendRange(IEnumerable<T> data) => AppendRange(data, m_branches.Count == 0 ? new GH_Path(0) : m_branches.Keys.Last());
    public void AppendRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);
    public void Clear() => m_branches.Clear();
    public T get_FirstItem(bool ignoreNulls) => this.FirstOrDefault(x => !ignoreNulls || x != null);
    public T FirstItem => get_FirstItem(false);
    public IEnumerator<T> GetEnumerator() => m_branches.Values.SelectMany(b => b).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    public override string ToString() => "Tree (Paths=" + m_branches.Count + ", Data=" + DataCount + ")";
  }
}
