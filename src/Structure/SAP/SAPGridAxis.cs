/*
 * A coordinate-system axis for grid export, holding a plane and the stories above and below it.
 * ExportAxisToTable writes one row per axis into the axes table of an ExportContext, with
 * positions scaled by forceFactor.
 */
using System;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPGridAxis : StructAxis
    {
        public BuildingStory mUpperStory = null, mLowerStory = null;
        /// <summary>
        /// Gives one string-table value when either story is missing, and the other only when both
        /// are set.
        /// </summary>
        public string mUserStory
        {
            get
            {
                if (mUpperStory == null)
                    return StringTable.sgk(11515);
                if (mLowerStory == null)
                    return StringTable.sgk(11515);
                return StringTable.sgk(12035);
            }
        }
        private bool mGeneral = false;
        public bool General { get { return mGeneral; } set { mGeneral = value; } }
        
        #region Properties

        /// <summary>
        /// In radians, as the degree conversion in ExportAxisToTable shows; SAPGridLine rotates
        /// curves back by this angle.
        /// </summary>
        internal double RotationAngle { get { return BasicOpenNurbs.calcAngleBetweenVectors(Vector3d.ZAxis, Vector3d.XAxis, this.mPlane.XAxis); } }
        #endregion

        #region Constructors
        public SAPGridAxis() : base() {     }
        public SAPGridAxis(int id, string name, STRUCTAXISTYPE type, Plane plane, BuildingStory upstory, BuildingStory lowstory)
            : base(id, name, type, plane)
        {
            mUpperStory = upstory;
            mLowerStory = lowstory;
        }
        #endregion

        /// <summary>
        /// Returns true on every path. An invalid plane writes nothing, and a plane whose normal is
        /// not parallel to world Z in the same direction is skipped with a message.
        /// </summary>
        internal bool ExportAxisToTable(cSapModel model, double forceFactor, ExportContext help)
        {
            if (mPlane.IsValid)
            {
                if (Vector3d.ZAxis.IsParallelTo(mPlane.ZAxis) != 1)
                {
                    ggBasic.printMessage("vertical axes not yet supported" + m_Name);
                    return true;
                }
                string lowStoryName = "";
                // The lower story name is empty when there is no story, SAP_BASE when its
                // elevation is zero, and otherwise its name; it fills the bubble-location column.
                if (mLowerStory == null)
                    lowStoryName = "";
                else if (mLowerStory.mElevation == 0)
                    lowStoryName = SAP_BASE;
                else
                    lowStoryName = mLowerStory.m_Name;
                Point3d pos = mPlane.Origin;
                // The origin is scaled about the world origin, e.g. (2, 3) with factor 1000 gives
                // (2000, 3000).
                Transform scale = Transform.Scale(Point3d.Origin, forceFactor);
                pos.Transform(scale);
                // The row is found or added by name, so exporting the same axis twice fills one
                // row.
                TableRecord rw = help.FindOrAddRow(SAP_AXES, m_Name);
                rw[CSI_COLUMN_GLOBALCSYSNAME] = SAP_CSYS;
                rw[SAP_AXES] = m_Name;
                rw[CSI_COLUMN_TYPE] = General ? SAP_GENERAL : SAP_CARTESIAN;
                rw[CSI_COLUMN_GLOBALX] = pos.X.ToString(ggBasic.ni);
                rw[CSI_COLUMN_GLOBALY] = pos.Y.ToString(ggBasic.ni);
                rw[CSI_COLUMN_ANGLE] = (RotationAngle * 180 / Math.PI).ToString(ggBasic.ni);
                rw[CSI_COLUMN_ALIASSTORY] = mUserStory;
                // The visible column is written only when an upper story exists.
                if (mUpperStory != null)
                    rw[CSI_COLUMN_VISIBLE] = mUpperStory.m_Name;
                rw[CSI_COLUMN_BUBBLELOCPOINT] = lowStoryName;
                rw[CSI_COLUMN_BUBBLESIZE] = (1.25 * forceFactor).ToString(ggBasic.ni);
                rw[SAP_COLOUR] = SAP_COLOUR_RED;
                return true;
            }
            return true;
        }
        public override string ToString()
        {
            return StringTable.sgk(12233) + m_Name + " type=" + mType.ToString() + " origin_x=" + mPlane.Origin.X.ToString() + " origin_y=" + mPlane.Origin.Y.ToString() + " angle=" + RotationAngle.ToString() + " story=" + mUserStory + " upstory=" + (mUpperStory==null ? "" : mUpperStory.m_Name) + " lowstory=" + (mLowerStory == null? "" : mLowerStory.m_Name); 
        }
    }
}
