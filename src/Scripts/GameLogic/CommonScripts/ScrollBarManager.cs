/*
 * Sets the Scrollbar to value 1 whenever the object is enabled, and forces its handle size to 0
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBarManager : MonoBehaviour
{
    Scrollbar _scrollBar;
    void Awake()
    {
        _scrollBar = GetComponent<Scrollbar>();
    }
    void OnEnable()
    {
        _scrollBar.value = 1f;
    }
    void OnDisable()
    {
    }
    void Update()
    {
        _scrollBar.size = 0;
    }
}
