using System.Collections;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Sparse table of a model's objects, indexed by id. A slot outside the table or never filled
    /// reads as null; writing past the end grows the table. Last is the highest id in use.
    /// </summary>
    public class StructureArray<T> : IEnumerable<T> where T : class
    {
        internal StructureAnalysisModel mModel;
        internal List<T> mItems = new List<T>();
        internal int mLow;

        public StructureArray(StructureAnalysisModel model) : this(model, 0) { }
        public StructureArray(StructureAnalysisModel model, int lowestID)
        {
            mModel = model;
            mLow = lowestID;
        }

        public T this[int id]
        {
            get { return id >= 0 && id < mItems.Count ? mItems[id] : null; }
            set
            {
                if (id < 0)
                    return;
                while (mItems.Count <= id)
                    mItems.Add(null);
                mItems[id] = value;
                if (value == null)
                    while (mItems.Count > 0 && mItems[mItems.Count - 1] == null)
                        mItems.RemoveAt(mItems.Count - 1);
            }
        }

        public int Last { get { return mItems.Count > 0 ? mItems.Count - 1 : 0; } }

        public int Count
        {
            get
            {
                int n = 0;
                foreach (T t in mItems)
                    if (t != null) n++;
                return n;
            }
        }

        /// <summary>
        /// Stores the object in the slot of its own id, replacing what was there, and binds it to
        /// this table's model.
        /// </summary>
        public void Add(T item)
        {
            StructObj so = item as StructObj;
            if (so == null)
                return;
            if (mModel != null && so.m_Model == null)
                so.m_Model = mModel;
            this[so.mId] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < mItems.Count; i++)
                if (mItems[i] != null)
                    yield return mItems[i];
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
