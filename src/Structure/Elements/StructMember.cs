namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Physical member of the structure, meshed into analysis elements. Holds the kinds of
    /// parameters a member is given.
    /// </summary>
    public class StructMember : StructObj
    {
        public class MemberMeshParams
        {
        }
        public class MemberFireParams
        {
        }
        public class MemberTimeExposureParams
        {
        }
    }
}
