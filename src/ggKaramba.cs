/*
 * Converts structural models between Karamba and IFC in both directions. Export goes through
 * KarambaExporterToIfc, which reads the Karamba model behind a GH_Model and writes its materials,
 * profiles, nodes, supports, shells, beams, loads and beam groups into a new DatabaseIfc.
 * exportFromKaramba then bakes that database through pelnoVan.BakeFromIFC. Import reads an
 * IfcStructuralAnalysisModel in a fixed order (nodes and supports, then beams, then shells, then
 * loads) and packs the results as GH wrappers into a ggKarambaModel. The static convert overloads
 * share dictionaries keyed by STEP id or by name, so a node, material, cross section or joint met
 * a second time is reused rather than built again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.STEP;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Karamba.Nodes;
using Karamba.Elements;
using Karamba.Materials;
using Karamba.GHopper.Supports;
using Karamba.Geometry;
using Karamba.Loads;
using Karamba.CrossSections;
using Karamba.Supports;
using Karamba.GHopper.Loads;
using Karamba.Joints;
using gg = Karamba;
using ggg = feb;
using Karamba.GHopper.Utilities;
using Karamba.Models;
using Karamba.GHopper.Models;
using Karamba.GHopper.Elements;
using Karamba.GHopper.Materials;
using Karamba.GHopper.CrossSections;
using Karamba.SolutionSpace;
using Karamba.Buckling;
using System.Drawing;
using Karamba.GHopper.Joints;
using Karamba.Utilities;

namespace ZenviNia
{
    public class ggKaramba
    {
        public static KarambaVersion Version
        {
            // The getter returns the fixed value KarambaVersion.v3_0, whatever model is loaded.
            get { return KarambaVersion.v3_0; }
        }

        public static DatabaseIfc exportKaramba(Object karambaModel, ExportOptions options)
        {
            // The as-cast gives null when the object is not a GH_Model, and that null is handed on
            // to the exporter unchanged.
            Karamba.GHopper.Models.GH_Model model = karambaModel as Karamba.GHopper.Models.GH_Model;
            // Each call builds a fresh exporter, so the database and the load case cache never
            // carry over from one export to the next.
            return new KarambaExporterToIfc(options).exportKaramba(model);
        }

        public static bool exportFromKaramba(object karambaModel, bool independent, string materialmapfile, ref string log)
        {
            // Exports with Compliant set to false, so each shell is written as one triangulated
            // face set rather than as one surface member per triangle (see the Compliant branch in
            // exportKaramba).
            DatabaseIfc db = exportKaramba(karambaModel, new ExportOptions() { Compliant = false });
            // The detection tolerances are given as plain numbers and multiplied by
            // GGRhino.GGRhino.mScaleToCAD; with that factor at 1000, the node seek tolerance
            // 0.0005 becomes 0.5 and the brace tolerance 0.005 becomes 5. FlexTolerance stays
            // unscaled at 1E-6.
            IfcStructuralAnalysisModel.ConvertFromIfcOptions opts = new IfcStructuralAnalysisModel.ConvertFromIfcOptions(new IfcStructuralAnalysisModel.DetectOptions(db.ScaleSI) { NodeSeekTolerance = 0.0005 * GGRhino.GGRhino.mScaleToCAD, FlexTolerance = 1E-6, VerticalTolerance = 5E-4 * GGRhino.GGRhino.mScaleToCAD, BraceNodeSeekTolerance = 0.005 * GGRhino.GGRhino.mScaleToCAD })
            {
                // Finite element generation is switched on, and the material map file name is
                // passed through as given.
                GenerateFiniteElements = true,
                MappingMaterialsFilename = materialmapfile
            };
            // The two empty strings and the options go straight to pelnoVan.BakeFromIFC, whose
            // boolean becomes the result. The log is passed by reference, so messages written
            // during baking reach the caller.
            return pelnoVan.BakeFromIFC(db, independent, "", "", opts, ref log);
        }
        public static ggKarambaModel importKaramba(string filePath)
        {
            // A null model from pelnoVan.ModelToIFC yields an empty ggKarambaModel instead of
            // null. This differs from importKarambaIFC, which returns null for a null input.
            IfcStructuralAnalysisModel ggSAModel = pelnoVan.ModelToIFC(filePath);
            return ggSAModel == null ? new ggKarambaModel() : importKarambaIFC(ggSAModel);
        }
        public static ggKarambaModel importKarambaIFC(IfcStructuralAnalysisModel sam)
        {
            if (sam == null)
                return null;
            // ScaleSI is the factor from the file's length unit to SI. It is applied to node
            // coordinates and to profile dimensions further down.
            double scale = sam.Database.ScaleSI;
            // Nodes are keyed by the STEP id of their IfcStructuralPointConnection. Beams and
            // point loads use that key to find the node already built for the same entity.
            Dictionary<int, Node> nodes = new Dictionary<int, Node>();
            List<Support> supports = new List<Support>();
            List<IfcStructuralCurveMember> lines = new List<IfcStructuralCurveMember>();
            List<IfcStructuralSurfaceMember> panels = new List<IfcStructuralSurfaceMember>();
            // Only objects reached through the model's groups are read. Point connections are
            // converted at once, while curve and surface members are only collected here, so that
            // every grouped node exists before a member looks up its end nodes.
            IEnumerable<IfcObjectDefinition> sg = sam.IsGroupedBy.SelectMany(x => x.RelatedObjects);
            IEnumerable<IfcStructuralLoadGroup> loadgroups = sam.LoadedBy;
            foreach (IfcObjectDefinition obj in sg)
            {
                IfcStructuralPointConnection spc = obj as IfcStructuralPointConnection;
                if (spc != null)
                {
                    convert(spc, supports, scale, nodes);
                    continue;
                }
                IfcStructuralCurveMember line = obj as IfcStructuralCurveMember;
                if (line != null)
                {
                    lines.Add(line);
                    continue;
                }
                IfcStructuralSurfaceMember panel = obj as IfcStructuralSurfaceMember;
                if (panel != null)
                    panels.Add(panel);
            }
            // These dictionaries are shared by every member conversion: materials and cross
            // sections keyed by name, joints keyed by their stiffness description, and elements
            // and shell meshes keyed by STEP id. The load conversion later uses the STEP id keys
            // to find the loaded element.
            Dictionary<string, FemMaterial> femMaterials = new Dictionary<string, FemMaterial>();
            Dictionary<string, CroSec> crossSections = new Dictionary<string, CroSec>();
            Dictionary<string, Joint> joints = new Dictionary<string, Joint>();
            Dictionary<int, BuilderElement> elements = new Dictionary<int, BuilderElement>();
            Dictionary<int, IMesh> mesh = new Dictionary<int, IMesh>();
            foreach (IfcStructuralCurveMember sm in lines)
            {
                try
                {
                    // A member whose conversion throws is reported through ggBasic.printMessage
                    // and skipped, and the remaining members still convert.
                    convert(sm, femMaterials, crossSections, elements, nodes, supports, joints, scale);
                }
                catch (Exception ex)
                {
                    ggBasic.printMessage(ex.Message);
                }
            }
            // Panels are converted after beams, so a shell whose ID is 0 takes a number that
            // continues the element count left by the beams.
            foreach (IfcStructuralSurfaceMember spm in panels)
            {
                try
                {
                    convert(spm, femMaterials, crossSections, elements, nodes, supports, scale, mesh);
                }
                catch (Exception ex)
                {
                    ggBasic.printMessage(ex.Message);
                }
            }
            List<Load> loads = new List<Load>();
            // Load groups are read last because the load conversion looks up the nodes, elements
            // and shell meshes built above. A group whose PredefinedType is not LOAD_CASE, or
            // which is not an IfcStructuralLoadCase object, contributes nothing.
            foreach (IfcStructuralLoadGroup g in loadgroups)
            {
                if (g.PredefinedType != IfcLoadGroupTypeEnum.LOAD_CASE)
                    continue;
                // The group's name becomes the load case name of every load made from it.
                string loadCase = g.Name;
                IfcStructuralLoadCase glc = g as IfcStructuralLoadCase;
                if (glc != null)
                {
                    Vector3d sw = glc.SelfWeightVector;
                    // A self weight vector becomes a GravityLoad only when it is valid and longer
                    // than 0.1, so a zero or tiny vector adds no gravity; (0,0,-1), for example,
                    // passes.
                    if (sw.IsValid && sw.Length > 0.1)
                        loads.Add(new GravityLoad(new gg.Geometry.Vector3(sw.X, sw.Y, sw.Z), loadCase));
                    // Actions are found through the load case's own groups, and OfType drops every
                    // related object that is not an IfcStructuralAction.
                    IEnumerable<IfcStructuralAction> sas = glc.IsGroupedBy.SelectMany(x => x.RelatedObjects).OfType<IfcStructuralAction>();
                    foreach (IfcStructuralAction loadAction in sas)
                        if (loadAction != null)
                        {
                            convert(loadAction, loadCase, loads, nodes, elements, mesh);
                        }
                }
            }
            // Each list of the ggKarambaModel is cast to List<object> before it is filled. Node
            // positions are copied as Rhino points, and every other item is wrapped in its
            // matching GH type.
            ggKarambaModel model = new ggKarambaModel();
            foreach (Node node in nodes.Values)
            {
                ((List<object>)model.mPoints).Add(new Point3d(node.pos.X, node.pos.Y, node.pos.Z));
            }
            ((List<object>)model.mElements).AddRange(elements.Values.ToList().ConvertAll(x => new GH_Element(x)));
            ((List<object>)model.mSupports).AddRange(supports.ConvertAll(x => new GH_Support(x)));
            ((List<object>)model.mLoads).AddRange(loads.ConvertAll(x => new GH_Load(x)));

            ((List<object>)model.mSections).AddRange(crossSections.Values.ToList().ConvertAll(x => new GH_CrossSection(x)));
            ((List<object>)model.mMaterials).AddRange(femMaterials.Values.ToList().ConvertAll(x => new GH_FemMaterial(x)));
            ((List<object>)model.mJoints).AddRange(joints.Values.ToList().ConvertAll(x => new GH_Joint(x)));
            return model;
        }

        /// <summary>
        /// Builds one BuilderBeam from a curve member. It resolves the two end nodes, gathers end
        /// releases into a shared joint, switches off bending for axial member types, attaches a
        /// cross section, and stores the beam under the member's STEP id. The caller ignores the
        /// returned beam.
        /// </summary>
        static BuilderBeam convert(IfcStructuralCurveMember member, Dictionary<string, FemMaterial> femMaterials, Dictionary<string, CroSec> crossSections, Dictionary<int, BuilderElement> elements, Dictionary<int, Node> nodes, List<Support> supports, Dictionary<string, Joint> joints, double scale)
        {
            int id = member.ID;
            // Element ids are "B" plus the member ID. An ID of 0 falls back to the running element
            // count, so with two elements already stored the id becomes "B3".
            string elemid = "B" + (id == 0 ? elements.Count + 1 : id).ToString();

            List<Node> _nds = new List<Node>();
            // Twelve spring slots, six per end: indices 0 to 5 belong to the first connection and
            // 6 to 11 to the second, each in the order translation X, Y, Z, then rotation X, Y, Z.
            // A slot left null means rigid.
            double?[] springStiffnesses = new double?[12];
            List<IfcRelConnectsStructuralMember> connections = member.ConnectedBy.ToList();
            // Only the first two connections are used, taken as start and end in the order
            // ConnectedBy lists them. An end node not yet in the dictionary is created on the spot
            // by the point connection converter.
            for (int i = 0; i < Math.Min(2, connections.Count); i++)
            {
                IfcRelConnectsStructuralMember rel = connections[i];
                IfcStructuralPointConnection spc = rel.RelatedStructuralConnection as IfcStructuralPointConnection;
                if (spc != null)
                    if (nodes.ContainsKey(spc.StepId))
                        _nds.Add(nodes[spc.StepId]);
                    else
                        _nds.Add(convert(spc, supports, scale, nodes));
                IfcBoundaryNodeCondition bnc = rel.AppliedCondition as IfcBoundaryNodeCondition;
                if (bnc != null)
                {
                    // A present but non-rigid component stores its stiffness, or 0 when the
                    // stiffness is absent or NaN. A rigid or missing component leaves the slot
                    // null.
                    if (bnc.TranslationalStiffnessX != null && !bnc.TranslationalStiffnessX.Rigid)
                        springStiffnesses[6 * i] = (bnc.TranslationalStiffnessX.Stiffness == null || double.IsNaN(bnc.TranslationalStiffnessX.Stiffness.Measure) ? 0 : bnc.TranslationalStiffnessX.Stiffness.Measure);
                    if (bnc.TranslationalStiffnessY != null && !bnc.TranslationalStiffnessY.Rigid)
                        springStiffnesses[6 * i + 1] = (bnc.TranslationalStiffnessY.Stiffness == null || double.IsNaN(bnc.TranslationalStiffnessY.Stiffness.Measure) ? 0 : bnc.TranslationalStiffnessY.Stiffness.Measure);
                    if (bnc.TranslationalStiffnessZ != null && !bnc.TranslationalStiffnessZ.Rigid)
                        springStiffnesses[6 * i + 2] = (bnc.TranslationalStiffnessZ.Stiffness == null || double.IsNaN(bnc.TranslationalStiffnessZ.Stiffness.Measure) ? 0 : bnc.TranslationalStiffnessZ.Stiffness.Measure);
                    if (bnc.RotationalStiffnessX != null && !bnc.RotationalStiffnessX.Rigid)
                        springStiffnesses[6 * i + 3] = (bnc.RotationalStiffnessX.Stiffness == null || double.IsNaN(bnc.RotationalStiffnessX.Stiffness.Measure) ? 0 : bnc.RotationalStiffnessX.Stiffness.Measure);
                    if (bnc.RotationalStiffnessY != null && !bnc.RotationalStiffnessY.Rigid)
                        springStiffnesses[6 * i + 4] = (bnc.RotationalStiffnessY.Stiffness == null || double.IsNaN(bnc.RotationalStiffnessY.Stiffness.Measure) ? 0 : bnc.RotationalStiffnessY.Stiffness.Measure);
                    if (bnc.RotationalStiffnessZ != null && !bnc.RotationalStiffnessZ.Rigid)
                        springStiffnesses[6 * i + 5] = (bnc.RotationalStiffnessZ.Stiffness == null || double.IsNaN(bnc.RotationalStiffnessZ.Stiffness.Measure) ? 0 : bnc.RotationalStiffnessZ.Stiffness.Measure);
                }
            }

            // Needs two resolved nodes. With fewer connections the index throws, the caller's
            // catch prints the message, and the member is left out.
            BuilderBeam bb = new gg.Elements.BuilderBeam(_nds[0].ind, _nds[1].ind)
            {
                id = elemid
            };
            
            // A joint is made only when at least one of the twelve slots holds a value.
            if (springStiffnesses[4].HasValue || springStiffnesses[5].HasValue || springStiffnesses[10].HasValue || springStiffnesses[11].HasValue ||
                springStiffnesses[0].HasValue || springStiffnesses[1].HasValue || springStiffnesses[2].HasValue || springStiffnesses[3].HasValue ||
                 springStiffnesses[6].HasValue || springStiffnesses[7].HasValue || springStiffnesses[8].HasValue || springStiffnesses[9].HasValue)
            {
                // The key joins all twelve slots with underscores, and a null slot prints as
                // nothing. A beam released only in start rotation Y (index 4, value 0) therefore
                // gives "____0_______", and beams with the same pattern share one joint.
                string description = springStiffnesses[0] + "_" + springStiffnesses[1] + "_" + springStiffnesses[2] + "_" + springStiffnesses[3] + "_" + springStiffnesses[4] + "_" + springStiffnesses[5] +
                    "_" + springStiffnesses[6] + "_" +  springStiffnesses[7] + "_" + springStiffnesses[8] + "_" + springStiffnesses[9] + "_" + springStiffnesses[10] + "_" + springStiffnesses[11];
                Joint j;
                if (!joints.TryGetValue(description, out j))
                {
                    // New joints are named J1, J2 and so on in order of creation. Each beam id is
                    // then added to the joint found or created, so one joint can list many beams.
                    j = new Joint(springStiffnesses) { name = "J" + (joints.Count + 1).ToString() };
                    joints.Add(description, j);
                }
                j.AddElemId(elemid);
            }

            // Cable, compression, pin-joined and tension members get bending_stiff set to false.
            // All other member types keep the BuilderBeam default.
            if (member.PredefinedType == IfcStructuralCurveMemberTypeEnum.CABLE || member.PredefinedType == IfcStructuralCurveMemberTypeEnum.COMPRESSION_MEMBER ||
                member.PredefinedType == IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER || member.PredefinedType == IfcStructuralCurveMemberTypeEnum.TENSION_MEMBER)
                bb.bending_stiff = false;
            IfcMaterial material = null;
            IfcProfileDef profileDef = null;
            // MaterialProfile fills material and profile by reference, and either may stay null.
            member.MaterialProfile(ref material, ref profileDef);
            FemMaterial femMaterial = null;
            // An exception while creating the material is swallowed and leaves femMaterial null,
            // so the beam still converts and the cross section is built with no material.
            try
            { femMaterial = createOrFind(material, femMaterials); }
            catch(Exception) { }

            CroSec_Beam crosec = null;
            // Profiles are cached by name. An unnamed profile gets no cross section, and the first
            // member with a given name decides the shape and material used for every later member
            // with that name.
            if (profileDef != null && !string.IsNullOrEmpty(profileDef.Name))
            {
                if (!crossSections.ContainsKey(profileDef.Name))
                {
                    crosec = convert(profileDef, scale, femMaterial);
                    if (crosec != null)
                        crossSections[profileDef.Name] = crosec;
                }
                else
                    crosec = crossSections[profileDef.Name] as CroSec_Beam;
            }
            if (crosec != null)
                crosec.AddElemId(elemid);
            // The beam is keyed by STEP id so loads assigned to this member can find it.
            // Dictionary.Add throws on a repeated id.
            elements.Add(member.StepId, bb);
            return bb;
        }

        /// <summary>
        /// Builds a BuilderShell from a surface member's faces. Each single-bound poly loop with
        /// three or four points becomes one or two mesh triangles, the mesh is kept for later
        /// planar loads, and a shell cross section keyed by thickness is attached when the
        /// thickness exceeds the database tolerance.
        /// </summary>
        static BuilderShell convert(IfcStructuralSurfaceMember member, Dictionary<string, FemMaterial> femMaterials, Dictionary<string, CroSec> crossSections, Dictionary<int, BuilderElement> elements, Dictionary<int, Node> nodes, List<Support> sups, double scale, Dictionary<int, IMesh> meshReps)
        {
            int id = member.ID;
            // Same id rule as for beams, with the prefix "S".
            string elemid = "S" + (id == 0 ? elements.Count + 1 : id).ToString();

            List<Node> _nds = new List<Node>();
            double Th = member.Thickness;
            IfcMaterial ifcmaterial = member.MaterialSelect as IfcMaterial;

            List<IfcFace> ifcfaces = member.Representation.Extract<IfcFace>();
            Mesh3 m = new Mesh3();
            foreach (IfcFace face in ifcfaces)
            {
                SET<IfcFaceBound> bounds = face.Bounds;
                // A face with more than one bound rejects the whole member: null is returned, and
                // neither a mesh nor an element is stored.
                if (bounds.Count > 1)
                    return null;
                IfcPolyLoop loop = bounds.First().Bound as IfcPolyLoop;
                if (loop == null)
                    continue;
                List<Point3d> pts = loop.Polygon.ToList().ConvertAll(x => x.Location);
                // Loops with more than four points are skipped, and the remaining faces are still
                // read.
                if (pts.Count > 4)
                    continue;
                // Vertices are appended per face without merging, so neighbouring faces each hold
                // their own copies of shared corners. ct is the mesh index of this face's first
                // vertex.
                int ct = m.Vertices.Count;
                foreach (Point3d pt in pts)
                    m.AddVertex(pt.X, pt.Y, pt.Z);
                if (pts.Count == 4)
                {
                    // A quad with corners 0, 1, 2, 3 is split along the 0 to 2 diagonal into
                    // triangles (0,1,2) and (0,2,3), each index offset by ct.
                    m.AddFace(ct, ct + 1, ct + 2);
                    m.AddFace(ct, ct + 2, ct + 3);
                }
                else
                    m.AddFace(ct, ct + 1, ct + 2);
            }
            // A member that yields no triangle, for example one with only skipped loops, returns
            // null and stores nothing.
            if (m.Faces.Count < 1)
                return null;
            // The mesh is stored before the element so planar loads can find it by STEP id. Add
            // throws if that id is already present.
            meshReps.Add(member.StepId, m);

            // A thickness at or below the database tolerance gets no cross section.
            if (Th > member.Database.Tolerance)
            {
                // Shells of equal thickness share one cross section keyed "Th" plus the thickness
                // text, for example "Th0.2". Its material comes from the shell that first created
                // it.
                string key = "Th" + Th.ToString();
                CroSec crosec = null;
                if (!crossSections.TryGetValue(key, out crosec))
                {
                    List<CroSec_Shell_ElemData> data = new List<CroSec_Shell_ElemData>();
                    // A member with no IfcMaterial gives null here, and the cross section is then
                    // made with an empty layer list.
                    FemMaterial mat = createOrFind(ifcmaterial, femMaterials);
                    if (mat != null)
                        data.Add(new CroSec_Shell_ElemData(Th, 0, mat));
                    crosec = new CroSec_Shell("", key, "", System.Drawing.Color.Empty, data);
                    if (crosec != null)
                        crossSections.Add(key, crosec);
                }
                if (crosec != null)
                    crosec.AddElemId(elemid);
            }
            BuilderShell crShell = new gg.Elements.BuilderShell(m);
            elements.Add(member.StepId, crShell);
            return crShell;
        }

        /// <summary>
        /// Returns the cached FemMaterial with the IfcMaterial's name, or converts the material
        /// once and caches it under that name. Null in gives null out.
        /// </summary>
        static FemMaterial createOrFind(IfcMaterial material, Dictionary<string, FemMaterial> femMaterials)
        {
            if (material == null)
                return null;
            FemMaterial fmat = null;
            if (femMaterials.TryGetValue(material.Name, out fmat))
                return fmat;
            StructMaterial mat = material.convert();
            // A shear modulus below 1E-5 is derived from E and Poisson's ratio. For example, E
            // 210000 and ν 0.3 give 210000 / 2.6, about 80769.
            double G = (mat.G < 1E-5 ? mat.E / (2 * (1 + mat.ν)) : mat.G);
            // E and G are divided by 1000, and G is passed for both shear moduli. Density is
            // multiplied by 9.806 and divided by 1000, so 7850 becomes about 76.98. Yield strength
            // is also divided by 1000, and the material uses the von Mises flow hypothesis and the
            // converted expansion coefficient.
            fmat = new FemMaterial_Isotrop("", material.Name, mat.E / 1000, G / 1000, G / 1000, mat.ρ * 9.806 / 1000, mat.Fy / 1000, 0, gg.Materials.FemMaterial.FlowHypothesis.mises, mat.α, System.Drawing.Color.Empty);
            femMaterials[material.Name] = fmat;
            return fmat;
        }

        /// <summary>
        /// Creates a node numbered by the current node count, so nodes get 0, 1, 2 and so on in the
        /// order they are first met. Coordinates are multiplied by the SI scale. Callers check the
        /// dictionary first, because Add throws on a repeated STEP id.
        /// </summary>
        static Node convert(IfcStructuralPointConnection spc, List<Support> supports, double scale, Dictionary<int, Node> nodes)
        {
            int index = nodes.Count;
            Point3d pt = spc.Vertex.VertexGeometry.Location;
            Node n = new gg.Nodes.Node(index, new Point3(pt.X, pt.Y, pt.Z) * scale);
            nodes.Add(spc.StepId, n);
            IfcBoundaryNodeCondition bnc = spc.AppliedCondition;
            // A support is added only when the connection carries an applied condition, and it
            // points at the same index as the node.
            if (bnc != null)
                supports.Add(convert(bnc, index));

            return n;
        }

        /// <summary>
        /// Each of the six components maps to true only when it is present and rigid; spring-valued
        /// and missing components count as free. The support is placed in the global XY plane.
        /// </summary>
        static Support convert(IfcBoundaryNodeCondition bnc, int pos)
        {
            List<bool> conds = new List<bool>();
            IfcTranslationalStiffnessSelect tx = bnc.TranslationalStiffnessX;
            IfcTranslationalStiffnessSelect ty = bnc.TranslationalStiffnessY;
            IfcTranslationalStiffnessSelect tz = bnc.TranslationalStiffnessZ;
            IfcRotationalStiffnessSelect rx = bnc.RotationalStiffnessX;
            IfcRotationalStiffnessSelect ry = bnc.RotationalStiffnessY;
            IfcRotationalStiffnessSelect rz = bnc.RotationalStiffnessZ;
            conds.Add(tx != null && tx.Rigid);
            conds.Add(ty != null && ty.Rigid);
            conds.Add(tz != null && tz.Rigid);
            conds.Add(rx != null && rx.Rigid);
            conds.Add(ry != null && ry.Rigid);
            conds.Add(rz != null && rz.Rigid);
            return new gg.Supports.Support(pos, conds, new Plane3(Point3.Zero, Vector3.XAxis, Vector3.YAxis));
        }

        /// <summary>
        /// Builds a beam cross section from an IFC profile's shape, then overwrites section values
        /// with any matching profile properties.
        /// </summary>
        static CroSec_Beam convert(IfcProfileDef profile, double siScale, FemMaterial material)
        {
            // Profile dimensions are multiplied by ScaleSI and then by 100. With ScaleSI 0.001, a
            // depth of 300 becomes 30.
            double length = siScale * 1000 / 10;
            CroSec_Beam crosec = null;
            Color clr = Color.Empty;

            if (profile is IfcIShapeProfileDef)
            {
                IfcIShapeProfileDef i = profile as IfcIShapeProfileDef;
                crosec = new CroSec_I("", profile.Name, "", clr, material, i.OverallDepth * length, i.OverallWidth * length, i.OverallWidth * length, i.FlangeThickness * length, i.FlangeThickness * length, i.WebThickness * length, i.FilletRadius * length, 0, 0);
            }
            else if (profile is IfcRectangleProfileDef)
            {
                IfcRectangleProfileDef r = profile as IfcRectangleProfileDef;
                // A hollow rectangle is also a rectangle profile and lands here. A solid one gets
                // zero wall thickness and zero fillet radius; YDim gives the height and XDim both
                // widths.
                IfcRectangleHollowProfileDef rh = profile as IfcRectangleHollowProfileDef;
                double th = rh == null ? 0 : rh.WallThickness * length;
                crosec = new CroSec_Box("", profile.Name, "", clr, material, r.YDim * length, r.XDim * length, r.XDim * length, th, th, th, rh == null ? 0 : rh.OuterFilletRadius * length, -1);
            }
            else if (profile is IfcCircleProfileDef)
            {
                IfcCircleProfileDef c = profile as IfcCircleProfileDef;
                IfcCircleHollowProfileDef ch = profile as IfcCircleHollowProfileDef;
                // The diameter is twice the radius, and a solid circle gets zero wall thickness.
                crosec = new CroSec_Circle("", profile.Name, "", clr, material, c.Radius * 2 * length, ch == null ? 0 : ch.WallThickness * length);
            }
            else
                crosec = new CroSec_Circle("", profile.Name, "", clr, material, 50, 0);

            // Single-value properties from every property set on the profile are matched by name,
            // ignoring case, and replace the values computed from the shape.
            IEnumerable<IfcPropertySingleValue> props = profile.HasProperties.SelectMany(x => x.Properties.Values).OfType<IfcPropertySingleValue>().ToList();
            foreach (IfcPropertySingleValue p in props)
            {
                // A property whose value has a different measure type makes the cast null, so the
                // assignment throws. The catch prints the message and moves on to the next
                // property.
                try
                {
                    if (string.Compare(p.Name, "CrossSectionArea", true) == 0)
                    {
                        IfcAreaMeasure am = p.NominalValue as IfcAreaMeasure;
                        crosec.A = am.Measure;
                    }
                    if (string.Compare(p.Name, "MomentOfInertiaY", true) == 0)
                    {
                        IfcMomentOfInertiaMeasure mi = p.NominalValue as IfcMomentOfInertiaMeasure;
                        crosec.Iyy = mi.Measure;
                    }
                    if (string.Compare(p.Name, "MomentOfInertiaZ", true) == 0)
                    {
                        IfcMomentOfInertiaMeasure mi = p.NominalValue as IfcMomentOfInertiaMeasure;
                        crosec.Izz = mi.Measure;
                    }
                    if (string.Compare(p.Name, "TorsionalConstantX", true) == 0)
                    {
                        IfcMomentOfInertiaMeasure mi = p.NominalValue as IfcMomentOfInertiaMeasure;
                        crosec.Ipp = mi.Measure;
                    }
                    if (string.Compare(p.Name, "ShearAreaZ", true) == 0)
                    {
                        IfcAreaMeasure am = p.NominalValue as IfcAreaMeasure;
                        crosec.Az = am.Measure;
                    }
                    if (string.Compare(p.Name, "ShearAreaY", true) == 0)
                    {
                        IfcAreaMeasure am = p.NominalValue as IfcAreaMeasure;
                        crosec.Ay = am.Measure;
                    }
                }
                catch (Exception ex)
                {
                    ggBasic.printMessage(ex.Message);
                }
            }
            return crosec;
        }

        /// <summary>
        /// Turns one IFC structural action into a Karamba load, adds it to loads and returns it.
        /// Null is returned when the action is unassigned, its target was not converted, or its
        /// load kind is not handled. Forces and moments are divided by 1000.
        /// </summary>
        static Load convert(IfcStructuralAction action, string loadCase, List<Load> loads, Dictionary<int, Node> nodes, Dictionary<int, BuilderElement> elements, Dictionary<int, IMesh> mesh)
        {
            if (action == null)
                return null;
            // Any value other than GLOBAL_COORDS is treated as local orientation.
            LoadOrientation orientation = action.GlobalOrLocal == IfcGlobalOrLocalEnum.GLOBAL_COORDS ? LoadOrientation.global : LoadOrientation.local;
            IfcRelConnectsStructuralActivity rel = action.AssignedToStructuralItem;
            if (rel == null)
                return null;
            IfcStructuralActivityAssignmentSelect ele = rel.RelatingElement;
            IfcStructuralLoad load = action.AppliedLoad;

            // A point action on a converted node becomes a point load. A node target with a
            // different load type falls through to the element lookup below.
            IfcStructuralPointConnection spc = ele as IfcStructuralPointConnection;
            if (spc != null)
            {
                Node n = null;
                if (nodes.TryGetValue(spc.StepId, out n))
                {
                    IfcStructuralLoadSingleForce ss = load as IfcStructuralLoadSingleForce;
                    if (ss != null)
                    {
                        // For example, ForceZ -10000 becomes -10 at the node's index. The final
                        // false is passed straight to PointLoad.
                        PointLoad pload = new gg.Loads.PointLoad(n.ind, new Vector3(ss.ForceX / 1000, ss.ForceY / 1000, ss.ForceZ / 1000), new Vector3(ss.MomentX / 1000, ss.MomentY / 1000, ss.MomentZ / 1000), loadCase, false);
                        loads.Add(pload);
                        return pload;
                    }
                }
            }
            BuilderElement elem = null;
            // Element targets are found by the STEP id of the assigned item. Items not converted
            // as a beam or shell are ignored.
            if (!elements.TryGetValue(ele.StepId, out elem))
            {
                return null;
            }
            IfcStructuralCurveAction ca = action as IfcStructuralCurveAction;
            if (ca != null)
            {
                if (ca is IfcStructuralLinearAction)
                {
                    IfcStructuralLoadLinearForce lf = load as IfcStructuralLoadLinearForce;
                    if (lf != null)
                    {
                        // A linear force becomes a distributed force on this single element. It is
                        // uniform because load positions 0 and 1 both carry factor 1; a force of
                        // (0,0,-5000) per length gives the direction (0,0,-5).
                        Vector3d direction = lf.LinearForce / 1000;
                        List<String> elemIds = new List<String>();
                        elemIds.Add(elem.id);
                        List<Karamba.Loads.Beam.DistributedLoad.LoadPositionValue> positionLoads = new List<Karamba.Loads.Beam.DistributedLoad.LoadPositionValue>();
                        positionLoads.Add(new Karamba.Loads.Beam.DistributedLoad.LoadPositionValue(0, 1));
                        positionLoads.Add(new Karamba.Loads.Beam.DistributedLoad.LoadPositionValue(1, 1));
                        Karamba.Loads.Beam.DistributedForce dload = new gg.Loads.Beam.DistributedForce(elemIds, new List<Guid>(),
                         loadCase, orientation, new gg.Geometry.Vector3(direction.X, direction.Y, direction.Z), positionLoads);
                        loads.Add(dload);
                        return dload;
                    }
                }
                IfcStructuralLoadSingleForce single = load as IfcStructuralLoadSingleForce;
                if (single != null)
                {
                    // A single force on a curve member is written as a StrainLoad on the element,
                    // with the force components negated and a zero second vector.
                    StrainLoad stload = new gg.Loads.StrainLoad(elem.id, new gg.Geometry.Vector3(-single.ForceX, -single.ForceY, -single.ForceZ), new gg.Geometry.Vector3(0, 0, 0), loadCase);
                    loads.Add(stload);
                    return stload;
                }
            }
            else if (action is IfcStructuralPlanarAction)
            {
                // A planar force on a shell is spread over the stored mesh. MeshUnitLoad computes
                // vertex loads from the force divided by 1000, and the MeshLoad carries them
                // through ModelUnitLoads. The load is added to the list, but null is returned.
                IfcStructuralLoadPlanarForce pf = load as IfcStructuralLoadPlanarForce;
                if (pf != null)
                {
                    // A shell whose mesh was never stored, such as one rejected for multi-bound
                    // faces, gets no load.
                    if (!mesh.ContainsKey(ele.StepId))
                        return null;
                    IMesh m = mesh[ele.StepId];
                    Vector3d direction = pf.PlanarForce / 1000;
                    MeshUnitLoad munitload = new MeshUnitLoad(m, orientation, new List<gg.Geometry.Vector3>() { new gg.Geometry.Vector3((direction.X), direction.Y, direction.Z) }, new List<bool>() { false, true });
                    munitload.calculateMeshVertexLoads();
                    MeshLoad mload = new MeshLoad(new List<gg.Geometry.Vector3>() { new gg.Geometry.Vector3((direction.X), direction.Y, direction.Z) }, loadCase);
                    ModelUnitLoads munit = new ModelUnitLoads(new List<gg.Geometry.Point3>(), new List<string>(), munitload);
                    mload.SetModelUnitLoads(munit);
                    loads.Add(mload);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Builds an IFC database from one Karamba model. The database and the load case cache live
        /// in fields, so each instance serves a single export.
        /// </summary>
        internal class KarambaExporterToIfc
        {
            private DatabaseIfc mDatabase = null;
            private ExportOptions mExportOptions = null;
            /// <summary>
            /// Load cases keyed by name, so every load that shares a Karamba load case name lands
            /// in one IfcStructuralLoadCase.
            /// </summary>
            Dictionary<string, IfcStructuralLoadCase> mLoadCases = new Dictionary<string, IfcStructuralLoadCase>();

            internal KarambaExporterToIfc(ExportOptions options)
            {
                // Writes IFC4 when requested and IFC2x3 otherwise. The release later decides
                // whether trapezium profiles can be written.
                ReleaseVersion release = options.IFC4 ? ReleaseVersion.IFC4 : ReleaseVersion.IFC2x3;
                mDatabase = new DatabaseIfc(true, release);
                mExportOptions = options;
            }

            /// <summary>
            /// Returns the load case for the load's LcName, creating it in the model the first time
            /// that name appears.
            /// </summary>
            IfcStructuralLoadCase identifyLoadCase(IfcStructuralAnalysisModel model, gg.Loads.Load load)
            {
                IfcStructuralLoadCase lc = null;
                string str = load.LcName;
                if (mLoadCases.TryGetValue(str, out lc))
                    return lc;
                lc = new IfcStructuralLoadCase(model, str);
                mLoadCases[str] = lc;
                return lc;
            }

            internal DatabaseIfc exportKaramba(GH_Model karamba)
            {
                DatabaseIfc db = mDatabase;
                // The tolerance 5E-4 is stored on the database and reused for the comparisons
                // below. numTol 1E-6 compares load positions and load values.
                double tolerance = db.Tolerance = 5E-4;
                double numTol = 1E-6;
                // Support planes are compared with global axes at 1 degree, unless a Rhino
                // document is open, whose model angle tolerance then applies.
                double angleTol = RhinoMath.ToRadians(1);
                RhinoDoc aa = RhinoDoc.ActiveDoc;
                if (aa != null)
                    angleTol = aa.ModelAngleToleranceRadians;
                IfcBuilding building = new IfcBuilding(db, "KarambaBuilding");

                bool useImperial = false;
                string unitName = "";
                double scale = 1;
                // The Karamba base length unit selects units and scale. "ft" or "feet" keeps scale
                // 1 with imperial units; "in" or "inches" uses 1/12, so 24 becomes 2; "cm" and
                // "mm" use 0.01 and 0.001 with metres; any other unit keeps 1 with metres.
                gg.Utilities.UnitsConversionFactory factory = gg.Utilities.UnitsConversionFactory.Conv();
                unitName = factory.base_length.unit;
                if (string.Compare(unitName,"ft",true)==0 || string.Compare(unitName, "feet", true) == 0)
                {
                    useImperial = true;
                }
                else if (string.Compare(unitName, "in", true) == 0 || string.Compare(unitName, "inches", true) == 0)
                {
                    scale = 1.0 / 12;
                    useImperial = true;
                }
                IfcProject ifcContext = null;
                if(useImperial)
                {
                    // The imperial unit set holds degree and radian angles, foot and inch lengths,
                    // a slug of 14.5939 kg, kips for force, kips per square inch for pressure, and
                    // Fahrenheit as 5/9 kelvin, plus derived units built from these.
                    List<IfcUnit> units2 = new List<IfcUnit>();
                    useImperial = true;
                    IfcConversionBasedUnit cbu = db.Factory.ConversionUnit(IfcConversionBasedUnit.CommonUnitName.DEGREE);
                    units2.Add(cbu);
                    units2.Add(new IfcSIUnit(db, IfcUnitEnum.PLANEANGLEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.RADIAN));
                    IfcConversionBasedUnit len = db.Factory.ConversionUnit(IfcConversionBasedUnit.CommonUnitName.FOOT);
                    units2.Add(len);
                    IfcConversionBasedUnit len2 = db.Factory.ConversionUnit(IfcConversionBasedUnit.CommonUnitName.INCH);
                    units2.Add(len2);
                    IfcSIUnit mass0 = db.Factory.SIUnit(IfcUnitEnum.MASSUNIT, IfcSIPrefix.KILO, IfcSIUnitName.GRAM);
                    IfcConversionBasedUnit mass = new IfcConversionBasedUnit(IfcUnitEnum.MASSUNIT, "Slug", new IfcMeasureWithUnit(new IfcMassMeasure(14.5939), mass0));
                    units2.Add(mass);
                    IfcDerivedUnit acceleration = new IfcDerivedUnit(new IfcDerivedUnitElement(mass, 1), new IfcDerivedUnitElement(len2, -1), IfcDerivedUnitEnum.ACCELERATIONUNIT);
                    units2.Add(acceleration);
                    IfcNamedUnit newton = new IfcSIUnit(db, IfcUnitEnum.FORCEUNIT, IfcSIPrefix.NONE, IfcSIUnitName.NEWTON);
                    IfcMeasureWithUnit dm = new IfcMeasureWithUnit(new IfcForceMeasure(1 / Units.getForceUnitFactor((Units.Force.Kilonewton))), newton);
                    IfcConversionBasedUnit force = new IfcConversionBasedUnit(IfcUnitEnum.FORCEUNIT, "Kips", dm);
                    units2.Add(force);
                    IfcConversionBasedUnit pressure0 = new IfcConversionBasedUnit(IfcUnitEnum.LENGTHUNIT, "Inches", new IfcMeasureWithUnit(new IfcLengthMeasure(0.0254), db.Factory.SILength));
                    units2.Add(new IfcDerivedUnit(new IfcDerivedUnitElement(force, 1), new IfcDerivedUnitElement(pressure0, -2), IfcDerivedUnitEnum.PRESSUREUNIT));
                    IfcDerivedUnitElement fe = new IfcDerivedUnitElement(force, 1);
                    units2.Add(new IfcDerivedUnit(fe, new IfcDerivedUnitElement(cbu, 1), IfcDerivedUnitEnum.MOMENTOFINERTIAUNIT));
                    units2.Add(new IfcDerivedUnit(fe, new IfcDerivedUnitElement(cbu, -1), IfcDerivedUnitEnum.MOMENTUNIT));
                    units2.Add(new IfcDerivedUnit(fe, new IfcDerivedUnitElement(cbu, -2), IfcDerivedUnitEnum.SECTIONMODULUSUNIT));
                    IfcSIUnit kelvin = new IfcSIUnit(db, IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT, IfcSIPrefix.NONE, IfcSIUnitName.KELVIN);
                    IfcConversionBasedUnit tempFarenheit = new IfcConversionBasedUnit(IfcUnitEnum.THERMODYNAMICTEMPERATUREUNIT, "Fahrenheit", new IfcMeasureWithUnit(new IfcThermodynamicTemperatureMeasure(5.0/9), kelvin));
                    units2.Add(tempFarenheit);
                    units2.Add(new IfcDerivedUnit(new IfcDerivedUnitElement(tempFarenheit, -1), IfcDerivedUnitEnum.HEATFLUXDENSITYUNIT));
                    ifcContext = new IfcProject(building, "KarambaProject") { UnitsInContext = new IfcUnitAssignment(units2) };
                }
                else
                {
                    // Metric projects use metre length and the library's structural units.
                    ifcContext = new IfcProject(building, "KarambaProject", IfcUnitAssignment.Length.Metre);
                    ifcContext.SetStructuralUnits();
                    if (string.Compare(unitName, "cm", true) == 0)
                        scale = 0.01;
                    else if (string.Compare(unitName, "mm", true) == 0)
                        scale = 0.001;
                }
                // One structural analysis model on the building receives every item written below.
                IfcStructuralAnalysisModel model = building.CreateOrFindStructAnalysisModel();

                // The Karamba model is read through reflection from the GH_Model's Value property.
                gg.Models.Model bar = typeof(gg.GHopper.Models.GH_Model).GetProperty("Value").GetValue(karamba) as gg.Models.Model;

                Dictionary<Guid, IfcMaterial> materials = new Dictionary<Guid, IfcMaterial>();
                // Each gravity load sets the self weight vector of its load case. A later gravity
                // in the same case overwrites the earlier vector.
                foreach (GravityLoad gravity in bar.gravities.Values)
                {
                    IfcStructuralLoadCase sa = identifyLoadCase(model, gravity);
                    sa.SelfWeightVector = new Vector3d(gravity.force.X, gravity.force.Y, gravity.force.Z);
                }
                // Each FemMaterial becomes an IfcMaterial stored under its guid. Poisson's ratio
                // is fixed at 0.3, and the material values are read with argument 0.
                foreach (FemMaterial fmat in bar.materials)
                {
                    IfcMaterial m = new IfcMaterial(db, fmat.name);
                    m.Category = fmat.family;
                    double nu = 0.3;
                    double e = fmat.E(0);
                    double g = fmat.G3(0);
                    double rho = fmat.gamma();
                    double alpha = fmat.alphaT(0);
                    double fy = 0;
                    // Mass density is unit weight divided by g, in kg/m3: a unit weight of 78.5
                    // gives about 8005.
                    double density = rho * 1000 / 9.806;
                    // In imperial units, E, G and fy are multiplied by 0.00694444, the expansion
                    // coefficient by 5/9, and density uses 32.2 in place of 9.806. In metric
                    // units, E, G and fy are multiplied by 1000.
                    if (useImperial)
                    {
                        e *= 0.00694444;
                        g *= 0.00694444;
                        alpha *= 0.5555555555555556;
                        density = rho * 1000 / 32.2;
                        fy *= 0.00694444;
                    }
                    else
                    {
                        e *= 1000;
                        g *= 1000;
                        fy *= 1000;
                    }
                    // A yield strength above the tolerance writes steel properties; otherwise
                    // general mechanical properties are written.
                    if (Math.Abs(fy) > tolerance)
                        m.SetSteel(0, e, g, nu, alpha, density, fy, 0, 0, 0, 0, 0, new List<int>());
                    else
                        m.SetMechanical(0, e, g, nu, alpha, density, new List<int>());
                    materials[fmat.guid] = m;
                }

                // Profiles and spring property sets are keyed by cross section guid so elements
                // can look them up later. Shell cross sections only record their name.
                Dictionary<Guid, IfcProfileDef> profiles = new Dictionary<Guid, IfcProfileDef>();
                Dictionary<Guid, IfcPropertySet> springPropSets = new Dictionary<Guid, IfcPropertySet>();
                Dictionary<Guid, String> panelProfiles = new Dictionary<Guid, string>();
                foreach (CroSec crosec in bar.crosecs)
                {
                    IfcProfileDef pd = null; string name = crosec.name;
                    // The type checks go from CroSec_I inward to CroSec_Box and then
                    // CroSec_Trapezoid, so the narrower types are only tested inside the broader
                    // checks.
                    if (crosec is CroSec_I)
                    {
                        if (crosec is CroSec_Box)
                        {
                            if (crosec is CroSec_Trapezoid)
                            {
                                CroSec_Trapezoid t = crosec as CroSec_Trapezoid;
                                // A trapezoid whose flange widths differ by less than the
                                // tolerance is written as a rectangle. Otherwise its default name
                                // looks like "TRAP30x10-20", and IFC2x3, which has no trapezium
                                // profile, gets a bare IfcProfileDef.
                                if (Math.Abs(t.lf_width - t.uf_width) < tolerance)
                                    pd = new IfcRectangleProfileDef(db, string.IsNullOrEmpty(name) ? t._height + "x" + t.uf_width : name, t.lf_width * scale, t._height * scale);
                                else
                                {
                                    name = string.IsNullOrEmpty(name) ? ("TRAP" + t._height + "x" + t.uf_width + "-" + t.lf_width) : name;
                                    if (db.Release <= ReleaseVersion.IFC2x3)
                                        pd = new IfcProfileDef(db, name);
                                    else
                                        pd = new IfcTrapeziumProfileDef(db, name, t.lf_width * scale, t.uf_width * scale, t._height * scale, 0);
                                }
                            }
                            else
                            {
                                CroSec_Box c = crosec as CroSec_Box;
                                // Default names join the dimensions, for example "RHS30x20x1", and
                                // every dimension written is multiplied by the length scale.
                                pd = new IfcRectangleHollowProfileDef(db, string.IsNullOrEmpty(name) ? ("RHS" + c._height + "x" + c.uf_width + "x" + c.uf_thick) : name, c.uf_width * scale, c._height * scale, c.uf_thick * scale);
                            }
                        }
                        else
                        {
                            CroSec_I c = crosec as CroSec_I;
                            pd = new IfcIShapeProfileDef(db, string.IsNullOrEmpty(name) ? ("I" + c._height + "x" + c.uf_width + "x" + c.w_thick + "x" + c.uf_thick) : name, c.uf_width * scale, c._height * scale, c.w_thick * scale, c.uf_thick * scale) { FilletRadius = c.fillet_r * scale };
                        }
                    }
                    else if (crosec is CroSec_Circle)
                    {
                        CroSec_Circle c = crosec as CroSec_Circle;
                        // The height is the diameter, halved to give the radius. A wall thicker
                        // than the tolerance makes a hollow circle.
                        double h = c.getHeight() * scale;
                        double t = c.getThickness() * scale;
                        if (t > db.Tolerance)
                            pd = new IfcCircleHollowProfileDef(db, string.IsNullOrEmpty(name) ? ("CHS" + h + "x" + t) : name, h / 2, t);
                        else
                            pd = new IfcCircleProfileDef(db, string.IsNullOrEmpty(name) ? ("CIRC" + h) : name, h / 2);
                    }
                    else if (crosec is CroSec_Shell)
                    {
                        CroSec_Shell cs = crosec as CroSec_Shell;
                        panelProfiles[cs.guid] = cs.name;
                    }
                    else if (crosec is CroSec_Spring)
                    {
                        // Spring stiffnesses become a "SpringProperties" set holding a Name entry
                        // and one value per non-null component. The set is attached to spring
                        // elements later.
                        CroSec_Spring spring = crosec as CroSec_Spring;
                        List<IfcProperty> props = new List<IfcProperty>();
                        props.Add(new IfcPropertySingleValue(db, "Name", new IfcLabel(crosec.name)));
                        if (spring.props != null)
                        {
                            double?[] p = spring.props;
                            if (p[0].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessX", new IfcLinearStiffnessMeasure(p[0].Value)));
                            if (p[1].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessY", new IfcLinearStiffnessMeasure(p[1].Value)));
                            if (p[2].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessZ", new IfcLinearStiffnessMeasure(p[2].Value)));
                            if (p[3].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessXX", new IfcRotationalStiffnessMeasure(p[3].Value)));
                            if (p[4].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessYY", new IfcRotationalStiffnessMeasure(p[4].Value)));
                            if (p[5].HasValue)
                                props.Add(new IfcPropertySingleValue(db, "StiffnessZZ", new IfcRotationalStiffnessMeasure(p[5].Value)));
                        }
                        springPropSets[spring.guid] = new IfcPropertySet("SpringProperties", props);
                    }
                    if (pd != null)
                    {
                        profiles[crosec.guid] = pd;
                        // Stored section values overwrite the shape's defaults: props slots 1, 2,
                        // 3, 4, 9 and 13 go to area, shear area Y, shear area Z, inertia Y,
                        // inertia Z and the torsion constant.
                        if (crosec.props != null)
                        {
                            Pset_ProfileMechanical ppm = new Pset_ProfileMechanical(pd);
                            ppm.CrossSectionArea = crosec.props[1].Value;
                            ppm.ShearAreaY = crosec.props[2].Value;
                            ppm.ShearAreaZ = crosec.props[3].Value;
                            ppm.MomentOfInertiaY = crosec.props[4].Value;
                            ppm.MomentOfInertiaZ = crosec.props[9].Value;
                            ppm.TorsionalConstantX = crosec.props[13].Value;
                        }
                    }
                }
                // Karamba node indices start at zero, and both maps here use index plus one. Point
                // connections are created on first use, so only nodes reached by a load, support
                // or element appear in the IFC model.
                Dictionary<int, Point3d> nodeCoordinates = new Dictionary<int, Point3d>();
                StructureArray<IfcStructuralPointConnection> nodes = new StructureArray<IfcStructuralPointConnection>((StructureAnalysisModel)null, 1);
                foreach (Node node in bar.nodes)
                {

                    if (node != null)
                        nodeCoordinates[node.ind + 1] = new Point3d(node.pos.X * scale, node.pos.Y * scale, node.pos.Z * scale);
                }

                foreach (PointLoad pload in bar.ploads)
                {
                    // Point loads whose force is shorter than 1E-6 are skipped. In metric units
                    // the force is multiplied by 1000, so 5 becomes 5000.
                    if (pload.force.Length < 1E-6)
                        continue;
                    int index = pload.node_ind + 1;
                    IfcStructuralPointConnection spc = nodes[index];
                    // The point is found or created with the tolerance and the node index, then
                    // cached so later loads, supports and elements on the same node share it.
                    if (spc == null)
                        nodes[index] = spc = model.FindOrCreatePoint(nodeCoordinates[index], null, tolerance, index);
                    if (spc != null)
                        new IfcStructuralPointAction(identifyLoadCase(model, pload), spc, new IfcStructuralLoadSingleForce(db) { Force = new Vector3d(pload.force.X, pload.force.Y, pload.force.Z) * (useImperial? 1 : (1000)) }, true);
                }
                foreach (Support sup in bar.supports)
                {
                    int index = sup.node_ind + 1;
                    IfcStructuralPointConnection spc = nodes[index];
                    if (spc == null)
                        nodes[index] = spc = model.FindOrCreatePoint(nodeCoordinates[index], null, db.Tolerance, index);
                    if (spc != null)
                    {
                        // A fixed component is rigid. A free component with a prescribed
                        // displacement above the tolerance is written with that displacement
                        // value; otherwise it stays free.
                        IfcTranslationalStiffnessSelect tx = new IfcTranslationalStiffnessSelect(sup.Condition[0]);
                        IfcTranslationalStiffnessSelect ty = new IfcTranslationalStiffnessSelect(sup.Condition[1]);
                        IfcTranslationalStiffnessSelect tz = new IfcTranslationalStiffnessSelect(sup.Condition[2]);
                        if (!sup.Condition[0] && Math.Abs(sup._displacement[0]) > tolerance)
                            tx = new IfcTranslationalStiffnessSelect(sup._displacement[0]);
                        if (!sup.Condition[1] && Math.Abs(sup._displacement[1]) > tolerance)
                            ty = new IfcTranslationalStiffnessSelect(sup._displacement[1]);
                        if (!sup.Condition[2] && Math.Abs(sup._displacement[2]) > tolerance)
                            tz = new IfcTranslationalStiffnessSelect(sup._displacement[2]);
                        IfcRotationalStiffnessSelect rx = new IfcRotationalStiffnessSelect(sup.Condition[3]);
                        IfcRotationalStiffnessSelect ry = new IfcRotationalStiffnessSelect(sup.Condition[4]);
                        IfcRotationalStiffnessSelect rz = new IfcRotationalStiffnessSelect(sup.Condition[5]);
                        if (!sup.Condition[3] && Math.Abs(sup._displacement[3]) > tolerance)
                            rx = new IfcRotationalStiffnessSelect(sup._displacement[3]);
                        if (!sup.Condition[4] && Math.Abs(sup._displacement[4]) > tolerance)
                            ry = new IfcRotationalStiffnessSelect(sup._displacement[4]);
                        if (!sup.Condition[5] && Math.Abs(sup._displacement[5]) > tolerance)
                            rz = new IfcRotationalStiffnessSelect(sup._displacement[5]);
                        Plane3 pl = sup.plane();
                        Plane p = new Plane(new Point3d(pl.Origin.X, pl.Origin.Y, pl.Origin.Z), new Vector3d(pl.XAxis.X, pl.XAxis.Y, pl.XAxis.Z), new Vector3d(pl.YAxis.X, pl.YAxis.Y, pl.YAxis.Z));
                        spc.AppliedCondition = db.Factory.FindOrCreateBoundaryNodeCondition(true, new Triple<IfcTranslationalStiffnessSelect>(tx, ty, tz), new Triple<IfcRotationalStiffnessSelect>(rx, ry, rz));
                        // A condition coordinate system is written only when the support plane is
                        // valid and its axes are not both parallel to global X and Y within
                        // angleTol. IsParallelTo is non-zero for both parallel and opposite
                        // directions.
                        if (p.IsValid && !(p.XAxis.IsParallelTo(Vector3d.XAxis, angleTol) != 0 && p.YAxis.IsParallelTo(Vector3d.YAxis, angleTol) != 0))
                            spc.ConditionCoordinateSystem = new IfcAxis2Placement3D(db, p);
                    }
                }

                // The layer and type caches are keyed by (material guid, cross section guid), so
                // elements sharing both reuse one layer, column type or beam type.
                Dictionary<Tuple<Guid, Guid>, IfcMaterialLayer> panelLayers = new Dictionary<Tuple<Guid, Guid>, IfcMaterialLayer>();
                Dictionary<Tuple<Guid, Guid>, IfcColumnType> columnTypes = new Dictionary<Tuple<Guid, Guid>, IfcColumnType>();
                Dictionary<Tuple<Guid, Guid>, IfcBeamType> beamTypes = new Dictionary<Tuple<Guid, Guid>, IfcBeamType>();
                // cuts holds layer names already taken, so layers whose cross sections share a
                // name can be told apart.
                HashSet<string> cuts = new HashSet<string>();
                // Curve members grouped by element id, read by the beam set step at the end.
                Dictionary<string, List<IfcStructuralCurveMember>> beamGroups = new Dictionary<string, List<IfcStructuralCurveMember>>();

                foreach (ModelElement elem in bar.elems)
                {
                    // Inactive elements are not exported at all, so they add no member and no
                    // load.
                    if (!elem.IsActive)
                        continue;
                    string name = "";
                    Guid guidMat = Guid.Empty;
                    Guid guidCrosec = Guid.Empty;
                    if (elem.crosec != null)
                    {
                        name = elem.crosec.name;
                        if (elem.crosec.material != null)
                        {
                            guidMat = elem.crosec.material.guid;
                        }
                        guidCrosec = elem.crosec.guid;
                    }
                    // Elements without a cross section use Guid.Empty for both parts of the key.
                    Tuple<Guid, Guid> key = new Tuple<Guid, Guid>(guidMat, guidCrosec);

                    ModelShell shell = elem as ModelShell;
                    if (shell != null)
                    {
                        IfcMaterialLayer layer = null;
                        double h = shell.crosec.getHeight();
                        if (!panelLayers.TryGetValue(key, out layer))
                        {
                            // An unnamed section is named from its material plus height, for
                            // example "Steel_0.2". A name already taken gets the material name in
                            // front, so a second "Plate" made of "Concrete" becomes "Concrete
                            // Plate".
                            string nm = string.IsNullOrEmpty(name) ? (shell.crosec.material.name + "_" + h) : ((cuts.Contains(name) ? shell.crosec.material.name + " " : "") + name);
                            cuts.Add(nm);
                            layer = new IfcMaterialLayer(materials[guidMat], h, nm);
                            panelLayers[key] = layer;
                        }
                        // The shell's triangle mesh is fetched from the feb model by the element's
                        // fe_id.
                        ggg.ShellMesh sm = bar.febmodel.triMesh(elem.fe_id);
                        IfcMaterial imat = materials[guidMat];
                        // Compliant export writes one surface member per triangle, with corner
                        // points shared through the 1-based node map.
                        if (mExportOptions.Compliant)
                        {
                            int num = sm.numberOfElems();
                            for (int i = 0; i < num; i++)
                            {
                                ggg.TriMembrane3D mem = sm.elem(i);
                                ggg.Node n1 = mem.node(0);
                                ggg.Node n2 = mem.node(1);
                                ggg.Node n3 = mem.node(2);
                                int i1 = n1.ind() + 1;
                                int i2 = n2.ind() + 1;
                                int i3 = n3.ind() + 1;
                                IfcStructuralPointConnection sn1 = nodes[i1];
                                if (sn1 == null)
                                {
                                    double x = n1.x() * scale;
                                    double y = n1.y() * scale;
                                    double z = n1.z() * scale;

                                    Point3d pt = new Point3d(x, y, z);
                                    nodes[i1] = sn1 = model.FindOrCreatePoint(pt, null, db.Tolerance, i1);
                                }
                                IfcStructuralPointConnection sn2 = nodes[i2];
                                if (sn2 == null)
                                {
                                    double x = n2.x() * scale;
                                    double y = n2.y() * scale;
                                    double z = n2.z() * scale;

                                    Point3d pt = new Point3d(x, y, z);
                                    nodes[i2] = sn2 = model.FindOrCreatePoint(pt, null, db.Tolerance, i2);
                                }
                                IfcStructuralPointConnection sn3 = nodes[i3];
                                if (sn3 == null)
                                {
                                    double x = n3.x() * scale;
                                    double y = n3.y() * scale;
                                    double z = n3.z() * scale;

                                    Point3d pt = new Point3d(x, y, z);
                                    nodes[i3] = sn3 = model.FindOrCreatePoint(pt, null, db.Tolerance, i3);
                                }
                                // A triangle that collapses onto a repeated point connection is
                                // reported and skipped.
                                if (sn1.StepId == sn2.StepId || sn2.StepId == sn3.StepId || sn3.StepId == sn1.StepId)
                                    ggBasic.printMessage("XXX Shell with coincident nodes! " + elem.fe_id +" "+i);
                                else
                                {
                                    IfcFace face = new IfcFace(new IfcFaceOuterBound(new IfcPolyLoop(new List<IfcCartesianPoint>() { sn1.Vertex.VertexGeometry as IfcCartesianPoint, sn2.Vertex.VertexGeometry as IfcCartesianPoint, sn3.Vertex.VertexGeometry as IfcCartesianPoint }), true));
                                    new IfcStructuralSurfaceMember(model, model.SharedPlacement, face, IfcStructuralSurfaceMemberTypeEnum.SHELL, layer, elem.ind);
                                }
                            }
                        }
                        else
                        {
                            // Non-compliant export writes one triangulated face set per shell.
                            // indices maps a feb node index to its 1-based position in pts, so the
                            // first new point gets 1 and a node met again reuses its number.
                            List<Point3d> pts = new List<Point3d>();
                            Dictionary<int, int> indices = new Dictionary<int, int>();
                            List<Tuple<int, int, int>> triangles = new List<Tuple<int, int, int>>();
                            int num = sm.numberOfElems();
                            for (int i = 0; i < num; i++)
                            {
                                ggg.TriMembrane3D mem = sm.elem(i);
                                ggg.Node n1 = mem.node(0);
                                ggg.Node n2 = mem.node(1);
                                ggg.Node n3 = mem.node(2);
                                int i1 = n1.ind();
                                int i2 = n2.ind();
                                int i3 = n3.ind();
                                if(i1 == i2 || i2 == i3 || i3 == i1)
                                    ggBasic.printMessage("XXX Shell with coincident nodes! " + elem.fe_id +" "+i);
                                else
                                {
                                    int ind = n1.ind();
                                    int i0, i01, i02;
                                    if (indices.ContainsKey(ind))
                                        i0 = indices[ind];
                                    else
                                    {
                                        double x = n1.x() * scale;
                                        double y = n1.y() * scale;
                                        double z = n1.z() * scale;
                                        pts.Add(new Point3d(x, y, z));
                                        indices.Add(ind, pts.Count);
                                        i0 = pts.Count;
                                    }
                                    ind = n2.ind();
                                    if (indices.ContainsKey(ind))
                                        i01 = indices[ind];
                                    else
                                    {
                                        double x = n2.x() * scale;
                                        double y = n2.y() * scale;
                                        double z = n2.z() * scale;
                                        pts.Add(new Point3d(x, y, z));
                                        indices.Add(ind, pts.Count);
                                        i01 = pts.Count;
                                    }
                                    ind = n3.ind();
                                    if (indices.ContainsKey(ind))
                                        i02 = indices[ind];
                                    else
                                    {
                                        double x = n3.x() * scale;
                                        double y = n3.y() * scale;
                                        double z = n3.z() * scale;
                                        pts.Add(new Point3d(x, y, z));
                                        indices.Add(ind, pts.Count);
                                        i02 = pts.Count;
                                    }
                                    triangles.Add(new Tuple<int, int, int>(i0, i01, i02));
                                }
                            }
                            IfcTriangulatedFaceSet m = new IfcTriangulatedFaceSet(new IfcCartesianPointList3D(db, pts), triangles);
                            new IfcStructuralSurfaceMember(model, m, IfcStructuralSurfaceMemberTypeEnum.SHELL, layer, elem.ind);
                        }
                    }
                    else
                    {
                        // Non-shell elements need exactly two nodes; any other count is skipped.
                        if (elem.node_inds.Count != 2)
                            continue;
                        int index0 = elem.node_inds[0] + 1;
                        int index1 = elem.node_inds[1] + 1;
                        IfcStructuralPointConnection node0 = nodes[index0];
                        IfcStructuralPointConnection node1 = nodes[index1];
                        // A node with no recorded coordinates is reported, and the element is
                        // skipped.
                        if (node0 == null)
                        {
                            Point3d pt = Point3d.Unset;
                            if(!nodeCoordinates.TryGetValue(index0, out pt))
                            {
                                ggBasic.printMessage("XXX Failed node in Element " + elem.id +"! A :" + index0);
                                continue;
                            }
                            nodes[index0] = node0 = model.FindOrCreatePoint(pt, null, db.Tolerance, index0);
                        }
                        if (node1 == null)
                        {
                            Point3d pt = Point3d.Unset;
                            if (!nodeCoordinates.TryGetValue(index1, out pt))
                            {
                                ggBasic.printMessage("XXX Failed node in Element " + elem.id +"! B :" + index1);
                                continue;
                            }
                            nodes[index1] = node1 = model.FindOrCreatePoint(pt, null, db.Tolerance, index1);
                        }
                        IfcStructuralCurveMember.ExtremityAttributes ea0 = new IfcStructuralCurveMember.ExtremityAttributes();
                        IfcStructuralCurveMember.ExtremityAttributes ea1 = new IfcStructuralCurveMember.ExtremityAttributes();
                        IfcStructuralCurveMember csm = null;
                        IfcStructuralCurveMemberTypeEnum type = IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER;
                        Vector3d ecce = Vector3d.Zero;
                        // The global eccentricity is used only when the local one is tiny. It
                        // shifts both ends of the axis line and is stored on both extremities.
                        if (elem.ecce_loc.IsTiny(1e-12))
                        {
                            if (!elem.ecce_glo.IsTiny(1e-12))
                            {
                                ecce = new Vector3d(elem.ecce_glo.X, elem.ecce_glo.Y, elem.ecce_glo.Z);
                                ea0.Eccentricity = ea1.Eccentricity = new Tuple<double, double, double>(ecce.X, ecce.Y, ecce.Z);
                            }
                        }
                        Line l = new Line(node0.Coordinates + ecce, node1.Coordinates + ecce);
                        Karamba.Geometry.Point3 zp = elem.referencePointOnZAxis(bar);
                        // The orientation vector runs from the line start to the element's z-axis
                        // reference point.
                        Vector3d direction = new Point3d(zp.X, zp.Y, zp.Z) - l.From;
                        ModelBeam mbeam = elem as ModelBeam;
                        // Each end of a beam joint has six components. A null component is rigid,
                        // one below 1E-6 is free, and any other value is a spring; an end whose
                        // six values are all null gets no condition.
                        if (mbeam != null && !(elem is Karamba.Elements.ModelTruss))
                        {
                            Joint joint = mbeam.joint;
                            if(joint != null)
                            {
                                double num = 1E-6;
                                for (int i = 0; i < 2; i++)
                                {
                                    List<double?> p = joint.c_condition(i);
                                    double? x, y, z, xx, yy, zz;
                                    x = p[0]; y = p[1]; z = p[2];
                                    xx = p[3]; yy = p[4]; zz = p[5];
                                    if (x.HasValue || y.HasValue || z.HasValue || xx.HasValue || yy.HasValue || zz.HasValue)
                                    {
                                        IfcTranslationalStiffnessSelect xs = ((!x.HasValue) ? new IfcTranslationalStiffnessSelect(true) : (Math.Abs(x.Value) < num ? new IfcTranslationalStiffnessSelect(false) : new IfcTranslationalStiffnessSelect(x.Value)));
                                        IfcTranslationalStiffnessSelect ys = ((!y.HasValue) ? new IfcTranslationalStiffnessSelect(true) : (Math.Abs(y.Value) < num ? new IfcTranslationalStiffnessSelect(false) : new IfcTranslationalStiffnessSelect(y.Value)));
                                        IfcTranslationalStiffnessSelect zs = ((!z.HasValue) ? new IfcTranslationalStiffnessSelect(true) : (Math.Abs(z.Value) < num ? new IfcTranslationalStiffnessSelect(false) : new IfcTranslationalStiffnessSelect(z.Value)));
                                        IfcRotationalStiffnessSelect rxs = ((!xx.HasValue) ? new IfcRotationalStiffnessSelect(true) : (Math.Abs(xx.Value) < num ? new IfcRotationalStiffnessSelect(false) : new IfcRotationalStiffnessSelect(xx.Value)));
                                        IfcRotationalStiffnessSelect rys = ((!yy.HasValue) ? new IfcRotationalStiffnessSelect(true) : (Math.Abs(yy.Value) < num ? new IfcRotationalStiffnessSelect(false) : new IfcRotationalStiffnessSelect(yy.Value)));
                                        IfcRotationalStiffnessSelect rzs = ((!zz.HasValue) ? new IfcRotationalStiffnessSelect(true) : (Math.Abs(zz.Value) < num ? new IfcRotationalStiffnessSelect(false) : new IfcRotationalStiffnessSelect(zz.Value)));
                                        IfcBoundaryNodeCondition bnc = db.Factory.FindOrCreateBoundaryNodeCondition(false, new Triple<IfcTranslationalStiffnessSelect>(xs, ys, zs), new Triple<IfcRotationalStiffnessSelect>(rxs, rys, rzs));
                                        if (i == 0)
                                            ea0.BoundaryCondition = bnc;
                                        else
                                            ea1.BoundaryCondition = bnc;
                                    }
                                }
                            }
                        }
                        else if (elem is Karamba.Elements.ModelTruss)
                        {
                            type = IfcStructuralCurveMemberTypeEnum.PIN_JOINED_MEMBER;
                            // Truss members are pinned at both ends: the three translations are
                            // fixed and the three rotations released.
                            ea0.BoundaryCondition = ea1.BoundaryCondition = db.Factory.FindOrCreateBoundaryNodeCondition(false, true, true, true, false, false, false);
                        }
                        else if (elem is Karamba.Elements.ModelSpring)
                        {
                            // Springs become user-defined curve members typed "SPRING" and linked
                            // to their property set. Because the loop continues, they get no
                            // profile, beam, column, group or loads.
                            type = IfcStructuralCurveMemberTypeEnum.USERDEFINED;
                            csm = new IfcStructuralCurveMember(model, node0, node1, new IfcDirection(db, direction), elem.ind) { PredefinedType = type };
                            csm.ObjectType = "SPRING";
                            IfcPropertySet ps = springPropSets[guidCrosec];
                            if (ps == null)
                                continue;
                            ps.RelateObjectDefinition(csm);
                            continue;
                        }
                        IfcMaterialProfile mp = null;
                        // With GenerateVerticalColumns set, a member parallel or opposite to
                        // global Z within ggBasic.DEGREES_TO_RADIANS becomes an IfcColumn; all
                        // other members become IfcBeams.
                        if (mExportOptions.GenerateVerticalColumns && Vector3d.ZAxis.IsParallelTo(l.To - l.From, ggBasic.DEGREES_TO_RADIANS) != 0)
                        {
                            IfcColumnType colType;
                            if (!columnTypes.TryGetValue(key, out colType))
                            {
                                // The first element for a key creates the column type and its
                                // material profile and declares the type on the project. Later
                                // elements reuse the type's first material profile.
                                mp = new IfcMaterialProfile(name, materials[guidMat], profiles[guidCrosec]);
                                colType = columnTypes[key] = new IfcColumnType(name, mp, IfcColumnTypeEnum.COLUMN);
                                ifcContext.AddDeclared(colType);
                            }
                            else
                                mp = colType.getMaterialProfileSet().MaterialProfiles[0];
                            IfcColumn ifcColumn = new IfcColumn(building, colType, l, direction, IfcCardinalPointReference.MID, null);
                            csm = new IfcStructuralCurveMember(model, node0, ea0, node1, ea1, mp, direction, elem.ind) { PredefinedType = type };
                            ifcColumn.AddMember(csm);
                        }
                        else
                        {
                            IfcBeamType beamType;
                            if (!beamTypes.TryGetValue(key, out beamType))
                            {
                                // Same rule as for columns: one beam type per key, declared once,
                                // with its first material profile reused.
                                mp = new IfcMaterialProfile(name, materials[guidMat], profiles[guidCrosec]);
                                beamType = beamTypes[key] = new IfcBeamType(name, mp, IfcBeamTypeEnum.BEAM);
                                ifcContext.AddDeclared(beamType);
                            }
                            else
                                mp = beamType.getMaterialProfileSet().MaterialProfiles[0];
                            IfcBeam ifcBeam = new IfcBeam(building, beamType, l, direction, IfcCardinalPointReference.MID, null);
                            csm = new IfcStructuralCurveMember(model, node0, ea0, node1, ea1, mp, direction, elem.ind) { PredefinedType = type };
                            ifcBeam.AddMember(csm);
                        }
                        // Members are grouped by element id, so beam sets, which list element ids,
                        // can find them.
                        string groupName = elem.id;
                        if (csm != null && !string.IsNullOrEmpty(groupName))
                        {
                            List<IfcStructuralCurveMember> group;
                            if (!beamGroups.TryGetValue(groupName, out group))
                            {
                                group = new List<IfcStructuralCurveMember>();
                                beamGroups[groupName] = group;
                            }
                            group.Add(csm);
                        }
                        foreach (ElementLoad load in elem.Elem_loads.ToList())
                        {
                            // Each element load goes into the load case named by the load.
                            IfcStructuralLoadCase sa = identifyLoadCase(model, load);
                            if (sa == null)
                                continue;
                            if (load is Karamba.Loads.Beam.DistributedLoad)
                            {
                                Karamba.Loads.Beam.DistributedForce distr = load as Karamba.Loads.Beam.DistributedForce;
                                if (distr != null)
                                {
                                    List<double> pos = new List<double>();
                                    List<double> val = new List<double>();
                                    for (int i = 0; i < distr.Positions.Count; i++)
                                    {
                                        double pp = distr.Positions[i];
                                        double pv = distr.Values[i];
                                        pos.Add(pp);
                                        val.Add(pv);
                                    }
                                    // With more than two points, a scan from the end merges
                                    // coincident positions. A later point is dropped when its
                                    // value is near zero or equal to the value before it, so
                                    // positions 0, 0.5, 0.5, 1 with values 2, 2, 2, 2 lose the
                                    // third point. The scan stops at index 2, so points 0 and 1
                                    // are never merged.
                                    if (pos.Count > 2)
                                    {
                                        for (int i = pos.Count - 1; i > 1; i--)
                                        {
                                            double l1 = pos[i];
                                            double l2 = pos[i - 1];
                                            if (Math.Abs(l1 - l2) < tolerance)
                                            {
                                                double v1 = val[i];
                                                if (Math.Abs(v1) < numTol)
                                                {
                                                    pos.RemoveAt(i);
                                                    val.RemoveAt(i);
                                                    continue;
                                                }
                                                double v2 = val[i - 1];
                                                if (Math.Abs(v1 - v2) < numTol)
                                                {
                                                    pos.RemoveAt(i);
                                                    val.RemoveAt(i);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    // Only loads left with exactly two points are exported.
                                    if (pos.Count == 2)
                                    {
                                        double l0 = distr.Positions[0];
                                        double l1 = distr.Positions[1];
                                        double d0 = distr.Values[0];
                                        double d1 = distr.Values[1];
                                        Karamba.Geometry.Vector3 _kardir = distr.Direction;
                                        // A load that spans the whole length (0 to 1) with equal
                                        // end values becomes a constant curve action. A value of 3
                                        // on direction (0,0,-1) gives (0,0,-3000) in metric units.
                                        if (Math.Abs(l0) < numTol && Math.Abs(l1 - 1) < numTol && val.Count == 2 && Math.Abs(d0 - d1) < numTol)
                                        {
                                            IfcStructuralLoadLinearForce lf = new IfcStructuralLoadLinearForce(db) { LinearForce = new Vector3d(_kardir.X, _kardir.Y, _kardir.Z) * (useImperial ? 1 : (1000)) * d0 };
                                            // The two booleans say whether the orientation is
                                            // global and whether it is projected.
                                            new IfcStructuralCurveAction(sa, csm, lf, distr.LoadOrientation == LoadOrientation.global, distr.LoadOrientation == LoadOrientation.proj, IfcStructuralCurveActivityTypeEnum.CONST);
                                        }
                                        else
                                        {
                                            IfcStructuralLoadLinearForce lf0 = new IfcStructuralLoadLinearForce(db);
                                            lf0.LinearForce = new Vector3d(_kardir.X, _kardir.Y, _kardir.Z) * (useImperial ? 1 : (1000)) * d0;
                                            IfcStructuralLoadLinearForce lf1 = new IfcStructuralLoadLinearForce(db) { LinearForce = new Vector3d(_kardir.X, _kardir.Y, _kardir.Z) * (useImperial ? 1 : (1000)) * d1 };
                                            // Otherwise the two end values form a linear
                                            // configuration at distances along the axis; positions
                                            // 0.25 and 0.75 on a line of length 4 give 1 and 3.
                                            IfcStructuralLoadConfiguration lc = new IfcStructuralLoadConfiguration(lf0, l0 * l.Length, lf1, l1 * l.Length);
                                            new IfcStructuralCurveAction(sa, csm, lc, distr.LoadOrientation == LoadOrientation.global, distr.LoadOrientation == LoadOrientation.proj, IfcStructuralCurveActivityTypeEnum.LINEAR);
                                        }
                                    }
                                }
                            }
                            else if (load is Karamba.Loads.Beam.ConcentratedForce)
                            {
                                Karamba.Loads.Beam.ConcentratedForce conc = load as Karamba.Loads.Beam.ConcentratedForce;
                                if (conc != null)
                                {
                                    // Concentrated forces shorter than 1E-6 are skipped.
                                    if (conc.Values.Length < 1E-6)
                                        continue;
                                    Vector3d force = new Vector3d(conc.Values.X, conc.Values.Y, conc.Values.Z) * (useImperial ? 1 : (1000));
                                    IfcStructuralLoadSingleForce fload = new IfcStructuralLoadSingleForce(db) { Force = force };
                                    // The relative position times the line length gives the
                                    // distance along the member, so 0.5 on a member of length 6
                                    // gives 3.
                                    new IfcStructuralCurveAction(sa, csm, fload, conc.Position * l.Length, true);
                                }
                            }
                        }
                    }
                }
                // Each beam set becomes an IfcGroup named by its id, holding the members of its
                // listed element ids. A set that matches no member is skipped.
                foreach (ElemSet es in bar.beamsets)
                {
                    List<string> elems = es.elem_ids;
                    List<IfcStructuralCurveMember> group = new List<IfcStructuralCurveMember>();
                    foreach (string elem in elems)
                    {
                        List<IfcStructuralCurveMember> group2;
                        if (beamGroups.TryGetValue(elem, out group2))
                            group.AddRange(group2);
                    }
                    if (group.Count > 0)
                    {
                        IfcGroup grp = new IfcGroup(group);
                        grp.Name = es.id;
                        model.AddRelated(grp);
                    }
                }
                return db;
            }
        }
    }
}
