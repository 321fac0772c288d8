/*
 * Static helpers that create, number, register and remove the structural property and load records
 * kept in ActiveModel.AnalysisData. Each allocator follows the same path: most run a licence check
 * first, then take an ID from the target table's allocateID, build the object, store the ID in its
 * mId, Add it to that table and hand it back. List overloads walk the ID lists of a StructList
 * (mPointIds, mAreaIds or mFrameIds) and make one load per entry, feeding each new ID back into
 * allocateID as the next lower bound. Release methods pass an ID to the matching table's
 * deAllocateID. The trailing properties forward units, the enabled flag and the default path to
 * ActiveModel.
 */
using System;
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia
{
    public partial class pelnoVan
    {
        #region Property
        /// <summary>
        /// Allocate StructPropSpring with LoID
        /// </summary>
        public static ZenviNia.Structure.StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, ZenviNia.Structure.Props.StructPropSpring.AXIALTYPE type, double stiffness, double damping)
        {

            ValidateLicense();
            
            // loid is only the lower bound handed to allocateID; the ID it returns becomes both
            // the spring's ID and the suffix of its default name.
            int cyc = ActiveModel.AnalysisData.mStructProps.allocateID(loid);
            // A null or empty name becomes "SPRING_" plus the ID, e.g. ID 7 gives "SPRING_7". The
            // AXIALTYPE is mapped to TYPE: TENSION_COMPRESSION maps to TENSION_COMPRESSION,
            // COMPRESSION maps to COMPRESSION_ONLY, and any other value falls through to
            // TENSION_ONLY.
            Structure.Props.StructPropSpring spring = new ZenviNia.Structure.Props.StructPropSpring(cyc, string.IsNullOrEmpty(name) ? "SPRING_" + cyc.ToString() : name, col, axis
                , type == ZenviNia.Structure.Props.StructPropSpring.AXIALTYPE.TENSION_COMPRESSION ? ZenviNia.Structure.Props.StructPropSpring.TYPE.TENSION_COMPRESSION
                : type != ZenviNia.Structure.Props.StructPropSpring.AXIALTYPE.COMPRESSION ? ZenviNia.Structure.Props.StructPropSpring.TYPE.TENSION_ONLY : ZenviNia.Structure.Props.StructPropSpring.TYPE.COMPRESSION_ONLY
                , stiffness, damping);
            // The spring is registered only after it has been fully built, and it is returned as
            // the base StructObj type.
            ActiveModel.AnalysisData.mStructProps.Add(spring);
            return spring;
        }
        public static ZenviNia.Structure.StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, bool translational, double x, double y, double z, double damping)
        {
            ValidateLicense();
            
            int cyc = ActiveModel.AnalysisData.mStructProps.allocateID(loid);
            // Each of x, y and z is passed with a zero argument in front of it, after the
            // translational flag, so only these three values and damping come from the caller.
            Structure.Props.StructPropSpring spring = new ZenviNia.Structure.Props.StructPropSpring(cyc, string.IsNullOrEmpty(name) ? "SPRING_" + cyc.ToString() : name, col, axis, translational, 0, x, 0, y, 0, z, damping);
            ActiveModel.AnalysisData.mStructProps.Add(spring);
            return spring;
        }
        public static ZenviNia.Structure.StructObj allocateSpringPropGeneral(int loid, string name, System.Drawing.Color col, int axis, double x, double y, double z, double xx, double yy, double zz, double damping)
        {
            ValidateLicense();
           
            int cyc = ActiveModel.AnalysisData.mStructProps.allocateID(loid);
            // The spring is forced to the GENERAL type; the six stiffness values x, y, z, xx, yy
            // and zz are each followed by a zero argument.
            Structure.Props.StructPropSpring spring = new ZenviNia.Structure.Props.StructPropSpring(cyc, string.IsNullOrEmpty(name) ? "SPRING_" + cyc.ToString() : name, col, axis, ZenviNia.Structure.Props.StructPropSpring.TYPE.GENERAL, x, 0, y, 0, z, 0, xx, 0, yy, 0, zz, 0, damping);
            ActiveModel.AnalysisData.mStructProps.Add(spring);
            return spring;
        }

        /// <summary>
        /// Registers a spring the caller has already built; unlike the other overloads, the name,
        /// type and stiffness come from the object itself, and only its mId is replaced.
        /// </summary>
        public static ZenviNia.Structure.StructObj allocateSpringProp(Structure.Props.StructPropSpring spring)
        {
            
            ValidateLicense();
            // A caller-supplied mId below 1 (for example 0 on a new spring) is raised to 1 before
            // it is used as the lower bound for allocateID, so the spring always gets a positive
            // ID.
            spring.mId = ActiveModel.AnalysisData.mStructProps.allocateID(Math.Max(1, spring.mId));
            ActiveModel.AnalysisData.mStructProps.Add(spring);
            return spring;
        }
        public static void releaseSpringProperty(int id)
        {
            // A failure in deAllocateID is caught and printed with the ID and stack trace, so the
            // caller never sees the exception. Each release method below that has a try block
            // works the same way.
            try { ActiveModel.AnalysisData.mStructProps.deAllocateID(id, false); }
            catch (Exception e) { ggBasic.printMessage("ReleaseSpringProperty: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        public static int allocateMaterial(ZenviNia.Structure.StructMaterial sm, bool isReference = false)
        {
            ValidateLicense();
            
            // Only a material without an ID (mId 0) gets a new one; a nonzero mId is added to the
            // table under the ID it already has.
            if (sm.mId == 0) sm.mId = ActiveModel.AnalysisData.mMaterials.allocateID(1);
            ActiveModel.AnalysisData.mMaterials.Add(sm);
            // The EXTERNAL status is set after Add, on the same object now held by the table.
            if (isReference) sm.Status = Structure.StructObj.STATUS.EXTERNAL;
            // The returned value is the material's ID: either the new one or the nonzero one it
            // came in with.
            return sm.mId;
        }
        public static void releaseMaterial(int id)
        {
            try { ActiveModel.AnalysisData.mMaterials.deAllocateID(id, false); }
            catch (Exception e) { ggBasic.printMessage("releaseMaterial: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        public static int allocate2dProp(ZenviNia.Structure.SAP.SAPShell p, int loID)
        {
            ValidateLicense();
            
            // loID is the lower bound for the ID search, and the shell's own mId is overwritten
            // with whatever ID is returned.
            int cyc = ActiveModel.AnalysisData.mProp2Ds.allocateID(loID);
            p.mId = cyc;
            ActiveModel.AnalysisData.mProp2Ds.Add(p);
            return cyc;
        }
        public static void allocate2dProp(ZenviNia.Structure.SAP.SAPShell p)
        {
            ValidateLicense();
            
            // A shell that already carries a nonzero mId keeps it; only an unnumbered shell gets
            // the lowest free ID from 1.
            if (p.mId == 0) p.mId = ActiveModel.AnalysisData.mProp2Ds.allocateID(1);
            ActiveModel.AnalysisData.mProp2Ds.Add(p);
        }
        public static ZenviNia.Structure.SAP.SAPShell allocate2dPropByRef(string name)
        {
            ValidateLicense();
            
            // A new shell is always made here, numbered with the lowest ID allocateID gives from a
            // bound of 1, and marked EXTERNAL before it is added.
            ZenviNia.Structure.SAP.SAPShell p = new ZenviNia.Structure.SAP.SAPShell(ActiveModel.AnalysisData.mProp2Ds.allocateID(1), name);
            p.Status = Structure.StructObj.STATUS.EXTERNAL;
            ActiveModel.AnalysisData.mProp2Ds.Add(p);
            return p;
        }
        public static void release2dProp(int id)
        {
            try { ActiveModel.AnalysisData.mProp2Ds.deAllocateID(id, false); }
            catch (Exception e) { ggBasic.printMessage("release2dProp: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        public static void release3dProp(int id)
        {
            // Unlike the other release methods, this call has no try block, so any exception from
            // deAllocateID reaches the caller.
            ActiveModel.AnalysisData.mProp3Ds.deAllocateID(id, false);
        }
        public static void releaseSolid(int id)
        {
            try
            {
                // The solid is looked up by ID; if the lookup gives null, the face loop is
                // skipped.
                ZenviNia.Structure.SAP.SAPSolid p = ActiveModel.AnalysisData.mSolids[id];
                List<int> faces = new List<int>();
                if (p != null)
                {
                    // The face IDs are copied into a local list before the solid is deallocated,
                    // so the loop below works from the list as it was at that point.
                    faces.AddRange(p.mFaceIds);
                    // The solid is first deallocated with false, then its faces are released, and
                    // the call with true on the last line comes only after that.
                    ActiveModel.AnalysisData.deAllocateSolid(p, false);
                    for (int i = 0; i < faces.Count; i++)
                    {
                        NodeRecord f = ActiveModel.AnalysisData.mFaces[faces[i]];
                        // Face IDs that no longer resolve to a record in mFaces are skipped rather
                        // than passed to deAllocateFace.
                        if (f == null) continue;
                        ActiveModel.AnalysisData.deAllocateFace(f);
                    }
                }
                // This second deAllocateSolid call runs even when the lookup above returned null.
                ActiveModel.AnalysisData.deAllocateSolid(p, true);
            }
            catch (Exception e) { ggBasic.printMessage("releaseSolid: Error " + id.ToString() + " - " + e.Message + " - " + e.StackTrace); }
        }
        #endregion
        #region Loading
        public static List<Structure.StructLoads.StructLoadNode> allocateLoadNode(ZenviNia.Structure.IStructNode node, ZenviNia.Structure.StructLoads.StructLoadCase lc, Vector3d dir, Vector3d moment = default(Vector3d), string name = "")
        {
            ValidateLicense();
            
            List<Structure.StructLoads.StructLoadNode> ret = new List<ZenviNia.Structure.StructLoads.StructLoadNode>();
            // The single-node overload always searches from 1 and returns a list holding exactly
            // one load.
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            // The load is tied to the load case by lc.mId and to the node by node.ID.
            ZenviNia.Structure.StructLoads.StructLoadNode sN = new Structure.StructLoads.StructLoadNode(lc.mId, node.ID, dir, moment);
            sN.mId = cyc;
            ret.Add(sN);
            ActiveModel.AnalysisData.mStructLoads.Add(sN);
            return ret;
        }
        public static List<Structure.StructLoads.StructLoadNode> allocateLoadNode(ZenviNia.Structure.StructLists.StructList nodes, ZenviNia.Structure.StructLoads.StructLoadCase lc, Vector3d dir, Vector3d moment = default(Vector3d), string name = "")
        {
            ValidateLicense();
            
            List<Structure.StructLoads.StructLoadNode> ret = new List<Structure.StructLoads.StructLoadNode>();
            // The first ID is taken before the loop, so one allocateID call happens even when
            // nodes.mPointIds is empty and nothing is added.
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            foreach (int i in nodes.mPointIds)
            {
                ZenviNia.Structure.StructLoads.StructLoadNode sN = new Structure.StructLoads.StructLoadNode(lc.mId, i, dir, moment);
                sN.mId = cyc;
                ret.Add(sN);
                ActiveModel.AnalysisData.mStructLoads.Add(sN);
                // The ID just used is passed back as the lower bound, so the search for the next
                // node's ID starts there instead of at 1.
                cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
            }
            return ret;
        }
        /// <summary>
        /// Allocates an area with face load in a specific structural load case.
        /// </summary>
        /// <param name="area">structural area description</param>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dFace(ZenviNia.Structure.Elements.IStructFiniteElement area, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.SAP.AreaFace face, double val, string jointPattern)
        {
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            // The element ID comes before the load case ID here, while the beam patch, point,
            // strain and thermal loads take lc.mId first.
            ZenviNia.Structure.StructLoads.StructLoad load = new StructLoadAreaFace(area.ID, lc.mId, val, face, jointPattern);
            load.mId = cyc;
            ActiveModel.AnalysisData.mStructLoads.Add(load);
            cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
            return load;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoad2dFace(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.SAP.AreaFace face, double val, string jointPattern)
        {
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            // cyc starts at 1 and is overwritten by each iteration's ID, which then serves as the
            // lower bound for the next area.
            int cyc = 1;
            foreach (int i in elems.mAreaIds)
            {
                ZenviNia.Structure.StructLoads.StructLoad load = new StructLoadAreaFace(i, lc.mId, val, face, jointPattern);
                load.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ret.Add(load);
                ActiveModel.AnalysisData.mStructLoads.Add(load);
            }
            return ret;
        }
        /// <summary>
        /// Allocates an area with strain load in a specific structural load case.
        /// </summary>
        /// <param name="area">structural area description</param>
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoad2dStrain(ZenviNia.Structure.Elements.IStructFiniteElement area, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.SAP.SAPLoadAreaStrain.Component component, double val, string jointPattern)
        {            
            // Here the load is built before its ID is taken; its mId is set only afterwards.
            ZenviNia.Structure.StructLoads.StructLoad load = new Structure.SAP.SAPLoadAreaStrain(area.ID, lc.mId, component, val, jointPattern);
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            load.mId = cyc;
            ActiveModel.AnalysisData.mStructLoads.Add(load);
            return load;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoad2dStrain(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.SAP.SAPLoadAreaStrain.Component component, double val, string jointPattern)
        {
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            int cyc = 1;
            foreach (int i in elems.mAreaIds)
            {
                ZenviNia.Structure.StructLoads.StructLoad load = new Structure.SAP.SAPLoadAreaStrain(i, lc.mId, component, val, jointPattern);
                load.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ret.Add(load);
                ActiveModel.AnalysisData.mStructLoads.Add(load);
            }
            return ret;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadNodeDisplacement(ZenviNia.Structure.StructLists.StructList nodes, ZenviNia.Structure.StructLoads.StructLoadCase lc, Vector3d dir)
        {
            ValidateLicense();
            
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            int cyc = 1;
            foreach (int i in nodes.mPointIds)
            {
                // The node ID comes first and lc.mId second; the fourth vector argument is always
                // Vector3d.Zero, so only dir is set by the caller.
                ZenviNia.Structure.StructLoads.StructLoadNodeDisp sND = new ZenviNia.Structure.StructLoads.StructLoadNodeDisp(i, lc.mId, dir, Vector3d.Zero);
                sND.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(sND);
                ret.Add(sND);
            }
            return ret;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadNodeDisplacement(ZenviNia.Structure.IStructNode node, ZenviNia.Structure.StructLoads.StructLoadCase lc, Vector3d dir)
        {
            ValidateLicense();
            
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            int cyc = 1;
            
            ZenviNia.Structure.StructLoads.StructLoadNodeDisp sND = new ZenviNia.Structure.StructLoads.StructLoadNodeDisp(node.ID, lc.mId, dir, Vector3d.Zero);
            // Same steps as the list overload for one node, starting the ID search from 1 and
            // returning a one-element list.
            sND.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
            ActiveModel.AnalysisData.mStructLoads.Add(sND);
            ret.Add(sND);
            
            return ret;
        }
        /// <summary>
        /// Allocates frames with udl frame load in a specific structural load case.
        /// </summary>
        /// <param name="elems">structural elem description</param>
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadBeamUDL(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, ZenviNia.Structure.DIRECTION dir, double load, bool projected)
        {
            // An inline licence check: if validation is not VALID, the licence message is shown
            // only when LicenseInvalid is set, but the exception with a method-specific string
            // table text is thrown in every failing case.
            if (Validation.Instance.Validate() != Validation.VALIDATE.VALID)
            {
                if (LicenseInvalid) ShowLicenseMessage();
                throw new Exception(StringTable.GetString(3125) + ErrorMessages.LicenseError);
            }
            List<int> ids = elems.mFrameIds;
            int cyc = 1;
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            for (int i = 0; i < ids.Count; i++)
            {
                // A UDL load takes the whole load case object, while most other load types take
                // only lc.mId.
                ZenviNia.Structure.StructLoads.StructLoadBeamUDL load2 = new ZenviNia.Structure.StructLoads.StructLoadBeamUDL(ids[i], lc, axis, projected, dir, load);
                // Each frame's ID becomes the lower bound for the next frame's ID, as in the other
                // list overloads.
                load2.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(load2);
                ret.Add(load2);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamUDL(ZenviNia.Structure.Elements.IStructBeam elem, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, ZenviNia.Structure.DIRECTION dir, double load, bool projected, string name = "")
        {
            ValidateLicense();
            
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ZenviNia.Structure.StructLoads.StructLoadBeamUDL load2 = new ZenviNia.Structure.StructLoads.StructLoadBeamUDL(elem.ID, lc, axis, projected, dir, load);
            load2.mId = cyc;
            // Only this single-beam UDL overload stores a name on the load; the list overload
            // leaves loadName untouched.
            load2.loadName = name;
            ActiveModel.AnalysisData.mStructLoads.Add(load2);
            return load2;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadBeamPatch(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, ZenviNia.Structure.DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected)
        {
            ValidateLicense();
            
            int cyc = 1;
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            foreach (int id in elems.mFrameIds)
            {
                // The patch constructor takes lc.mId first and the frame ID second; pos1/load1 and
                // pos2/load2 are passed straight through in that order.
                Structure.StructLoads.StructLoad load = new StructLoadBeamPatch(lc.mId, id, axis, projected, dir, pos1, load1, pos2, load2);
                load.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(load);
                ret.Add(load);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamPatch(ZenviNia.Structure.Elements.IStructBeam elem, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.AxisReference axis, ZenviNia.Structure.DIRECTION dir, double pos1, double load1, double pos2, double load2, bool projected)
        {
            ValidateLicense();
            
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ZenviNia.Structure.StructLoads.StructLoad load = new StructLoadBeamPatch(lc.mId, elem.ID, axis, projected, dir, pos1, load1, pos2, load2);
            load.mId = cyc;
            ActiveModel.AnalysisData.mStructLoads.Add(load);
            return load;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadBeamPoint(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, bool global, ZenviNia.Structure.DIRECTION dir, double pos, double load, bool projected)
        {
            ValidateLicense();
            
            int cyc = 1;
            List<ZenviNia.Structure.StructLoads.StructLoad> ret = new List<ZenviNia.Structure.StructLoads.StructLoad>();
            foreach (int id in elems.mFrameIds)
            {
                // The global flag picks the axis reference: true gives GLOBAL, false gives
                // LOCAL_1, so no other local axis can be chosen through this method.
                Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamPoint(lc.mId, id, global ? ZenviNia.Structure.StructLoads.AxisReference.GLOBAL : ZenviNia.Structure.StructLoads.AxisReference.LOCAL_1, projected, dir, pos, load);
                l.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(l);
                ret.Add(l);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamPoint(ZenviNia.Structure.Elements.IStructBeam elem, ZenviNia.Structure.StructLoads.StructLoadCase lc, bool global, ZenviNia.Structure.DIRECTION dir, double pos, double load, bool projected)
        {
            ValidateLicense();
            
            int cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamPoint(lc.mId, elem.ID, global ? ZenviNia.Structure.StructLoads.AxisReference.GLOBAL : ZenviNia.Structure.StructLoads.AxisReference.LOCAL_1, projected, dir, pos, load);
            l.mId = cyc;
            ActiveModel.AnalysisData.mStructLoads.Add(l);
            return l;
        }

        /// <summary>
        /// Allocates frames with strain load in a specific structural load case.
        /// </summary>
        /// <param name="elems">structural elem description</param>
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadBeamStrain(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load)
        {
            ValidateLicense();
            
            List<int> ids = elems.mFrameIds;

            List<Structure.StructLoads.StructLoad> ret = new List<Structure.StructLoads.StructLoad>();
            int cyc = 1;
            foreach (int id in ids)
            {
                // The strain direction is always DIRECTION.X; the caller supplies only the
                // magnitude.
                Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamStrain(lc.mId, id, load, ZenviNia.Structure.DIRECTION.X);
                l.mId = cyc = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(l);
                ret.Add(l);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamStrain(ZenviNia.Structure.Elements.IStructBeam beam, ZenviNia.Structure.StructLoads.StructLoadCase lc, double load)
        {
            ValidateLicense();
            
            Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamStrain(lc.mId, beam.ID, load, ZenviNia.Structure.DIRECTION.X);
            // The strain load is built first and then numbered from a lower bound of 1.
            l.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ActiveModel.AnalysisData.mStructLoads.Add(l);
            return l;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadAreaThermal(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, bool gradient, double load)
        {
            if (Validation.Instance.Validate() != Validation.VALIDATE.VALID)
            {
                if (LicenseInvalid) ShowLicenseMessage();
                throw new Exception(StringTable.GetString(3178) + ErrorMessages.LicenseError);
            }
            
            List<Structure.StructLoads.StructLoad> ret = new List<Structure.StructLoads.StructLoad>();
            int cyc = 1;
            foreach(int id in elems.mAreaIds)
            {
                Structure.StructLoads.StructLoad l = new StructLoadAreaThermal(lc.mId, id, load, gradient);
                // The chained assignment stores the new ID in both l.mId and cyc, so the next area
                // searches from this ID.
                cyc = l.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(l);
                ret.Add(l);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadAreaThermal(ZenviNia.Structure.Elements.IStructFiniteElement area, ZenviNia.Structure.StructLoads.StructLoadCase lc, bool gradient, double load)
        {
            if (Validation.Instance.Validate() != Validation.VALIDATE.VALID)
            {
                if (LicenseInvalid) ShowLicenseMessage();
                throw new Exception(StringTable.GetString(3234) + ErrorMessages.LicenseError);
            }
            
            ZenviNia.Structure.StructLoads.StructLoad l = new StructLoadAreaThermal(lc.mId, area.ID, load, gradient);
            l.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ActiveModel.AnalysisData.mStructLoads.Add(l);
            return l;
        }
        public static List<ZenviNia.Structure.StructLoads.StructLoad> allocateLoadBeamThermal(ZenviNia.Structure.StructLists.StructList elems, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.StructLoadBeamTemp.TYPE type, double load)
        {
            if (Validation.Instance.Validate() != Validation.VALIDATE.VALID)
            {
                if (LicenseInvalid) ShowLicenseMessage();
                throw new Exception(StringTable.GetString(3324) + ErrorMessages.LicenseError);
            }
            
            List<Structure.StructLoads.StructLoad> ret = new List<Structure.StructLoads.StructLoad>();
            int cyc = 1;
            foreach (int id in elems.mFrameIds)
            {
                Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamTemp(lc.mId, id, load, type);
                // As in the area thermal overload, the chained assignment makes each frame's ID
                // the starting bound for the next one.
                cyc = l.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(cyc);
                ActiveModel.AnalysisData.mStructLoads.Add(l);
                ret.Add(l);
            }
            return ret;
        }
        public static ZenviNia.Structure.StructLoads.StructLoad allocateLoadBeamThermal(ZenviNia.Structure.Elements.IStructBeam beam, ZenviNia.Structure.StructLoads.StructLoadCase lc, ZenviNia.Structure.StructLoads.StructLoadBeamTemp.TYPE type, double load)
        {
            ValidateLicense();
            
            ZenviNia.Structure.StructLoads.StructLoad l = new ZenviNia.Structure.StructLoads.StructLoadBeamTemp(lc.mId, beam.ID, load, type);
            // The single-beam thermal load gets its ID after construction, searching from 1.
            l.mId = ActiveModel.AnalysisData.mStructLoads.allocateID(1);
            ActiveModel.AnalysisData.mStructLoads.Add(l);
            return l;
        }
        #endregion
        public static ZenviNia.Structure.StructureAnalysisModel.UNITS Units
        {
            get { return ActiveModel.Units; }
            // The chained assignment writes the same value to ActiveModel.Units and to ModelUnits,
            // keeping the two in step, while the getter reads only ActiveModel.Units.
            set { ModelUnits = ActiveModel.Units = value; }
        }
        public static bool UpdateTag
        {
            // UpdateTag reads and writes ActiveModel.IsEnabled directly and keeps no state of its
            // own.
            get { return ActiveModel.IsEnabled; }
            set { ActiveModel.IsEnabled = value; }
        }
        public static string ApplicationPath
        {
            // Write-only: setting ApplicationPath stores the value as the active model's
            // DefaultModelPath, and there is no getter.
            set { ActiveModel.DefaultModelPath = value; }
        }
    }
}
