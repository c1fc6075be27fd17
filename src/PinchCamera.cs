/*
 * Steps an orthographic camera between three fixed sizes, driven by Space, keypad Enter or a
 * two-finger pinch. After each step it raises the static Zoom event with the new index. The step
 * lives in currentZoomIndex (0 to 2, starting at 1). The zooming flag stops a new zoom coroutine
 * from starting while one runs or while two fingers stay down. A pinch also turns off the shared
 * Main.CanClick flag and turns it back on 0.2 seconds after a finger lifts.
 */
using System.Collections;
using UnityEngine;


public class PinchCamera : MonoBehaviour
{
    #region Public Fields and Properties

    public Camera selectedCamera;
    public int speed = 10;
    public float MINSCALE = 2f;
    public float MAXSCALE = 5f;
    public float minPinchSpeed = 5f;
    public float varianceInDistances = 5f;

    #endregion Public Fields and Properties
    #region Public Methods

    /// <summary>
    /// Subscribers receive the step index reached, 0 for the smallest orthographic size and 2 for
    /// the largest.
    /// </summary>
    public delegate void CameraZoom(int zoomIndex);

    public static event CameraZoom Zoom;

    #endregion Public Methods
    #region Private Methods

    void Awake()
    {
        _camera = CustomUnitySingleton<Main>.Instance.MainCamera.GetComponent<Camera>();
    }

    void Update()
    {
        // Holding Space steps toward index 2, a larger orthographic size that shows more of the
        // scene; keypad Enter steps back toward 0.
        if (Input.GetKey(KeyCode.Space) && currentZoomIndex != 2 && !zooming)
        {
            StartCoroutine(ZoomOut());
        }

        if (Input.GetKey(KeyCode.KeypadEnter) && currentZoomIndex != 0 && !zooming)
        {
            StartCoroutine(ZoomIn());
        }

        if (Input.touchCount == 2)
        {
            // get current touch positions
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                // The start distance is recorded only while clicking is allowed, and doing so also
                // blocks clicks on whatever lies under the fingers. CancelInvoke drops any pending
                // re-enable left from an earlier release.
                if(CustomUnitySingleton<Main>.Instance.CanClick)
                {
                    CancelInvoke("CanClick");
                    CustomUnitySingleton<Main>.Instance.CanClick = false;
                    Touch tZero = Input.touches[0];
                    Touch tOne = Input.touches[1];
                    curDist = Vector2.Distance(tZero.position, tOne.position);
                }

            }

            // Moved
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                Touch tZero = Input.touches[0];
                Touch tOne = Input.touches[1];
                float curDist2 = Vector2.Distance(tZero.position, tOne.position);
                // A positive diff means the fingers moved together. Example: they start 300 px
                // apart and are now 260, so diff is 40 > 20 and ZoomOut runs; at 330 apart diff is
                // -30 and ZoomIn runs. A change of 20 px or less is ignored.
                float diff = curDist - curDist2;
                if (Mathf.Abs(diff) > 20)
                {
                    if (diff > 0f && currentZoomIndex != 2 && !zooming)
                    {
                        StartCoroutine(ZoomOut());
                    }
                    else if (diff < 0f && currentZoomIndex != 0 && !zooming)
                    {
                        StartCoroutine(ZoomIn());
                    }
                }
            }

            // Lifting a finger clears zooming and restores clicking after a short delay; while a
            // popup is open neither happens.
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                if(!CustomUnitySingleton<Main>.Instance.PopupOpened)
                {
                    zooming = false;
                    Invoke("CanClick", 0.2f);
                }

            }
        }
    }

    void CanClick()
    {
        CustomUnitySingleton<Main>.Instance.CanClick = true;
    }

    /// <summary>
    /// The size animates only when the current size is not above the next step's, but
    /// currentZoomIndex is raised either way.
    /// </summary>
    IEnumerator ZoomOut()
    {
        float deltaT = 0f;
        zooming = true;
        if (Camera.main.orthographicSize <= NextZoom())
        {
            while (deltaT < zoomDuration)
            {
                deltaT += Time.deltaTime;
                // Yields before resizing, so the first change shows one frame later. On the last
                // pass t reaches at least 1, and Lerp clamps t, so the size lands exactly on the
                // target.
                yield return true;
                Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, NextZoom(), deltaT / zoomDuration);
            }
        }
        currentZoomIndex++;
        Zoom(currentZoomIndex);
        // Stays true while two fingers are still down, so one pinch gives at most one step until a
        // finger lifts.
        zooming = Input.touchCount == 2;
    }

    IEnumerator ZoomIn()
    {
        float deltaT = 0f;
        zooming = true;

        while (deltaT < zoomDuration)
        {
            deltaT += Time.deltaTime;
            yield return true;
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, PrevZoom(), deltaT / zoomDuration);
        }
        currentZoomIndex--;
        Zoom(currentZoomIndex);
        zooming = Input.touchCount == 2;
    }

    private float NextZoom()
    {
        // Clamped at the ends: at index 2 the next step is index 2 itself. PrevZoom does the same
        // at index 0.
        return currentZoomIndex == 2 ? _targetScale[2] : _targetScale[currentZoomIndex + 1];
    }

    private float PrevZoom()
    {
        return currentZoomIndex == 0 ? _targetScale[0] : _targetScale[currentZoomIndex - 1];
    }
    #endregion Private Methods

    #region Private Fields
    /// <summary>
    /// Orthographic sizes for indices 0, 1 and 2.
    /// </summary>
    private readonly float[] _targetScale = new[] { 5.2f, 7.2f, 9.2f};

    private Vector2 prevDist = new Vector2(0, 0);
    private int currentZoomIndex = 1;


    private float touchDelta;
    private float curDist;
    private float speedTouch0;
    private float speedTouch1;

    private float _timeStartedLerping;
    private float percentageComplete = 0;

    private Camera _camera;
    private bool zooming = false;
    private float zoomDuration = 0.25f;

    private Touch touch1;
    private Touch touch2;

    #endregion Private Fields
}
