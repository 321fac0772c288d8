/*
 * Abstract base that decides where derived Grasshopper components appear: each subclass passes its
 * name, abbreviation and description, and the constructor files it under the shared category and
 * the shared subcategory with AttElementFrame appended.
 */
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.GUI;
using Rhino.Commands;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Special;
using System.Windows.Forms;
using GH_IO.Serialization;
using ZenviNia.Structure;
using ggStr = ZenviNia.Structure;

namespace ZenviNia.GH
{
    public abstract class ggGHCompStructureAttributeCurve : ggGHComp
    {
        protected ggGHCompStructureAttributeCurve(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription, ggGH.mGHCat, ggGH.mGHSubCat + "AttElementFrame") { }
    }
}
