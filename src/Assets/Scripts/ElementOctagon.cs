/*
 * A minesweeper-style tile that holds its content flags, chooses its sprite and turns touch
 * gestures into game actions through Grid and Main.Instance. OnEnable picks a random covered
 * sprite and wires the tap and long-press handlers, and OnDisable clears the content flags so the
 * object can be reused. A single tap passes through collect phase, the active power-up and mode
 * checks before revealing the tile and flood filling. A long press toggles a flag. The double tap
 * stays disabled until the tile is first revealed.
 */
using System.Collections.Generic;
using OctaGrid;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.EventSystems;

public class ElementOctagon : MonoBehaviour
{
	public delegate void UiEventOct();

	internal bool Mine;

	internal bool Flag;

	internal bool Collected;

	public bool Rock;

	internal bool Chest;

	internal bool Artifact;

	internal bool Empty;

	internal bool Disabled;

	public Sprite[] EmptyTextures;

	public Sprite MineTexture;

	public Sprite DefaultTexture;

	public Sprite RockTexture;

	public Sprite ChestTexture;

	public Sprite ArtifactTexture;

	public GameObject Coin;

	public Sprite[] BasicTiles;

	internal bool Clicked;

	public GameObject FlagGameObject;

	/// <summary>
	/// Grid column in x and row in y, cast to int for every Grid lookup.
	/// </summary>
	internal Vector2 Index;

	internal TapGesture OneClick;

	internal TapGesture TwoClicks;

	internal LongPressGesture HoldClick;

	/// <summary>
	/// Static, so one subscription serves every tile; raised when lives, mines, flags or artifacts
	/// change.
	/// </summary>
	public static event UiEventOct UpdateUI;

