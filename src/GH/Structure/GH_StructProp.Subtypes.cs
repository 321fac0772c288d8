/*
 * Wraps two kinds of structural property, section properties and section-designer shapes, as
 * Grasshopper goo that can be written by its text, cast to its own type and converted to numbers
 * through IConvertible. The integer and floating conversions return the property's ID, so Convert
 * methods applied to the goo yield that ID. The cable and tendon classes only add constructors;
 * their runtime type is what Duplicate keeps.
 */
using System;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
   internal class GH_StructPropSec : GH_StructProp, IConvertible
   {
      internal GH_StructPropSec(StructPropSec p) : base(p)
      { }
      public GH_StructPropSec()
      {
         Value = null;
      }
      internal GH_StructPropSec(GH_StructPropSec r)
      {
         Value = r.Value;
      }

      /// <summary>
      /// Checks the runtime type so a copy of a cable or tendon wrapper stays a cable or tendon,
      /// casting Value to StructPropSec for those two.
      /// </summary>
      public override IGH_Goo Duplicate()
      {
         if (this is GH_StructPropSecCable)
            return new GH_StructPropSecCable((StructPropSec)Value);
         if (this is GH_StructPropSecTendon)
            return new GH_StructPropSecTendon((StructPropSec)Value);
         return new GH_StructPropSec(this);
      }

      public override string TypeDescription
      { get { return "Structural Section Property"; } }
      public override string TypeName
      { get { return "StructPropSec"; } }
      /// <summary>
      /// Stores the ToString text under SectionProp in a ReferenceData chunk and reports success.
      /// </summary>
      public override bool Write(GH_IO.Serialization.GH_IWriter writer)
      {
         writer.CreateChunk("ReferenceData").SetString("SectionProp", ToString());
         return true;
      }

      /// <summary>
      /// Matches only the exact type GH_StructPropSec; a request for a subclass or a base type goes
      /// to the base CastTo with target already reset to default(T).
      /// </summary>
      public override bool CastTo<T>(ref T target)
      {
         target = default(T);
         if (typeof(T) == typeof(GH_StructPropSec))
         {
            object ip = this;
            target = (T)ip;
            return true;
         }
         return base.CastTo(ref target);
      }
      #region system.iconvertible
      /// <summary>
      /// Reports Int32 to callers that check the type code before converting.
      /// </summary>
      TypeCode IConvertible.GetTypeCode()
      {
         return TypeCode.Int32;
      }
      bool IConvertible.ToBoolean(IFormatProvider provider)
      {
         return false;
      }
      byte IConvertible.ToByte(IFormatProvider provider)
      { return 0; }
      char IConvertible.ToChar(IFormatProvider provider)
      { return 'a'; }
      DateTime IConvertible.ToDateTime(IFormatProvider provider)
      { return DateTime.Now; }
      Decimal IConvertible.ToDecimal(IFormatProvider provider)
      { throw new NotImplementedException(); }
      /// <summary>
      /// These numeric conversions return Value.ID and throw NullReferenceException when Value is
      /// null, as the parameterless constructor leaves it.
      /// </summary>
      double IConvertible.ToDouble(IFormatProvider provider)
      { return Value.ID; }
      /// <summary>
      /// The short cast keeps the low 16 bits in an unchecked context, so ID 70000 becomes 4464.
      /// </summary>
      short IConvertible.ToInt16(IFormatProvider provider)
      { return (short)Value.ID; }
      int IConvertible.ToInt32(IFormatProvider provider)
      { return Value.ID; }
      long IConvertible.ToInt64(IFormatProvider provider)
      { return Value.ID; }
      /// <summary>
      /// This and the remaining conversions throw NotImplementedException.
      /// </summary>
      sbyte IConvertible.ToSByte(IFormatProvider provider)
      { throw new NotImplementedException(); }
      float IConvertible.ToSingle(IFormatProvider provider)
      { throw new NotImplementedException(); }
      string IConvertible.ToString(IFormatProvider provider)
      { throw new NotImplementedException(); }
      object IConvertible.ToType(Type conversionType, IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt16 IConvertible.ToUInt16(IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt32 IConvertible.ToUInt32(IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt64 IConvertible.ToUInt64(IFormatProvider provider)
      { throw new NotImplementedException(); }
      #endregion

   }
   /// <summary>
   /// Follows the same pattern as GH_StructPropSec for a section-designer shape, with its own
   /// exact-type cast and write key.
   /// </summary>
   internal class GH_StructPropShape : GH_StructProp, IConvertible
   {
      internal GH_StructPropShape(SAPSectDesignerShape p) : base(p)
      { }
      public GH_StructPropShape()
      {
         Value = null;
      }
      internal GH_StructPropShape(GH_StructPropShape r)
      {
         Value = r.Value;
      }

      public override IGH_Goo Duplicate()
      {
         return new GH_StructPropShape(this);
      }

      public override string TypeDescription
      { get { return "Section Designer Shape Property"; } }
      public override string TypeName
      { get { return "SectDesignerShapeProp"; } }
      /// <summary>
      /// Stores the ToString text under ShapeProp in a ReferenceData chunk and reports success.
      /// </summary>
      public override bool Write(GH_IO.Serialization.GH_IWriter writer)
      {
         writer.CreateChunk("ReferenceData").SetString("ShapeProp", ToString());
         return true;
      }

      /// <summary>
      /// Only the exact type GH_StructPropShape is answered here; other targets go to the base
      /// CastTo.
      /// </summary>
      public override bool CastTo<T>(ref T target)
      {
         target = default(T);
         if (typeof(T) == typeof(GH_StructPropShape))
         {
            object ip = this;
            target = (T)ip;
            return true;
         }
         return base.CastTo(ref target);
      }
      #region system.iconvertible
      TypeCode IConvertible.GetTypeCode()
      {
         return TypeCode.Int32;
      }
      bool IConvertible.ToBoolean(IFormatProvider provider)
      {
         return false;
      }
      byte IConvertible.ToByte(IFormatProvider provider)
      { return 0; }
      char IConvertible.ToChar(IFormatProvider provider)
      { return 'a'; }
      DateTime IConvertible.ToDateTime(IFormatProvider provider)
      { return DateTime.Now; }
      Decimal IConvertible.ToDecimal(IFormatProvider provider)
      { throw new NotImplementedException(); }
      double IConvertible.ToDouble(IFormatProvider provider)
      { return Value.ID; }
      /// <summary>
      /// Narrows the ID to 16 bits the same way as the section property's ToInt16.
      /// </summary>
      short IConvertible.ToInt16(IFormatProvider provider)
      { return (short)Value.ID; }
      int IConvertible.ToInt32(IFormatProvider provider)
      { return Value.ID; }
      long IConvertible.ToInt64(IFormatProvider provider)
      { return Value.ID; }
      sbyte IConvertible.ToSByte(IFormatProvider provider)
      { throw new NotImplementedException(); }
      float IConvertible.ToSingle(IFormatProvider provider)
      { throw new NotImplementedException(); }
      string IConvertible.ToString(IFormatProvider provider)
      { throw new NotImplementedException(); }
      object IConvertible.ToType(Type conversionType, IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt16 IConvertible.ToUInt16(IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt32 IConvertible.ToUInt32(IFormatProvider provider)
      { throw new NotImplementedException(); }
      UInt64 IConvertible.ToUInt64(IFormatProvider provider)
      { throw new NotImplementedException(); }
      #endregion

   }
   /// <summary>
   /// Adds no members; the distinct type lets GH_StructPropSec.Duplicate keep a cable wrapper as a
   /// cable.
   /// </summary>
   internal class GH_StructPropSecCable : GH_StructPropSec
   {
      internal GH_StructPropSecCable(StructPropSec sp) : base(sp)
      { }
   }
   /// <summary>
   /// Adds no members; the distinct type lets GH_StructPropSec.Duplicate keep a tendon wrapper as a
   /// tendon.
   /// </summary>
   internal class GH_StructPropSecTendon : GH_StructPropSec
   {
      internal GH_StructPropSecTendon(StructPropSec sp) : base(sp)
      { }
   }
}
