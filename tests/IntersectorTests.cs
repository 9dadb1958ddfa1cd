/*
 * Checks Intersector.Intersect on lines, circles, arcs, sections and rays. Each test expects every
 * crossing as an x, y pair in the order returned, and nothing where the figures miss. Arcs,
 * sections and rays must keep only the crossings that lie on them. The tangent test uses Intersect
 * to confirm that each line from GetTangentLines touches the circle at one point.
 */
using EvklidFunctions;
using Xunit;

public class IntersectorTests
{
    /// <summary>
    /// The count is compared first, so a missing or extra point fails before any coordinate is
    /// checked. Coordinates must match to six places, and passing no xy means expecting no points.
    /// </summary>
    private static void AssertPoints(Vector[] actual, params double[] xy)
    {
        Assert.Equal(xy.Length / 2, actual.Length);
        for (int i = 0; i < actual.Length; i++)
        {
            Assert.Equal(xy[2 * i], actual[i].x, 6);
            Assert.Equal(xy[2 * i + 1], actual[i].y, 6);
        }
    }

    [Fact]
    public void LinesCrossOnceAndParallelLinesNever()
    {
        Line diagonal = new Line(new Vector(0, 0), new Vector(2, 2));
        AssertPoints(Intersector.Intersect(diagonal, new Line(new Vector(0, 4), new Vector(4, 0))), 2, 2);
        AssertPoints(Intersector.Intersect(diagonal, diagonal.GetParalelLine(new Vector(0, 1))));
    }

    [Fact]
    public void LineAndCircleMeetTwiceOnceOrNever()
    {
        Circle circle = new Circle(new Vector(0, 0), 2);
        AssertPoints(Intersector.Intersect(Line.Base, circle), -2, 0, 2, 0);
        // The line y = 2 grazes the circle of radius 2 at its top, so a tangent line gives one
        // point, not two equal ones.
        AssertPoints(Intersector.Intersect(circle, new Line(new Vector(-5, 2), new Vector(5, 2))), 0, 2);
        AssertPoints(Intersector.Intersect(new Line(new Vector(-5, 3), new Vector(5, 3)), circle));
    }

    [Fact]
    public void TwoCirclesGiveTheSamePointsInEitherOrder()
    {
        Circle a = new Circle(new Vector(0, 0), 5);
        Circle b = new Circle(new Vector(8, 0), 5);
        // Centres 8 apart put both crossings at x = 4 with y = ±sqrt(25 - 16) = ±3, and the lower
        // point comes first whichever circle is passed first.
        AssertPoints(Intersector.Intersect(a, b), 4, -3, 4, 3);
        AssertPoints(Intersector.Intersect(b, a), 4, -3, 4, 3);
        // Equal circles.
        AssertPoints(Intersector.Intersect(a, new Circle(new Vector(0, 0), new Vector(3, 4))));
    }

    [Fact]
    public void ArcSectionAndRayKeepOnlyTheirOwnPoints()
    {
        // The upper half of the circle of radius 2, swept from (2, 0) to (-2, 0).
        Arc upper = new Arc(new Vector(0, 0), new Vector(2, 0), new Vector(-2, 0));
        Line vertical = new Line(new Vector(1, -5), new Vector(1, 5));
        // The line x = 1 meets the circle at y = ±sqrt(4 - 1), and only the upper point lies on
        // the arc.
        AssertPoints(Intersector.Intersect(upper, vertical), 1, System.Math.Sqrt(3));
        // Equal directions give the whole circle.
        Arc whole = new Arc(new Vector(0, 0), new Vector(2, 0), new Vector(5, 0));
        AssertPoints(Intersector.Intersect(whole, vertical), 1, -System.Math.Sqrt(3), 1, System.Math.Sqrt(3));

        Circle circle = new Circle(new Vector(0, 0), 2);
        AssertPoints(Intersector.Intersect(new Section(new Vector(0, 0), new Vector(5, 0)), circle), 2, 0);
        AssertPoints(Intersector.Intersect(circle, new Ray(new Vector(0, 0), new Vector(-1, 0))), -2, 0);
    }

    [Fact]
    public void TangentsThroughAPoint()
    {
        Circle circle = new Circle(new Vector(0, 0), 2);
        Line[] onIt = circle.GetTangentLines(new Vector(0, 2));
        Assert.Single(onIt);
        AssertPoints(Intersector.Intersect(onIt[0], circle), 0, 2);

        // From (4, 0) the circle is touched where x = r * r / d = 1.
        Line[] outside = circle.GetTangentLines(new Vector(4, 0));
        Assert.Equal(2, outside.Length);
        AssertPoints(Intersector.Intersect(outside[0], circle), 1, System.Math.Sqrt(3));
        AssertPoints(Intersector.Intersect(outside[1], circle), 1, -System.Math.Sqrt(3));
        // The point (1, 0) lies inside the circle, so no tangent passes through it.
        Assert.Empty(circle.GetTangentLines(new Vector(1, 0)));
    }
}
