/*
 * Drives the program through Host with text commands for key presses, clicks, drags and held keys.
 * It then reads the built figures back from the children of Containers/Point and
 * Containers/LineRenderer. Figures are checked through their standardPoints, mostly by geometric
 * properties in the upper half-plane model rather than by fixed coordinates. Distance and
 * Semicircle give that model's distance and a line's semicircle on the boundary. Parallel test
 * runs are disabled because the stub scene's root list is static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvklidFunctions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job as the program runs it: commands to the example's host, then the scene's figures.
/// With the camera as it starts, pixel (X, Y) is the point (X / 90, Y / 90).
/// </summary>
public class JobTests
{
    // xunit makes a new instance, and so a new scene, for each test.
    private Host host = new Host();

    /// <summary>
    /// Each command must be accepted by Execute, or the test fails and names that command. Figures
    /// are collected points first, then lines, each in child order, so an index such as figures[2]
    /// means the third point child.
    /// </summary>
    private List<WhatIsThat> Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(host.Execute(command), command);
        }
        List<WhatIsThat> figures = new List<WhatIsThat>();
        foreach (string container in new[] { "Containers/Point", "Containers/LineRenderer" })
        {
            Transform parent = GameObject.Find(container).transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                figures.Add(parent.GetChild(i).GetComponent<WhatIsThat>());
            }
        }
        return figures;
    }

    private static WhatIsThat[] Of(List<WhatIsThat> figures, GetObjectType what)
    {
        return figures.Where(f => f.what == what).ToArray();
    }

    private static void AssertAt(Vector p, double x, double y)
    {
        Assert.Equal(x, p.x, 3);
        Assert.Equal(y, p.y, 3);
    }

    /// <summary>
    /// This is the upper half-plane distance acosh(1 + |p - q|² / (2 p.y q.y)), which needs both y
    /// values above zero. For example, (4, 3) to (4, 4) gives acosh(25/24) = ln(4/3).
    /// </summary>
    private static double Distance(Vector p, Vector q)
    {
        Vector d = p - q;
        return Math.Acosh(1 + d.Dot(d) / (2 * p.y * q.y));
    }

    // The centre's x on the boundary and the squared radius of the line through p and q.
    private static (double x, double r2) Semicircle(Vector p, Vector q)
    {
        // The centre lies where p and q are equally far: x = (|p|² - |q|²) / (2(p.x - q.x)). For
        // example, (2, 2) and (4, 2) give x = -12 / -4 = 3 and r² = 1 + 4 = 5.
        double x = (p.Dot(p) - q.Dot(q)) / (2 * (p.x - q.x));
        return (x, (p.x - x) * (p.x - x) + p.y * p.y);
    }

    private static void AssertSquare(WhatIsThat a, WhatIsThat b)
    {
        (double x, double r2) first = Semicircle(a.standardPoints[0], a.standardPoints[1]);
        (double x, double r2) second = Semicircle(b.standardPoints[0], b.standardPoints[1]);
        // Two semicircles meet at right angles exactly when the squared distance between their
        // centres equals the sum of their squared radii.
        Assert.Equal(first.r2 + second.r2, (first.x - second.x) * (first.x - second.x), 3);
    }

    [Fact]
    public void PointsAreMadeWhereClickedButNotOnAPoint()
    {
        StringWriter screen = new StringWriter();
        host.Run(new StringReader("key Alpha2\nclick 180 270\nclick 180 270\nfly away\n"), screen);
        string[] lines = screen.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // Pixel (180, 270) is the point (2, 3). The second click there lands on that point, so
        // only one point is reported.
        Assert.Equal(new[] { "can't read: fly away", "mode StandardPointMode", "camera (8.889, 5.000) size 5.000", "point yes (2.000, 3.000)" }, lines);
    }

    [Theory]
    [InlineData("Alpha3", GetObjectType.section)]
    [InlineData("Alpha4", GetObjectType.ray)]
    [InlineData("Alpha5", GetObjectType.line)]
    public void TwoPickedPointsGiveTheFigureAndTheSamePointTwiceIsIgnored(string key, GetObjectType what)
    {
        // Pixels (180, 180) and (360, 270) are the points (2, 2) and (4, 3). The repeated click
        // adds nothing, which leaves two points.
        List<WhatIsThat> figures = Run("key " + key, "click 180 180", "click 180 180", "click 360 270");
        WhatIsThat figure = Assert.Single(Of(figures, what));
        Assert.Equal(2, Of(figures, GetObjectType.point).Length);
        AssertAt(figure.standardPoints[0], 2, 2);
        AssertAt(figure.standardPoints[1], 4, 3);
        Assert.True(figure.GetComponent<LineRenderer>().positionCount >= 2);
    }

    [Fact]
    public void CircleAndArcKeepTheirPickedPoints()
    {
        List<WhatIsThat> figures = Run("key Alpha6", "click 180 180", "click 180 270", "key Alpha7", "click 540 180", "click 540 270", "click 630 180");
        Vector[] circle = Assert.Single(Of(figures, GetObjectType.circle)).standardPoints;
        AssertAt(circle[0], 2, 2);
        AssertAt(circle[1], 2, 3);
        Vector[] arc = Assert.Single(Of(figures, GetObjectType.arc)).standardPoints;
        AssertAt(arc[0], 6, 2);
        AssertAt(arc[1], 6, 3);
        AssertAt(arc[2], 7, 2);
    }

    [Fact]
    public void CircleThroughThreePointsHasItsCentreAtOneDistanceFromThem()
    {
        List<WhatIsThat> figures = Run("key Alpha8", "click 180 180", "click 270 270", "click 360 180");
        Vector[] circle = Assert.Single(Of(figures, GetObjectType.circle)).standardPoints;
        double radius = Distance(circle[0], new Vector(2, 2));
        Assert.Equal(radius, Distance(circle[0], new Vector(3, 3)), 4);
        Assert.Equal(radius, Distance(circle[0], new Vector(4, 2)), 4);

        // Its Euclidean circle would reach below the boundary.
        host = new Host();
        // Through (2, 2), (4, 3) and (6, 2), the Euclidean circle has centre (4, 0.5) and radius
        // 2.5, so its bottom is at y = -2. The first three points give centre (3, 2) and radius 1,
        // with the bottom at y = 1.
        figures = Run("key Alpha8", "click 180 180", "click 360 270", "click 540 180");
        Assert.Empty(Of(figures, GetObjectType.circle));
    }

    [Fact]
    public void CrossingCirclesGiveTwoFixedPointsAndApartNone()
    {
        string[] circles = { "key Alpha6", "click 360 270", "click 360 360", "click 450 270", "click 450 360", "key Alpha9", "click 360 360" };
        // Circles about (4, 3) and (5, 3) through (4, 4) and (5, 4) cross twice. Alpha9 is given
        // one click on each, and the crossings are the points that can't move.
        List<WhatIsThat> figures = Run(circles.Append("click 450 360").ToArray());
        WhatIsThat[] crossings = Of(figures, GetObjectType.point).Where(p => p.canMove == CanMove.not).ToArray();
        Assert.Equal(2, crossings.Length);
        Assert.NotEqual(crossings[0].standardPoints[0].y, crossings[1].standardPoints[0].y, 3);
        foreach (WhatIsThat crossing in crossings)
        {
            Vector p = crossing.standardPoints[0];
            Assert.Equal(Distance(new Vector(4, 3), new Vector(4, 4)), Distance(new Vector(4, 3), p), 4);
            Assert.Equal(Distance(new Vector(5, 3), new Vector(5, 4)), Distance(new Vector(5, 3), p), 4);
        }

        host = new Host();
        figures = Run("key Alpha6", "click 360 270", "click 360 360", "click 900 270", "click 900 360", "key Alpha9", "click 360 360", "click 900 360");
        // Centres 6 apart at height 3 are too far apart for two radii of ln(4/3) to meet, so only
        // the four clicked points exist.
        Assert.Equal(4, Of(figures, GetObjectType.point).Length);
    }

    [Fact]
    public void MiddleOfTwoPointsAndCentreOfACircle()
    {
        // The circle about (10, 3) through (10, 4) has radius ln(4/3), so its lowest point is at y
        // = 3 / (4/3) = 2.25, which is pixel 202.5. The last click therefore lands on the circle
        // and yields its centre.
        List<WhatIsThat> figures = Run("key Alpha0", "click 180 180", "click 540 360", "key Alpha6", "click 900 270", "click 900 360", "key Alpha0", "click 900 202.5");
        WhatIsThat[] middles = Of(figures, GetObjectType.point).Where(p => p.canMove == CanMove.not).ToArray();
        Assert.Equal(2, middles.Length);
        Vector a = new Vector(2, 2);
        Vector b = new Vector(6, 4);
        Vector m = middles[0].standardPoints[0];
        Assert.Equal(Distance(a, m), Distance(m, b), 4);
        // Equal halves that also add up to the whole distance place m on the segment between a and
        // b.
        Assert.Equal(Distance(a, b), Distance(a, m) + Distance(m, b), 4);
        AssertAt(middles[1].standardPoints[0], 10, 3);
    }

    [Fact]
    public void PerpendicularFromAPointAndThroughTheMiddleOfASection()
    {
        // A line through (2, 2) and (4, 2), topped at (3, sqrt 5), and a point (6, 4) off it.
        List<WhatIsThat> figures = Run("key Alpha5", "click 180 180", "click 360 180", "key Q", "click 270 201.25", "click 540 360");
        // Since 201.25 / 90 ≈ 2.236 ≈ sqrt 5, the Q click lands on the line's top, and the next
        // click lands on (6, 4).
        WhatIsThat[] lines = Of(figures, GetObjectType.line);
        Assert.Equal(2, lines.Length);
        AssertAt(lines[1].standardPoints[0], 6, 4);
        AssertSquare(lines[0], lines[1]);

        host = new Host();
        figures = Run("key Alpha3", "click 180 180", "click 360 270", "key E", "click 180 180");
        WhatIsThat section = Assert.Single(Of(figures, GetObjectType.section));
        WhatIsThat bisector = Assert.Single(Of(figures, GetObjectType.line));
        Vector middle = bisector.standardPoints[0];
        Assert.Equal(Distance(new Vector(2, 2), middle), Distance(middle, new Vector(4, 3)), 4);
        AssertSquare(section, bisector);
    }

    [Fact]
    public void ParallelsShareOneEndEachWithTheLine()
    {
        List<WhatIsThat> figures = Run("key Alpha5", "click 180 180", "click 360 180", "key R", "click 270 201.25", "click 540 360");
        WhatIsThat[] lines = Of(figures, GetObjectType.line);
        Assert.Equal(3, lines.Length);
        (double x, double r2) given = Semicircle(lines[0].standardPoints[0], lines[0].standardPoints[1]);
        (double x, double r2)[] parallels = { Semicircle(lines[1].standardPoints[0], lines[1].standardPoints[1]), Semicircle(lines[2].standardPoints[0], lines[2].standardPoints[1]) };
        AssertAt(lines[1].standardPoints[0], 6, 4);
        AssertAt(lines[2].standardPoints[0], 6, 4);
        // The given line's ends on the boundary are 3 ± sqrt 5. The first parallel's left end is
        // the given line's left end, and the second parallel's left end is the given line's right
        // end.
        Assert.Equal(given.x - Math.Sqrt(given.r2), parallels[0].x - Math.Sqrt(parallels[0].r2), 3);
        Assert.Equal(given.x + Math.Sqrt(given.r2), parallels[1].x - Math.Sqrt(parallels[1].r2), 3);
    }

    [Fact]
    public void DraggingMovesAFreePointAndWhatIsBuiltOnItButNotAFixedPoint()
    {
        // The middle is taken of the section, topped at (3, sqrt 5), so it follows the section.
        List<WhatIsThat> figures = Run("key Alpha3", "click 180 180", "click 360 180", "key Alpha0", "click 270 201.25", "key Alpha1", "drag 180 180 180 360");
        // Dragging (2, 2) to (2, 4) moves figures[0], and the section's first end moves with it.
        AssertAt(figures[0].standardPoints[0], 2, 4);
        AssertAt(Assert.Single(Of(figures, GetObjectType.section)).standardPoints[0], 2, 4);
        Vector middle = figures[2].standardPoints[0];
        Assert.Equal(Distance(new Vector(2, 4), middle), Distance(middle, new Vector(4, 2)), 4);

        // Calling Run again with only the drag keeps the same scene. Dragging the middle, a fixed
        // point, leaves it where it was.
        figures = Run($"drag {middle.x * 90} {middle.y * 90} 400 400");
        AssertAt(figures[2].standardPoints[0], middle.x, middle.y);
    }

    [Fact]
    public void DeletingAPointDeletesWhatIsBuiltOnIt()
    {
        // Deleting (2, 2) also removes the section and the middle, leaving only the point (4, 2).
        List<WhatIsThat> figures = Run("key Alpha3", "click 180 180", "click 360 180", "key Alpha0", "click 180 180", "click 360 180", "key Delete", "click 180 180");
        AssertAt(Assert.Single(figures).standardPoints[0], 4, 2);
    }

    [Fact]
    public void CameraPansAndZoomsAboveTheBoundary()
    {
        Run("hold D 10");
        Assert.Equal(8.889 + 2.5, Camera.main.transform.position.x, 3);
        Run("hold S 30");
        // The view's lower edge, y minus orthographicSize, must not go below the boundary y = 0.
        Assert.True(Camera.main.transform.position.y - Camera.main.orthographicSize >= 0);
        Run("hold W 10", "hold UpArrow 10");
        Assert.True(Camera.main.orthographicSize > 5.5f);
        Run("hold DownArrow 10");
        Assert.True(Camera.main.orthographicSize < 5f);
    }
}
