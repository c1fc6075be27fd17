/*
 * Controls the three world gates on the world-selection UI. While enabled, it listens to
 * UIManager.UnlockWorld to make the matching gate blink. Once the star total reaches the
 * threshold, UnlockGate plays the opening animation, moves the world image, sets UnlockedWorld,
 * saves through SaveGameData and shows PopupUnlock. Four seconds later, the matching
 * DeactivateGate method hides both the popup and the gate.
 */
using UnityEngine;

public class GateUI : MonoBehaviour
{
    public GameObject Gate1;
    public GameObject Gate2;
    public GameObject Gate3;
    public GameObject WorldImage1;
    public GameObject WorldImage2;
    public GameObject WorldImage3;
    public GameObject PopupUnlock;

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled gate panel ignores unlock
        // notices.
        UIManager.UnlockWorld += PrepareUnlock;
        // Gates already unlocked start hidden; index 0 is never checked.
        if (Main.Instance.UnlockedWorld[1])
        {
            Gate1.SetActive(false);
        }
        if (Main.Instance.UnlockedWorld[2])
        {
            Gate2.SetActive(false);
        }
        if (Main.Instance.UnlockedWorld[3])
        {
            Gate3.SetActive(false);
        }
    }

    private void OnDisable()
    {
        UIManager.UnlockWorld -= PrepareUnlock;
    }
    
    void PrepareUnlock(int worldNr)
    {
        switch (worldNr)
        {
            case 1:
                Gate1.GetComponent<Animator>().Play("Blink");
                break;
            case 2:
                Gate2.GetComponent<Animator>().Play("Blink");
                break;
            case 3:
                Gate3.GetComponent<Animator>().Play("Blink");
                break;
        }
    }

    public void UnlockGate(int worldNr)
    {
        switch (worldNr)
        {
            case 1:
                // The thresholds are 35 stars for gate 1, 70 for gate 2 and 105 for gate 3; an
                // early return skips the save and the popup.
                if (Main.Instance.TotalStars < 35)
                    return;
                Gate1.GetComponent<Animator>().Play("GateUi");
                WorldImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                // The flag is set right away, before the animation, so the save below includes it.
                Main.Instance.UnlockedWorld[1] = true;
                Invoke("DeactivateGate1", 4f);
                break;
            case 2:
                if (Main.Instance.TotalStars < 70)
                    return;
                Gate2.GetComponent<Animator>().Play("GateUi");
                WorldImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                Main.Instance.UnlockedWorld[2] = true;
                Invoke("DeactivateGate2", 4f);
                break;
            case 3:
                if (Main.Instance.TotalStars < 105)
                    return;
                Gate3.GetComponent<Animator>().Play("GateUi");
                WorldImage3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                Main.Instance.UnlockedWorld[3] = true;
                Invoke("DeactivateGate3",4f);
                break;
            default:
                break;
        }
        // Also reached for a worldNr outside 1 to 3, which saves and shows the popup with no hide
        // scheduled.
        Main.Instance.SaveGameData();
        PopupUnlock.SetActive(true);
    }

    void DeactivateGate1()
    {
        PopupUnlock.SetActive(false);
        Gate1.SetActive(false);
    }

    void DeactivateGate2()
    {
        PopupUnlock.SetActive(false);
        Gate2.SetActive(false);
    }
    
    void DeactivateGate3()
    {
        PopupUnlock.SetActive(false);
        Gate3.SetActive(false);
    }
}
