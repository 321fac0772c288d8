using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Xunit;

namespace ZenviNia.Tests
{
	public class StartTests
	{
		[Fact]
		public void GrasshopperLoadsThePluginAndEveryComponent()
		{
			var loaded = Host.Load();
			Assert.Equal(GH_LoadingInstruction.Proceed, loaded.Instruction);
			Assert.Equal("ggRhinoSAP", loaded.Info.Name);
			Assert.DoesNotContain(loaded.Objects, o => o.Error != null);
			Assert.Contains(loaded.Objects, o => o.Name == "fensaNoCreateOrFindPoint");
		}

		[Fact]
		public void EachDocumentGetsItsOwnModelUntilItCloses()
		{
			var one = Host.NewDocument();
			var two = Host.NewDocument();
			// The newest document becomes the active model, and the earlier one's model is kept.
			Assert.Equal(two.RuntimeID, pelnoVan.ActiveModel.ModelId);
			Assert.Contains(pelnoVan.Models, m => m.ModelId == one.RuntimeID);
			// Closing a document drops its model from the list.
			Instances.DocumentServer.RemoveDocument(two);
			Assert.DoesNotContain(pelnoVan.Models, m => m.ModelId == two.RuntimeID);
		}
	}
}
