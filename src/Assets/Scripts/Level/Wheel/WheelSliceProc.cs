/*
 * Start caches the Position of the first child WheelValue, and ChoosePrize adds one to the
 * matching Main powerup counter for positions 0–4 (other positions do nothing). The cached value
 * is used even if WheelValue rolls a new Position on a later re-enable.
 */
using UnityEngine;

public class WheelSliceProc : MonoBehaviour
{
    private WheelValue _powerup;
    private int _powerUpPosition;

    // Use this for initialization
    private void Start()
    {
        _powerup = GetComponentInChildren<WheelValue>();
        _powerUpPosition = _powerup.Position;
    }

    public void ChoosePrize()
    {
        switch (_powerUpPosition)
        {
            case 0:
                CustomUnitySingleton<Main>.Instance.ShieldCount++;
                break;
            case 1:
                CustomUnitySingleton<Main>.Instance.RadarCount++;
                break;
            case 2:
                CustomUnitySingleton<Main>.Instance.VerticalCount++;
                break;
            case 3:
                CustomUnitySingleton<Main>.Instance.HorizontalCount++;
                break;
            case 4:
                CustomUnitySingleton<Main>.Instance.SquareCount++;
                break;
        }
    }
}
