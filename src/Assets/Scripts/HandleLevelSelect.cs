/*
 * Switches between the level-select map, the per-world screens and the in-game UI. It toggles
 * their GameObjects, locks the screen to portrait on the map and restores auto-rotation when
 * leaving it. It also starts or stops the MapAmbience sound, whose clip index is the world number
 * minus one. CloseGameUI blocks input through Main.Instance.CanClick for 0.35 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Screen = UnityEngine.Screen;

public class HandleLevelSelect : MonoBehaviour
{
    public GameObject LevelSelect;
    public GameObject GameUI;
    public GameObject UIManager;
    public GameObject PauseButton;
    public GameObject World1;
    public GameObject World2;
    public GameObject World3;
    public GameObject World4;
    public GameObject WorldImage1;
    public GameObject WorldImage2;
    public GameObject WorldImage3;
    public GameObject WorldImage4;
    public GameObject ImageConatiner;
    private bool PanelOpen = false;

    private void OnEnable()
    {
        // Entering this screen always leaves daily-game mode in Main.
        Main.Instance.ExitDaily();
    }

    /// <summary>
    /// Flips LevelSelect visibility; PanelOpen mirrors the new state.
    /// </summary>
    public void StateChange()
    {
        if (LevelSelect.activeSelf)
        {
            LevelSelect.SetActive(false);
            PanelOpen = false;
        }
        else
        {
            LevelSelect.SetActive(true);
            PanelOpen = true;
        }
    }

    public void CloseLevelSelect()
    {
        LevelSelect.SetActive(false);
        ImageConatiner.SetActive(false);
        StopAmbienceSounds();
        // Leaving the map restores auto-rotation; OpenLevelSelect locks it to portrait.
        Screen.orientation = ScreenOrientation.AutoRotation;        
    }

    public void StartGameUI()
    {
        GameUI.SetActive(true);
        UIManager.SetActive(true);
        // The pause button is hidden while the tutorial runs.
        if (Main.Instance.GetTutorial())
        {
            PauseButton.SetActive(false);
        }
        else
        {
            PauseButton.SetActive(true);
        }

    }

    public void CloseGameUI()
    {
        // Clicks are blocked first, then re-enabled after 0.35 s by InvokeCanClick, which Invoke
        // calls by name.
        Main.Instance.CanClick = false;
        GameUI.SetActive(false);

        Invoke("InvokeCanClick",0.35f);
    }

    public void InvokeCanClick()
    {
        Main.Instance.CanClick = true;        
    }

    public void OpenLevelSelect()
    {
        LevelSelect.SetActive(true);
        ImageConatiner.SetActive(true);
        Screen.orientation = ScreenOrientation.Portrait;
        // The ambience index is WorldNumber - 1, so world 1 plays clip 0.
        AudioAssistant.Main.Shot("MapAmbience",Main.Instance.WorldNumber - 1);
    }

    private void StopAmbienceSounds()
    {
        AudioAssistant.Main.ShotStop("MapAmbience");
    }

    public void OpenLevelScreen(int world)
    {
        // Everything is hidden and the ambience stopped before one world is shown, so at most one
        // world screen is active; a number outside 1 to 4 leaves all hidden and silent.
        CloseWorlds();
        CloseWorldImages();
        StopAmbienceSounds();
        switch (world)
        {
            case 1:
                AudioAssistant.Main.Shot("MapAmbience",0);
                World1.SetActive(true);
                WorldImage1.SetActive(true);
                break;
            case 2:
                AudioAssistant.Main.Shot("MapAmbience",1);
                World2.SetActive(true);
                WorldImage2.SetActive(true);
                break;
            case 3:
                AudioAssistant.Main.Shot("MapAmbience",2);
                World3.SetActive(true);
                WorldImage3.SetActive(true);
                break;
            case 4:
                AudioAssistant.Main.Shot("MapAmbience",3);
                World4.SetActive(true);
                WorldImage4.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void DailyGame()
    {
        Main.Instance.DailyGame = true;
    }

    private void CloseWorlds()
    {
        World1.SetActive(false);
        World2.SetActive(false);
        World3.SetActive(false);
        World4.SetActive(false);
    }

    private void CloseWorldImages()
    {
        WorldImage1.SetActive(false);
        WorldImage2.SetActive(false);
        WorldImage3.SetActive(false);
        WorldImage4.SetActive(false);
    }
}
