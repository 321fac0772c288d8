/*
 * Declares two Grasshopper parameter types built on the generic enum parameter base. One holds
 * StructLoadCase.TYPE values and the other StructLoadCaseCombination.Type values, and each is
 * identified by its own fixed GUID.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class ParamLoadCaseType : ggEnumParam<StructLoadCase.TYPE>
    {
        /// <summary>
        /// Passes LOADTYPE to the base as both the name and the nickname.
        /// </summary>
        public ParamLoadCaseType()
          : base("LOADTYPE", "LOADTYPE")
        { }
        /// <summary>
        /// Unique identifier of the parameter.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{56B44DD3-79A2-4fea-A323-8B1187164D01}"); } }
    }
    public class ParamLoadComboType : ggEnumParam<StructLoadCaseCombination.Type>
    {
        /// <summary>
        /// Uses whatever name and nickname the base's parameterless constructor supplies.
        /// </summary>
        public ParamLoadComboType()
          : base()
        { }
        /// <summary>
        /// Unique identifier of the parameter.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{5FEBA32F-BB9F-4848-B571-D2B19182297C}"); } }
    }
}
