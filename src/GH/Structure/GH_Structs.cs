/*
 * Wraps structural model objects in Grasshopper goo types so they can travel along component
 * wires: grid planes and surfaces, element releases, attribute and parameter records, SAP mesh,
 * link and shell settings, finite elements with a preview mesh, and several enums. Copy
 * constructors and Duplicate hand the existing Value to the new wrapper instead of building a new
 * value object. Only the grid plane, grid surface and finite element wrappers convert to other
 * Grasshopper types. Only GH_ElemRelease writes data that its own Read parses back, as a
 * six-letter R/F string. Every IsValid here returns true whatever the wrapped value holds.
 */
using System;

using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using Rhino.DocObjects;

using GS = ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Goo wrapper for a grid plane. It can be read as a Grasshopper or Rhino plane taken from the
    /// value's nested Axis.Axis, or as the object's integer ID.
    /// </summary>
    public class GH_StructGridPlane : GH_Goo<GS.StructGridPlane>
    {
        public GH_StructGridPlane()
        {
        }
        public GH_StructGridPlane(GS.StructGridPlane pl)
            : base(pl)
        {
        }
        public GH_StructGridPlane(GH_StructGridPlane pl)
            : base(pl)
        {
        }
        /// <summary>
        /// Goes through the copy constructor, so the duplicate holds the same grid plane value
        /// rather than a new one.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_StructGridPlane(this); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// A null value prints as an empty string, so a wire holding an empty wrapper still shows
        /// text.
        /// </summary>
        public override string ToString() { return (Value == null ? "" : Value.ToString()); }
        public override string TypeDescription { get { return "Structural GridPlane"; } }
        public override string TypeName { get { return "StrGridPlane"; } }
        /// <summary>
        /// The branches are tried in order, and the first one whose result type T can hold wins.
        /// IsAssignableFrom is true when T is that type or one of its bases or interfaces. A
        /// request for object or IGH_Goo is therefore answered by the first branch with a GH_Plane,
        /// never with the ID. The ID branches are reached only when T cannot hold a plane.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
            {
                // GH_Plane is built from the plane nested in the value's axis, so later changes to
                // the wrapper do not reach the returned goo through this object.
                object ptr = new GH_Plane(Value.Axis.Axis);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
            {
                // The Rhino plane is a struct. It is boxed into object first because C# does not
                // allow a direct cast from a concrete struct to the open type T. The later (T)
                // cast unboxes it.
                object ptr = (Value.Axis.Axis);
                target = (T)ptr;
                return true;
            }
            // The value is cast to StructObj only to read its ID, which is wrapped as a
            // GH_Integer.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object ptr = new GH_Integer(((GS.StructObj)Value).ID);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(typeof(int)))
            {
                // Boxing the int lets the generic (T) cast unbox it when T is int.
                object ptr = (((GS.StructObj)Value).ID);

                target = (T)ptr;
                return true;
            }
            // On failure target is left exactly as the caller passed it, unlike the finite element
            // wrapper, which resets it to default.
            return false;
        }
    }
    /// <summary>
    /// Goo wrapper for a grid surface. It has the same construction, text and duplication rules as
    /// the grid plane wrapper, but the only conversions it offers are to its integer ID.
    /// </summary>
    public class GH_StructGridSurface : GH_Goo<GS.StructGridSurface>
    {
        public GH_StructGridSurface()
        {
        }
        public GH_StructGridSurface(GS.StructGridSurface pl)
            : base(pl)
        {
        }
        public GH_StructGridSurface(GH_StructGridSurface pl)
            : base(pl)
        {
        }
        public override IGH_Goo Duplicate() { return new GH_StructGridSurface(this); }
        public override bool IsValid { get { return true; } }
        public override string ToString() { return (Value == null ? "" : Value.ToString()); }
        public override string TypeDescription { get { return "Structural GridSurface"; } }
        public override string TypeName { get { return "StrGridSurface"; } }
        /// <summary>
        /// Asking for a plane or mesh returns false here. Asking for GH_Integer or object yields
        /// GH_Integer(ID), because the GH_Integer branch is checked before the raw int branch.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object ptr = new GH_Integer(((GS.StructObj)Value).ID);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(typeof(int)))
            {
                object ptr = (((GS.StructObj)Value).ID);

                target = (T)ptr;
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Holds an element's six release flags, x, y, z, xx, yy and zz, and round-trips them through a
    /// six-character string. Each character is 'R' when its flag is set and 'F' otherwise, in that
    /// fixed order.
    /// </summary>
    public class GH_ElemRelease : GH_Goo<GS.Elements.StructElementRelease>
    {
        /// <summary>
        /// The default constructor always creates a release object, so ToString and Write never
        /// meet a null value from this path.
        /// </summary>
        public GH_ElemRelease()
        {
            Value = new GS.Elements.StructElementRelease();
        }
        internal GH_ElemRelease(GH_ElemRelease restr)
        {
            // The copy shares the same release object with the source wrapper, so toggling a flag
            // through either wrapper changes both.
            Value = restr.Value;
        }
        internal GH_ElemRelease(GS.Elements.StructElementRelease r)
        {
            Value = r;
        }
        public GH_ElemRelease DuplicateElemRelease()
        {
            return new GH_ElemRelease(this);
        }

        /// <summary>
        /// Builds a new release from characters 0 to 5, mapping each to x, y, z, xx, yy and zz in
        /// turn. Only an uppercase 'R' sets a flag. Any other character, including a lowercase 'r',
        /// leaves that flag at the release object's default. For example, "RFFRFF" sets x and xx.
        /// Characters past the sixth are ignored. A string shorter than six characters makes the
        /// indexing throw before anything is returned.
        /// </summary>
        internal GS.Elements.StructElementRelease Parse(string str)
        {
            GS.Elements.StructElementRelease ber = new GS.Elements.StructElementRelease();
            if (str[0] == 'R')
                ber.x = true;
            if (str[1] == 'R')
                ber.y = true;
            if (str[2] == 'R')
                ber.z = true;
            if (str[3] == 'R')
                ber.xx = true;
            if (str[4] == 'R')
                ber.yy = true;
            if (str[5] == 'R')
                ber.zz = true;
            return ber;
        }
        /// <summary>
        /// Produces exactly the format that Parse reads. A release with only z and zz set becomes
        /// "FFRFFR". Write depends on this string to store the flags.
        /// </summary>
        public override string ToString()
        {
            return (Value.x ? "R" : "F") + (Value.y ? "R" : "F") + (Value.z ? "R" : "F") + (Value.xx ? "R" : "F") + (Value.yy ? "R" : "F") + (Value.zz ? "R" : "F");
        }
        public override IGH_Goo Duplicate() { return new GH_ElemRelease(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Node Attributes"; } }
        public override string TypeName { get { return "StrNodeAtts"; } }
        /// <summary>
        /// When the "ReferenceData" chunk is missing, the value built by the constructor is kept
        /// and the call still reports success. When the chunk is present, the stored string
        /// replaces the value with a fresh release object.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            GH_IO.Serialization.GH_IReader chunk = (GH_IO.Serialization.GH_IReader)reader.FindChunk("ReferenceData");
            if (chunk != null)
                Value = Parse(chunk.GetString("BeamRelease"));
            return true;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // The chunk name and the "BeamRelease" key must match the ones Read looks up, or saved
            // flags come back as defaults.
            GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("ReferenceData");
            chunk.SetString("BeamRelease", this.ToString());
            return true;
        }
    }
    /// <summary>
    /// Wraps beam attributes without interpreting them. There are no cast or serialisation
    /// overrides, and the text shown on wires is a fixed label that does not reflect the attribute
    /// values.
    /// </summary>
    public class GH_BeamAtts : GH_Goo<GS.Elements.StructElem.StructCurveElemAtts>
    {
        /// <summary>
        /// Starting from a new attributes object means a freshly created parameter never holds a
        /// null value.
        /// </summary>
        public GH_BeamAtts() : base(new GS.Elements.StructElem.StructCurveElemAtts())
        {
        }
        /// <summary>
        /// Shares the source's attributes object instead of copying its contents.
        /// </summary>
        public GH_BeamAtts(GH_BeamAtts ba) : base(ba.Value)
        {
        }
        public GH_BeamAtts(GS.Elements.StructElem.StructCurveElemAtts ba) : base(ba)
        {

        }
        public override string ToString() { return "MelmeBex Beam Atts"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_BeamAtts(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Beam Attributes"; } }
        public override string TypeName { get { return "StrBeamAtts"; } }
    }
    /// <summary>
    /// Wraps end length offsets. The default value is built from three zero arguments, so ToString
    /// always has a value to print.
    /// </summary>
    public class GH_FrameEndLengthOffsets : GH_Goo<GS.SAP.SAPFrameEndLengthOffsets>
    {
        public GH_FrameEndLengthOffsets() : base(new GS.SAP.SAPFrameEndLengthOffsets(0, 0, 0))
        {
        }
        public GH_FrameEndLengthOffsets(GH_FrameEndLengthOffsets ba) : base(ba.Value)
        {
        }
        public GH_FrameEndLengthOffsets(GS.SAP.SAPFrameEndLengthOffsets ba) : base(ba)
        {

        }
        /// <summary>
        /// Delegates to the value's own text, so wires show the offset numbers rather than a fixed
        /// label.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate()
        {
            return new GH_FrameEndLengthOffsets(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame End Length Offsets"; } }
        public override string TypeName { get { return "StrFrameEndLengthOffsets"; } }
    }
    /// <summary>
    /// Wraps frame station settings. The default value is built with the arguments (9, true, true),
    /// and ToString delegates to that value.
    /// </summary>
    public class GH_FrameStations : GH_Goo<GS.SAP.StationsFrame>
    {
        public GH_FrameStations() : base(new GS.SAP.StationsFrame(9, true, true))
        {
        }
        public GH_FrameStations(GH_FrameStations ba) : base(ba.Value)
        {
        }
        public GH_FrameStations(GS.SAP.StationsFrame ba) : base(ba)
        {

        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate()
        {
            return new GH_FrameStations(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame Stations"; } }
        public override string TypeName { get { return "StrFrameStations"; } }
    }
    /// <summary>
    /// Wraps 1D member attributes. It follows the same pattern as the beam attribute wrapper: a new
    /// default value, a copy that shares the value, and a fixed display label.
    /// </summary>
    public class GH_Member1DAtts : GH_Goo<GS.Elements.StructMember1d.StructMember1dAtts>
    {
        public GH_Member1DAtts() : base(new GS.Elements.StructMember1d.StructMember1dAtts())
        {
        }
        public GH_Member1DAtts(GH_Member1DAtts ba) : base(ba.Value)
        {
        }
        public GH_Member1DAtts(GS.Elements.StructMember1d.StructMember1dAtts ba) : base(ba)
        {

        }
        public override string ToString() { return "MelmeBex Member1d Atts"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_Member1DAtts(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural 1D Member Attributes"; } }
        public override string TypeName { get { return "StrMem1DAtts"; } }
    }
    /// <summary>
    /// Wraps 2D member attributes with the same default, sharing and fixed-label behaviour as the
    /// 1D wrapper.
    /// </summary>
    public class GH_Member2DAtts : GH_Goo<GS.Elements.StructMember2d.StructMember2dAtts>
    {
        public GH_Member2DAtts() : base(new GS.Elements.StructMember2d.StructMember2dAtts())
        {
        }
        public GH_Member2DAtts(GH_Member2DAtts ba) : base(ba.Value)
        {
        }
        public GH_Member2DAtts(GS.Elements.StructMember2d.StructMember2dAtts ba) : base(ba)
        {

        }
        public override string ToString() { return "MelmeBex Member2d Atts"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_Member2DAtts(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural 2D Member Attributes"; } }
        public override string TypeName { get { return "StrMem2DAtts"; } }
    }
    /// <summary>
    /// Wraps member mesh parameters. Its text is a fixed label, so two different parameter sets
    /// look identical on a wire.
    /// </summary>
    public class GH_MemberMeshParams : GH_Goo<GS.Elements.StructMember.MemberMeshParams>
    {
        public GH_MemberMeshParams() : base(new GS.Elements.StructMember.MemberMeshParams())
        {
        }
        public GH_MemberMeshParams(GH_MemberMeshParams ba) : base(ba.Value)
        {
        }
        public GH_MemberMeshParams(GS.Elements.StructMember.MemberMeshParams ba) : base(ba)
        {

        }
        public override string ToString() { return "Member Mesh Params"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_MemberMeshParams(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Member Mesh Params"; } }
        public override string TypeName { get { return "StrMemMeshParams"; } }
    }
    /// <summary>
    /// Wraps member fire parameters, with a new default value and a copy constructor that shares
    /// the existing value.
    /// </summary>
    public class GH_MemberFireParams : GH_Goo<GS.Elements.StructMember.MemberFireParams>
    {
        public GH_MemberFireParams() : base(new GS.Elements.StructMember.MemberFireParams())
        {
        }
        public GH_MemberFireParams(GH_MemberFireParams ba) : base(ba.Value)
        {
        }
        public GH_MemberFireParams(GS.Elements.StructMember.MemberFireParams ba) : base(ba)
        {

        }
        public override string ToString() { return "Member Fire Params"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_MemberFireParams(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Member Fire Params"; } }
        public override string TypeName { get { return "StrMemFireParams"; } }
    }
    /// <summary>
    /// Wraps member time exposure parameters in the same default-and-share pattern as the other
    /// member parameter wrappers.
    /// </summary>
    public class GH_MemberTimeExposureParams : GH_Goo<GS.Elements.StructMember.MemberTimeExposureParams>
    {
        public GH_MemberTimeExposureParams() : base(new GS.Elements.StructMember.MemberTimeExposureParams())
        {
        }
        public GH_MemberTimeExposureParams(GH_MemberTimeExposureParams ba) : base(ba.Value)
        {
        }
        public GH_MemberTimeExposureParams(GS.Elements.StructMember.MemberTimeExposureParams ba) : base(ba)
        {

        }
        public override string ToString() { return "Member TimeExposure Params"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_MemberTimeExposureParams(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural TimeExposure Params"; } }
        public override string TypeName { get { return "StrMemTimeExpParams"; } }
    }
    /// <summary>
    /// Wraps finite element attributes. The default constructor creates a new attributes object,
    /// and the text is a fixed label.
    /// </summary>
    public class GH_FiniteElemAtts : GH_Goo<GS.Elements.StructElem.StructFiniteElemAtts>
    {
        public GH_FiniteElemAtts() : base(new GS.Elements.StructElem.StructFiniteElemAtts())
        {
        }
        public GH_FiniteElemAtts(GH_FiniteElemAtts ba) : base(ba.Value)
        {
        }
        public GH_FiniteElemAtts(GS.Elements.StructElem.StructFiniteElemAtts ba) : base(ba)
        {

        }
        public override string ToString() { return "MelmeBex Finite Element Atts"; }
        public override IGH_Goo Duplicate()
        {
            return new GH_FiniteElemAtts(this);
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Finite Element Attributes"; } }
        public override string TypeName { get { return "StrFEAtts"; } }
    }
    /// <summary>
    /// Plain settings record for finite element generation: a correction switch, a tolerance named
    /// in metres, and the lowest node and element numbers. The parameterless constructor leaves the
    /// tolerance at 0.0 and uses true, 1 and 1 for the others.
    /// </summary>
    class FiniteElementOptions
    {
        internal double mToleranceMetre;
        internal bool mCorrection = true;
        internal int mLowNode = 1;
        internal int mLowElem = 1;
        internal FiniteElementOptions()
        {
        }
        internal FiniteElementOptions(bool correction, double toleranceMetre, int loNode, int loElem)
        {
            mCorrection = correction;
            mToleranceMetre = toleranceMetre;
            mLowNode = loNode;
            mLowElem = loElem;
        }
        /// <summary>
        /// Joins the four settings with single spaces in the order correction, tolerance, node,
        /// element. The defaults give "FiniteElementOptions True 0 1 1". The tolerance text follows
        /// the current culture's number format.
        /// </summary>
        public override string ToString() { return "FiniteElementOptions " + mCorrection.ToString() + " " + mToleranceMetre.ToString() + " " + mLowNode.ToString() + " " + mLowElem.ToString(); }
    }
    /// <summary>
    /// Internal goo wrapper that carries FiniteElementOptions between components.
    /// </summary>
    class GH_FiniteElemOptions : GH_Goo<FiniteElementOptions>
    {
        internal GH_FiniteElemOptions() : base(new FiniteElementOptions())
        {

        }
        internal GH_FiniteElemOptions(FiniteElementOptions feo) : base(feo)
        {

        }
        /// <summary>
        /// FiniteElementOptions is a class, so the duplicate refers to the same options object, and
        /// setting a field through one wrapper is visible through the other.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_FiniteElemOptions(this.Value); }
        public override bool IsValid => true;
        public override string ToString() { return Value.ToString(); }
        public override string TypeDescription { get { return "FE Gen Options"; } }
        public override string TypeName { get { return "FEGenOptions"; } }
    }
    /// <summary>
    /// Geometric goo for a single finite element. It caches the element's Face mesh in mMesh, and
    /// bounding boxes, viewport drawing, clipping and mesh conversion all read that cached mesh
    /// rather than the element. ClearCaches is the way to pick up a changed Face.
    /// </summary>
    class GH_FiniteElem : GH_GeometricGoo<GS.Elements.IStructFiniteElement>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Cached face mesh. A null value makes the bounding boxes empty and skips drawing.
        /// </summary>
        internal Rhino.Geometry.Mesh mMesh = null;

        internal GH_FiniteElem()
        {
        }
        internal GH_FiniteElem(GS.Elements.IStructFiniteElement fe)
        {
            this.Value = fe;
            // The mesh is read once here. Later changes to fe.Face are not seen until ClearCaches
            // runs.
            mMesh = fe.Face;
        }
        internal GH_FiniteElem(GH_FiniteElem ghfe)
        {
            this.Value = ghfe.Value;
            // Rereads Face from the shared element rather than copying ghfe.mMesh, so a duplicate
            // reflects the element's current face.
            mMesh = this.Value.Face;
        }

        public override Rhino.Geometry.BoundingBox GetBoundingBox(Rhino.Geometry.Transform xform)
        {
            if (mMesh != null)
            {
                // Transforms a duplicate so the cached mesh stays in place. GetBoundingBox(false)
                // asks RhinoCommon for the faster, non-exact box.
                Rhino.Geometry.Mesh dup = mMesh.DuplicateMesh();
                dup.Transform(xform);
                return dup.GetBoundingBox(false);
            }
            return Rhino.Geometry.BoundingBox.Empty;
        }
        public Rhino.Geometry.BoundingBox CalculateBoundingBox()
        {
            // Returns the untransformed box from the Boundingbox property.
            return this.Boundingbox;
        }
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_FiniteElem(this);
        }
        public override IGH_GeometricGoo Transform(Rhino.Geometry.Transform xform)
        {
            return this;
        }
        public override IGH_GeometricGoo Morph(Rhino.Geometry.SpaceMorph xmorph)
        {
            return null;
        }
        public override bool LoadGeometry() { return false; }
        public override bool LoadGeometry(Rhino.RhinoDoc doc) { return false; }
        public override Rhino.Geometry.BoundingBox Boundingbox
        {
            get
            {
                // Uses the cached mesh in its own coordinates, without any transform.
                if (mMesh != null)
                    return mMesh.GetBoundingBox(false);
                return Rhino.Geometry.BoundingBox.Empty;
            }
        }
        /// <summary>
        /// Clearing caches keeps the element and rereads mMesh from its Face.
        /// </summary>
        public override void ClearCaches()
        {
            // A null element leaves mMesh unchanged instead of clearing it.
            if (this.Value != null)
                mMesh = this.Value.Face;
        }

        /// <summary>
        /// The element is treated as always-loaded, unreferenced geometry. ReferenceID is always
        /// Guid.Empty, and assignments to it are discarded.
        /// </summary>
        public override bool IsGeometryLoaded
        {
            get
            {
                return true;
            }
        }

        public override bool IsReferencedGeometry
        {
            get
            {
                return false;
            }
        }

        public override Guid ReferenceID
        {
            get
            {
                return Guid.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Refuses all incoming conversions, so a finite element can only be produced by code that
        /// builds this wrapper directly.
        /// </summary>
        public override bool CastFrom(object source)
        {
            return false;
        }
        /// <summary>
        /// The GH_Mesh branch is checked first, so requests for object or IGH_Goo receive a
        /// GH_Mesh. A Rhino Mesh is returned only when T cannot hold a GH_Mesh. If neither branch
        /// matches, target is reset to default and false is returned.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_mesh))
            {
                object ptr = new GH_Mesh(mMesh);
                target = (T)ptr;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_mesh))
            {
                object ptr = (mMesh);
                target = (T)ptr;
                return true;
            }

            target = default(T);
            return false;
        }
        public override IGH_Goo Duplicate() { return new GH_FiniteElem(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Finite Element"; } }
        public override string TypeName { get { return "FiniteElement"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Stores the element's text form under "FiniteElement" in a "ReferenceData" chunk.
            GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("ReferenceData");
            chunk.SetString("FiniteElement", this.Value.ToString());
            return true;
        }
        public bool BakeGeometry(Rhino.RhinoDoc rhinoDoc, ObjectAttributes att, out Guid obj_guid)
        {
            // Baking is handed to pelnoVan.bakeFE together with the element. The call reports
            // success and passes on the Guid that bakeFE returns.
            obj_guid = pelnoVan.bakeFE(rhinoDoc, this.Value);
            return true;
        }
        /// <summary>
        /// The clipping box matches Boundingbox, so the viewport clips exactly around the cached
        /// mesh that the draw methods render.
        /// </summary>
        public Rhino.Geometry.BoundingBox ClippingBox { get { return Boundingbox; } }
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            // Drawing is skipped when no face mesh is cached, so an element without a face shows
            // nothing in the viewport.
            if (mMesh != null)
                args.Pipeline.DrawMeshShaded(mMesh, args.Material);
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            if (mMesh != null)
                args.Pipeline.DrawMeshWires(mMesh, args.Color, args.Thickness);
        }
        /// <summary>
        /// Delegates to the element's own text.
        /// </summary>
        public override string ToString() { return this.Value.ToString(); }
    }
    /// <summary>
    /// Wraps a bare integer for a structural solid. For example, a value of 7 displays as "Struct
    /// Solid 7". There is no parameterless constructor, so every instance must be built with a
    /// value.
    /// </summary>
    public class GH_StructSolid : GH_Goo<int>
    {
        public GH_StructSolid(int pl) : base(pl) { }
        public GH_StructSolid(GH_StructSolid pl) : base(pl.Value) { }
        public GH_StructSolid DuplicateSolid()
        {
            return new GH_StructSolid(this);
        }

        public override IGH_Goo Duplicate() { return DuplicateSolid(); }
        public override bool IsValid { get { return true; } }
        public override string ToString() { return "Struct Solid " + Value.ToString(); }
        public override string TypeDescription { get { return "Structural Solid"; } }
        public override string TypeName { get { return "StrSolid"; } }
    }
    /// <summary>
    /// Wraps SAP meshing options. Duplicate goes through DuplicateSolid, which shares the same
    /// options value.
    /// </summary>
    public class GH_SAPMeshOptions : GH_Goo<GS.SAP.SAPMeshOptions>
    {
        public GH_SAPMeshOptions(GS.SAP.SAPMeshOptions pl) : base(pl) { }
        public GH_SAPMeshOptions(GH_SAPMeshOptions pl) : base(pl.Value) { }
        public GH_SAPMeshOptions DuplicateSolid()
        {
            return new GH_SAPMeshOptions(this);
        }

        public override IGH_Goo Duplicate() { return DuplicateSolid(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// The null-conditional call keeps ToString from throwing. A null value shows as
        /// "SAPMeshOptions " with a trailing space.
        /// </summary>
        public override string ToString() { return "SAPMeshOptions " + Value?.ToString(); }
        public override string TypeDescription { get { return "SAPMeshOptions"; } }
        public override string TypeName { get { return "SAPMeshOptions"; } }
    }

    /// <summary>
    /// Enum goo for the SAP auto-select type. A new instance starts at member I.
    /// </summary>
    public class GH_SAPAutoSelectType : GH_SSIEnum<GS.SAP.SAPAutoSelect.Type>
    {
        public GH_SAPAutoSelectType() : base(GS.SAP.SAPAutoSelect.Type.I)
        {
        }
        public GH_SAPAutoSelectType(GS.SAP.SAPAutoSelect.Type a) : base(a)
        {
        }
    }

    /// <summary>
    /// Enum goo for a direction. A new instance starts at DirZ.
    /// </summary>
    public class GH_Direction : GH_SSIEnum<GS.DIRECTION>
    {
        public GH_Direction() : base(GS.DIRECTION.DirZ)
        {
        }
        public GH_Direction(GS.DIRECTION a) : base(a)
        {
        }
    }
    /// <summary>
    /// Enum goo for a Cartesian axis. A new instance starts at x.
    /// </summary>
    public class GH_CartAxis : GH_SSIEnum<GS.CARTAXIS>
    {
        public GH_CartAxis() : base(GS.CARTAXIS.x)
        {
        }
        public GH_CartAxis(GS.CARTAXIS a) : base(a)
        {
        }
    }
    /// <summary>
    /// Wraps section analysis modifiers. It refuses every cast, resetting target to default. Write
    /// reports success while storing nothing, and Read returns false.
    /// </summary>
    public class GH_PropSecMod : GH_Goo<GS.Props.StructPropSec.Section_Analysis>
    {
        public GH_PropSecMod() : base(new GS.Props.StructPropSec.Section_Analysis())
        {
        }
        public GH_PropSecMod(GS.Props.StructPropSec.Section_Analysis a) : base(a)
        {
        }
        public GH_PropSecMod(GH_PropSecMod a) : base(a.Value)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_PropSecMod(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "StructurePropSecMod"; } }
        public override string TypeName { get { return "StructurePropSecMod"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
    /// <summary>
    /// Gap link direction parameters, with the same cast, Read and Write behaviour as the section
    /// modifier wrapper. Its TypeName and TypeDescription are also used by the multi-linear wrapper
    /// below, so the name alone does not tell the two apart.
    /// </summary>
    public class GH_LinkPropDirParamsGap : GH_Goo<GS.SAP.SAPSectGapLink.GapDirParameters>
    {
        public GH_LinkPropDirParamsGap() : base(new GS.SAP.SAPSectGapLink.GapDirParameters())
        {
        }
        public GH_LinkPropDirParamsGap(GS.SAP.SAPSectGapLink.GapDirParameters a) : base(a)
        {
        }
        public GH_LinkPropDirParamsGap(GH_LinkPropDirParamsGap a) : base(a.Value)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_LinkPropDirParamsGap(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "LinkPropDirParams"; } }
        public override string TypeName { get { return "LinkPropDirParams"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
    /// <summary>
    /// Multi-linear link direction parameters, following the same refuse-cast, write-nothing
    /// pattern as the gap wrapper.
    /// </summary>
    public class GH_LinkPropDirParamsMultiLinear : GH_Goo<GS.SAP.SAPSectMultiLinearLink.MultiLinearDirParameters>
    {
        public GH_LinkPropDirParamsMultiLinear() : base(new GS.SAP.SAPSectMultiLinearLink.MultiLinearDirParameters())
        {
        }
        public GH_LinkPropDirParamsMultiLinear(GS.SAP.SAPSectMultiLinearLink.MultiLinearDirParameters a) : base(a)
        {
        }
        public GH_LinkPropDirParamsMultiLinear(GH_LinkPropDirParamsMultiLinear a) : base(a.Value)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_LinkPropDirParamsMultiLinear(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "LinkPropDirParams"; } }
        public override string TypeName { get { return "LinkPropDirParams"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
    /// <summary>
    /// Wraps link stiffness options. The default constructor builds a new options object, and all
    /// casts are refused.
    /// </summary>
    public class GH_LinkPropStiffnessOptions : GH_Goo<GS.SAP.SAPSectLink.StiffnessOptions>
    {
        public GH_LinkPropStiffnessOptions() : base(new GS.SAP.SAPSectLink.StiffnessOptions())
        {
        }
        public GH_LinkPropStiffnessOptions(GS.SAP.SAPSectLink.StiffnessOptions a) : base(a)
        {
        }
        public GH_LinkPropStiffnessOptions(GH_LinkPropStiffnessOptions a) : base(a.Value)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default;
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_LinkPropStiffnessOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "LinkPropStiffnessOptions"; } }
        public override string TypeName { get { return "StiffnessOptions"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
    /// <summary>
    /// Wraps shell design settings. It follows the same pattern: a new default value, a copy that
    /// shares the value, refused casts, and empty serialisation.
    /// </summary>
    public class GH_ShellDesign : GH_Goo<GS.SAP.SAPShell.ShellDesign>
    {
        public GH_ShellDesign() : base(new GS.SAP.SAPShell.ShellDesign())
        {
        }
        public GH_ShellDesign(GH_ShellDesign a) : base(a.Value)
        {
        }
        public GH_ShellDesign(GS.SAP.SAPShell.ShellDesign a) : base(a)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ShellDesign(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "StructureShellDesign"; } }
        public override string TypeName { get { return "StructureShellDesign"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
    /// <summary>
    /// Wraps shell property modifiers with the same refuse-cast and write-nothing behaviour as the
    /// other SAP parameter wrappers.
    /// </summary>
    public class GH_ShellPropMod : GH_Goo<GS.SAP.SAPShell.PROP_SHELL_MOD>
    {
        public GH_ShellPropMod() : base(new GS.SAP.SAPShell.PROP_SHELL_MOD())
        {
        }
        public GH_ShellPropMod(GS.SAP.SAPShell.PROP_SHELL_MOD a) : base(a)
        {
        }
        public GH_ShellPropMod(GH_ShellPropMod a) : base(a.Value)
        {
        }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ShellPropMod(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "StructureShellPropMod"; } }
        public override string TypeName { get { return "StructureShellPropMod"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }

    /// <summary>
    /// Enum goo for a load's axis reference. A new instance starts at Local.
    /// </summary>
    public class GH_AxisReference : GH_SSIEnum<GS.StructLoads.AxisReference>
    {
        public GH_AxisReference() : base(GS.StructLoads.AxisReference.Local)
        {
        }
        public GH_AxisReference(GS.StructLoads.AxisReference a) : base(a)
        {
        }
    }
}
