/*
 * Drawing modes for circles and arcs, each declaring the picks it needs and the kind of object it
 * produces. CircleFrom3PointsMode builds the Euclidean circle through three picked points and
 * converts its centre to the half-plane centre. It stores that centre in an extra slot, so its
 * standard points take the same (centre, point on circle) form that StandardCircleMode draws from.
 */
using EvklidFunctions;
using System;
using UnityEngine;

public class CircleFrom3PointsMode : DrawMode
{
    public CircleFrom3PointsMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point }, GetObjectType.circle, false) { }
    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector a = parameters[0][0];
        Vector b = parameters[1][0];
        Vector c = parameters[2][0];
        Section ab = new Section(a, b);
        Section bc = new Section(b, c);
        Line perab = ab.GetMiddlePerpendicular();
        Line perbc = bc.GetMiddlePerpendicular();
        // Intersecting the perpendicular bisectors of ab and bc gives the Euclidean circumcentre.
        Vector center = Intersector.Intersect(perab, perbc)[0];
        // For a Euclidean circle with centre (cx, cy) and radius R this is (cx, sqrt(cy² − R²)).
        // With a = (0, 3), b = (1, 4), c = (2, 3) the circumcentre is (1, 3), R = 1, and the
        // result is (1, 2.83). A circle that reaches y = 0 gives a y of 0 or NaN, which IsNormal
        // rejects.
        Vector trueCenter = new Vector(center.x, Math.Sqrt(2 * a.y * center.y - a.y * a.y - (a.x - center.x) * (a.x - center.x)));
        parameters[3][0] = trueCenter;
        if (!drawerEvklid.IsNormal(trueCenter))
        {
            throw new NotFiniteNumberException($"trueCenter={trueCenter}");
        }
        drawerEvklid.DrawCircle(center, a, lineRenderer);
    }

    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // Adds slot 3 to hold the computed centre that draw writes and getStandardPoints reads.
        Array.Resize(ref parameters, 4);
        Array.Resize(ref parameters[3], 1);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[3][0], parameters[0][0] };
    }
}

class StandardArcMode : DrawMode
{
    public StandardArcMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point, GetObjectType.point }, GetObjectType.arc, false) { }
    public StandardArcMode(GetObjectType[] getObjectTypes, GetObjectType name) : base(getObjectTypes, name, false) { }
    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // The first picked point is the centre, and the arc runs counterclockwise from the second
        // point to the third.
        drawerLobachevskiy.DrawArc(parameters[0][0], parameters[1][0], parameters[2][0], lineRenderer);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0], parameters[2][0] };
    }
}

public class StandardCircleMode : DrawMode
{
    public StandardCircleMode() : base(new GetObjectType[] { GetObjectType.point, GetObjectType.point }, GetObjectType.circle, false) { }
    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        // The first point is the centre and the second is a point on the circle.
        drawerLobachevskiy.DrawCircle(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[0][0], parameters[1][0] };
    }
}
