/*
 * Produces one CSA design overwrite from an element, an overwrite kind and a value, for the
 * overwrite list input of a CSA steel design. SolveInstance needs both element and kind data
 * before it does anything. It then reads the element's name from either a GH_List or a GH_Beam and
 * emits the DesignOverWrite wrapped as GH_SAPDesignSteelCSADesignOverWrites.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System.Drawing;

using ZenviNia.Structure;
using static ZenviNia.Structure.Design.SAPDesignSteelCSA;
using ZenviNia.Structure.Design;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignSteelCSAOverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelCSAOverWrite() : base(ggGH.mPref + "SteelDesignCSAOverWrite", "ggSDCSAOW", "Steel Design CSA OverWrite")
        { }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design CSA OverWrite", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Generic access lets both list and beam elements connect; anything else ends in an
            // error.
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            string[] strs = Enum.GetNames(typeof(DesignOverWrite.OverWriteNature));
            // RUCP is both the default shown on the input and the starting value in SolveInstance.
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)DesignOverWrite.OverWriteNature.RUCP);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            // No element or no overwrite kind leaves the output unset; the value input falls back
            // to 0.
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
                    // A list element sets bMultiAnalysis and provides its name; otherwise the goo
                    // is tested as a beam.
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
                    // An empty name covers both an unrecognised type and a recognised element
                    // without a name, and either case produces an error instead of an overwrite,
                    // since the name is the only element identity passed to the DesignOverWrite
                    // constructor.
                    if (string.IsNullOrEmpty(strName))
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                    else
                        DA.SetData(0, new GH_SAPDesignSteelCSADesignOverWrites(new DesignOverWrite(strName, eOTS, dVal, bMultiAnalysis)));
                }
            }
        }
        /// <summary>
        /// The GUID ties saved definitions to this component and must remain unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{1C245C51-A0DF-414F-B21C-B8AA55DDCA0E}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
