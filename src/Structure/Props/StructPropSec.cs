/*
 * Holds a frame section property for the analysis model: a material name, a shared profile object,
 * property modifiers, an insertion point, colours and a tolerance. initSection builds the section
 * geometry on demand through the profile. get3DLayer finds or adds a document layer for drawing
 * frames of this section. Parameters carries optional settings into the constructor, and
 * Section_Analysis holds the eight multipliers.
 */
using System;
using System.Drawing;
using Rhino;
using ZenviNia.Ifc;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Props
{
    // A frame section property: a name, a material, a profile shape and the analysis modifiers.
    public class StructPropSec : StructObj
    {
        // No insertion point set: the section keeps the program's default.
        public static class CardinalPoint
        {
            /// <summary>
            /// Equal to the starting value of IP, so an untouched section reads as having none.
            /// </summary>
            public const IfcCardinalPointReference NONE = IfcCardinalPointReference.DEFAULT;
        }
        // Property modifiers, in the order the program takes them: axial area, shear 2, shear 3,
        // torsion, inertia 2, inertia 3, mass, weight. Each defaults to 1.
        public class Section_Analysis
        {
            internal double mAreaAxial = 1, mShear2 = 1, mShear3 = 1, mTorsion = 1, mInertia2 = 1, mInertia3 = 1, mMass = 1, mWeight = 1;
            public double ModAreaAxial { get { return mAreaAxial; } set { mAreaAxial = value; } }
            public double ModShear2 { get { return mShear2; } set { mShear2 = value; } }
            public double ModShear3 { get { return mShear3; } set { mShear3 = value; } }
            public double ModSTorsion { get { return mTorsion; } set { mTorsion = value; } }
            public double ModInertia2 { get { return mInertia2; } set { mInertia2 = value; } }
            public double ModInertia3 { get { return mInertia3; } set { mInertia3 = value; } }
            public double ModMass { get { return mMass; } set { mMass = value; } }
            public double ModWeight { get { return mWeight; } set { mWeight = value; } }
            public Section_Analysis() { }
            public Section_Analysis(double area, double shear2, double shear3, double torsion, double inertia2, double inertia3, double mass, double weight)
            {
                mAreaAxial = area; mShear2 = shear2; mShear3 = shear3; mTorsion = torsion; mInertia2 = inertia2; mInertia3 = inertia3; mMass = mass; mWeight = weight;
            }
            public override string ToString()
            {
                // The defaults print as "1 1 1 1 1 1 1 1".
                return string.Join(" ", new double[] { mAreaAxial, mShear2, mShear3, mTorsion, mInertia2, mInertia3, mMass, mWeight });
            }
        }
        // The optional settings a section is created with.
        public class Parameters
        {
            /// <summary>
            /// Null modifiers stay null on the section rather than becoming all ones.
            /// </summary>
            internal Section_Analysis mSectionAnalysis = null;
            internal string mNotes = "";
            internal Guid mGuid = Guid.Empty;
            /// <summary>
            /// Length tolerance; a profile's area must exceed its square for properties to be
            /// computed.
            /// </summary>
            internal double mTol = 0.01;
            /// <summary>
            /// Color.Empty means no colour has been chosen.
            /// </summary>
            internal Color mColor = Color.Empty;
            internal SAPSect.Cardinal mCardinal = SAPSect.Cardinal.CENTROID;
            internal SAPDesignConcreteElementAtts mConcreteDesignAtts = null;
            internal bool mIncAutomaticRigidZoneOverCol = false;
            internal TimeDependentNotionalSize mNotionalSize = null;
            public Parameters() { }
            public Parameters(Section_Analysis sectionMod, string notes, Guid guid, double tol, Color color, SAPSect.Cardinal cardinal = SAPSect.Cardinal.CENTROID, SAPDesignConcreteElementAtts concreteAtts = null)
            {
                mSectionAnalysis = sectionMod;
                mNotes = notes;
                mGuid = guid;
                mTol = tol;
                mColor = color;
                mCardinal = cardinal;
                mConcreteDesignAtts = concreteAtts;
            }
        }

        /// <summary>
        /// Material by name; it is empty when none is given, and a null name passed to the
        /// constructor also becomes empty.
        /// </summary>
        internal string mStrMaterial = "";
        internal int mMatIndex = 0;
        internal string mStructType = "";
        /// <summary>
        /// Profile shape; the three public properties below all read and write this one field.
        /// </summary>
        internal StructBaseProperties mSectionProps = null;
        /// <summary>
        /// Null means no modifiers have been set.
        /// </summary>
        internal Section_Analysis SectionAnalysis = null;
        internal IfcCardinalPointReference IP = IfcCardinalPointReference.DEFAULT;
        internal Guid Guid = Guid.Empty;
        internal Color mColor = Color.Empty;
        /// <summary>
        /// When this is not empty, it is the colour shown and used for layers in place of mColor.
        /// </summary>
        internal Color replaceColour = Color.Empty;
        internal string mUsage = "";
        internal bool drm = true;
        internal bool mTransformsAppliedToStructuralProperties = true;
        internal bool mSapMaterial = true;
        internal bool mIsLinkProperty = false;
        internal bool mIsExplicit = false;
        internal bool IsImported = false;
        /// <summary>
        /// Passed to the profile's geometry generation, where its square is the smallest area that
        /// counts.
        /// </summary>
        internal double mTol = 0.01;

        public StructBaseProperties StructProperties { get { return mSectionProps; } set { mSectionProps = value; } }
        public StructBaseProperties SectionProperties { get { return mSectionProps; } set { mSectionProps = value; } }
        public StructBaseProperties StructProperty { get { return mSectionProps; } set { mSectionProps = value; } }
        public string Material { get { return mStrMaterial; } set { mStrMaterial = value; } }
        public Color Color { get { return mColor; } set { mColor = value; } }
        public Color DisplayColor { get { return replaceColour.IsEmpty ? mColor : replaceColour; } }
        internal string m_AnalyticalName { get { return mName; } }
        internal string SapName { get { return mName; } }
        /// <summary>
        /// Falls back to the structure type when no usage is set.
        /// </summary>
        internal string Usage { get { return string.IsNullOrEmpty(mUsage) ? mStructType : mUsage; } }

        public StructPropSec() { }
        public StructPropSec(int id) : base(id, "") { }
        public StructPropSec(int id, string name) : base(id, name) { }
        public StructPropSec(int id, string name, string material) : base(id, name)
        {
            mStrMaterial = material ?? "";
        }
        /// <summary>
        /// Of the parameters, only the modifiers, colour and tolerance are read here. A null
        /// material leaves the material name empty.
        /// </summary>
        public StructPropSec(int id, string name, StructMaterial material, Parameters parameters) : base(id, name)
        {
            if (material != null)
                mStrMaterial = material.Name;
            if (parameters != null)
            {
                SectionAnalysis = parameters.mSectionAnalysis;
                // The colour given is also the one the bake sends (replaceColour).
                mColor = replaceColour = parameters.mColor;
                mTol = parameters.mTol;
            }
        }
        /// <summary>
        /// Shallow copy: the profile and modifiers objects are shared, so changing one section's
        /// profile dimensions changes the copy's too.
        /// </summary>
        public StructPropSec(StructPropSec s) : base(s.mId, s.mName)
        {
            Status = s.Status;
            mStrMaterial = s.mStrMaterial;
            mMatIndex = s.mMatIndex;
            mStructType = s.mStructType;
            mSectionProps = s.mSectionProps;
            SectionAnalysis = s.SectionAnalysis;
            IP = s.IP;
            Guid = s.Guid;
            mColor = s.mColor;
            replaceColour = s.replaceColour;
            mUsage = s.mUsage;
            drm = s.drm;
            mTol = s.mTol;
        }

        // Takes the colour the program reports (0x00BBGGRR); a negative value leaves it unset.
        internal void setSapColor(int color)
        {
            // Example: 255 gives red (255, 0, 0) and 0x00FF0000 gives blue; the top byte is not
            // read.
            mColor = color < 0 ? Color.Empty : Color.FromArgb(color & 0xFF, (color >> 8) & 0xFF, (color >> 16) & 0xFF);
        }
        // Builds the outline of the profile, centred on its centroid.
        public virtual void initSection(bool genGeometry)
        {
            // Without a profile there is nothing to build.
            if (mSectionProps == null) return;
            // Existing geometry is kept unless regeneration is asked for. Generation centres the
            // outline on its centroid and uses this section's tolerance.
            if (genGeometry || mSectionProps.mGeom == null)
                mSectionProps.genGeomXSect(true, mTol);
            mTransformsAppliedToStructuralProperties = true;
        }
        // The layer the extruded frames of this section are drawn on, one per section name,
        // added when missing.
        internal int get3DLayer(RhinoDoc doc)
        {
            // The layer is looked up by the section's name, so sections sharing a name share a
            // layer.
            Rhino.DocObjects.Layer layer = doc.Layers.FindName(mName);
            if (layer != null)
                return layer.Index;
            // A new layer takes the display colour, or black when none is set.
            return doc.Layers.Add(new Rhino.DocObjects.Layer() { Name = mName, Color = DisplayColor.IsEmpty ? Color.Black : DisplayColor });
        }
    }
}
