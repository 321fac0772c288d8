/*
 * Runs the plug-in's commands by name through RhinoApp.RunScript and its hooks through opening and
 * writing Rhino documents. Each test first calls Host.PlugIn. ModelFile writes a small model file
 * through the SAP2000v1 API for the import tests. Tests that change the document's units or the
 * console put them back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.FileIO;
using SAP2000v1;
using Xunit;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	/// <summary>
	/// The commands and hooks of part 005's plug-in, run by name and through documents as Rhino does.
	/// </summary>
	public class RhinoCommandTests
	{
		// A model file in the analysis program's (stand-in) form: one frame between two points.
		static string ModelFile(string name)
		{
			// Starts the program in N, m, C units on a blank model and adds points (0,0,0) and
			// (5,0,3) in metres with a frame between them. It saves under the temporary folder,
			// asserts that Save returned 0, and exits without saving again.
			cOAPI sap = new Helper().CreateObject("");
			sap.ApplicationStart(eUnits.N_m_C, false, "");
			sap.SapModel.File.NewBlank();
			string p1 = "", p2 = "";
			sap.SapModel.PointObj.AddCartesian(0, 0, 0, ref p1, "", "Global", false, 0);
			sap.SapModel.PointObj.AddCartesian(5, 0, 3, ref p2, "", "Global", false, 0);
			string frame = "";
			sap.SapModel.FrameObj.AddByPoint(p1, p2, ref frame, "", "");
			string path = Path.Combine(Path.GetTempPath(), name);
			Assert.Equal(0, sap.SapModel.File.Save(path));
			sap.ApplicationExit(false);
			return path;
		}

		[Fact]
		public void VersionAndSaveSettingsCommandsRunByName()
		{
			Host.PlugIn();
			// RunScript returns true when the command succeeds.
			Assert.True(RhinoApp.RunScript("fensaNoVersion", false));
			// Deleting the settings file first makes its existence afterwards proof that the
			// command wrote it.
			File.Delete(GGRhinoUtil.SettingsPath);
			Assert.True(RhinoApp.RunScript("fensaNoSaveSettings", false));
			Assert.True(File.Exists(GGRhinoUtil.SettingsPath));
		}

		[Fact]
		public void LicenceCommandsAskRhinoAndGetNothing()
		{
			Host.PlugIn();
			Assert.False(RhinoApp.RunScript("fensaNoZZLicenseRequest", false));
			Assert.False(RhinoApp.RunScript("fensaNoZZLicenseUpdate", false));
		}

		[Fact]
		public void TheDocumentKeepsTheOpenedModelPath()
		{
			Host.PlugIn();
			// Sets the model path, writes the 3dm, then clears the setting, so only reopening the
			// file can bring the path back.
			GGRhinoUtil.Instance.ReadDocument("<ggRhino ModelPath=\"frame.s2k\" />");
			var path = Path.Combine(Path.GetTempPath(), "zenvinia-hooks.3dm");
			RhinoDoc.ActiveDoc.Write3dmFile(path, new FileWriteOptions());
			GGRhinoUtil.Instance.ReadDocument("<ggRhino />");
			RhinoDoc.Open(path);
			Assert.Contains("frame.s2k", GGRhinoUtil.Instance.writeDoc());
		}

		[Fact]
		public void DisableEventWatcherStopsFollowingTheDocumentUnits()
		{
			Host.PlugIn();
			var doc = RhinoDoc.ActiveDoc;
			try
			{
				GGRhinoUtil.Instance.EventWatcher.setWatching(true);
				doc.ModelUnitSystem = UnitSystem.Inches;
				// With watching on, switching to inches sets the scale from the document to 0.0254
				// m per inch.
				Assert.Equal(0.0254, GGRhino.GGRhino.mScaleFromCAD);
				Assert.True(RhinoApp.RunScript("fensaNoDisableEventWatcher", false));
				doc.ModelUnitSystem = UnitSystem.Feet;
				// After the command, a switch to feet leaves the scale unchanged.
				Assert.Equal(0.0254, GGRhino.GGRhino.mScaleFromCAD);
			}
			finally
			{
				// Turns watching back on and restores millimetres for the tests that follow.
				GGRhinoUtil.Instance.EventWatcher.setWatching(true);
				doc.ModelUnitSystem = UnitSystem.Millimeters;
			}
		}

		[Fact]
		public void InterpretSapDrawsTheModelTheDocumentNamesOnceLicensed()
		{
			Host.PlugIn();
			pelnoVan.changeDatabase(0);
			// XElement builds the XML so the path is escaped as an attribute value.
			GGRhinoUtil.Instance.ReadDocument(new System.Xml.Linq.XElement("ggRhino", new System.Xml.Linq.XAttribute("ModelPath", ModelFile("zenvinia-interpret.s2k"))).ToString());
			var doc = RhinoDoc.ActiveDoc;
			int before = doc.Objects.Count();
			// Unlicensed, the command fails and adds no object.
			Assert.False(RhinoApp.RunScript("ggInterpretSAP Enter", false));
			Assert.Equal(before, doc.Objects.Count());
			using (Host.Licensed())
				Assert.True(RhinoApp.RunScript("ggInterpretSAP Enter", false));
			var nodes = pelnoVan.ActiveModel.AnalysisData.mNodes.Cast<SapNode>().ToList();
			Assert.Equal(2, nodes.Count);
			// Node locations stay in the file's metres, so one lies at (5,0,3).
			Assert.Contains(nodes, n => n.m_Location.DistanceTo(new Rhino.Geometry.Point3d(5, 0, 3)) < 1e-9);
			// Every node's Guid matches an object drawn in the document.
			Assert.All(nodes, n => Assert.NotNull(doc.Objects.Find(n.Guid)));
		}

		[Fact]
		public void OpeningAModelFileReachesTheImportOnlyForTheRegisteredExtension()
		{
			Host.PlugIn();
			// The .sdb file is a copy of the same content, so only the extension differs.
			string s2k = ModelFile("zenvinia-open.s2k"), sdb = Path.ChangeExtension(s2k, ".sdb");
			File.Copy(s2k, sdb, true);
			var output = new StringWriter();
			var console = Console.Out;
			Console.SetOut(output);
			try
			{
				using (Host.Licensed())
				{
					Assert.Null(RhinoDoc.Open(sdb));
					// The .sdb open prints no "Settings:", so it never reaches the import.
					Assert.DoesNotContain("Settings:", output.ToString());
					// Headless nobody answers the import's drawing options, so the import stops there.
					Assert.Null(RhinoDoc.Open(s2k));
					Assert.Contains("Settings:", output.ToString());
				}
			}
			finally { Console.SetOut(console); }
		}

		[Fact]
		public void IfcCommandsHaveNoWindowToPickAFileHere()
		{
			Host.PlugIn();
			using (Host.Licensed())
			{
				// Both IFC commands return false, even under a licence.
				Assert.False(RhinoApp.RunScript("fensaNoConvertToIFC", false));
				Assert.False(RhinoApp.RunScript("fensaNoConvertFromIFC", false));
			}
		}
	}
}
