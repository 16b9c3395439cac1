using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;

//Using for AutoCAD
using BelviLix.Plugins.Products.AutoCAD.Shunt;
using BelviLix.Plugins.Products.AutoCAD;
using BelviLix.Plugins.Models;
using BelviLix.Plugins.ELMEVIK.ConnectionModule;

namespace BelviLix.Plugins.AutoCAD.ELMEVIK
{
    public class ELMEVIKShuntApplication : ShuntACADApplication, IExtensionApplication
    {
        #region Constants
        
        private const string AppPluginName = "ELMEVIK BelviLix Plugin for AutoCAD";
        private const string AppName = "ELMEVIK BelviLix Plugin";
        /// <summary>
        /// Passed to CommandInsert as-is, so every shunt inserted by this build carries this value;
        /// change it only when the insert behaviour is meant to be told apart.
        /// </summary>
        private const string PluginVersion = "20170601";

        /// <summary>
        /// These names are the command-line names used in the CommandMethod attributes below, and
        /// the ribbon definitions call the commands by the same constants.
        /// </summary>
        private const string BelviLixPluginCmdInsertShunt = "ELMEVIK_INSERT";
        private const string BelviLixPluginCmdCopyShunt = "ELMEVIK_COPY";
        private const string BelviLixPluginCmdUpdateShunt = "ELMEVIK_UPDATE";
        private const string BelviLixPluginCmdRecalculateShunt = "ELMEVIK_RECALC";
        private const string BelviLixPluginCmdViewDataShunt = "ELMEVIK_VIEW";

        #endregion Constants

        /// <summary>
        /// Customer Identification
        /// </summary>
        public ELMEVIKShuntApplication() 
            : base(AppPluginName, 
                "BelviLix.Plugins.AutoCAD.ELMEVIK.dll.log4net")
        {
            // Set before CustomerData so that the base class has its connection module in place by
            // the time Initialize and the commands run.
            shuntConnModule = new ShuntopacConnectionModule(); 

            // CustomerData object for individualization of BelviLix.
            CustomerData = CustomerData.CreateCustomerData("ELMEVIK", AppPluginName);
            // The XRecord application name is taken from AppPluginName, so changing that constant
            // changes the key under which shunt data is stored in the drawing.
            CustomerData.XRecordApplicationName = AppPluginName;
            CustomerData.Logo = Properties.Resources.customerLogo;
            CustomerData.ApplicationName = AppName;
        }

        #region IExtensionApplication Interface
        /// <summary>
        /// AutoCAD calls before rebuilding its command list. This method
        /// allows for the addition of new commands.
        /// </summary>
        public override void Initialize()
        {
            // Runs the base setup before the ribbon is built, so the panel is only created once
            // the shared shunt application is initialised.
            base.Initialize();
            
            // Create the ribbon panel button.
            CreateRibbonPanel(CreateRibbonButtonDefinitions());
        }

        /// <summary>
        /// AutoCAD calls this function just before shutting down.
        /// </summary>
        void IExtensionApplication.Terminate() { }

        #endregion IExtensionApplication Interface

        #region AutoCAD Commands

        /// <summary>
        /// Insert command
        /// </summary>
        [CommandMethod(BelviLixPluginCmdInsertShunt, CommandFlags.Session)]
        public void CommandInsertShunt()
        {
            CommandInsert(PluginVersion);
        }

        /// <summary>
        /// Copy command
        /// </summary>
        [CommandMethod(BelviLixPluginCmdCopyShunt, CommandFlags.Session)]
        public void CommandCopyShunt()
        {
            CommandCopy("Select the shunt unit to be copied");
        }

        /// <summary>
        /// Command for updating the shunt
        /// </summary>
        [CommandMethod(BelviLixPluginCmdUpdateShunt, CommandFlags.Session)]
        public void CommandUpdateShunt()
        {
            CommandUpdate("Select the shunt unit to be updated");
        }

        /// <summary>
        /// Like the other commands, this uses CommandFlags.Session and runs in the application
        /// context rather than in a single document's context.
        /// </summary>
        [CommandMethod(BelviLixPluginCmdRecalculateShunt, CommandFlags.Session)]
        public void CommandRecalculateShunt()
        {
            // The prompt asks for ENTER because this command takes a selection of one or more
            // shunt units, while the others ask for a single one.
            CommandRecalculate("Select the shunt unit(s) for recalculation and press ENTER");
        }

        /// <summary>
        /// Opens system info Dialog for selected shunt object.
        /// </summary>
        [CommandMethod(BelviLixPluginCmdViewDataShunt, CommandFlags.Session)]
        public void CommandViewShunt()
        {
            CommandView("Select the shunt unit to view technical data");
        }

        /// <summary>
        /// Builds one RibbonCommandData per command, giving the command name, label, tooltip,
        /// description, 32 px and 16 px icons, and the shared logo background; the buttons are
        /// added in the order of this list.
        /// </summary>
        private List<RibbonCommandData > CreateRibbonButtonDefinitions()
        {
            // The same bitmap is used as the background for every button, so it is fetched from
            // the resources only once.
            System.Drawing.Bitmap background = Properties.Resources.customerLogoRibbon;

            List<RibbonCommandData > data = new List<RibbonCommandData>();

            data.Add(new RibbonCommandData(
                BelviLixPluginCmdInsertShunt,
                "Insert shunt unit",
                "Insert a new shunt unit to BelviLix project\r\nwith Shuntopac calculation program.",
                "Command inserts a new shunt unit",
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.insert_shunt_unit_32,
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.insert_shunt_unit_16,
                background));

            // The tooltip says a copy is not recalculated, so users are sent to ELMEVIK_RECALC
            // for that.
            data.Add(new RibbonCommandData(
                BelviLixPluginCmdCopyShunt,
                "Copy shunt unit",
                "Copy selected shunt unit to BelviLix project.\r\nCalculation for the copied shunt unit can be\r\nexecuted with recalculate command.",
                "Command copies a shunt unit",
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.copy_shunt_unit_32,
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.copy_shunt_unit_16,
                background));

            // The tooltip asks users to balance the primary circuit in BelviLix first, because the
            // update uses the driving pressure at the shunt unit.
            data.Add(new RibbonCommandData(
                BelviLixPluginCmdUpdateShunt,
                "Update shunt unit",
                "Update selected shunt unit to BelviLix project\r\nwith Shuntopac calculation program.\r\nBefore starting the update operation,\r\nthe primary circuit should be balanced\r\nin BelviLix in order to get the accurate\r\ndriving pressure at the shunt unit.",
                "Command updates a shunt unit",
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.update_shunt_unit_32,
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.update_shunt_unit_16,
                background));

            data.Add(new RibbonCommandData(
                BelviLixPluginCmdRecalculateShunt,
                "Recalculate shunt units",
                "Recalculate selected shunt units to BelviLix\r\nproject with Shuntopac calculation program.\r\nConvenient way to update the shunt units\r\ncalculations once the primary circuit is completed.",
                "Command recalculates shunt units",
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.recalculate_shunt_units_32,
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.recalculate_shunt_units_16,
                background));

            data.Add(new RibbonCommandData(
                BelviLixPluginCmdViewDataShunt,
                "View technical data",
                "View technical data from selected shunt unit\r\nin BelviLix project.",
                "Command shows a shunt technical data",
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.view_shunt_tecnical_data_32,
                BelviLix.Plugins.AutoCAD.ELMEVIK.Properties.Resources.view_shunt_tecnical_data_16,
                background));

            return data;
        }

        #endregion AutoCAD Commands
    }
}
