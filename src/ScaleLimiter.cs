/*
 * Clamps this object's local scale into a fixed range, axis by axis, on every Update. Scale set
 * elsewhere is pulled back inside the limits on the next pass.
 */
using UnityEngine;

public class ScaleLimiter : MonoBehaviour {

    /// <summary>
    /// Example: a scale of (2, 0.5, 1) becomes (1.6, 0.7, 1); z has its own lower bound of 0.8.
    /// </summary>
    private Vector3 _maxLimit = new Vector3(1.6f, 1.6f, 1.6f);
    private Vector3 _minLimit = new Vector3(0.7f, 0.7f, 0.8f);
    // Use this for initialization
    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = new Vector3(
    Mathf.Clamp(transform.localScale.x, _minLimit.x, _maxLimit.x),
    Mathf.Clamp(transform.localScale.y, _minLimit.y, _maxLimit.y),
    Mathf.Clamp(transform.localScale.z, _minLimit.z, _maxLimit.z));
        
    }
}
