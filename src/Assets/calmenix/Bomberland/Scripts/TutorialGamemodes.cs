/*
 * Steps through a short tutorial speech bubble for the game mode named by Mode. Every call to
 * SwitchText blocks clicks on Main, shows the next localized message inside a rich-text color tag,
 * plays the speech sound and switches between the Shadow and ShadowFull overlays. OnEnable makes
 * the first call. After the last message the object hides itself, both overlays turn off, and
 * EnableTap re-enables clicks 0.3 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialGamemodes : MonoBehaviour
{
    /// <summary>
    /// Must match one of the mode strings in SwitchText; any other value closes the tutorial at
    /// once.
    /// </summary>
    public string Mode;
    public Text GrillText;
    public GameObject Shadow;
    public GameObject ShadowFull;

    /// <summary>
    /// Index of the message that the next SwitchText call shows.
    /// </summary>
    private int _currentPage = 0;

    private void OnEnable()
    {
        SwitchText();
    }

    private void OnDisable()
    {
        // Resetting here makes the tutorial start from its first message the next time it is
        // enabled.
        _currentPage = 0;
    }

    public void SwitchText()
    {
        // Clicks stay blocked until EnableTap runs after the final step.
        Main.Instance.CanClick = false;
        switch (Mode)
        {
            // Two messages: page 0 uses the partial Shadow and page 1 the full overlay; the third
            // call closes the tutorial.
            case "chest":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.FindTheChest() + "</color>";
                    Shadow.SetActive(true);
                }
                else if (_currentPage == 1)
                {
                    Shadow.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.ChestWithBombs() + "</color>";
                    ShadowFull.SetActive(true);
                }
                else
                {
                    // SetActive(false) runs OnDisable immediately, which sets the page to 0; it is
                    // then set to -1, and the increment below brings it back to 0.
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Shadow.SetActive(false);
                    Invoke("EnableTap",.3f);
                }
                _currentPage++;
                break;
            // Artifact mode opens with the full overlay and switches to the partial one on the
            // second message.
            case "artifact":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(true);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.FindArtifacts() + "</color>";
                }
                else if (_currentPage == 1)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.RevealThisManyArtifacts() + "</color>";
                    Shadow.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Shadow.SetActive(false);
                    Invoke("EnableTap", .3f);
                }
                _currentPage++;
                break;
            // Reveal mode has three messages with full, partial and then full overlays, and closes
            // on the fourth call.
            case "reveal":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(true);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.CantPlaceFlags() + "</color>";
                }
                else if (_currentPage == 1)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.LivesAvailable() + "</color>";
                    Shadow.SetActive(true);
                }
                else if (_currentPage == 2)
                {
                    ShadowFull.SetActive(true);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.RevealAllBlocks() + "</color>";
                    Shadow.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Invoke("EnableTap", .3f);
                    Shadow.SetActive(false);
                }
                _currentPage++;
                break;
            // Flags mode follows the same two-message pattern as artifact mode.
            case "flags":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(true);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.OnlyFlags() + "</color>";
                }
                else if (_currentPage == 1)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.ThisAmountOfFlags() + "</color>";
                    Shadow.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Shadow.SetActive(false);
                    Invoke("EnableTap", .3f);
                }
                _currentPage++;
                break;
            // Quick and daily modes show one message with the partial overlay and close on the
            // second call.
            case "quick":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.EarnCoinsFinishQuickplay() + "</color>";
                    Shadow.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Shadow.SetActive(false);
                    Invoke("EnableTap", .3f);
                }
                _currentPage++;
                break;
            case "daily":
                if (_currentPage == 0)
                {
                    ShadowFull.SetActive(false);
                    AudioAssistant.Main.Shot("SpeechBubble");
                    GrillText.text = "<color=#763502FF>" + MyLanguage.Earn3CoinsForDaily() + "</color>";
                    Shadow.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                    _currentPage = -1;
                    ShadowFull.SetActive(false);
                    Shadow.SetActive(false);
                    Invoke("EnableTap", .3f);
                }
                _currentPage++;
                break;
            // Unknown modes close without touching _currentPage and still restore clicking after
            // 0.3 seconds.
            default:
                gameObject.SetActive(false);
                ShadowFull.SetActive(false);
                Shadow.SetActive(false);
                Invoke("EnableTap", .3f);
                break;
        }
    }

    /// <summary>
    /// Called by name through Invoke; lifts the click block set by SwitchText.
    /// </summary>
    private void EnableTap()
    {
        Main.Instance.CanClick = true;
    }
}
