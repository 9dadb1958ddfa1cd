/*
 * Plane drawing helpers. DrawerEvklid writes Euclidean lines, rays, sections and arcs into a
 * LineRenderer, stretching unbounded figures to the edges of the current camera view through
 * CameraMover. DrawerLobachevskiy draws the upper half-plane model on top of it. A non-vertical
 * line through two points is the semicircle centred on y = 0 through them, and a vertical one is a
 * straight line. A circle is a Euclidean circle whose centre sits higher than its half-plane
 * centre. MiddlePoint and DrawPerpendicular build constructions and return the points that
 * identify the result.
 */
using EvklidFunctions;
using System;
using UnityEngine;

public class DrawerEvklid
{
    private CameraMover cameraMover;
    public DrawerEvklid()
    {
        // Needs a main camera carrying a CameraMover.
        cameraMover = Camera.main.GetComponent<CameraMover>();
    }
    public bool IsSmall(double x)
    {
        // Tolerance for treating a value as zero; the Vector overload below tests each coordinate
        // separately.
        if (Math.Abs(x) < 1e-4f)
        {
            return true;
        }
        return false;
    }

    public bool IsNormal(Vector a, bool checkY = true)
    {
        if (checkY)
        {
            // With checkY, a point must also lie above the axis by more than the tolerance.
            return double.IsFinite(a.x) && double.IsFinite(a.y) && !IsSmall(a.y) && a.y >= 0;
        }
        else
        {
            return double.IsFinite(a.x) && double.IsFinite(a.y);
        }
    }

    public bool IsSmall(Vector a)
    {
        return IsSmall(a.x) && IsSmall(a.y);
    }

    public double GetRadius(Vector center, Vector point, bool useSqrt = true)
    {
        // With useSqrt false, the squared distance is returned.
        point -= center;
        var result = point.x * point.x + point.y * point.y;
        if (useSqrt)
        {
            return Math.Sqrt(result);
        }
        return result;
    }

    public void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        // Camera position plus and minus the half-view extent give the upper-right and lower-left
        // corners of the view.
        Vector cameraPosition1 = new Vector(cameraMover.getDeltaVector() + Camera.main.transform.position);
        Vector cameraPosition2 = new Vector(-cameraMover.getDeltaVector() + Camera.main.transform.position);
        double dy, dx, slope, intercept;
        dy = point1.y - point2.y;
        dx = point1.x - point2.x;
        // A nearly zero dx means a vertical line, drawn at point1's x from the top edge to the
        // bottom edge of the view.
        if (IsSmall(dx))
        {
            lineRenderer.SetPosition(0, new Vector(point1.x, cameraPosition1.y).ToVector3());
            lineRenderer.SetPosition(1, new Vector(point2.x, cameraPosition2.y).ToVector3());
            return;
        }
        slope = dy / dx;
        intercept = point1.y - slope * point1.x;

