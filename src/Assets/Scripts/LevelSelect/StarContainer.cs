/*
 * Shows the earned stars for one level button. Awake reads the level number from the grandparent
 * LevelButton and collects the child stars. Start resets the stars and then lights them, and while
 * the container is enabled each LevelSelect.LevelSelectOpen event relights them from saved
 * progress.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarContainer : MonoBehaviour
{
    private bool _firstTime = true;
    private int _levelNr;
    private readonly List<GameObject> _starsList = new List<GameObject>();

    private void Awake()
    {
        _levelNr = transform.parent.parent.GetComponent<LevelButton>().LevelNr;

        foreach (Transform child in transform)
        {
            _starsList.Add(child.gameObject);
        }
    }

    private void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps hidden containers from being
        // updated through the static event.
        LevelSelect.LevelSelectOpen += ActivateStars;
        _firstTime = false;
    }

    private void OnDisable()
    {
        LevelSelect.LevelSelectOpen -= ActivateStars;
    }

    private void OnApplicationQuit()
    {
        if (!_firstTime)
        {
            LevelSelect.LevelSelectOpen -= ActivateStars;
        }
    }

    // Use this for initialization
    private void Start()
    {
        InitStars();
        ActivateStars();
    }

    private void InitStars()
    {
        // Level 1 resets only the first star, level 2 the first two, and level 3 and above all
        // three.
        _starsList[0].GetComponent<Star>().Deactivate();

        if (_levelNr <= 1)
            return;
        _starsList[1].GetComponent<Star>().Deactivate();

        if (_levelNr <= 2)
            return;
        _starsList[2].GetComponent<Star>().Deactivate();
    }

    public void ActivateStars()
    {

        Debug.Log(CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress[_levelNr - 1]);
        // Levels are 1-based while LevelsProgress is 0-based. Values 1–3 light that many stars;
        // for example, progress 2 lights stars 0 and 1 and turns off star 2. Any other value
        // leaves the stars as they are.
        switch (CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress[_levelNr - 1])
        {
            case 1:
                _starsList[0].GetComponent<Star>().Activate();
                _starsList[1].GetComponent<Star>().Deactivate();
                _starsList[2].GetComponent<Star>().Deactivate();
                break;
            case 2:
                _starsList[0].GetComponent<Star>().Activate();
                _starsList[1].GetComponent<Star>().Activate();
                _starsList[2].GetComponent<Star>().Deactivate();
                break;
            case 3:
                _starsList[0].GetComponent<Star>().Activate();
                _starsList[1].GetComponent<Star>().Activate();
                _starsList[2].GetComponent<Star>().Activate();
                break;
        }
    }
}
