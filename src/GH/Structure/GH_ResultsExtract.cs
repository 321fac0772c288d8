/*
 * Turns raw analysis output into Grasshopper data and also wraps a results extract object. The
 * outer convert builds a data tree with one branch per inner list. The inner convert maps each
 * object to a matching wrapper: meshes, node and element result sets, modal frequencies, SAP
 * tables, section cuts, base reactions and utilisation summaries. Anything else is tried as a
 * number. Neither convert touches instance state, so both can be called without a wrapper.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultsExtract : GH_GG_Goo<ResultsExtract>
    {
        /// <summary>
        /// Inner list i becomes branch {i}, so the tree keeps the outer list's order. For example,
        /// two inner lists produce branches {0} and {1}, and an empty inner list still claims its
        /// path index.
        /// </summary>
        public static GH_Structure<IGH_Goo> convert(List<List<Object>> results)
        {
            GH_Structure <IGH_Goo> gDataTree = new GH_Structure <IGH_Goo>();
            for (int i = 0; i < results.Count; i++)
            {
                List<Object> list = results[i];
                // Each inner list goes through the overload below, which may return fewer items
                // than it was given.
                List<IGH_Goo> subList = list == null ? null : convert(list);
                gDataTree.AppendRange(subList, new GH_Path(i));
            }
            return gDataTree;
        }

        /// <summary>
        /// Tests each object against the known result types in a fixed order and wraps it with the
        /// first match. If one result type derives from another, the type tested earlier takes it.
        /// Output order follows input order, but items that match nothing and fail numeric
        /// conversion are dropped. Input and output positions therefore line up only while nothing
        /// is dropped.
        /// </summary>
        internal static List<IGH_Goo> convert (List<object> results)
        {
            List<IGH_Goo> retval = new List<IGH_Goo>();
            foreach (Object o in results)
            {
                // The as casts yield null for a null element, so a null falls through every type
                // test to the numeric fallback.
                Rhino.Geometry.Mesh mesh = o as Rhino.Geometry.Mesh;
                if (mesh != null)
                    retval.Add(new GH_Mesh(mesh));
                else
                {
                    ResultSet2dElements rs2d = o as ResultSet2dElements;
                    if (rs2d != null)
                        retval.Add(new GH_ResultSet2dElements(rs2d));
                    else
                    {
                        ResultSetNode rsn = o as ResultSetNode;
                        if (rsn != null)
                            retval.Add(new GH_ResultSetNode(rsn));
                        else
                        {
                            ResultSet2dElementsPrincipalStress rsPS = o as ResultSet2dElementsPrincipalStress;
                            if (rsPS != null)
                                retval.Add(new GH_ResultSetPrincipalStress(rsPS));
                            else
                            {
                                // 1D element results and 1D element forces are tested separately,
                                // each with its own wrapper.
                                ResultSet1dElements rsE = o as ResultSet1dElements;
                                if (rsE != null)
                                    retval.Add(new GH_ResultSet1dElements(rsE));
                                else
                                {
                                    ResultSet1dElementForces rsEF = o as ResultSet1dElementForces;
                                    if (rsEF != null)
                                        retval.Add(new GH_ResultSet1dElementForces(rsEF));
                                    else
                                    {
                                        ResultSetModalFreq rsMF = o as ResultSetModalFreq;
                                        if (rsMF != null)
                                            retval.Add(new GH_ResultSetModalFreqs(rsMF));
                                        else 
                                        {
                                            SAPDatabaseTableResult rowR3 = o as SAPDatabaseTableResult;
                                            if (rowR3 != null)
                                                retval.Add(new GH_ResultSetDatabaseTable(rowR3));
                                            else
                                            {
                                                SAPResultsSetSectionCut rowR2 = o as SAPResultsSetSectionCut;
                                                if (rowR2 != null)
                                                    retval.Add(new GH_ResultSetSectionCutForces(rowR2));
                                                else
                                                {
                                                    SAPResultsSetSectionCutEnvelope rowR1 = o as SAPResultsSetSectionCutEnvelope;
                                                    if (rowR1 != null)
                                                        retval.Add(new GH_ResultSetSectionCutForcesEnvelope(rowR1));
                                                    else
                                                    {
                                                       ResultBaseReaction rowFN = o as ResultBaseReaction;
                                                        if (rowFN != null)
                                                            retval.Add(new GH_ResultBaseReaction(rowFN));
                                                        else
                                                        {
                                                            // Steel summaries and, further down, cold-formed
                                                            // summaries both go into
                                                            // GH_ResultSetFrameUtilisationSummary, so they look
                                                            // the same on the output side.
                                                            SAPResultsSetSteelUtilisationSummary ss = o as SAPResultsSetSteelUtilisationSummary;
                                                            if (ss != null)
                                                                retval.Add(new GH_ResultSetFrameUtilisationSummary(ss));
                                                            else
                                                            {
                                                                SAPResultsSetConcBeamUtilisationSummary s1 = o as SAPResultsSetConcBeamUtilisationSummary;
                                                                if (s1 != null)
                                                                    retval.Add(new GH_ResultSetConcBeamUtilisationSummary(s1));
                                                                else
                                                                {
                                                                    SAPResultsSetConcColumnUtilisationSummary s2 = o as SAPResultsSetConcColumnUtilisationSummary;
                                                                    if (s2 != null)
                                                                        retval.Add(new GH_ResultSetConcColumnUtilisationSummary(s2));
                                                                    else
                                                                    {
                                                                        SAPResultsSetColdFormedUtilisationSummary sc = o as SAPResultsSetColdFormedUtilisationSummary;
                                                                        if (sc != null)
                                                                            retval.Add(new GH_ResultSetFrameUtilisationSummary(sc));
                                                                        else
                                                                        {
                                                                            try
                                                                            {
                                                                                double d = Convert.ToDouble(o);
                                                                                retval.Add(new GH_Number(d));
                                                                            }
                                                                            catch (Exception) { }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Unlike the other result wrappers, this one calls the base parameterless constructor and
        /// does not build a starting ResultsExtract.
        /// </summary>
        public GH_ResultsExtract()
            : base()
        {
        }

        public GH_ResultsExtract(ResultsExtract a)
            : base(a)
        {
        }

        public GH_ResultsExtract(GH_ResultsExtract a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_ResultsExtract(this);
        }

        /// <summary>
        /// The description and type name here use derived stress labels rather than the class name.
        /// </summary>
        public override string TypeDescription
        {
            get { return "Structural Result2dDerivedStress"; }
        }

        public override string TypeName
        {
            get { return "StrResult2dDerivedStress"; }
        }
    }
}
