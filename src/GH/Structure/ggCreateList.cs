/*
 * Grasshopper component that gathers structural nodes, beams and areas into a named group
 * allocated in the shared pelnoVan store. Inputs are flattened and sorted into three ID sets, and
 * an optional numeric suffix extends the group name. The resulting list ID is kept in mExistData
 * so ClearData can release it through pelnoVan.releaseList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.GUI;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;

using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using ZenviNia.Structure;

using StructLists = ZenviNia.Structure.StructLists;
using static ZenviNia.GH.ggGH;
namespace ZenviNia.GH.Structure
{
	public class ggCreateList : ggGHCompStructureElement
	{
		/// <summary>
		/// Lets derived components reuse the solve and release logic under their own name,
		/// abbreviation and description.
		/// </summary>
		public ggCreateList(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
		public ggCreateList() : base(mPref + "CreateGroup", "ggGroup", "Create Group") { }
		protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Group", "G", "Structure Group", GH_ParamAccess.list); }

		public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("StructObj", "S", "Structure Objects", GH_ParamAccess.list);
			// Flattening merges every branch of the object input into one list, so the objects
			// from all branches go into one group.
			pManager[0].DataMapping = GH_DataMapping.Flatten;
			pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
			pManager.AddGenericParameter("Options", "O", "Group Options", GH_ParamAccess.item); pManager[2].Optional = true;
			pManager.AddIntegerParameter("Increment Suffix Start", "S", "Append list incremental number to list name, ignored if negative", GH_ParamAccess.item, -1); pManager[3].Optional = true;
			pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item, Color.Empty);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string sID = "";
			try
			{
				string sName = ""; List<IGH_Goo> lInput = new List<IGH_Goo>();
				DA.GetDataList(0, lInput); DA.GetData(1, ref sName);
				// The sets drop duplicate IDs, and objects of any other type are skipped without a
				// message. Beams are kept only when valid, and both SAP areas and finite elements
				// go into the area set.
				HashSet<int> setNodes = new HashSet<int>(), setBeams = new HashSet<int>(), setAreas = new HashSet<int>();
				for (int j = 0; j < lInput.Count; j++)
				{
					IGH_Goo goo = lInput[j];
					GH_Node nodeGoo = goo as GH_Node;
					if (nodeGoo != null)
					{
						setNodes.Add(nodeGoo.Value.ID);
						// Node IDs are also collected as text, which is reported if the solve
						// throws.
						sID += nodeGoo.Value.ID.ToString() + " ";
						continue;
					}
					GH_Beam beamGoo = goo as GH_Beam;
					if (beamGoo != null)
					{
						if (beamGoo.IsValid)
							setBeams.Add(beamGoo.Value.ID);
						continue;
					}
					GH_SAPArea areaGoo = goo as GH_SAPArea;
					if (areaGoo != null)
					{
						setAreas.Add(areaGoo.Value.ID);
						continue;
					}
					GH_FiniteElem feGoo = goo as GH_FiniteElem;
					if (feGoo != null)
					{
						setAreas.Add(feGoo.Value.ID);
						continue;
					}

				}
				GH_GroupOptions ggo = new GH_GroupOptions();
				DA.GetData(2, ref ggo);
				GH_Colour goo1 = new GH_Colour(Color.Empty);
				DA.GetData(4, ref goo1);
				int iSuffix = -1;
				DA.GetData(3, ref iSuffix);
				// The suffix counts up across the lists made since the last ClearData: with a
				// start of 1 and name G, the first call gives G1 and the second G2.
				if (iSuffix >= 0)
					sName += (iSuffix + mExistData.Count).ToString();
				List<GH_List> lGroup = new List<GH_List>();
				// When no options or colour are supplied, the default GH_GroupOptions and
				// Color.Empty are passed.
				StructLists.StructList list = pelnoVan.allocateList(1, sName, setNodes, setBeams, setAreas, ggo.Value, goo1.Value);
				mExistData.Add(list.ID);
				lGroup.Add(new GH_List(list));
				if (lGroup.Count > 0)
					DA.SetDataList(0, lGroup);
			}
			catch (Exception e)
			{
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sID);
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.StackTrace);
			}
		}

		/// <summary>
		/// Hands every group ID from earlier solutions back to pelnoVan. Clearing mExistData also
		/// restarts the suffix count.
		/// </summary>
		public override void ClearData()
		{
			for (int i = 0; i < mExistData.Count; i++)
				pelnoVan.releaseList(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}

		public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
		public override Guid ComponentGuid { get { return new Guid("{B7402A22-4487-4e82-9E03-C5E4E04C307B}"); } }
		protected override System.Drawing.Bitmap Icon { get { return ggGH.mCreateList; } } 
	}
}
