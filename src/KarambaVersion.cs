namespace ZenviNia
{
    // The names follow the Karamba version text with '.' and ' ' as '_', as detection parses them.
    public enum KarambaVersion { None, v1_12_p1, v1_13, v1_14, v1_15, v2_1, v2_2, v3_0, v3_3 }
}
