/*
 * Transfers the in-memory analysis model into an open SAP2000 model through its API. BakeToSap
 * validates the model, gets a BakeFactory and then calls the per-category Bake methods in a fixed
 * order on one copied BakeOptions. That copy carries the shared state: the ReportBuilder that
 * collects per-category counts, the optional LogBuilder that collects each object's text, and the
 * scale and unit factors. Many steps go through table batches that load the existing rows, remove
 * or find rows by name, add rows and then Apply them. Numbers written into tables use ggBasic.ni,
 * which BakeToSap may switch to a comma format and then puts back when it finishes.
 */
using ZenviNia.Structure.Analysis;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLists;
using SAP2000v1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel    
    {
        /// <summary>
        /// Returns false if validation fails, if no factory is obtained, or if any exception
        /// escapes a step, and true otherwise. sMsg is passed by reference to the factory and
        /// prepare steps, so they can report back through it.
        /// </summary>
        internal bool BakeToSap(BakeOptions options, ref string sMsg)
        {
            // OLE warnings stay off for the whole transfer; they are turned back on at the end of
            // the try block and again in finally, so an exception cannot leave them off.
            ggBasic.warningsOLE(false);
            // Every Bake step gets this copy, not the caller's object. The caller's LicenseLevel
            // and TemplatePath are then assigned onto the copy directly.
            BakeOptions opt = new BakeOptions(options);
            options.ComBake = true;
            // Saves the current number format so that finally can restore it. When the product
            // setting is on, every ToString(ggBasic.ni) in the Bake methods writes with the comma
            // format for the rest of this call.
            System.Globalization.NumberFormatInfo nfi = ggBasic.ni;
            opt.LicenseLevel = options.LicenseLevel;
            opt.TemplatePath = options.TemplatePath;
            if (GGRhinoUtil.Instance.GetSetting(ProductName + StringTable.Get(59105), false))
                ggBasic.ni = ggBasic.niCOMMA;
            string sMessage = "";
            try
            {
                // A model that is not VALID stops here before anything is written to SAP2000. The
                // validator's message is printed and false is returned, while finally still
                // restores the number format and warnings.
                if (ModelValidator.Instance.Validate(ref sMessage) != ModelValidator.VALIDATE.VALID)
                {
                    ggBasic.printMessage(sMessage);
                    return false;
                }
                // newModel is passed by reference, so GetBakeFactory can change it before
                // PrepareModelObjects reads it.
                bool newModel = true;
                BakeFactory factory = GetBakeFactory(opt, ref newModel, ref sMsg);
                // Without a factory no step can run, and the method returns false. Any explanation
                // is left in sMsg.
                if (factory == null)
                    return false;
                PrepareModelObjects(opt, factory, newModel, ref sMsg);
                // The steps run in this fixed order. Materials come before sections, because the
                // table rows for sections name their material. Sections, area properties and solid
                // properties come before the elements, solids and areas baked later. Each step
                // reads the same opt, so their counts build up in one ReportBuilder.
                BakeGroups(opt);
                BakeMaterials(opt, factory);
                BakeSections(opt, factory);
                BakeGridSystem(opt, factory);
                BakeJoints(opt);
                BakeElements(opt, factory);
                BakeLinesAreas(opt);
                BakeMovingLoads(opt, factory);
                BakeDiaphragms(opt, factory);
                BakeSectionCuts(opt);
                BakePatternsAndLoads(opt, factory);
                BakeLoadDefinitions(opt);
                // This cleanup runs only when the caller is adding to an existing file. For each
                // point whose name starts with the string-table prefix, it checks GetCommonTo. If
                // no object uses the point (count 0) and the point's node is absent or not marked
                // ForceMerge, its restraint and special-point flag are removed.
                int ncount = 0;
                if (!options.NewFile)
                {
                    string[] array = new string[1];
                    // GetNameList resizes the array by reference, so the one-element start array
                    // is only a placeholder. The SAP2000 API returns 0 on success, and any other
                    // return skips the cleanup entirely.
                    if (SapObject.SapModel.PointObj.GetNameList(ref ncount, ref array) == 0)
                    {
                        int num7 = array.Length;
                        int num6 = 0;
                        for (int i = 0; i < num7; i++)
                        {
                            string text4 = (string)array.GetValue(i);
                            if (!string.IsNullOrEmpty(text4) && text4.StartsWith(StringTable.Get(59722), true, System.Globalization.CultureInfo.CurrentCulture))
                            {
                                SapNode node = AnalysisData.Nodes.getByName(text4);
                                if (node == null || !node.ForceMerge)
                                {
                                    // num6 is reused for every point and is overwritten by each
                                    // GetCommonTo call. Points still shared with a frame, area or
                                    // other object (num6 > 0) are left untouched.
                                    if (SapObject.SapModel.PointObj.GetCommonTo(text4, ref num6) == 0 && num6 == 0)
                                    {
                                        SapObject.SapModel.PointObj.DeleteRestraint(text4, StructObj.ObjectItemType);
                                        SapObject.SapModel.PointObj.DeleteSpecialPoint(text4, StructObj.ObjectItemType);
                                    }
                                }
                            }
                        }
                    }
                }
                // The application name is appended at the end of the log, after every step has
                // written its entries.
                if (opt.LogBuilder != null)
                    opt.LogBuilder.Append(GetAppName());
                // The view is refreshed once, after all steps have finished, instead of after each
                // change.
                SapObject.SapModel.View.RefreshView(0, false);
                // Saving happens only when the caller gave a document path. Otherwise the changes
                // stay in the open model unsaved.
                if (!string.IsNullOrEmpty(options.DocumentPath))
                    SapObject.SapModel.File.Save(options.DocumentPath);
                ggBasic.warningsOLE(true);
                // The whole log is placed on the Windows clipboard, which needs the calling thread
                // to be able to use the clipboard.
                if (opt.LogBuilder != null)
                    Clipboard.SetText(opt.LogBuilder.ToString());
                // The first two characters of the collected report are cut off before it is
                // printed as one message.
                ggBasic.printMessage(opt.ReportBuilder.ToString().Substring(2));
            }
            catch (Exception ex)
            {
                // On failure, the part of the report collected so far is printed first, so the
                // user can see which steps finished. The length check keeps Substring(2) from
                // running on a report of two characters or fewer.
                string str2 = opt.ReportBuilder.ToString();
                if (!string.IsNullOrEmpty(str2) && str2.Length > 2)
                    ggBasic.printMessage(str2.Substring(2));
                // The exception message and stack trace are printed between string-table
                // separators, and the method then returns false.
                ggBasic.printMessage(StringTable.Get(59757) + ex.Message + StringTable.Get(59761) + ex.StackTrace + StringTable.Get(59761));
                return false;
            }
            finally
            {
                // Puts back the number format saved at the start, whichever way the transfer ends.
                ggBasic.ni = nfi;
                // This runs on every exit path, including the early returns for failed validation
                // or a missing factory.
                ggBasic.warningsOLE(true);
            }
            return true;
        }

        /// <summary>
        /// Adds to SAP2000 only the materials it does not already hold. It first gathers the names
        /// of the steel and concrete materials present in the model, then walks the model's
        /// materials and adds the eligible ones. It reports how many were added. Any exception is
        /// printed instead of thrown, so BakeToSap goes on with sections.
        /// </summary>
        private void BakeMaterials(BakeOptions options, BakeFactory factory)
        {
            try
            {
                int ncount = 0;
                // The model's collections are 1-based: entries run from 1 to Last inclusive, so
                // count1 is the exclusive upper bound. For example, Last = 4 visits indexes 1, 2,
                // 3 and 4.
                int count1 = AnalysisData.Materials.Last + 1;
                HashSet<string> materialNames = new HashSet<string>();
                // sl is reused: the second GetNameList replaces its contents, so steel names are
                // copied into the set before the concrete call. Only steel and concrete names are
                // gathered, so a material of another type already in SAP2000 is not in the set.
                string[] sl = new string[0];
                if (SapObject.SapModel.PropMaterial.GetNameList(ref ncount, ref sl, eMatType.Steel) == 0)
                {
                    foreach (string name in sl)
                        materialNames.Add(name);
                }
                if (SapObject.SapModel.PropMaterial.GetNameList(ref ncount, ref sl, eMatType.Concrete) == 0)
                {
                    foreach (string name in sl)
                        materialNames.Add(name);
                }
                // ncount is reset here because from this point it counts added materials, not
                // names returned by GetNameList.
                ncount = 0;
                for (int index = 1; index < count1; ++index)
                {
                    StructMaterial material = AnalysisData.Materials[index];
                    // Null entries are skipped silently. An EXTERNAL material missing from SAP2000
                    // is reported by name and not created. An EXTERNAL material that is present
                    // falls through to the next test and is skipped there, because its name is in
                    // the set. So EXTERNAL materials are never added.
                    if (material == null || material.Status == StructObj.STATUS.EXTERNAL && !materialNames.Contains(material.Name))
                    {
                        if (material != null && material.Status == StructObj.STATUS.EXTERNAL)
                            ggBasic.printMessage(StringTable.Get(59456) + material.Name);
                    }
                    else if (!materialNames.Contains(material.Name) && !material.IsCatalouge)
                    {
                        // A material whose text is empty is neither counted nor added. Only a
                        // non-empty, non-catalogue material with a new name reaches AddToModel.
                        string sProperties = material.ToString();
                        if (!(sProperties == ""))
                        {
                            ++ncount;
                            if (options.LogBuilder != null)
                                options.LogBuilder.Append(sProperties + StringTable.Get(59505));
                            material.AddToModel(SapObject.SapModel, options.ScaleFactor, options.UnitFactor, factory);
                        }
                    }
                }
                // The count is reported even when it is zero, unlike most of the other steps.
                options.ReportBuilder.Append(StringTable.Get(59518) + ncount.ToString());
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.Get(59590) + ex.Message);
            }
        }

        /// <summary>
        /// Defines frame, hinge and link sections, then load cases, solid properties and area
        /// properties. Sections the direct import cannot create are collected and written in
        /// batches after the loop. RHS sections go through a named table, fiber hinges through up
        /// to three hinge batches, other hinges through HingeSetBuilder, and multilinear-link
        /// stiffness options through a link table. Any exception stops the rest of this method and
        /// is only printed.
        /// </summary>
        private void BakeSections(BakeOptions options, BakeFactory factory)
        {
            try {
                // count1 and num1 are reused for each collection below. num1 is reset to 0 before
                // each count and reported only when it is above zero.
                int count1 = 1;
                int num1 = 0;
                List<SapSectFilledPipe> sapSectFilledPipeList = new List<SapSectFilledPipe>();
                List<SapSectFilledTube> sapSectFilledTubeList = new List<SapSectFilledTube>();
                List<SAPSect> sapSectList = new List<SAPSect>();
                List<SAPHingeDefinitionFiber> sapHingeDefinitionFiberList = new List<SAPHingeDefinitionFiber>();
                List<SAPHingeDefinitionFiberDeformation> definitionFiberDeformationList = new List<SAPHingeDefinitionFiberDeformation>();
                List<SAPSectMultiLinearLink> sapSectMultiLinearLinkList = new List<SAPSectMultiLinearLink>();
                int numNames = 0;
                HingeSetBuilder hingeBuilder = new HingeSetBuilder(SapObject.SapModel, options.ScaleFactor, options.UnitFactor);
                List<string> stringList = new List<string>();
                string[] myName = new string[0];
                // myName is reused by reference. The frame section names already in SAP2000 go
                // into stringSet1 and the area property names into stringSet2, so that neither
                // kind is created twice.
                SapObject.SapModel.PropFrame.GetNameList( ref numNames, ref myName);
                HashSet<string> stringSet1 = new HashSet<string>((IEnumerable<string>)myName);
                SapObject.SapModel.PropArea.GetNameList(ref numNames, ref myName);
                HashSet<string> stringSet2 = new HashSet<string>((IEnumerable<string>)myName);
                count1 = AnalysisData.Sections.Last + 1;
                num1 = 0;
                for (int index = 1; index < count1; ++index)
                {
                    SAPSect sap = AnalysisData.Sections[index];
                    // A section is baked only if it is new (or BakeAll is set), was not imported
                    // and is not EXTERNAL.
                    if (sap != null && (options.BakeAll || sap.Status == StructObj.STATUS.NEW) && (!sap.IsImported && sap.Status != StructObj.STATUS.EXTERNAL))
                    {
                        // Filled pipe and tube sections are counted here but skip initSection and
                        // the import step below.
                        if (sap is SapSectFilledPipe pipe)
                        {
                            sapSectFilledPipeList.Add(pipe);
                            ++num1;
                        }
                        else if (sap is SapSectFilledTube tube)
                        {
                            sapSectFilledTubeList.Add(tube);
                            ++num1;
                        }
                        else
                        {
                            // initSection runs before ToString, so the logged text and the empty
                            // check both use the initialised section.
                            sap.initSection(false);
                            string sProperties = sap.ToString();
                            if (!(sProperties == ""))
                            {
                                ++num1;
                                if (options.LogBuilder != null)
                                    options.LogBuilder.Append(sProperties + StringTable.Get(60284));
                                // A section whose name already exists in SAP2000 is still counted
                                // and logged, but it is not sent again.
                                if (!stringSet1.Contains(sap.Name))
                                {
                                    // Fiber hinge definitions are held back for the batch steps,
                                    // and deformation ones are also added to a second list. All
                                    // other hinges go to hingeBuilder and are applied after the
                                    // loop.
                                    if (sap is SAPHinge hinge)
                                    {
                                        if (hinge is SAPHingeDefinitionFiber definitionFiber)
                                        {
                                            sapHingeDefinitionFiberList.Add(definitionFiber);
                                            if (definitionFiber is SAPHingeDefinitionFiberDeformation fiberDeformation)
                                                definitionFiberDeformationList.Add(fiberDeformation);
                                        }
                                        else
                                            hingeBuilder.AddHinge(hinge);
                                    }
                                    else
                                    {
                                        // If ImportToSap2000 returns false and the properties are
                                        // RHS, the section is retried through the table path
                                        // below. The continue skips the link check for that
                                        // section. Any other failure falls through to the link
                                        // check.
                                        if (sap.ImportToSap2000(SapObject.SapModel, options, factory))
                                        {
                                            if (sap.mIncAutomaticRigidZoneOverCol)
                                                stringList.Add(sap.SapName);
                                        }
                                        else if (sap.SectionProperties is StructRHSProperties)
                                        {
                                            sapSectList.Add(sap);
                                            continue;
                                        }
                                        if (sap is SAPSectMultiLinearLink sapSectMultiLinearLink && sapSectMultiLinearLink.mStiffnessOptions != null)
                                            sapSectMultiLinearLinkList.Add(sapSectMultiLinearLink);
                                    }
                                }
                            }
                        }
                    }
                }
                // RHS sections that could not be imported directly are written as table rows
                // giving name, material, shape and scaled dimensions. For example, h = 0.3 and b =
                // 0.2 with scale 1000 are written as "300" and "200".
                if (sapSectList.Count > 0)
                {
                    NamedTableWriter tableWriter = new NamedTableWriter(SapObject.SapModel);
                    // The export context is prepared on the model before the existing rows are
                    // loaded and the new rows are appended.
                    ExportContext.Prepare(SapObject.SapModel);
                    tableWriter.LoadExisting();
                    double scale = options.ScaleFactor;
                    foreach (SAPSect sapSect in sapSectList)
                    {
                        TableRecord row = tableWriter.AddRow();
                        row[StringTable.Get(60340)] = sapSect.Name;
                        row[StringTable.Get(60351)] = sapSect.Material;
                        row[StringTable.Get(60401)] = StringTable.Get(60411);
                        StructRHSProperties drf = sapSect.SectionProperties as StructRHSProperties;
                        double num2 = drf.h * scale;
                        double num3 = drf.b * scale;
                        // The thickness columns depend on the orientation flags. A
                        // FlangeOrientation below 1E-05 (treated as zero) writes tw into the first
                        // thickness column, and any larger value writes tf. The web column is the
                        // mirror case. A NaN radius is written as 0.
                        double num4 = (drf.FlangeOrientation < 1E-05 ? drf.tw : drf.tf) * scale;
                        double num5 = (drf.WebOrientation < 1E-05 ? drf.tf : drf.tw) * scale;
                        double num6 = double.IsNaN(drf.r) ? 0.0 : drf.r * scale;
                        row[StringTable.Get(59917)] = num2.ToString(ggBasic.ni);
                        row[StringTable.Get(59914)] = num3.ToString(ggBasic.ni);
                        row[StringTable.Get(59927)] = num4.ToString(ggBasic.ni);
                        row[StringTable.Get(59924)] = num5.ToString(ggBasic.ni);
                        row[StringTable.Get(59935)] = num6.ToString(ggBasic.ni);
                    }
                    // Analysis properties are applied only after Apply has written all the table
                    // rows, and they go to the sections this table created.
                    tableWriter.Apply(true);
                    foreach (SAPSect sapSect in sapSectList)
                        sapSect.ApplyAnalysisProperties(SapObject.SapModel, scale, options.UnitFactor);
                }
                // Non-fiber hinges are sent in one call after every section has been visited.
                hingeBuilder.ApplyHinges(SapObject.SapModel);
                // The fiber batches run in this order: deformation data first, then the hinge
                // definitions, then the fiber data for those definitions that pass HasHingeData.
                // The deformation batch is skipped when no definition is a deformation type.
                if (sapHingeDefinitionFiberList.Count > 0)
                {
                    if (definitionFiberDeformationList.Count > 0)
                    {
                        FiberHingeBatch fiberBatch = new FiberHingeBatch(SapObject.SapModel);
                        fiberBatch.AddDeformations(definitionFiberDeformationList);
                        fiberBatch.Apply(true);
                    }
                    HingeDefinitionBatch definitionBatch = new HingeDefinitionBatch(SapObject.SapModel);
                    definitionBatch.AddDefinitions( sapHingeDefinitionFiberList, options.ScaleFactor);
                    definitionBatch.Apply(true);
                    List<SAPHingeDefinitionFiber> list = sapHingeDefinitionFiberList.Where<SAPHingeDefinitionFiber>(Selectors.Instance.HasHingeData).ToList<SAPHingeDefinitionFiber>();
                    if (list.Count > 0)
                    {
                        HingeFiberBatch hingeFiberBatch = new HingeFiberBatch(SapObject.SapModel);
                        hingeFiberBatch.AddFibers(list, options.ScaleFactor);
                        hingeFiberBatch.Apply(true);
                    }
                }
                if (sapSectMultiLinearLinkList.Count > 0)
                {
                    LinkPropertyBatch linkBatch = new LinkPropertyBatch(SapObject.SapModel);
                    ExportContext.Prepare(SapObject.SapModel); 
                    linkBatch.LoadExisting();
                    foreach (SAPSectMultiLinearLink sapSectMultiLinearLink in sapSectMultiLinearLinkList)
                    {
                        // A link whose row is not found in the loaded table keeps its current
                        // settings. Only links that have stiffness options were added to this
                        // list.
                        TableRecord row = linkBatch.FindRow(StringTable.Get(59928), sapSectMultiLinearLink.SapName);
                        if (row != null)
                        {
                            SAPSectLink.StiffnessOptions mStiffnessOptions = sapSectMultiLinearLink.mStiffnessOptions;
                            string str = StringTable.Get(59939);
                            // Elastic keeps the string-table default value. Any other stiffness
                            // type is written under its enum name.
                            if (mStiffnessOptions.mStiffnessLinearModalLoadCases != SAPSectLink.StiffnessOptions.STIFFNESSTYPELINEAR.Elastic)
                                str = mStiffnessOptions.mStiffnessLinearModalLoadCases.ToString();
                            row[StringTable.Get(59967)] = str;
                            row[StringTable.Get(59973)] = mStiffnessOptions.mStiffnessViscousDamping.ToString();
                            // The damping factor uses niDOT, not ggBasic.ni, so it is written with
                            // that format even when the comma setting is active.
                            row[StringTable.Get(59979)] = mStiffnessOptions.mDampingFactor.ToString(ggBasic.niDOT);
                        }
                    }
                    linkBatch.Apply(true);
                }
                if (num1 > 0)
                    options.ReportBuilder.Append(StringTable.Get(60004) + num1.ToString());
                num1 = 0;
                // Every non-null load case is defined, whatever its Status and whatever BakeAll
                // says.
                count1 = AnalysisData.LoadCases.Last + 1;
                for (int index = 1; index < count1; ++index)
                {
                    LoadCase loadCase = AnalysisData.LoadCases[index];
                    if (loadCase != null)
                    {
                        ++num1;
                        loadCase.DefineInModel(SapObject.SapModel);
                    }
                }
                if (num1 > 0)
                    options.ReportBuilder.Append(StringTable.Get(60026) + num1.ToString());
                // Solid properties are defined before the solids that use them.
                foreach (Solid3dProperty solidProp in AnalysisData.mSolidProps)
                    if (solidProp != null && (options.BakeAll || solidProp.Status == StructObj.STATUS.NEW))
                        solidProp.AddToModel(SapObject.SapModel);
                num1 = 0;
                // An area property is counted and logged when its text is not empty, but it is
                // added only if no area property of that name already exists.
                count1 = AnalysisData.AreaProperties.Last + 1;
                for (int index = 1; index < count1; ++index)
                {
                    SAPAreaProp prop = AnalysisData.AreaProperties[index];
                    if (prop != null && (options.BakeAll || prop.Status == StructObj.STATUS.NEW))
                    {
                        string sProperties = prop.ToString();
                        if (!(sProperties == ""))
                        {
                            ++num1;
                            if (options.LogBuilder != null)
                                options.LogBuilder.Append(sProperties + StringTable.Get(60284));
                            if (!stringSet2.Contains(prop.Name))
                                prop.AddToModel(SapObject.SapModel, options.ScaleFactor, options.UnitFactor);
                        }
                    }
                }
                // With no area properties counted, the method returns without a report entry.
                if (num1 <= 0)
                    return;
                options.ReportBuilder.Append(StringTable.Get(60050) + num1.ToString());
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.Get(60077) + ex.Message);
            }
        }

        /// <summary>
        /// Writes the grid axes and then the general and radial grid lines through table batches.
        /// Nothing happens if the grid-axis table is not among the factory's existing items. Grid
        /// lines are processed only when at least one axis was selected. The counter num keeps
        /// running across both parts, so the second report entry also includes the axes.
        /// </summary>
        private void BakeGridSystem(BakeOptions options, BakeFactory factory)
        {
            int num = 0;
            GridAxisBatch gridSystem = new GridAxisBatch(SapObject.SapModel);
            if (!factory.ExistingItemNames.Contains(gridSystem.TableKey))
            {
                ggBasic.printMessage(StringTable.Get(60737) + gridSystem.TableName);
                return;
            }
            gridSystem.LoadExisting();
            // Unlike the loops that use Last + 1 as an exclusive bound, this loop runs up to Last
            // inclusive, which visits the same indexes.
            int nCount = AnalysisData.GridAxes.Last;
            HashSet<string> stringSet1 = new HashSet<string>();
            List<SAPGridAxis> sapGridAxisList = new List<SAPGridAxis>();
            for (int nIndex = 1; nIndex <= nCount; ++nIndex)
            {
                SAPGridAxis pItemX = AnalysisData.GridAxes[nIndex] as SAPGridAxis;
                if (pItemX != null && (pItemX.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num;
                    string str = pItemX.ToString();
                    if (options.LogBuilder != null)
                    {
                        options.LogBuilder.Append(str + StringTable.Get(60771));
                    }

                    stringSet1.Add(pItemX.SapName);
                    sapGridAxisList.Add(pItemX);
                }
            }
            if (stringSet1.Count > 0)
            {
                // Rows whose axis-name field matches a selected axis are removed before the
                // selected axes are exported again, so an axis is not written twice.
                gridSystem.RemoveRows(gridSystem.GetField(StringTable.Get(60776)), stringSet1);
                gridSystem.ClearRows();
                foreach (SAPGridAxis sapGridAxis in sapGridAxisList)
                    sapGridAxis.ExportAxisToTable(SapObject.SapModel, options.ScaleFactor, gridSystem);
                gridSystem.Apply(true);
            }
            if (num > 0)
                options.ReportBuilder.Append(StringTable.Get(60823) + num.ToString());
            // The grid-line pass needs at least one baked axis. Otherwise the method stops after
            // reporting the axes.
            if (stringSet1.Count <= 0)
                return;
            GeneralGridLineBatch generalBatch = new GeneralGridLineBatch(SapObject.SapModel);
            if (factory.ExistingItemNames.Contains(generalBatch.TableKey))
            {
                generalBatch.LoadExisting();
            }
            else
            {
                // A missing general or radial table only prints a message. Rows are still removed
                // and applied on the unloaded batch.
                ggBasic.printMessage(StringTable.Get(60844) + generalBatch.TableName);
            }
            // Grid-line rows that belong to the replaced axes are removed and applied before any
            // grid line is exported.
            generalBatch.RemoveRows(generalBatch.GetField(StringTable.Get(53395)), stringSet1);
            generalBatch.Apply(true);
            RadialGridLineBatch radialBatch = new RadialGridLineBatch(SapObject.SapModel);
            if (factory.ExistingItemNames.Contains(radialBatch.TableKey))
            {
                radialBatch.LoadExisting();
            }
            else
            {
                ggBasic.printMessage(StringTable.Get(60844) + radialBatch.TableName);
            }
            radialBatch.RemoveRows(radialBatch.GetField(StringTable.Get(53395)), stringSet1);
            radialBatch.Apply(true);
            nCount = AnalysisData.GridLines.Last;
            HashSet<string> generalNames = new HashSet<string>();
            HashSet<string> stringSet2 = new HashSet<string>();
            // Every non-null grid line is exported, with no Status or BakeAll filter. General
            // lines go to the general batch, and every other type goes to the radial batch.
            for (int nIndex = 1; nIndex <= nCount; ++nIndex)
            {
                SAPGridLine pItemX = AnalysisData.GridLines[nIndex] as SAPGridLine;
                if (pItemX != null)
                {
                    ++num;
                    string str = pItemX.ToString();
                    if (options.LogBuilder != null)
                    {
                        options.LogBuilder.Append(str + StringTable.Get(60771));
                    }

                    if (pItemX.mGridLineType == SAPGridLine.GRIDLINETYPE.General)
                    {
                        generalNames.Add(pItemX.SapName);
                        pItemX.ExportGridLineToTable(SapObject.SapModel, options.ScaleFactor, generalBatch);
                    }
                    else
                    {
                        stringSet2.Add(pItemX.SapName);
                        pItemX.ExportGridLineToTable(SapObject.SapModel, options.ScaleFactor, radialBatch);
                    }
                }
            }
            // Each batch runs its name-based RemoveRows and Apply only if that kind of grid line
            // was exported.
            if (generalNames.Count > 0)
            {
                generalBatch.RemoveRows(generalBatch.GetField(StringTable.Get(53402)), generalNames);
                generalBatch.Apply(true);
            }
            if (stringSet2.Count > 0)
            {
                radialBatch.RemoveRows(radialBatch.GetField(StringTable.Get(53402)), stringSet2);
                radialBatch.Apply(true);
            }
            if (num > 0)
                options.ReportBuilder.Append(StringTable.Get(53426) + num.ToString());
        }

        /// <summary>
        /// Merges each new joint (every joint when BakeAll is set) into the SAP2000 model.
        /// MergeIntoModel receives the shared NodeIndex and NodeArray from the options along with
        /// the scale and unit factors. The count is reported even when it is zero.
        /// </summary>
        private void BakeJoints(BakeOptions options)
        {
            int num1 = AnalysisData.Nodes.Last + 1;
            int num2 = 0;
            for (int index = 1; index < num1; ++index)
            {
                SapNode pItem = AnalysisData.Nodes[index];
                if (pItem != null && (pItem.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num2;
                    string sProperties = pItem.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54528));
                    pItem.MergeIntoModel(SapObject.SapModel, options.NodeIndex, options.NodeArray, options.ScaleFactor, options.UnitFactor);
                }
            }
            options.ReportBuilder.Append(StringTable.Get(54699) + num2.ToString());
        }

        /// <summary>
        /// Splits the constraints into two groups. Diaphragms with diaphragmFlag set go through one
        /// table batch, and every other non-null constraint is defined directly. Nothing here
        /// checks Status, so all constraints are processed.
        /// </summary>
        private void BakeDiaphragms(
          StructureAnalysisModel.BakeOptions options,
          StructureAnalysisModel.BakeFactory factory)
        {
            List<SAPConstraintDiaphragm> sapConstraintDiaphragmList = new List<SAPConstraintDiaphragm>();
            HashSet<string> stringSet = new HashSet<string>();
            foreach (SAPConstraint sapConstraint in AnalysisData.Constraints)
            {
                if (sapConstraint == null)
                    continue;
                SAPConstraintDiaphragm pItem = sapConstraint as SAPConstraintDiaphragm;
                if (pItem != null && pItem.diaphragmFlag)
                {
                    sapConstraintDiaphragmList.Add(pItem);
                    stringSet.Add(pItem.Name);
                }
                else
                    sapConstraint.DefineInModel(SapObject.SapModel);
            }
            if (sapConstraintDiaphragmList.Count <= 0)
                return;
            DiaphragmBatch diaphragmBatch = new DiaphragmBatch(SapObject.SapModel);
            // A missing diaphragm table only prints a message. Rows are still found or added and
            // then applied.
            if (factory.ExistingItemNames.Contains(diaphragmBatch.TableKey))
                diaphragmBatch.LoadExisting();
            else
                ggBasic.printMessage(StringTable.Get(54743) + diaphragmBatch.TableName);
            foreach (SAPConstraintDiaphragm constraintDiaphragm in sapConstraintDiaphragmList)
            {
                // FindOrAddRow updates an existing row that has the same name, so a diaphragm
                // already in the file is overwritten, not duplicated. Each row gets the same four
                // string-table values.
                TableRecord row = diaphragmBatch.FindOrAddRow(StringTable.Get(54285), constraintDiaphragm.Name);
                row[StringTable.Get(54784)] = StringTable.Get(54807);
                row[StringTable.Get(54822)] = StringTable.Get(54817);
                row[StringTable.Get(54831)] = StringTable.Get(54836);
                row[StringTable.Get(54833)] = StringTable.Get(54855);
            }
            diaphragmBatch.Apply(true);
            // Points are assigned only after Apply, once the diaphragm definitions have been
            // written to the model.
            foreach (SAPConstraintDiaphragm constraintDiaphragm in sapConstraintDiaphragmList)
                constraintDiaphragm.AssignPoints(SapObject.SapModel, constraintDiaphragm.Name);
        }

        /// <summary>
        /// Bakes the frame elements, solids and areas, then the struct lists, then the
        /// auto-meshing. Frame hinge assignments are gathered only from frames whose BakeToModel
        /// returned true, and they are applied in one batch after the element loop. num7 is not
        /// reset after the first report. So 10 frames, 2 solids and 3 areas give a first report of
        /// 10 and a second of 15.
        /// </summary>
        private void BakeElements(BakeOptions options, BakeFactory factory)
        {
            FrameAssignBatch hingeAssignBatch = new FrameAssignBatch(SapObject.SapModel);
            bool flag1 = false;
            int num6 = AnalysisData.Elements.Last + 1;
            int num7 = 0;
            for (int index = 1; index < num6; ++index)
            {
                StructElem element = AnalysisData.Elements[index];
                if (element != null && (element.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num7;
                    string sProperties = element.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54860));
                    if (element.BakeToModel(SapObject.SapModel, options, factory))
                    {
                        SAPFrame sapFrame = element as SAPFrame;
                        if (sapFrame != null && sapFrame.HingeAssignments.Count > 0)
                        {
                            hingeAssignBatch.AddFrameHinges(sapFrame, sapFrame.HingeAssignments, options.ScaleFactor);
                            flag1 = true;
                        }
                    }
                }
            }
            options.ReportBuilder.Append(StringTable.Get(54857) + num7.ToString());
            // The hinge batch is applied only if some frame actually added hinge assignments.
            if (flag1)
                hingeAssignBatch.Apply(true);
            num6 = AnalysisData.Solids.Last + 1;
            for (int index = 1; index < num6; ++index)
            {
                SAPSolid solid = AnalysisData.Solids[index];
                if (solid != null && (solid.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num7;
                    string sProperties = solid.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54860));
                    solid.Bake(SapObject.SapModel, options, factory);
                }
            }
            // Meshed areas with mesh options are collected during the area loop. Their
            // auto-meshing runs only after every area and the struct lists have been baked.
            List<MeshedArea> meshedAreas = new List<MeshedArea>();
            num6 = AnalysisData.Areas.Last + 1;
            for (int index = 1; index < num6; ++index)
            {
                SAPArea area = AnalysisData.Areas[index];
                if (area != null && (area.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num7;
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(area.ToString() + StringTable.Get(54860));
                    area.Bake(SapObject.SapModel, options, factory);
                    MeshedArea meshedArea = area as MeshedArea;
                    if (meshedArea != null && meshedArea.meshOptions != null)
                        meshedAreas.Add(meshedArea);
                }
            }
            options.ReportBuilder.Append(StringTable.Get(54884) + num7.ToString());
            BakeStructLists(options);
            foreach (MeshedArea meshedArea in meshedAreas)
                meshedArea.meshOptions.ApplyAutoMesh(this, SapObject.SapModel, meshedArea.SapName, options.ScaleFactor);
        }

        /// <summary>
        /// Replaces the moving-load path rows in SAP2000 with every non-null path in the model,
        /// with no Status filter. It returns at once when the collection is empty.
        /// </summary>
        private void BakeMovingLoads(BakeOptions options, BakeFactory factory)
        {
            int num1 = AnalysisData.MovingLoadPaths.Last;
            if (num1 <= 0)
                return;
            HashSet<string> set = new HashSet<string>();
            List<SAPMovingLoadPath> sapMovingLoadPathList = new List<SAPMovingLoadPath>();
            for (int index = 1; index <= num1; ++index)
            {
                SAPMovingLoadPath pItem = AnalysisData.MovingLoadPaths[index];
                if (pItem != null)
                {
                    sapMovingLoadPathList.Add(pItem);
                    set.Add(pItem.SapName);
                }
            }
            MovingLoadPathWriter pathWriter = new MovingLoadPathWriter(SapObject.SapModel);
            // Existing rows are loaded only if the table is among the factory's existing items.
            // Rows with the same path names are then removed before the paths are written again.
            if (factory.ExistingItemNames.Contains(pathWriter.TableKey))
                pathWriter.LoadExisting();
            pathWriter.RemoveRows(pathWriter.GetField(StringTable.Get(54905)), set);
            pathWriter.WriteMovingLoadPaths( sapMovingLoadPathList, this, options.ScaleFactor);
            pathWriter.Apply(true);
        }

        /// <summary>
        /// Only counts and logs the new lines and structural areas (all of them when BakeAll is
        /// set). No model call is made here. Each category adds a report entry only when its count
        /// is above zero.
        /// </summary>
        private void BakeLinesAreas(BakeOptions options)
        {
            int num1 = AnalysisData.Lines.Last + 1;
            int num2 = 0;
            for (int index = 1; index < num1; ++index)
            {
                StructLine pItem = AnalysisData.Lines[index];
                if (pItem != null && (pItem.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num2;
                    string sProperties = pItem.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54934));
                }
            }
            if (num2 > 0)
                options.ReportBuilder.Append(StringTable.Get(54951) + num2.ToString());
            int num3 = 0;
            int num4 = AnalysisData.StructAreas.Last + 1;
            for (int index = 1; index < num4; ++index)
            {
                StructArea pItem = AnalysisData.StructAreas[index];
                if (pItem != null && (pItem.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num3;
                    string sProperties = pItem.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54934));
                }
            }
            if (num3 <= 0)
                return;
            options.ReportBuilder.Append(StringTable.Get(54952) + num3.ToString());
        }

        /// <summary>
        /// Called from BakeElements after the areas are baked. It adds each new struct list (every
        /// list when BakeAll is set) to the model, with Last as an inclusive bound. A report entry
        /// is added only when at least one list was added.
        /// </summary>
        private void BakeStructLists(BakeOptions options)
        {
            int num1 = AnalysisData.StructLists.Last;
            int num2 = 0;
            for (int index = 1; index <= num1; ++index)
            {
                StructLists.StructList pItem = AnalysisData.StructLists[index];
                if (pItem != null && (pItem.Status == StructObj.STATUS.NEW || options.BakeAll))
                {
                    ++num2;
                    string sProperties = pItem.ToString();
                    if (options.LogBuilder != null)
                        options.LogBuilder.Append(sProperties + StringTable.Get(54986));
                    pItem.AddToModel(SapObject.SapModel);
                }
            }
            if (num2 <= 0)
                return;
            options.ReportBuilder.Append(StringTable.Get(54997) + num2.ToString());
        }
    }
}
