/*
 * Shows a shop category button's state by swapping its sprite and showing or hiding an arrow
 * according to IsOn. Toggle picks ToggleOff or ToggleOn from the current IsOn. It then raises the
 * per-instance OnToggle, followed by the static OnButtonToggle that every button shares, both with
 * this button as argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCategoryButton : MonoBehaviour, IToggable 
{
    #region Public Fields and Properties
    public Sprite[] ButtonSprites;
    public GameObject ActiveArrow;
    #endregion Public Fields and Properties

    #region Public Methods
    public event OnToggleEvent OnToggle;

    /// <summary>
    /// Static, so one listener hears every button's Toggle; subscribers stay referenced until they
    /// unsubscribe.
    /// </summary>
    public static event OnToggleEvent OnButtonToggle;

    #endregion Public Methods

    #region Public Properties
    public int Id { get; set; }

    public bool IsOn { get; set; }

    #endregion Public Properties

    #region Private Methods
    void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void Toggle()
    {
        // The branch depends on IsOn as it is on entry; neither path writes IsOn, so the sprite
        // shows whatever IsOn holds at that moment.
        if (IsOn)
        {
            ToggleOff();
        }
        else
        {
            ToggleOn();
        }

        if (OnToggle != null)
        {
            OnToggle(this);
        }

        if (OnButtonToggle != null)
        {
            OnButtonToggle(this);
        }
    }

    public void ToggleOn()
    {
        // Update state.
        HandleToggleOn();
    }

    public void ToggleOff()
    {
        // Update state.
        HandleToggleOff();
    }

    private void HandleToggleOn()
    {
        // Update GFX.
        ChangeButtonSprite();
    }

    private void HandleToggleOff()
    {
        // Update GFX.
        ChangeButtonSprite();
    }

    private void ChangeButtonSprite()
    {
        // Fetched here as well as in Awake, so the sprite can be set even if this runs before
        // Awake.
        if (_image == null)
        {
            _image = GetComponent<Image>();
        }

        // ButtonSprites needs at least two entries: index 0 for off and index 1 for on.
        _image.sprite = IsOn ? ButtonSprites[1] : ButtonSprites[0];

        ActiveArrow.SetActive(IsOn ? true : false);
    }
    #endregion Private Methods

    #region Private Fields

    private Image _image;
    #endregion Private Fields
}
