/*
 * Eraser tool: on every frame the left mouse button is held, it destroys each object the getter
 * returns under the cursor, of any type.
 */
using UnityEngine;

public class DeleteMode : BaseMode
{
    ObjectsGetter objectsGetter;
    public DeleteMode() : base()
    {
        objectsGetter = new ObjectsGetter();
    }
    public override void Update()
    {
        if (Input.GetMouseButton(0))
        {
            foreach (GameObject go in objectsGetter.getAll(Input.mousePosition, GetObjectType.any, out _))
            {
                UnityEngine.Object.Destroy(go);
            }
        }
    }
}
