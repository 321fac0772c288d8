namespace ZenviNia.Ifc
{
	// The sources of the actions of a load group that the model's load pattern types name;
	// NOTDEFINED comes first, so that a source not listed here reads as it.
	public enum IfcActionSourceTypeEnum { NOTDEFINED, DEAD_LOAD_G, EARTHQUAKE_E, WIND_W, WAVE, USERDEFINED }
}
