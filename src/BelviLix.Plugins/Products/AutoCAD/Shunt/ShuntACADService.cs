using System.Collections.Generic;

using BelviLix.Plugins.AutoCAD.BL.Utils;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.QPD;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using BelviLix.Plugins.QPD.MagiComponents;
using MagiComponents.v2016_8_1.ELMEVIK;
using log4net;

namespace BelviLix.Plugins.Products.AutoCAD.Shunt
{
    public class ShuntACADService : ShuntService
    {
        private const string ShuntPartTypeDefine = "EWAPART_SHUNT";
        public string XRecAppName { get; private set; }
        private const string XRecAppKey = "shuntAsXML";
        private readonly MagiComUtils magiComUtils;
        private QPDManager qpdManager;

        public ShuntACADService(string pluginName_)
        {
            XRecAppName = pluginName_;
            magiComUtils = MagiComUtils.GetMagiComUtilsInstance();
        }

        #region Shunt insertion operations
        /// <summary>
        /// Shunt unit insertion to BelviLix project
        /// </summary>
        /// <param name="shunt">Shunt to be inserted to BelviLix project</param>
        /// <returns>Indication of successful or failed shunt insert operation, 'true' if insertion was successful</returns>
        public override bool InsertShunt(Models.Shunt.Shunt shunt)
        {
            try
            {
                // The temporary QPD database has to exist before AddDeviceToBelviLixProject reads
                // shunt.QpdFileName. It is deleted once the add has returned, whatever its result.
                CreateTempDatabase(shunt);
                int ret = magiComUtils.AddDeviceToBelviLixProject(shunt.QpdFileName, "hShuntStationType", shunt.UserCode, shunt.ProductID, shunt.ProductID);
                DeleteTempDatabase(shunt);

                // A nonzero return means the device was not added. The empty exception only sends
                // control to the catch, which shows the user message.
                if (ret != 0) throw new Exception();

                // The local origin and axes are transformed by the current UCS so the new shunt is
                // placed in the user's coordinate system.
                Point3D ipoint = ACADUtils.TransformByUCS(new Point3D(0, 0, 0));
                Vector3D xaxisdir = ACADUtils.TransformByUCS(new Vector3D(1, 0, 0));
                Vector3D normaldir = ACADUtils.TransformByUCS(new Vector3D(0, 0, 1));

                string partID = magiComUtils.CreateShunt("hShuntStationType", shunt.UserCode, shunt.ProductID, shunt.ProductID, ShuntPartTypeDefine,
                    shunt.PrimCircuit.SystemID.ToString(), // Primary supply system id
                    shunt.SecCircuit.SystemID.ToString(), // Secondary supply system id
                    shunt.PrimCircuit.Flow_ls.ToString(),
                    shunt.PrimCircuit.DrivingPressure_Pa.ToString(),
                    shunt.BValve.KVMin.ToString(),
                    shunt.BValve.KVMax.ToString(),
                    shunt.CValve.KV.ToString(),
                    Models.Shunt.Shunt.DeltaTMode.UserGiven.ToString(),
                    shunt.DeltaT().ToString(),
                    5.0.ToString(),
                    5.0.ToString(),
                    ipoint, xaxisdir, normaldir);

                // CreateShunt returns a string, and only a real AutoCAD handle counts as success.
                if (!AcadHandlesList.IsRealAcadHandle(partID)) throw new Exception();

                // These steps run in order on the new part. Dialog behaviors, pressure drop and
                // XML data are attached before the user moves it, and the move erases the whole
                // package and gives 'false' if the user cancels.
                SetShuntDialogAttributeList(partID);
                SetPressureDropForShunt(partID, shunt);
                SetShuntXMLDataToXRec(partID, shunt);
                return MakeShuntObjectMovable(partID);
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot insert shunt unit to BelviLix project.",
                    "Shunt insert operation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            return false;
        }
        #endregion

        #region Shunt selection operations
        /// <summary>
        /// Read primary circuit data from heating system selected in primary circuit pipe
        /// </summary>
        /// <param name="heatSystems">All systems in BelviLix project</param>
        /// <param name="systemID">SystemID</param>
        /// <returns>Primary circuit data</returns>
        public override PrimaryCircuit ReadPrimaryCircuitDataFromSystem(List<BelviLixProjectSystem> heatSystems, int systemID)
        {
            var primCircuit = new PrimaryCircuit();
            // A system ID that is not found gives an empty index, and no primary circuit.
            string systemIndex = FindSystemIndex(ref heatSystems, systemID);
            if (!string.IsNullOrEmpty(systemIndex))
            {
                primCircuit.SystemID = systemID;
                primCircuit.TempSupply = magiComUtils.GetPartAttribute<double>(string.Empty, "/project/heating/system[" + systemIndex + "]/temp/supply");
                primCircuit.TempReturn = magiComUtils.GetPartAttribute<double>(string.Empty, "/project/heating/system[" + systemIndex + "]/temp/return");
            }
            else return null;
            return primCircuit;
        }

        /// <summary>
        /// Let user select pipes in secondary circuit where the shunt is connected
        /// </summary>
        /// <param name="heatSystems_">Temperatures for supply and return pipes in given heat system</param>
        /// <param name="primCircuit_">Primary circuit</param>
        /// <returns>Secondary circuit</returns>
        public override SecondaryCircuit ReadSecCircuitPipeData(List<BelviLixProjectSystem> heatSystems_, PrimaryCircuit primCircuit_)
        {
            string reportStr = string.Empty;
            string caption = "Secondary circuit pipe selection";
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxImage icon = MessageBoxImage.Hand;
            var secCircuit = new SecondaryCircuit();
            var pipeSelections = new List<PipeSelectionData>();

            pipeSelections.Add(new PipeSelectionData(XRecAppName + " - Select the SUPPLY pipe in the secondary circuit to be connected to the shunt unit"));
            pipeSelections.Add(new PipeSelectionData(XRecAppName + " - Select the RETURN pipe in the secondary circuit to be connected to the shunt unit"));

            foreach (PipeSelectionData data in pipeSelections)
            {
                while (true)
                {
                    SelectObjectsRetVal retVal = SelectObjectsRetVal.OK;
                    AcadHandlesList returnList = PipeSelection(ref retVal, data.Prompt);
                    if (retVal == SelectObjectsRetVal.OK)
                    {
                        foreach (string partHandle in returnList.GetHandlesList())
                        {
                            try
                            {
                                string type = magiComUtils.GetPartAttribute<string>(partHandle, "/part/type/name");
                                data.SystemID = magiComUtils.GetPartAttribute<int>(partHandle, "/part/system/id");
                                string systemIndex = FindSystemIndex(ref heatSystems_, data.SystemID);

                                // An "Open end" part is accepted for either pipe role. Any other
                                // type, or a pipe of the wrong role, falls through to the
                                // exception below.
                                if (((data.Prompt.Contains("SUPPLY")) && (type == "Pipe/supply" || type.Contains("Open end"))) && !string.IsNullOrEmpty(systemIndex))
                                {
                                    data.Pressure = magiComUtils.GetPartAttribute<double>(partHandle, "/part/ptot_sizingflow/pa");
                                    data.Temperature = magiComUtils.GetPartAttribute<double>(partHandle, "/project/heating/system[" + systemIndex + "]/temp/supply");
                                    CheckSecCircuitBalancing(data.Pressure, data.Temperature, null);
                                }
                                else if ((data.Prompt.Contains("RETURN")) && (type == "Pipe/return" || type.Contains("Open end")) && !string.IsNullOrEmpty(systemIndex))
                                {
                                    // This works only because the SUPPLY entry is handled before
                                    // the RETURN entry in the list. By the time the return pipe is
                                    // read, pipeSelections[0] already holds the supply system,
                                    // pressure and temperature.
                                    if (pipeSelections[0].SystemID == pipeSelections[1].SystemID)
                                    {
                                        data.Pressure = magiComUtils.GetPartAttribute<double>(partHandle, "/part/ptot_sizingflow/pa");
                                        data.Temperature = magiComUtils.GetPartAttribute<double>(partHandle, "/project/heating/system[" + systemIndex + "]/temp/return");
                                        secCircuit.Flow_ls = magiComUtils.GetPartAttribute<double>(partHandle, "/part/qv_sizingflow/ls");
                                        secCircuit.SystemID = pipeSelections[0].SystemID;
                                        secCircuit.TempSupply = pipeSelections[0].Temperature;
                                        secCircuit.TempReturn = pipeSelections[1].Temperature;
                                        // The secondary pressure drop is the absolute difference
                                        // of the two pipe pressures. For example, supply 12000 Pa
                                        // and return 9500 Pa give 2500 Pa, and the same result
                                        // comes out if the two are swapped.
                                        secCircuit.PressureDrop_pa = Math.Abs(pipeSelections[0].Pressure - pipeSelections[1].Pressure);
                                        CheckSecCircuitBalancing(secCircuit.PressureDrop_pa, data.Temperature, secCircuit.Flow_ls);
                                        // Leaving the loop after the first valid return pipe means
                                        // any further handles from the same selection are ignored.
                                        break;
                                    }
                                    else throw new Exception("Selected pipes are not in the same system.");
                                }
                                else throw new Exception("Selected object is not a supply or return pipe.");
                            }
                            catch (Exception err)
                            {
                                // An exception thrown with no message is taken to mean that a part
                                // attribute lookup failed. That covers the case where the object
                                // has no system, so it gets its own user message.
                                if (err.Message == string.Empty) reportStr = "Object system definition is missing.";
                                else reportStr = err.Message;
                                MessageBox.Show(reportStr, caption, button, icon);
                                return null;
                            }
                        }
                        // Only the handles from the first successful pick are processed. A valid
                        // supply pipe is followed by a break out of the retry loop, which moves on
                        // to the RETURN prompt.
                        break;
                    }
                    else if (retVal == SelectObjectsRetVal.Cancelled) return null;
                    else
                    {
                        // This message is shown for a selection error. The loop then asks again
                        // with the same prompt.
                        if (data.Prompt.Contains("SUPPLY")) reportStr = "Selected object is not a supply pipe.";
                        else if (data.Prompt.Contains("RETURN")) reportStr = "Selected object is not a return pipe.";
                        MessageBox.Show(reportStr, caption, button, icon);
                    }
                }
            }
            return secCircuit;
        }


        /// <summary>
        /// Let user select a pipe in primary circuit where the shunt is connected
        /// </summary>
        /// <param name="heatSystems_">Main heating systems</param>
        /// <returns>Pressure requirement for primary supply pipe</returns>
        public override double? ReadPrimCircuitPressureRequirement(List<BelviLixProjectSystem> heatSystems_)
        {
            string reportStr = string.Empty;
            string caption = "Primary circuit pipe selection";
            MessageBoxButton button = MessageBoxButton.OK;
            MessageBoxImage icon = MessageBoxImage.Hand;
            var pipeSelections = new List<PipeSelectionData>();

            pipeSelections.Add(new PipeSelectionData(XRecAppName + " BelviLix plugin - Select the SUPPLY pipe in the primary circuit near main pump"));
            pipeSelections.Add(new PipeSelectionData(XRecAppName + " BelviLix plugin - Select the RETURN pipe in the primary circuit near main pump"));

            for (int i = 0; i < pipeSelections.Count; i++)
            {
                PipeSelectionData data = pipeSelections[i];
                SelectObjectsRetVal retVal = SelectObjectsRetVal.OK;
                AcadHandlesList returnList = PipeSelection(ref retVal, data.Prompt);
                if (retVal == SelectObjectsRetVal.OK)
                {
                    foreach (string partHandle in returnList.GetHandlesList())
                    {
                        try
                        {
                            string type = magiComUtils.GetPartAttribute<string>(partHandle, "/part/type/name");
                            data.SystemID = magiComUtils.GetPartAttribute<int>(partHandle, "/part/system/id");
                            string systemIndex = FindSystemIndex(ref heatSystems_, data.SystemID);
                            if ((((data.Prompt.Contains("SUPPLY")) && (type == "Pipe/supply")) || (data.Prompt.Contains("RETURN") && type == "Pipe/return") || type.Contains("Open end")) && !string.IsNullOrEmpty(systemIndex)) data.Pressure = magiComUtils.GetPartAttribute<double>(partHandle, "/part/ptot_sizingflow/pa");
                            else throw new Exception();
                        }
                        catch (Exception)
                        {
                            reportStr = "Selected object is not a supply or return pipe\r\n" +
                                                   "or object has no defined system.";
                            MessageBox.Show(reportStr, caption, button, icon);
                            // Decrementing i makes the loop repeat the same prompt after a
                            // rejected pick. A failed pick is skipped instead, so that entry keeps
                            // SystemID 0 and Pressure 0; a cancelled pick ends the selection.
                            --i;
                            break;
                        }
                    }
                }
                else if (retVal == SelectObjectsRetVal.Cancelled) return null;
                else continue;
            }
            // When one of the picks was skipped, both SystemIDs can still match at 0, and the
            // result is then the pressure of the other pipe alone.
            if (pipeSelections[0].SystemID != pipeSelections[1].SystemID)
            {
                reportStr = "Selected pipes are not in the same system.";
                MessageBox.Show(reportStr, caption, button, icon);
                return null;
            }
            // The primary pressure requirement is the absolute supply/return pressure difference
            // near the main pump. For example, 30000 Pa and 22000 Pa give 8000 Pa.
            return Math.Abs(pipeSelections[0].Pressure - pipeSelections[1].Pressure);
        }


        /// <summary>
        /// Shunt unit selection in BelviLix project
        /// </summary>
        /// <param name="prompt_">Selection prompt to be showed to user</param>
        /// <returns>Selected shunt unit from BelviLix project</returns>
        public override Models.Shunt.Shunt ShuntSelection(string prompt_)
        {
            SelectObjectsRetVal retVal = SelectObjectsRetVal.OK;
            AcadHandlesList partHandles = ACADUtils.SelectObjects(prompt_, ref retVal, true);

            switch (retVal)
            {
                case SelectObjectsRetVal.OK:
                    foreach (string partHandle in partHandles.GetHandlesList())
                    {
                        try
                        {
                            if (ShuntPartTypeDefine == magiComUtils.GetPartAttribute<string>(partHandle, "/part/type/define"))
                            {
                                string xmlSerializedString = XDataUtils.GetXrecord(partHandle, XRecAppName, XRecAppKey);
                                if (!string.IsNullOrEmpty(xmlSerializedString))
                                {
                                    // Shunt data read from BelviLix device
                                    var shunt = XmlSerializeUtils.DeserializeObject<Models.Shunt.Shunt>(xmlSerializedString);
                                    shunt.Handle = partHandle;
                                    shunt.PrimCircuit.SystemID = magiComUtils.GetPartAttribute<int>(partHandle, "/part/system/id");
                                    // The handle list is reassigned here, but the enclosing
                                    // foreach keeps iterating over the list it started with.
                                    // Because this branch returns, no later iteration happens
                                    // anyway.
                                    partHandles = MagiComUtils.GetMagiComUtilsInstance().GetPackagePartList(partHandle);
                                    // The secondary system ID is read from the second part in the
                                    // package list, so this depends on the order of that list. A
                                    // package with one part or fewer is rejected.
                                    if (partHandles.Count > 1) shunt.SecCircuit.SystemID = magiComUtils.GetPartAttribute<int>(partHandles.GetHandlesList()[1], "/part/system/id");
                                    else throw new Exception();
                                    return shunt;
                                }
                                // Both of these throws are caught just below and shown to the
                                // user, and then the next selected handle is tried.
                                throw new Exception("Unable to access shunt data.");
                            }
                            throw new Exception("Selected object is not a shunt unit.");
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show(err.Message, "Shunt selection", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }
                    break;
                case SelectObjectsRetVal.Cancelled:
                case SelectObjectsRetVal.Error:
                default:
                    return null;
            }
            // This is reached when none of the selected handles was a readable shunt unit.
            return null;
        }


        #endregion

        #region Shunt update operations
        /// <summary>
        /// Read updated data for shunt from BelviLix project and update 'shunt_'
        /// </summary>
        /// <param name="shunt_">Shunt BelviLix project</param>
        /// <param name="pressureReq_">Pressure requirement of primary circuit</param>
        /// <param name="heatSystems_">Heating systems in BelviLix project</param>
        public override void UpdateShuntData(ref Models.Shunt.Shunt shunt_, double? pressureReq_, List<BelviLixProjectSystem> heatSystems_)
        {
            string systemIndex = string.Empty;
            // The primary and secondary circuits can be in different systems, so the system index
            // is looked up separately for each before its temperatures are read.
            systemIndex = FindSystemIndex(ref heatSystems_, shunt_.PrimCircuit.SystemID);
            shunt_.PrimCircuit.DrivingPressure_Pa = magiComUtils.GetPartAttribute<double>(shunt_.Handle, "/part/shunt/drivingpressure/pa");
            shunt_.PrimCircuit.Flow_ls = magiComUtils.GetPartAttribute<double>(shunt_.Handle, "/part/shunt/primary/qv/ls");
            // A null requirement is stored as 0.
            shunt_.PrimCircuit.PressureReq_Pa = pressureReq_.GetValueOrDefault();
            shunt_.PrimCircuit.TempSupply = magiComUtils.GetPartAttribute<double>(null, "/project/heating/system[" + systemIndex + "]/temp/supply");
            shunt_.PrimCircuit.TempReturn = magiComUtils.GetPartAttribute<double>(null, "/project/heating/system[" + systemIndex + "]/temp/return");

            systemIndex = FindSystemIndex(ref heatSystems_, shunt_.SecCircuit.SystemID);
            shunt_.SecCircuit.Flow_ls = magiComUtils.GetPartAttribute<double>(shunt_.Handle, "/part/shunt/secondary/qv/ls");
            shunt_.SecCircuit.PressureDrop_pa = magiComUtils.GetPartAttribute<double>(shunt_.Handle, "/part/shunt/secondary/dp/pa");
            shunt_.SecCircuit.TempSupply = magiComUtils.GetPartAttribute<double>(null, "/project/heating/system[" + systemIndex + "]/temp/supply");
            shunt_.SecCircuit.TempReturn = magiComUtils.GetPartAttribute<double>(null, "/project/heating/system[" + systemIndex + "]/temp/return");
        }

        /// <summary>
        /// Update shunt unit which user has modified
        /// </summary>
        /// <param name="belviLixShunt">Shunt unit in BelviLix project</param>
        /// <param name="updatedShunt">Shunt unit user has updated</param>
        public override bool UpdateShuntUnit(Models.Shunt.Shunt belviLixShunt, Models.Shunt.Shunt updatedShunt)
        {
            try
            {
                // Standard properties
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/usercode", updatedShunt.UserCode);

                //Shunt defined properties
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/qv_sizing/ls", updatedShunt.PrimCircuit.Flow_ls);
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/drivingpressure/min/pa", updatedShunt.PrimCircuit.DrivingPressure_Pa);
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/controlvalve/kv", updatedShunt.CValve.KV);
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/balancingvalve/kv/dpmin", updatedShunt.BValve.KVMin);
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/balancingvalve/kv/dpmax", updatedShunt.BValve.KVMax);
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/deltaTmode/id", (Models.Shunt.Shunt.DeltaTMode.UserGiven).ToString());
                magiComUtils.SetPartAttribute(belviLixShunt.Handle, "/part/shunt/deltat/c", updatedShunt.DeltaT().ToString());

                // Xrecord is updated last because it contains modified shunt data
                SetShuntXMLDataToXRec(belviLixShunt.Handle, updatedShunt);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot update shunt unit data.",
                    "Shunt update operation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            return false;
        }

        /// <summary>
        /// EnergyMath replacement of shunt unit in BelviLix project
        /// </summary>
        /// <param name="belviLixshunt">Shunt unit in BelviLix project</param>
        /// <param name="updatedShunt">Shunt data from EnergyMath</param>
        /// <returns>Result of replacement</returns>
        public override bool ReplaceShuntUnit(Models.Shunt.Shunt belviLixshunt, Models.Shunt.Shunt updatedShunt)
        {
            try
            {
                CreateTempDatabase(updatedShunt);
                int ret = magiComUtils.AddDeviceToBelviLixProject(updatedShunt.QpdFileName, "hShuntStationType", updatedShunt.UserCode, updatedShunt.ProductID, updatedShunt.ProductID);
                DeleteTempDatabase(updatedShunt);

                if (ret != 0) throw new Exception();

                // The old part's position, direction and normal are read, and the replacement is
                // created in the same place before the old part is erased.
                if (!AcadHandlesList.IsRealAcadHandle(belviLixshunt.Handle)) throw new Exception();

                Point3D ipoint = magiComUtils.GetPartAttribute<Point3D>(belviLixshunt.Handle, "/part/position/wcs");
                Vector3D xaxisdir = magiComUtils.GetPartAttribute<Vector3D>(belviLixshunt.Handle, "/part/direction/wcs");
                Vector3D normaldir = magiComUtils.GetPartAttribute<Vector3D>(belviLixshunt.Handle, "/part/normal/wcs");
                string partID = magiComUtils.CreateShunt("hShuntStationType", updatedShunt.UserCode, updatedShunt.ProductID, updatedShunt.ProductID, ShuntPartTypeDefine,
                    belviLixshunt.PrimCircuit.SystemID.ToString(), // Primary supply system id
                    belviLixshunt.SecCircuit.SystemID.ToString(), // Secondary supply system id
                    updatedShunt.PrimCircuit.Flow_ls.ToString(),
                    updatedShunt.PrimCircuit.DrivingPressure_Pa.ToString(),
                    updatedShunt.BValve.KVMin.ToString(),
                    updatedShunt.BValve.KVMax.ToString(),
                    updatedShunt.CValve.KV.ToString(),
                    Models.Shunt.Shunt.DeltaTMode.UserGiven.ToString(),
                    updatedShunt.DeltaT().ToString(),
                    5.0.ToString(),
                    5.0.ToString(),
                    ipoint, xaxisdir, normaldir);

                if (!AcadHandlesList.IsRealAcadHandle(partID)) throw new Exception();
                // The old unit is erased only now, so a failed creation leaves it in the project.
                magiComUtils.ErasePart(belviLixshunt.Handle);

                updatedShunt.Handle = partID;
                updatedShunt.PrimCircuit.SystemID = belviLixshunt.PrimCircuit.SystemID;
                updatedShunt.SecCircuit.SystemID = belviLixshunt.SecCircuit.SystemID;

                SetShuntDialogAttributeList(partID);
                SetPressureDropForShunt(partID, updatedShunt);
                SetShuntXMLDataToXRec(partID, updatedShunt);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot update shunt unit model.",
                    "Shunt update operation", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            return false;
        }
        #endregion

        #region Helper functions
        /// <summary>
        /// Set shunt unit dialogs to be open when shunt data is edited in BelviLix project
        /// </summary>
        /// <param name="acadHandle">AutoCAD handle of shunt unit</param>
        private void SetShuntDialogAttributeList(string acadHandle)
        {
            int version = magiComUtils.GetVersion();
            var shuntAttributeCodes = new List<string>();
            // Parts from version 20172300 onward get four separate property-panel lock codes.
            // Older versions get the single "not user editable" code.
            if (version >= 20172300)
            {
                shuntAttributeCodes.Add(ShuntBehaviorCodes.ShuntValveConfTypeDisabledInPP);
                shuntAttributeCodes.Add(ShuntBehaviorCodes.ShuntValveKVValuesDisabledInPP);
                shuntAttributeCodes.Add(ShuntBehaviorCodes.ShuntSizingFlowDisabledInPP);
                shuntAttributeCodes.Add(ShuntBehaviorCodes.ShuntTempDiffDisabledinPP);
            }
            else shuntAttributeCodes.Add(ShuntBehaviorCodes.ShuntNotUserEditableInPP);

            // The behavior list is space separated. Codes already present are skipped, so calling
            // this repeatedly does not append duplicates.
            string[] currentAttribs = magiComUtils.GetPartAttribute<string>(acadHandle, "/part/behavior/list").Split(' ');
            foreach (string code in shuntAttributeCodes)
            {
                if (!currentAttribs.Contains(code)) magiComUtils.SetPartAttribute(acadHandle, "/part/behavior/list/append", code);
            }
        }

        /// <summary>
        /// Set pressure difference value used with shunt dialog
        /// </summary>
        /// <param name="acadHandle">AutoCAD handle of shunt unit</param>
        /// <param name="shunt">Shunt unit</param>
        private void SetPressureDropForShunt(string acadHandle, Models.Shunt.Shunt shunt)
        {
            magiComUtils.SetPartAttribute(acadHandle, "/part/dp_set/pa", shunt.CValve.PressureDrop_Pa);
        }


        /// <summary>
        /// Make shunt unit movable around the building
        /// </summary>
        /// <param name="acadHandle">Shunt AutoCAD handle</param>
        /// <returns>'true' if the user placed the shunt unit, 'false' if the unit was erased</returns>
        private bool MakeShuntObjectMovable(string acadHandle)
        {
            AcadHandlesList attachedParts = MagiComUtils.GetMagiComUtilsInstance().GetPackagePartList(acadHandle);
            // The shunt itself is added to its package parts so that the jig moves the whole group
            // together.
            attachedParts.Add(acadHandle);

            Point3D partLocation = magiComUtils.GetPartAttribute<Point3D>(acadHandle, "/part/position/wcs");
            JigglerUtils.JigglingResult jiggleRet = JigglerUtils.Jigg(attachedParts, partLocation);
            // Anything other than Commit erases the shunt and all attached parts.
            if (jiggleRet != JigglerUtils.JigglingResult.Commit)
                magiComUtils.ErasePart(attachedParts);
            return jiggleRet == JigglerUtils.JigglingResult.Commit;
        }

        /// <summary>
        /// Let user select a pipe
        /// </summary>
        /// <param name="returnValue">SelectObjectsRetVal value</param>
        /// <param name="prompt">Prompt string to user</param>
        /// <returns>List of AutoCAD handles of real pipe parts</returns>
        private AcadHandlesList PipeSelection(ref SelectObjectsRetVal returnValue, string prompt)
        {
            return ACADUtils.SelectObjects(prompt, ref returnValue, true);
        }

        /// <summary>
        /// Find heat system secondary connection BelviLix project based on system ID
        /// </summary>
        /// <param name="heatSystems">Heat systems in BelviLix project</param>
        /// <param name="systemID">Heat system ID</param>
        /// <returns>Index of heat system in heat systems collection, empty if there is no such system</returns>
        private string FindSystemIndex(ref List<BelviLixProjectSystem> heatSystems, int systemID)
        {
            // List.FindIndex returns -1 when no system matches, which the callers' IsNullOrEmpty
            // checks are to see as empty.
            int index = heatSystems.FindIndex(m => m.ID == systemID.ToString());
            return index < 0 ? string.Empty : index.ToString();
        }

        /// <summary>
        /// Set updated shunt data to Xrecord as XML serialized string
        /// </summary>
        /// <param name="acadHandle">Shunt AutoCAD handle</param>
        /// <param name="shunt">Shunt to be serialized to Xrecord</param>
        private void SetShuntXMLDataToXRec(string acadHandle, Models.Shunt.Shunt shunt)
        {
            string xmlSerializedString = XmlSerializeUtils.SerializeObject<Models.Shunt.Shunt>(shunt);
            XDataUtils.SetXrecord(acadHandle, XRecAppName, XRecAppKey, xmlSerializedString);
        }

        /// <summary>
        /// Create temp QPD database file
        /// </summary>
        /// <param name="customerShunt">Customer data from EnergyMath</param>
        private void CreateTempDatabase(Models.Shunt.Shunt customerShunt)
        {
            // A new QPDManager is created on every call. DeleteTempDatabase uses the most recent
            // one, so each create must be followed by its delete before the next create.
            qpdManager = new QPDManager();
            qpdManager.OpenDB();
            qpdManager.CreateShuntRecords(customerShunt);
            qpdManager.CloseDB();
        }

        /// <summary>
        /// Delete temp QPD database file
        /// </summary>
        /// <param name="shunt_">Shunt unit</param>
        private void DeleteTempDatabase(Models.Shunt.Shunt shunt_)
        {
            qpdManager.DeleteDB(shunt_.QpdFileName);
        }

        /// <summary>
        /// Check if secondary circuit is balanced. If the circuit is NOT balanced, it will stop the shunt selecting or updating process.
        /// </summary>
        /// <param name="pressure_">Secondary circuit pressure</param>
        /// <param name="temperature_">Secondary circuit temperature</param>
        /// <param name="flow_">Secondary circuit flow</param>
        private void CheckSecCircuitBalancing(double pressure_, double temperature_, double? flow_)
        {
            // A supply pipe is checked with a null flow and needs only a positive pressure and
            // temperature. A return pipe also needs a positive flow. Any zero, negative or NaN
            // value throws, and the pipe-selection catch reports the message and ends the
            // selection with null.
            if ((flow_ == null) && (pressure_ > 0 && temperature_ > 0)) return;
            else if ((pressure_ > 0 && temperature_ > 0) && (flow_ > 0 && flow_ != null)) return;
            else throw new Exception("Secondary circuit is not balanced.\r\nBalance circuit before inserting a new shunt unit.");
        }
        #endregion

        #region Helper classes
        /// <summary>
        /// This holds one pick's prompt and the values read from it. The prompt text containing
        /// "SUPPLY" or "RETURN" decides how the pick is validated.
        /// </summary>
        public class PipeSelectionData
        {
            public PipeSelectionData(string prompt_)
            {
                Prompt = prompt_;
            }
            public string Prompt { get; set; }
            public int SystemID { get; set; }
            public double Pressure { get; set; }
            public double Temperature { get; set; }
        }

        /// <summary>
        /// These are behavior codes appended to the part's "/part/behavior/list".
        /// </summary>
        private class ShuntBehaviorCodes
        {
            public const string ShuntNotUserEditableInPP = "125001";
            public const string ShuntValveConfTypeDisabledInPP = "125002";
            public const string ShuntValveKVValuesDisabledInPP = "125003";
            public const string ShuntMinDriveDPDisabledInPP = "125004";
            public const string ShuntSizingFlowDisabledInPP = "125005";
            public const string ShuntTempDiffDisabledinPP = "125006";
        }
        #endregion Helper classes
    }
}
