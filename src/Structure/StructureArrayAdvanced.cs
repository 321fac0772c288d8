using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Table that also finds objects by name and hands out free ids. An id is free when its slot
    /// is empty; released ids become free again.
    /// </summary>
    public class StructureArrayAdvanced<T> : StructureArray<T> where T : class
    {
        private List<T> mEstablished = new List<T>();

        public StructureArrayAdvanced(StructureAnalysisModel model) : base(model, 1) { }
        public StructureArrayAdvanced(StructureAnalysisModel model, int lowestID) : base(model, lowestID) { }

        public T this[string name] { get { return getByName(name); } }

        public T getByName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            foreach (T t in this)
                if ((t as StructObj).mName == name)
                    return t;
            return null;
        }

        /// <summary>
        /// First free id at or above start (and never below the table's lowest id).
        /// </summary>
        public int getFreeCyc(int start)
        {
            int id = Math.Max(start, mLow);
            while (this[id] != null)
                id++;
            return id;
        }
        public int getFreeIndex(int start) { return getFreeCyc(start); }
        public int allocateID(int start) { return getFreeCyc(start); }
        public int nextIndex(int start) { return getFreeCyc(start); }

        /// <summary>
        /// With alloc false the object at id is released and its slot freed; with alloc true the
        /// slot is taken by a new empty object when it is free.
        /// </summary>
        public void allocate(int id, bool alloc)
        {
            if (!alloc)
                this[id] = null;
            else if (this[id] == null)
                establishByID(id);
        }
        public void deAllocateID(int id, bool alloc) { allocate(id, alloc); }

        /// <summary>
        /// The object at id; when the slot is empty, item (or a new object) is stored there.
        /// </summary>
        public T establishByID(int id, T item = null)
        {
            T t = this[id];
            if (t != null)
                return t;
            if (item == null)
                item = (T)Activator.CreateInstance(typeof(T), true);
            (item as StructObj).mId = id;
            Add(item);
            return item;
        }

        /// <summary>
        /// The object of that name; when there is none, a new one is made under a free id and
        /// kept as established until finalizeEstablished.
        /// </summary>
        public T establishByName(string name)
        {
            T t = getByName(name);
            if (t != null)
                return t;
            t = (T)Activator.CreateInstance(typeof(T), true);
            StructObj so = t as StructObj;
            so.mId = getFreeCyc(1);
            so.mName = name;
            so.Status = StructObj.STATUS.UNDEFINED;
            Add(t);
            mEstablished.Add(t);
            return t;
        }
        /// <summary>
        /// Objects established by name whose definition was never read (status still undefined)
        /// are removed again.
        /// </summary>
        public void finalizeEstablished()
        {
            foreach (T t in mEstablished)
            {
                StructObj so = t as StructObj;
                if (so.Status == StructObj.STATUS.UNDEFINED && this[so.mId] == t)
                    this[so.mId] = null;
            }
            mEstablished.Clear();
        }

        /// <summary>
        /// Drops the empty slots at the end of the table once loading is done.
        /// </summary>
        public void compact()
        {
            mItems.TrimExcess();
        }

        /// <summary>
        /// Colour code (0xBBGGRR) for the next item loaded after one coloured c: the hue turns on
        /// by the golden angle, so neighbouring items get distinct colours.
        /// </summary>
        public int nextColor(int c)
        {
            System.Drawing.Color col = System.Drawing.Color.FromArgb(c & 0xFF, (c >> 8) & 0xFF, (c >> 16) & 0xFF);
            double h = (col.GetHue() + 137.508) % 360, x = 1 - Math.Abs(h / 60 % 2 - 1);
            double[] rgb = h < 60 ? new[] { 1, x, 0 } : h < 120 ? new[] { x, 1, 0 } : h < 180 ? new[] { 0, 1, x } : h < 240 ? new[] { 0, x, 1 } : h < 300 ? new[] { x, 0, 1 } : new[] { 1, 0, x };
            return (int)(rgb[0] * 255) | ((int)(rgb[1] * 255) << 8) | ((int)(rgb[2] * 255) << 16);
        }
    }
}
