using System;
using SystemEx;
using Xunit;

namespace SystemEx.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void Vector3ComparesByValueAndComputesAsCallersUseIt()
        {
            var a = new Vector3(1, 0, 0);
            var b = new Vector3(0, 2, 0);

            Assert.True(a == new Vector3(1, 0, 0));
            Assert.True(a != null);
            Assert.Equal(new Vector3(0, 0, 2), a.Cross(b));
            Assert.Equal(0.0, a * b);
            Assert.Equal(Math.PI / 2, Vector3.Angle(a, b), 12);
            Assert.Equal(Math.Sqrt(5), Vector3.Distance(a, b), 12);
            Assert.Equal(new Vector3(0, 1, 0), b.Normalized);
            Assert.Equal(new Vector3(-1, 0, 0), a.Negate);
            Assert.Equal(new Vector3(1, -2, 0), a - b);
            Assert.Equal(new Vector3(1, 2.5, -3), new Vector3 { Data = new Vector3(1, 2.5, -3).Data });
        }

        [Fact]
        public void Vector2RotatesByDegrees()
        {
            var r = new Vector2(1, 0).Rotate(90);
            Assert.Equal(0.0, r.X, 12);
            Assert.Equal(1.0, r.Y, 12);
        }

        [Fact]
        public void MatrixMultipliesHomogeneousPointAndTransposes()
        {
            var m = new Matrix(4, 4);
            m.SetRow(0, new Vector3(1, 0, 0));
            m.SetRow(1, new Vector3(0, 1, 0));
            m.SetRow(2, new Vector3(0, 0, 1));
            m[0, 3] = 5;
            m[3, 3] = 1;

            Assert.Equal(new Vector3(6, 2, 3), m.Multiply(new Vector3(1, 2, 3)));
            Assert.Equal(5.0, m.Transposed()[3, 0]);
        }

        [Fact]
        public void PlaneThroughThreePointsGivesPointsOnItAndSerializes()
        {
            var plane = Plane.Through(new Vector3(0, 0, 2), new Vector3(1, 0, 2), new Vector3(0, 1, 2));

            Assert.Equal(new Vector3(0, 0, 1), plane.Normal);
            Assert.Equal(-2.0, plane.FreeTerm, 12);
            foreach (var p in plane.GetThreePoints())
                Assert.Equal(0.0, plane.Normal * p + plane.FreeTerm, 12);
            Assert.True(plane == new Plane { Data = plane.Data });
            Assert.True(plane.Reverse != plane);
            Assert.Equal(-3.0, Plane.ParallelTo(plane, 1).FreeTerm, 12);
        }

        [Fact]
        public void PlaneWithOneZeroNormalPartGivesThreeDistinctPointsOnIt()
        {
            var plane = new Plane(new Vector3(0, 0, 0), new Vector3(0, 1, 1));
            var points = plane.GetThreePoints();

            foreach (var p in points)
                Assert.Equal(0.0, plane.Normal * p + plane.FreeTerm, 9);
            Assert.NotEqual(points[0], points[1]);
            Assert.NotEqual(points[1], points[2]);
        }
    }
}
