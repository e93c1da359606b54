/*
 * Wraps an Epicycle plane with a unit normal and a free term, so points p on it satisfy normal·p +
 * FreeTerm = 0. The wrapper adds a string form for XML serialization, a way to get three points on
 * the plane, and equality that allows a 1E-8 tolerance on the free term. ToPublic turns every
 * Epicycle plane returned by library calls back into this wrapper type.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace SystemEx
{
    public static class ExtPlane
    {
        public static Plane ToPublic(this Epicycle.Math.Geometry.Plane plane)
        {
            return new Plane(plane);
        }
    }
    [Serializable]
    public class Plane
    {
        #region Attributes
        private Epicycle.Math.Geometry.Plane _imp;

        /// <summary>
        /// Serialized as the normal's own Data text, then "#", then the free term written in the
        /// invariant culture; the setter splits on '#' and rebuilds the plane from the two parts.
        /// </summary>
        public string Data
        {
            get
            {
                string FreeTermSerialized = FreeTerm.ToString(CultureInfo.InvariantCulture);
                return Normal.Data + "#" + FreeTermSerialized;
            }

            set
            {
                // The text must contain a '#', or reading parts[1] throws
                // IndexOutOfRangeException.
                string[] parts = value.Split('#');
                Vector3 normal = new Vector3 { Data = parts[0] };
                double freeTerm = Ext.toSafeDouble(parts[1]);
                // The normal is passed as it was parsed, without being normalized again here.
                _imp = new Epicycle.Math.Geometry.Plane(freeTerm, normal._imp);
            }
        }

        #endregion

        #region Ctor

        internal Plane(Epicycle.Math.Geometry.Plane plane)
        {
            _imp = plane;
        }
        public Plane()
        {
            // Holds the default value of the Epicycle plane type; the Data setter replaces it
            // during XML deserialization.
            _imp = default(Epicycle.Math.Geometry.Plane);
        }
        public Plane(Vector3 point, Vector3 normal)
        {
            // The normal is normalized first, so the free term comes out as -normal·point for a
            // unit normal.
            _imp = new Epicycle.Math.Geometry.Plane(point._imp, normal.Normalized._imp);
        }
        public Plane(double freeTerm, Vector3 linearTerms)
        {
            // linearTerms go to the library as they are; this constructor does not normalize them.
            _imp = new Epicycle.Math.Geometry.Plane(freeTerm, linearTerms._imp);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns three points that satisfy the plane equation; Plane.Through can rebuild the
        /// plane from them. Each normal component is tested for zero within the 1E-8 tolerance.
        /// </summary>
        public Vector3[] GetThreePoints()
        {
            Vector3[] points = new Vector3[3];
            Vector3 norm = Normal;
            double D = FreeTerm;
            // With all three normal parts nonzero, the points are where the plane crosses the
            // three axes, from n·p + D = 0, e.g. normal (1,1,1), D = -3 gives (3,0,0), (0,3,0),
            // (0,0,3). When D is zero the origin and two in-plane points built from the normal are used.
            if (!norm.X.isZero() && !norm.Y.isZero() && !norm.Z.isZero())
            {
                if (D.isZero())
                {
                    points[0] = new Vector3(0.0, 0.0, 0.0);
                    // Both points satisfy n·p = 0; for example, normal (1, 2, 3) gives (-2, 1, 0)
                    // and (0, -3, 2).
                    points[1] = new Vector3(-norm.Y, norm.X, 0.0);
                    points[2] = new Vector3(0.0, -norm.Z, norm.Y);
                    return points;
                }
                double k = (-D) / norm.Z;
                points[0] = new Vector3(0.0, 0.0, k);
                double l = (-D) / norm.Y;
                points[1] = new Vector3(0, l, 0.0);
                double j = (-D) / norm.X;
                points[2] = new Vector3(j, 0.0, 0.0);

                return points;
            }
            else
            {
                // Two zero components mean the plane is perpendicular to one axis; the points are
                // its crossing with that axis plus one unit step along each of the other two axes.
                if (norm.X.isZero() && norm.Y.isZero())
                {
                    double z = (-D) / norm.Z;
                    points[0] = new Vector3(0, 0, z);
                    points[1] = new Vector3(1, 0, z);
                    points[2] = new Vector3(0, 1, z);
                    return points;
                }

                if (norm.X.isZero() && norm.Z.isZero())
                {
                    double y = (-D) / norm.Y;
                    points[0] = new Vector3(0, y, 0);
                    points[1] = new Vector3(1, y, 0);
                    points[2] = new Vector3(0, y, 1);
                    return points;
                }

                if (norm.Y.isZero() && norm.Z.isZero())
                {
                    double x = (-D) / norm.X;
                    points[0] = new Vector3(x, 0, 0);
                    points[1] = new Vector3(x, 0, 1);
                    points[2] = new Vector3(x, 1, 0);
                    return points;
                }

                // From here exactly one component is zero. The first two points are where the
                // plane crosses the other two axes, and the third is the second point plus normal
                // × (second − first), which lies in the plane and is not on the line through the
                // first two.
                if (norm.X.eqEps(0))
                {
                    double z = (-D) / norm.Z;
                    points[0] = new Vector3(0, 0, z);

                    double y = (-D) / norm.Y;
                    points[1] = new Vector3(0, y, 0);

                    // The two axis crossings are the same point when the free term is zero, since
                    // both are then the origin; the second point is then moved to z = 1 by solving
                    // ny·y + nz + D = 0.
                    if (points[0] == points[1])
                    {
                        y = (-D - norm.Z) / norm.Y;
                        points[1] = new Vector3(0, y, 1);
                    }

                    Vector3 v = Vector3.Zero - points[0] + points[1];
                    Vector3 u = norm.Cross(v);

                    // For example, normal (0, 1, 1) with D = -2 gives (0, 0, 2), (0, 2, 0) and u =
                    // (-4, 0, 0), so the third point is (-4, 2, 0), and 2 + 0 - 2 = 0.
                    Vector3 p = points[1] + u;
                    points[2] = p;
                }
                else if (norm.Y.eqEps(0))
                {
                    double z = (-D) / norm.Z;
                    points[0] = new Vector3(0, 0, z);

                    double x = (-D) / norm.X;
                    points[1] = new Vector3(x, 0, 0);

                    // Same fallback as in the X branch: when both crossings are the origin, the
                    // second point is taken at z = 1.
                    if (points[0] == points[1])
                    {
                        x = (-D - norm.Z) / norm.X;
                        points[1] = new Vector3(x, 0, 1);
                    }

                    Vector3 v = Vector3.Zero - points[0] + points[1];
                    Vector3 u = norm.Cross(v);
                    Vector3 p = points[1] + u; ;
                    points[2] = p;
                }
                else if (norm.Z.eqEps(0))
                {
                    double x = (-D) / norm.X;
                    points[0] = new Vector3(x, 0, 0);

                    double y = (-D) / norm.Y;
                    points[1] = new Vector3(0, y, 0);

                    // Here the fallback moves the second point to x = 1, solving nx + ny·y + D =
                    // 0.
                    if (points[0] == points[1])
                    {
                        y = (-D - norm.X) / norm.Y;
                        points[1] = new Vector3(1, y, 0);
                    }

                    Vector3 v = Vector3.Zero - points[0] + points[1];
                    Vector3 u = norm.Cross(v);
                    Vector3 p = points[1] + u;
                    points[2] = p;
                }
                else
                {
                    throw new Exception("Plane normal is zero vector! This plane has no direction!");
                }

                return points;
            }
        }

        /// <summary>
        /// Uses the same test as operator ==: Vector3 equality on the normals and eqEps on the free
        /// terms. An object that is not a Plane, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Plane)
            {
                Plane v = (Plane)obj;
                return (v.Normal == Normal) && v.FreeTerm.eqEps(FreeTerm);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region Properties
        [XmlElement]
        public double FreeTerm
        {
            get
            {
                return _imp.FreeTerm;
            }
        }
        [XmlElement]
        public Vector3 Normal
        {
            get
            {
                // Each read wraps the library normal in a new Vector3 object.
                return this._imp.Normal.ToPublic();
            }
        }
        [XmlIgnore()]
        public Plane Reverse
        {
            // The same plane with its orientation flipped, built by the library and wrapped again.
            get { return _imp.Reverse.ToPublic(); }
        }
        #endregion

        #region Static
        /// <summary>
        /// A new plane parallel to the given one, offset by signedDistance as the library defines
        /// it.
        /// </summary>
        public static Plane ParallelTo(Plane plane, double signedDistance)
        {
            return Epicycle.Math.Geometry.Plane.ParallelTo(plane._imp, signedDistance).ToPublic();
        }

        public static Plane Parametric(Vector3 a, Vector3 u, Vector3 v)
        {
            return Epicycle.Math.Geometry.Plane.Parametric(a._imp, u._imp, v._imp).ToPublic();
        }

        public static Plane Through(Vector3 a, Vector3 b, Vector3 c)
        {
            return Epicycle.Math.Geometry.Plane.Through(a._imp, b._imp, c._imp).ToPublic();
        }

        public static Plane Through(Vector3[] threePoints)
        {
            // Uses the first three elements only; an array with fewer than three throws
            // IndexOutOfRangeException.
            return Epicycle.Math.Geometry.Plane.Through(threePoints[0]._imp, threePoints[1]._imp, threePoints[2]._imp).ToPublic();
        }

        #endregion

        #region Operators

        public static bool operator ==(Plane v, Plane w)
        {
            // Null operands are equal only to null.
            if (ReferenceEquals(v, w))
                return true;
            // Checking reference identity first makes two nulls equal; after that, one null
            // operand makes the result false before any property is read.
            if (ReferenceEquals(v, null) || ReferenceEquals(w, null))
                return false;
            // The free terms are compared with eqEps before the normals are compared.
            if (!(v.FreeTerm.eqEps(w.FreeTerm)))
                return false;

            if (v.Normal != w.Normal)
                return false;

            return true;
        }
        public static bool operator !=(Plane v, Plane w)
        {
            // Defined through == so that both operators always agree, including on null operands.
            return !(v == w);
        }

        #endregion
    }
}
