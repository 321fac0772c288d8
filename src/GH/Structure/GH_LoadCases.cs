using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Geometry;

using ZenviNia.Structure;
using System.Windows.Forms;
using Rhino.Collections;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.GH.Structure
{
}
