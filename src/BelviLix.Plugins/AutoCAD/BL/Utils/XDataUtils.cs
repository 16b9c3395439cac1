using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// Text data kept in Xrecords of an object's extension dictionary: one dictionary for each
    /// application, one Xrecord for each key
    /// </summary>
    public static class XDataUtils
    {
        /// <summary>
        /// Set text to Xrecord, replacing the earlier one
        /// </summary>
        /// <param name="acadHandle_">AutoCAD handle of the object</param>
        /// <param name="appName_">Application name</param>
        /// <param name="key_">Xrecord key</param>
        /// <param name="value_">Text to be kept</param>
        public static void SetXrecord(string acadHandle_, string appName_, string key_, string value_)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // Commands run in the session context, so the document is locked for the change.
            using (doc.LockDocument())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                DBObject obj = tr.GetObject(ACADUtils.GetObjectId(doc.Database, acadHandle_), OpenMode.ForWrite);
                if (obj.ExtensionDictionary.IsNull) obj.CreateExtensionDictionary();
                DBDictionary extDict = (DBDictionary)tr.GetObject(obj.ExtensionDictionary, OpenMode.ForWrite);

                DBDictionary appDict;
                if (extDict.Contains(appName_)) appDict = (DBDictionary)tr.GetObject(extDict.GetAt(appName_), OpenMode.ForWrite);
                else
                {
                    appDict = new DBDictionary();
                    extDict.SetAt(appName_, appDict);
                    tr.AddNewlyCreatedDBObject(appDict, true);
                }

                Xrecord xrec = new Xrecord();
                xrec.Data = new ResultBuffer(new TypedValue((int)DxfCode.Text, value_));
                appDict.SetAt(key_, xrec);
                tr.AddNewlyCreatedDBObject(xrec, true);
                tr.Commit();
            }
        }

        /// <summary>
        /// Get text from Xrecord
        /// </summary>
        /// <param name="acadHandle_">AutoCAD handle of the object</param>
        /// <param name="appName_">Application name</param>
        /// <param name="key_">Xrecord key</param>
        /// <returns>Kept text, or null where there is none</returns>
        public static string GetXrecord(string acadHandle_, string appName_, string key_)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (doc.LockDocument())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                DBObject obj = tr.GetObject(ACADUtils.GetObjectId(doc.Database, acadHandle_), OpenMode.ForRead);
                if (obj.ExtensionDictionary.IsNull) return null;
                DBDictionary extDict = (DBDictionary)tr.GetObject(obj.ExtensionDictionary, OpenMode.ForRead);
                if (!extDict.Contains(appName_)) return null;
                DBDictionary appDict = (DBDictionary)tr.GetObject(extDict.GetAt(appName_), OpenMode.ForRead);
                if (!appDict.Contains(key_)) return null;

                Xrecord xrec = (Xrecord)tr.GetObject(appDict.GetAt(key_), OpenMode.ForRead);
                tr.Commit();
                return xrec.Data.AsArray()[0].Value as string;
            }
        }
    }
}
