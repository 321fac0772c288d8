/*
 * Grasshopper component that creates a structural frame element from a section property id and
 * either a centre-line curve or two ends. Each end can be a node id, a node or a point. An
 * optional orientation input (surface, node, vector, point or id) gives an orientation point or
 * node id, and angle, cardinal point, name, attributes and Guid complete the attributes.
 * pelnoVan.allocateBeam builds the element, and its ID is recorded in mExistData so ClearData can
 * release every element this component allocated.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using GH_IO.Serialization;
using System.Drawing;

using ZenviNia.Structure.SAP;
using static ZenviNia.Structure.Elements.StructElem;
using ZenviNia.GGRhino;
namespace ZenviNia.GH.Structure
{
    public class ggCreateFrame : ggGHCompStructureElement
	{
		/// <summary>
		/// Prefix used in the name of the attributes input.
		/// </summary>
		internal static string mLabel = "Frame";
		public ggCreateFrame() : base(ggGH.mPref + "CreateFrame", "ggFE", "Create Structural Frame Element") {}
		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddIntegerParameter("Frame Prop", "P", "Frame Property or Frame auto-selection set to assign to Frame Element. Also possible to provide structural Model ID's of Frame Section Property", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node/CL", "NCL", "First Node or Curve CL", GH_ParamAccess.item);
			pManager.AddGenericParameter("Node 2", "N2", "Second Node", GH_ParamAccess.item);
			pManager.AddGenericParameter("Orientation", "O", "Orientation Vector or Surface Normal", GH_ParamAccess.item);
			pManager.AddNumberParameter("Angle", "A", "Section profile orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
			string[] cardSummary = Enum.GetNames(typeof(SAPSect.Cardinal));
			pManager.AddIntegerParameter("Cardinal", "C", "Cardinal Point " + ggGHBasic.summarizeEnum(cardSummary), GH_ParamAccess.item, 9);
			ggGHBasic.setIntParameterWithEnum(pManager[5] as Param_Integer, cardSummary);
			pManager.AddTextParameter("Name", "N", "Optional " + ggGH.mLabelBeam + " Name", GH_ParamAccess.item);
			pManager.AddGenericParameter(mLabel + " Atts", "A", "Attributes of Frame", GH_ParamAccess.item);
			pManager.AddTextParameter("Guid", "G", "Guid", GH_ParamAccess.item);

			// Node 2, orientation, angle, name, attributes and Guid are optional; the frame
			// property and the first node or curve are required.
			pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGeometryParameter("Frame Element", "E", "Structural Frame Element", GH_ParamAccess.item);
		}


		protected override void SolveInstance(IGH_DataAccess DA)
		{
			try
			{
				double rotation = 0;
				IGH_Goo goo0 = null, goo1 = null, goo2 = null;
				// Unset points and the distinct negative ids mark ends or orientation that were
				// not given, and they are passed to allocateBeam as they are.
				Point3d ptS = Point3d.Unset, ptE = Point3d.Unset, ptY = Point3d.Unset;
				int idS = -1, idE = -2, idY = -3;
				Curve cv = null;
				int id = 0;
				// Without a frame property id, the component outputs nothing.
				if (DA.GetData(0, ref id))
				{
					// When no attributes are connected, a default GH_BeamAtts supplies the values
					// the new attributes start from.
					GH_BeamAtts tmpP = new GH_BeamAtts();
					DA.GetData(7, ref tmpP);
					StructCurveElemAtts att = new StructCurveElemAtts(tmpP.Value);
					Point3d ptemp = new Point3d();
					if (DA.GetData(1, ref goo0))//CL or Node 1
					{
						// A curve takes precedence; otherwise the first input may be a node id, a
						// node or a point, and anything else ends the solve with no output.
						if (!GH_Convert.ToCurve(goo0, ref cv, GH_Conversion.Both))
						{
							if (goo0 is GH_Integer)
								idS = (goo0 as GH_Integer).Value;
							else if (goo0 is GH_Node)
								idS = (goo0 as GH_Node).Value.ID;
							else if (GH_Convert.ToPoint3d(goo0, ref ptemp, GH_Conversion.Both))
								ptS = ptemp;
							else return;
						}

						Point3d pt = new Point3d();
						// Without a curve, a second end is required; the midpoint is used only
						// when both ends are points, otherwise pt stays at the origin, from which
						// allocateBeam then measures the orientation point.
						if (cv == null)
						{
							if (DA.GetData(2, ref goo1))//Node 2
							{
								if (goo1 is GH_Integer)
									idE = (goo1 as GH_Integer).Value;
								else if (goo1 is GH_Node)
									idE = (goo1 as GH_Node).Value.ID;
								else if (GH_Convert.ToPoint3d(goo1, ref ptemp, GH_Conversion.Both))
									ptE = ptemp;
								else return;
								if (ptS.IsValid && ptE.IsValid)
									pt = new Point3d((ptS.X + ptE.X) / 2, (ptS.Y + ptE.Y) / 2, (ptS.Z + ptE.Z) / 2);
							}
							else
								return;
						}
						else
						{
							Point3d temp = cv.PointAt(cv.Domain.Mid);
							pt = new Point3d(temp.X, temp.Y, temp.Z);
						}
						// The input is tried as a Brep, or a surface converted to a Brep, first;
						// then as a node, then a vector, and last as a point or integer id.
						if (DA.GetData(3, ref goo2))
						{
							Brep bTmp = null;
							Surface s = null;
							if (!GH_Convert.ToBrep(goo2, ref bTmp, GH_Conversion.Both) && GH_Convert.ToSurface(goo2, ref s, GH_Conversion.Both))
								bTmp = s.ToBrep();
							if (bTmp != null)
							{
								Point3d closest;
								ComponentIndex index;
								double u = 0, v = 0;
								Vector3d x;
								// The surface normal at the point closest to the element's middle
								// gives the orientation point, one scaled unit from the reference
								// point.
								if (bTmp.ClosestPoint(cv == null ? elementMiddle(idS, ptS, idE, ptE) : pt, out closest, out index, out u, out v, 0, out x))
									ptY = pt + x * GGRhino.GGRhino.mScaleToCAD;
								else
									AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unable to detect orientation point!");
							}
							else
							{
								GH_Node gn = goo2 as GH_Node;
								if (gn != null)
									idY = gn.Value.ID;
								else
								{
									Vector3d dir = Vector3d.XAxis;
									if (GH_Convert.ToVector3d(goo2, ref dir, GH_Conversion.Both))
									{
										if (dir.IsValid)
										{
											// A valid vector is unitized so the orientation point
											// lies one scaled unit from pt. For example, a vector
											// (0,0,5) with a scale of 1 gives pt + (0,0,1).
											dir.Unitize();
											ptY = pt + dir * GGRhino.GGRhino.mScaleToCAD;
										}
									}
									else if (!GH_Convert.ToPoint3d_Primary(goo2, ref ptemp) && !GH_Convert.ToPoint3d_Secondary(goo2, ref ptemp) && !GH_Convert.ToInt32(goo2, out idY, GH_Conversion.Both))
										return;
									else
										ptY = ptemp;
								}
							}
						}
						DA.GetData(4, ref rotation);
						// Cardinal stays LeftCenter only if the input yields no value; otherwise
						// the input's value, default 9, is cast.
						SAPSect.Cardinal c = SAPSect.Cardinal.LeftCenter;
						int itmp = 9;
						if (DA.GetData(5, ref itmp))
						{
							try { c = (SAPSect.Cardinal)itmp; }
							catch (Exception) { }
						}
						att.mCardinal = c;

						string name = "";
						if (DA.GetData(6, ref name))
							att.Name = name;
						// A new Guid from getGuid is used unless the Guid input parses as a Guid,
						// which then replaces it.
						att.mGlobalID = getGuid();
						string strTmp = "";
						DA.GetData(8, ref strTmp);
						try
						{
							Guid guid;
							if (Guid.TryParse(strTmp, out guid))
								att.mGlobalID = guid;
						}
						catch (Exception) { }
						try
						{
							// Exceptions from allocateBeam are shown as runtime errors instead of
							// escaping the component.
							GH_Beam tmp = new GH_Beam(pelnoVan.allocateBeam(att, id, idS, idE, ptS, ptE, cv, idY, ptY, rotation));
							if (tmp.IsValid)
							{
								DA.SetData(0, tmp);
								// The ID is recorded only for a valid element, so ClearData
								// releases exactly the elements that were output.
								mExistData.Add(tmp.Value.ID);
							}
						}
						catch (Exception exX)
						{
							AddRuntimeMessage(GH_RuntimeMessageLevel.Error, exX.Message);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any other exception is written to the console and rethrown.
				Console.WriteLine("XX " + ex.Message + " " + ex.StackTrace);
				throw (ex);
			}
		}
		public override void ClearData()
		{
			// Each recorded element is released before the list is emptied and base clearing runs,
			// so no element from a previous solve stays allocated.
			for (int i = 0; i < mExistData.Count; i++)
				pelnoVan.releaseElement(mExistData[i]);
			mExistData.Clear();
			base.ClearData();
		}
		public override Guid ComponentGuid { get { return new Guid("9c3fd4f6-ec6b-4ff2-bae5-2c8eaa570d75"); } }
       protected override Bitmap Icon { get { return ggGH.mAddBeam; } }
	}
}
