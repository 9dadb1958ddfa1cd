/*
 * Draws a Lobachevsky segment between two chosen points. Both endpoints are returned as its
 * standard points, in pick order.
 */
using UnityEngine;

using EvklidFunctions;

public class StandardSectionMode : DrawMode
{
    public StandardSectionMode() : base(new GetObjectType[]{GetObjectType.point, GetObjectType.point}, GetObjectType.section, false) { }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        drawerLobachevskiy.DrawSection(parameters[0][0], parameters[1][0], lineRenderer);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[] {parameters[0][0], parameters[1][0] };
    }
}
