using System;

namespace ZenviNia.STEP
{
	// Three values in x, y, z order.
	[Serializable]
	public class Triple<T>
	{
		public T X, Y, Z;
		public Triple(T x, T y, T z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}
}
