/*
 * Declares a parameter type over Units.Area by closing the generic ggEnumParam base on that
 * enumeration and giving it a fixed ComponentGuid.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.GUI.Canvas;

using GH_IO.Serialization;
using Rhino;
using Rhino.Geometry.Intersect;
using Rhino.Collections;

namespace ZenviNia.GH
{
    public class ParameterAreaUnit : ZenviNia.GH.ggEnumParam<Units.Area>
    {
        /// <summary>
        /// Saved definitions find this parameter by this GUID, so it has to stay unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{2453d731-8949-40c7-aad9-2272181ece7a}"); } }
    }
}
