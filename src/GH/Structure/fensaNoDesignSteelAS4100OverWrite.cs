/*
 * Produces one AS 4100 design overwrite from an element, an overwrite kind and a numeric value.
 * SolveInstance returns nothing unless both the element and the kind yield data. It takes the
 * element's name from a GH_List or a GH_Beam and outputs a DesignOverWrite wrapped for the
 * overwrite list input of the AS 4100 design component.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Drawing;

using ZenviNia.Structure;
using static ZenviNia.Structure.Design.SAPDesignSteelAS4100;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignSteelAS4100OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelAS4100OverWrite() : base(ggGH.mPref + "SteelDesignAS4100OverWrite", "ggSDAS4100OW", "Steel Design AS4100 OverWrite")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design AS4100 OverWrite", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The element is generic so that either a list or a beam can be connected; other types
            // are rejected in SolveInstance.
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            string[] strs = Enum.GetNames(typeof(DesignOverWrite.OverWriteNature));
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)DesignOverWrite.OverWriteNature.RUCP);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            // Value defaults to 0 and is passed through unchanged to the overwrite.
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            // If the element or the overwrite kind yields no data, the component sets no output.
            if (DA.GetData(0, ref goo))
            {
                int i = 0;
                if (DA.GetData(1, ref i))
                {
                    double dVal = 0;
                    DesignOverWrite.OverWriteNature eOTS = DesignOverWrite.OverWriteNature.RUCP;
                    try { eOTS = (DesignOverWrite.OverWriteNature)i; }
                    catch(Exception) { }
                    DA.GetData(2, ref dVal);
                    // A GH_List supplies the name from its Value and marks the overwrite as
                    // applying to multiple analyses; any other goo is tried as a GH_Beam.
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
                    // Unrecognised goo, or a list or beam with a null or empty name, ends here
                    // with an error and no output. The name is the only element identity the
                    // overwrite carries.
                    if (string.IsNullOrEmpty(strName))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                    else
                        DA.SetData(0, new GH_SAPDesignSteelAS4100DesignOverWrites(new DesignOverWrite(strName, eOTS, dVal, bMultiAnalysis)));
                }
            }
        }
        /// <summary>
        /// Saved definitions locate this component by its GUID, so the value must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{6BF6A8B0-174D-4362-B168-DF8DCF183665}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