        // Otherwise y = slope·x + intercept is evaluated at the right and left view edges. Through
        // (0,0) and (1,2), with the view spanning x from −5 to 5, the ends are (5,10) and
        // (−5,−10).
        lineRenderer.SetPosition(0, new Vector(cameraPosition1.x, cameraPosition1.x * slope + intercept).ToVector3());
        lineRenderer.SetPosition(1, new Vector(cameraPosition2.x, cameraPosition2.x * slope + intercept).ToVector3());
    }

    public double GetRadian(Vector center, Vector point)
    {
        point -= center;
        var result = Math.Atan2(point.y, point.x);
        // Angles are normalised to [0, 2π).
        if (result < 0)
            result += Math.PI * 2;
        return result;
    }

    public void DrawArc(Vector center, Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        var rad1 = GetRadian(center, point1);
        var rad2 = GetRadian(center, point2);

        point1 -= center;
        point2 -= center;
        // The radius comes from point1 alone; point2 only supplies the end angle.
        var radius = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);

        // The arc always runs counterclockwise from point1 to point2. Equal angles add a full
        // turn, which is how DrawCircle gets a whole circle.
        if (rad2 <= rad1)
        {
            rad2 += Math.PI * 2;
        }

        // There is one vertex per 0.01 radian plus the exact end point. From 0 to π/2, steps = 157
        // and there are 159 positions: the loop fills 0..157 and the last slot holds point2's
        // angle.
        var steps = (int)((rad2 - rad1) / 0.01f);
        lineRenderer.positionCount = steps + 2;

        Vector arcPoint;
        for (int i = 0; i <= steps; i++)
        {
            arcPoint = (new Vector(Math.Cos(rad1), Math.Sin(rad1)) * radius + center);
            lineRenderer.SetPosition(i, arcPoint.ToVector3());
            rad1 += 0.01f;
        }
        arcPoint = (new Vector(Math.Cos(rad2), Math.Sin(rad2)) * radius + center);
        lineRenderer.SetPosition(steps + 1, arcPoint.ToVector3());
    }

    public void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        Vector cameraPosition1 = new Vector(Camera.main.transform.position);
        double dy, dx, slope, intercept;
        dy = point1.y - point2.y;
        dx = point1.x - point2.x;
        lineRenderer.SetPosition(0, point1.ToVector3());
        // The ray starts at point1 and runs through point2 away from it. It goes to the right view
        // edge when point2 lies to the right. Otherwise it goes straight up or down when nearly
        // vertical, or else to the left edge.
        if (point1.x < point2.x)
        {
            cameraPosition1 += cameraMover.getDeltaVector();
        }
        else
        {
            if (IsSmall(dx))
            {
                if (point1.y < point2.y)
                {
                    lineRenderer.SetPosition(1, new Vector(point1.x, cameraPosition1.y + cameraMover.getDeltaVector().y).ToVector3());
                    return;
                }
                else
                {
                    lineRenderer.SetPosition(1, new Vector(point1.x, cameraPosition1.y - cameraMover.getDeltaVector().y).ToVector3());
                    return;
                }

            }
            cameraPosition1 -= cameraMover.getDeltaVector();
        }
        slope = dy / dx;
        intercept = point1.y - slope * point1.x;
        lineRenderer.SetPosition(1, new Vector(cameraPosition1.x, cameraPosition1.x * slope + intercept).ToVector3());
    }

    public void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer)
    {
        DrawArc(center, point, point, lineRenderer);
    }

    public void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, point1.ToVector3());
        lineRenderer.SetPosition(1, point2.ToVector3());
    }
}

public class DrawerLobachevskiy
{
    private DrawerEvklid drawerEvklid;
    public DrawerLobachevskiy()
    {
        drawerEvklid = new DrawerEvklid();
    }
    public bool IsSmall(double x)
    {
        if (Math.Abs(x) < 1e-4f)
        {
            return true;
        }
        return false;
    }

    public bool IsSmall(Vector a)
    {
        // Unlike DrawerEvklid.IsSmall(Vector), this compares the vector's length with the
        // tolerance.
        return IsSmall(Math.Sqrt(a.x * a.x + a.y * a.y));
    }

    public Vector GetLeftPointOfLine(Vector point1, Vector point2)
    {
        // The ends of the semicircle through both points lie on y = 0, at the centre's x minus
        // (left) and plus (right) its radius.
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        var radius = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center - new Vector(radius, 0);
    }

    public Vector GetNewPointOnLine(Vector point1, Vector point2)
    {
        // Returns a further point on the line through both points. For a vertical line this is the
        // Euclidean midpoint; otherwise it is the point of the semicircle above the middle x.
        if (IsSmall(point1.x - point2.x))
        {
            return (point1 + point2) / 2;
        }
        Vector center = GetLineCenter(point1, point2);
        var radius2 = drawerEvklid.GetRadius(center, point1, false);
        var x = (point1.x + point2.x) / 2 - center.x;
        return new Vector(x + center.x, Math.Sqrt(radius2 - x * x));
    }

