/*
 * Sets up one level button on the map. LevelNr, counted from 1, indexes both the saved star
 * progress and Main.Instance.LevelsList. Start finds the LevelType, LevelMode and StarsContainer
 * children by name. It shows the one type icon and one mode icon that match the level data, and
 * hides the stars container for a level with no stars. On later enables, TurnOnStars is subscribed
 * to LevelSelect.LevelSelectOpen, so the container is re-evaluated when that event is raised.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    private GameObject _levelTypeImage;
    private GameObject _levelModeImage;

    private GameObject _parentLevelType;
    private GameObject _parentLevelMode;
    private GameObject _starsContainer;
    private GameObject _stars;
    private int _starsCount;
    /// <summary>
    /// One-based: LevelNr 1 reads LevelsProgress[0] and LevelsList[0].
    /// </summary>
    public int LevelNr;


    /// <summary>
    /// Marks the first OnEnable, which runs before Start has found _starsContainer; the
    /// subscription is skipped then, and Start calls TurnOnStars itself.
    /// </summary>
    private bool _firstTime = true;

    private void OnEnable()
    {
        // The star count is read only on enable, so progress made while the button stays active
        // shows after it is re-enabled.
        _starsCount = PersistenceManager.Instance.PlayerProgress.LevelsProgress[LevelNr - 1];
        if (!_firstTime)
            LevelSelect.LevelSelectOpen += TurnOnStars;
        _firstTime = false;
    }

    private void OnDisable()
    {
        // After the first enable this runs every time; removing a handler that was never added
        // leaves the event unchanged.
        if (!_firstTime)
            LevelSelect.LevelSelectOpen -= TurnOnStars;
    }

    void Start()
    {
        // Each of the three named children must exist, or the methods below fail on a null field.
        foreach (Transform child in transform)
        {
            switch (child.name)
            {
                case "LevelType":
                    _parentLevelType = child.gameObject;
                    break;
                case "LevelMode":
                    _parentLevelMode = child.gameObject;
                    break;
                case "StarsContainer":
                    _starsContainer = child.gameObject;
                    break;
                default:
                    break;
            }
        }

        SwitchModeIcon();
        SwitchTypeIcon();
        InitStars();
        TurnOnStars();
    }

    private void UpdateStars()
    {
        Debug.Log(_stars + "  " + LevelNr);
        foreach (Transform star in _stars.transform)
        {
            _stars.GetComponent<StarContainer>().ActivateStars();
        }        
    }

    private void InitStars()
    {
        // Keeps the last StarsContainer child that has a VerticalLayoutGroup.
        foreach (Transform star in _starsContainer.transform.Cast<Transform>().Where(child => child.gameObject.GetComponent<VerticalLayoutGroup>() != null))
        {
            _stars = star.gameObject;
        }
    }

    void TurnOnStars()
    {
        // Zero stars hides the whole container; any other count shows it.
        _starsContainer.SetActive(_starsCount != 0);
    }

    void DisableTypeIcons()
    {
        foreach (Transform child in _parentLevelType.transform)
        {
            child.gameObject.SetActive(false);
        }

    }

    void DisableModeIcons()
    {
        foreach (Transform child in _parentLevelMode.transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    void SwitchTypeIcon()
    {
        // All icons are hidden first so that only a matching one stays visible; a type with no
        // match leaves none shown.
        DisableTypeIcons();

        foreach (Transform child in _parentLevelType.transform)
        {
            // "romb" selects Romb, "hex" selects Hexagon, and a LevelType equal to string.Empty
            // selects Square.
            if (child.name == "Romb" && Main.Instance.LevelsList[LevelNr - 1].LevelType == "romb")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Hexagon" && Main.Instance.LevelsList[LevelNr - 1].LevelType == "hex")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Square" && Main.Instance.LevelsList[LevelNr - 1].LevelType == string.Empty)
            {
                child.gameObject.SetActive(true);
            }
        }
    }

    void SwitchModeIcon()
    {
        // The GameMode values "chest", "flags", "artifact", "reveal" and "normal" map to the
        // Chest, Flag, Artifact, Reveal and Classic icons; other values show none.
        DisableModeIcons();

        foreach (Transform child in _parentLevelMode.transform)
        {
            if (child.name == "Chest" && Main.Instance.LevelsList[LevelNr - 1].GameMode == "chest")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Flag" && Main.Instance.LevelsList[LevelNr - 1].GameMode == "flags")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Artifact" && Main.Instance.LevelsList[LevelNr - 1].GameMode == "artifact")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Reveal" && Main.Instance.LevelsList[LevelNr - 1].GameMode == "reveal")
            {
                child.gameObject.SetActive(true);
            }
            else if (child.name == "Classic" && Main.Instance.LevelsList[LevelNr - 1].GameMode == "normal")
            {
                child.gameObject.SetActive(true);
            }
        }
    }
}
