// Stand-in for AutoCAD, a host CAD program that can't be had here: only the members that the
// project calls, written from those calls.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public enum CommandFlags
    {
        Session
    }

    /// <summary>
    /// Marks a method as the command of the given command-line name
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName, CommandFlags flags)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; private set; }
    }

    /// <summary>
    /// Plug-in that the host initializes when it loads it
    /// </summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
