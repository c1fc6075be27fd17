/*
 * Picks the background sprite for the current world when the game starts, and sizes the quad and
 * its shader tiling to match. A z of 1 keeps it behind content at smaller z, as seen from a camera
 * at z = -10.
 */
using UnityEngine;

public class BackgroundRenderer : MonoBehaviour
{
    public Sprite[] Bg;
    SpriteRenderer renderer;
    [SerializeField] float _squareSize = 10;

    void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
        transform.position = new Vector3(transform.position.x, transform.position.y, 1);
    }
    void OnEnable()
    {
        Main.StartGame += SetBackground;
    }

    private void OnDisable()
    {
        Main.StartGame -= SetBackground;
    }

    public float SquareSize
    {
        get { return _squareSize; }
        set { _squareSize = value; }
    }

    void SetBackground()
    {
        

        // WorldNumber counts from 1, so world 1 maps to Bg[0]. Bg needs at least as many entries
        // as there are worlds.
        GetComponent<SpriteRenderer>().sprite = Bg[Main.Instance.WorldNumber - 1];

        int maxValue = Mathf.Max(Main.Instance.BoardLenght, Main.Instance.BoardHeight);
        maxValue = 10;
        
        // The repeat counts and the scale share one value, so each tile keeps the same world size
        // as the quad grows.
        renderer.material.SetFloat("RepeatX",maxValue);
        renderer.material.SetFloat("RepeatY",maxValue);
        
        transform.localScale = new Vector3(maxValue,maxValue,0);
        }
   
    void Update()
    {
    }
}
