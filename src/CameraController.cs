/*
 * Rotates the camera rig every frame according to game state. On the title screen, and in PLAYING
 * or GAMEOVER with auto camera on, it sways the pitch between about 10 and 90 degrees while
 * turning around the world up axis. With auto camera off it follows left-button drags instead. In
 * PLAYING and GAMEOVER the scroll wheel also zooms the MainCamera's field of view within 20 to 90
 * degrees.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    Vector2 startPos;
    private Vector2 mousePosition;
    private GameObject mainCamera;
    public float zoom;
    public float rotateSpeed;
    public float upDownSpeed;
    /// <summary>
    /// Sign of the vertical sway: 1 raises the pitch angle and -1 lowers it.
    /// </summary>
    public int upDown;
    public int clockwise;
    private float moveX;
    private float moveY;
    private float wheel;

    // Use this for initialization
    void Start()
    {
        mainCamera = GameObject.Find("MainCamera");
        // Start overwrites these public values, replacing any set in the Inspector; with them the
        // pitch moves 3 degrees per second and the yaw 5 × 2 = 10 degrees per second.
        upDown = 1;
        clockwise = 2;
        upDownSpeed = 3;
        rotateSpeed = 5;
    }

    // Update is called once per frame
    void Update()
    {
        switch (GameController.state)
        {
            case GameController.GameState.TITLE:
                // The direction flips when the next step would pass 90 or drop under 10, but this
                // frame's step is still applied, so the angle can overshoot a bound by one step
                // before turning back.
                moveY = Time.deltaTime * upDownSpeed * upDown;
                if (transform.rotation.eulerAngles.x + moveY > 90f)
                {
                    upDown = -1;
                }
                else if (transform.rotation.eulerAngles.x + moveY < 10f)
                {
                    upDown = 1;
                }
                transform.Rotate(moveY, 0, 0);
                // Yaw uses world space so the turn stays around the vertical axis whatever the
                // current tilt.
                transform.Rotate(0, Time.deltaTime * rotateSpeed * clockwise, 0, Space.World);
                break;
            case GameController.GameState.PLAYING:
                if (GameController.autoCameraOn)
                { // Auto Camera
                    moveY = Time.deltaTime * upDownSpeed * upDown;
                    if (transform.rotation.eulerAngles.x + moveY > 90f)
                    {
                        upDown = -1;
                    }
                    else if (transform.rotation.eulerAngles.x + moveY < 10f)
                    {
                        upDown = 1;
                    }
                    transform.Rotate(moveY, 0, 0);
                    transform.Rotate(0, Time.deltaTime * rotateSpeed * clockwise, 0, Space.World);
                }
                else
                { // Handmade Camera
                    moveX = 0;
                    moveY = 0;
                    // A press records the start point, each held frame rotates by half the pixel
                    // delta and moves the start point, and a release clears it. Drags are ignored
                    // while the pointer is in the bottom quarter of the screen.
                    if (Input.GetMouseButtonDown(0))
                    {
                        startPos = Input.mousePosition;
                    }
                    else if (Input.GetMouseButton(0) && Input.mousePosition.y > Screen.height / 4)
                    {
                        // For example, a 40-pixel move to the right gives moveX 20, which turns
                        // the rig 20 degrees.
                        moveX = (Input.mousePosition.x - startPos.x) / 2;
                        moveY = (Input.mousePosition.y - startPos.y) / 2;
                        startPos = Input.mousePosition;
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        startPos = Vector2.zero;
                    }
                    // Vertical movement is dropped for the frame if it would bring the pitch to 90
                    // or above, or to 3 or below; horizontal turning still applies.
                    if (transform.rotation.eulerAngles.x - moveY >= 90f)
                    {
                        moveY = 0;
                    }
                    if (transform.rotation.eulerAngles.x - moveY <= 3f)
                    {
                        moveY = 0;
                    }
                    // An upward drag gives a positive moveY, which is negated here, so the pitch
                    // angle decreases.
                    transform.Rotate(-moveY, 0, 0);
                    transform.Rotate(0, moveX, 0, Space.World);
                }
                wheel = Input.GetAxis("Mouse ScrollWheel");
                if (Mathf.Abs(wheel) > 0)
                {
                    float tmpZoom = mainCamera.GetComponent<Camera>().fieldOfView;
                    // A field of view already outside 20 to 90 is snapped to the nearest limit,
                    // and that frame's scroll is ignored.
                    if (tmpZoom < 20)
                    {
                        mainCamera.GetComponent<Camera>().fieldOfView = 20;
                    }
                    else if (tmpZoom > 90)
                    {
                        mainCamera.GetComponent<Camera>().fieldOfView = 90;
                    }
                    else
                    {
                        // For example, at 60 degrees a wheel value of 0.1 gives 58 and zooms in;
                        // negative wheel values widen the view.
                        mainCamera.GetComponent<Camera>().fieldOfView = Mathf.Clamp(tmpZoom - wheel * 20, 20, 90);
                    }
                }
                break;
            case GameController.GameState.GAMEOVER:
                // Same handling as PLAYING, so the view stays controllable after the game ends.
                if (GameController.autoCameraOn)
                { // Auto Camera 
                    moveY = Time.deltaTime * upDownSpeed * upDown;
                    if (transform.rotation.eulerAngles.x + moveY > 90f)
                    {
                        upDown = -1;
                    }
                    else if (transform.rotation.eulerAngles.x + moveY < 10f)
                    {
                        upDown = 1;
                    }
                    transform.Rotate(moveY, 0, 0);
                    transform.Rotate(0, Time.deltaTime * rotateSpeed * clockwise, 0, Space.World);
                }
                else
                {// Handmade Camera
                    moveX = 0;
                    moveY = 0;
                    if (Input.GetMouseButtonDown(0))
                    {
                        startPos = Input.mousePosition;
                    }
                    else if (Input.GetMouseButton(0) && Input.mousePosition.y > Screen.height / 4)
                    {
                        moveX = (Input.mousePosition.x - startPos.x) / 2;
                        moveY = (Input.mousePosition.y - startPos.y) / 2;
                        startPos = Input.mousePosition;
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        startPos = Vector2.zero;
                    }
                    if (transform.rotation.eulerAngles.x - moveY >= 90f)
                    {
                        moveY = 0;
                    }
                    if (transform.rotation.eulerAngles.x - moveY <= 3f)
                    {
                        moveY = 0;
                    }
                    transform.Rotate(-moveY, 0, 0);
                    transform.Rotate(0, moveX, 0, Space.World);
                }
                wheel = Input.GetAxis("Mouse ScrollWheel");
                if (Mathf.Abs(wheel) > 0)
                {
                    float tmpZoom = mainCamera.GetComponent<Camera>().fieldOfView;
                    if (tmpZoom < 20)
                    {
                        mainCamera.GetComponent<Camera>().fieldOfView = 20;
                    }
                    else if (tmpZoom > 90)
                    {
                        mainCamera.GetComponent<Camera>().fieldOfView = 90;
                    }
                    else
                    {
                        mainCamera.GetComponent<Camera>().fieldOfView = Mathf.Clamp(tmpZoom - wheel * 20, 20, 90);
                    }
                }
                break;
        }
    }
}
