/*
 * Listens to the static ShopElement.OnToggle only while enabled, with an empty handler. Also holds
 * a coroutine that slides the object from _startPos to _endPos.
 */
using System.Collections;
using UnityEngine;

public class ShopCategoryHolder : MonoBehaviour
{
    #region Public Fields and Properties
    public float Step;

    public bool Toggle;

    #endregion Public Fields and Properties

    #region Private Methods

    void Awake()
    {

    }

    public void OnEnable()
    {
        // Paired with OnDisable, so a disabled or destroyed holder drops off the static event.
        ShopElement.OnToggle += HandleShopToggle;
    }

    public void OnDisable()
    {
        ShopElement.OnToggle -= HandleShopToggle;
    }

    public void Update()
    {

    }

    private void HandleShopToggle(GameObject go, bool value)
    {

    }
    #endregion Private Methods

    #region Private Fields

    private Vector3 _startPos;
    private Vector3 _endPos;
    #endregion Private Fields

    #region Private Methods

    IEnumerator Move()
    {
        // Step grows by 0.1 each frame and MoveTowards measures it from the fixed _startPos, so
        // the object moves about 0.1 units per frame. MoveTowards returns _endPos exactly once
        // Step covers the distance, which ends the loop. Step is not reset here, so a later run
        // starts from its last value.
        while (transform.position != _endPos)
        {
            Step += 0.1f;
            transform.position = Vector3.MoveTowards(_startPos, _endPos, Step);
            yield return 0;
        }
    }
    #endregion Private Methods
}
