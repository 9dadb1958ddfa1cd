/*
 * Draws a Lobachevsky ray from the first chosen point through the second. Both points are its
 * standard points.
 */
using UnityEngine;

using EvklidFunctions;

class StandardRayMode : DrawMode
{
    public StandardRayMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.point}, GetObjectType.ray, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        drawerLobachevskiy.DrawRay(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {parameters[0][0], parameters[1][0] };
    }
}
