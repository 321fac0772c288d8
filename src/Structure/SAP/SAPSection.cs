/*
 * Defines the frame section type used to exchange sections with SAP2000, plus its helpers.
 * Sections are made either by constructors or by Parse. Parse splits a text definition into
 * fields, finds or creates the named section in the model's ProfileSAP list, builds shape
 * properties scaled to model length units and then calls initSection. ImportToSap2000 later pushes
 * a section into a cSapModel. It either imports the section from a property file or has the shape
 * properties import themselves, then calls ApplyAnalysisProperties to write modifiers, concrete
 * rebar data and notional size. The designer-shape subclasses add a centre and rotation, and the
 * plate variant turns these into an edge line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;

using SAP2000v1;
using ZenviNia.Ifc;

using Rhino.Geometry;

using static System.Math;
using static ZenviNia.ggBasic;
using static ElementParser;
using static ZenviNia.StringTable;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.SAP
{
    public class SAPSect : StructPropSec
    {
        /// <summary>
        /// BOTLEFT through SHEARCENT take the values 0 to 10. The mixed-case names are aliases of
        /// those same values, so a switch can list only one of each pair. NA is -1 and has no IFC
        /// counterpart.
        /// </summary>
        public enum Cardinal { BOTLEFT, BOTMID, BOTRIGHT, MIDLEFT, MID, MIDRIGHT, TOPLEFT, TOPMID, TOPRIGHT, CENTROID, SHEARCENT, Centroid = CENTROID, LeftCenter = MIDLEFT, MIDCENTER = MID, TopRight = TOPRIGHT, NA = -1 }
        /// <summary>
        /// The category that every constructor below assigns. The default material string differs
        /// from one constructor to another.
        /// </summary>
        internal static string DefaultCategory = sgk(7163), DefaultDescription = sgk(6688); 
        /// <summary>
        /// Maps each named point to the IFC point of the same name. NA is the only value not
        /// listed, and it yields DEFAULT.
        /// </summary>
        internal static IfcCardinalPointReference ToIfcCardinalPoint(Cardinal cardinal) {
            switch (cardinal) {
                case Cardinal.CENTROID: return IfcCardinalPointReference.CENTROID;
                case Cardinal.SHEARCENT: return IfcCardinalPointReference.SHEARCENT;
                case Cardinal.MID: return IfcCardinalPointReference.MID;
                case Cardinal.TOPMID: return IfcCardinalPointReference.TOPMID;
                case Cardinal.BOTLEFT: return IfcCardinalPointReference.BOTLEFT;
                case Cardinal.BOTMID: return IfcCardinalPointReference.BOTMID;
                case Cardinal.BOTRIGHT: return IfcCardinalPointReference.BOTRIGHT;
                case Cardinal.MIDLEFT: return IfcCardinalPointReference.MIDLEFT;
                case Cardinal.MIDRIGHT: return IfcCardinalPointReference.MIDRIGHT;
                case Cardinal.TOPLEFT: return IfcCardinalPointReference.TOPLEFT;
                case Cardinal.TOPRIGHT: return IfcCardinalPointReference.TOPRIGHT;
            }
            return IfcCardinalPointReference.DEFAULT; 
        }
        /// <summary>
        /// Reverses ToIfcCardinalPoint, except that DEFAULT and any other unlisted IFC value fall
        /// back to CENTROID. A section stored with DEFAULT by the Parameters constructor therefore
        /// reads back as CENTROID.
        /// </summary>
        internal static Cardinal ToCardinal(IfcCardinalPointReference cardinal) {  
            switch (cardinal) {
                case IfcCardinalPointReference.SHEARCENT: return Cardinal.SHEARCENT;
                case IfcCardinalPointReference.CENTROID: return Cardinal.CENTROID;
                case IfcCardinalPointReference.MID: return Cardinal.MID;
                case IfcCardinalPointReference.TOPMID: return Cardinal.TOPMID;
                case IfcCardinalPointReference.BOTLEFT: return Cardinal.BOTLEFT;
                case IfcCardinalPointReference.BOTMID: return Cardinal.BOTMID;
                case IfcCardinalPointReference.BOTRIGHT: return Cardinal.BOTRIGHT;
                case IfcCardinalPointReference.MIDLEFT: return Cardinal.MIDLEFT;
                case IfcCardinalPointReference.MIDRIGHT: return Cardinal.MIDRIGHT;
                case IfcCardinalPointReference.TOPLEFT: return Cardinal.TOPLEFT;
                case IfcCardinalPointReference.TOPRIGHT: return Cardinal.TOPRIGHT;
            }
            return Cardinal.CENTROID;
        }
        /// <summary>
        /// Uses the same mapping as ToIfcCardinalPoint, but NA falls back to MID instead of
        /// DEFAULT.
        /// </summary>
        internal static IfcCardinalPointReference ToIfcCardinalPointMidDefault(Cardinal cardinal) {
            switch (cardinal) {
                case Cardinal.CENTROID: return IfcCardinalPointReference.CENTROID;
                case Cardinal.MID: return IfcCardinalPointReference.MID;
                case Cardinal.TOPMID: return IfcCardinalPointReference.TOPMID;
                case Cardinal.BOTLEFT: return IfcCardinalPointReference.BOTLEFT;
                case Cardinal.BOTMID: return IfcCardinalPointReference.BOTMID;
                case Cardinal.BOTRIGHT: return IfcCardinalPointReference.BOTRIGHT;
                case Cardinal.MIDLEFT: return IfcCardinalPointReference.MIDLEFT;
                case Cardinal.MIDRIGHT: return IfcCardinalPointReference.MIDRIGHT;
                case Cardinal.TOPLEFT: return IfcCardinalPointReference.TOPLEFT;
                case Cardinal.TOPRIGHT: return IfcCardinalPointReference.TOPRIGHT;
                case Cardinal.SHEARCENT: return IfcCardinalPointReference.SHEARCENT;
            }
            return IfcCardinalPointReference.MID;
        }
        /// <summary>
        /// The name the section has inside ImportFile. When it is set and differs from mName,
        /// ImportToSap2000 renames the imported property to mName.
        /// </summary>
        internal string OriginalName = "";
        internal string Notes = "";
        /// <summary>
        /// A property file path. A non-empty value makes ImportToSap2000 try ImportProp before
        /// building the section from StructProperties.
        /// </summary>
        internal string ImportFile = "";

        /// <summary>
        /// Beam or column rebar data written by ApplyAnalysisProperties. Attributes of any other
        /// subtype write nothing there.
        /// </summary>
        public SAPDesignConcreteElementAtts mConcreteDesignAtts = null;

        public bool mIncAutomaticRigidZoneOverCol = false;

        /// <summary>
        /// Optional. It is exported last in ApplyAnalysisProperties, and only if the rebar step did
        /// not fail.
        /// </summary>
        internal TimeDependentNotionalSize NotionalSize = null;

        /// <summary>
        /// Each constructor sets DefaultCategory. The parameterless, id and id-with-name forms also
        /// assign a material string of their own.
        /// </summary>
        public SAPSect() : base()
        {
            mStrMaterial = sgk(4914);
            mStructType = DefaultCategory;
        }
        internal SAPSect(int id) : base(id) 
        {
            mStrMaterial = sgk(5488);
            mStructType = DefaultCategory;
        }

        internal SAPSect(int id, string name) : base(id, name) 
        {
            mStrMaterial = sgk(5518);
            mStructType = DefaultCategory;
        }

        /// <summary>
        /// A null material gives an empty material name and leaves mMatIndex as the base
        /// constructor set it. Otherwise the index becomes the material's ID.
        /// </summary>
        internal SAPSect(int id, string name, StructMaterial material) 
            : base(id, name, material == null ? "" : material.Name)
        {
            mStructType = DefaultCategory;
            if (material != null)
                mMatIndex = material.ID;
        }
        internal SAPSect(int id, string name, string material) : base(id, name, material)
        {
            mStructType = DefaultCategory;
        }
        internal SAPSect(int id, string name, StructMaterial material, StructPropSec.Parameters parameters) : base(id, name, material, parameters)
        {
            mStructType = DefaultCategory;
            // With null parameters, only the base constructor's values and the category apply.
            if (parameters != null)
            {
                // CENTROID is stored as DEFAULT, and ToCardinal maps DEFAULT back to CENTROID, so
                // the round trip holds. Every other cardinal goes through ToIfcCardinalPoint,
                // where NA also becomes DEFAULT.
                IP = parameters.mCardinal == Cardinal.CENTROID ? IfcCardinalPointReference.DEFAULT : ToIfcCardinalPoint(parameters.mCardinal);
                Notes = parameters.mNotes;
                Guid = parameters.mGuid;
                mConcreteDesignAtts = parameters.mConcreteDesignAtts;
                mIncAutomaticRigidZoneOverCol = parameters.mIncAutomaticRigidZoneOverCol;
                NotionalSize = parameters.mNotionalSize;
            }
        }
        internal SAPSect(StructPropSec section) : base(section)
        {
            mStructType = DefaultCategory;
        }
        /// <summary>
        /// Does nothing and returns false when there are no shape properties. Otherwise it scales
        /// them in place by the given factor.
        /// </summary>
        internal bool ScaleSection(double scale)
        {
            if (StructProperties == null) return false;
            StructProperties.scale(scale);
            return true;
        }

        /// <summary>
        /// Splits the raw definition with splitFields and passes the fields to
        /// ParseSectionDefinition. May return null.
        /// </summary>
        internal static SAPSect Parse(StructureAnalysisModel mb, string strDef)
        {
            return ParseSectionDefinition(mb, splitFields(strDef));
        }
        /// <summary>
        /// Field 0 must carry the name prefix. Later fields set the material and select one shape.
        /// Once a shape field matches, the inner loop consumes all remaining fields and tests them
        /// only against that shape's dimension prefixes. Each dimension is read with double.Parse
        /// under the current culture and multiplied by mb.Scales.Metres, so a malformed number
        /// throws.
        /// </summary>
        internal static SAPSect ParseSectionDefinition(StructureAnalysisModel mb, List<string> sList)
        {
            // An empty list, or a first field lacking the prefix (compared case-insensitively), is
            // not a section definition, so the result is null.
            if (sList.Count < 1) return null;
            if (!sList[0].StartsWith(sgk(5562), true, System.Globalization.CultureInfo.CurrentCulture)) return null;
            // Drops the first 12 characters and removes every occurrence of one marker string to
            // get the section name.
            string strName = sList[0].Substring(12).Replace(sgk(6057), "");
            SAPSect section = null;
            // The factor applied to every dimension. For example, a depth field of 0.5 with Metres
            // = 1000 gives t3 = 500.
            double metres = mb.Scales.Metres;
            {
                // An existing section with this name is reused, so a later definition overwrites
                // its material and properties.
                section = mb.AnalysisData.ProfileSAP.getByName(strName);

                if (section == null)
                {
                    // The new id follows the list's Last value, and Max with 0 keeps it at least
                    // 1. For example, Last 7 gives 8 and Last -1 gives 1. The section is
                    // registered before its shape is parsed, so it stays in ProfileSAP even if no
                    // shape field matches.
                    section = new SAPSect(Max(mb.AnalysisData.ProfileSAP.Last, 0) + 1);
                    mb.AnalysisData.ProfileSAP.Add(section);
                    section.mName = strName;
                }
                for (int i = 1, count = sList.Count; i < count; i++)
                {
                    // The material is the field text after its first 9 characters.
                    if (sList[i].StartsWith(sgk(6085), true, System.Globalization.CultureInfo.CurrentCulture))
                        section.mStrMaterial = sList[i].Substring(9);
                    else if (sList[i].StartsWith(sgk(6091), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        // The shape name is the field text after its first 6 characters. It is
                        // compared case-insensitively against each known shape in turn.
                        string strShape = sList[i].Substring(6);
                        if (string.Compare(strShape, sgk(6100), true) == 0)
                        {
                            // Dimensions with no matching field stay 0, and the fallbacks below
                            // fill in two of them.
                            double t3 = 0, t2nTop = 0, t2nBot = 0, tfTop = 0, tfBot = 0, tw = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6114), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t2nTop = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6126), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tfTop = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6122), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tw = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6141), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tfBot = double.Parse(sList[i].Substring(4)) * metres;
                                else if (sList[i].StartsWith(sgk(5782), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t2nBot = double.Parse(sList[i].Substring(4)) * metres;
                            }
                            // For example, tfTop = 0.02 with no bottom-width field gives t2nBot =
                            // 0.02. Likewise, a missing tfBot takes the value of t2nTop.
                            if (t2nBot == 0)
                                t2nBot = tfTop;
                            if (tfBot == 0)
                                tfBot = t2nTop;
                            section.StructProperties = new StructTapIProperties(strName, t3, t2nTop, tfBot, tw, tw, tfTop, t2nBot);
                            // The flag is cleared before initSection runs, and each shape branch
                            // does the same.
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                        else if (string.Compare(strShape, sgk(5777), true) == 0)
                        {
                            double t3 = 0, t2 = 0, tf = 0, tw = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6114), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t2 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6126), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tw = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6122), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tf = double.Parse(sList[i].Substring(3)) * metres;
                            }
                            // If either wall value is missing or zero, the section becomes a solid
                            // t3 by t2 rectangle. For example, t3 0.4, t2 0.2, tf 0.01 and tw 0
                            // give a solid 0.4 by 0.2. Only two non-zero walls produce a hollow
                            // RHS.
                            if (tw == 0 || tf == 0)
                                section.StructProperties = new StructRectProperties(strName, t3, t2);
                            else
                                section.StructProperties = new StructRHSProperties(strName, t3, t2, tf, tw);
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                        else if (string.Compare(strShape, sgk(5784), true) == 0)
                        {
                            // Only t3 is read for this shape. Any other field is passed over.
                            double t3 = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                            }
                            section.StructProperties = new StructCircProperties(strName, t3);
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                        else if (string.Compare(strShape, sgk(5801), true) == 0)
                        {
                            double t3 = 0, tw = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6122), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tw = double.Parse(sList[i].Substring(3)) * metres;
                            }
                            section.StructProperties = new StructCHSProperties(strName, t3, tw);
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                        else if (string.Compare(strShape, sgk(6560), true) == 0)
                        {
                            double t3 = 0, t2 = 0, tf = 0, tw = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6114), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t2 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6126), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tw = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6122), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tf = double.Parse(sList[i].Substring(3)) * metres;
                            }
                            section.StructProperties = new StructChannelProperties(strName, t3, t2, tf, tw);
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                        else if (string.Compare(strShape, sgk(6593), true) == 0)
                        {
                            double t3 = 0, t2 = 0, tf = 0, tw = 0;
                            i++;
                            for (; i < count; i++)
                            {
                                if (sList[i].StartsWith(sgk(6118), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t3 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6114), true, System.Globalization.CultureInfo.CurrentCulture))
                                    t2 = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6126), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tw = double.Parse(sList[i].Substring(3)) * metres;
                                else if (sList[i].StartsWith(sgk(6122), true, System.Globalization.CultureInfo.CurrentCulture))
                                    tf = double.Parse(sList[i].Substring(3)) * metres;
                            }
                            // initSection below mirrors angle properties about the world ZX plane.
                            section.StructProperties = new StructAngleProperties(strName, t3, t2, tf, tw);
                            section.mTransformsAppliedToStructuralProperties = false;
                            section.initSection(false);
                            return section;
                        }
                    }
                }
            }
            // Reached when no shape field matched. The section keeps any earlier properties (a new
            // one has none), and initSection is not called.
            return section;
        }
        /// <summary>
        /// Runs the base setup first. It then mirrors single prismatic angle sections across the
        /// world ZX plane, which flips the sign of their Y coordinates. Double angles and
        /// non-prismatic properties are left unchanged. Null properties stop after the base call.
        /// </summary>
        public override void initSection(bool genGeometry)
        {
            base.initSection(genGeometry);
            if (StructProperties == null)
                return;
            if (!(StructProperties is StructNonPrismaticProperties) && StructProperties is StructAngleProperties && !(StructProperties is StructAngleDoubleProperties))
                StructProperties.Transform(Transform.Mirror(Plane.WorldZX));
        }
        /// <summary>
        /// Puts the name between two fixed strings, then adds the material unless the section is
        /// deleted or has none, then adds the short shape text if properties exist.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(sgk(6932) + mName + sgk(6962));
            if (Status != StructObj.STATUS.DELETED && mStrMaterial != "")
                sb.Append(sgk(6960) + mStrMaterial);
            if (StructProperties != null)
                sb.Append(StructProperties.ToShortString());
            return sb.ToString();
        }
        /// <summary>
        /// Returns true once the section is in SAP2000 with its analysis properties applied. File
        /// import is tried first; if it returns a non-zero code, the method falls through to
        /// building the section from StructProperties.
        /// </summary>
        internal virtual bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            // Passes -1 when no replacement colour is set, otherwise that colour's RGB value.
            int color = replaceColour.IsEmpty ? -1 : ToRGB(replaceColour);
            string strMaterial = Material;
            if (!string.IsNullOrEmpty(ImportFile))
            {
                // The SAP2000 API returns 0 on success. The name looked up in the file is
                // OriginalName when set, otherwise mName. An empty Guid is sent as an empty
                // string.
                bool imported = sap.PropFrame.ImportProp(mName, strMaterial, ImportFile, string.IsNullOrEmpty(OriginalName) ? mName : OriginalName,
                    color,
                    Notes, Guid == Guid.Empty ? "" : Guid.ToString()) == 0;
                // The rename runs whether or not the import succeeded. It is skipped when mName
                // already appears in the model's frame property names, so it cannot collide with
                // an existing property.
                if (!string.IsNullOrEmpty(OriginalName) && string.Compare(OriginalName, mName) != 0)
                {
                    int size = 0;
                    string[] lsNames = new string[0];
                    sap.PropFrame.GetNameList(ref size, ref lsNames, 0);
                    bool nameTaken = false;
                    foreach (string str in lsNames)
                        if (string.Compare(mName, str) == 0) { nameTaken = true; break; }
                    if (!nameTaken)
                        sap.PropFrame.ChangeName(OriginalName, mName);
                }
                if (imported)
                {
                    ApplyAnalysisProperties(sap, options.ScaleFactor, options.UnitFactor);
                    return true;
                }
            }

            // With no properties, nothing can be built. The message names the colour and the
            // section.
            if(StructProperties == null)
            {
                printMessage(sgk(6984) + mColor.ToString() + sgk(7044) + mName + sgk(7042));
                return false;
            }

            // The shape properties perform the import themselves. They use the same name,
            // material, colour, notes and Guid rules as the file path, plus the bake options and
            // factory.
            if (!StructProperties.Import(sap, mName, strMaterial, color, Notes, Guid == Guid.Empty ? "" : Guid.ToString(), options, factory))
            {
                printMessage(sgk(6984) + mColor.ToString() + sgk(7044) + mName + sgk(7042));
                return false;
            }

            ApplyAnalysisProperties(sap, options.ScaleFactor, options.UnitFactor);
            return true;
        }
        /// <summary>
        /// Writes three optional groups in order: modifiers, concrete rebar, then notional size.
        /// Lengths such as covers and tie spacing are multiplied by modScaleL once, and bar areas
        /// twice. For example, modScaleL 0.001 turns an area of 500 into 0.0005. A non-zero rebar
        /// result prints a message and returns false before the notional size is written. The
        /// notional size result itself is not checked.
        /// </summary>
        internal bool ApplyAnalysisProperties(cSapModel sap, double modScaleL, double modScaleA)
        {
            if (SectionAnalysis != null)
            {
                // SetModifiers takes these eight values in a fixed order: axial area, shear 2,
                // shear 3, torsion, inertia 2, inertia 3, mass, weight.
                double[] modifiers = { SectionAnalysis.ModAreaAxial, SectionAnalysis.ModShear2, SectionAnalysis.ModShear3,
                    SectionAnalysis.ModSTorsion, SectionAnalysis.ModInertia2, SectionAnalysis.ModInertia3, SectionAnalysis.ModMass, SectionAnalysis.ModWeight };
                sap.PropFrame.SetModifiers(mName, ref modifiers);
            }

            if (mConcreteDesignAtts != null)
            {
                int error = 0;
                // Design attributes that are neither beam nor column leave error at 0 and send
                // nothing.
                if (mConcreteDesignAtts is SAPDesignConcreteBeamAtts)
                {
                    SAPDesignConcreteBeamAtts beam = mConcreteDesignAtts as SAPDesignConcreteBeamAtts;
                    error = sap.PropFrame.SetRebarBeam(mName, beam.mLongitudinalRebarMaterial, beam.mConfinementRebarMaterial, 
                        beam.mCoverTop * modScaleL, beam.mCoverBottom * modScaleL, beam.mSteelTopLeft * modScaleL * modScaleL, beam.mSteelTopRight * modScaleL * modScaleL, beam.mSteelBottomLeft * modScaleL * modScaleL, beam.mSteelBottomRight * modScaleL * modScaleL);
                }
                else if (mConcreteDesignAtts is SAPDesignConcreteColumnAtts)
                {
                    SAPDesignConcreteColumnAtts column = (mConcreteDesignAtts as SAPDesignConcreteColumnAtts);
                    // The shape code depends only on whether the properties are circular: circular
                    // gives 2, every other shape gives 1.
                    int shape = StructProperties is StructCircProperties ? 2 : 1;

                    // The confinement enum value is sent plus one, so an enum value of 0 is sent
                    // as 1.
                    error = sap.PropFrame.SetRebarColumn(mName, column.mLongitudinalRebarMaterial, column.mConfinementRebarMaterial, shape, 
                        (int)column.mConfinementType + 1, column.mCover * modScaleL, column.mNumberCornerBars, column.mNumberR3Bars, column.mNumberR2Bars, 
                        column.mRebarSize, column.mTieSize, column.mTieSpacing * modScaleL, 
                        column.mNumber2DirTieBars, column.mNumber3DirTieBars, column.mToBeDesigned);
                }
                if (error != 0)
                {
                    printMessage(sgk(7085) + mColor.ToString() + sgk(7136) + Usage + sgk(7157));
                    return false;
                }
            }


            if (NotionalSize != null)
                NotionalSize.Export(sap, mName);

            return true;
        }
    }
    /// <summary>
    /// The base Export does nothing and returns false. The subclasses call SetNotionalSize with
    /// their own type key and value, and return true when SAP2000 returns 0.
    /// </summary>
    public abstract class TimeDependentNotionalSize
    {
        internal virtual bool Export(cSapModel sap, string name) { return false; }
    }

    public class TimeDependentNotionalSizeUser : TimeDependentNotionalSize
    {
        /// <summary>
        /// The user-given notional size, sent unchanged as the value.
        /// </summary>
        internal double Size;
        public TimeDependentNotionalSizeUser(double notionalSize)
        {
            Size = notionalSize;
        }
        internal override bool Export(cSapModel sap, string name)
        {
            return sap.PropFrame.SetNotionalSize(name, sgk(4935), Size) == 0;
        }
        public override string ToString()
        {
            return sgk(4984) + Size.ToString();
        }
    }
    public class TimeDependentNotionalSizeAutoScale : TimeDependentNotionalSize
    {
        /// <summary>
        /// The scale sent as the value. It starts at 1, but the only constructor overwrites it.
        /// </summary>
        internal double Scale = 1;
        public TimeDependentNotionalSizeAutoScale(double scale)
        {
            Scale = scale;
        }
        internal override bool Export(cSapModel sap, string name)
        {
            return sap.PropFrame.SetNotionalSize(name, sgk(4992), Scale) == 0;
        }
        public override string ToString()
        {
            return sgk(5581) + Scale.ToString();
        }
    }
    /// <summary>
    /// Adds nothing to SAPSect. Its material and category come from the parameterless base
    /// constructor.
    /// </summary>
    public class SapSectExplicit : SAPSect
    {
        public SapSectExplicit() : base()
        {

        }
    }
    /// <summary>
    /// Adds a placement inside a designer section: centre coordinates and a rotation, which
    /// GetEdgeLine treats as degrees.
    /// </summary>
    public class SAPSectDesignerShape : SAPSect
    {
        internal double XCentre;
        internal double YCentre;
        internal double Rotation;

        internal SAPSectDesignerShape(int id, string name, string strB, double xCentre, double yCentre, double rotation) : base(id, name, strB)
        {
            XCentre = xCentre;
            YCentre = yCentre;
            Rotation = rotation;
        }
        /// <summary>
        /// SAPSect(StructPropSec) sets only the category. The material index, OriginalName and
        /// ImportFile are therefore copied here from the source section.
        /// </summary>
        public SAPSectDesignerShape(SAPSect section, double xCentre, double yCentre, double rotation) : base((StructPropSec)section)
        {
            XCentre = xCentre;
            YCentre = yCentre;
            Rotation = rotation;
            mMatIndex = section.mMatIndex;
            OriginalName = section.OriginalName;
            ImportFile = section.ImportFile;
        }
    }
    public class SAPSectDesignerShapePlate : SAPSectDesignerShape
    {
        internal double Thickness;
        internal double Width;
        /// <summary>
        /// Thickness is stored, but GetEdgeLine uses only Width and the placement.
        /// </summary>
        public SAPSectDesignerShapePlate(int id, string shapeName, string material, double xCentre, double yCentre, double rotation, double thickness, double width)
            : base(id, shapeName, material, xCentre, yCentre, rotation)
        {
            Thickness = thickness;
            Width = width;
        }
        /// <summary>
        /// Returns the plate's centre line in model units. It is a segment of length Width times
        /// metres, running through the centre along the rotated X axis. For example, Width 2,
        /// Rotation 90, centre (1, 0) and metres 1 give vec (0, 1) and a half-length of 1, so the
        /// line runs from (1, -1) to (1, 1).
        /// </summary>
        internal Line GetEdgeLine(double metres)
        {
            Vector3d vec = Vector3d.XAxis;
            // Converts the degrees to radians and rotates about the Z axis.
            vec.Rotate(Rotation * PI / 180, Vector3d.ZAxis);
            // Half the width, scaled to model units, even though it is named t3.
            double t3 = Width * 0.5 * metres;
            Point3d centre = new Point3d(XCentre * metres, YCentre * metres, 0);
            Point3d pt0 = centre - t3 * vec;
            Point3d pt1 = centre + t3 * vec;
            return new Line(pt0, pt1);
        }
    }
}
