// Stand-in for the EO web browser control, a renderer that can't be had here: only the members that
// the project calls. It loads no page and runs no script, and it accepts no licence key.
using System;

namespace EO.WebBrowser
{
    public static class Runtime
    {
        /// <exception cref="InvalidOperationException">Always: the stand-in accepts no key</exception>
        public static void AddLicense(string license)
        {
            throw new InvalidOperationException("The web browser stand-in accepts no licence key.");
        }
    }

    public delegate void JSExtInvokeHandler(object sender, JSExtInvokeArgs e);

    /// <summary>
    /// A call that a page makes to the host program
    /// </summary>
    public class JSExtInvokeArgs : EventArgs
    {
        public string FunctionName { get; set; }
        public object[] Arguments { get; set; }
    }

    public class JSObject
    {
    }

    public class JSFunction : JSObject
    {
        public object Invoke(JSObject thisObject, object[] args)
        {
            throw new NotSupportedException("The web browser stand-in runs no script.");
        }
    }

    public class WebView
    {
        public string Url { get; set; }
        public string JSInitCode { get; set; }

#pragma warning disable CS0067 // no page of the stand-in calls the host
        public event JSExtInvokeHandler JSExtInvoke;
#pragma warning restore CS0067

        public void Reload(bool ignoreCache) { }

        public object EvalScript(string script)
        {
            throw new NotSupportedException("The web browser stand-in runs no script.");
        }
    }
}
