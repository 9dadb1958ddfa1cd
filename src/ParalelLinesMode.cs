/*
 * Builds two lines through a chosen point that share the ends of a chosen line, segment or ray.
 * draw derives the first line from the left end, or from the parallel of a vertical line. init
 * registers a second line whose drawOtherLine uses the right end, or the vertical line itself.
 * Each stores the computed far point in parameters[2][0]. getStandardPoints pairs that point with
 * the chosen point.
 */
using System;
using UnityEngine;

using EvklidFunctions;

public class ParalelLinesMode : DrawMode
{
    public ParalelLinesMode() : base(new GetObjectType[]{GetObjectType.section | GetObjectType.line | GetObjectType.ray, GetObjectType.point}, GetObjectType.line, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {

        // A nearly vertical input is handled as a straight Euclidean line, since the
        // boundary-point helpers are used only in the other branch.
        if (drawerEvklid.IsSmall(parameters[0][0].x - parameters[0][1].x))
        {
            Line l = new Line(parameters[0][0], parameters[0][1]);
            // The Euclidean parallel through the chosen point is intersected with Line.Base, and
            // the first result is the anchor point.
            Vector pointOnLine = Intersector.Intersect(Line.Base, l.GetParalelLine(parameters[1][0]))[0];

            // GetNewPointOnLine turns the anchor and the chosen point into the second defining
            // point of the new line.
            Vector FinishPoint = drawerLobachevskiy.GetNewPointOnLine(pointOnLine, parameters[1][0]);
            parameters[2][0] = FinishPoint;

            drawerLobachevskiy.DrawLine(FinishPoint, parameters[1][0], lineRenderer);
        }
        else
        {
            // A curved input uses its left boundary point as the anchor; drawOtherLine uses the
            // right one, giving the second line.
            Vector pointOnLine = drawerLobachevskiy.GetLeftPointOfLine(parameters[0][0], parameters[0][1]);
            Vector FinishPoint = drawerLobachevskiy.GetNewPointOnLine(pointOnLine, parameters[1][0]);

            parameters[2][0] = FinishPoint;

            drawerLobachevskiy.DrawLine(FinishPoint, parameters[1][0], lineRenderer);
        }
    }

    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[2], 1);
        // The second line gets its own LineRenderer from getNewLineRenderer and reuses the same
        // input objects.
        script.Add(new UpdateScriptSupport(getNewLineRenderer(), drawOtherLine, types, getStandardPoints, GetObjectType.line, gameObjects, initOtherLine));
    }

    public void initOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[2], 1);
    }

    public void drawOtherLine(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        if (drawerEvklid.IsSmall(parameters[0][0].x - parameters[0][1].x))
        {
            Line l = new Line(parameters[0][0], parameters[0][1]);
            // In the vertical case, the second line is anchored where the input line itself meets
            // Line.Base, instead of where its parallel does.
            Vector pointOnLine = Intersector.Intersect(Line.Base, l)[0];

            Vector FinishPoint = drawerLobachevskiy.GetNewPointOnLine(pointOnLine, parameters[1][0]);
            parameters[2][0] = FinishPoint;

            drawerLobachevskiy.DrawLine(FinishPoint, parameters[1][0], lineRenderer);
        }
        else
        {
            Vector pointOnLine = drawerLobachevskiy.GetRightPointOfLine(parameters[0][0], parameters[0][1]);
            Vector FinishPoint = drawerLobachevskiy.GetNewPointOnLine(pointOnLine, parameters[1][0]);

            parameters[2][0] = FinishPoint;

            drawerLobachevskiy.DrawLine(FinishPoint, parameters[1][0], lineRenderer);
        }
    }

    /// <summary>
    /// The line is defined by the chosen point and the computed far point, in that order.
    /// </summary>
    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {parameters[1][0], parameters[2][0] };
    }
}
