using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Autodesk.Windows;
using BelviLix.Plugins.AutoCAD.BL.Utils;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.Models.Shunt;
using BelviLix.Plugins.QPD.MagiComponents;
using BelviLix.Plugins.UI;
using log4net;
using log4net.Config;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Application;

namespace BelviLix.Plugins.Products.AutoCAD.Shunt
{
    /// <summary>
    /// Shunt plug-in for AutoCAD, individualized by the customer's derived class: its connection
    /// module, customer data, ribbon panel and command names
    /// </summary>
    public abstract class ShuntACADApplication
    {
        private const string SystemMissingMessage = "Object system definition is missing.";

        /// <summary>
        /// Connection to the customer's shunt dimensioning program, set by the customer's constructor
        /// </summary>
        protected ShuntDIMSwConnectionModule shuntConnModule;
        /// <summary>
        /// Shunt operations in BelviLix project, created by the first command that the instance runs
        /// </summary>
        protected ShuntService shuntService;
        private readonly string pluginName;
        private readonly ILog log;

        public CustomerData CustomerData { get; set; }

        /// <summary>
        /// Configure logging for the plug-in
        /// </summary>
        /// <param name="pluginName_">Plug-in name, also the logger name</param>
        /// <param name="log4netConfigFile_">log4net configuration file beside the plug-in's assembly</param>
        protected ShuntACADApplication(string pluginName_, string log4netConfigFile_)
        {
            pluginName = pluginName_;
            string pluginFolder = Path.GetDirectoryName(GetType().Assembly.Location);
            // The configuration writes its log file into this folder.
            GlobalContext.Properties["TempFolder"] = Path.GetTempPath();
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(ShuntACADApplication).Assembly), new FileInfo(Path.Combine(pluginFolder, log4netConfigFile_)));
            log = LogManager.GetLogger(typeof(ShuntACADApplication).Assembly, pluginName_);
        }

        /// <summary>
        /// Log that the plug-in is loaded
        /// </summary>
        public virtual void Initialize()
        {
            log.Info(pluginName + " loaded.");
        }

        #region Ribbon
        /// <summary>
        /// Add a tab of the customer to AutoCAD ribbon, with one panel of large command buttons
        /// </summary>
        /// <param name="commands_">Buttons in the order of the panel</param>
        protected void CreateRibbonPanel(List<RibbonCommandData> commands_)
        {
            RibbonPanelSource panelSource = new RibbonPanelSource();
            panelSource.Title = CustomerData.ApplicationName;
            foreach (RibbonCommandData command in commands_)
            {
                RibbonToolTip toolTip = new RibbonToolTip();
                toolTip.Title = command.Label;
                toolTip.Content = command.Tooltip;
                toolTip.Command = command.Command;
                toolTip.ExpandedImage = ToImageSource(command.Background);

                RibbonButton button = new RibbonButton();
                button.Text = command.Label;
                button.Description = command.Description;
                button.Size = RibbonItemSize.Large;
                button.LargeImage = ToImageSource(command.Image32);
                button.Image = ToImageSource(command.Image16);
                button.ToolTip = toolTip;
                button.CommandParameter = command.Command + " ";
                button.CommandHandler = new RibbonCommandHandler();
                panelSource.Items.Add(button);
            }

            RibbonPanel panel = new RibbonPanel();
            panel.Source = panelSource;
            RibbonTab tab = new RibbonTab();
            tab.Title = CustomerData.CustomerName;
            tab.Id = CustomerData.CustomerName;
            tab.Panels.Add(panel);
            ComponentManager.Ribbon.Tabs.Add(tab);
        }

        private static ImageSource ToImageSource(Bitmap bitmap_)
        {
            return Imaging.CreateBitmapSourceFromHBitmap(bitmap_.GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// Runs the command of a ribbon button, which AutoCAD hands in as the parameter
        /// </summary>
        private class RibbonCommandHandler : ICommand
        {
            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                RibbonButton button = parameter as RibbonButton;
                if (button != null) AcadApplication.DocumentManager.MdiActiveDocument.SendStringToExecute((string)button.CommandParameter, true, false, true);
            }
        }
        #endregion Ribbon

        #region Commands
        /// <summary>
        /// Insert a new shunt unit, calculated for the primary circuit of the picked pipe and the
        /// secondary circuit pipes
        /// </summary>
        /// <param name="pluginVersion_">Plug-in version sent to the calculation program</param>
        protected void CommandInsert(string pluginVersion_)
        {
            RunCommand("Insert", delegate
            {
                SelectObjectsRetVal retVal = SelectObjectsRetVal.OK;
                AcadHandlesList pipes = ACADUtils.SelectObjects(pluginName + " - Select a pipe in the primary circuit to be connected to the shunt unit", ref retVal, true);
                if (retVal != SelectObjectsRetVal.OK) return;

                List<BelviLixProjectSystem> heatSystems = ReadHeatingSystems();
                int systemID = MagiComUtils.GetMagiComUtilsInstance().GetPartAttribute<int>(pipes.GetHandlesList()[0], "/part/system/id");
                PrimaryCircuit primCircuit = shuntService.ReadPrimaryCircuitDataFromSystem(heatSystems, systemID);
                if (primCircuit == null)
                {
                    ShowMessage(SystemMissingMessage);
                    return;
                }
                SecondaryCircuit secCircuit = shuntService.ReadSecCircuitPipeData(heatSystems, primCircuit);
                if (secCircuit == null) return;

                Models.Shunt.Shunt shunt = shuntConnModule.StartInsertOperation(pluginVersion_, CustomerData.ApplicationName, primCircuit, secCircuit);
                if (shunt != null) shuntService.InsertShunt(shunt);
            });
        }

        /// <summary>
        /// Insert a copy of the selected shunt unit, not recalculated
        /// </summary>
        /// <param name="prompt_">Selection prompt</param>
        protected void CommandCopy(string prompt_)
        {
            RunCommand("Copy", delegate
            {
                Models.Shunt.Shunt shunt = shuntService.ShuntSelection(prompt_);
                if (shunt != null) shuntService.InsertShunt(shunt);
            });
        }

        /// <summary>
        /// Update the selected shunt unit with the calculation program
        /// </summary>
        /// <param name="prompt_">Selection prompt</param>
        protected void CommandUpdate(string prompt_)
        {
            RunCommand("Update", delegate
            {
                Models.Shunt.Shunt shunt = shuntService.ShuntSelection(prompt_);
                if (shunt == null) return;
                List<BelviLixProjectSystem> heatSystems = ReadHeatingSystems();
                double? pressureReq = shuntService.ReadPrimCircuitPressureRequirement(heatSystems);
                if (pressureReq == null) return;
                shuntService.UpdateShuntData(ref shunt, pressureReq, heatSystems);

                Models.Shunt.Shunt updatedShunt = shuntConnModule.StartUpdateOperation(CustomerData.ApplicationName, shunt);
                if (updatedShunt != null) SaveUpdatedShunt(shunt, updatedShunt);
            });
        }

        /// <summary>
        /// Recalculate the selected shunt units with the calculation program. Units whose result
        /// is neither Success nor Warning stay as they are.
        /// </summary>
        /// <param name="prompt_">Selection prompt, repeated until nothing is selected</param>
        protected void CommandRecalculate(string prompt_)
        {
            RunCommand("Recalculate", delegate
            {
                List<Models.Shunt.Shunt> shunts = new List<Models.Shunt.Shunt>();
                Models.Shunt.Shunt selected;
                while ((selected = shuntService.ShuntSelection(prompt_)) != null) shunts.Add(selected);
                if (shunts.Count == 0) return;

                List<BelviLixProjectSystem> heatSystems = ReadHeatingSystems();
                double? pressureReq = shuntService.ReadPrimCircuitPressureRequirement(heatSystems);
                if (pressureReq == null) return;
                for (int i = 0; i < shunts.Count; i++)
                {
                    Models.Shunt.Shunt shunt = shunts[i];
                    shuntService.UpdateShuntData(ref shunt, pressureReq, heatSystems);
                    shunts[i] = shunt;
                }

                // Replies come in the order of the shunt units sent.
                List<Models.Shunt.Shunt> replies = shuntConnModule.StartRecalculateOperation(CustomerData.ApplicationName, shunts);
                if (replies == null) return;
                for (int i = 0; i < replies.Count; i++)
                {
                    if (replies[i].CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Success ||
                        replies[i].CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Warning)
                        SaveUpdatedShunt(shunts[i], replies[i]);
                    else log.Warn("Shunt unit " + shunts[i].UserCode + " not recalculated: " + replies[i].CalcStatus);
                }
            });
        }

        /// <summary>
        /// Show the technical data of the selected shunt unit
        /// </summary>
        /// <param name="prompt_">Selection prompt</param>
        protected void CommandView(string prompt_)
        {
            RunCommand("View", delegate
            {
                Models.Shunt.Shunt shunt = shuntService.ShuntSelection(prompt_);
                if (shunt == null) return;

                StringBuilder text = new StringBuilder();
                text.AppendLine("Product: " + shunt.ProductID);
                text.AppendLine("User code: " + shunt.UserCode);
                text.AppendLine("Primary supply temperature: " + shunt.PrimCircuit.TempSupply + " °C");
                text.AppendLine("Primary return temperature: " + shunt.PrimCircuit.TempReturn + " °C");
                text.AppendLine("Primary flow: " + shunt.PrimCircuit.Flow_ls + " l/s");
                text.AppendLine("Primary driving pressure: " + shunt.PrimCircuit.DrivingPressure_Pa + " Pa");
                text.AppendLine("Primary pressure requirement: " + shunt.PrimCircuit.PressureReq_Pa + " Pa");
                text.AppendLine("Secondary supply temperature: " + shunt.SecCircuit.TempSupply + " °C");
                text.AppendLine("Secondary return temperature: " + shunt.SecCircuit.TempReturn + " °C");
                text.AppendLine("Secondary flow: " + shunt.SecCircuit.Flow_ls + " l/s");
                text.AppendLine("Secondary pressure drop: " + shunt.SecCircuit.PressureDrop_pa + " Pa");
                text.AppendLine("Control valve KV: " + shunt.CValve.KV);
                text.AppendLine("Control valve pressure drop: " + shunt.CValve.PressureDrop_Pa + " Pa");
                text.AppendLine("Balancing valve KV min: " + shunt.BValve.KVMin);
                text.AppendLine("Balancing valve KV max: " + shunt.BValve.KVMax);
                text.Append("Calculation status: " + shunt.CalcStatus);
                ShowMessage(text.ToString());
            });
        }
        #endregion Commands

        #region Helper functions
        /// <summary>
        /// Run a command, logging it, on the instance that AutoCAD creates for the document. A step
        /// that gives null has told the user already, or the command tells it; an exception is
        /// logged and its message shown, an empty one being a part attribute that the object lacks.
        /// </summary>
        private void RunCommand(string commandName_, Action command_)
        {
            log.Info(commandName_ + " command started.");
            if (shuntService == null) shuntService = new ShuntACADService(CustomerData.XRecordApplicationName);
            try
            {
                command_();
                log.Info(commandName_ + " command ended.");
            }
            catch (Exception err)
            {
                log.Error(commandName_ + " command failed.", err);
                ShowMessage(err.Message == string.Empty ? SystemMissingMessage : err.Message);
            }
        }

        /// <summary>
        /// Show a message to user, captioned with the application name
        /// </summary>
        protected virtual void ShowMessage(string message_)
        {
            System.Windows.MessageBox.Show(message_, CustomerData.ApplicationName);
        }

        /// <summary>
        /// Replace the shunt unit where the calculation program chose another product, else update it
        /// </summary>
        private void SaveUpdatedShunt(Models.Shunt.Shunt belviLixShunt_, Models.Shunt.Shunt updatedShunt_)
        {
            if (updatedShunt_.ProductID != belviLixShunt_.ProductID) shuntService.ReplaceShuntUnit(belviLixShunt_, updatedShunt_);
            else shuntService.UpdateShuntUnit(belviLixShunt_, updatedShunt_);
        }

        /// <summary>
        /// Read the heating systems of BelviLix project
        /// </summary>
        private static List<BelviLixProjectSystem> ReadHeatingSystems()
        {
            MagiComUtils magiComUtils = MagiComUtils.GetMagiComUtilsInstance();
            List<BelviLixProjectSystem> heatSystems = new List<BelviLixProjectSystem>();
            int count = magiComUtils.GetPartAttribute<int>(null, "/project/heating/system/count");
            for (int i = 0; i < count; i++)
            {
                BelviLixProjectSystem system = new BelviLixProjectSystem();
                system.ID = magiComUtils.GetPartAttribute<string>(null, "/project/heating/system[" + i + "]/id");
                heatSystems.Add(system);
            }
            return heatSystems;
        }
        #endregion Helper functions
    }
}
