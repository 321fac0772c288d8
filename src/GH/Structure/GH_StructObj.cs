/*
 * Carries a structural object through Grasshopper, exposing its ID as an integer for casts and its
 * text, or failing that its Name, for display. A null Value is allowed and makes the wrapper
 * invalid. Saving writes only the display text, and loading reports failure.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System;

namespace ZenviNia.GH.Structure
{
    public class GH_StructObj : GH_Goo<StructObj>
    {
        /// <summary>
        /// Leaves Value null, so IsValid is false until a value is assigned.
        /// </summary>
        public GH_StructObj()
        {
            Value = null;
        }
        internal GH_StructObj(StructObj restr)
        {
            Value = restr;
        }
        internal GH_StructObj(GH_StructObj r)
        {
            Value = r.Value;
        }

        /// <summary>
        /// The checks run in order against the GH_TypeLib type handles, and the first one T is
        /// assignable from returns the ID. Each branch reads Value.ID, so it expects a non-null
        /// Value.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object o = new GH_Integer(Value.ID);
                target = (T)o;
                return true;
            }
            else if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int16))
            {
                object o = Value.ID;
                target = (T)o;
                return true;
            }
            else if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object o = Value.ID;
                target = (T)o;
                return true;
            }
            else if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int64))
            {
                object o = Value.ID;
                target = (T)o;
                return true;
            }

            // No integer target matched, so the cast fails with target at its default.
            target = default(T);
            return false;
        }

        /// <summary>
        /// Returns an empty string for a null Value. If the object's own text is null or empty, it
        /// falls back to its Name when that is set.
        /// </summary>
        public override string ToString()
        {
            if (Value == null)
                return "";
            string txt = Value.ToString();
            if (String.IsNullOrEmpty(txt) && !String.IsNullOrEmpty(Value.Name))
                return Value.Name;
            // Tabs become three spaces; for example, "Beam\tB1" is shown as "Beam   B1".
            return txt.Replace("\t", "   ");
        }

        public override IGH_Goo Duplicate()
        {
            return new GH_StructObj(this);
        }

        public override bool IsValid
        {
            get
            {
                if (Value != null)
                    return true;
                return false;
            }
        }

        public override string TypeDescription
        {
            get { return "Structural Object"; }
        }

        public override string TypeName
        {
            get { return "StrObj"; }
        }

        /// <summary>
        /// Read always reports failure, so the text written below is not turned back into an
        /// object.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only the display text is stored, under the "SectionObj" key of a "ReferenceData"
            // chunk.
            writer.CreateChunk("ReferenceData").SetString("SectionObj", ToString());
            return true;
        }
    }
}
