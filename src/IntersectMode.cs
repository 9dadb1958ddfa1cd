/*
 * Turns two chosen shapes into a marked intersection point. Each shape is converted to a Euclidean
 * circle, arc, segment, line or ray by ToEvklidObjects. Intersect then sends the pair to the
 * matching Intersector overload. The results are filtered with IsNormal. draw keeps the first
 * surviving point. init registers a second entry whose drawOtherPoint keeps the second point, so a
 * pair such as two circles can give two results. Both methods store their point in
 * parameters[2][0], which getStandardPoints returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EvklidFunctions;
using Ray = EvklidFunctions.Ray;

public class IntersectMode : DrawMode
{
    /// <summary>
    /// Both input slots take the same mask of five shape kinds, so any pair, including two of the
    /// same kind, is accepted; the produced object is a point.
    /// </summary>
    public IntersectMode(): base(new GetObjectType[]{GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray,
                                                       GetObjectType.circle | GetObjectType.arc | GetObjectType.section | GetObjectType.line | GetObjectType.ray}
    , GetObjectType.point, false) { }


    /// <summary>
    /// Recomputes the first intersection each time it is called and moves the point object there.
    /// </summary>
    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        (EvklidObject[] objects, string[] StringTypes) = ToEvklidObjects(parameters, types);
        // Intersect may return points that IsNormal rejects, so the raw array is never indexed
        // directly.
        Vector[] data = Intersect(objects, StringTypes);

        List<Vector> NormalsData = new List<Vector>();
        foreach(Vector p in data)
        {
            if (drawerEvklid.IsNormal(p, true))
                NormalsData.Add(p);
        }

        Vector[] IntersectPoints = NormalsData.ToArray();

        // An empty filtered list, for example with two disjoint circles, ends the call with an
        // exception instead of leaving a stale position.
        if (IntersectPoints.Length == 0)
            throw new NotFiniteNumberException("no intersection");
        // parameters[2] exists only because init resized it; calling draw before init would index
        // past the array.
        parameters[2][0] = IntersectPoints[0];
        gameObject.transform.localPosition = IntersectPoints[0].ToVector3();
    }

    /// <summary>
    /// Array.Resize keeps the existing input slots 0 and 1 and adds slot 2 with one element to hold
    /// the result.
    /// </summary>
    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[2], 1);

        // The extra point is created at (0, -100, 0) with CanMove.not. drawOtherPoint is passed as
        // its draw callback and initOtherPoint as its init callback.
        script.Add(new UpdateScriptSupport(pointGetter.create(new Vector3(0f, -100f, 0f), CanMove.not), drawOtherPoint, types, getStandardPoints, GetObjectType.point, gameObjects, initOtherPoint));
    }

    /// <summary>
    /// Gives the second entry the same three-slot layout, so drawOtherPoint can write
    /// parameters[2][0].
    /// </summary>
    private void initOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[2], 1);
    }

    /// <summary>
    /// Mirrors draw but takes index 1 of the filtered list. With a single intersection, such as a
    /// tangent circle, it throws even though draw succeeds.
    /// </summary>
    public void drawOtherPoint(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        (EvklidObject[] objects, string[] StringTypes) = ToEvklidObjects(parameters, types);
        Vector[] data = Intersect(objects, StringTypes);

        List<Vector> NormalsData = new List<Vector>();
        foreach(Vector p in data)
        {
            if (drawerEvklid.IsNormal(p, true))
                NormalsData.Add(p);
        }

        Vector[] IntersectPoints = NormalsData.ToArray();
        
        // A count of 0 or 1 is rejected here because index 1 is read next.
        if (IntersectPoints.Length < 2)
            throw new NotFiniteNumberException("no intersection");

        parameters[2][0] = IntersectPoints[1];
        gameObject.transform.localPosition = IntersectPoints[1].ToVector3();
    }

    /// <summary>
    /// Builds the Euclidean model of both inputs. A tag string goes in the matching slot so
    /// Intersect can cast without type tests. Straight inputs whose two points have nearly equal x
    /// stay straight. Others become arcs around the centre from GetLineCenter.
    /// </summary>
    private (EvklidObject[], string[]) ToEvklidObjects(Vector[][] parameters, GetObjectType[] types)
    {
        EvklidObject[] obj = new EvklidObject[2];
        string[] StringTypes = new string[2];

        // Only the first two slots are read; slot 2 holds the result and is ignored.
        for (int i = 0; i < 2; ++i)
        {
            GetObjectType type = types[i];
            // The comparisons use ==, so types[i] must be exactly one flag; a combined mask value
            // falls to the final else.
            if (type == GetObjectType.circle)
            {
                // The Euclidean centre comes from GetEvklidCenterOfCircle of both stored points,
                // and the second stored point is passed on with it.
                obj[i] = new Circle(drawerLobachevskiy.GetEvklidCenterOfCircle(parameters[i][0], parameters[i][1]), parameters[i][1]);
                StringTypes[i] = "circle";
            }
            else if (type == GetObjectType.arc)
            {
                // The third stored point of the arc is passed through unchanged along with the
                // first two.
                obj[i] = new Arc(drawerLobachevskiy.GetEvklidCenterOfCircle(parameters[i][0], parameters[i][1]), parameters[i][1], parameters[i][2]);
                StringTypes[i] = "arc";
            }
            else if (type == GetObjectType.line)
            {
                // IsSmall on the x difference picks the case where the figure stays a straight
                // Euclidean line.
                if (drawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x))
                {
                    obj[i] = new Line(parameters[i][0], parameters[i][1]);
                    StringTypes[i] = "line";
                }
                else
                {
                    Vector center = drawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);
                    Vector leftPoint = drawerLobachevskiy.GetLeftPointOfLine(parameters[i][0], parameters[i][1]);
                    Vector rightPoint = drawerLobachevskiy.GetRightPointOfLine(parameters[i][0], parameters[i][1]);

                    // A full line becomes the arc between its right and left boundary points,
                    // passed in that order.
                    obj[i] = new Arc(center, rightPoint, leftPoint);
                    StringTypes[i] = "arc";
                }
            }
            else if(type == GetObjectType.section)
            {
                if (drawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x))
                {
                    obj[i] = new Section(parameters[i][0], parameters[i][1]);
                    StringTypes[i] = "section";
                }
                else
                {
                    Vector center = drawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);
                    // The two endpoints are ordered so the larger x always comes second, matching
                    // the right-then-left order used for lines. For x0 = 0.1 and x1 = 0.5, the
                    // call is Arc(center, p1, p0).
                    if(parameters[i][0].x < parameters[i][1].x)
                    {
                        obj[i] = new Arc(center, parameters[i][1], parameters[i][0]);
                    }
                    else
                    {
                        obj[i] = new Arc(center, parameters[i][0], parameters[i][1]);
                    }

                    StringTypes[i] = "arc";
                }
            }
            else if(type == GetObjectType.ray)
            {
                if (drawerEvklid.IsSmall(parameters[i][0].x - parameters[i][1].x))
                {
                    obj[i] = new Ray(parameters[i][0], parameters[i][1]);
                    StringTypes[i] = "ray";
                }
                else
                {
                    Vector center = drawerLobachevskiy.GetLineCenter(parameters[i][0], parameters[i][1]);
                    // A ray runs from its first point toward the second. If the second point lies
                    // to the right, the arc spans from the right boundary point back to the start.
                    // Otherwise it spans from the start to the left boundary point. Either way,
                    // right comes before left.
                    if(parameters[i][0].x < parameters[i][1].x)
                    {
                        obj[i] = new Arc(center, drawerLobachevskiy.GetRightPointOfLine(parameters[i][0], parameters[i][1]), parameters[i][0]);
                    }
                    else
                    {
                        obj[i] = new Arc(center, parameters[i][0], drawerLobachevskiy.GetLeftPointOfLine(parameters[i][0], parameters[i][1]));
                    }
                    StringTypes[i] = "arc";
                }
            }
            else
            {
                Debug.Log("Для пересечения выбран неизвестный тип");
                return (null, null);
            }
        }
        return (obj, StringTypes);
    }

    /// <summary>
    /// Dispatches on both tag strings to one of the 25 typed Intersector.Intersect overloads. The
    /// casts rely on each tag matching the object built beside it in ToEvklidObjects. The returned
    /// points are not filtered here.
    /// </summary>
    private Vector[] Intersect(EvklidObject[] obj, string[] types)
    {
        if(types[0] == "circle")
        {
            Circle a = (Circle)obj[0];
            if(types[1] == "circle")
            {
                Circle b = (Circle)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "arc")
            {
                Arc b = (Arc)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "section")
            {
                Section b = (Section)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "line")
            {
                Line b = (Line)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "ray")
            {
                Ray b = (Ray)obj[1];
                return Intersector.Intersect(a, b);
            }
            else
            {
                // Only tag strings outside the five produced by ToEvklidObjects reach this throw.
                throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
            }
        }
        else if(types[0] == "arc")
        {
            Arc a = (Arc)obj[0];

            if(types[1] == "circle")
            {
                Circle b = (Circle)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "arc")
            {
                Arc b = (Arc)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "section")
            {
                Section b = (Section)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "line")
            {
                Line b = (Line)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "ray")
            {
                Ray b = (Ray)obj[1];
                return Intersector.Intersect(a, b);
            }
            else
            {
                throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
            }
        }
        else if(types[0] == "section")
        {
            Section a = (Section)obj[0];
            if(types[1] == "circle")
            {
                Circle b = (Circle)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "arc")
            {
                Arc b = (Arc)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "section")
            {
                Section b = (Section)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "line")
            {
                Line b = (Line)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "ray")
            {
                Ray b = (Ray)obj[1];
                return Intersector.Intersect(a, b);
            }
            else
            {
                throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
            }
        }
        else if(types[0] == "line")
        {
            Line a = (Line)obj[0];

            if(types[1] == "circle")
            {
                Circle b = (Circle)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "arc")
            {
                Arc b = (Arc)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "section")
            {
                Section b = (Section)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "line")
            {
                Line b = (Line)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "ray")
            {
                Ray b = (Ray)obj[1];
                return Intersector.Intersect(a, b);
            }
            else
            {
                throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
            }
        }
        else if (types[0] == "ray")
        {
            Ray a = (Ray) obj[0];

            if(types[1] == "circle")
            {
                Circle b = (Circle)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "arc")
            {
                Arc b = (Arc)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "section")
            {
                Section b = (Section)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if(types[1] == "line")
            {
                Line b = (Line)obj[1];
                return Intersector.Intersect(a, b);
            }
            else if (types[1] == "ray")
            {
                Ray b = (Ray) obj[1];
                return Intersector.Intersect(a, b);
            }
            else
            {
                throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
            }
        }
        else
        {
            throw new ArgumentException("в types какая-та фигня: " + types[0] + " " + types[1]);
        }
    }

    /// <summary>
    /// The point for this mode is the single stored result, so getStandardPoints returns that one
    /// value.
    /// </summary>
    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[]{parameters[2][0]};
    }
}
