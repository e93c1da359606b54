// Stand-in for the Epicycle.Math library (not served here): only the vector, matrix and plane
// members that SystemEx's Vector3, Matrix and Plane call, computed for real.
using System;

namespace Epicycle.Math.Geometry
{
    public struct Vector3
    {
        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double Norm => System.Math.Sqrt(X * X + Y * Y + Z * Z);
        public Vector3 Normalized => this * (1.0 / Norm);

        public Vector3 Cross(Vector3 v) => new Vector3(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.X, -a.Y, -a.Z);
        public static Vector3 operator *(Vector3 a, double k) => new Vector3(a.X * k, a.Y * k, a.Z * k);
        public static double operator *(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
    }

    /// <summary>
    /// The plane Normal·p + FreeTerm = 0 with a unit normal.
    /// </summary>
    public struct Plane
    {
        public Plane(double freeTerm, Vector3 normal)
        {
            double norm = normal.Norm;
            Normal = normal * (1.0 / norm);
            FreeTerm = freeTerm / norm;
        }

        public Plane(Vector3 point, Vector3 normal) : this(-(point * normal), normal)
        {
        }

        public double FreeTerm { get; }
        public Vector3 Normal { get; }
        public Plane Reverse => new Plane(-FreeTerm, -Normal);

        public static Plane ParallelTo(Plane plane, double signedDistance) => new Plane(plane.FreeTerm - signedDistance, plane.Normal);

        public static Plane Parametric(Vector3 point, Vector3 u, Vector3 v) => new Plane(point, u.Cross(v));

        public static Plane Through(Vector3 a, Vector3 b, Vector3 c) => Parametric(a, b - a, c - a);
    }
}

namespace Epicycle.Math.LinearAlgebra
{
    public interface IVector
    {
        double this[int i] { get; }
    }

    public class Vector : IVector
    {
        private readonly double[] _values;

        public Vector(double[] values)
        {
            _values = values;
        }

        public double this[int i] => _values[i];
        public int Dimension => _values.Length;
    }

    /// <summary>
    /// A row of a matrix given by its values.
    /// </summary>
    public class OVector : Vector
    {
        public OVector(double[] values) : base(values)
        {
        }
    }

    public class Matrix
    {
        private readonly double[,] _values;

        public Matrix(int rowCount, int columnCount)
        {
            _values = new double[rowCount, columnCount];
        }

        public Matrix(double[,] values)
        {
            _values = (double[,])values.Clone();
        }

        public Matrix(OVector[] rows) : this(rows.Length, rows.Length == 0 ? 0 : rows[0].Dimension)
        {
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColumnCount; c++)
                    _values[r, c] = rows[r][c];
        }

        public int RowCount => _values.GetLength(0);
        public int ColumnCount => _values.GetLength(1);

        public double this[int row, int column]
        {
            get { return _values[row, column]; }
            set { _values[row, column] = value; }
        }

        public void SetRow(int row, Geometry.Vector3 v)
        {
            _values[row, 0] = v.X;
            _values[row, 1] = v.Y;
            _values[row, 2] = v.Z;
        }

        public void SetColumn(int column, Geometry.Vector3 v)
        {
            _values[0, column] = v.X;
            _values[1, column] = v.Y;
            _values[2, column] = v.Z;
        }

        public void SetSubmatrix(int row, int column, Matrix submatrix)
        {
            for (int r = 0; r < submatrix.RowCount; r++)
                for (int c = 0; c < submatrix.ColumnCount; c++)
                    _values[row + r, column + c] = submatrix[r, c];
        }

        public IVector Multiply(Vector v)
        {
            var result = new double[RowCount];
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColumnCount; c++)
                    result[r] += _values[r, c] * v[c];
            return new Vector(result);
        }

        public Matrix Transposed()
        {
            var t = new Matrix(ColumnCount, RowCount);
            for (int r = 0; r < RowCount; r++)
                for (int c = 0; c < ColumnCount; c++)
                    t[c, r] = _values[r, c];
            return t;
        }
    }
}
