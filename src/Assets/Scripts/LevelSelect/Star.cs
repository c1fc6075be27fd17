/*
 * Switches a level-select star between child 1 (lit) and child 0 (unlit). Activate only shows the
 * lit child, and Deactivate swallows any exception, such as one raised before OnEnable has cached
 * the children.
 */
using System;
using UnityEngine;

public class Star : MonoBehaviour
{
    private GameObject _starActive;
    private GameObject _starInactive;

    private void OnEnable()
    {
        _starActive = transform.GetChild(1).gameObject;
        _starInactive = transform.GetChild(0).gameObject;
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void Activate()
    {
        _starActive.SetActive(true);
    }

    public void Deactivate()
    {
        try
        {
            _starActive.SetActive(false);
            _starInactive.SetActive(true);
        }
        catch (Exception)
        {
        }
    }
}
