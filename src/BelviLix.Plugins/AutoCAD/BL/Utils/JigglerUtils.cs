using System.Windows.Media.Media3D;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace BelviLix.Plugins.AutoCAD.BL.Utils
{
    /// <summary>
    /// Moving a group of parts to the location that user gives
    /// </summary>
    public static class JigglerUtils
    {
        public enum JigglingResult
        {
            Commit,
            Cancel
        }

        /// <summary>
        /// Let user give a new location for the parts, with a rubber band from the base point
        /// </summary>
        /// <param name="parts_">AutoCAD handles of the parts to be moved</param>
        /// <param name="basePoint_">Base point of the move</param>
        /// <returns>Commit when the parts were moved, else Cancel</returns>
        public static JigglingResult Jigg(AcadHandlesList parts_, Point3D basePoint_)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Point3d basePoint = new Point3d(basePoint_.X, basePoint_.Y, basePoint_.Z);
            PromptPointOptions options = new PromptPointOptions("Select the new location");
            options.BasePoint = basePoint;
            options.UseBasePoint = true;

            PromptPointResult result = doc.Editor.GetPoint(options);
            if (result.Status != PromptStatus.OK) return JigglingResult.Cancel;

            Matrix3d displacement = Matrix3d.Displacement(basePoint.GetVectorTo(result.Value));
            using (doc.LockDocument())
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (string handle in parts_.GetHandlesList())
                {
                    ((Entity)tr.GetObject(ACADUtils.GetObjectId(doc.Database, handle), OpenMode.ForWrite)).TransformBy(displacement);
                }
                tr.Commit();
            }
            return JigglingResult.Commit;
        }
    }
}
