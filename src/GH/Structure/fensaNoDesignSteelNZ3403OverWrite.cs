/*
 * Produces one NZ steel design overwrite from an element, an overwrite kind and a value, for the
 * overwrite list input of the NZ 3404 design component. It outputs nothing unless both element and
 * kind arrive. The element's name comes from a GH_List or a GH_Beam, and the result is a
 * DesignOverWrite wrapped as GH_SAPDesignSteelNZ3404DesignOverWrites.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Drawing;

using ZenviNia.Structure;
using static ZenviNia.Structure.Design.SAPDesignSteelNZ3404;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignSteelNZ3403OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelNZ3403OverWrite() : base(ggGH.mPref + "SteelDesignNZ3403OverWrite", "ggSDNZ3403OW", "Steel Design NZ3403 OverWrite")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design NZ3403 OverWrite", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            // The kind names and the RUCP default are taken from the enum nested in
            // SAPDesignSteelAS4100.DesignOverWrite.
            string[] strs = Enum.GetNames(typeof(SAPDesignSteelAS4100.DesignOverWrite.OverWriteNature));
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)SAPDesignSteelAS4100.DesignOverWrite.OverWriteNature.RUCP);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            // The value defaults to 0 and goes into the overwrite as given.
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            // Without an element or a kind, the method returns without setting the output.
            if (DA.GetData(0, ref goo))
            {
                int i = 0;
                if (DA.GetData(1, ref i))
                {
                    double dVal = 0;
                    // The kind here is the DesignOverWrite reached through the static import of
                    // SAPDesignSteelNZ3404, and RUCP is kept when no other value is assigned.
                    DesignOverWrite.OverWriteNature eOTS = DesignOverWrite.OverWriteNature.RUCP;
                    try { eOTS = (DesignOverWrite.OverWriteNature)i; }
                    catch(Exception) { }
                    DA.GetData(2, ref dVal);
                    // A GH_List element supplies the name and switches bMultiAnalysis on; other
                    // goo is checked as a GH_Beam.
                    GH_List ghList = goo as GH_List;
                    string strName = "";
                    bool bMultiAnalysis = false;
                    if (ghList != null)
                    {
                        bMultiAnalysis = true;
                        strName = ghList.Value.Name;
                    }
                    else
                    {
                        GH_Beam ghm = goo as GH_Beam;
                        if (ghm != null)
                            strName = ghm.Value.Name;
                    }
                    // A null or empty name, whether the element type was unrecognised or it simply
                    // has no name, yields an error and no overwrite.
                    if (string.IsNullOrEmpty(strName))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                    else
                        DA.SetData(0, new GH_SAPDesignSteelNZ3404DesignOverWrites(new DesignOverWrite(strName, eOTS, dVal, bMultiAnalysis)));
                }
            }
        }
        /// <summary>
        /// Grasshopper uses this GUID to reload the component from saved files, so it must stay the
        /// same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{C4D1A9BE-D98C-4190-B18A-F15A732D3274}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
