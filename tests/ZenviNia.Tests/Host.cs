using System;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Xunit;
using ZenviNia.GH.Structure;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenviNia.Tests
{
	/// <summary>
	/// Does the hosts' part as Grasshopper does it: loads ZenviNia.dll through the component server
	/// (its priority runs the headless start), adds documents, wires and solves components.
	/// </summary>
	internal static class Host
	{
		static GH_LoadedAssembly sLoaded;

		internal static GH_LoadedAssembly Load()
		{
			if (sLoaded == null)
			{
				// An installed Karamba is loaded with the other plug-ins.
				Instances.ComponentServer.LoadAssembly(typeof(Karamba.Models.Model).Assembly.Location);
				sLoaded = Instances.ComponentServer.LoadAssembly(typeof(pelnoVan).Assembly.Location);
			}
			return sLoaded;
		}

		internal static GH_Document NewDocument()
		{
			Load();
			var doc = new GH_Document();
			Instances.DocumentServer.AddDocument(doc);
			return doc;
		}

		internal static T Add<T>(GH_Document doc) where T : GH_Component, new()
		{
			var c = new T();
			doc.AddObject(c, false);
			return c;
		}

		internal static IGH_Param Input(GH_Component c, string name)
		{
			return c.Params.Input.First(p => p.Name == name);
		}

		internal static void Set(GH_Component c, string input, params object[] values)
		{
			var p = Input(c, input);
			p.GetType().GetMethod("SetPersistentData").Invoke(p, new object[] { values });
		}

		internal static void Wire(GH_Component to, string input, GH_Component from, string output)
		{
			Input(to, input).AddSource(from.Params.Output.First(p => p.Name == output));
		}

		/// <summary>
		/// Holds a lease, granted through the project's own lease-changed handler, until disposed.
		/// </summary>
		internal static IDisposable Licensed()
		{
			Validation.Instance.OnLeaseChanged(new Rhino.PlugIns.LicenseLeaseChangedEventArgs(new Rhino.PlugIns.LicenseLease("test", DateTime.UtcNow.AddDays(1))), null);
			return new Revoke();
		}

		sealed class Revoke : IDisposable
		{
			public void Dispose() { Validation.Instance.OnLeaseChanged(null, null); }
		}

		internal static object[] Output(GH_Component c, string output)
		{
			var tree = c.Params.Output.First(p => p.Name == output).VolatileData;
			return tree.Paths.SelectMany(path => tree.get_Branch(path).Cast<object>()).ToArray();
		}

		/// <summary>The values an output's goos wrap; the single one.</summary>
		internal static object[] Values(GH_Component c, string output) => Output(c, output).Select(g => g.GetType().GetProperties().First(p => p.Name == "Value").GetValue(g)).ToArray();
		internal static T Value<T>(GH_Component c, string output) => (T)Values(c, output).Single();

		/// <summary>Bakes the document's model into the analysis program (the caller holds any lease) and gives the program's model.</summary>
		internal static SAP2000v1.cSapModel Bake(GH_Document doc)
		{
			var bake = Add<fensaNoBakeModel>(doc);
			Set(bake, "Enabled", true);
			doc.NewSolution(false);
			Assert.Equal(new object[] { true }, Values(bake, "Succeeded"));
			return ZenviNia.Structure.StructureAnalysisModel.SapObject.SapModel;
		}

		/// <summary>The analysis program's model in its stand-in's saved text form (the tests run one at a time, so one file serves).</summary>
		internal static string Saved(SAP2000v1.cSapModel sap)
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zenvinia-saved.sdb");
			Assert.Equal(0, sap.File.Save(path));
			return System.IO.File.ReadAllText(path);
		}

		static Rhino.PlugIns.PlugIn sPlugIn;

		/// <summary>Loads part 005's Rhino plug-in as Rhino does (004's ggPlugin cannot load: its id is a hidden string).</summary>
		internal static Rhino.PlugIns.PlugIn PlugIn()
		{
			if (sPlugIn == null)
			{
				sPlugIn = Rhino.PlugIns.PlugIn.LoadPlugIn(typeof(ggPluginAssembly), out string error);
				Assert.True(sPlugIn != null, error);
			}
			return sPlugIn;
		}
	}
}
