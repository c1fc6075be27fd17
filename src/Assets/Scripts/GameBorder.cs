/*
 * Shows the in-game board frame for the current world and handles the back key during play.
 * OnEnable reads Main.Instance.WorldNumber, and SwitchBorder hides all four frames before showing
 * the one for worlds 1 to 4; any other number leaves none visible.
 */
using UnityEngine;

public class GameBorder : MonoBehaviour
{
    public HandleLevelSelect LevelHandler;
    public GameObject BoardGrass;
    public GameObject BoardWinter;
    public GameObject BoardSand;
    public GameObject BoardVolcano;

    private void Update()
    {
        // Escape closes the game UI and returns to the level select.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            LevelHandler.CloseGameUI();
            LevelHandler.OpenLevelSelect();
        }
    }

    private void OnEnable()
    {
        SwitchBorder(Main.Instance.WorldNumber);
    }

    void CloseBorders()
    {
        BoardGrass.SetActive(false);
        BoardWinter.SetActive(false);
        BoardSand.SetActive(false);
        BoardVolcano.SetActive(false);
    }

    public void SwitchBorder(int world)
    {
        CloseBorders();
        switch (world)
        {
            case 1:
                BoardGrass.SetActive(true);
                break;
            case 2:
                BoardWinter.SetActive(true);
                break;
            case 3:
                BoardSand.SetActive(true);
                break;
            case 4:
                BoardVolcano.SetActive(true);
                break;
            default:
                break;
        }
    }
}
