// Stand-in for RhinoCommon (Rhino, a CAD system) common base object: written from this project's calls; not the real library.
using System;

namespace Rhino.Runtime
{
  public abstract class CommonObject : IDisposable
  {
    public void Dispose() { }
  }
}
