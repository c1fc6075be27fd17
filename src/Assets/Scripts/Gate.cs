/*
 * Opens the gates between worlds on a map once enough stars are collected. OnEnable hides the
 * gates whose worlds Main.Instance already marks unlocked. UnlockGate plays the opening animation,
 * moves the world image, then hides the gate five seconds later through Invoke. It neither sets
 * the unlock flag nor saves; GateUI does both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Gate : MonoBehaviour
{
    public GameObject Gate1;
    public GameObject Gate2;
    public GameObject Gate3;
    public GameObject WorldImage1;
    public GameObject WorldImage2;
    public GameObject WorldImage3;

    private void OnEnable()
    {
        // Only indices 1 to 3 of UnlockedWorld are checked; any exception here is swallowed, and
        // the remaining gates keep their state.
        try
        {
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
        catch (Exception)
        {
        }
    }

    public void UnlockGate(int worldNr)
    {
        switch (worldNr)
        {
            case 1:
                // The star thresholds are 35, 70 and 105 for gates 1, 2 and 3; below the threshold
                // nothing happens.
                if (Main.Instance.TotalStars < 35)
                    return;
                Gate1.GetComponent<Animator>().Play("GateTropical");
                WorldImage1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                // Invoke finds the method by name, so renaming DeactivateGate1 to DeactivateGate3
                // would stop the gate from hiding without any error.
                Invoke("DeactivateGate1", 5f);
                break;
            case 2:
                if (Main.Instance.TotalStars < 70)
                    return;
                Gate2.GetComponent<Animator>().Play("GateTropical");
                WorldImage2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                Invoke("DeactivateGate2", 5f);
                break;
            case 3:
                if (Main.Instance.TotalStars < 105)
                    return;
                Gate3.GetComponent<Animator>().Play("GateTropical");
                WorldImage3.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -758.5163f);
                Invoke("DeactivateGate3",5f);
                break;
            default:
                break;
        }
    }

    void DeactivateGate1()
    {
        Gate1.SetActive(false);
    }

    void DeactivateGate2()
    {
        Gate2.SetActive(false);
    }

    void DeactivateGate3()
    {
        Gate3.SetActive(false);
    }
}
