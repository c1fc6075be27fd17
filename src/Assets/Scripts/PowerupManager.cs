/*
 * Forwards calls to five ButtonPowerup buttons held in public fields. UpdateCount asks all five to
 * refresh their counts through InitCount, while each Deactivate method reaches just one button.
 * The manager keeps no state of its own beyond these five references.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour
{
    public ButtonPowerup Shield;
    public ButtonPowerup Radar;
    public ButtonPowerup Vertical;
    public ButtonPowerup Horizontal;
    public ButtonPowerup Square;

    public void UpdateCount()
    {
        Shield.InitCount();
        Radar.InitCount();
        Vertical.InitCount();
        Horizontal.InitCount();
        Square.InitCount();
    }

    public void DeactivateShield()
    {
        Shield.Deactivate();
    }

    public void DeactivateRadar()
    {
        Radar.Deactivate();
    }

    public void DeactivateVertical()
    {
        Vertical.Deactivate();
    }

    public void DeactivateHorizontal()
    {
        Horizontal.Deactivate();
    }

    public void DeactivateSquare()
    {
        Square.Deactivate();
    }
}
