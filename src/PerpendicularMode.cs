/*
 * Draws a perpendicular from a chosen point to a line, segment or ray. DrawPerpendicular both
 * renders it and returns its second defining point. That point is kept in a result slot added by
 * init.
 */
using System;
using UnityEngine;

using EvklidFunctions;

public class PerpendicularMode : DrawMode
{
    public PerpendicularMode() : base(new GetObjectType[]{GetObjectType.section | GetObjectType.line | GetObjectType.ray, GetObjectType.point}, GetObjectType.line, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector FinishPoint = drawerLobachevskiy.DrawPerpendicular(parameters[0][0], parameters[0][1], parameters[1][0], lineRenderer);
        // The point returned by DrawPerpendicular is stored so getStandardPoints can rebuild the
        // same line from two points.
        parameters[2][0] = FinishPoint;
    }

    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 3);
        Array.Resize(ref parameters[2], 1);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {parameters[1][0], parameters[2][0] };
    }
}
