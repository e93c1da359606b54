/*
 * Checks Plane.Through for points at z = 2: its normal, its free term, and that the points from
 * GetThreePoints lie on it. Also checks equality through Data, Reverse and ParallelTo.
 */
using SystemEx;
using Xunit;

namespace SystemEx.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void PlaneThroughThreePointsGivesPointsOnItAndSerializes()
        {
            // All three points have z = 2, so the normal is (0,0,1). The free term d solves 1·2 +
            // d = 0, which gives -2.
            var plane = Plane.Through(new Vector3(0, 0, 2), new Vector3(1, 0, 2), new Vector3(0, 1, 2));

            Assert.Equal(new Vector3(0, 0, 1), plane.Normal);
            Assert.Equal(-2.0, plane.FreeTerm, 12);
            foreach (var p in plane.GetThreePoints())
                Assert.Equal(0.0, plane.Normal * p + plane.FreeTerm, 12);
            Assert.True(plane == new Plane { Data = plane.Data });
            Assert.True(plane.Reverse != plane);
            // ParallelTo with 1 moves the free term from -2 to -3, which gives the plane z = 3.
            Assert.Equal(-3.0, Plane.ParallelTo(plane, 1).FreeTerm, 12);
        }
    }
}
