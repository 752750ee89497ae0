/*
 * Keeps the camera on the player, lets the scroll wheel zoom, and carries the zoom across scene
 * loads.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{

    public GameObject player;
    /// <summary>
    /// Static, so the camera in the next scene starts at the last zoom.
    /// </summary>
    private static float currentZoom = 1.2f;

    private int scrollSpeed = 1;
    private float minZoom = 0.8f;
    private float maxZoom = 2f;

    void Start()
    {
        this.GetComponent<Camera>().orthographicSize = currentZoom;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position + new Vector3(0, 0, -10);
        HandleZoom();
    }

    private void HandleZoom()
    {
        // Scrolling forward gives a positive axis value and shrinks the size, which zooms in; for
        // example 1.2 minus 0.1 gives 1.1, which is then clamped to between 0.8 and 2.
        this.GetComponent<Camera>().orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
        this.GetComponent<Camera>().orthographicSize = Mathf.Clamp(this.GetComponent<Camera>().orthographicSize, minZoom, maxZoom);
        currentZoom = this.GetComponent<Camera>().orthographicSize;
    }
}
