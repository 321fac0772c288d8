using Xunit;

namespace ZenviNia.Tests
{
	public class PluginIdentityTests
	{
		[Fact]
		public void CommandNamesCarryThePrefix()
		{
			// The licence and support command names are built from strCmdPref by static initialisers.
			Assert.Equal("fensaNoZZLicenseRequest", ggPluginBasic.mLicRequest);
			Assert.Equal("fensaNoZZSupportRequest", ggPluginBasic.mSupportRequest);
		}
	}
}
