/*
 * Builds the perpendicular bisector of a picked section. draw takes the section's first two
 * standard points, finds their midpoint and draws the perpendicular through it. It stores the
 * midpoint and the returned second point in slot 1, which init creates and which become the new
 * line's standard points.
 */
using EvklidFunctions;
using System;
using UnityEngine;

public class MiddlePerpendicularMode : DrawMode
{
    public MiddlePerpendicularMode() : base(new GetObjectType[] { GetObjectType.section }, GetObjectType.line, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        parameters[1][0] = drawerLobachevskiy.MiddlePoint(parameters[0][0], parameters[0][1]);
        parameters[1][1] = drawerLobachevskiy.DrawPerpendicular(parameters[0][0], parameters[0][1], parameters[1][0], lineRenderer);
    }

    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        Array.Resize(ref parameters, 2);
        Array.Resize(ref parameters[1], 2);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] { parameters[1][0], parameters[1][1] };
    }
}
