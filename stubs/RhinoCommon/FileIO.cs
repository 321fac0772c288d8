// Stand-in for RhinoCommon (Rhino, a CAD system) file options and archives: written from this project's calls; not the real library.
using System.IO;

namespace Rhino.FileIO
{
  public class FileReadOptions { }

  public class FileWriteOptions
  {
    public int FileVersion { get; set; } = 8;
    public bool WriteSelectedObjectsOnly { get; set; }
  }

  // A plug-in's chunk in a document file, written to memory.
  public class BinaryArchiveWriter
  {
    readonly MemoryStream stream = new MemoryStream();
    readonly BinaryWriter writer;
    internal BinaryArchiveWriter() { writer = new BinaryWriter(stream); }
    public void Write3dmChunkVersion(int major, int minor) { writer.Write(major); writer.Write(minor); }
    public void WriteString(string value) => writer.Write(value ?? "");
    internal byte[] ToArray() { writer.Flush(); return stream.ToArray(); }
  }

  // Reads back what a BinaryArchiveWriter wrote; reading past the end throws.
  public class BinaryArchiveReader
  {
    readonly BinaryReader reader;
    internal BinaryArchiveReader(byte[] data) { reader = new BinaryReader(new MemoryStream(data)); }
    public bool Read3dmChunkVersion(out int major, out int minor) { major = reader.ReadInt32(); minor = reader.ReadInt32(); return true; }
    public string ReadString() => reader.ReadString();
  }
}
