/*
 * Runs one tile of a minesweeper board whose cells are rhombus or octagon shaped, chosen by
 * isRomb. TouchScript gestures arrive in tappedHandler and longPressStateChangedHandler, which
 * route to SingleTap, DoubleTap and AddFlag. These read and change game state on Main.Instance and
 * hand board-wide work (flood fill, mine counts, collect phase, end game) to RombGrid.Grid. A
 * tile's visible state is its SpriteRenderer sprite, and IsCovered, DoubleTap and AddFlag compare
 * that sprite with the covered or mine textures to tell whether the tile is still hidden. Powerups
 * run as coroutines that reveal tiles around Index with short delays between steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TouchScript.Gestures;

public class ElementRomb : MonoBehaviour
{
    #region Variables
    //Shortcuts to Eventhandlers
    public delegate void UiEventRomb();
    /// <summary>
    /// Static, so one event serves every tile; raised after lives, remaining mines, flag or
    /// artifact counters change so listeners can refresh the display.
    /// </summary>
    public static event UiEventRomb UpdateUI;

    //Tile states
    public bool Mine;
    internal bool Flag;
    internal bool Collected;
    public bool Rock;
    /// <summary>
    /// Selects the rhombus sprite set, collider and neighbour layout; when false the octagon
    /// variants are used.
    /// </summary>
    internal bool isRomb;
    internal bool Chest;
    internal bool Artifact;
    /// <summary>
    /// TilesAroundRadar skips tiles marked Empty.
    /// </summary>
    internal bool Empty;
    /// <summary>
    /// Set by DisableElement; the powerup detonators skip disabled tiles.
    /// </summary>
    internal bool Disabled;

    /// <summary>
    /// Indexed by adjacent mine count in LoadTexture, so it needs an entry for every count
    /// AdjacentMines can return.
    /// </summary>
    public Sprite[] EmptyTextures;					//Description texture list
    public Sprite[] EmptyTexturesRomb;			//Description texture list Romb Tiles
    /// <summary>
    /// Indexed with _defaultTextureNr in PressTile, so it must be at least as long as BasicTiles;
    /// the Romb list likewise matches BasicTilesRomb.
    /// </summary>
    public Sprite[] PressedTextures; //Pressed texture list
    public Sprite[] PressedTexturesRomb; //Pressed texture list Romb Tiles
    public Sprite MineTexture;							//Mine Texture
    public Sprite MineTextureRomb;							//Mine Texture Romb Tiles
    /// <summary>
    /// Overwritten in OnEnable with a random BasicTiles entry; the covered checks compare the
    /// current sprite against it.
    /// </summary>
    public Sprite DefaultTexture;				    //Covered Texture
    public Sprite DefaultTextureRomb;				    //Covered Texture Romb Tiles
    public Sprite RockTexture;					    //Rock Texture
    public Sprite ChestTexture;						//Chest Texture
    public Sprite ChestTextureRomb;						//Chest Texture Romb Tiles
    public Sprite ArtifactTexture;				  //Artifact Texture
    public Sprite ArtifactTextureRomb;				  //Artifact Texture Romb Tiles

	public GameObject Coin;									//Goldcoin
	public Sprite[] BasicTiles;							//Random tiles list
	public Sprite[] BasicTilesRomb;							//Random tiles list Romb Tiles
/// <summary>
/// Set when a powerup detonates the tile; the detonators use it to play the defuse effect only
/// once, and SingleTap counts a move only while it is false.
/// </summary>
public bool Clicked;										//Updates Clicked State

public GameObject FlagGameObject;						//Flag GameObject

/// <summary>
/// Grid coordinates stored as floats and cast to int wherever the grid is indexed.
/// </summary>
public Vector2 Index;										//Position in Grid

internal TapGesture OneClick;							//Single Tap event

internal TapGesture TwoClicks;							//Double Tap event

internal  LongPressGesture HoldClick;					//Hold Click event
	    public PolygonCollider2D RombCollider;
    	public PolygonCollider2D OctogonCollider;
	/// <summary>
	/// Index of the chosen covered sprite, reused by PressTile to show the matching pressed sprite.
	/// </summary>
	int _defaultTextureNr;
    public GameObject ExplosionDeath;
    public GameObject ExplosionDefuse;

    #endregion

    #region EventListeners

    void OnEnable()
    {
		// Random.Range with ints excludes the upper bound, so with 4 sprites the index is 0 to 3.
		_defaultTextureNr = isRomb ? Random.Range(0, BasicTilesRomb.Length) : Random.Range(0, BasicTiles.Length);
		DefaultTexture = isRomb ? BasicTilesRomb[_defaultTextureNr] :BasicTiles[_defaultTextureNr];
		GetComponent<SpriteRenderer>().sprite =isRomb ? DefaultTextureRomb : DefaultTexture;
		// The Animator stays off until a flag animation is needed; AddFlag and FlagGO switch it
		// on.
		GetComponent<Animator>().enabled = false;
		EnableTapEvents();
		Disabled = false;
        ExplosionDeath.SetActive(false);
	}

	/// <summary>
	/// Clears the tile flags so the object starts fresh when enabled again; Disabled is reset in
	/// OnEnable instead.
	/// </summary>
	void OnDisable()
	{
		isRomb = false;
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
	/// Enables exactly one of the two colliders, matching the tile shape, so taps register on the
	/// right outline.
	/// </summary>
	public void SwitchCollider()
	{
    	if (isRomb)
		{
			RombCollider.enabled=true;
			OctogonCollider.enabled=false;
		}
		else
		{
			RombCollider.enabled=false;
			OctogonCollider.enabled=true;
		}
	}
	/// <summary>
	/// Unhooks tappedHandler from every TapGesture and the long-press handler. HoldClick is
	/// assigned in EnableTapEvents, so that must have run first.
	/// </summary>
	public void DisableTapEvent()
	{
		foreach (var tap in GetComponents <TapGesture> ())
		{

			tap.Tapped -= tappedHandler;
		}

		HoldClick.StateChanged -= longPressStateChangedHandler;
	}
	public void EnableTapEvents()
	{
		// Sorts TapGesture components by NumberOfTapsRequired: the one-tap gesture becomes
		// OneClick, any other becomes TwoClicks and starts disabled. Removing before adding keeps
		// the handler from being attached twice, since ResetTexture and RadarPowerup call this
		// again.
		foreach (var tap in GetComponents <TapGesture> ())
		{
			if (tap.NumberOfTapsRequired == 1)
			{
				OneClick = tap;
				OneClick.Tapped -= tappedHandler;
				OneClick.Tapped += tappedHandler;
			}
			else
			{
				TwoClicks = tap;
				TwoClicks.enabled = false;
			}
		}

		HoldClick = GetComponent <LongPressGesture> ();
		HoldClick.StateChanged -= longPressStateChangedHandler;
		HoldClick.StateChanged += longPressStateChangedHandler;
		// Returns the tile to single-tap mode so a re-enabled tile does not wait for a possible
		// second tap.
		EnableSingleTap ();
	}

	void tappedHandler(object sender, System.EventArgs eventArgs)
	{
		TapGesture gesture = sender as TapGesture;
		// Taps over UI elements, or while Main blocks input, are ignored.
		if (EventSystem.current.IsPointerOverGameObject())
            return;

		if (!Main.Instance.CanClick)
			return;

		// The sending gesture's tap count picks the action; any other count does nothing.
		switch (gesture.NumberOfTapsRequired)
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
	/// Marks the tile disabled, drops its gesture handlers and clears the sprite so nothing is
	/// drawn.
	/// </summary>
	public void DisableElement()
	{
		Disabled = true;
		DisableTapEvent();
		GetComponent<SpriteRenderer>().sprite = null;
	}
	#endregion

	#region Single and Double Tap Action

	/// <summary>
	/// With TwoClicks off and no failure requirement, a single tap fires at once.
	/// </summary>
	public void EnableSingleTap()
	{
		TwoClicks.enabled = false;
		OneClick.RequireGestureToFail = null;
	}

	/// <summary>
	/// Makes OneClick wait for TwoClicks to fail, so a double tap is not also read as a single tap.
	/// Called once a tile is revealed; the early return keeps repeated calls from rewiring it.
	/// </summary>
	public void EnableDoubleTap()
	{
		if (TwoClicks.enabled)
			return;
		OneClick.RequireGestureToFail = TwoClicks;
		TwoClicks.enabled = true;
		TwoClicks.Tapped -= tappedHandler;
		TwoClicks.Tapped += tappedHandler;
	}

	/// <summary>
	/// Checks run in priority order: chest, rock, collect phase, flag, the four powerups, flags
	/// mode, first click, then mine or safe reveal.
	/// </summary>
	void SingleTap()
	{
		// Stops a pending ReleaseTile from PressTile so it cannot later put the covered sprite
		// back over the revealed one.
		CancelInvoke("ReleaseTile");

		// There is no return in this branch, so execution goes on to the checks below after the
		// chest is handled.
		if (Chest)
		{
            RombGrid.Grid.UncoverMines();
			RombGrid.Grid.CollectPhase();
            AudioAssistant.Main.Shot("ClickTileChestReveal");
			Main.Instance.DisablePowerups();
			Main.Instance.PowerupActive = false;
		}
		if (Rock)
			return;
		
		// Each tile pays out once in the collect phase: Collected blocks repeat taps, and each
		// payout adds a coin and 1000 points.
		if (Main.Instance.CollectPhase)
		{
			if (Collected)
				return;
			
			Collected = true;
			Coin.GetComponent<Coin>().CoinCollect();
			Main.Instance.IncrementCoins();
			ScoringSystem.TotalScore+=1000;
			UIManager.UpdateScore();
            AudioAssistant.Main.Shot("ClickTileStardust");
			return;
		}
		if (Flag)
			return;
		
		// The radar is consumed on use, and this tile's coordinates go to RombGrid.Grid.Show9.
		if (Main.Instance.Radar)
		{
			Main.Instance.PowerupActive = false;
			Main.Instance.DisableRadar();
			RombGrid.Grid.Show9((int) Index.x, (int) Index.y);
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

		if (Main.Instance.GameModeFlags && !Main.Instance.CollectPhase)
			return;
		// On the first tap of a game a mine here is handed to ReasignMine and Mine is cleared, so
		// the first tap never hits a mine.
		if (Main.Instance.FirstClick)
		{
			Main.Instance.FirstClick = false;
			if (Mine)
			{
				RombGrid.Grid.ReasignMine();
				Mine = false;
			}

		}
		if (Mine)
		{
			// In reveal mode with more than one life a mine only costs a life: with 3 lives it
			// drops to 2, the mine sprite shows and the tile stops taking taps. With 1 life this
			// check fails and the game ends below.
			if (Main.Instance.GameModeReveal && Main.Instance.CurrentLives > 1 )
			{
				Main.Instance.CurrentLives--;
				UpdateUI();
				LoadTexture(0);
				DisableTapEvent();
				return;
			}
			// A shield absorbs the hit by flagging the mine instead.
			if (Main.Instance.Shield)
			{
				Main.Instance.DisableShield();
                FlagGO();
				return;
			}
            RombGrid.Grid.EndGame();
            GGDie();
		}
		else
		{
			// A move is counted and double tap enabled only on the first reveal of this tile.
			if (!Clicked)
			{
				EnableDoubleTap();
				Main.Instance.MovesNumber++;
			}
            AudioAssistant.Main.Shot("ClickTileClear");
			// CurrentPoints is zeroed first so only this flood fill's points reach the score; the
			// visited array is fresh, sized Width by Height.
			LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
			RombGrid.Grid.CurrentPoints = 0;
			RombGrid.Grid.FloodFill((int) Index.x, (int) Index.y, new bool[RombGrid.Grid.Width,RombGrid.Grid.Height]);
			ScoringSystem.TotalScore += RombGrid.Grid.CurrentPoints;
			UIManager.UpdateScore();
			// In artifact mode clearing the board does not start the collect phase; RevealArtifact
			// does that once all artifacts are found.
			if (!RombGrid.Grid.IsFinished() || Main.Instance.GameModeArtifact)
				return;
            
            RombGrid.Grid.CollectPhase();
            
		}
	}

	/// <summary>
	/// Walks the whole Elements array and shows each mine with its explosion, 0.05 s apart, so 10
	/// mines take 0.5 s.
	/// </summary>
	IEnumerator DetonateMines()
	{
		ElementRomb[,] elements = RombGrid.Grid.Elements;
		int elementsX = elements.GetLength(0);
		int elementsY = elements.GetLength(1);
		for (int i = 0; i < elementsX; i++)
		{
			for (int j = 0; j < elementsY; j++)
			{
				ElementRomb elem = elements[i,j];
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
    /// <summary>
    /// Invoked by name from GGDie, so renaming it breaks the call.
    /// </summary>
    void Die()
    {
        RombGrid.Grid.Die();
    }
	/// <summary>
	/// Rejects flags mode, the collect phase, flagged tiles and covered tiles. If a revealed 2 has
	/// exactly 2 flagged neighbours, Clear9 opens the surroundings; otherwise PressArround is
	/// called with Index.
	/// </summary>
	void DoubleTap()
	{
		if (Main.Instance.GameModeFlags)
			return;
		if (Main.Instance.CollectPhase)
			return;
		if (Flag)
			return;
		if (GetComponent<SpriteRenderer>().sprite == DefaultTexture || GetComponent<SpriteRenderer>().sprite == DefaultTextureRomb)
			return;
		if (RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y) == RombGrid.Grid.AdjacentFlags((int) Index.x, (int) Index.y))
			RombGrid.Grid.Clear9((int) Index.x, (int) Index.y);
		else
			RombGrid.Grid.PressArround(Index);
		
		UIManager.UpdateScore();
	}

	/// <summary>
	/// Scans x-2..x+2 by y-1..y+1, up to 15 cells clipped to the grid. Rhombus tiles drop (x±1,
	/// y-1) and octagons drop (x±1, y+1); duplicates, Empty tiles and cells whose stored Index
	/// differs from their position are skipped. For a rhombus at (5,3), (4,2) and (6,2) are left
	/// out.
	/// </summary>
	public List<ElementRomb> TilesAroundRadar()
	{
		List <ElementRomb> Tiles = new List <ElementRomb>();
		for (int i = (int) Index.x - 2; i <= (int) Index.x + 2; i++)
		{
			for (int j = (int) Index.y - 1; j <= (int) Index.y + 1; j++)
			{
				if (i >= RombGrid.Grid.Width || i < 0 || j >= RombGrid.Grid.Height || j < 0)
					continue;
				if (isRomb && ((i == Index.x - 1 || i == Index.x + 1) && j == Index.y - 1))
					continue;
				if (!isRomb && ((i == Index.x - 1 || i == Index.x + 1) && j == Index.y + 1))
					continue;
				if (Tiles.Contains(RombGrid.Grid.Elements[i,j]))
					continue;
				if (RombGrid.Grid.Elements[i, j].Empty)
					continue;
				if (RombGrid.Grid.Elements[i, j].Index.x != i || RombGrid.Grid.Elements[i, j].Index.y != j)
					continue;

				Tiles.Add(RombGrid.Grid.Elements[i,j]);
			}
		}
		return Tiles;

	}

	/// <summary>
	/// Rhombus tiles get up to 4 neighbours at x±1 on rows y and y+1. Octagon tiles include the
	/// tile itself at (x,y) plus up to 8 other cells.
	/// </summary>
	public List<ElementRomb> TilesArround()
	{
		List <ElementRomb> Tiles = new List <ElementRomb>();
		if (isRomb)
		{
			if (Index.x > 0)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x - 1, (int) Index.y]);
			
			if (Index.y + 1 < RombGrid.Grid.Height && Index.x > 0)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x - 1, (int) Index.y + 1]);
			
			
			if (Index.x + 1 < RombGrid.Grid.Width)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x + 1, (int) Index.y]);
			
			
			if (Index.x + 1 < RombGrid.Grid.Width && Index.y + 1 < RombGrid.Grid.Height)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x + 1, (int) Index.y + 1]);
		}
		else
		{
			Tiles.Add(RombGrid.Grid.Elements[(int) Index.x, (int) Index.y]);
			
			// Octagon tiles on the last row leave out (x±1, y).
			if (Index.x > 0 && Index.y != RombGrid.Grid.Height - 1)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x - 1, (int) Index.y]);
			
			if (Index.x > 1)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x - 2, (int) Index.y]);
			
			
			if (Index.y + 1 < RombGrid.Grid.Height)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x, (int) Index.y + 1]);
			
			
			if (Index.x + 1 < RombGrid.Grid.Width && Index.y != RombGrid.Grid.Height - 1)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x + 1, (int) Index.y]);
			
			if (Index.x + 2 < RombGrid.Grid.Width)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x + 2, (int) Index.y]);
			
			
			if (Index.x + 1 < RombGrid.Grid.Width && Index.y > 0)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x + 1, (int) Index.y - 1]);
			
			if (Index.x > 0 && Index.y > 0)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x - 1, (int) Index.y - 1]);
			
			if (Index.y > 0)
				Tiles.Add(RombGrid.Grid.Elements[(int) Index.x, (int) Index.y - 1]);
		}
		return Tiles;
	}

	/// <summary>
	/// Ordered cell list for the Square powerup, 5 entries for rhombus and 9 for octagon; entries
	/// may fall outside the grid, and SquareDetonate rejects those.
	/// </summary>
	List <Vector2> SpiralMatrix()
	{
		List <Vector2> returnList = new List <Vector2>();
		if (isRomb)
		{
			returnList.Add(new Vector2(Index.x, Index.y));
			returnList.Add(new Vector2(Index.x + 1, Index.y + 1));
			returnList.Add(new Vector2(Index.x + 1, Index.y));
			returnList.Add(new Vector2(Index.x - 1, Index.y));
			returnList.Add(new Vector2(Index.x - 1, Index.y+1));
		}
		else
		{
			returnList.Add(new Vector2(Index.x, Index.y));
			returnList.Add(new Vector2(Index.x, Index.y + 1));
			returnList.Add(new Vector2(Index.x + 1, Index.y));
			returnList.Add(new Vector2(Index.x + 2, Index.y));
			returnList.Add(new Vector2(Index.x + 1, Index.y-1));
			returnList.Add(new Vector2(Index.x, Index.y-1));
			returnList.Add(new Vector2(Index.x-1, Index.y-1));
			returnList.Add(new Vector2(Index.x-2, Index.y));
			returnList.Add(new Vector2(Index.x-1, Index.y));
		}

		return returnList;
	}
	/// <summary>
	/// The powerup is consumed before the first yield, then a detonation starts at each listed cell
	/// 0.05 s apart, and finally Sqare9 runs and its CurrentPoints are added.
	/// </summary>
	IEnumerator PowerupSquare()
	{
		Main.Instance.PowerupActive = false;
		Main.Instance.DisableSquare();
		foreach (Vector2 elem in SpiralMatrix())
		{
			StartCoroutine(SquareDetonate((int) elem.x, (int) elem.y));
			yield return new WaitForSeconds(0.05f);
		}
		RombGrid.Grid.Sqare9((int) Index.x, (int) Index.y);
		ScoringSystem.TotalScore += RombGrid.Grid.CurrentPoints;
	}

	/// <summary>
	/// Skips the collect phase, out-of-bounds cells (BoardLenght, BoardHeight), disabled, rock and
	/// chest tiles. Each hit scores 100 plus 100 per adjacent mine, so 3 adjacent mines give 400.
	/// </summary>
	IEnumerator SquareDetonate(int i,int j)
	{
		if (Main.Instance.CollectPhase)
			yield break;
		if (i < 0 || j < 0 || i >= Main.Instance.BoardLenght || j >= Main.Instance.BoardHeight)
			yield break;
		if (RombGrid.Grid.Elements[i,j].Disabled || RombGrid.Grid.Elements[i,j].Rock)
			yield break;
		if (RombGrid.Grid.Elements[i,j].Chest)
			yield break;
		RombGrid.Grid.Elements[i,j].LoadTexture(RombGrid.Grid.AdjacentMines(RombGrid.Grid.Elements[i,j]));
		ScoringSystem.TotalScore += RombGrid.Grid.AdjacentMines(RombGrid.Grid.Elements[i,j]) * 100 + 100;

        if (!RombGrid.Grid.Elements[i, j].Clicked)
            RombGrid.Grid.Elements[i, j].ExplosionDefuse.SetActive(true);
		RombGrid.Grid.Elements[i,j].Clicked =true;
		if (RombGrid.Grid.AdjacentMines(RombGrid.Grid.Elements[i,j]) != 0)
		{
			RombGrid.Grid.Elements[i,j].EnableDoubleTap();
		}
		AudioAssistant.Main.Shot("ExplosionGood");

		// A hit mine is flagged and re-covered. In flags mode each mine not already flagged counts
		// toward RevealedFlags; reaching FlagNumber starts the collect phase and resets the
		// counter.
		if (!RombGrid.Grid.Elements[i,j].Mine)
			yield break;

		bool flagged = RombGrid.Grid.Elements[i,j].Flag;
		RombGrid.Grid.Elements[i,j].FlagGO();
		RombGrid.Grid.Elements[i,j].ResetTexture();
		
		if (!Main.Instance.GameModeFlags || flagged)
			yield break;
		Main.Instance.RevealedFlags++;
		if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
		{
			RombGrid.Grid.CollectPhase();
			Main.Instance.RevealedFlags = 0;
		}
	}

	/// <summary>
	/// Steps i from x to x+4 and mirrors it to 2x-i, revealing pairs outward 0.075 s apart. At x=3:
	/// 3; then 4 and 2; 5 and 1; 6 and 0; 7 and -1, with -1 rejected by the bounds check.
	/// </summary>
	IEnumerator PowerupHorizontal()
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
		RombGrid.Grid.HorizontalLine((int) Index.x, (int) Index.y);
		ScoringSystem.TotalScore += RombGrid.Grid.CurrentPoints;
	}

	/// <summary>
	/// Same rules and scoring as SquareDetonate, applied along this tile's row.
	/// </summary>
	IEnumerator HorizontalDetonator(int i)
	{
		if (Main.Instance.CollectPhase)
			yield break;
		if (i < 0 || i >= Main.Instance.BoardLenght)
			yield break;
		if (RombGrid.Grid.Elements[i, (int) Index.y].Disabled || RombGrid.Grid.Elements[i, (int) Index.y].Rock)
			yield break;
		if (RombGrid.Grid.Elements[i, (int) Index.y].Chest)
			yield break;
		RombGrid.Grid.Elements[i, (int) Index.y].LoadTexture(RombGrid.Grid.AdjacentMines(i, (int) Index.y));
		ScoringSystem.TotalScore += RombGrid.Grid.AdjacentMines(i, (int) Index.y) * 100 + 100;

        if (!RombGrid.Grid.Elements[i, (int)Index.y].Clicked)
            RombGrid.Grid.Elements[i, (int)Index.y].ExplosionDefuse.SetActive(true);
		RombGrid.Grid.Elements[i, (int) Index.y].Clicked = true;
		if (RombGrid.Grid.AdjacentMines(i, (int) Index.y) != 0)
		{
			RombGrid.Grid.Elements[i, (int) Index.y].EnableDoubleTap();
		}
		AudioAssistant.Main.Shot("ExplosionGood");

		if (!RombGrid.Grid.Elements[i,(int) Index.y].Mine)
			yield break;

		bool flagged = RombGrid.Grid.Elements[i,(int) Index.y].Flag;
		RombGrid.Grid.Elements[i,(int) Index.y].FlagGO();
		RombGrid.Grid.Elements[i,(int) Index.y].ResetTexture();
		
		if (!Main.Instance.GameModeFlags || flagged)
			yield break;
		Main.Instance.RevealedFlags++;
		if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
		{
			RombGrid.Grid.CollectPhase();
			Main.Instance.RevealedFlags = 0;
		}
	}

	/// <summary>
	/// Same outward pairing as PowerupHorizontal, but along the column through Index.y.
	/// </summary>
	IEnumerator PowerupVertical()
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
		RombGrid.Grid.VerticalLine((int) Index.x, (int) Index.y);
		ScoringSystem.TotalScore += RombGrid.Grid.CurrentPoints;
	}

	IEnumerator VerticalDetonator(int i)
	{
		if (Main.Instance.CollectPhase)
			yield break;
		if (i < 0 || i >= Main.Instance.BoardHeight)
			yield break;
		// Skips cells whose stored Index.x differs from this tile's column.
		if (Index.x != RombGrid.Grid.Elements[(int) Index.x, i].Index.x)
			yield break;
		if (RombGrid.Grid.Elements[(int) Index.x,i].Disabled || RombGrid.Grid.Elements[(int) Index.x,i].Rock)
			yield break;
		if (RombGrid.Grid.Elements[(int) Index.x,i].Chest)
			yield break;
		RombGrid.Grid.Elements[(int) Index.x,i].LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, i));
		ScoringSystem.TotalScore += RombGrid.Grid.AdjacentMines((int) Index.x, i) * 100 + 100;
        if (!RombGrid.Grid.Elements[(int) Index.x, i].Clicked)
            RombGrid.Grid.Elements[(int) Index.x, i].ExplosionDefuse.SetActive(true);
		RombGrid.Grid.Elements[(int) Index.x,i].Clicked = true;
		if (RombGrid.Grid.AdjacentMines((int) Index.x, i) != 0)
		{
			RombGrid.Grid.Elements[(int) Index.x,i].EnableDoubleTap();
		}

		AudioAssistant.Main.Shot("ExplosionGood");
		if (!RombGrid.Grid.Elements[(int) Index.x,i].Mine)
			yield break;

		bool flagged = RombGrid.Grid.Elements[(int) Index.x,i].Flag;
		RombGrid.Grid.Elements[(int) Index.x,i].FlagGO();
		RombGrid.Grid.Elements[(int) Index.x,i].ResetTexture();
		
		if (!Main.Instance.GameModeFlags || flagged)
			yield break;

		Main.Instance.RevealedFlags++;
		if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
		{
			RombGrid.Grid.CollectPhase();
			Main.Instance.RevealedFlags = 0;
		}
	}
	#endregion

	#region Radar Powerup

	public void Unreveal()
	{
		StartCoroutine(RadarPowerup());
	}

	/// <summary>
	/// Flashes the number six times with shrinking hold times (1.5, 0.75, 0.33, 0.16, 0.08, 0.04
	/// s), about 3.2 s in all. InRadarAnim stays true meanwhile so LoadTexture does not count
	/// artifacts; the tile ends covered with gestures rewired.
	/// </summary>
	IEnumerator RadarPowerup()
	{
		Main.Instance.InRadarAnim = true;
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(1.5f);
		SetDefaultTexture();
		yield return new WaitForSeconds(0.1f);
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(0.75f);
		SetDefaultTexture();
		yield return new WaitForSeconds(0.1f);
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(0.33f);
		SetDefaultTexture();
		yield return new WaitForSeconds(0.1f);
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(0.16f);
		SetDefaultTexture();
		yield return new WaitForSeconds(0.05f);
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(0.08f);
		SetDefaultTexture();
		yield return new WaitForSeconds(0.02f);
		LoadTexture(RombGrid.Grid.AdjacentMines((int) Index.x, (int) Index.y));
		yield return new WaitForSeconds(0.04f);
		SetDefaultTexture();
		Main.Instance.InRadarAnim = false;
		EnableTapEvents();
	}

	public void SetDefaultTexture()
	{
		GetComponent<SpriteRenderer>().sprite = isRomb ? DefaultTextureRomb : DefaultTexture;
	}
	#endregion

	/// <summary>
	/// Covers the tile and rewires gestures, which also returns it to single-tap mode.
	/// </summary>
	public void ResetTexture()
	{
		GetComponent<SpriteRenderer>().sprite = isRomb ? DefaultTextureRomb : DefaultTexture;
		EnableTapEvents();
	}

	#region Artifact

	/// <summary>
	/// Counts a revealed artifact; with ArtifactNumber 3 the third reveal starts the collect phase
	/// and resets the counter.
	/// </summary>
	public void RevealArtifact()
	{
		Main.Instance.RevealedArtifacts++;
		if (Main.Instance.RevealedArtifacts != Main.Instance.ArtifactNumber)
			return;
        AudioAssistant.Main.Shot("AllArtifactsRevealed");
        RombGrid.Grid.CollectPhase();
		Main.Instance.RevealedArtifacts = 0;
	}

	#endregion


	#region Texture Loading

	/// <summary>
	/// Precedence is chest, artifact, flag, mine, then the number sprite; adjacentCount is used
	/// only in the last case.
	/// </summary>
	public void LoadTexture(int adjacentCount)
	{
		if (Chest)
		{
			GetComponent<SpriteRenderer>().sprite = isRomb ? ChestTextureRomb : ChestTexture;
			return;
		}
		if (Artifact)
		{
			// An artifact counts only the first time its sprite appears and never during the radar
			// or its animation, so radar peeks do not count.
			if (GetComponent<SpriteRenderer>().sprite != ArtifactTexture && GetComponent<SpriteRenderer>().sprite != ArtifactTextureRomb && !Main.Instance.Radar && !Main.Instance.InRadarAnim)
			{
				RevealArtifact();
				UpdateUI();
			}
			GetComponent<SpriteRenderer>().sprite = isRomb ? ArtifactTextureRomb : ArtifactTexture;
			return;
		}
		if (Flag)
			return;
		if (Mine)
		{
			GetComponent<SpriteRenderer>().sprite = isRomb ? MineTextureRomb : MineTexture;
			return;
		}
		
			GetComponent<SpriteRenderer>().sprite = isRomb ? EmptyTexturesRomb[adjacentCount] : EmptyTextures[adjacentCount];
	}

	public bool IsCovered()
	{
		return isRomb ? GetComponent<SpriteRenderer>().sprite == DefaultTextureRomb : GetComponent<SpriteRenderer>().sprite == DefaultTexture;
	}
	#endregion

	#region Flags

	/// <summary>
	/// Only a fully recognized long press toggles the flag.
	/// </summary>
	void longPressStateChangedHandler(object sender, GestureStateChangeEventArgs e)
	{
		if (!Main.Instance.CanClick)
			return;
		if (e.State == Gesture.GestureState.Recognized)
		{
			AddFlag();
			return;
		}
	}

	/// <summary>
	/// Toggles a flag. Reveal mode allows no flags, and in flags mode a shield on a non-mine is
	/// consumed with no other effect.
	/// </summary>
	public void AddFlag()
	{
		if (!Main.Instance.CanClick)
			return;
		if (Main.Instance.GameModeReveal)
			return;
		if (Main.Instance.Shield && Main.Instance.GameModeFlags && !Mine)
		{
			Main.Instance.DisableShield();
			return;
		}
		// Removing a flag restores the covered sprite, decrements RevealedFlags and gives back one
		// remaining mine.
		if (Flag)
		{
			ResetTexture();
			Flag = false;
			AudioAssistant.Main.Shot("ClickTileFlag", 1);
			GetComponent<Animator>().enabled = true;
			Main.Instance.RevealedFlags--;
			Main.Instance.RemainingMines++;
			UpdateUI();
			GetComponent<Animator>().Play("DisabledFlag");
		}
		else
		{
			AudioAssistant.Main.Shot("ClickTileFlag", 0);
			// Only tiles still showing the covered or mine sprite can be flagged; revealed numbers
			// are left alone.
			if (GetComponent<SpriteRenderer>().sprite != DefaultTexture && GetComponent<SpriteRenderer>().sprite != MineTexture && GetComponent<SpriteRenderer>().sprite != DefaultTextureRomb
			                                                                                                             && GetComponent<SpriteRenderer>().sprite != MineTextureRomb)
				return;
			
			Flag = true;
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().Play(isRomb?"FlagRomb":"Flag");
			Main.Instance.RemainingMines--;
			UpdateUI();
			if (RombGrid.Grid.IsFinished())
				RombGrid.Grid.CollectPhase();
			// In flags mode flagging a mine counts toward FlagNumber and clears around it, while
			// flagging a non-mine ends the game.
			if (!Main.Instance.GameModeFlags)
				return;
			if (!Flag || Mine)
			{
				Main.Instance.RevealedFlags++;
				UpdateUI();
				RombGrid.Grid.ClearArroundFlag((int) Index.x, (int) Index.y);
				if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
				{
					RombGrid.Grid.CollectPhase();
					Main.Instance.RevealedFlags = 0;
				}
			}
			else
			{
				RombGrid.Grid.EndGame();
				GGDie();
			}
		}
    }
    /// <summary>
    /// The Die delay matches DetonateMines' 0.05 s spacing plus one second, so 20 bombs wait 2 s.
    /// </summary>
    public void GGDie()
    {
        StartCoroutine(DetonateMines());
        ExplosionDeath.SetActive(true);
        Invoke("Die", (Main.Instance.BombsNumber * 0.05f + 1f));
    }
	/// <summary>
	/// Clears the flag and covers the tile without touching any counters.
	/// </summary>
	public void RemoveFlag()
	{
		ResetTexture();
		Flag = false;
		GetComponent<Animator>().Play("DisabledFlag", 0, -1);
	}

	/// <summary>
	/// Flags used by the shield and detonators; an already flagged tile returns early, so
	/// RemainingMines drops only once per tile.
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
		GetComponent<Animator>().Play(isRomb?"IdleFlagRomb":"IdleFlag", 0, -1);
	}
	#endregion
	#region Rock

	/// <summary>
	/// Changes only the sprite; the Rock flag is set separately.
	/// </summary>
	public void TurnRock()
	{
		GetComponent<SpriteRenderer>().sprite = RockTexture;
	}
	#endregion

	#region Tile pressed

	/// <summary>
	/// Shows the pressed sprite matching the covered one for 0.2 s; cancelling first means a
	/// repeated press restarts the timer.
	/// </summary>
	public void PressTile()
	{
		CancelInvoke("ReleaseTile");
		GetComponent<SpriteRenderer>().sprite = isRomb ? PressedTexturesRomb[_defaultTextureNr] : PressedTextures[_defaultTextureNr];
		Invoke("ReleaseTile", 0.2f);
	}

	/// <summary>
	/// Called by name through Invoke; it restores the covered sprite whatever the tile's state,
	/// which is why SingleTap cancels it.
	/// </summary>
	public void ReleaseTile()
	{
		GetComponent<SpriteRenderer>().sprite = isRomb ? DefaultTextureRomb : DefaultTexture;
	}

	#endregion
}
