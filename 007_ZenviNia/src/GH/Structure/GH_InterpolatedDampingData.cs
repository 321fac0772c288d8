/*
 * Wraps an interpolated response-analysis damping data object as Grasshopper goo so it can pass
 * between component parameters. The constructors set Value, and Duplicate relies on the copy
 * constructor.
 */
using System.Collections.Concurrent;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Display;
using System.Windows.Forms;
using Grasshopper.Kernel.Data;
using System.Security.Cryptography;
using daltaRexPenultimate;
using daltaRexAntepenultimate;
using welraDor.Classes.Model;
using GH_IO;

namespace ZenviNia.GH.Structure
{
    public class GH_InterpolatedDampingData : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData>
    {
        //ctors
        public GH_InterpolatedDampingData()
        {
            // A parameterless instance starts with a new, empty payload rather than a null Value.
            Value = new ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData();
        }
        public GH_InterpolatedDampingData(GH_InterpolatedDampingData ba)
        {
            // Takes the other wrapper's Value by plain assignment, with no clone call.
            Value = ba.Value;
        }
        public GH_InterpolatedDampingData(ZenviNia.Structure.SAP.SAPResponseAnalysisInterpolatedData ba)
        {
            Value = ba;
        }
        public override string ToString()
        {
            return "SAPInterpolatedDampingData";
        }

        //overrides
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate()
        {
            // Builds the duplicate through the copy constructor above.
            return new GH_InterpolatedDampingData(this);
        }
        public override bool IsValid
        {
            get
            {
                // Every wrapper reports valid, even one built from a null payload.
                return true;
            }
        }
        public override string TypeDescription
        {
            get
            {
                // Uses the same text as ToString and TypeName.
                return "SAPInterpolatedDampingData";
            }
        }
        public override string TypeName
        {
            get
            {
                return "SAPInterpolatedDampingData";
            }
        }
    }
}
