/*
 * Draws a Lobachevsky line through two chosen points. Those two points are its standard points.
 */
using UnityEngine;

using EvklidFunctions;

class StandardLineMode : DrawMode
{
    public StandardLineMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.point}, GetObjectType.line, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        drawerLobachevskiy.DrawLine(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {parameters[0][0], parameters[1][0] };
    }
}
