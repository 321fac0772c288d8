using System;
using System.Reflection;

namespace ZenviNia.Structure
{
    /// <summary>
    /// How a model is drawn into and imported from the document.
    /// </summary>
    public class StructDocOptions
    {
        internal bool optDrawCL = true, optDrawCLon3dLayer, optDraw2DCL, optDraw3D, optDraw3DbyLayer, optDrawNodes = true, optDrawDummyNodes, optDrawDummy, optDrawUnused;
        internal bool optDrawLines = true, optDrawArea = true, optDrawMeshElements, optExtrude2d, optExtrudeArea, optContourLayers, optSimpleProfiles;
        internal bool optDeleteExisting = true, optMultipleModel;
        internal double pointTol = 0.001, dNodeTol = 0.001;

        public StructDocOptions() { }
        /// <summary>
        /// Defaults changed by settings text of "name=value" items separated by ';', e.g.
        /// "optDraw3D=true;pointTol=0.01". Unknown names are ignored.
        /// </summary>
        public StructDocOptions(string settings) : this()
        {
            foreach (string item in settings.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = item.Split('=');
                FieldInfo f = kv.Length == 2 ? GetType().GetField(kv[0].Trim(), BindingFlags.Instance | BindingFlags.NonPublic) : null;
                if (f != null)
                    f.SetValue(this, Convert.ChangeType(kv[1].Trim(), f.FieldType, ggBasic.ni));
            }
        }
    }
}
