/*
 * Drags movable points with the left mouse button. The first frame with the button held picks a
 * CanMove.yes point under the cursor and highlights it. Each later frame moves it to the cursor
 * and rewrites its WhatIsThat.standardPoints[0]. Releasing applies the position once more, removes
 * the highlight and clears the selection. Finish does the same cleanup when the mode is left
 * mid-drag.
 */
using UnityEngine;

using EvklidFunctions;

public class MoveMode : BaseMode
{
    private GameObject SelectedPoint;
    private WhatIsThat SelectedPointInfo; 

    public MoveMode() { }

    public override void Update()
    {
        Vector3 MouseCoordsUnity = Input.mousePosition;

        // A release frame with a selection still set does a final position update before dropping
        // the point.
        if (!Input.GetMouseButton(0))
        {
            if (SelectedPoint == null)
                return;

            SelectedPoint.transform.localPosition = coordsTransformator.Transform(MouseCoordsUnity);
            SelectedPointInfo.standardPoints[0] =  new Vector(SelectedPoint.transform.localPosition);
            SelectedPoint.GetComponent<SelectPoint>().DeSelect();
            SelectedPoint = null;
            SelectedPointInfo = null;
        }
        else
        {
            if (SelectedPoint == null)
            {
                // addIfNotExist: false keeps a click on empty space from creating a point; nothing
                // is dragged then.
                GameObject temp = pointGetter.get(MouseCoordsUnity, addIfNotExist: false, canMove: CanMove.yes);
                if (temp == null)
                    return;
                temp.GetComponent<SelectPoint>().Select();
                SelectedPointInfo = temp.GetComponent<WhatIsThat>();
                SelectedPoint = temp;
            }

            SelectedPoint.transform.localPosition = coordsTransformator.Transform(MouseCoordsUnity);
            // The stored coordinate is rebuilt from the transform after the move, so it matches
            // the transformed mouse position rather than the raw screen position.
            SelectedPointInfo.standardPoints[0] =  new Vector(SelectedPoint.transform.localPosition);
        }
    }

    public override void Finish()
    {
        if (SelectedPoint != null)
            SelectedPoint.GetComponent<SelectPoint>().DeSelect();
        SelectedPoint = null;
        SelectedPointInfo = null;
    }
}
