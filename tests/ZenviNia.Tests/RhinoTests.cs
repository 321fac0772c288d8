using System.IO;
using Rhino;
using Rhino.FileIO;
using Rhino.PlugIns;
using Xunit;

namespace ZenviNia.Tests
{
	public class RhinoTests
	{
		static PlugIn sPlugIn;

		// Part 005's plug-in class: 004's ggPlugin cannot load here, its id is a hidden string.
		static PlugIn Load()
		{
			if (sPlugIn == null)
			{
				sPlugIn = PlugIn.LoadPlugIn(typeof(ggPluginAssembly), out string error);
				Assert.True(sPlugIn != null, error);
			}
			return sPlugIn;
		}

		[Fact]
		public void ThePluginWithTheHiddenIdCannotLoad()
		{
			Assert.Null(PlugIn.LoadPlugIn(typeof(ggPlugin), out string error));
			Assert.Contains("TypeInitialization", error);
		}

		[Fact]
		public void VersionAndSaveSettingsCommandsRunByName()
		{
			Load();
			Assert.True(RhinoApp.RunScript("fensaNoVersion", false));
			File.Delete(GGRhinoUtil.SettingsPath);
			Assert.True(RhinoApp.RunScript("fensaNoSaveSettings", false));
			Assert.True(File.Exists(GGRhinoUtil.SettingsPath));
		}

		[Fact]
		public void LicenceCommandsAskRhinoAndGetNothing()
		{
			Load();
			Assert.False(RhinoApp.RunScript("fensaNoZZLicenseRequest", false));
			Assert.False(RhinoApp.RunScript("fensaNoZZLicenseUpdate", false));
		}

		[Fact]
		public void TheDocumentKeepsTheOpenedModelPath()
		{
			Load();
			GGRhinoUtil.Instance.ReadDocument("<ggRhino ModelPath=\"frame.s2k\" />");
			var path = Path.Combine(Path.GetTempPath(), "zenvinia-hooks.3dm");
			RhinoDoc.ActiveDoc.Write3dmFile(path, new FileWriteOptions());
			GGRhinoUtil.Instance.ReadDocument("<ggRhino />");
			RhinoDoc.Open(path);
			Assert.Contains("frame.s2k", GGRhinoUtil.Instance.writeDoc());
		}
	}
}
