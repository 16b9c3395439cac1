using System.Collections.Generic;
using System.Globalization;

namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// List of AutoCAD handles as hexadecimal strings
    /// </summary>
    public class AcadHandlesList
    {
        private readonly List<string> handles = new List<string>();

        public int Count
        {
            get { return handles.Count; }
        }

        public void Add(string acadHandle_)
        {
            handles.Add(acadHandle_);
        }

        public List<string> GetHandlesList()
        {
            return handles;
        }

        /// <summary>
        /// Tell a real AutoCAD handle from an empty or error string
        /// </summary>
        /// <param name="acadHandle_">String to be checked</param>
        /// <returns>'true' for hexadecimal text of a non-zero value</returns>
        public static bool IsRealAcadHandle(string acadHandle_)
        {
            long value;
            return long.TryParse(acadHandle_, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value) && value != 0;
        }
    }
}
