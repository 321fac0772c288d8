/*
 * Imports a structural model from an attached SAP2000 instance into AnalysisData.
 * CheckLicenseAndImport connects first and calls ImportModel only when the connection succeeds.
 * ImportModel turns the present units into one set of scale factors and passes them, with the
 * status, to each import step. OLE warnings are switched off before connecting and switched back
 * on as ImportModel's last step. Errors caught in these methods are added as text to the caller's
 * messages list, and materials and section properties are the first two steps read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace ZenviNia.Structure
{
    public partial class StructureAnalysisModel : StructureModel
    {
        /// <summary>
        /// Connects with no license level specified and then imports. options.AttachToInstance and
        /// instancePath go straight to TryConnectToSap. On failure it returns false after showing a
        /// dialog.
        /// </summary>
        internal bool CheckLicenseAndImport(StructObj.STATUS status, string instancePath, ImportOptions options, List<string> messages)
        {
            // ImportModel re-enables these warnings as its final step, so on the success path they
            // stay off for the whole import.
            ggBasic.warningsOLE(false);
            string errorMessage = "";
            // errorMessage starts empty and is passed by ref so TryConnectToSap can fill it with a
            // reason when the connection fails.
            bool connected = TryConnectToSap(LicenseLevel.NOTDEFINED, instancePath, options.AttachToInstance, ref errorMessage);
            if (connected)
            {
                return ImportModel(status, options, messages);
            }
            // Only a non-empty reason is added, so a failed connection with no reason leaves
            // messages unchanged.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                messages.Add(errorMessage);
            }
            // The dialog is shown whether or not a reason was added to messages, so the user sees
            // every connection failure.
            MessageBox.Show("Could not attach to instance of " + ProductName + StringTable.sgk(22069), "Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        /// <summary>
        /// Reads the attached model in a fixed order: materials, sections, scale checks, nodes, springs,
        /// elements, definitions, loads and groups. Later steps can depend on what earlier steps
        /// put into AnalysisData, so keep this order. Each step's failure is logged and the import
        /// keeps going, so the result is always true.
        /// </summary>
        internal bool ImportModel(StructObj.STATUS status, ImportOptions options, List<string> messages)
        {
            // LengthTolerance is set here, before any step reads the model, so every later step
            // sees the same tolerance.
            double tolerance = 1E-05;
            LengthTolerance = tolerance;
            SAP2000v1.cSapModel sapModel = SapObject.SapModel;
            string message = "   Loading model : " + SapObject.SapModel.GetModelFilename();
            ggBasic.printMessage(message);
            // GetScaleFactors maps the model's present units to factors. The import passes on
            // their reciprocals, built below, and never passes the returned values themselves.
            StructureModel.ScaleFactors scaleFactors = GetScaleFactors(SapObject.SapModel.GetPresentUnits());
            double lengthScale = 1.0 / scaleFactors.ScaleLength;
            double momentScale = 1.0 / scaleFactors.ScaleMoment;
            // Displacement and force factors come from the reciprocal length and moment factors.
            // For example, ScaleLength 2 and ScaleMoment 4 give lengthScale 0.5 and momentScale
            // 0.25. displacementScale is then 0.25 / 9.8061 / 0.125 ≈ 0.204, and forceScale is
            // 0.25.
            double displacementScale = momentScale / 9.8061 / lengthScale / lengthScale / lengthScale;
            double forceScale = lengthScale * lengthScale;
            StructureModel.ScaleFactors scales = new StructureModel.ScaleFactors
            {
                ScaleLength = lengthScale,
                ScaleMoment = momentScale,
                ScaleDisplacement = displacementScale,
                ScaleForce = forceScale
            };
            // The materials and section steps catch their own errors and report them through
            // messages, so they need no try here.
            ImportMaterials(scales, status, messages);
            ImportSectionProperties(scales, status, messages);
            // Each wrapped step that throws adds a message tagged with a fixed suffix that names
            // the failing step. The import then continues with the next step.
            try
            {
                RunScaleChecks(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add("Error in function AnalysisModel.extractModelv2:ccz\r\n" + ex.Message);
            }
            // ImportNodes and ImportElements are given messages and called without a try here, so
            // any error they report goes through that list.
            ImportNodes(scales, status, messages);
            try
            {
                CheckSpringProperties(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add(StringTable.sgk(22816) + ex.Message);
            }
            // ImportElements is the only step that also receives the caller's import options.
            ImportElements(scales, status, options, messages);
            try
            {
                ImportDefinitions(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add("Error in function AnalysisModel.extractModelv2:cdi\r\n" + ex.Message);
            }
            try
            {
                ImportLoads(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add("Error in function AnalysisModel.extractModelv2:cdn\r\n" + ex.Message);
            }
            try
            {
                ImportGroups(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add("Error in function AnalysisModel.extractModelv2:cdp\r\n" + ex.Message);
            }
            // Turns back on the OLE warnings that CheckLicenseAndImport disabled before
            // connecting.
            ggBasic.warningsOLE(true);
            return true;
        }
        /// <summary>
        /// Adds one SapMaterial to AnalysisData.mStructMaterials for every material of each listed
        /// type. Ids start at 1 and keep counting across all types, so each material gets a unique
        /// id in the order it was read.
        /// </summary>
        private bool ImportMaterials(StructureModel.ScaleFactors scales, StructObj.STATUS status, List<string> messages)
        {
            // name is declared outside the loops so each catch can report the material that was
            // being read when the exception occurred.
            string name = "";
            int count = 0;
            int id = 1;
            // A one-element array is passed by ref, and GetNameList replaces it with the name list
            // and sets count. Each material type starts again from a fresh array.
            string[] names = new string[1];
            // These buffers are shared by every material of every type, and each query overwrites
            // them. temperature stays 0.0 and is passed as the temperature argument to every
            // property query.
            double elasticModulus = 0.0;
            double poissonRatio = 0.0;
            double thermalCoefficient = 0.0;
            double shearModulus = 0.0;
            double weight = 0.0;
            double mass = 0.0;
            double temperature = 0.0;
            int aluminumType = 0;
            int hysteresisType = 0;
            // For steel, count is not set by Count beforehand and comes only from GetNameList.
            // Steel, like every type below, is read only when GetNameList returns 0.
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.Steel) == 0)
            {
                double yieldStress = 0.0;
                double ultimateStress = 0.0;
                double expectedYieldStress = 0.0;
                double expectedUltimateStress = 0.0;
                double strainAtHardening = 0.0;
                double strainAtMaxStress = 0.0;
                double strainAtRupture = 0.0;
                double finalSlope = 0.0;
                int stressStrainType = 0;
                // A single try wraps the whole steel loop, so the first exception stops every
                // remaining steel material. The other types wrap each material separately and skip
                // only the one that failed.
                try
                {
                    for (int i = 0; i < count; i++)
                    {
                        name = (string)names.GetValue(i);
                        // Steel-specific values are read into locals, but the SapMaterial below is
                        // built from the isotropic properties and the weight only.
                        SapObject.SapModel.PropMaterial.GetOSteel_1(name, ref yieldStress, ref ultimateStress, ref expectedYieldStress, ref expectedUltimateStress, ref stressStrainType, ref hysteresisType, ref strainAtHardening, ref strainAtMaxStress, ref strainAtRupture, ref finalSlope, temperature);
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        // Elastic and shear moduli are multiplied by ScaleMoment / ScaleLength²,
                        // and weight is multiplied by ScaleDisplacement. For example, E = 2 with
                        // ScaleMoment 0.001 and ScaleLength 0.1 gives 2 × 0.001 / 0.01 = 0.2. id++
                        // hands out the current id and then advances the shared counter.
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.STEEL
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                }
                catch (Exception ex)
                {
                    messages.Add("Failed to read steel material " + name + ": " + ex.Message);
                }
            }
            names = new string[1];
            // Concrete and aluminum set count from Count before listing names. GetNameList then
            // sets it again by ref.
            count = SapObject.SapModel.PropMaterial.Count(SAP2000v1.eMatType.Concrete);
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.Concrete) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    // The try sits inside the loop, so a failing concrete material is reported and
                    // skipped, and later concrete materials are still read.
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.CONCRETE
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read concrete material " + name + ": " + ex.Message);
                    }
                }
            }
            names = new string[1];
            count = SapObject.SapModel.PropMaterial.Count(SAP2000v1.eMatType.Aluminum);
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.Aluminum) == 0)
            {
                string alloy = "";
                double compressiveYield = 0.0;
                double tensileYield = 0.0;
                double tensileUltimate = 0.0;
                double shearUltimate = 0.0;
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        // Aluminum-specific values are read, but the material is built only from
                        // the isotropic properties and the weight, and is tagged ALUMINIUM.
                        SapObject.SapModel.PropMaterial.GetOAluminum(name, ref aluminumType, ref alloy, ref compressiveYield, ref tensileYield, ref tensileUltimate, ref shearUltimate, ref hysteresisType, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.ALUMINIUM
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read aluminum material " + name + ": " + ex.Message);
                    }
                }
            }
            names = new string[1];
            // Cold-formed materials are read without a Count call, using the count that
            // GetNameList sets. They are tagged STEEL.
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.ColdFormed) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.STEEL
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read coldform steel material " + name + ": " + ex.Message);
                    }
                }
            }
            names = new string[1];
            // Rebar materials are also tagged STEEL and share the same id counter as every earlier
            // type.
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.Rebar) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.STEEL
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read rebar steel material " + name + ": " + ex.Message);
                    }
                }
            }
            names = new string[1];
            // Tendon materials are tagged STEEL as well, so at this point only concrete and
            // aluminum carry a material type other than STEEL.
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.Tendon) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.STEEL
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read tendon steel material " + name + ": " + ex.Message);
                    }
                }
            }
            names = new string[1];
            // Materials listed as NoDesign are tagged UNDEF, the only type given that tag here.
            if (SapObject.SapModel.PropMaterial.GetNameList(ref count, ref names, SAP2000v1.eMatType.NoDesign) == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    name = (string)names.GetValue(i);
                    try
                    {
                        SapObject.SapModel.PropMaterial.GetMPIsotropic(name, ref elasticModulus, ref poissonRatio, ref thermalCoefficient, ref shearModulus, temperature);
                        SapObject.SapModel.PropMaterial.GetWeightAndMass(name, ref weight, ref mass, temperature);
                        SAP.SapMaterial sapMaterial = new SAP.SapMaterial(id++, name, elasticModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, poissonRatio, shearModulus * scales.ScaleMoment / scales.ScaleLength / scales.ScaleLength, weight * scales.ScaleDisplacement, thermalCoefficient, 0.0)
                        {
                            Status = status,
                            mMaterialType = StructMaterial.MaterialTypes.UNDEF
                        };
                        AnalysisData.mStructMaterials.Add(sapMaterial);
                    }
                    catch (Exception ex)
                    {
                        messages.Add("Failed to read other material " + name + ": " + ex.Message);
                    }
                }
            }
            // Every failure was caught and reported above, so this method always returns true.
            return true;
        }
        /// <summary>
        /// Imports section properties in two steps. Frame and area sections report their own errors
        /// through messages. An exception in one of the solid, tendon and cable steps stops the ones after it.
        /// </summary>
        private bool ImportSectionProperties(StructureModel.ScaleFactors scales, StructObj.STATUS status, List<string> messages)
        {
            // Frame and area sections are loaded outside the try and are given messages to report
            // their own problems.
            LoadFrameSections(scales, status, messages);
            LoadAreaSections(scales, status, messages);
            // The solid, tendon and cable checks run in that order inside one try, and a single
            // tagged message covers whichever of them throws.
            try
            {
                CheckSolidProperties(scales, status);
                CheckTendonProperties(scales, status);
                CheckCableProperties(scales, status);
            }
            catch (Exception ex)
            {
                messages.Add("Error in function AnalysisModel.extractModelv2:csw\r\n" + ex.Message);
            }
            // Always returns true, even when one of the checks threw.
            return true;
        }
    }
}
