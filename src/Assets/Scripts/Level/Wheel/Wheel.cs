/*
 * Runs the bonus wheel. A spin starts from a button, the L key or a touch swipe, applies a random
 * torque impulse to the Rigidbody2D, and seven seconds later StopSpin freezes the body and
 * ReturnPrize applies the result. The prize is chosen by _index, the slot of the torque drawn from
 * _forcelist, and not read from the wheel's angle. Slots 0–5 scale ScoringSystem.TotalScore into
 * Score, while slots 6–7 grant the item held by Power2 or Power1. Results go into the shared Main
 * singleton, and ClaimPrize commits Score and raises CloseWheel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Wheel : MonoBehaviour
{
    private const float minSwipeDistance = 35f;
    private const float swipeAllowedVariance = 0.8f;
    public GameObject ClaimButton;
    public GameObject DoubleButton;
    public Text FinalScore;

    public GameObject SpinButton;
    [HideInInspector] public WheelValue Power1;
    [HideInInspector] public WheelValue Power2;
    public GameObject PowerupHolder;
    public Sprite[] Powerups;
    private Rigidbody2D _body;
    private bool _canSpin;
    private float _force;

    /// <summary>
    /// Eight impulse torques. The index ChooseForce draws sets both the spin strength and the
    /// ReturnPrize case, so the order of this list maps directly to prize cases 0–7.
    /// </summary>
    private readonly List<float> _forcelist = new List<float>
    {
        -21f,
        -25.1f,
        -30.1f,
        -24.1f,
        -22f,
        -27f,
        -23f,
        -20f
    };

    private int _index;
    /// <summary>
    /// _isSpinning blocks input during a spin. _canSpin is true from OnEnable until StopSpin, which
    /// allows one spin per showing.
    /// </summary>
    private bool _isSpinning;
    private bool _trackSwipe;
    private int Score;
    public float LastSwipeTime { get; set; }
    public Vector2 CurrentSwipe { get; set; }
    public Vector2 SecondPressPos { get; set; }
    public Vector2 FirstPressPos { get; set; }
    public static event WheelEvents CloseWheel;

    // Update is called once per frame
    private void Update()
    {
        // The L key starts a spin under the same guards as the touch path.
        if (Input.GetKey(KeyCode.L) && !_isSpinning && _canSpin) StartSpin();

        if (!_isSpinning && _canSpin && Input.touches.Length > 0)
        {
            var myTouch = Input.GetTouch(0);

            // Only a touch that begins while a spin is allowed records a start point; Moved then
            // measures from that point.
            if (myTouch.phase == TouchPhase.Began)
            {
                FirstPressPos = new Vector2(myTouch.position.x, myTouch.position.y);
                _trackSwipe = true;
            }

            if (myTouch.phase == TouchPhase.Moved)
            {
                SecondPressPos = new Vector2(myTouch.position.x, myTouch.position.y);
                CurrentSwipe = SecondPressPos - FirstPressPos;

                // A drag in any direction starts the spin once it is longer than 35 screen pixels.
                // For example, a move from (100,100) to (130,120) is about 36 pixels and triggers
                // it. The direction of the spin comes only from the torque sign.
                if (CurrentSwipe.magnitude > minSwipeDistance)
                {
                    LastSwipeTime = Time.time;
                    _trackSwipe = false;
                    StartSpin();
                }
            }

            if (myTouch.phase == TouchPhase.Ended) _trackSwipe = false;
        }
    }

    // Use this for initialization
    private void OnEnable()
    {
        // Each showing unfreezes rotation, restores the spin-only button state and allows one new
        // spin.
        _body = GetComponent<Rigidbody2D>();
        _body.freezeRotation = false;
        SpinButton.SetActive(true);
        ClaimButton.SetActive(false);
        DoubleButton.SetActive(false);
        _canSpin = true;

        AudioAssistant.Main.Shot("WheelDisplay");
    }

    private void OnDisable()
    {
        // Resets the wheel rotation when it is hidden, so the next showing does not begin at the
        // last stop angle.
        transform.rotation = new Quaternion();
    }

    private void StopSpin()
    {
        // Reached through Invoke from StartSpin; freezing rotation halts the body wherever it is.
        _body.freezeRotation = true;
        _isSpinning = false;
        SpinButton.SetActive(false);
        ClaimButton.SetActive(true);
        // Zeroing CoinsReward makes the coin case in ReturnPowerup draw a fresh amount for this
        // result, and a later DoubleUp then reuses that amount.
        CustomUnitySingleton<Main>.Instance.CoinsReward = 0;

        // ReturnPrize runs in both branches; the double button is offered only when a rewarded
        // video can be shown.
        if (CustomUnitySingleton<MyApptrAdds>.Instance.CanShowRVA())
        {
            ReturnPrize();
            DoubleButton.SetActive(true);
        }
        else
        {
            ReturnPrize();
        }

        // No further spin is possible until the wheel is disabled and enabled again.
        _canSpin = false;
    }

    private void ChooseForce()
    {
        // Integer Random.Range excludes its maximum, so _index is 0–7.
        _index = Random.Range(0, _forcelist.Count);
        _force = _forcelist[_index];
    }

    public void ClaimPrize()
    {
        // Commits the wheel result as the new total, then notifies CloseWheel subscribers.
        ScoringSystem.TotalScore = Score;

        Debug.Log(Score);
        CloseWheel();
    }


    public void DoubleUp()
    {
        // ReturnPrize reruns with VideoWatched set so it uses the higher multipliers, and the flag
        // is cleared afterwards. Score is recomputed from the unchanged TotalScore, while powerup
        // and coin slots award their item a second time.
        CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_RVA_a");
        CustomUnitySingleton<Main>.Instance.VideoWatched = true;
        ReturnPrize();

        CustomUnitySingleton<Main>.Instance.VideoWatched = false;
        DoubleButton.SetActive(false);
    }

    public void ReturnPrize()
    {
        // Score starts from the current total, so cases that do not reassign it (video-watched
        // losses, powerup slots) leave the score as it is.
        Score = ScoringSystem.TotalScore;

        switch (_index)
        {
            // Gain slots. For example, with TotalScore 1000, slot 0 gives Score 1100 and shows
            // +100, or 1200 and +200 after a video. WheelBonus true makes DoubleVideo offer
            // doubling.
            case 0:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    Score = (int) (ScoringSystem.TotalScore * 1.2f);
                else
                    Score = (int) (ScoringSystem.TotalScore * 1.1f);

                AudioAssistant.Main.Shot("WheelResult", 0);
                FinalScore.text = "+" + (Score - ScoringSystem.TotalScore);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = true;
                break;
            case 1:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    Score = (int) (ScoringSystem.TotalScore * 1.4f);
                else
                    Score = (int) (ScoringSystem.TotalScore * 1.2f);
                AudioAssistant.Main.Shot("WheelResult", 0);
                FinalScore.text = "+" + (Score - ScoringSystem.TotalScore);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = true;
                break;
            case 2:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    Score = (int) (ScoringSystem.TotalScore * 1.6f);
                else
                    Score = (int) (ScoringSystem.TotalScore * 1.3f);
                AudioAssistant.Main.Shot("WheelResult", 0);
                FinalScore.text = "+" + (Score - ScoringSystem.TotalScore);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = true;
                break;
            // Loss slots. Without a video the score shrinks and the label shows the negative
            // difference; for example, slot 4 on 1000 gives 800 and shows -200. After a video,
            // Score keeps the total and the label shows the total itself. WheelBonus false makes
            // DoubleVideo offer removal.
            case 3:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                {
                    FinalScore.text = ScoringSystem.TotalScore.ToString();
                }
                else
                {
                    Score = (int) (ScoringSystem.TotalScore * 0.9f);
                    FinalScore.text = (Score - ScoringSystem.TotalScore).ToString();
                }
                AudioAssistant.Main.Shot("WheelResult", 1);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = false;
                break;
            case 4:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    FinalScore.text = ScoringSystem.TotalScore.ToString();
                else
                {
                    Score = (int) (ScoringSystem.TotalScore * 0.8f);
                    FinalScore.text = (Score - ScoringSystem.TotalScore).ToString();
                }

                AudioAssistant.Main.Shot("WheelResult", 1);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = false;
                break;
            case 5:
                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    FinalScore.text = ScoringSystem.TotalScore.ToString();
                else
                {
                    Score = (int) (ScoringSystem.TotalScore * 0.7f);
                    FinalScore.text = (Score - ScoringSystem.TotalScore).ToString();
                }

                AudioAssistant.Main.Shot("WheelResult", 1);
                PowerupHolder.SetActive(false);
                CustomUnitySingleton<Main>.Instance.WheelBonus = false;
                break;
            // Powerup slots leave Score unchanged, label the result 1x or 2x, and grant the item
            // at Power2's Position (Power1's for slot 7).
            case 6:
                AudioAssistant.Main.Shot("WheelResult", 0);
                CustomUnitySingleton<Main>.Instance.WheelBonus = true;

                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    FinalScore.text = "2x";
                else
                    FinalScore.text = "1x";


                ReturnPowerup(Power2.Position);
                break;
            case 7:
                AudioAssistant.Main.Shot("WheelResult", 0);
                CustomUnitySingleton<Main>.Instance.WheelBonus = true;

                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    FinalScore.text = "2x";
                else
                    FinalScore.text = "1x";

                ReturnPowerup(Power1.Position);
                break;
        }
        // Both powerup slices swap the sprite WheelValue set on enable for the one matching their
        // rolled Position.
        Power1.gameObject.GetComponent<Image>().sprite = Power1.Sprites[Power1.Position];
        Power2.gameObject.GetComponent<Image>().sprite = Power2.Sprites[Power2.Position];

        CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
    }

    public void StartSpin()
    {
        SpinButton.SetActive(false);
        ChooseForce();
        // The torque is applied once as an impulse; after that, only the Rigidbody2D settings
        // govern how the wheel slows.
        _body.AddTorque(_force, ForceMode2D.Impulse);
        PlaySpinBlur();
        _isSpinning = true;
        AudioAssistant.Main.Shot("WheelSpin");
        // StopSpin is invoked by name after 7 seconds whether or not the wheel has visibly
        // stopped, so renaming that method breaks the stop.
        Invoke("StopSpin", 7.0f);
    }

    /// <summary>
    /// Maps a powerup position to a Main counter: positions 0–4 add one item and position 5 adds
    /// coins. The holder image then shows Powerups[index].
    /// </summary>
    private void ReturnPowerup(int index)
    {
        switch (index)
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
            case 5:

                // CoinsReward is 1 or 2 and is drawn only when it is zero. A DoubleUp rerun
                // therefore adds the same amount again and labels it doubled; for example, 2 coins
                // become 4 in total and the label shows 4x.
                if (CustomUnitySingleton<Main>.Instance.CoinsReward == 0)
                    CustomUnitySingleton<Main>.Instance.CoinsReward = Random.Range(1, 3);

                CustomUnitySingleton<Main>.Instance.TotalCoins += CustomUnitySingleton<Main>.Instance.CoinsReward;

                if (CustomUnitySingleton<Main>.Instance.VideoWatched)
                    FinalScore.text = 2 * CustomUnitySingleton<Main>.Instance.CoinsReward + "x";
                else
                    FinalScore.text = CustomUnitySingleton<Main>.Instance.CoinsReward + "x";

                break;
        }

        PowerupHolder.SetActive(true);
        PowerupHolder.GetComponent<Image>().sprite = Powerups[index];
    }

    private void PlaySpinBlur()
    {
        gameObject.transform.parent.gameObject.GetComponent<Animator>().Play("WheelSpin");
    }

    public delegate void WheelEvents();
}
