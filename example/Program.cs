using System;
using System.Collections.Generic;
using System.Reflection;

using Autodesk.AutoCAD.Runtime;
using BelviLix.Plugins.AutoCAD.ELMEVIK;

namespace BelviLix.Example
{
    /// <summary>
    /// Does for the plug-in what AutoCAD does, and no more: creates it and initializes it, then
    /// creates it again for the one document of the stand-in and runs there each command whose
    /// name is read from standard input, until the input ends. Like AutoCAD, it reports an
    /// exception and goes on with the next command.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ELMEVIKShuntApplication application = new ELMEVIKShuntApplication();
            Run("Initialize", delegate { application.Initialize(); });
            ELMEVIKShuntApplication documentApplication = new ELMEVIKShuntApplication();

            Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (MethodInfo method in typeof(ELMEVIKShuntApplication).GetMethods())
            {
                CommandMethodAttribute command = (CommandMethodAttribute)Attribute.GetCustomAttribute(method, typeof(CommandMethodAttribute));
                if (command != null) commands.Add(command.GlobalName, method);
            }

            Console.Out.Write("Command: ");
            string name;
            while ((name = Console.In.ReadLine()) != null)
            {
                MethodInfo method;
                if (commands.TryGetValue(name.Trim(), out method)) Run(method.Name, delegate { method.Invoke(documentApplication, null); });
                else if (name.Trim().Length > 0) Console.Out.WriteLine("Unknown command: " + name.Trim());
                Console.Out.Write("Command: ");
            }
            Console.Out.WriteLine();
        }

        private static void Run(string name_, Action action_)
        {
            try
            {
                action_();
            }
            catch (System.Exception err)
            {
                System.Exception cause = err is TargetInvocationException ? err.InnerException : err;
                Console.Out.WriteLine(name_ + " stopped: " + cause.GetType().Name + ": " + cause.Message);
            }
        }
    }
}