	private void OnEnable()
	{
		// DefaultTexture doubles as the covered marker, because IsCovered, DoubleTap and AddFlag
		// compare the current sprite against it.
		DefaultTexture = BasicTiles[Random.Range(0, BasicTiles.Length)];
		GetComponent<SpriteRenderer>().sprite = DefaultTexture;
		// Stays off until AddFlag or FlagGO enables it to play a flag animation.
		GetComponent<Animator>().enabled = false;
		EnableTapEvents();
		Disabled = false;
	}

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
	}

	public void DisableTapEvent()
	{
		// Detaches from every TapGesture, including the double tap; EnableSingleTap then turns the
		// double tap off.
		foreach (TapGesture tapGesture in GetComponents<TapGesture>())
		{
			tapGesture.Tapped -= tappedHandler;
		}
		HoldClick.StateChanged -= longPressStateChangedHandler;
		EnableSingleTap();
	}

	/// <summary>
	/// Returns the tile itself plus up to four in-bounds orthogonal neighbours; at (0,0) on a 5x5
	/// grid that is (0,0), (1,0) and (0,1).
	/// </summary>
	public List<ElementOctagon> TilesArround()
	{
		List<ElementOctagon> tiles = new List<ElementOctagon>();
		tiles.Add(Grid.Elements[(int)Index.x, (int)Index.y]);
		if (Index.x > 0f)
		{
			tiles.Add(Grid.Elements[(int)Index.x - 1, (int)Index.y]);
		}
		if (Index.x + 1f < Grid.Width)
		{
			tiles.Add(Grid.Elements[(int)Index.x + 1, (int)Index.y]);
		}
		if (Index.y > 0f)
		{
			tiles.Add(Grid.Elements[(int)Index.x, (int)Index.y - 1]);
		}
		if (Index.y + 1f < Grid.Height)
		{
			tiles.Add(Grid.Elements[(int)Index.x, (int)Index.y + 1]);
		}
		return tiles;
	}

	public void EnableTapEvents()
	{
		// One-tap gestures become OneClick and any other becomes TwoClicks, which starts disabled.
		// Removing before adding stops a handler being attached twice when ResetTexture calls this
		// again.
		foreach (TapGesture tapGesture in GetComponents<TapGesture>())
		{
			if (tapGesture.NumberOfTapsRequired == 1)
			{
				OneClick = tapGesture;
				OneClick.Tapped -= tappedHandler;
				OneClick.Tapped += tappedHandler;
			}
			else
			{
				TwoClicks = tapGesture;
				TwoClicks.enabled = false;
			}
		}
		HoldClick = GetComponent<LongPressGesture>();
		HoldClick.StateChanged -= longPressStateChangedHandler;
		HoldClick.StateChanged += longPressStateChangedHandler;
		EnableSingleTap();
	}

	private void tappedHandler(object sender, System.EventArgs eventArgs)
	{
		// Taps over UI elements, or while CanClick is false, are ignored.
		if (EventSystem.current.IsPointerOverGameObject() || !Main.Instance.CanClick)
		{
			return;
		}
		TapGesture tapGesture = sender as TapGesture;
		switch (tapGesture.NumberOfTapsRequired)
		{
		case 1:
			SingleTap();
			break;
		case 2:
			DoubleTap();
			break;
		}
	}

	public void DisableElement()
	{
		Disabled = true;
		DisableTapEvent();
		GetComponent<SpriteRenderer>().sprite = null;
	}

	private void SingleTap()
	{
		// A chest tap does not return, so the checks below still run after it.
		if (Chest)
		{
			Grid.UncoverMines();
			Grid.CollectPhase();
		}
		if (Rock)
		{
			return;
		}
		if (Main.Instance.CollectPhase)
		{
			if (Collected)
			{
				return;
			}
			// Collected makes each tile pay its coin and 1000 points only once.
			Collected = true;
			Coin.SetActive(false);
			Main.Instance.IncrementCoins();
			ScoringSystem.TotalScore += 1000;
			UIManager.UpdateScore();
		}
		else
		{
			if (Flag)
			{
				return;
			}
			// Power-ups are checked in the order Radar, Square, Horizontal, Vertical. The first
			// active one consumes the tap and is disabled, and only Radar does not count as a
			// move.
			if (Main.Instance.Radar)
			{
				Grid.Show9((int)Index.x, (int)Index.y);
				Main.Instance.DisableRadar();
				return;
			}
			if (Main.Instance.Square)
			{
				Main.Instance.MovesNumber++;
				Grid.Sqare9((int)Index.x, (int)Index.y);
				ScoringSystem.TotalScore += Grid.CurrentPoints;
				Main.Instance.DisableSquare();
				return;
			}
			if (Main.Instance.Horizontal)
			{
				Main.Instance.MovesNumber++;
				Grid.HorizontalLine((int)Index.x, (int)Index.y);
				ScoringSystem.TotalScore += Grid.CurrentPoints;
				Main.Instance.DisableHorizontal();
				return;
			}
			if (Main.Instance.Vertical)
			{
				Main.Instance.MovesNumber++;
				Grid.VerticalLine((int)Index.x, (int)Index.y);
				ScoringSystem.TotalScore += Grid.CurrentPoints;
				Main.Instance.DisableVertical();
				return;
			}
			// In flag mode taps reveal nothing; only long presses act.
			if (Main.Instance.GameModeFlags && !Main.Instance.CollectPhase)
			{
				return;
			}
			// On the first click a mine is moved elsewhere by Grid.ReasignMine and cleared here,
			// so that reveal never hits a mine.
			if (Main.Instance.FirstClick)
			{
				Main.Instance.FirstClick = false;
				if (Mine)
				{
					Grid.ReasignMine();
					Mine = false;
				}
			}
			if (Mine)
			{
				// With more than one life in reveal mode, a life is lost and LoadTexture shows
				// MineTexture because Mine is set. Otherwise a shield flags the tile, and without
				// one the game ends.
				if (Main.Instance.GameModeReveal && Main.Instance.CurrentLives > 1)
				{
					Main.Instance.CurrentLives--;
					UpdateUI();
					LoadTexture(0);
					DisableTapEvent();
				}
				else if (Main.Instance.Shield)
				{
					Main.Instance.DisableShield();
					FlagGO();
				}
				else
				{
					Grid.UncoverMines();
					Grid.EndGame();
				}
				return;
			}
			if (!Clicked)
			{
				Main.Instance.MovesNumber++;
				// Once enabled, later single taps wait for the double tap to fail.
				EnableDoubleTap();
			}
			LoadTexture(Grid.AdjacentMines((int)Index.x, (int)Index.y));
			// Zeroed first so the score added afterwards is only this flood fill's points; the
			// visited array is fresh each time.
			Grid.CurrentPoints = 0;
			Grid.FloodFill((int)Index.x, (int)Index.y, new bool[Grid.Width, Grid.Height]);
			ScoringSystem.TotalScore += Grid.CurrentPoints;
			UIManager.UpdateScore();
			// In artifact mode the collect phase is started by RevealArtifact instead.
			if (Grid.IsFinished() && !Main.Instance.GameModeArtifact)
			{
				Grid.CollectPhase();
			}
		}
	}

	public void EnableSingleTap()
	{
		TwoClicks.enabled = false;
		OneClick.RequireGestureToFail = null;
	}

	public void EnableDoubleTap()
	{
		if (!TwoClicks.enabled)
		{
			OneClick.RequireGestureToFail = TwoClicks;
			TwoClicks.enabled = true;
			TwoClicks.Tapped += tappedHandler;
		}
	}

	private void DoubleTap()
	{
		// Clearing around a tile works only on a revealed, unflagged tile outside flag mode and
		// the collect phase.
		if (Main.Instance.GameModeFlags || Main.Instance.CollectPhase || Flag || GetComponent<SpriteRenderer>().sprite == DefaultTexture)
		{
			return;
		}
		Grid.Clear9((int)Index.x, (int)Index.y);
		UIManager.UpdateScore();
	}

	public void Unreveal()
	{
		// Covers the tile again after 2 seconds and rewires its gestures.
		Invoke("ResetTexture", 2f);
	}

	public void ResetTexture()
	{
		GetComponent<SpriteRenderer>().sprite = DefaultTexture;
		EnableTapEvents();
	}

	private void RevealArtifact()
	{
		Main.Instance.RevealedArtifacts++;
		// Reaching ArtifactNumber starts the collect phase and resets the count for the next
		// round.
		if (Main.Instance.RevealedArtifacts == Main.Instance.ArtifactNumber)
		{
			Grid.CollectPhase();
			Main.Instance.RevealedArtifacts = 0;
		}
	}

	/// <summary>
	/// Priority is chest, artifact, flag (sprite left unchanged), mine, then EmptyTextures indexed
	/// by adjacentCount, so that array needs an entry for each possible count.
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
			// Counted only on the first reveal and not while Radar is active.
			if (GetComponent<SpriteRenderer>().sprite != ArtifactTexture && !Main.Instance.Radar)
			{
				RevealArtifact();
				UpdateUI();
			}
			GetComponent<SpriteRenderer>().sprite = ArtifactTexture;
			return;
		}
		if (Flag)
		{
			return;
		}
		if (Mine)
		{
			GetComponent<SpriteRenderer>().sprite = MineTexture;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = EmptyTextures[adjacentCount];
		}
	}

	public bool IsCovered()
	{
		return GetComponent<SpriteRenderer>().sprite == DefaultTexture;
	}

	private void longPressStateChangedHandler(object sender, GestureStateChangeEventArgs e)
	{
		if (Main.Instance.CanClick && e.State == Gesture.GestureState.Recognized)
		{
			AddFlag();
		}
	}

	public void AddFlag()
	{
		if (Main.Instance.GameModeReveal)
		{
			return;
		}
		// Unflagging restores the covered sprite and returns one to RemainingMines.
		if (Flag)
		{
			ResetTexture();
			Flag = false;
			GetComponent<Animator>().enabled = true;
			Main.Instance.RemainingMines++;
			Main.Instance.RevealedFlags--;
			UpdateUI();
			GetComponent<Animator>().Play("DisabledFlag");
		}
		else
		{
			// Only covered tiles or tiles showing the mine sprite can be flagged.
			if (GetComponent<SpriteRenderer>().sprite != DefaultTexture && GetComponent<SpriteRenderer>().sprite != MineTexture)
			{
				return;
			}
			Flag = true;
			GetComponent<Animator>().enabled = true;
			GetComponent<Animator>().Play("Flag");
			Main.Instance.RemainingMines--;
			UpdateUI();
			// Outside flag mode placing ends here. In flag mode a flag on a mine counts toward
			// FlagNumber and clears around it, and any other flag ends the game.
			if (!Main.Instance.GameModeFlags)
			{
				return;
			}
			if (!Flag || Mine)
			{
				Main.Instance.RevealedFlags++;
				UpdateUI();
				Grid.ClearArroundFlag((int)Index.x, (int)Index.y);
				if (Main.Instance.RevealedFlags == Main.Instance.FlagNumber)
				{
					Grid.CollectPhase();
					Main.Instance.RevealedFlags = 0;
				}
			}
			else
			{
				Grid.UncoverMines();
				Grid.EndGame();
			}
		}
	}

	public void RemoveFlag()
	{
		// Unlike AddFlag, this leaves RemainingMines and RevealedFlags unchanged.
		ResetTexture();
		Flag = false;
		GetComponent<Animator>().Play("DisabledFlag", 0, -1f);
	}

	public void FlagGO()
	{
		// Flags the tile without flag-mode checks, and does nothing if it is already flagged.
		if (!Flag)
		{
			Main.Instance.RemainingMines--;
			UpdateUI();
			GetComponent<Animator>().enabled = true;
			Flag = true;
			GetComponent<Animator>().Play("IdleFlag", 0, -1f);
		}
	}

	public void TurnRock()
	{
		// Changes only the sprite; the Rock field is set separately.
		GetComponent<SpriteRenderer>().sprite = RockTexture;
	}
}
