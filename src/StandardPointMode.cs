/*
 * Puts a point at each fresh click. It reuses any point already under the cursor or creates a
 * movable one.
 */
using UnityEngine;

using EvklidFunctions;

public class StandardPointMode : DrawMode
{
    public StandardPointMode() : base(new GetObjectType[]{GetObjectType.point}, GetObjectType.point, false) { }

    public override void Update()
    {
        if(Input.GetMouseButtonDown(0))
            pointGetter.get(Input.mousePosition, true, CanMove.any);
    }
}
