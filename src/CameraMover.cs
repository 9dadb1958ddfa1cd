/*
 * Drives an orthographic camera over the upper half-plane. W, A and D pan freely, while S pans
 * down only as long as the view's lower edge stays above y = 0. The arrow keys zoom by one percent
 * of the current size per frame. Awake must run before the other methods, because every one of
 * them reads the cached Camera.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour
{
    public Transform camTransform;
    Camera cameraobj;
    public int a = 10;
    float panSpeed = 0.05f;
    float zoomSpeed = 0.01f;
    const float eps = 0.00001f;

    private void Awake()
    {
        camTransform = GetComponent<Transform>();
        cameraobj = GetComponent<Camera>();
    }

    /// <summary>
    /// Returns the half-width and half-height of the visible area in world units. With
    /// orthographicSize 5 on a 1600×900 screen this is (8.89, 5, 0).
    /// </summary>
    public Vector3 getDeltaVector()
    {
        float dy = cameraobj.orthographicSize;
        float dx = dy * Screen.width / Screen.height;

        return new Vector3(dx, dy, 0);
    }

    void Start()
    {
        // Places the view's lower-left corner at (0, eps) and keeps the camera's z.
        camTransform.position = getDeltaVector() + new Vector3(0, eps, camTransform.position.z);
    }

    void LateUpdate()
    {
        // Pan distance scales with zoom, so size 5 gives 0.25 units per frame.
        float panStep = panSpeed * cameraobj.orthographicSize;

        if (Input.GetKey(KeyCode.W)) { 
            camTransform.position += panStep * Vector3.up;
        }
        if (Input.GetKey(KeyCode.A))
        {
            camTransform.position += panStep * Vector3.left;
        }
        if (Input.GetKey(KeyCode.D))
        {
            camTransform.position += panStep * Vector3.right;
        }
        if (Input.GetKey(KeyCode.S))
        {
            camTransform.position = new Vector3(camTransform.position.x, Mathf.Max(camTransform.position.y - panStep, getDeltaVector().y + eps), camTransform.position.z);
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            float prev = cameraobj.orthographicSize;
            cameraobj.orthographicSize += zoomSpeed * cameraobj.orthographicSize;

            // If zooming out pushed the lower edge below eps, subtracting 0.01 × prev from prev ×
            // 1.01 restores exactly prev, so the zoom is refused.
            if ((camTransform.position - getDeltaVector()).y < eps)
            {
                cameraobj.orthographicSize -= zoomSpeed * prev;
            }
        } 
        if (Input.GetKey(KeyCode.DownArrow))
        {
            cameraobj.orthographicSize -= zoomSpeed * cameraobj.orthographicSize;
        }
    }
}
