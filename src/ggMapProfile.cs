/*
 * A hidden Grasshopper component and a goo wrapper for pairing a profile name used in an
 * application with an IFC profile. The component reads a name and a profile string in
 * SolveInstance, and any exception there is reported on the canvas as an error with its stack
 * trace. ProfileMap holds the name and an IfcProfileDef. GH_ProfileMap wraps it as Grasshopper
 * data, with no casts and a "name : profile" display string.
 */
using System;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;


using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Ifc;

namespace ZenviNia
{
    /// <summary>
    /// Its name is built from the shared ggGH prefix, and its hidden exposure keeps it off the
    /// toolbar.
    /// </summary>
    public class ggMapProfile : GH_Component
    {
        public override Guid ComponentGuid
        {
            get { return new Guid("8422D199-F882-4F43-ADD3-E8EBDBC7C913"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.logo_ifc24x24; }
        }
        public ggMapProfile()
          : base(ggGH.mPref + "MapProfile", "ggMP", "Map a profile to an IFC profile", ggGH.mGHCat, ggGH.mGHSubCat)
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of Profile in Application", GH_ParamAccess.item);
            pManager.AddTextParameter("Profile", "P", "Profile to Adopt, IFC string or name", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Map", "M", "Profile Map", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                string appName = "", profile = "";
                // The profile input is only read once a name was obtained; GetData returns false
                // when no item is available.
                if (DA.GetData(0, ref appName))
                    DA.GetData(1, ref profile);
            }
            catch (Exception ex)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + ex.StackTrace);
            }
        }
    }
    /// <summary>
    /// Plain holder: a null Profile means no IFC profile has been assigned to Name.
    /// </summary>
    public class ProfileMap
    {
        public IfcProfileDef Profile = null;
        public string Name = "";
        public ProfileMap() { }
    }
    public class GH_ProfileMap : Grasshopper.Kernel.Types.GH_Goo<ProfileMap>
    {
        public GH_ProfileMap() : base(new ProfileMap()) { }
        public GH_ProfileMap(ProfileMap a) : base(a) { }
        /// <summary>
        /// Passes the same ProfileMap object to the new wrapper, so Duplicate shares the underlying
        /// map rather than copying it.
        /// </summary>
        public GH_ProfileMap(GH_ProfileMap a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            // Every cast target is refused, so downstream components cannot convert this data to
            // other types.
            target = default(T);
            return false;
        }
        public override string ToString()
        {
            // With Name "Beam" and no profile this gives "Beam : ".
            return Value.Name + " : " + (Value.Profile == null ? "" : Value.Profile.ToString());
        }
        public override IGH_Goo Duplicate() { return new GH_ProfileMap(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Profile Map"; } }
        public override string TypeName { get { return "ProfileMap"; } }
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return false; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }

    }
}
