/*
 * Turns a load case into a modal frequency result query object. Each component reads one analysis
 * case wrapper and treats its value as a SAP load case. It then constructs a
 * ResultsExtractModalFreq from it and outputs the query wrapped in GH_ResultsExtract. The second
 * class repeats the same logic under a hidden exposure and its own GUID.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel;
using System;

namespace ZenviNia.GH.Structure
{
	public class ggQueryModalFreq : GH_Component
	{
		public ggQueryModalFreq() : base(ggGH.mPref + "QueryModalFrequencies", "ggQMF", "Query Modal Frequencies", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{ }
		/// <summary>
		/// Quinary places the component in the fifth toolbar group of its subcategory.
		/// </summary>
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_AnalysisCase wrapper = null;
			// Returns with no output when the input is missing or does not convert to
			// GH_AnalysisCase.
			if (!DA.GetData(0, ref wrapper))
				return;
			// The as cast yields null when the case is not a SAPLoadCase, and the query is still
			// constructed with that null value.
			SAPLoadCase loadCase = wrapper.Value as SAPLoadCase;
			ZenviNia.Structure.Results.ResultsExtractModalFreq query = new ZenviNia.Structure.Results.ResultsExtractModalFreq(loadCase);
			// Only the query object leaves this component; nothing here reads results from it.
			DA.SetData(0, new GH_ResultsExtract(query));
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid { get { return new Guid("{E3AD5221-F934-4CBE-AB10-8DEA53FAC57A}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
	}

	/// <summary>
	/// Hidden variant with identical behaviour; only the name text, nickname and GUID differ.
	/// </summary>
	public class ggQueryModalFreqSS : GH_Component
	{
		public ggQueryModalFreqSS() : base(ggGH.mPref + "Query Modal Frequencies", "ggQueryModalFreqs", "Query Modal Frequencies", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
		{ }
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.item);
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_AnalysisCase wrapper = null;
			if (!DA.GetData(0, ref wrapper))
				return;
			SAPLoadCase loadCase = wrapper.Value as SAPLoadCase;
			ZenviNia.Structure.Results.ResultsExtractModalFreq query = new ZenviNia.Structure.Results.ResultsExtractModalFreq(loadCase);
			DA.SetData(0, new GH_ResultsExtract(query));
		}
		public override bool Write(GH_IO.Serialization.GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid { get { return new Guid("{87353C25-74DF-47db-A79D-64374129254A}"); } }
		protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
	}


}
