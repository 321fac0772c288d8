/*
 * Checks two section profiles against the analysis program's API. Importing a cold-formed C and a
 * rectangle must put material, notes and GUID where the program's getters read them back. A
 * rectangle must also keep its dimensions through its text form and through a 2D scale. Sap reuses
 * a running program instance or starts one.
 */
using SAP2000v1;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.Tests
{
	public class CoreModelReviewTests
	{
		/// <summary>
		/// GetObject is tried first, and CreateObject only runs when it returns null; the result is
		/// that instance's model.
		/// </summary>
		static cSapModel Sap()
		{
			var helper = new Helper();
			return (helper.GetObject("") ?? helper.CreateObject("")).SapModel;
		}

		[Fact]
		public void SectionImportSendsNotesAndGuidToTheirOwnSlots()
		{
			cSapModel sap = Sap();
			var opt = new StructureAnalysisModel.BakeOptions();
			// A shape of the first commit (cold-formed C) and one written beside it (rectangle)
			// both take the section's notes and GUID the same way.
			Assert.True(new StructCProperties("rvC", 200, 75, 20, 2, 3).Import(sap, "rvC", "STEEL", -1, "my notes", "my-guid", opt, null));
			Assert.True(new StructRectProperties("rvR", 300, 200).Import(sap, "rvR", "CONC", -1, "my notes", "my-guid", opt, null));
			string file = "", mat = "", notes = "", guid = "";
			double t3 = 0, t2 = 0, th = 0, r = 0, lip = 0;
			int col = 0;
			// GetColdC and GetRectangle return 0 on success. The same ref locals are reused, and
			// each call overwrites them, so the rectangle's check does not rely on the C's values.
			Assert.Equal(0, sap.PropFrame.GetColdC("rvC", ref file, ref mat, ref t3, ref t2, ref th, ref r, ref lip, ref col, ref notes, ref guid));
			Assert.Equal(("STEEL", "my notes", "my-guid"), (mat, notes, guid));
			Assert.Equal(0, sap.PropFrame.GetRectangle("rvR", ref file, ref mat, ref t3, ref t2, ref col, ref notes, ref guid));
			Assert.Equal(("CONC", "my notes", "my-guid"), (mat, notes, guid));
		}

		[Fact]
		public void RectangleProfileKeepsItsDimensionsThroughTextAndScaling()
		{
			var rect = new StructRectProperties("r", 300, 200);
			// Parse is expected to rebuild the concrete rectangle type from the text, so the cast
			// holds.
			var back = (StructRectProperties)StructBaseProperties.Parse(rect.ToString());
			Assert.Equal((300.0, 200.0), (back.h, back.b));
			// A factor of 2 doubles both dimensions, so 300 by 200 becomes 600 by 400.
			var big = rect.extrapSect2d(2);
			Assert.Equal((600.0, 400.0), (big.h, big.b));
		}
	}
}
