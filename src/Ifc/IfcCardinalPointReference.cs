namespace ZenviNia.Ifc
{
	// The IFC cardinal point numbers; DEFAULT is none given.
	public enum IfcCardinalPointReference { DEFAULT = 0, BOTLEFT = 1, BOTMID = 2, BOTRIGHT = 3, MIDLEFT = 4, MID = 5, MIDRIGHT = 6, TOPLEFT = 7, TOPMID = 8, TOPRIGHT = 9, CENTROID = 10, SHEARCENT = 15 }
}
