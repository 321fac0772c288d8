/*
 * Grasshopper component that splits a structural group into its name and the nodes, frames and
 * finite elements it holds. It asks the group's StructLists.StructList to fill three lists through
 * GetObjects. It then wraps each item for output as GH_Node, GH_Beam or GH_FiniteElem.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Drawing;
using Rhino.Geometry;

using GH_IO.Serialization;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;

using StructLists = ZenviNia.Structure.StructLists;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Inherits GH_Component directly rather than the plugin's structure-element base used by the
    /// other components shown.
    /// </summary>
    public class ggDecomposeGroup : GH_Component, ggGHDecomposeComponent
    {
                protected int mSuffix = -1; 
        public ggDecomposeGroup()
          : base(ggGH.mPref + "DeconstructGroup", "ggDeconstructGroup", "Deconstruct Group", ggGH.mGHCat, ggGH.mGHSubCat + "Elem")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Group", "G", "SAP Group", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Points", "P", "Points", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Frames", "F", "Frame Objects", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Areas", "A", "Area Objects", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Cables", "C", "Cables", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Solids", "S", "Solids", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Links", "L", "Links", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_List gl = null;
            if (DA.GetData(0, ref gl))
            {
                // The name is output even when the group does not hold a StructList.
                DA.SetData(0, gl.Value.Name);
                // These lists start empty and are filled only by GetObjects.
                List<StructNode> nodes = new List<StructNode>();
                List<SAPFrame> fs = new List<SAPFrame>();
                List<IStructFiniteElement> fes = new List<IStructFiniteElement>();
                // Only a StructList can fill the lists; any other group type leaves them empty, so
                // outputs 1 to 3 receive empty lists.
                if (gl.Value is StructLists.StructList)
                    (gl.Value as StructLists.StructList).GetObjects(nodes, fs, fes);
                // Each Select builds one wrapper per element, keeping the order in which
                // GetObjects produced them.
                DA.SetDataList(1, nodes.Select(x=> new GH_Node(x)));
                DA.SetDataList(2, fs.Select(x => new GH_Beam(x)));
                DA.SetDataList(3, fes.Select(x => new GH_FiniteElem(x)));
            }
        }
        
        public override bool Write(GH_IWriter writer)
        {
           
            return base.Write(writer);
        }
        /// <summary>
        /// The fixed GUID identifies this component in saved definitions.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{83E86EEC-C55A-4DCC-A9FD-54290B06ED74}"); } }

        protected override System.Drawing.Bitmap Icon { get { return ggGH.mCreateList; } }
    }
}
