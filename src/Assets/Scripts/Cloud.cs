/*
 * Keeps a cloud aligned vertically with a world map, or with its first sibling, scaled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Cloud : MonoBehaviour
{
    private Transform Level;
    public Transform WorldMap;

    void Awake()
    {
        Level = transform.parent.GetChild(0);
    }

    void OnEnable()
    {
        try
        {
            MoveWorld();
        }
        catch (Exception)
        {
        }
    }

    public void MoveCloud()
    {
        // x follows the level; y is scaled and shifted, e.g. level y 1000 gives 0.7*1000-300 =
        // 400.
        transform.localPosition = new Vector3(Level.localPosition.x, Level.localPosition.y * 0.7f - 300f);
    }

    public void MoveWorld()
    {
        transform.position = new Vector3(transform.position.x, WorldMap.position.y);
    }
}
