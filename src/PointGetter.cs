/*
 * Finds or creates point objects. New points are copies of the scene object at Objects/Point,
 * parented under Containers/Point. Each copy's WhatIsThat is filled with its type, coordinate and
 * move permission. get reuses a point under the cursor that passes the move filter, or creates one
 * there if allowed.
 */
using System.Collections.Generic;
using UnityEngine;

using EvklidFunctions;

public class PointGetter
{
    private GameObject PointOriginal;
    private CoordsTransformator coordsTransformator;
    private ObjectsGetter objectsGetter;
    private Transform ContainerTransform;
    /// <summary>
    /// Both GameObject.Find lookups run once here, so those scene objects must exist before the
    /// first PointGetter is built.
    /// </summary>
    public PointGetter()
    {
        this.PointOriginal = GameObject.Find("Objects/Point");
        this.ContainerTransform = GameObject.Find("Containers/Point").transform;

        this.coordsTransformator = new CoordsTransformator();
        objectsGetter = new ObjectsGetter();
    }

    public GameObject create(Vector3 Coords, CanMove canMove = CanMove.yes)
    {
        GameObject NewPoint = GameObject.Instantiate(PointOriginal, ContainerTransform);
        NewPoint.transform.localPosition = Coords;
        WhatIsThat scr = NewPoint.GetComponent<WhatIsThat>();
        scr.what = GetObjectType.point;
        // standardPoints is taken from localPosition after it is set, so it equals Coords.
        scr.standardPoints = new Vector[]{new Vector(NewPoint.transform.localPosition)};
        scr.canMove = canMove;
        return NewPoint;
    }

    public GameObject get(Vector3 MouseCoords, bool addIfNotExist = true, CanMove canMove = CanMove.any)
    {
        bool res;
        List<GameObject> PointsInClick = objectsGetter.getAll(MouseCoords, GetObjectType.point, out res);

        GameObject Result = null;

        // A blocked raycast returns null without creating a point, even when addIfNotExist is
        // true.
        if (!res)
            return null;
        
        foreach(GameObject temp in PointsInClick)
        {
            CanMove canMoveHere = temp.GetComponent<WhatIsThat>().canMove;
            // The requested value is the mask. With CanMove.any, every candidate is accepted if
            // any covers all flags. With CanMove.yes, only points stored as movable pass.
            if (canMove.HasFlag(canMoveHere))
            {
                Result = temp;
                break;
            }
        }

        if(Result == null && addIfNotExist)
        {
            // A new point is never stored as CanMove.any; an unrestricted request creates a
            // movable point.
            if (canMove == CanMove.any)
            {
                canMove = CanMove.yes;
            }
            Result = create(coordsTransformator.Transform(MouseCoords), canMove);
        }

        return Result;
    }

}
