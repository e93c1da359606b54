/*
 * Wraps an Epicycle matrix behind this library's own type: it offers element access, row, column
 * and submatrix setters, and transposition. Multiply applies the matrix to a 3D point in
 * homogeneous form.
 */
using System;

namespace SystemEx
{
    public class Matrix
    {
        private Epicycle.Math.LinearAlgebra.Matrix _imp;
        public Matrix()
        {
            // Starts from an empty list of rows, so the matrix has no elements.
            _imp = new Epicycle.Math.LinearAlgebra.Matrix(new Epicycle.Math.LinearAlgebra.OVector[] { });
        }
        public Matrix(double[,] array)
        {
            _imp = new Epicycle.Math.LinearAlgebra.Matrix(array);
        }
        public double this[int row, int col]
        {
            get { return _imp[row, col]; }
            set { _imp[row, col] = value; }
        }
        public Matrix(int rowCount, int colCount)
        {
            _imp = new Epicycle.Math.LinearAlgebra.Matrix(rowCount, colCount);
        }
        public void SetColumn(int i, Vector3 vector)
        {
            // Passes the vector's inner Epicycle value directly; the column length has to fit the
            // matrix's row count.
            _imp.SetColumn(i, vector._imp);
        }
        public void SetRow(int i, Vector3 vector)
        {
            _imp.SetRow(i, vector._imp);
        }
        public void SetSubmatrix(int row, int col, Matrix submatrix)
        {
            _imp.SetSubmatrix(row, col, submatrix._imp);
        }
        public int RowCount { get { return _imp.RowCount; } }
        public int ColumnCount { get { return _imp.ColumnCount; } }
        /// <summary>
        /// Extends the point to (X, Y, Z, 1), so the matrix must have four columns and a 4x4
        /// transform applies its translation column; only the first three result entries are kept,
        /// without dividing by the fourth.
        /// </summary>
        public Vector3 Multiply(Vector3 vec3)
        {
            Epicycle.Math.LinearAlgebra.Vector vec4 = new Epicycle.Math.LinearAlgebra.Vector(new double[] { vec3.X, vec3.Y, vec3.Z, 1 });
            Epicycle.Math.LinearAlgebra.IVector res4 = _imp.Multiply(vec4);
            return new Vector3(res4[0], res4[1], res4[2]);
        }
        public Matrix Transposed()
        {
            // The temporary 4x4 matrix is replaced at once by the transposed wrapped matrix, so
            // the result's size is that of the transpose, not 4x4.
            return new Matrix(4, 4) { _imp = _imp.Transposed() as Epicycle.Math.LinearAlgebra.Matrix };
        }
    }
}
