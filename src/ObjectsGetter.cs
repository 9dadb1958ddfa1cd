/*
 * Finds scene objects under a screen position. It casts a ray from the main camera through every
 * collider it crosses. It keeps those whose WhatIsThat.what fits the requested type mask.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsGetter
{
    private CoordsTransformator coordsTransformator;
    public ObjectsGetter()
    {
        coordsTransformator = new CoordsTransformator();
    }

    public List<GameObject> getAll(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        Ray ray = Camera.main.ScreenPointToRay(MouseCoords);

        List<GameObject> result = new List<GameObject>();
        res = true;
        // Physics.RaycastAll does not sort hits by distance, so list order is not nearest-first.
        foreach(RaycastHit hit in Physics.RaycastAll(ray))
        {
            GameObject check = hit.collider.gameObject;
            WhatIsThat scr = check.GetComponent<WhatIsThat>();
            // Any hit without WhatIsThat aborts the whole query. res is set to false and an empty
            // list is returned even if matching objects were also hit.
            if(scr == null)
            {
                res = false;
                return new List<GameObject>();
            }
            if(type.HasFlag(scr.what))
                result.Add(check);
        }
        return result;
    }

    /// <summary>
    /// Returns the first entry of getAll, or null when none matched. res is passed through, so
    /// callers can tell a blocked query from an empty one.
    /// </summary>
    public GameObject getOne(Vector3 MouseCoords, GetObjectType type, out bool res)
    {
        foreach(GameObject temp in getAll(MouseCoords, type, out res))
        {
            return temp;
        }
        return null;
    }
}
