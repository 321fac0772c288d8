/*
 * Turns a node of the structural model into a point of the analysis model.
 * CreateFromFieldsWithFactors splits nothing itself: Parse splits a text definition, and the
 * fields give the id, the scaled coordinates and the active flag of a node fetched from the
 * model's node collection. MergeIntoModel then places the point in one of three ways: it moves it
 * onto the nearest node found in a NodeOctree, moves a point that already exists, or adds a new
 * one. Only after that, and by the node's name, does it apply the merge number, local axes,
 * restraints, springs, GUID and point mass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Geometry;
using SAP2000v1;

internal class SapNode : StructNode
{
    /// <summary>
    /// Applied by MergeIntoModel as the point's merge number, but only when it is not zero.
    /// </summary>
    internal int MergeNumber;
    internal bool ForceMerge = false;
    /// <summary>
    /// When set, applied to the point as the last step of MergeIntoModel.
    /// </summary>
    public SAPPointMass PointMass;
    /// <summary>
    /// Set by CreateFromFieldsWithFactors from an optional field and printed by ToString.
    /// </summary>
    internal bool IsActive = true;

    internal SapNode(IStructNode nd)
        : base(nd)
    {
    }
    public SapNode()
        : base()
    {
    }
    internal SapNode(StructNode sn)
        : base(sn)
    {
    }
    /// <summary>
    /// Both naming constructors fill in a name only when the base leaves it empty: this one uses a
    /// string-table prefix plus the id, and the next one uses "PT_" plus the id, e.g. id 7 gives
    /// "PT_7".
    /// </summary>
    internal SapNode(int id, Point3d pt)
        : base(id, pt)
    {
        if (string.IsNullOrEmpty(m_Name))
            m_Name = StringTable.sgk(65) + mId.ToString();
    }
    internal SapNode(int id, string nm, Point3d pt)
        : base(id, nm, pt)
    {
        if (string.IsNullOrEmpty(m_Name))
            m_Name = "PT_" + mId.ToString();
    }

    /// <summary>
    /// Splits the text with ElementParser.splitFields and reads the fields at unit scale.
    /// </summary>
    internal static SapNode Parse(StructureAnalysisModel mb, string strDef)
    {
        return CreateFromFields(mb, ElementParser.splitFields(strDef));
    }
    internal static SapNode CreateFromFields(StructureAnalysisModel mb, List<string> strs)
    {
        return CreateFromFieldsWithFactors(mb, strs, 1, 1);
    }
    internal static SapNode CreateFromFieldsWithLength(StructureAnalysisModel mb, List<string> strs, double lengthfactor)
    {
        return CreateFromFieldsWithFactors(mb, strs, lengthfactor, 1);
    }
    /// <summary>
    /// Returns null for an empty field list, or when the first field does not start with the
    /// keyword (checked case-insensitively under the current culture).
    /// </summary>
    internal static SapNode CreateFromFieldsWithFactors(StructureAnalysisModel mb, List<string> strs, double lengthfactor, double forcefactor)
    {
        if (strs.Count >= 1)
        {
            if (strs[0].StartsWith(StringTable.sgk(212), true, System.Globalization.CultureInfo.CurrentCulture))
            {
                int j = strs.Count - 1;
                int id = 0;
                // The id is the text after the first six characters; when that is not an integer a
                // new id is taken from getFreeCyc(1).
                if (!int.TryParse(strs[0].Substring(6), out id))
                    id = mb.AnalysisData.mSapNodes.getFreeCyc(1);
                SapNode nd = null;
                // The node comes from establishByID on the model's node collection, and its name
                // is set to the text after the keyword even when that text was not a number.
                nd = mb.AnalysisData.mSapNodes.establishByID(id) as SapNode;
                nd.m_Name = strs[0].Substring(6);
                // Point3d is a struct, so the coordinates are edited on this copy and stored back
                // into m_Location after the loop; a coordinate with no field keeps its old value.
                Point3d pt = nd.m_Location;
                // Fields are read from index 1 up to Count-2 (ctr < j). In one pass the keywords
                // are tried in a fixed order and each match moves on to the next field, so fields
                // written in that order are all read in one pass; the final ctr++ then passes over
                // one field.
                int ctr = 1;
                while (ctr < j)
                {
                    // Fields starting with these two keywords are stepped over without being read.
                    if (strs[ctr].StartsWith(StringTable.sgk(224), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    if (strs[ctr].StartsWith(StringTable.sgk(798), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    // X is read after a five-character prefix, and Y and Z after two characters,
                    // all with ggBasic.ni and multiplied by lengthfactor; e.g. a value of 2.5 with
                    // factor 1000 gives 2500. A malformed number makes double.Parse throw.
                    if (strs[ctr].StartsWith(StringTable.sgk(857), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        pt.X = double.Parse(strs[ctr].Substring(5), ggBasic.ni) * lengthfactor;
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    if (strs[ctr].StartsWith(StringTable.sgk(867), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        pt.Y = double.Parse(strs[ctr].Substring(2), ggBasic.ni) * lengthfactor;
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    if (strs[ctr].StartsWith(StringTable.sgk(864), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        pt.Z = double.Parse(strs[ctr].Substring(2), ggBasic.ni) * lengthfactor;
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    // The node is active only when the text from character 10 on, lowered,
                    // contains the string-table word.
                    if (strs[ctr].StartsWith(StringTable.sgk(877), true, System.Globalization.CultureInfo.CurrentCulture))
                    {
                        nd.IsActive = (strs[ctr].Substring(10).ToLower().Contains(StringTable.sgk(882)));
                        ctr++;
                        if (ctr > j)
                            break;
                    }
                    ctr++;
                }
                nd.m_Location = pt;
                return nd;
            }
            return null;
        }
        return null;
    }

    public override string ToString()
    {
        Point3d pt = this.m_Location;
        return "Point_" + mId.ToString() + " x=" + pt.X.ToString() + "y=" + pt.Y.ToString() + " z=" + pt.Z.ToString() + " isSpecial=" + (IsActive ? "YES" : "NO") + " ;";
    }
    /// <summary>
    /// Scaled coordinates are rounded to five decimals, e.g. x 1.2345678 with factor 1000 becomes
    /// 1234.5678. Returns true on its only return path; failed API calls just print a message.
    /// </summary>
    internal bool MergeIntoModel(cSapModel model, NodeOctree ntree, StructureArray<StructNode> nodes, double lengthFactor, double forceFactor)
    {
        Point3d location = this.m_Location;
        double oldx = 0, oldy = 0, oldz = 0;
        string nm = m_Name;
        int mesh = 0;
        // A pending rename is carried out first, so that every later call finds the point under
        // m_Name.
        if (!string.IsNullOrEmpty(m_SapNameToRename))
        {
            model.PointObj.ChangeName(m_SapNameToRename, m_Name);
            m_SapNameToRename = "";
        }
        TreeNode<int, PointLocation> tn = null;
        // With a tree, the nearest node to this location picks the branch; when that node is this
        // node itself, nothing is moved.
        if (ntree != null)
            tn = ntree.nearestSearchPoint(location);
        if (tn != null)
        {
            if (mId != tn.data)
            {
                // For a different node, MoveNodesRecursive is run from that node's id, and then
                // this point is moved to its own rounded location.
                StructureAnalysisModel.MoveNodesRecursive(0, ((StructObj)this).m_Model, lengthFactor, tn.data, ntree, nodes);
                // The current merge number is saved, a fixed value is set while the coordinates
                // change, and the saved number is put back afterwards; the branch below does the
                // same.
                model.PointObj.GetMergeNumber(m_Name, ref mesh);
                model.PointObj.SetMergeNumber(m_Name, 1977, StructObj.ObjectItemType);
                if (model.EditPoint.ChangeCoordinates_1(m_Name, Math.Round(location.X * lengthFactor, 5), Math.Round(location.Y * lengthFactor, 5), Math.Round(location.Z * lengthFactor, 5), true) != 0)
                    ggBasic.printMessage(m_Name + ": Problem fusing point to node " + tn.data.ToString());
                model.PointObj.SetMergeNumber(m_Name, mesh, StructObj.ObjectItemType);
            }
        }
        else if (model.PointObj.GetCoordCartesian(m_Name, ref oldx, ref oldy, ref oldz, StringTable.sgk(50898)) == 0)
        {
            // Without a tree hit, an existing point is moved only when its model coordinates
            // differ from the rounded target by more than 5e-5. A point already in place is
            // therefore left untouched on a repeated run.
            double minDist = 5e-5;
            Point3d ptnew = new Point3d(oldx, oldy, oldz), ptlast = new Point3d(Math.Round(location.X * lengthFactor, 5), Math.Round(location.Y * lengthFactor, 5), Math.Round(location.Z * lengthFactor, 5));
            if (ptnew.DistanceTo(ptlast) > minDist)
            {
                model.PointObj.GetMergeNumber(m_Name, ref mesh);
                model.PointObj.SetMergeNumber(m_Name, 1977, StructObj.ObjectItemType);
                if (model.EditPoint.ChangeCoordinates_1(m_Name, Math.Round(location.X * lengthFactor, 5), Math.Round(location.Y * lengthFactor, 5), Math.Round(location.Z * lengthFactor, 5), true) != 0)
                    ggBasic.printMessage(m_Name + ": Problem moving point");
                model.PointObj.SetMergeNumber(m_Name, mesh, StructObj.ObjectItemType);
            }
        }
        else
        {
            // AddCartesian may give back a different name in nm, and m_Name takes that name below.
            if (model.PointObj.AddCartesian(Math.Round(location.X * lengthFactor, 5), Math.Round(location.Y * lengthFactor, 5), Math.Round(location.Z * lengthFactor, 5), ref nm, m_Name, StringTable.sgk(50898), true, 0) != 0)
                ggBasic.printMessage("Failed to add joint: " + nm + " with comments: ");
            if (model.PointObj.SetSpecialPoint(nm, true, StructObj.ObjectItemType) != 0)
                ggBasic.printMessage("Failed to set special flag to " + nm);
            m_Name = nm;
        }

        // A zero MergeNumber leaves the model's merge number as it is.
        if (MergeNumber != 0)
        {
            model.PointObj.SetMergeNumber(m_Name, MergeNumber, StructObj.ObjectItemType);
        }
        // The plane's X axis and Y axis go to SetLocalAxesAdvanced as the two user vectors, in
        // that order.
        if (mLocalPlane.IsValid)
        {
            Vector3d x = mLocalPlane.XAxis, z = mLocalPlane.YAxis;
            int[] propad = { 0, 0 };
            int[] ia = { 0, 0 };
            string[] ap = { "", "" }, sa = { "", "" };
            double[] xv = { x.X, x.Y, x.Z };
            double[] zv = { z.X, z.Y, z.Z };
            model.PointObj.SetLocalAxesAdvanced(nm, true, 3, StringTable.sgk(51545), ref ia, ref ap, ref xv, 12, 3, StringTable.sgk(51545), ref propad, ref sa, ref zv, StructObj.ObjectItemType);
        }
        StructNodeRestraint r = mRestraint;
        if (r != null)
        {
            // Restraints are sent only when at least one of the six directions is fixed, in the
            // order X, Y, Z, XX, YY, ZZ. An all-free restraint sends nothing.
            if (r.X || r.Y || r.Z || r.XX || r.YY || r.ZZ)
            {
                bool[] restraints = { r.X, r.Y, r.Z, r.XX, r.YY, r.ZZ };
                if (model.PointObj.SetRestraint(m_Name, ref restraints, StructObj.ObjectItemType) != 0)
                    ggBasic.printMessage("Problem setting restraint for joint:" + m_Name);
            }
        }
        StructNodeSupport ns = mSupport;
        if (ns != null)
        {
            // Spring values go in the same six-direction order, passed along with
            // mLocalAxisSupport.
            double[] sup = { ns.X, ns.Y, ns.Z, ns.XX, ns.YY, ns.ZZ };
            if (model.PointObj.SetSpring(m_Name, ref sup, StructObj.ObjectItemType, mLocalAxisSupport, true) != 0)
                ggBasic.printMessage("Problem setting springs for joint:" + m_Name);
        }

        // An empty Guid is not written.
        if (Guid != Guid.Empty)
            model.PointObj.SetGUID(m_Name, Guid.ToString());
        if (PointMass != null)
            PointMass.ApplyToPoint(model, m_Name);

        return true;
    }

    /// <summary>
    /// Read from the string table once, when the class is first used.
    /// </summary>
    internal static string DefaultNodeName = StringTable.sgk(51221);
}