    public Vector GetRightPointOfLine(Vector point1, Vector point2)
    {
        Vector center = GetLineCenter(point1, point2);
        point1 -= center;
        var radius = Math.Sqrt(point1.x * point1.x + point1.y * point1.y);
        return center + new Vector(radius, 0);
    }

    public Vector GetEvklidCenterOfCircle(Vector center, Vector point)
    {
        // Inverse of the centre conversion in CircleFrom3PointsMode. For half-plane centre (cx, h)
        // through point p, the Euclidean centre is (cx, ((px − cx)² + h² + py²) / (2·py)). Centre
        // (1, 2.83) through (0, 3) gives (1, 3).
        return new Vector(center.x, (2 * point.x * (point.x - center.x) + center.y * center.y + point.y * point.y + center.x * center.x - point.x * point.x) / (2 * point.y));
    }

    public Vector GetLineCenter(Vector point1, Vector point2)
    {
        // Returns the point on y = 0 equidistant from both points, found by equating squared
        // distances; (0,1) and (1,1) give (0.5, 0). Equal x divides by zero, so callers test for
        // vertical lines first.
        return new Vector((point1.y * point1.y - point2.y * point2.y + point1.x * point1.x - point2.x * point2.x) / 2 / (point1.x - point2.x), 0);
    }

    public void DrawLine(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (drawerEvklid.IsSmall(point1.x - point2.x))
        {
            drawerEvklid.DrawLine(point1, point2, lineRenderer);
            return;
        }
        var center = GetLineCenter(point1, point2);
        
        // From the right end (angle 0) counterclockwise to the left end (angle π) is exactly the
        // upper semicircle.
        drawerEvklid.DrawArc(center, GetRightPointOfLine(point1, point2), GetLeftPointOfLine(point1, point2), lineRenderer);
    }

    public void DrawArc(Vector center, Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        var evklidCenter = GetEvklidCenterOfCircle(center, point1);
        drawerEvklid.DrawArc(evklidCenter, point1, point2, lineRenderer);
    }

    public void DrawRay(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (drawerEvklid.IsSmall(point1.x - point2.x))
        {
            drawerEvklid.DrawRay(point1, point2, lineRenderer);
            return;
        }

        var center = GetLineCenter(point1, point2);
        // The arc is drawn counterclockwise from point1 through point2 to the axis end on point2's
        // side, taking the endpoints in the order that keeps angles increasing.
        if (point1.x < point2.x)
        {
            drawerEvklid.DrawArc(center, GetRightPointOfLine(point1, point2), point1, lineRenderer);
        }
        else
        {
            drawerEvklid.DrawArc(center, point1, GetLeftPointOfLine(point1, point2), lineRenderer);
        }
    }

    public void DrawCircle(Vector center, Vector point, LineRenderer lineRenderer)
    {
        DrawArc(center, point, point, lineRenderer);
    }

    public void DrawSection(Vector point1, Vector point2, LineRenderer lineRenderer)
    {
        if (drawerEvklid.IsSmall(point1.x - point2.x))
        {
            drawerEvklid.DrawSection(point1, point2, lineRenderer);
            return;
        }
        var center = GetLineCenter(point1, point2);
        // The point with larger x has the smaller angle about the centre, so it is passed first to
        // keep the counterclockwise arc between the two points.
        if (point1.x < point2.x)
        {
            drawerEvklid.DrawArc(center, point2, point1, lineRenderer);
        }
        else
        {
            drawerEvklid.DrawArc(center, point1, point2, lineRenderer);
        }
    }

