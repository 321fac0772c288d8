/*
 * Lists direction names: X, Y, Z, XX, YY, ZZ and two Z-named members.
 */
namespace ZenviNia.Structure
{
    public enum DIRECTION
    {
        X,
        Y,
        Z,
        XX,
        YY,
        ZZ,
        DirZ,
        GLOBAL_Z
    }
}
