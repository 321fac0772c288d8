namespace ZenviNia.TorraRen.LibrarySection
{
	/// <summary>
	/// Collection of the sections of a section library file, of a given nature.
	/// </summary>
	public class SAPLibrarySections
	{
		public enum Nature
		{
			standard
		}

		internal Nature mNature;

		public SAPLibrarySections(Nature nature)
		{
			mNature = nature;
		}
	}
}
