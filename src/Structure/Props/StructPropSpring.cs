using System.Drawing;

namespace ZenviNia.Structure.Props
{
    // Spring support property: a stiffness and a companion damping for each of the six
    // directions, the axis system they refer to and how the axial spring acts.
    public class StructPropSpring : StructObj
    {
        public enum TYPE { TENSION_COMPRESSION, COMPRESSION_ONLY, TENSION_ONLY, GENERAL }
        public enum AXIALTYPE { TENSION_COMPRESSION, COMPRESSION, TENSION }

        internal TYPE mType = TYPE.GENERAL;
        internal int mAxis = 0;
        internal double mStiffX, mStiffY, mStiffZ, mStiffXX, mStiffYY, mStiffZZ;
        internal double mDampX, mDampY, mDampZ, mDampXX, mDampYY, mDampZZ;
        internal double mDamping = 0;

        public StructPropSpring() { }
        // An axial spring: the stiffness acts along the spring's own axis (X).
        public StructPropSpring(int id, string name, Color col, int axis, TYPE type, double stiffness, double damping) : base(id, name)
        {
            m_Color = col;
            mAxis = axis;
            mType = type;
            mStiffX = stiffness;
            mDamping = damping;
        }
        // Three stiffnesses, each after its damping, acting on the translations or on the rotations.
        public StructPropSpring(int id, string name, Color col, int axis, bool translational, double c1, double k1, double c2, double k2, double c3, double k3, double damping) : base(id, name)
        {
            m_Color = col;
            mAxis = axis;
            mDamping = damping;
            if (translational)
            {
                mStiffX = k1; mStiffY = k2; mStiffZ = k3;
                mDampX = c1; mDampY = c2; mDampZ = c3;
            }
            else
            {
                mStiffXX = k1; mStiffYY = k2; mStiffZZ = k3;
                mDampXX = c1; mDampYY = c2; mDampZZ = c3;
            }
        }
        // Six stiffnesses, each followed by its damping, in the order X, Y, Z, XX, YY, ZZ.
        public StructPropSpring(int id, string name, Color col, int axis, TYPE type, double x, double cx, double y, double cy, double z, double cz, double xx, double cxx, double yy, double cyy, double zz, double czz, double damping) : base(id, name)
        {
            m_Color = col;
            mAxis = axis;
            mType = type;
            mStiffX = x; mStiffY = y; mStiffZ = z; mStiffXX = xx; mStiffYY = yy; mStiffZZ = zz;
            mDampX = cx; mDampY = cy; mDampZ = cz; mDampXX = cxx; mDampYY = cyy; mDampZZ = czz;
            mDamping = damping;
        }
    }
}