    public Vector MiddlePoint(Vector a, Vector b)
    {
        if (drawerEvklid.IsSmall(a.x - b.x))
        {
            // On a vertical line the midpoint's height is the geometric mean of the two heights,
            // so heights 1 and 4 give 2.
            return new Vector(a.x, Math.Sqrt(a.y * b.y));
        }
        Vector center = GetLineCenter(a, b);
        Line AC = new Line(center, a);
        Line BC = new Line(center, b);
        // Tangents to the semicircle at a and b meet at o3, and the result is the point of the
        // semicircle directly above o3. If o3's x lies outside the semicircle the square root
        // would be of a negative number, so an exception is thrown instead.
        Line n1 = AC.GetPerpendicular(a);
        Line n2 = BC.GetPerpendicular(b);
        Vector o3 = Intersector.Intersect(n1, n2)[0];
        double dx = o3.x - center.x;
        double radius2 = drawerEvklid.GetRadius(center, a, false);
        if (radius2 - dx * dx < 0)
        {
            throw new NotFiniteNumberException($"Середина отрезка между {a:0.0000} и {b:0.0000} дала сбой. Параметры: центр:{center:0.0000} касательные {n1} {n2} И их пересечение {o3:0.0000}");
        }
        return new Vector(o3.x, Math.Sqrt(radius2 - dx * dx));
    }
    public Vector DrawPerpendicular(Vector a, Vector b, Vector c, LineRenderer lineRenderer)
    {


        if (drawerEvklid.IsSmall(a.x - b.x))
        {
            // Vertical case: the semicircle centred where line ab meets the axis and passing
            // through c crosses ab at a right angle.
            Circle abc = new Circle(Intersector.Intersect(new Line(a, b), Line.Base)[0], c);
            double p2x = abc.x - abc.r;
            double xd = (p2x - abc.x) / 2;
            // The second point is r/2 left of that centre at height r·√3/2, so r = 2 around 0
            // gives (−1, 1.73).
            Vector ans = new Vector((abc.x + p2x) / 2, Math.Sqrt(abc.r * abc.r - xd * xd));
            DrawLine(ans, c, lineRenderer);
            return ans;
        }

        Vector center = GetLineCenter(a, b);
        Circle circlea = new Circle(center, a);
        Section toC = new Section(center, c);
        // Radius r²/d along the ray from the centre towards c (at distance d) places the inverse
        // of c in the semicircle. The line through c and its inverse is a semicircle meeting ab at
        // right angles.
        Circle circleAns = new Circle(center, circlea.r * circlea.r / toC.Size());
        Vector[] sectionAns = Intersector.Intersect((Line)toC, circleAns);
        // Of the two crossings, the one with non-negative y is moved to index 0.
        if (sectionAns[0].y < 0)
        {
            (sectionAns[1], sectionAns[0]) = (sectionAns[0], sectionAns[1]);
        }
        // When c lies on ab itself its inverse is c. The perpendicular is then the semicircle
        // centred at the axis foot of the tangent at c.
        if (drawerEvklid.IsSmall(sectionAns[0] - c))
        {
            Vector tangentFoot = new Vector();
            try
            {
                tangentFoot = Intersector.Intersect(circlea.GetTangentLines(sectionAns[0])[0], Line.Base)[0];
            }
            catch (Exception)
            {
                throw new NotFiniteNumberException("Перпендикуляр как всегда ломается");
            }
            Circle ans = new Circle(tangentFoot, c);
            // Its top point serves as the second point unless it coincides with c. In that case
            // the point r/2 left of the centre at height r·√3/2 is used.
            Vector p2 = new Vector(ans.x, ans.r);
            if (drawerEvklid.IsSmall(p2 - c))
            {
                double p2x = ans.x - ans.r;
                double xd = (p2x - ans.x) / 2;
                p2 = new Vector((ans.x + p2x) / 2, Math.Sqrt(ans.r * ans.r - xd * xd));
            }
            DrawLine(p2, c, lineRenderer);
            return p2;
        }
        DrawLine(sectionAns[0], c, lineRenderer);
        // The returned point together with c identifies the perpendicular.
        return sectionAns[0];
    }
}
