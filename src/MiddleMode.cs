/*
 * Places a point at a midpoint. For two points it uses the Lobachevsky midpoint of the two. For a
 * segment it uses the midpoint of the segment's two ends. For a circle or arc it uses the object's
 * first stored point. Update lets a circle, arc or segment finish after one click by shrinking the
 * input arrays, registering, and restoring them. init appends one result slot after however many
 * inputs there are, and draw and getStandardPoints use that last slot.
 */
using System;
using UnityEngine;

using EvklidFunctions;

public class MiddleMode : DrawMode
{
    /// <summary>
    /// The first slot accepts a point or a one-object shape; the second slot is always a point and
    /// is skipped for shapes.
    /// </summary>
    public MiddleMode() : base(new GetObjectType[]{GetObjectType.point | GetObjectType.circle | GetObjectType.arc | GetObjectType.section,
                                                   GetObjectType.point}, GetObjectType.point, false) { }

    /// <summary>
    /// The HasFlag test passes when types[0] is circle, arc or section. Together with a fresh click
    /// and a chosen first object, it ends the mode without waiting for a second pick.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if(((GetObjectType.circle | GetObjectType.arc | GetObjectType.section).HasFlag(types[0]) && Input.GetMouseButtonDown(0) && gameObjects[0] != null))
        {
            // Shrinking to one element makes AddToUpdateScript see a single input. The arrays are
            // regrown to two afterwards so the mode keeps its two-slot shape for the next use
            // before Finish.
            Array.Resize(ref gameObjects, 1);
            Array.Resize(ref types, 1);
            AddToUpdateScript();
            Array.Resize(ref gameObjects, 2);
            Array.Resize(ref types, 2);
            Finish();
        }
    }

    public override void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Vector FinishPoint;
        if(types[0] == GetObjectType.point)
        {
            FinishPoint = drawerLobachevskiy.MiddlePoint(parameters[0][0], parameters[1][0]);
        }
        else if((GetObjectType.circle | GetObjectType.arc).HasFlag(types[0]))
        {
            FinishPoint = parameters[0][0];
        }
        else
        {
            FinishPoint = drawerLobachevskiy.MiddlePoint(parameters[0][0], parameters[0][1]);
        }

        // The last slot is the one init appended, which is index 2 for two points and index 1 for
        // a single shape.
        parameters[parameters.Length - 1][0] = FinishPoint;
        gameObject.transform.localPosition = FinishPoint.ToVector3();

    }

    public override void init(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
        // The resize is relative to the current length, so it works for both the one-input and
        // two-input layouts.
        Array.Resize(ref parameters, parameters.Length + 1);
        Array.Resize(ref parameters[parameters.Length - 1], 1);
    }

    protected override Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        return new Vector[]{parameters[parameters.Length - 1][0]};
    }
}
