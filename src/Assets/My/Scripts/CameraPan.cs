/*
 * Lets a single-finger or mouse drag pan the main camera inside a rectangle that depends on the
 * board. StartGame and pinch zoom both recompute that rectangle from Main's board size and level
 * type, and both recenter the camera. CameraZoom rescales the upper corner by the camera's
 * orthographic size. LateUpdate reads input after other updates, waits until the pointer has moved
 * 50 pixels, then moves the camera against the drag and clamps it to the rectangle at z = -10.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CameraPan : MonoBehaviour
{
    private  Vector3 _maxLimit = new Vector3(10,10,10);
    private  Vector3 _minLimit = new Vector3(3.3f,5f,-10);

    const float LeftX = 0f;
    const float BotY = 0f;
    const float RightX = 40f;
    const float TopY = 50f;

    /// <summary>
    /// The value is negative so the camera moves against the pointer: a 100-pixel drag to the right
    /// shifts the camera 1 unit left, and the board follows the finger.
    /// </summary>
    const float MouseSensitivity = -0.01f;

    Vector3 _origin;
    Vector3 _diference;
    bool Drag;

    private void OnEnable()
    {
        Main.StartGame+=UpdateLimit;
        Main.CameraZoom+=ChangeLimit;
        PinchCamera.Zoom += AddMargins;
    }

    private void OnDisable()
    {
        Main.StartGame-=UpdateLimit;
        Main.CameraZoom-=ChangeLimit;
        PinchCamera.Zoom -= AddMargins;
        
    }

    /// <summary>
    /// Each call multiplies the current upper limit, so calls compound. With orthographicSize 3.6
    /// the limit is halved; with 7.2 it stays the same.
    /// </summary>
    private void ChangeLimit()
    {
        _maxLimit.x = _maxLimit.x * (Main.Instance.MainCamera.GetComponent<Camera>().orthographicSize / 7.2f);
        _maxLimit.y = _maxLimit.y * (Main.Instance.MainCamera.GetComponent<Camera>().orthographicSize / 7.2f);
    }

    /// <summary>
    /// The zoom index is not used; any pinch zoom rebuilds the limits and recenters the camera.
    /// </summary>
    void AddMargins (int zoomIndex)
    {
        
        UpdateLimit();
        
        
    }

    /// <summary>
    /// Example for the default layout with a 10 by 8 board: max = (10 - 4, 8/2 - 0.8) = (6, 3.2)
    /// and min = (min(2.5, 6), min(5, 3.2)) = (2.5, 3.2), so min never exceeds max here. Boards
    /// wider than 7 or taller than 10 use the first formula of each pair.
    /// </summary>
    void UpdateLimit ()
    {
        switch (Main.Instance.LevelType)
        {
            case "hex":
                _maxLimit = new Vector3((Main.Instance.BoardLenght > 7 ? (Main.Instance.BoardLenght - 5f) : (Main.Instance.BoardLenght/2.6f-0.5f)),
                    (Main.Instance.BoardHeight > 10 ? (Main.Instance.BoardHeight/1.7f) : (Main.Instance.BoardHeight/2f-0.8f)),
                    -10);
                _minLimit = new Vector3(Math.Min(2.5f,_maxLimit.x),Math.Min(5f,_maxLimit.y),-10);

                // Only an orthographic size of exactly 5.2 widens the rectangle, by 1.7
                // horizontally and 1.4 vertically on each side.
                if (Camera.main.orthographicSize == 5.2f)
                {
                    _minLimit = new Vector3(_minLimit.x-1.7f,_minLimit.y - 1.4f);
                    _maxLimit = new Vector3(_maxLimit.x+1.7f,_maxLimit.y + 1.4f);
                }
                
                // The start position always uses the small-board formula, whatever the board size.
                Main.Instance.MainCamera.transform.position = new Vector3(Main.Instance.BoardLenght/2.6f-0.5f,Main.Instance.BoardHeight/2f-0.8f,-10);  

                break;
            case "romb":
                _maxLimit = new Vector3((Main.Instance.BoardLenght > 7 ? (Main.Instance.BoardLenght - 8f) : (Main.Instance.BoardLenght/4f-0.5f)),
                    (Main.Instance.BoardHeight > 10 ? (Main.Instance.BoardHeight/1.8f) : (Main.Instance.BoardHeight/2f-0.8f)),
                    -10);
                _minLimit = new Vector3(Math.Min(2.5f,_maxLimit.x),Math.Min(5f,_maxLimit.y),-10);

                if (Camera.main.orthographicSize == 5.2f)
                {
                    _minLimit = new Vector3(_minLimit.x-1.7f,_minLimit.y - 1.4f);
                    _maxLimit = new Vector3(_maxLimit.x+1.7f,_maxLimit.y + 1.4f);
                }
                
                Main.Instance.MainCamera.transform.position = new Vector3(Main.Instance.BoardLenght/4f-0.5f,Main.Instance.BoardHeight/2f-0.8f,-10);
                break;
            default:
                _maxLimit = new Vector3((Main.Instance.BoardLenght > 7 ? (Main.Instance.BoardLenght - 4f) : (Main.Instance.BoardLenght/2f-0.5f)),
                    (Main.Instance.BoardHeight > 10 ? (Main.Instance.BoardHeight/1.6f) : (Main.Instance.BoardHeight/2f-0.8f)),
                    -10);
                _minLimit = new Vector3(Math.Min(2.5f,_maxLimit.x),Math.Min(5f,_maxLimit.y),-10);

                if (Camera.main.orthographicSize == 5.2f)
                {
                    _minLimit = new Vector3(_minLimit.x-1.7f,_minLimit.y - 1.4f);
                    _maxLimit = new Vector3(_maxLimit.x+1.7f,_maxLimit.y + 1.4f);
                }
                
                Main.Instance.MainCamera.transform.position = new Vector3(Main.Instance.BoardLenght/2f-0.5f,Main.Instance.BoardHeight/2f-0.8f,-10);
                break;
        }
        
    }

    private Vector3 _lastPosition;
    private Vector3 _initPoint;
    bool Panning;
    private bool SubstractMargin;
    private Vector3 MarginPoint;

    void LateUpdate()
    {
        // Presses over UI, gestures with two or more touches, and locked input never pan.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        if (Input.touchCount > 1)
        {
            return;
        }
        if (!Main.Instance.CanClick)
        {
            return;
        }
        
        // Both fields start at the press point: _lastPosition advances while panning, and
        // _initPoint stays fixed for the whole drag.
        if (Input.GetMouseButtonDown(0)) {
            _lastPosition = Input.mousePosition;
            _initPoint = _lastPosition;
            Panning = false;
        }

        
        if (Input.GetMouseButton(0))
        {
            Vector3 delta = Input.mousePosition - _lastPosition;

            // Before panning starts, _lastPosition is not updated, so this test measures total
            // travel from the press. That lets taps pass without moving the camera.
            if (Math.Abs((Vector3.Magnitude(Input.mousePosition - _lastPosition))) > 50)
            {
                Panning = true;
                MarginPoint = _initPoint - Input.mousePosition;
            }
            if (Panning)
            {
                if (delta!=Vector3.zero)
                {
                    transform.Translate(delta.x * MouseSensitivity, delta.y * MouseSensitivity,0);
                    // Clamping after the move keeps the camera inside the limits from UpdateLimit,
                    // and z is forced back to -10.
                    transform.position = new Vector3(Mathf.Clamp(transform.position.x, _minLimit.x, _maxLimit.x),
                        Mathf.Clamp(transform.position.y, _minLimit.y, _maxLimit.y), -10);
                }
                _lastPosition = Input.mousePosition;


            }

        }
    }
}
