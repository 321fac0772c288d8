/*
 * Sets up this Grasshopper add-on when it loads. PriorityLoad registers the component category's
 * short name and symbol, and subscribes a shared event handler to documents being added and
 * removed. It then checks that the companion Rhino plug-in with the known ID is loaded, and aborts
 * loading if it is not. The constructor stores the instance in a static property so other code can
 * reach the handler and flags. The banner class supplies the icon, description, name and version,
 * taking name and version from ggAssembly.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.Kernel;

using Rhino;
using Rhino.PlugIns;
using Rhino.Geometry;


namespace ZenviNia.GH
{
    public class ggGHAssembly : Grasshopper.Kernel.GH_AssemblyPriority
    {
        internal ggGHEventHandler mEventHandler = new ggGHEventHandler();
        internal bool mInsideRevit = false;
        internal bool isLoaded = false;

        public static ggGHAssembly Instance { get; private set; }
        public ggGHAssembly()
        {
            Instance = this;
        }
        public override Grasshopper.Kernel.GH_LoadingInstruction PriorityLoad()
        {
            // The isLoaded guard makes repeated calls return Proceed at once, so the category
            // names and document event subscriptions are registered only once.
            if (isLoaded)
                return GH_LoadingInstruction.Proceed;
            isLoaded = true;
            try
            {
                Grasshopper.Kernel.GH_ComponentServer server = Grasshopper.Instances.ComponentServer;
                server.AddCategoryShortName(ggGH.mGHCat, ggGH.mGHCatShortName);
                server.AddCategorySymbolName(ggGH.mGHCat, 'A');
                Grasshopper.Kernel.GH_DocumentServer docserver = Grasshopper.Instances.DocumentServer;
                if (docserver != null)
                {
                    docserver.DocumentAdded += mEventHandler.OnDocumentAdded;
                    docserver.DocumentRemoved += mEventHandler.OnDocumentRemoved;
                }

                Guid id = ggPluginBasic.mPlugInID;
                PlugIn.GetInstalledPlugInFolders();
                PlugInInfo pinf = PlugIn.GetPlugInInfo(id);
                // A null info means the plug-in ID is unknown to Rhino. In that case, or when the
                // plug-in exists but is not loaded, this assembly's loading is aborted.
                if (pinf == null || !pinf.IsLoaded)
                {
                    // In headless Rhino there is no one to see a dialog, so the message is
                    // skipped, but loading still aborts.
                    if (!RhinoApp.IsRunningHeadless)
                    {
                        // Assembly.Location can be an empty string, so the folder falls back to
                        // empty text; it is only appended to the printed message, not shown in the
                        // dialog.
                        string lmsg = (string.IsNullOrEmpty(GetType().Assembly.Location) ? "" : Path.GetDirectoryName(GetType().Assembly.Location));
                        string message = "XX Rhino Plugin related to " + ggAssembly.mName + " not loaded, check load protection in Rhino plugin options or contact support@vendor.example";
                        ggBasic.printMessage(message + " " + lmsg);
                        MessageBox.Show(message);
                    }
                    return GH_LoadingInstruction.Abort;
                }
                return GH_LoadingInstruction.Proceed;
            }
            catch (Exception ex)
            { MessageBox.Show("Error in establishing " + ggAssembly.mName + ", please contact Sam.  " + ex.Message + " " + ex.StackTrace); }
            // Reached only when setup threw, so an exception also aborts loading.
            return GH_LoadingInstruction.Abort;
        }
    } 
    public class sdrGHBanner : Grasshopper.Kernel.GH_AssemblyInfo
    {
        public override System.Drawing.Bitmap Icon
        {
            get
            {
                return Properties.Resources.open_24x24;
            }
        }
        public override string Description
        {
            get
            {
                return "Components to generate SAP2000 Structural Analysis Data";
            }
        }
        public override string Name => ggAssembly.mName;
        public override string Version => ggAssembly.Version;

        public override string AssemblyVersion => ggAssembly.Version;

        public override string AuthorContact => "support@vendor.example";

        public override string AuthorName => "Sample Engineering Ltd";
    }
}
