// Stand-in for AutoCAD, a host CAD program that can't be had here. Its editor is a command line:
// it writes the prompt to standard output and reads the answer from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Only three statuses exist in this stub; AutoCAD's PromptStatus also has others, such as None
    /// and Keyword.
    /// </summary>
    public enum PromptStatus
    {
        OK,
        Cancel,
        Error
    }

    public class Editor
    {
        private readonly Database database;

        public Editor(Database database)
        {
            this.database = database;
            CurrentUserCoordinateSystem = Matrix3d.Identity;
        }

        public Matrix3d CurrentUserCoordinateSystem { get; set; }

        /// <summary>
        /// Reads handles separated by spaces. An empty answer, or no handle of the drawing, is an
        /// Error; the end of input is Cancel.
        /// </summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string answer = Ask(options.MessageForAdding);
            List<ObjectId> ids = new List<ObjectId>();
            if (answer != null)
            {
                foreach (string token in answer.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    long value;
                    ObjectId id;
                    if (long.TryParse(token, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value) &&
                        database.TryGetObjectId(new Handle(value), out id)) ids.Add(id);
                    if (options.SingleOnly && ids.Count == 1) break;
                }
            }
            PromptStatus status = answer == null ? PromptStatus.Cancel : ids.Count == 0 ? PromptStatus.Error : PromptStatus.OK;
            return new PromptSelectionResult(status, new SelectionSet(ids.ToArray()));
        }

        /// <summary>
        /// Reads a point as "x,y,z". An answer that is no point is an Error; the end of input is
        /// Cancel.
        /// </summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            string answer = Ask(options.Message);
            if (answer == null) return new PromptPointResult(PromptStatus.Cancel, new Point3d());
            string[] parts = answer.Split(',');
            double[] xyz = new double[3];
            bool isPoint = parts.Length == 3;
            for (int i = 0; isPoint && i < 3; i++) isPoint = double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i]);
            if (!isPoint) return new PromptPointResult(PromptStatus.Error, new Point3d());
            return new PromptPointResult(PromptStatus.OK, new Point3d(xyz));
        }

        private static string Ask(string prompt)
        {
            Console.Out.Write(prompt + ": ");
            Console.Out.Flush();
            return Console.In.ReadLine();
        }
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
        public bool SingleOnly { get; set; }
    }

    public class PromptPointOptions
    {
        public PromptPointOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        /// <summary>
        /// GetPoint here ignores BasePoint and UseBasePoint, whereas AutoCAD uses the base point to
        /// draw a rubber-band line while the user picks.
        /// </summary>
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptResult
    {
        protected PromptResult(PromptStatus status)
        {
            Status = status;
        }

        public PromptStatus Status { get; private set; }
    }

    public class PromptSelectionResult : PromptResult
    {
        public PromptSelectionResult(PromptStatus status, SelectionSet value)
            : base(status)
        {
            Value = value;
        }

        public SelectionSet Value { get; private set; }
    }

    public class PromptPointResult : PromptResult
    {
        public PromptPointResult(PromptStatus status, Point3d value)
            : base(status)
        {
            Value = value;
        }

        public Point3d Value { get; private set; }
    }

    public class SelectionSet
    {
        private readonly ObjectId[] ids;

        public SelectionSet(ObjectId[] ids)
        {
            this.ids = ids;
        }

        public ObjectId[] GetObjectIds()
        {
            return ids;
        }
    }
}
