/*
 * Pulls frame and area property definitions out of the open SAP2000 model through
 * SapObject.SapModel and rebuilds them as the program's own section objects in AnalysisData.
 * LoadFrameSections reads one frame property type after another. Most blocks refill the shared
 * name array with GetNameList and read each section's values through the matching getter. They
 * multiply lengths by ScaleLength, take the next color from mFrameSections.nextColor and resolve
 * the material by name, then pass the section to ApplySectionProperties and add it. Auto-select
 * and non-prismatic sections come near the end because they find other sections by name in
 * mFrameSections. LoadAreaSections does the same for shell and plane properties into mAreaProps,
 * and each list is compacted once its blocks finish.
 */
using ZenviNia.Structure.SAP;
using Rhino.FileIO;
using SAP2000v1;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Reads every frame section type from the open model into AnalysisData.mFrameSections. The
        /// order of the blocks matters. Auto and Variable sections look up their member sections by
        /// name in mFrameSections, so those members must already be added. Only the section
        /// designer loop catches exceptions; a throw in any other loop leaves the method. Every
        /// path that completes returns true.
        /// </summary>
        private bool LoadFrameSections(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status, List<string> errors)
        {
            // Sized 1 only as placeholders. The API assigns the arrays it returns through ref, and
            // change is reused for every property type below.
            string[] change = new string[1];
            // Receives the candidate section names of each auto-select list. It is read only
            // inside the Auto block, where the API replaces it on every successful GetAutoSelect
            // call.
            string[] names = new string[1];
            string name;
            // material, rebar, shape and spColor are overwritten by each getter that lists them.
            // Of these, only material is read afterwards, to build each SAPSect and to look up its
            // StructMaterial.
            string material = "";
            string rebar = "";
            string shape = "";
            string spColor = "";
            // Shared by all the section types below. Each Get call overwrites the values it
            // returns before they are read for that section.
            double t3 = 0, t2 = 0, tf = 0, tw = 0, t2b = 0, tfb = 0;
            double shear3 = 0;
            int numberNames = 0;
            // Receives the integer color each getter reports, which is then handed to setSapColor.
            // GetPlate also writes into it, so after a designer section with plates it holds the
            // last plate's value.
            int ConcCol = 0;
            // Seed of the color sequence. Because the designer section block runs first, those
            // sections take the first values that nextColor produces from this 1.
            int sectionColor = 1;
            // Every length read below is multiplied by this. Rotation angles such as ang2 are used
            // as read.
            double scaille_length = scaleFactors.ScaleLength;
            // All getters below except GetCircle go through this handle. GetCircle is called
            // through SapObject.SapModel.PropFrame directly.
            cPropFrame prop = SapObject.SapModel.PropFrame;
            // The OAPI returns 0 on success; a nonzero result skips that section type entirely.
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.SD) == 0)
            {
                // numberNames and change are refilled by each GetNameList call, so every loop
                // walks only the names of its own property type.
                for (int i = 0; i < numberNames; i++)
                {
                    // Assigned before the try, so the catch below can report which section failed.
                    name = ((string)change.GetValue(i));
                    // Per section, so one bad designer section is reported in errors and the rest
                    // still load.
                    try
                    {
                        int Nends = 0, dt = 0;
                        // Placeholders sized 1, like change. GetSDSection hands back arrays
                        // holding one entry per shape.
                        string[] shapeNames = new string[1]; int[] ct = new int[1];
                        // Nends is the shape count; shapeNames and ct hold one name and one shape
                        // type code per shape.
                        if (prop.GetSDSection(name, ref material, ref Nends, ref shapeNames, ref ct, ref dt, ref ConcCol, ref spColor, ref rebar) == 0)
                        {
                            List<SAPSectDesignerShape> sdsa = new List<SAPSectDesignerShape>();
                            // Only Plate and SolidRect shapes become designer shapes; other shape
                            // types in the section are left out.
                            for (int iii = 0; iii < Nends; iii++)
                            {
                                // ct holds each shape's eSDShapeType code, compared as an int
                                // against the two supported values.
                                int stype = ct[iii];
                                string sname = shapeNames[iii], smatname = "";
                                // Declared per shape, so each shape starts from zero position and
                                // zero rotation.
                                double x2 = 0, y2 = 0, ang2 = 0;
                                if (stype == (int)eSDShapeType.Plate)
                                {
                                    double fa = 0, fb = 0;
                                    // A nonzero result drops only this plate. The remaining shapes
                                    // of the same designer section are still read.
                                    if (prop.SDShape.GetPlate(name, sname, ref smatname, ref ConcCol, ref x2, ref y2, ref fa, ref fb, ref ang2) == 0)
                                    {
                                        SAPSectDesignerShapePlate dbsp = new SAPSectDesignerShapePlate(0, sname,smatname, x2 * scaille_length, y2 * scaille_length, ang2, fa * scaille_length, fb * scaille_length);
                                        sdsa.Add(dbsp);
                                    }
                                }
                                else if (stype == (int)eSDShapeType.SolidRect)
                                {
                                    double fa = 0, fb = 0; bool fe =false;
                                    string fd = "", frebarDesignName = "";
                                    // The return code of GetSolidRect is not tested. The rectangle
                                    // is built from whatever the ref variables hold after the
                                    // call, and those start at zero and empty strings for each
                                    // shape because they are declared inside this branch.
                                    prop.SDShape.GetSolidRect(name, sname, ref smatname, ref fd, ref ConcCol, ref x2, ref y2, ref fa, ref fb, ref ang2, ref fe, ref frebarDesignName);
                                    // The rectangle is wrapped in a SAPSect with index -1 and is
                                    // held only inside this designer section, never added to
                                    // mFrameSections.
                                    SAPSectDesignerShape srsp = new SAPSectDesignerShape(new SAPSect(-1, sname,smatname) { mSectionProps = new Props.StructRectProperties(sname, fa * scaille_length, fb * scaille_length) }, x2 * scaille_length, y2* scaille_length, ang2);
                                    sdsa.Add(srsp);
                                }
                            }
                            // The returned value is fed into the next call, so sectionColor
                            // threads through every section in load order.
                            sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                            // dt is cast straight to DesignType, so the enum's numeric values must
                            // match the API's design type codes.
                            SAPSectDesignerProp.DesignType d = (SAPSectDesignerProp.DesignType)dt;
                            // Left at its defaults. The designer section carries its geometry in
                            // the shape list sdsa instead.
                            Props.StructPropSec.Parameters pa = new Props.StructPropSec.Parameters();
                            // Material is passed as null here and resolved afterwards into
                            // mMatIndex.
                            SAPSectDesignerProp ssas = new SAPSectDesignerProp(sectionColor, name, null,  d,  pa, sdsa);
                            // Takes the color code last written to ConcCol, which GetSDSection set
                            // and each GetPlate call may have replaced since.
                            ssas.setSapColor(ConcCol);
                            ssas.drm = false;
                            // mSectionProps is null-checked only here; every other type assigns
                            // mSectionProps before calling ToString.
                            if (ssas.mSectionProps != null)
                                ssas.mUsage = ssas.mSectionProps.ToString();
                            // Every section built in this method receives the same status that the
                            // caller passed in.
                            ssas.Status = status;
                            // When the material name is empty, no lookup happens and mMatIndex
                            // stays at whatever the constructor gave it.
                            if (!string.IsNullOrEmpty(material))
                            {
                                // Only looked up for a non-empty material name; a null result
                                // leaves mMatIndex unchanged.
                                StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                                if (sm != null)
                                    ssas.mMatIndex = sm.mId;
                            }
                            // Reached only when GetSDSection returned 0. A nonzero result skips
                            // the name without adding an entry to errors.
                            AnalysisData.mFrameSections.Add(ssas);
                        }
                    }
                    catch (Exception e)
                    {
                        // Only the exception message is kept, not its type or stack trace, next to
                        // the section name.
                        errors.Add("Failed to interpret Frame Section " + name + "::Exception: " + e.Message);
                    }
                }
            }
            // The designer names in change are replaced here, so from now on the array holds only
            // I-section names.
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.I) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Fills all six shared dimensions. t2b and tfb are read only in this block and
                    // by a few later getters.
                    if (prop.GetISection(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref t2b, ref tfb, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // The comparison is exact. For example, t2 200 with t2b 200 and tf 12 with
                        // tfb 12 builds StructIProperties, while t2b 150 builds
                        // StructTapIProperties from both pairs. Values that differ only by
                        // rounding also take the tapered class.
                        if (t2b == t2 && tfb == tf)
                            ssas.mSectionProps = new Props.StructIProperties(name, t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tf * scaille_length, 0);
                        else
                            ssas.mSectionProps = new Props.StructTapIProperties(name, t3 * scaille_length, t2 * scaille_length, t2b * scaille_length, tw * scaille_length, tw * scaille_length, tf * scaille_length, tfb * scaille_length);
                        ssas.drm = false;
                        // mUsage is the text form of the properties, so mSectionProps has to be
                        // assigned before this line.
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        // Runs before Add with the model and the same length scale, so the section
                        // is complete by the time it enters mFrameSections. The auto-select steel
                        // branch is the one place that adds first.
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            // Compacts the material list once, between the I-section block and all later blocks.
            // The later blocks still call establishByName after this point.
            AnalysisData.mStructMaterials.compact();
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Channel) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Channels read the same four dimensions as the tee and angle getters, leaving
                    // t2b and tfb at the I-section block's values.
                    if (prop.GetChannel(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // tw goes to the constructor before tf, reversing the order the getter
                        // returned them in.
                        ssas.mSectionProps = new Props.StructChannelProperties("", t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tf * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.T) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetTee(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // tw is passed twice, so both thickness arguments of the tapered tee class
                        // receive the same scaled value.
                        ssas.mSectionProps = new Props.StructTapTeeProperties(name, t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tw * scaille_length, tf * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Angle) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetAngle(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // As with channels, tw goes to the constructor ahead of tf.
                        ssas.mSectionProps = new Props.StructAngleProperties(name, t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tf * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.DblAngle) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetDblAngle(name, ref shape, ref material, ref t3, ref t2, ref tw, ref tf, ref tfb, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // t2 is the overall width of the pair and tfb the distance between them,
                        // so each angle's leg is (t2 - tfb) / 2. For example, 200 wide with a 10
                        // gap gives 95 before scaling. tw and tf are passed to GetDblAngle in the
                        // reverse order from GetAngle; keep that pairing with the constructor
                        // arguments below.
                        ssas.mSectionProps = new Props.StructAngleDoubleProperties(name, t3 * scaille_length, (t2 - tfb) / 2 * scaille_length, tf * scaille_length, tw * scaille_length, tfb * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Box) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Box sections come through GetTube and are stored as rectangular hollow
                    // properties built from depth, width, tw and tf, all scaled.
                    if (prop.GetTube(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructRHSProperties(name, t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tf * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Pipe) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Pipes return only an outer dimension t3 and a wall tw. The other shared
                    // dimensions keep earlier blocks' values and are not read here.
                    if (prop.GetPipe(name, ref shape, ref material, ref t3, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructCHSProperties(name, t3 * scaille_length, tw * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Rectangular) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Rectangles return just t3 and t2, which become the two scaled sides.
                    if (prop.GetRectangle(name, ref shape, ref material, ref t3, ref t2, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructRectProperties(name, t3 * scaille_length, t2 * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Circle) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Only the diameter t3 is returned, so the circular properties get one scaled
                    // length.
                    if (SapObject.SapModel.PropFrame.GetCircle(name, ref shape, ref material, ref t3, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructCircProperties(name, t3 * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.DbChannel) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // The getter returns tf before tw, and the constructor receives tw first. The
                    // two zeros fill constructor slots that this getter has no values for.
                    if (prop.GetDblChannel(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref tfb, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // Same split as the double angle: overall width 300 with a 20 gap gives
                        // (300 - 20) / 2 = 140 per channel before scaling.
                        ssas.mSectionProps = new Props.StructChannelDoubleProperties(name, t3 * scaille_length, (t2 - tfb) / 2 * scaille_length, tw * scaille_length, tf * scaille_length, 0, 0, tfb * scaille_length);
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Auto) == 0)
            {
                int noSections = 0;
                string facS = "";
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // Advanced before the auto-select kind is known, so a name that none of the
                    // three getters accepts still consumes a value.
                    sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                    // Steel is tried first, then aluminum, then cold formed; the first getter that
                    // returns 0 decides which branch builds the section.
                    if (prop.GetAutoSelectSteel(name, ref noSections, ref names, ref facS, ref rebar, ref spColor) == 0)
                    {
                        // When the starting section is "null" (compared ignoring case), the middle
                        // candidate is used: with 5 candidates names[2], with 4 also names[2].
                        // With 0 candidates the index is out of range and throws.
                        if (string.Compare(facS, "null", true) == 0)
                            facS = names[noSections / 2];
                        // The chosen section must already be in mFrameSections. A section of a type
                        // loaded further down this method, such as General or Variable, is not
                        // found here, and only a message is printed.
                        SAPSect ss1 = AnalysisData.mFrameSections.getByName(facS);
                        // A miss adds nothing to errors and creates no entry for this auto-select
                        // name, so frame objects that refer to it will not find it in
                        // mFrameSections.
                        if (ss1 == null)
                            ggBasic.printMessage("fensaNo failed to fetch section " + facS);
                        else
                        {
                            // The new entry takes its material lookup, color and mSectionProps from
                            // the resolved section, not from the auto-select list itself.
                            StructMaterial sm = AnalysisData.mStructMaterials[ss1.mMatIndex];
                            // The material name is taken from mStructMaterials at the resolved
                            // section's mMatIndex, so that index must address an existing
                            // material.
                            SAPSect sas = new SAPSect(sectionColor, name, sm.m_Name);
                            sas.Color = ss1.m_Color;
                            sas.mSectionProps = ss1.mSectionProps;
                            sas.drm = false; sas.mUsage = sas.mSectionProps.ToString();
                            sas.Status = status;
                            // This branch adds the entry before ApplySectionProperties, the
                            // reverse of the aluminum and cold formed branches below.
                            AnalysisData.mFrameSections.Add(sas);
                            ApplySectionProperties(SapObject.SapModel, sas, scaille_length);
                        }
                    }
                    else if (prop.GetAutoSelectAluminum(name, ref noSections, ref names, ref facS, ref rebar, ref spColor) == 0)
                    {
                        // Same middle-candidate rule as the steel branch. For example, 3
                        // candidates give names[1].
                        if (string.Compare(facS, "null", true) == 0)
                            facS = names[noSections / 2];
                        SAPSect ss1 = AnalysisData.mFrameSections.getByName(facS);
                        if (ss1 == null)
                            ggBasic.printMessage("fensaNo failed to fetch section " + facS);
                        else
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials[ss1.mMatIndex];
                            // As in the steel branch, the new entry copies color, material name
                            // and properties from the resolved section facS.
                            SAPSect sas = new SAPSect(sectionColor, name, sm.m_Name);
                            sas.Color = ss1.m_Color;
                            sas.mSectionProps = ss1.mSectionProps;
                            sas.drm = false; sas.mUsage = sas.mSectionProps.ToString();
                            sas.Status = status;
                            ApplySectionProperties(SapObject.SapModel, sas, scaille_length);
                            AnalysisData.mFrameSections.Add(sas);
                        }
                    }
                    else if (prop.GetAutoSelectColdFormed(name, ref noSections, ref names, ref facS, ref rebar, ref spColor) == 0)
                    {
                        // The last of the three getters. A name that all three reject produces no
                        // entry, although it has already advanced the color.
                        if (string.Compare(facS, "null", true) == 0)
                            facS = names[noSections / 2];
                        SAPSect ss1 = AnalysisData.mFrameSections.getByName(facS);
                        if (ss1 == null)
                            ggBasic.printMessage("fensaNo failed to fetch section " + facS);
                        else
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials[ss1.mMatIndex];
                            SAPSect sas = new SAPSect(sectionColor, name, sm.m_Name);
                            sas.Color = ss1.m_Color;
                            sas.mSectionProps = ss1.mSectionProps;
                            sas.drm = false; sas.mUsage = sas.mSectionProps.ToString();
                            sas.Status = status;
                            ApplySectionProperties(SapObject.SapModel, sas, scaille_length);
                            AnalysisData.mFrameSections.Add(sas);
                        }
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Joist) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                    SAPSect ssas = new SAPSect(sectionColor, name, material);
                    ssas.setSapColor(ConcCol);
                    // No joist dimensions are read. The section gets all-zero base properties and
                    // is registered by name only.
                    ssas.mSectionProps = new Props.StructBaseProperties("", 0, 0, 0, 0, 0, 0);
                    ssas.drm = false; ssas.mUsage = ssas.mSectionProps.ToString();
                    ssas.Status = status;
                    if (!string.IsNullOrEmpty(material))
                    {
                        StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                        if (sm != null)
                            ssas.mMatIndex = sm.mId;
                    }
                    ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                    AnalysisData.mFrameSections.Add(ssas);
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Cold_C) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // t2b is read as a second width and passed after t2, and tf reaches the
                    // constructor before tw.
                    if (prop.GetColdC(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref t2b, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructCProperties(name, t3 * scaille_length, t2 * scaille_length, t2b * scaille_length, tf * scaille_length, tw * scaille_length);
                        ssas.drm = false; ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Cold_Z) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetColdZ(name,  ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref t2b, ref shear3, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        // tw is passed for both of the last two constructor arguments, after tf.
                        ssas.mSectionProps = new Props.StructZProperties(name, t3 * scaille_length, t2 * scaille_length, t2b * scaille_length, tf * scaille_length, tw * scaille_length, tw * scaille_length);
                        ssas.drm = false; ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Cold_L) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetAngle(name, ref shape, ref material, ref t3, ref t2, ref tf, ref tw, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        ssas.setSapColor(ConcCol);
                        ssas.mSectionProps = new Props.StructAngleProperties(name, t3 * scaille_length, t2 * scaille_length, tw * scaille_length, tf * scaille_length);
                        ssas.drm = false; ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.General) == 0)
            {
                // The General getter returns the section's own derived values instead of shape
                // dimensions. Only some of them are passed on below.
                double depth = 0, width = 0, area = 0, shearArea2 = 0, shearArea3 = 0, torsion = 0, i22 = 0, i33 = 0,
                    s22 = 0, s33 = 0, z22 = 0, z33 = 0, r22 = 0, r33 = 0;
                int generalColor = 0;
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    if (prop.GetGeneral(name, ref shape, ref material, ref depth, ref width, ref area, ref shearArea2, ref shearArea3, ref torsion, ref i22, ref i33, ref s22, ref s33, ref z22, ref z33, ref r22, ref r33, ref generalColor, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        SAPSect ssas = new SAPSect(sectionColor, name, material);
                        // General sections take their color from generalColor, not from the
                        // ConcCol that the other blocks use.
                        ssas.setSapColor(generalColor);
                        // Only h and b are scaled. Area, the two inertias, torsion and the shear
                        // areas are passed as read. For example, with ScaleLength 1000 a depth of
                        // 0.4 becomes h 400 while an area of 0.02 stays 0.02.
                        ssas.mSectionProps = new Props.StructBaseProperties(name, area, i33, i22, torsion, shearArea2, shearArea3) { h = depth * scaille_length, b = width * scaille_length };
                        ssas.drm = false;
                        ssas.mUsage = ssas.mSectionProps.ToString();
                        ssas.Status = status;
                        if (!string.IsNullOrEmpty(material))
                        {
                            StructMaterial sm = AnalysisData.mStructMaterials.establishByName(material);
                            if (sm != null)
                                ssas.mMatIndex = sm.mId;
                        }
                        ApplySectionProperties(SapObject.SapModel, ssas, scaille_length);
                        AnalysisData.mFrameSections.Add(ssas);
                    }
                }
            }
            if (prop.GetNameList(ref numberNames, ref change, eFramePropType.Variable) == 0)
            {
                // Segment count that GetNonPrismatic refills for each name. The arrays below start
                // empty and are replaced by the API on each call.
                int i50 = 0;
                string[] names1 = new string[0];
                string[] names2 = new string[0];
                double[] sss = new double[0];
                int[] cg = new int[0];
                int[] cg1 = new int[0];
                int[] cg2 = new int[0];
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                    // i50 is the segment count; names1, names2, sss, cg, cg1 and cg2 hold one
                    // entry per segment.
                    if (prop.GetNonPrismatic(name, ref i50, ref names1, ref names2, ref sss, ref cg, ref cg1, ref cg2, ref ConcCol, ref spColor, ref rebar) == 0)
                    {
                        sectionColor = AnalysisData.mFrameSections.nextColor(sectionColor);
                        // Capacities are only preallocation hints. The lists grow with the
                        // segments actually resolved and may end shorter than i50.
                        List<SAPSect> se1 = new List<SAPSect>(i50);
                        List<SAPSect> se2 = new List<SAPSect>(i50);
                        List<bool> ae1 = new List<bool>(i50);
                        List<SapSectNonPrismatic.Variation> ae2 = new List<SapSectNonPrismatic.Variation>(numberNames);
                        List<SapSectNonPrismatic.Variation> ae3 = new List<SapSectNonPrismatic.Variation>(numberNames);
                        // Each segment needs both its start (names1) and its end (names2) section
                        // already loaded, and the loop stops at the first one missing. A missing
                        // end after a found start leaves se2 one shorter than se1.
                        for (int j = 0; j < i50; j++)
                        {
                            // Both names of a segment must match a section already in
                            // mFrameSections. An earlier auto-select or variable entry counts, as
                            // long as it was added before this name.
                            SAPSect ss = AnalysisData.mFrameSections.getByName(names1[j]);
                            if (ss == null)
                                break;
                            se1.Add(ss);
                            ss = AnalysisData.mFrameSections.getByName(names2[j]);
                            if (ss == null)
                                break;
                            se2.Add(ss);
                            // Any nonzero code becomes true.
                            ae1.Add(Convert.ToBoolean(cg[j]));
                            // The API's variation codes start at 1 and the enum at 0, so code 1
                            // maps to the first Variation value.
                            ae2.Add((SapSectNonPrismatic.Variation)(cg1[j] - 1));
                            // As with cg1, the end variation code is shifted down by one. For
                            // example, API code 2 becomes the enum's second value.
                            ae3.Add((SapSectNonPrismatic.Variation)(cg2[j] - 1));
                        }
                        // Falls back to a plain section without shape properties when no segment
                        // resolved or the start and end lists are uneven.
                        if (se1.Count == 0 || se2.Count != se1.Count)
                        {
                            // The fallback still uses the material name left in the shared
                            // variable by the last getter that wrote it, since GetNonPrismatic
                            // does not return one.
                            SAPSect sas = new SAPSect(sectionColor, name, material);
                            sas.setSapColor(ConcCol);
                            ApplySectionProperties(SapObject.SapModel, sas, scaille_length);
                            AnalysisData.mFrameSections.Add(sas);
                        }
                        else
                        {
                            // sss is copied into a new list, so the array handed to the next
                            // GetNonPrismatic call does not alter this section.
                            SapSectNonPrismatic sas = new SapSectNonPrismatic(sectionColor, name, null, se1, se2, new List<double>(sss), ae1, ae2, ae3);
                            // The non-prismatic section gets its color code from the ConcCol value
                            // written by GetNonPrismatic.
                            sas.setSapColor(ConcCol);
                            ApplySectionProperties(SapObject.SapModel, sas, scaille_length);
                            AnalysisData.mFrameSections.Add(sas);
                        }
                    }
                }
            }
            // Runs once after every frame block has added its sections, so compaction sees the
            // complete list, including the auto-select and variable entries.
            AnalysisData.mFrameSections.compact();
            if (SapObject.SapModel.PropLink.GetNameList(ref numberNames, ref change, eLinkPropType.Hook) == 0)
            {
                for (int i = 0; i < numberNames; i++)
                {
                    name = ((string)change.GetValue(i));
                }
            }
            // Returns true even when every GetNameList call fails. The errors list, filled only by
            // the designer section loop, is the sole report of per-section failures.
            return true;
        }
        /// <summary>
        /// Reads shell properties (type 1) and plane properties (type 2) into
        /// AnalysisData.mAreaProps. Each entry is wrapped separately, so a failure is logged with
        /// its name and the loop continues. Every path that completes returns true.
        /// </summary>
        private bool LoadAreaSections(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status, List<string> errors)
        {
            // Placeholder like change in LoadFrameSections. Each GetNameList call replaces it with
            // the names of one property type.
            string[] changed = new string[1];
            string name, fnams = "";
            string notes = "", guid = "";
            int no_no = 0;
            // Written only by GetPlane. The shell loop keeps its own color in sectionColor1.
            int sectionColor = 0;
            double Za = 0;
            // Here the property type is passed as the plain integer 1, and the plane block below
            // passes 2.
            if (SapObject.SapModel.PropArea.GetNameList(ref no_no, ref changed, 1) == 0)
            {
                int p = 0, sectionColor1 = 0;
                bool p2 = false;
                double d1 = 0, d2 = 0;
                for (int i = 0; i < no_no; i++)
                {
                    name = ((string)changed.GetValue(i));
                    try
                    {
                        // p, p2, fnams, d1, Za, d2 and the color carry across iterations; each
                        // successful call overwrites them before use.
                        if (SapObject.SapModel.PropArea.GetShell_1(name, ref p, ref p2, ref fnams, ref d1, ref Za, ref d2, ref sectionColor1, ref notes, ref guid) == 0)
                        {
                            // The API gives the display color as an integer, which is converted
                            // before the shell is built.
                            Color sc = ggBasic.ColorFromRGB(sectionColor1);
                            // Code 6 maps to ShellLayered and code 1 to Shell. Any other code is
                            // cast straight to ShellType, so for example 2 becomes (ShellType)2,
                            // and those enum values must match the API's codes. getFreeCyc(1) is
                            // called before Add, so each shell draws its id while the previous
                            // ones are already in the list.
                            SAPShell bs = new SAPShell(AnalysisData.mAreaProps.getFreeCyc(1), name, p == 6 ? ShellType.ShellLayered : p == 1 ? ShellType.Shell : (ShellType)p, p2, fnams, d1, Za, d2, sc, null);
                            bs.Status = status;
                            AnalysisData.mAreaProps.Add(bs);
                        }
                    }
                    catch (System.Exception e)
                    {
                        // The loop continues after a failure, so one bad slab leaves an entry in
                        // errors and the rest still load.
                        errors.Add("Failed to interpret slab " + name + ". Exception: " + e.Message);
                    }
                }
            }
            if (SapObject.SapModel.PropArea.GetNameList(ref no_no, ref changed, 2) == 0)
            {
                int q = 0;
                bool q2 = false;
                double e1 = 0;
                for (int i = 0; i < no_no; i++)
                {
                    name = ((string)changed.GetValue(i));
                    try
                    {
                        // fnams, Za, notes and guid are shared with the shell loop above; GetPlane
                        // overwrites them before they are read.
                        if (SapObject.SapModel.PropArea.GetPlane(name, ref q, ref fnams, ref e1, ref Za, ref q2, ref sectionColor, ref notes, ref guid) == 0)
                        {
                            Color sc = ggBasic.ColorFromRGB(sectionColor);
                            // q is cast straight to PlaneType with no remapping, unlike the shell
                            // type.
                            SAPPlane bs = new SAPPlane(name, (PlaneType)q, fnams, e1, Za, q2, sc);
                            // The id is assigned after construction here, whereas shells receive
                            // theirs through the constructor. It is still drawn before Add, as in
                            // the shell loop.
                            bs.mId = AnalysisData.mAreaProps.getFreeCyc(1);
                            bs.Status = status;
                            AnalysisData.mAreaProps.Add(bs);
                        }
                    }
                    catch (System.Exception e)
                    {
                        errors.Add("Failed to interpret plane " + name + ". Exception: " + e.Message);
                    }
                }
            }
            // Compacts once, after both shells and planes have been added.
            AnalysisData.mAreaProps.compact();
            return true;
        }
        private bool CheckSolidProperties(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
        private bool CheckTendonProperties(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
        private bool CheckCableProperties(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
        private bool RunScaleChecks(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            CheckScaleFactorOne(scaleFactors, status);
            CheckScaleFactorTwo(scaleFactors, status);
            return true;
        }

        private bool CheckScaleFactorOne(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
        private bool CheckScaleFactorTwo(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
        private bool CheckSpringProperties(StructureModel.ScaleFactors scaleFactors, StructObj.STATUS status)
        {
            return true;
        }
    }
}
