using System.Collections.Generic;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Member over a surface, bounded by a chain of nodes.
    /// </summary>
    public class StructMember2d : StructMember
    {
        /// <summary>
        /// Chain of nodes in order.
        /// </summary>
        public class NodeList : List<StructNode>
        {
        }
        public class StructMember2dAtts
        {
        }
    }
}
