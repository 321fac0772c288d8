/*
 * Common root for rooted entities. A new instance gets a fresh 22-character GlobalId and the
 * factory's owner history. Every subclass writes and reads these four attributes first, before its
 * own, and EncodeGuid packs the 16 GUID bytes into characters of the 64-symbol alphabet.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcRoot : BaseClassIfc
	{
		public enum RepresentationOptions { Default, Tessellated }
		/// <summary>
		/// An index from 0 to 63 picks the character for one 6-bit value.
		/// </summary>
		private const string mBase64 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";
		internal string mGlobalId = "";
		internal IfcOwnerHistory mOwnerHistory = null;
		internal string mName = null, mDescription = null;
		public string Name { get { return mName; } set { mName = value; } }
		public string Description { get { return mDescription; } set { mDescription = value; } }
		/// <summary>
		/// Parameterless construction leaves GlobalId empty for ParseStepFaces to fill.
		/// </summary>
		protected IfcRoot() : base() { }
		protected IfcRoot(DatabaseIfc db) : base(db)
		{
			mGlobalId = EncodeGuid(Guid.NewGuid());
			mOwnerHistory = db.Factory.OwnerHistory;
		}

		// 128 bits as 22 characters: the first byte in 2, then five groups of 3 bytes in 4 each.
		internal static string EncodeGuid(Guid guid)
		{
			// Bytes are taken from the 32 hex digits in textual order, not from Guid.ToByteArray.
			byte[] b = Enumerable.Range(0, 16).Select(i => Convert.ToByte(guid.ToString("N").Substring(2 * i, 2), 16)).ToArray();
			char[] c = new char[22];
			for (int g = 0, pos = 0; g < 6; g++)
			{
				// Group 0 is byte 0, and group g of 1 or more covers bytes 1+3(g-1) to 3g, so
				// group 5 ends at byte 15.
				int len = g == 0 ? 1 : 3, n = 0, start = g == 0 ? 0 : 1 + 3 * (g - 1);
				for (int i = 0; i < len; i++)
					n = (n << 8) | b[start + i];
				int chars = g == 0 ? 2 : 4;
				// Fills the rightmost slot first from the low 6 bits. For example, with byte 0 at
				// 255, c[1] gets index 63 and c[0] gets index 3, so the first character only uses
				// indexes 0 to 3.
				for (int i = chars - 1; i >= 0; i--, n >>= 6)
					c[pos + i] = mBase64[n & 63];
				pos += chars;
			}
			return new string(c);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The GlobalId is quoted directly, since the alphabet has no quote character.
			return "'" + mGlobalId + "'," + ParserSTEP.LinkToString(mOwnerHistory) + "," + ParserSTEP.StringToString(mName) + "," + ParserSTEP.StringToString(mDescription);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mGlobalId = ParserSTEP.StripString(strDef, ref ipos, len);
			mOwnerHistory = ParseLink<IfcOwnerHistory>(strDef, ref ipos, len);
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			mDescription = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
