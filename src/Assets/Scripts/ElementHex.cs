/*
 * Drives one hexagonal tile of a minesweeper-style board: it turns TouchScript taps, double taps
 * and long presses into reveals, chording, flags and coin collection. Each gesture handler first
 * checks the shared game state on Main.Instance (click lock, collect phase, game mode, active
 * powerup) and then calls into HexaGrid.Grid for board-wide work such as flood fill, mine counts
 * and ending the game. The tile's own state is kept in boolean fields that OnDisable clears so the
 * object can be enabled again as a fresh tile. Double tap is switched on only once a tile has been
 * revealed, and powerup effects run as coroutines that reveal neighbouring tiles in timed waves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Tile component; its grid position in Index must match its slot in HexaGrid.Grid.Elements,
/// because every neighbour lookup uses Index as the array coordinates.
/// </summary>
public class ElementHex : MonoBehaviour
{
    /// <summary>
    /// Per-tile state flags; all but Disabled are cleared in OnDisable, and Disabled is cleared in
    /// OnEnable.
    /// </summary>
    internal bool Mine = false, Flag = false, Collected = false;
    public bool Rock = false;
    internal bool Chest = false;
    internal bool Artifact = false;
    internal bool Empty = false;
    internal bool Disabled = false; //if is a rock or deleted
    /// <summary>
    /// PressedTextures is indexed with the same random number as BasicTiles, so both arrays need at
    /// least as many entries, in matching order.
    /// </summary>
    public Sprite[] EmptyTextures, PressedTextures;
    public Sprite MineTexture;
    public Sprite DefaultTexture;
    public Sprite[] RockTexture;
    public Sprite ChestTexture, ArtifactTexture;
    public GameObject Coin;
    public Sprite[] BasicTiles;
    internal bool Clicked;
    public GameObject FlagGameObject;
    /// <summary>
    /// Column and row of this tile, stored as floats and cast to int at every use.
    /// </summary>
    internal Vector2 Index;
    internal TapGesture OneClick = null, TwoClicks = null;
    internal LongPressGesture HoldClick;
    /// <summary>
    /// Random BasicTiles index chosen in OnEnable, reused by PressTile to show the matching pressed
    /// sprite.
    /// </summary>
    private int _defaultTextureNr;
    public GameObject ExplosionDeath, ExplosionDefuse;


    //Event to update scores
    public static event UiEvent UpdateUI;

    public delegate void UiEvent();

    private void OnEnable()
    {
        // Each activation picks a new random look, so the same object can show different base
        // tiles across rounds.
        _defaultTextureNr = Random.Range(0, BasicTiles.Length);
        DefaultTexture = BasicTiles[_defaultTextureNr];
        GetComponent<SpriteRenderer>().sprite = DefaultTexture;
        GetComponent<Animator>().enabled = false;

        // Subscribes the gestures again because OnDisable unsubscribed them.
        EnableTapEvents();
        Disabled = false;
        ExplosionDeath.SetActive(false);
    }

    /// <summary>
    /// Returns the tile to a neutral state so it can be reused; flags set during play would
    /// otherwise survive into the next board.
    /// </summary>
    private void OnDisable()
    {
        DisableTapEvent();
        Mine = false;
        Flag = false;
        Collected = false;
        Rock = false;
        Artifact = false;
        Chest = false;
        Empty = false;
        Clicked = false;
        FlagGameObject.SetActive(false);
        ExplosionDeath.SetActive(false);
    }

    /// <summary>
    /// Unsubscribes the handler from every TapGesture, the double-tap one included, then resets to
    /// single-tap mode so a later EnableDoubleTap subscribes exactly once.
    /// </summary>
    public void DisableTapEvent()
    {
        foreach (var t in GetComponents<TapGesture>())
        {
            t.Tapped -= tappedHandler;
        }

        HoldClick.StateChanged -= longPressStateChangedHandler;

        EnableSingleTap();
    }

    /// <summary>
    /// Sorts the attached TapGestures by tap count: the one-tap gesture becomes OneClick, any other
    /// becomes TwoClicks and starts disabled until the tile is revealed.
    /// </summary>
    public void EnableTapEvents()
    {
        foreach (var t in GetComponents<TapGesture>())
        {
            if (t.NumberOfTapsRequired == 1)
            {
                OneClick = t;

                // Removing before adding keeps one subscription even when this runs repeatedly,
                // for example on each OnEnable or at the end of the radar animation.
                OneClick.Tapped -= tappedHandler;
                OneClick.Tapped += tappedHandler;
            }
            else
            {
                TwoClicks = t;
                TwoClicks.enabled = false;
            }
        }

        // Requires a LongPressGesture on the same object; a missing one makes HoldClick null and
        // the next line throws.
        HoldClick = GetComponent<LongPressGesture>();

        HoldClick.StateChanged -= longPressStateChangedHandler;
        HoldClick.StateChanged += longPressStateChangedHandler;
        EnableSingleTap();
    }

    /// <summary>
    /// Shared handler for both tap gestures; the sender's NumberOfTapsRequired decides whether the
    /// tap is treated as single or double.
    /// </summary>
    private void tappedHandler(object sender, EventArgs eventArgs)
    {
        var tap = sender as TapGesture;

        if (!Main.Instance.CanClick)
            return;

        // Ignores taps that land on a UI element drawn over the board.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        switch (tap.NumberOfTapsRequired)
        {
            case 1:
                SingleTap();
                break;
            case 2:
                DoubleTap();
                break;
        }
    }

    /// <summary>
    /// Marks the tile as removed from play: it no longer answers taps and draws nothing.
    /// </summary>
    public void DisableElement()
    {
        Disabled = true;
        DisableTapEvent();
        GetComponent<SpriteRenderer>().sprite = null;
    }

    /// <summary>
    /// Resolves a single tap in a fixed priority order: chest, rock, collect phase, flag, the
    /// powerups, flag mode, first-click protection, then mine or safe reveal.
    /// </summary>
    private void SingleTap()
    {
        // Stops a pending ReleaseTile from PressTile, which would otherwise cover the sprite this
        // tap is about to set.
        CancelInvoke("ReleaseTile");
        if (EventSystem.current.IsPointerOverGameObject()) return;

        // A chest ends play at once: mines are shown, the collect phase starts and any active
        // powerup is cancelled. Execution then carries on through the checks below.
        if (Chest)
        {
            HexaGrid.Grid.UncoverMines();
            HexaGrid.Grid.CollectPhase();
            AudioAssistant.Main.Shot("ClickTileChestReveal");
            Main.Instance.DisablePowerups();
            Main.Instance.PowerupActive = false;
        }

        if (Rock)
            return;

        // During the collect phase each tile pays one coin and 1000 points only once; Collected
        // blocks repeats. Once CoinsCollected equals BombsNumber, the phase is ended early.
        if (Main.Instance.CollectPhase)
        {
            if (Collected)
                return;
            Collected = true;
            Coin.GetComponent<Coin>().CoinCollect();
            Main.Instance.IncrementCoins();
            ScoringSystem.TotalScore += 1000;
            UIManager.UpdateScore();
            AudioAssistant.Main.Shot("ClickTileStardust");
            if (Main.Instance.CoinsCollected == Main.Instance.BombsNumber)
                Main.Instance.EndCollectPhaseFaster();
            return;
        }

        if (Flag)
            return;

        // Radar, Square, Horizontal and Vertical are checked in this order, so only the first
        // active one is applied per tap.
        if (Main.Instance.Radar)
        {
            Main.Instance.PowerupActive = false;
            Main.Instance.DisableRadar();
            HexaGrid.Grid.Show9((int) Index.x, (int) Index.y);
            AudioAssistant.Main.Shot("ClickTileRadar");
            return;
        }

        if (Main.Instance.Square)
        {
            StartCoroutine(PowerupSquare());
            return;
        }

        if (Main.Instance.Horizontal)
        {
            StartCoroutine(PowerupHorizontal());
            return;
        }

        if (Main.Instance.Vertical)
        {
            StartCoroutine(PowerupVertical());
            return;
        }

        // In flag mode tiles are not revealed by tapping; play happens through AddFlag.
        if (Main.Instance.GameModeFlags && !Main.Instance.CollectPhase)
            return;

        // First-click protection: if the very first tap hits a mine, the grid moves that mine
        // elsewhere and this tile is cleared before the mine check below.
        if (Main.Instance.FirstClick)
        {
            Main.Instance.FirstClick = false;
            if (Mine)
            {
                HexaGrid.Grid.ReasignMine();
                Mine = false;
            }
        }

        if (Mine)
        {
            // Reveal mode spends a life instead of dying while more than one is left; with 3 lives
            // the first two mine hits cost a life and the third ends the game. The mine is shown
            // and the tile stops taking taps.
            if (Main.Instance.GameModeReveal && Main.Instance.CurrentLives > 1)
            {
                Main.Instance.CurrentLives--;
                UpdateUI();
                LoadTexture(0);
                DisableTapEvent();
                return;
            }

            // A shield absorbs the hit: it is used up and the mine gets a flag instead of
            // exploding.
            if (Main.Instance.Shield)
            {
                Main.Instance.DisableShield();
                FlagGO();
                return;
            }

            GGDie();
            HexaGrid.Grid.EndGame();
        }
        else
        {
            // A move is counted and double tap enabled only if a powerup has not already marked
            // this tile Clicked.
            if (!Clicked)
            {
                Main.Instance.MovesNumber++;
                EnableDoubleTap();
            }

            LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
            AudioAssistant.Main.Shot("ClickTileClear");
            // CurrentPoints is zeroed so that the value read after FloodFill holds only this
            // reveal's points; a new visited array sized Width by Height is passed for each call.
            HexaGrid.Grid.CurrentPoints = 0;
            HexaGrid.Grid.FloodFill((int) Index.x, (int) Index.y, new bool[HexaGrid.Grid.Width, HexaGrid.Grid.Height]);
            ScoringSystem.TotalScore += HexaGrid.Grid.CurrentPoints;
            UIManager.UpdateScore();
            // Artifact mode is excluded here because there the collect phase starts from
            // RevealArtifact.
            if (HexaGrid.Grid.IsFinished() && !Main.Instance.GameModeArtifact)
                HexaGrid.Grid.CollectPhase();
        }
    }

    /// <summary>
    /// Shows every mine on the board column by column, one every 0.05 s, so 10 mines take 0.5 s in
    /// total.
    /// </summary>
    IEnumerator DetonateMines()
    {
        var elements = HexaGrid.Grid.Elements;
        int width = elements.GetLength(0);
        int height = elements.GetLength(1);
        for (var i = 0; i < width; i++)
        {
            for (var j = 0; j < height; j++)
            {
                var elem = elements[i, j];
                if (elem.Mine)
                {
                    elem.LoadTexture(0);
                    elem.ExplosionDeath.SetActive(true);
                    AudioAssistant.Main.Shot("ExplosionBad");
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
    }
    void Die()
    {
        HexaGrid.Grid.Die();
    }
    /// <summary>
    /// Back to single-tap mode: the one-tap gesture no longer waits for a double tap to fail.
    /// </summary>
    public void EnableSingleTap()
    {
        TwoClicks.enabled = false;
        OneClick.RequireGestureToFail = null;
    }

    /// <summary>
    /// Makes the one-tap gesture wait until the double-tap gesture fails so both can coexist; the
    /// enabled check keeps the handler from being subscribed twice.
    /// </summary>
    public void EnableDoubleTap()
    {
        if (TwoClicks.enabled)
            return;
        OneClick.RequireGestureToFail = TwoClicks;
        TwoClicks.enabled = true;
        TwoClicks.Tapped += tappedHandler;
    }

    /// <summary>
    /// Chording on a revealed number: when the flags around the tile match its mine count, the
    /// neighbours are cleared; otherwise PressArround is called with the tile's position.
    /// </summary>
    private void DoubleTap()
    {
        if (Main.Instance.GameModeFlags)
            return;

        if (Main.Instance.CollectPhase)
            return;

        if (Flag)
            return;

        // A tile still showing its base sprite is covered, and covered tiles are not chorded.
        if (GetComponent<SpriteRenderer>().sprite == DefaultTexture)
            return;

        if (HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y) ==
            HexaGrid.Grid.AdjacentFlags((int) Index.x, (int) Index.y))
            HexaGrid.Grid.Clear9((int) Index.x, (int) Index.y);
        else
            HexaGrid.Grid.PressArround(Index);

        UIManager.UpdateScore();
    }

    public void ResetTexture()
    {
        GetComponent<SpriteRenderer>().sprite = DefaultTexture;
    }

    /// <summary>
    /// Counts one artifact reveal; when the count reaches ArtifactNumber the collect phase starts
    /// and the counter returns to 0 for the next round.
    /// </summary>
    public void RevealArtifact()
    {
        Main.Instance.RevealedArtifacts++;
        if (Main.Instance.RevealedArtifacts != Main.Instance.ArtifactNumber) return;
        AudioAssistant.Main.Shot("AllArtifactsRevealed");
        HexaGrid.Grid.CollectPhase();
        Main.Instance.RevealedArtifacts = 0;
    }

    /// <summary>
    /// Sets the revealed sprite in priority order chest, artifact, flag, mine, then the number
    /// sprite; adjacentCount indexes EmptyTextures, so it needs an entry for each possible count
    /// starting at 0.
    /// </summary>
    public void LoadTexture(int adjacentCount)
    {
        if (Chest)
        {
            GetComponent<SpriteRenderer>().sprite = ChestTexture;
            return;
        }

        if (Artifact)
        {
            // An artifact is counted only the first time its sprite changes and never during
            // radar, so the radar's flashing reveals do not add to RevealedArtifacts.
            if (GetComponent<SpriteRenderer>().sprite != ArtifactTexture && !Main.Instance.Radar &&
                !Main.Instance.InRadarAnim)
            {
                RevealArtifact();
                UpdateUI();
            }

            GetComponent<SpriteRenderer>().sprite = ArtifactTexture;
            return;
        }

        // A flagged tile keeps its flag image rather than being revealed.
        if (Flag)
            return;

        if (Mine)
            GetComponent<SpriteRenderer>().sprite = MineTexture;
        else
            GetComponent<SpriteRenderer>().sprite = EmptyTextures[adjacentCount];
    }

    /// <summary>
    /// Covered means the sprite is still the tile's own base sprite, so it depends on
    /// DefaultTexture being set in OnEnable.
    /// </summary>
    public bool IsCovered()
    {
        return GetComponent<SpriteRenderer>().sprite == DefaultTexture;
    }

    private void longPressStateChangedHandler(object sender, GestureStateChangeEventArgs e)
    {
        if (!Main.Instance.CanClick)
            return;
        // Flags are placed only when the long press is fully recognized, not while it is still in
        // progress.
        if (e.State == Gesture.GestureState.Recognized)
            AddFlag();
    }

    /// <summary>
    /// Toggles a flag. Unflagging undoes the counters. Flagging works only on a covered tile or one
    /// showing the mine sprite, and in flag mode it also checks the guess at once.
    /// </summary>
    public void AddFlag()
    {
        if (!Main.Instance.CanClick)
            return;
        if (Main.Instance.GameModeReveal)
            return;
        // In flag mode a shield turns a wrong flag on a safe tile into a lost shield instead of a
        // lost game.
        if (Main.Instance.Shield && Main.Instance.GameModeFlags && !Mine)
        {
            Main.Instance.DisableShield();
            return;
        }

        if (Flag)
        {
            ResetTexture();
            Flag = false;
            GetComponent<Animator>().enabled = true;
            Main.Instance.RemainingMines++;
            Main.Instance.RevealedFlags--;
            UpdateUI();
            GetComponent<Animator>().Play("DisabledFlag");
            AudioAssistant.Main.Shot("ClickTileFlag", 1);
        }
        else
        {
            if (GetComponent<SpriteRenderer>().sprite != DefaultTexture &&
                GetComponent<SpriteRenderer>().sprite != MineTexture) return;

            Flag = true;
            AudioAssistant.Main.Shot("ClickTileFlag", 0);
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("Flag");
            Main.Instance.RemainingMines--;
            UpdateUI();
            if (HexaGrid.Grid.IsFinished())
                HexaGrid.Grid.CollectPhase();

            if (!Main.Instance.GameModeFlags)
                return;

            // Flag was set just above, so this branch is taken exactly when the tile holds a mine;
            // a correct flag counts, clears around it, and after FlagNumber correct flags starts
            // the collect phase.
            if (!Flag || Mine)
            {
                Main.Instance.RevealedFlags++;
                UpdateUI();
                HexaGrid.Grid.ClearArroundFlag((int) Index.x, (int) Index.y);

                if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
                {
                    HexaGrid.Grid.CollectPhase();
                    Main.Instance.RevealedFlags = 0;
                }
            }
            else
            {
                GGDie();
                HexaGrid.Grid.EndGame();
            } 
        }
    }

    /// <summary>
    /// Plays the death sequence: mines are set off in turn and Die is delayed by BombsNumber × 0.05
    /// s plus 1 s, enough for DetonateMines to finish; 10 mines give 1.5 s.
    /// </summary>
    public void GGDie()
    {
        StartCoroutine(DetonateMines());
        ExplosionDeath.SetActive(true);
        Invoke("Die", Main.Instance.BombsNumber * 0.05f + 1f);
    }
    public void RemoveFlag()
    {
        ResetTexture();
        Flag = false;
        GetComponent<Animator>().Play("DisabledFlag", 0, -1f);
    }

    /// <summary>
    /// Puts a flag without the toggle logic, used by the shield and the powerups; the early return
    /// stops an already flagged mine from lowering RemainingMines twice.
    /// </summary>
    public void FlagGO()
    {
        if (Flag)
            return;
        AudioAssistant.Main.Shot("ClickTileFlag", 0);
        AudioAssistant.Main.Shot("Shield", 1);
        Main.Instance.RemainingMines--;
        UpdateUI();
        GetComponent<Animator>().enabled = true;
        Flag = true;
        GetComponent<Animator>().Play("IdleFlag", 0, -1f);
    }

    public void TurnRock()
    {
        // WorldNumber is counted from 1, so world 1 uses the first rock sprite.
        GetComponent<SpriteRenderer>().sprite = RockTexture[(Main.Instance.WorldNumber - 1)];
    }
    
    /// <summary>
    /// Shows the pressed version of this tile for 0.2 s; cancelling first restarts the timer when
    /// presses come quickly one after another.
    /// </summary>
    public void PressTile()
    {
       
        CancelInvoke("ReleaseTile");
        GetComponent<SpriteRenderer>().sprite = PressedTextures[_defaultTextureNr];
        Invoke("ReleaseTile", 0.2f);
    }

    public void ReleaseTile()
    {
        GetComponent<SpriteRenderer>().sprite = DefaultTexture;
    }

    #region PowerupsCode

    /// <summary>
    /// Lists the tile and its six hex neighbours in turn around it. Even and odd columns are
    /// offset, so their diagonal neighbours sit at row y−1 for even x and at y+1 for odd x; for
    /// (2,3) the list is (2,3),(2,4),(3,3),(3,2),(2,2),(1,2),(1,3).
    /// </summary>
    private List<Vector2> SpiralMatrix()
    {
        List<Vector2> spiral = new List<Vector2>();
        if (Index.x % 2 != 1)
        {
            spiral.Add(new Vector2(Index.x, Index.y));
            spiral.Add(new Vector2(Index.x, Index.y + 1));
            spiral.Add(new Vector2(Index.x + 1, Index.y));
            spiral.Add(new Vector2(Index.x + 1, Index.y - 1));
            spiral.Add(new Vector2(Index.x, Index.y - 1));
            spiral.Add(new Vector2(Index.x - 1, Index.y - 1));
            spiral.Add(new Vector2(Index.x - 1, Index.y));
        }
        else
        {
            spiral.Add(new Vector2(Index.x, Index.y));
            spiral.Add(new Vector2(Index.x, Index.y + 1));
            spiral.Add(new Vector2(Index.x + 1, Index.y + 1));
            spiral.Add(new Vector2(Index.x + 1, Index.y));
            spiral.Add(new Vector2(Index.x, Index.y - 1));
            spiral.Add(new Vector2(Index.x - 1, Index.y));
            spiral.Add(new Vector2(Index.x - 1, Index.y + 1));
        }

        return spiral;
    }


    /// <summary>
    /// Detonates the seven cells from SpiralMatrix 0.05 s apart, then lets the grid score the area
    /// through Sqare9 and adds its CurrentPoints.
    /// </summary>
    private IEnumerator PowerupSquare()
    {
        Main.Instance.PowerupActive = false;

        Main.Instance.DisableSquare();

        foreach (Vector2 elem in SpiralMatrix())
        {
            StartCoroutine(SquareDetonate((int) elem.x, (int) elem.y));
            yield return new WaitForSeconds(0.05f);
        }

        HexaGrid.Grid.Sqare9((int) Index.x, (int) Index.y);
        ScoringSystem.TotalScore += HexaGrid.Grid.CurrentPoints;
    }


    /// <summary>
    /// Reveals one cell for a powerup. Cells off the board, removed, rock or chest are skipped, and
    /// so are the two corner cells that are not hex neighbours for this column's parity.
    /// </summary>
    private IEnumerator SquareDetonate(int i, int j)
    {
        if (Main.Instance.CollectPhase)
            yield break;

        if (i < 0 || j < 0 || i >= Main.Instance.BoardLenght || j >= Main.Instance.BoardHeight)
            yield break;

        if (HexaGrid.Grid.Elements[i, j].Disabled || HexaGrid.Grid.Elements[i, j].Rock)
            yield break;

        if (((i == (int) Index.x - 1 && j == (int) Index.y - 1) ||
             (i == (int) Index.x + 1 && j == (int) Index.y - 1)) && (int) Index.x % 2 == 1)
            yield break;

        if (((i == (int) Index.x + 1 && j == (int) Index.y + 1) ||
             (i == (int) Index.x - 1 && j == (int) Index.y + 1)) && (int) Index.x % 2 != 1)
            yield break;

        if (HexaGrid.Grid.Elements[i, j].Chest)
            yield break;

        HexaGrid.Grid.Elements[i, j].LoadTexture(HexaGrid.Grid.AdjacentMines(i, j));

        // Each revealed cell scores 100 plus 100 per adjacent mine, so a cell with 3 adjacent
        // mines adds 400.
        ScoringSystem.TotalScore += HexaGrid.Grid.AdjacentMines(i, j) * 100 + 100;

        // The defuse effect plays only the first time a cell is opened this way; Clicked then
        // blocks repeats and stops SingleTap counting it as a move.
        if (!HexaGrid.Grid.Elements[i, j].Clicked)
            HexaGrid.Grid.Elements[i, j].ExplosionDefuse.SetActive(true);
        HexaGrid.Grid.Elements[i, j].Clicked = true;
        if (HexaGrid.Grid.AdjacentMines(i, j) != 0)
            HexaGrid.Grid.Elements[i, j].EnableDoubleTap();
        AudioAssistant.Main.Shot("ExplosionGood");

        // A mine found by a powerup is flagged and not set off; the flag state read before FlagGO
        // shows whether it was already flagged.
        if (!HexaGrid.Grid.Elements[i, j].Mine)
            yield break;

        bool flagged = HexaGrid.Grid.Elements[i, j].Flag;
        HexaGrid.Grid.Elements[i, j].FlagGO();
        HexaGrid.Grid.Elements[i, j].ResetTexture();

        // In flag mode, a mine flagged here counts toward FlagNumber only if it was not flagged
        // before.
        if (!Main.Instance.GameModeFlags || flagged)
            yield break;

        Main.Instance.RevealedFlags++;

        if (Main.Instance.RevealedFlags != Main.Instance.FlagNumber)
            yield break;

        HexaGrid.Grid.CollectPhase();

        Main.Instance.RevealedFlags = 0;
    }


    /// <summary>
    /// Sweeps the row outwards from the tile in five waves 0.075 s apart, reaching four columns
    /// either side; for x=5 the waves are 5, then 6 and 4, then 7 and 3, up to 9 and 1.
    /// </summary>
    private IEnumerator PowerupHorizontal()
    {
        Main.Instance.PowerupActive = false;
        Main.Instance.DisableHorizontal();


        for (int i = (int) Index.x; i <= (int) Index.x + 4; i++)
        {
            StartCoroutine(HorizontalDetonator(i));
            if (i != (int) Index.x)
                StartCoroutine(HorizontalDetonator(2 * (int) Index.x - i));
            yield return new WaitForSeconds(0.075f);
        }

        HexaGrid.Grid.HorizontalLine((int) Index.x, (int) Index.y);
        ScoringSystem.TotalScore += HexaGrid.Grid.CurrentPoints;
    }

    /// <summary>
    /// Same per-cell reveal as SquareDetonate, applied to column i of this tile's row; columns
    /// outside the board are ignored.
    /// </summary>
    private IEnumerator HorizontalDetonator(int i)
    {
        if (Main.Instance.CollectPhase)
            yield break;

        if (i < 0 || i >= Main.Instance.BoardLenght)
            yield break;

        if (HexaGrid.Grid.Elements[i, (int) Index.y].Disabled || HexaGrid.Grid.Elements[i, (int) Index.y].Rock)
            yield break;

        if (HexaGrid.Grid.Elements[i, (int) Index.y].Chest)
            yield break;

        HexaGrid.Grid.Elements[i, (int) Index.y].LoadTexture(HexaGrid.Grid.AdjacentMines(i, (int) Index.y));

        ScoringSystem.TotalScore += HexaGrid.Grid.AdjacentMines(i, (int) Index.y) * 100 + 100;

        if (!HexaGrid.Grid.Elements[i, (int) Index.y].Clicked)
            HexaGrid.Grid.Elements[i, (int) Index.y].ExplosionDefuse.SetActive(true);
        HexaGrid.Grid.Elements[i, (int) Index.y].Clicked = true;
        if (HexaGrid.Grid.AdjacentMines(i, (int) Index.y) != 0)
            HexaGrid.Grid.Elements[i, (int) Index.y].EnableDoubleTap();
        AudioAssistant.Main.Shot("ExplosionGood");

        if (!HexaGrid.Grid.Elements[i, (int) Index.y].Mine)
            yield break;

        bool flagged = HexaGrid.Grid.Elements[i, (int) Index.y].Flag;
        HexaGrid.Grid.Elements[i, (int) Index.y].FlagGO();
        HexaGrid.Grid.Elements[i, (int) Index.y].ResetTexture();

        if (!Main.Instance.GameModeFlags || flagged)
            yield break;

        Main.Instance.RevealedFlags++;

        if (Main.Instance.RevealedFlags != Main.Instance.FlagNumber)
            yield break;

        HexaGrid.Grid.CollectPhase();

        Main.Instance.RevealedFlags = 0;
    }

    /// <summary>
    /// Same outward sweep as the horizontal powerup, along this tile's column: rows y−4 to y+4 in
    /// five waves.
    /// </summary>
    private IEnumerator PowerupVertical()
    {
        Main.Instance.PowerupActive = false;
        Main.Instance.DisableVertical();


        for (int i = (int) Index.y; i <= (int) Index.y + 4; i++)
        {
            StartCoroutine(VerticalDetonator(i));
            if (i != (int) Index.y)
                StartCoroutine(VerticalDetonator(2 * (int) Index.y - i));
            yield return new WaitForSeconds(0.075f);
        }

        HexaGrid.Grid.VerticalLine((int) Index.x, (int) Index.y);
        ScoringSystem.TotalScore += HexaGrid.Grid.CurrentPoints;
    }

    /// <summary>
    /// Same per-cell reveal as HorizontalDetonator, applied to row i of this tile's column; rows
    /// outside the board are ignored.
    /// </summary>
    private IEnumerator VerticalDetonator(int i)
    {
        if (Main.Instance.CollectPhase)
            yield break;

        if (i < 0 || i >= Main.Instance.BoardHeight)
            yield break;

        if (HexaGrid.Grid.Elements[(int) Index.x, i].Disabled || HexaGrid.Grid.Elements[(int) Index.x, i].Rock)
            yield break;

        if (HexaGrid.Grid.Elements[(int) Index.x, i].Chest)
            yield break;

        HexaGrid.Grid.Elements[(int) Index.x, i].LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, i));

        ScoringSystem.TotalScore += HexaGrid.Grid.AdjacentMines((int) Index.x, i) * 100 + 100;

        if (!HexaGrid.Grid.Elements[(int) Index.x, i].Clicked)
            HexaGrid.Grid.Elements[(int) Index.x, i].ExplosionDefuse.SetActive(true);
        HexaGrid.Grid.Elements[(int) Index.x, i].Clicked = true;
        if (HexaGrid.Grid.AdjacentMines((int) Index.x, i) != 0)
            HexaGrid.Grid.Elements[(int) Index.x, i].EnableDoubleTap();
        AudioAssistant.Main.Shot("ExplosionGood");

        if (!HexaGrid.Grid.Elements[(int) Index.x, i].Mine)
            yield break;

        bool flagged = HexaGrid.Grid.Elements[(int) Index.x, i].Flag;
        HexaGrid.Grid.Elements[(int) Index.x, i].FlagGO();
        HexaGrid.Grid.Elements[(int) Index.x, i].ResetTexture();

        if (!Main.Instance.GameModeFlags || flagged)
            yield break;

        Main.Instance.RevealedFlags++;

        if (Main.Instance.RevealedFlags != Main.Instance.FlagNumber)
            yield break;

        HexaGrid.Grid.CollectPhase();

        Main.Instance.RevealedFlags = 0;
    }

    public void Unreveal()
    {
        StartCoroutine(RadarPowerup());
    }

    /// <summary>
    /// Flashes the revealed face with shrinking display times (1.5, 0.75, 0.33, 0.16, 0.08, 0.04 s)
    /// and ends covered. InRadarAnim stays true throughout so LoadTexture does not count artifacts,
    /// and the tap handlers are subscribed again at the end.
    /// </summary>
    private IEnumerator RadarPowerup()
    {
        Main.Instance.InRadarAnim = true;
        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(1.5f);
        ResetTexture();
        yield return new WaitForSeconds(0.1f);

        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(0.75f);
        ResetTexture();
        yield return new WaitForSeconds(0.1f);

        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(0.33f);
        ResetTexture();
        yield return new WaitForSeconds(0.1f);

        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(0.16f);
        ResetTexture();
        yield return new WaitForSeconds(0.05f);

        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(0.08f);
        ResetTexture();
        yield return new WaitForSeconds(0.02f);

        LoadTexture(HexaGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
        yield return new WaitForSeconds(0.04f);
        ResetTexture();

        Main.Instance.InRadarAnim = false;
        EnableTapEvents();
    }

    #endregion

}
