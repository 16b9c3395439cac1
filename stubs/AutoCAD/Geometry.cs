// Stand-in for AutoCAD, a host CAD program that can't be had here: points, vectors and affine
// transformations in three dimensions.
namespace Autodesk.AutoCAD.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d(double[] xyz)
            : this(xyz[0], xyz[1], xyz[2]) { }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public Point3d TransformBy(Matrix3d leftSide)
        {
            return new Point3d(leftSide.Apply(X, Y, Z, 1));
        }

        public Vector3d GetVectorTo(Point3d point)
        {
            return new Vector3d(point.X - X, point.Y - Y, point.Z - Z);
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
            : this()
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        /// <summary>
        /// A vector is turned and scaled, not moved
        /// </summary>
        public Vector3d TransformBy(Matrix3d leftSide)
        {
            double[] xyz = leftSide.Apply(X, Y, Z, 0);
            return new Vector3d(xyz[0], xyz[1], xyz[2]);
        }
    }

    /// <summary>
    /// Affine transformation: three rows of a 4x4 matrix whose last row is 0 0 0 1
    /// </summary>
    public struct Matrix3d
    {
        private readonly double[] rows;

        private Matrix3d(double[] rows)
        {
            this.rows = rows;
        }

        public static Matrix3d Identity
        {
            get { return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 }); }
        }

        public static Matrix3d Displacement(Vector3d vector)
        {
            return new Matrix3d(new double[] { 1, 0, 0, vector.X, 0, 1, 0, vector.Y, 0, 0, 1, vector.Z });
        }

        internal double[] Apply(double x, double y, double z, double w)
        {
            double[] result = new double[3];
            for (int row = 0; row < 3; row++)
                result[row] = rows[4 * row] * x + rows[4 * row + 1] * y + rows[4 * row + 2] * z + rows[4 * row + 3] * w;
            return result;
        }
    }
}
