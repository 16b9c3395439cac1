/*
 * Runs the insert, update and recalculate operations by turning the caller's circuit or shunt data
 * into XML strings, opening a modal ShuntopacView with those strings and a mode, and turning the
 * strings the view gathers in ShuntopacOutputList back into Shunt objects. Insert builds its own
 * input_params XML from two circuits, while update and recalculate serialize whole Shunt objects
 * with XmlSerializeUtils. Each operation blocks on ShowDialog and reads results only when the
 * dialog result is true. A cancelled dialog gives null with no message, and a failure inside a try
 * block shows a message box and also gives null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Xml;

using UI = BelviLix.Plugins.UI;
using Models = BelviLix.Plugins.Models;

namespace BelviLix.Plugins.ELMEVIK.ConnectionModule
{
   public class ShuntopacConnectionModule: UI.ShuntDIMSwConnectionModule
   {
      /// <summary>
      /// Builds one input_params element with eight children. Each value uses its parameterless
      /// ToString, so numbers follow the current culture: 0.5 is written as "0,5" under a culture
      /// whose decimal separator is a comma.
      /// </summary>
      private string GenerateInsertXMLForShuntopac(string pluginVersion,
                                                   Models.Shunt.PrimaryCircuit primCircuit,
                                                   Models.Shunt.SecondaryCircuit secCircuit)
      {
         StringBuilder stringBuilder = new StringBuilder();
         XmlWriter xmlWriter = XmlWriter.Create(stringBuilder);

         xmlWriter.WriteStartElement("input_params");
         xmlWriter.WriteElementString("plugin_ver", pluginVersion);
         xmlWriter.WriteElementString("prim_temp_sup_c", primCircuit.TempSupply.ToString());
         xmlWriter.WriteElementString("prim_temp_ret_c", primCircuit.TempReturn.ToString());
         xmlWriter.WriteElementString("prim_flow_ls", primCircuit.Flow_ls.ToString());
         xmlWriter.WriteElementString("sec_temp_sup_c", secCircuit.TempSupply.ToString());
         xmlWriter.WriteElementString("sec_temp_ret_c", secCircuit.TempReturn.ToString());
         xmlWriter.WriteElementString("sec_flow_ls", secCircuit.Flow_ls.ToString());
         xmlWriter.WriteElementString("sec_dp_pa", secCircuit.PressureDrop_pa.ToString());
         xmlWriter.WriteEndElement();

         // Flush and Close come before reading the builder so that any buffered output has reached
         // the StringBuilder when ToString runs.
         xmlWriter.Flush();
         xmlWriter.Close();

         return stringBuilder.ToString();
      }

      /// <summary>
      /// Returns a shunt only when the dialog result is true and the result's CalcStatus is Success
      /// or Warning. Any other CalcStatus, or an exception inside the try, shows the message box
      /// and returns null.
      /// </summary>
      public override Models.Shunt.Shunt StartInsertOperation(string pluginVersion_,
                                                              string applicationName_,
                                                              Models.Shunt.PrimaryCircuit primCircuit_,
                                                              Models.Shunt.SecondaryCircuit secCircuit_)
      {
         try
         {
            /*** Serialize and send belviLix project data to ELMEVIK ShuntDIMS application ***/

            string xmlInPut = GenerateInsertXMLForShuntopac(pluginVersion_, primCircuit_, secCircuit_);
            
            // The view takes a list, but in insert mode it sends only entry 0.
            List<string> shuntDIMSInputList = new List<string>();
            shuntDIMSInputList.Add(xmlInPut);

            /*** Open Shuntopac WPF application, wait user interaction and retrieve the results back ***/

            ShuntopacView shuntDIMSView = new ShuntopacView(applicationName_, shuntDIMSInputList, ShuntopacView.OperationModes.Insert);

            // Only true counts as a result. False or null skips to the final null return without a
            // message.
            bool? dialogResult = shuntDIMSView.ShowDialog();

            if (dialogResult == true)
            {
               /*** Deserialize and handle retrieved data ***/

               string xmlOutPut = shuntDIMSView.ShuntopacOutputList[0];
               // In insert and update mode the view sets a true result only after adding one
               // string, so entry 0 is the calculator's reply.
               Models.Shunt.Shunt shunt = XmlSerializeUtils.DeserializeObject<Models.Shunt.Shunt>(xmlOutPut, null);

               // Any other status is turned into an exception so it reaches the same catch and
               // message as a parse failure.
               if (shunt.CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Success ||
                   shunt.CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Warning)
               {
                  // The returned circuits take the SystemID values of the circuits passed in,
                  // whatever the XML held.
                  shunt.PrimCircuit.SystemID = primCircuit_.SystemID;
                  shunt.SecCircuit.SystemID = secCircuit_.SystemID;

                  return shunt;
               }
               else
               {
                  throw new Exception();
               }
            }
         }
         catch (Exception)
         {
            MessageBox.Show("Shunt data not valid.", "Shunt insert operation", MessageBoxButton.OK, MessageBoxImage.Hand);
         }
         return null;
      }

      /// <summary>
      /// Serialization, view creation and ShowDialog run before the try, so exceptions from them
      /// reach the caller instead of the message box.
      /// </summary>
      public override Models.Shunt.Shunt StartUpdateOperation(string applicationName_, Models.Shunt.Shunt belviLixshunt)
      {
         string xmlInPut = XmlSerializeUtils.SerializeObject<Models.Shunt.Shunt>(belviLixshunt, null);
         List<string> shuntDIMSInputList = new List<string>();
         shuntDIMSInputList.Add(xmlInPut);

         ShuntopacView shuntDIMSView = new ShuntopacView(applicationName_, shuntDIMSInputList, ShuntopacView.OperationModes.Update);
         shuntDIMSView.ShowDialog();

         try
         {
            // After ShowDialog returns, this property holds the same value that ShowDialog
            // returned.
            if (shuntDIMSView.DialogResult == true)
            {
               /*** Deserialize and handle retrieved data ***/

               Models.Shunt.Shunt shunt = XmlSerializeUtils.DeserializeObject<Models.Shunt.Shunt>(shuntDIMSView.ShuntopacOutputList[0], null);

               if (shunt.CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Success ||
                   shunt.CalcStatus == Models.Shunt.Shunt.CalcStatusValue.Warning)
               {
                  // As in insert, the host's system IDs are copied from the shunt that was sent.
                  shunt.PrimCircuit.SystemID = belviLixshunt.PrimCircuit.SystemID;
                  shunt.SecCircuit.SystemID = belviLixshunt.SecCircuit.SystemID;
                  return shunt;
               }
               else
               {
                  throw new Exception();
               }
            }
         }
         catch (Exception)
         {
            MessageBox.Show("Shunt data not valid.", "Shunt update operation", MessageBoxButton.OK, MessageBoxImage.Hand);
         }

         return null;
      }

      /// <summary>
      /// Sends every shunt through one dialog session. Results come back in the order the view
      /// collected them, with no CalcStatus check and no SystemID copy. One string that fails to
      /// deserialize discards the whole list and returns null.
      /// </summary>
      public override List<Models.Shunt.Shunt> StartRecalculateOperation(string applicationName_,
                                                                         List<Models.Shunt.Shunt> belviLixShuntList)
      {
         List<Models.Shunt.Shunt> shuntList = new List<Models.Shunt.Shunt>();
         List<string> shuntDIMSInputList = new List<string>();

         try
         {
            foreach (var shuntElement in belviLixShuntList)
            {
               shuntDIMSInputList.Add(XmlSerializeUtils.SerializeObject<Models.Shunt.Shunt>(shuntElement, null));
            }

            ShuntopacView shuntDIMSView = new ShuntopacView(applicationName_, shuntDIMSInputList, ShuntopacView.OperationModes.Recalculate);
            bool? dialogResult = shuntDIMSView.ShowDialog();

            if (dialogResult == true)
            {
               // The view appends one string per RecalculateProduct callback, and it sends the
               // inputs one at a time in list order.
               foreach (var shuntOut in shuntDIMSView.ShuntopacOutputList)
               {
                  Models.Shunt.Shunt shunt = XmlSerializeUtils.DeserializeObject<Models.Shunt.Shunt>(shuntOut, null);
                  shuntList.Add(shunt);
               }

               return shuntList;
            }
         }
         catch (Exception)
         {
            MessageBox.Show("Shunt data not valid.", "Shunt recalculate operation", MessageBoxButton.OK, MessageBoxImage.Hand);
         }

         return null;
      }
   }
}
