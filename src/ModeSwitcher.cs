/*
 * Builds the scene in Awake: the point and line templates, the two containers, the construction
 * updater and the camera mover. Start then makes the fourteen modes. In each frame, a key pressed
 * down calls Finish on the current mode and switches to the mode at the same index. The current
 * mode's Update runs after that.
 */
using UnityEngine;

/// <summary>
/// Makes the objects the scripts look up by name, then every frame switches the mode by key and
/// runs the current one.
/// </summary>
public class ModeSwitcher : MonoBehaviour
{
    /// <summary>
    /// keys[i] selects modes[i], so both arrays must keep the same length and order. For example,
    /// Alpha1 picks MoveMode, Alpha0 picks MiddleMode, Q picks PerpendicularMode and Delete picks
    /// DeleteMode.
    /// </summary>
    private KeyCode[] keys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9, KeyCode.Alpha0, KeyCode.Q, KeyCode.E, KeyCode.R, KeyCode.Delete };
    private BaseMode[] modes;
    public BaseMode mode;

    private void Awake()
    {
        GameObject objects = new GameObject("Objects");
        // The point template stands under the view, so no click reaches it.
        GameObject point = new GameObject("Point");
        point.transform.parent = objects.transform;
        point.transform.position = new Vector3(0f, -100f, 0f);
        point.AddComponent<WhatIsThat>();
        point.AddComponent<SelectPoint>();
        point.AddComponent<SphereCollider>().radius = 0.1f;
        GameObject select = new GameObject("Select");
        select.transform.parent = point.transform;
        // The highlight starts hidden. Host.ScreenText reports a point as selected only while this
        // sprite is enabled.
        select.AddComponent<SpriteRenderer>().enabled = false;

        GameObject lineRenderer = new GameObject("LineRenderer");
        lineRenderer.transform.parent = objects.transform;
        // UpdateScript bakes this width into the collider mesh, so a click picks a line only
        // within 0.05 units of its drawn path.
        lineRenderer.AddComponent<LineRenderer>().widthMultiplier = 0.1f;
        lineRenderer.AddComponent<WhatIsThat>();
        lineRenderer.AddComponent<MeshCollider>();

        GameObject containers = new GameObject("Containers");
        new GameObject("Point").transform.parent = containers.transform;
        new GameObject("LineRenderer").transform.parent = containers.transform;
        new GameObject("MyUpdater").AddComponent<UpdateScript>();
        // This lookup needs a camera named "Main Camera" to exist before this Awake runs. Host
        // creates that camera before it adds the ModeSwitcher.
        GameObject.Find("Main Camera").AddComponent<CameraMover>();
    }

    private void Start()
    {
        // mode stays null until this Start runs in the first frame. Update depends on it being
        // set.
        modes = new BaseMode[] { new MoveMode(), new StandardPointMode(), new StandardSectionMode(), new StandardRayMode(), new StandardLineMode(), new StandardCircleMode(), new StandardArcMode(), new CircleFrom3PointsMode(), new IntersectMode(), new MiddleMode(), new PerpendicularMode(), new MiddlePerpendicularMode(), new ParalelLinesMode(), new DeleteMode() };
        mode = modes[0];
    }

    private void Update()
    {
        // If several listed keys go down in one frame, each one finishes the current mode in turn,
        // and the last of them in keys order wins. Pressing the current mode's own key still calls
        // Finish on that mode.
        for (int i = 0; i < keys.Length; i++)
        {
            if (Input.GetKeyDown(keys[i]))
            {
                mode.Finish();
                mode = modes[i];
            }
        }
        mode.Update();
    }
}
