// Stand-in for the component interface of the design program, a CAD system that can't be had here:
// part and project attributes as text, devices added from product database files, and shunt parts
// made as entities of the active AutoCAD stand-in drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace MagiComponents.v2016_8_1.ELMEVIK
{
    public class ComponentInterface
    {
        private const string PositionPath = "/part/position/wcs";
        private const string AppendSuffix = "/append";

        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
        private readonly HashSet<string> addedProducts = new HashSet<string>();
        private readonly Dictionary<string, Entity> parts = new Dictionary<string, Entity>();
        private readonly Dictionary<string, string[]> packages = new Dictionary<string, string[]>();

        /// <summary>
        /// Attribute of a part, or of the project for a "/project/" path or an empty handle
        /// </summary>
        /// <returns>Attribute text, or null where there is none</returns>
        public string GetAttribute(string handle, string path)
        {
            Entity part;
            if (path == PositionPath && parts.TryGetValue(handle, out part))
                return string.Join(",", ToText(part.Position.X), ToText(part.Position.Y), ToText(part.Position.Z));
            string value;
            return attributes.TryGetValue(Key(handle, path), out value) ? value : null;
        }

        /// <summary>
        /// Sets attribute text; a path ending in "/append" adds an item to the space-separated list
        /// at the path before it
        /// </summary>
        public void SetAttribute(string handle, string path, string value)
        {
            if (path.EndsWith(AppendSuffix))
            {
                string listPath = path.Substring(0, path.Length - AppendSuffix.Length);
                string list = GetAttribute(handle, listPath);
                value = string.IsNullOrEmpty(list) ? value : list + " " + value;
                path = listPath;
            }
            attributes[Key(handle, path)] = value;
        }

        /// <returns>0 when the product database file exists and the product was added</returns>
        public int AddDevice(string qpdFile, string typeName, string userCode, string productName, string productId)
        {
            if (!File.Exists(qpdFile)) return 1;
            addedProducts.Add(productId);
            return 0;
        }

        /// <summary>
        /// Makes the shunt part of an added product and its primary and secondary connection parts
        /// </summary>
        /// <returns>Handle of the shunt part, or an empty text when the product was not added</returns>
        public string CreateShunt(string typeName, string userCode, string productName, string productId, string partTypeDefine,
            string primSystemId, string secSystemId, string flow, string drivingPressure, string kvMin, string kvMax, string kv,
            string deltaTMode, string deltaT, string fixedValue1, string fixedValue2,
            string position, string xAxis, string normal)
        {
            if (!addedProducts.Contains(productId)) return string.Empty;

            Point3d location = new Point3d(Array.ConvertAll(position.Split(','), xyz => double.Parse(xyz, CultureInfo.InvariantCulture)));
            string shunt = AddPart(location, primSystemId);
            packages[shunt] = new[] { AddPart(location, primSystemId), AddPart(location, secSystemId) };

            SetAttribute(shunt, "/part/type/define", partTypeDefine);
            SetAttribute(shunt, "/part/usercode", userCode);
            SetAttribute(shunt, "/part/direction/wcs", xAxis);
            SetAttribute(shunt, "/part/normal/wcs", normal);
            SetAttribute(shunt, "/part/behavior/list", string.Empty);
            SetAttribute(shunt, "/part/shunt/qv_sizing/ls", flow);
            SetAttribute(shunt, "/part/shunt/drivingpressure/min/pa", drivingPressure);
            SetAttribute(shunt, "/part/shunt/controlvalve/kv", kv);
            SetAttribute(shunt, "/part/shunt/balancingvalve/kv/dpmin", kvMin);
            SetAttribute(shunt, "/part/shunt/balancingvalve/kv/dpmax", kvMax);
            SetAttribute(shunt, "/part/shunt/deltaTmode/id", deltaTMode);
            SetAttribute(shunt, "/part/shunt/deltat/c", deltaT);
            return shunt;
        }

        /// <summary>
        /// Erases the part, its package parts and their entities; a part that is gone already is
        /// passed over
        /// </summary>
        public void ErasePart(string handle)
        {
            Entity part;
            if (!parts.TryGetValue(handle, out part)) return;
            parts.Remove(handle);
            part.Erase();
            string[] package;
            if (packages.TryGetValue(handle, out package))
            {
                packages.Remove(handle);
                foreach (string packagePart in package) ErasePart(packagePart);
            }
        }

        public int GetVersion()
        {
            return 20160801;
        }

        /// <returns>Parts attached to the shunt part, none for any other part</returns>
        public string[] GetPackageParts(string handle)
        {
            string[] package;
            return packages.TryGetValue(handle, out package) ? package : new string[0];
        }

        private string AddPart(Point3d location, string systemId)
        {
            Entity part = new Entity();
            part.Position = location;
            string handle = Application.DocumentManager.MdiActiveDocument.Database.AddDBObject(part).Handle.ToString();
            parts[handle] = part;
            SetAttribute(handle, "/part/system/id", systemId);
            return handle;
        }

        private static string Key(string handle, string path)
        {
            return path.StartsWith("/project/") ? path : handle + path;
        }

        private static string ToText(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
