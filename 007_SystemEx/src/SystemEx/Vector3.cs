/*
 * Defines the program's vector types: Vector3 keeps its coordinates in an Epicycle vector in _imp
 * and answers every operation with a new Vector3, while Vector2 stores its two coordinates itself.
 * XML serialization sees Vector3 only through Data, as the coordinate properties carry XmlIgnore,
 * and the Data setter is the one place that replaces _imp after construction. Ext converts
 * Epicycle vectors, arrays and strings into Vector3.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace SystemEx
{
    /// <summary>
    /// A 3D vector or point. A reference type, so a missing vector is null; equality is by value.
    /// </summary>
    [Serializable]
    public class Vector3
    {
        internal Epicycle.Math.Geometry.Vector3 _imp;

        public Vector3()
        {
        }
        public Vector3(double x, double y, double z)
        {
            _imp = new Epicycle.Math.Geometry.Vector3(x, y, z);
        }
        /// <summary>
        /// Copies the coordinates into a new Epicycle vector, so setting Data on one copy leaves
        /// the other alone.
        /// </summary>
        public Vector3(Vector3 other) : this(other.X, other.Y, other.Z)
        {
        }
        internal Vector3(Epicycle.Math.Geometry.Vector3 imp)
        {
            _imp = imp;
        }

        /// <summary>
        /// The three coordinates in invariant culture separated by ';', e.g. "1;0;-2.5".
        /// </summary>
        public string Data
        {
            get { return string.Join(";", ToArr3().Select(v => v.ToString(CultureInfo.InvariantCulture))); }
            set
            {
                // Splits on ';', ',' or ' ' and drops empty pieces, so "1;0;-2.5" and "1, 0, -2.5"
                // both give (1, 0, -2.5), and a comma never reaches toSafeDouble as a decimal
                // comma here. Pieces that are no number read as 0, pieces past the third are
                // ignored, and fewer than three throw IndexOutOfRangeException.
                double[] parts = value.Split(';', ',', ' ').Where(p => p.Length > 0).Select(Ext.toSafeDouble).ToArray();
                _imp = new Epicycle.Math.Geometry.Vector3(parts[0], parts[1], parts[2]);
            }
        }

        [XmlIgnore] public double X => _imp.X;
        [XmlIgnore] public double Y => _imp.Y;
        [XmlIgnore] public double Z => _imp.Z;
        [XmlIgnore] public double Norm => _imp.Norm;
        [XmlIgnore] public double Length => _imp.Norm;
        [XmlIgnore] public Vector3 Normalized => new Vector3(_imp.Normalized);
        [XmlIgnore] public Vector3 Negate => new Vector3(-_imp);

        /// <summary>
        /// Each read builds a new instance, so setting Data on one result cannot change what others
        /// get.
        /// </summary>
        public static Vector3 Zero => new Vector3(0, 0, 0);
        public static Vector3 UnitX => new Vector3(1, 0, 0);
        public static Vector3 UnitY => new Vector3(0, 1, 0);
        public static Vector3 UnitZ => new Vector3(0, 0, 1);

        public Vector3 Cross(Vector3 v) => new Vector3(_imp.Cross(v._imp));
        public double[] ToArr3() => new[] { X, Y, Z };
        public double[] ToArray() => ToArr3();

        /// <summary>
        /// The angle between the two vectors in radians, from 0 to pi.
        /// </summary>
        public static double Angle(Vector3 a, Vector3 b)
        {
            // a * b is the dot product; for a = (1, 0, 0) and b = (1, 1, 0), cos = 1 / (1 · 1.414)
            // ≈ 0.707, giving pi/4.
            double cos = (a * b) / (a.Norm * b.Norm);
            // Rounding can push cos just past ±1, where Acos returns NaN; the clamp gives 0 or pi
            // instead.
            return System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, cos)));
        }
        public static double Distance(Vector3 a, Vector3 b) => (a - b).Norm;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a._imp + b._imp);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a._imp - b._imp);
        public static Vector3 operator *(Vector3 a, double k) => new Vector3(a._imp * k);
        /// <summary>
        /// The dot product.
        /// </summary>
        public static double operator *(Vector3 a, Vector3 b) => a._imp * b._imp;

        /// <summary>
        /// Exact comparison of the coordinates; null equals only null.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (a is null || b is null)
                return false;
            // Exact, so coordinates that differ only by rounding error, such as 0.1 + 0.2 and 0.3,
            // are unequal.
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        /// <summary>
        /// Defers to ==, so a null or non-Vector3 argument gives false.
        /// </summary>
        public override bool Equals(object obj) => obj is Vector3 v && this == v;
        public override int GetHashCode() => _imp.X.GetHashCode() ^ (_imp.Y.GetHashCode() << 2) ^ (_imp.Z.GetHashCode() >> 2);
        public override string ToString() => Data;
    }

    /// <summary>
    /// A 2D vector or point.
    /// </summary>
    public class Vector2
    {
        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public static Vector2 Zero => new Vector2(0, 0);

        public double[] ToArr2() => new[] { X, Y };

        /// <summary>
        /// Rotated counterclockwise by the angle in degrees.
        /// </summary>
        public Vector2 Rotate(double degrees)
        {
            double a = degrees.ToRadians();
            // Applies the 2D rotation matrix (cos −sin; sin cos) to (X, Y).
            return new Vector2(X * System.Math.Cos(a) - Y * System.Math.Sin(a), X * System.Math.Sin(a) + Y * System.Math.Cos(a));
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.X + b.X, a.Y + b.Y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.X - b.X, a.Y - b.Y);
    }

    public static class Ext
    {
        public static Vector3 ToPublic(this Epicycle.Math.Geometry.Vector3 v)
        {
            return new Vector3(v);
        }

        public static Vector3 ToVector3(this double[] arr)
        {
            // Reads the first three elements; a shorter array throws IndexOutOfRangeException.
            return new Vector3(arr[0], arr[1], arr[2]);
        }

        /// <summary>
        /// Parses with the invariant culture and also accepts a decimal comma; 0 when it is no number.
        /// </summary>
        public static double toSafeDouble(string s)
        {
            double d;
            // The comma is turned into a point before parsing, so "2,5" gives 2.5 but "1,000"
            // gives 1, and text such as "abc" gives 0.
            return double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0;
        }

        public static Vector3 fromStringToVec3(string s)
        {
            // Goes through the Data setter, so the same splitting and parsing rules apply.
            return new Vector3 { Data = s };
        }
    }
}
