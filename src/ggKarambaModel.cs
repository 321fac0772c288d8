using System.Collections.Generic;

namespace ZenviNia
{
    // The Karamba objects read from a model, in the order of the import components' outputs.
    public class ggKarambaModel
    {
        public List<object> mPoints = new List<object>();
        public List<object> mElements = new List<object>();
        public List<object> mSupports = new List<object>();
        public List<object> mLoads = new List<object>();
        public List<object> mSections = new List<object>();
        public List<object> mMaterials = new List<object>();
        public List<object> mJoints = new List<object>();
    }
}
