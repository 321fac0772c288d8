/*
 * License tiers, where NOTDEFINED comes first and so is the default value.
 */
namespace ZenviNia.Structure
{
    public enum LicenseLevel
    {
        NOTDEFINED,
        Basic
    }
}
