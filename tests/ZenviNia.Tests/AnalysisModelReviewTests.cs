/*
 * Sets up a Eurocode 8 spectrum with code 0, beta 0.3 and a damping correction factor of 0.8,
 * bakes it, and checks that the saved function keeps 0.8 and not 0.3.
 */
using System.Text.RegularExpressions;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using static ZenviNia.Tests.Host;

namespace ZenviNia.Tests
{
	/// <summary>Checks of the analysis model's own classes that no job test covers.</summary>
	public class AnalysisModelReviewTests
	{
		[Fact]
		public void Eurocode8Of1994TakesTheDampingCorrectionFactor()
		{
			var doc = Host.NewDocument();
			var ec = Host.Add<ggResponseSpectraEuroCode8>(doc);
			Host.Set(ec, "Name", "EC94");
			Host.Set(ec, "Code", 0);
			Host.Set(ec, "Beta", 0.3);
			Host.Set(ec, "Damping Correction Factor", 0.8);
			Bake(doc);

			// Takes EC94's record line and the tab-indented property lines under it from the saved
			// text, so that only this function's values are searched.
			string func = Regex.Match(Saved(StructureAnalysisModel.SapObject.SapModel), "Func\tEC94\n(\t[^\n]*\n)*").Value;
			Assert.Contains("0.8", func);
			Assert.DoesNotContain("0.3", func);
		}
	}
}
