using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Media.Media3D;

using BelviLix.Plugins.AutoCAD.BL.Utils;
using MagiComponents.v2016_8_1.ELMEVIK;

namespace BelviLix.Plugins.QPD.MagiComponents
{
    /// <summary>
    /// The one access to the component interface of the design program. Attributes travel as text
    /// in the invariant culture.
    /// </summary>
    public class MagiComUtils
    {
        private static MagiComUtils instance;
        private readonly ComponentInterface magiCom = new ComponentInterface();

        private MagiComUtils() { }

        public static MagiComUtils GetMagiComUtilsInstance()
        {
            if (instance == null) instance = new MagiComUtils();
            return instance;
        }

        /// <summary>
        /// Read part attribute, or project attribute when there is no handle
        /// </summary>
        /// <param name="acadHandle_">AutoCAD handle of the part, or null or empty</param>
        /// <param name="path_">Attribute path</param>
        /// <returns>Attribute value converted to T</returns>
        /// <exception cref="Exception">With an empty message when there is no such attribute</exception>
        public T GetPartAttribute<T>(string acadHandle_, string path_)
        {
            string value = magiCom.GetAttribute(acadHandle_ ?? string.Empty, path_);
            if (value == null) throw new Exception(string.Empty);
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }

        public void SetPartAttribute(string acadHandle_, string path_, object value_)
        {
            magiCom.SetAttribute(acadHandle_ ?? string.Empty, path_, ToText(value_));
        }

        /// <summary>
        /// Add device from QPD database to BelviLix project
        /// </summary>
        /// <returns>0 when the device was added</returns>
        public int AddDeviceToBelviLixProject(string qpdFile_, string typeName_, string userCode_, string productName_, string productId_)
        {
            return magiCom.AddDevice(qpdFile_, typeName_, userCode_, productName_, productId_);
        }

        /// <summary>
        /// Create shunt part of a device added to BelviLix project
        /// </summary>
        /// <param name="fixedValue1_">Passed on as given</param>
        /// <param name="fixedValue2_">Passed on as given</param>
        /// <returns>AutoCAD handle of the new shunt part, or a text that is no handle on failure</returns>
        public string CreateShunt(string typeName_, string userCode_, string productName_, string productId_, string partTypeDefine_,
            string primSystemId_, string secSystemId_, string flow_, string drivingPressure_, string kvMin_, string kvMax_, string kv_,
            string deltaTMode_, string deltaT_, string fixedValue1_, string fixedValue2_,
            Point3D position_, Vector3D xAxis_, Vector3D normal_)
        {
            return magiCom.CreateShunt(typeName_, userCode_, productName_, productId_, partTypeDefine_,
                primSystemId_, secSystemId_, flow_, drivingPressure_, kvMin_, kvMax_, kv_,
                deltaTMode_, deltaT_, fixedValue1_, fixedValue2_,
                ToText(position_), ToText(xAxis_), ToText(normal_));
        }

        public void ErasePart(string acadHandle_)
        {
            magiCom.ErasePart(acadHandle_);
        }

        public void ErasePart(AcadHandlesList acadHandles_)
        {
            foreach (string handle in acadHandles_.GetHandlesList()) magiCom.ErasePart(handle);
        }

        public int GetVersion()
        {
            return magiCom.GetVersion();
        }

        /// <summary>
        /// Parts attached to the shunt part, without the shunt part itself
        /// </summary>
        /// <param name="acadHandle_">AutoCAD handle of the shunt part</param>
        /// <returns>Primary connection part, then secondary connection part</returns>
        public AcadHandlesList GetPackagePartList(string acadHandle_)
        {
            AcadHandlesList parts = new AcadHandlesList();
            foreach (string handle in magiCom.GetPackageParts(acadHandle_)) parts.Add(handle);
            return parts;
        }

        private static string ToText(object value_)
        {
            return Convert.ToString(value_, CultureInfo.InvariantCulture);
        }
    }
}
