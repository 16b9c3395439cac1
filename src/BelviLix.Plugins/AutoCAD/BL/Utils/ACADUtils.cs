using System;
using System.Windows.Media.Media3D;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// Coordinate and selection operations in the active AutoCAD document
    /// </summary>
    public static class ACADUtils
    {
        /// <summary>
        /// Transform point from the current UCS to world coordinates
        /// </summary>
        /// <param name="point_">Point in the current UCS</param>
        /// <returns>Point in world coordinates</returns>
        public static Point3D TransformByUCS(Point3D point_)
        {
            Point3d point = new Point3d(point_.X, point_.Y, point_.Z).TransformBy(CurrentUCS());
            return new Point3D(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Transform vector from the current UCS to world coordinates
        /// </summary>
        /// <param name="vector_">Vector in the current UCS</param>
        /// <returns>Vector in world coordinates</returns>
        public static Vector3D TransformByUCS(Vector3D vector_)
        {
            Vector3d vector = new Vector3d(vector_.X, vector_.Y, vector_.Z).TransformBy(CurrentUCS());
            return new Vector3D(vector.X, vector.Y, vector.Z);
        }

        /// <summary>
        /// Let user select objects
        /// </summary>
        /// <param name="prompt_">Prompt string to user</param>
        /// <param name="retVal_">OK, Cancelled by user, or Error</param>
        /// <param name="singleOnly_">Only one object is selected</param>
        /// <returns>AutoCAD handles of selected objects</returns>
        public static AcadHandlesList SelectObjects(string prompt_, ref SelectObjectsRetVal retVal_, bool singleOnly_)
        {
            AcadHandlesList handles = new AcadHandlesList();
            PromptSelectionOptions options = new PromptSelectionOptions();
            options.MessageForAdding = prompt_;
            options.SingleOnly = singleOnly_;

            PromptSelectionResult result = Application.DocumentManager.MdiActiveDocument.Editor.GetSelection(options);
            switch (result.Status)
            {
                case PromptStatus.OK:
                    foreach (ObjectId id in result.Value.GetObjectIds()) handles.Add(id.Handle.ToString());
                    retVal_ = SelectObjectsRetVal.OK;
                    break;
                case PromptStatus.Cancel:
                    retVal_ = SelectObjectsRetVal.Cancelled;
                    break;
                default:
                    retVal_ = SelectObjectsRetVal.Error;
                    break;
            }
            return handles;
        }

        /// <summary>
        /// Find object of the database by its AutoCAD handle
        /// </summary>
        /// <param name="database_">AutoCAD database</param>
        /// <param name="acadHandle_">AutoCAD handle as hexadecimal string</param>
        /// <returns>ObjectId of the object</returns>
        internal static ObjectId GetObjectId(Database database_, string acadHandle_)
        {
            return database_.GetObjectId(false, new Handle(Convert.ToInt64(acadHandle_, 16)), 0);
        }

        private static Matrix3d CurrentUCS()
        {
            return Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem;
        }
    }
}
