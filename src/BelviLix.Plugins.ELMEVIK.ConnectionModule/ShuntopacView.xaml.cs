/*
 * Hosts the calculator web page in an EO.WebBrowser control inside a modal window and passes data
 * in and out by script. The constructor stores the mode and inputs, installs init script that
 * turns the page's ShuntopacLoaded event into an extInvoke call, hooks JSExtInvoke and loads the
 * page. On each ShuntopacLoaded the handler passes the input at ShuntIndex to a function of the
 * page's shuntopacBelvilixPlugin object. The InsertProduct, UpdateProduct and RecalculateProduct
 * calls hand back result strings. Recalculate reloads the page once per input, and the window
 * closes with DialogResult true after the last result.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BelviLix.Plugins.ELMEVIK.ConnectionModule
{
   /// <summary>
   /// Interaction logic for ShuntopacView.xaml
   /// </summary>
   public partial class ShuntopacView : Window
   {
      public string ShuntopacURL { get; private set; }
      private const string ShuntopacJSObject = "shuntopacBelvilixPlugin";

      /// <summary>
      /// Holds one of the OperationModes strings. Comparisons use ==, which compares string values.
      /// </summary>
      public string OperMode { get; private set; }
      public List<string> ShuntopacInputList { get; private set; }
      public List<string> ShuntopacOutputList { get; set; }

      /// <summary>
      /// Index of the next input to send. CallJSFunction raises it before invoking, so it is 1 once
      /// input 0 has been sent.
      /// </summary>
      public int ShuntIndex { get; private set; }

      /// <summary>
      /// The modes are plain static strings. Insert and update also pass their mode to the page as
      /// the first argument of open.
      /// </summary>
      public class OperationModes
      {
         public static string Insert = "INS";
         public static string Update = "UPD";
         public static string Recalculate = "RECALC";
      }

      public ShuntopacView(string applicationName_,
                           List<string> shuntopacInputList_,
                           string operationMode_)
      {
         EO.WebBrowser.Runtime.AddLicense("YOUR-EO-WEBBROWSER-LICENSE-KEY");
         {
            InitializeComponent();
            Title = applicationName_;

            OperMode = operationMode_;
            ShuntopacInputList = shuntopacInputList_;
            ShuntopacOutputList = new List<string>();

            ShuntIndex = 0;
            // Recalculate loads a separate calculate page, while insert and update load the site
            // root.
            if (OperMode == OperationModes.Recalculate)
            {
               ShuntopacURL = "https://shunt-calculator.example/calculate";
            }
            else
            {
               ShuntopacURL = "https://shunt-calculator.example";
            }

            // Installed before OpenURL so that the first load already has the listener that
            // reports ShuntopacLoaded.
            SetJavaScriptInitCode("belvilix", "ShuntopacLoaded");

            EOControl.WebView.JSExtInvoke += new EO.WebBrowser.JSExtInvokeHandler(WebView_JSExtInvokeHandler);

            OpenURL(ShuntopacURL);
         }
      }

      private void OpenURL(string url_)
      {
         EOControl.WebView.Url = url_;
      }

      private void ReloadURL()
      {
         EOControl.WebView.Reload(true);
      }

      /// <summary>
      /// Any exception here, such as a failed script call or an index past the end of an empty
      /// input list, closes the window without setting DialogResult. ShowDialog then returns false
      /// and the caller returns null.
      /// </summary>
      private void WebView_JSExtInvokeHandler(object sender, EO.WebBrowser.JSExtInvokeArgs e)      
      {
         try
         {
            switch (e.FunctionName)
            {
               case "ShuntopacLoaded":
                  {
                     if (OperMode == OperationModes.Insert || OperMode == OperationModes.Update)
                     {
                        // Insert and update both call open, passing the mode so the page can tell
                        // them apart.
                        CallJSFunction(ShuntopacJSObject, "open", new string[] { OperMode, ShuntopacInputList[ShuntIndex] });
                     }
                     else if (OperMode == OperationModes.Recalculate)
                     {
                        CallJSFunction(ShuntopacJSObject, "recalculate", new string[] { ShuntopacInputList[ShuntIndex] });
                     }

                     break;
                  }

               case "InsertProduct":
               case "UpdateProduct":
                  {
                     // The first element of the arguments array is taken. If it is not a string,
                     // "as" adds null.
                     ShuntopacOutputList.Add(((object[])e.Arguments)[0] as string);
                     DialogResult = true;
                     Close();

                     break;
                  }

               case "RecalculateProduct":
                  {
                     ShuntopacOutputList.Add(((object[])e.Arguments)[0] as string);
                     // With two inputs, the first result arrives when ShuntIndex is 1 and causes a
                     // reload. The second arrives when it is 2, and the window closes.
                     if (ShuntIndex >= ShuntopacInputList.Count)
                     {
                        DialogResult = true;
                        Close();
                     }
                     else
                     {
                        // The reload raises ShuntopacLoaded again, which sends the input at the
                        // new ShuntIndex.
                        ReloadURL();
                     }

                     break;
                  }
            }
         }
         catch (Exception)
         {
            Close();
         }

      }

      private void CallJSFunction(string obj_, string funct_, string[] args_)
      {
         // Raised before the try, so it advances even when the call fails.
         ShuntIndex++;
         try
         {
            // Both the object and its function are found by evaluating script text, and the
            // function is then invoked with the object as its this value.
            EO.WebBrowser.JSObject jso = (EO.WebBrowser.JSObject)EOControl.WebView.EvalScript(obj_);
            EO.WebBrowser.JSFunction jsf = (EO.WebBrowser.JSFunction)EOControl.WebView.EvalScript(obj_ + "." + funct_);

            object[] jsargs = null;
            // Only one- or two-element arrays are forwarded. Any other length leaves jsargs null.
            if (args_.Length == 2)
            {
               jsargs = new object[] { args_[0], args_[1] };
            }
            else if(args_.Length == 1)
            {
               jsargs = new object[] { args_[0] };
            }
            
            jsf.Invoke(jso, jsargs);
         }
         catch (Exception)
         {
            // The original exception is replaced, and the handler's catch then closes the window.
            throw new Exception("Unable to communicate with Shuntopac calculation program.");
         }
      }

      private void SetJavaScriptInitCode(string className_, string eventName_)
      {
         // Adds className_ to the body's classes on DOMContentLoaded, and forwards a DOM event
         // named eventName_ as an extInvoke call with the same name.
         EOControl.WebView.JSInitCode =
            "document.addEventListener(\"DOMContentLoaded\", function(event) { document.querySelector(\"body\").classList.add(\"" + className_ + "\"); });"
            +
            "document.addEventListener(\"" + eventName_ + "\", function (e) { eoWebBrowser.extInvoke(\"" + eventName_ + "\")}, false);";
      }
   }
}
