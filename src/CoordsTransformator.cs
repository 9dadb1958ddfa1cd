/*
 * Maps a screen-pixel position to world coordinates for the orthographic camera named "Main
 * Camera", which must exist when the object is constructed.
 */
using UnityEngine;

public class CoordsTransformator
{
    private Camera camera;
    public CoordsTransformator()
    {
        GameObject cam = GameObject.Find("Main Camera");
        camera = cam.GetComponent<Camera>();
    }
    public Vector3 Transform(Vector3 MouseCoords)
    {
        Vector3 CameraCenter = camera.transform.position;
        double halfHeight = camera.orthographicSize;
        double w = Screen.width;
        double h = Screen.height;
        double viewHeight = halfHeight * 2;
        double viewWidth = w * viewHeight / h;
        // The pixel position as a fraction of the screen, times the view size, is an offset from
        // the view's lower-left corner. On an 800×600 screen with size 5, pixel (400, 300) gives
        // (6.67, 5), which minus half the view lands on the camera centre.
        float MouseX = (float)(MouseCoords.x / w * viewWidth);
        float MouseY = (float)(MouseCoords.y / h * viewHeight);
        Vector3 delta = new Vector3(MouseX, MouseY, 0);
        Vector3 difference = new Vector3((float)viewWidth / 2, (float)viewHeight / 2, CameraCenter.z);
        Vector3 realCoords = CameraCenter + delta - difference;
        // y is clamped to at least 0.01 so results stay above the x-axis, and z is forced to 0.
        realCoords = new Vector3(realCoords.x, Mathf.Max(realCoords.y, 0.01f), 0);
        return realCoords;
    }
}
