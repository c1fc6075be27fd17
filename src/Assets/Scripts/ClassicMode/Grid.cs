/*
 * Runs a classic minesweeper board stored in the static Elements array, which is sized from the
 * Main singleton's board dimensions. Setup shuffles flat cell indices to place mines, empty tiles
 * and artifacts, or places a chest ringed by mines. ShuffleBombs must run before ShuffleEmpty
 * because empty tiles are only put where AdjacentMines is zero. Play reveals tiles through
 * FloodFill and chords through Clear9, adding 100 plus 100 per adjacent mine for each newly
 * revealed safe tile. Once IsFinished reports no covered safe tile, CollectPhase numbers the board
 * and turns mines into tappable coins.
 */
using System;
using UnityEngine;
namespace ClassicGrid
{
	public class Grid: GridBase
	{
		public static int [] BombPositions;
		/// <summary>
		/// Static initializers run once, so Width, Height and the Elements array keep the board
		/// size Main reported at that moment.
		/// </summary>
		public static int Width = CustomUnitySingleton <Main> .Instance. BoardLenght;
		public static int Height = CustomUnitySingleton <Main> .Instance. BoardHeight;
		public static Element [,] Elements = new Element [Width, Height];
		/// <summary>
		/// The Placed counters are only compared against Main's targets in the placement loops, so
		/// a value left over from an earlier call lowers how many more get placed.
		/// </summary>
		public static int PlacedBombs = 0;
		public static int HeadStartRevealed = 0;
		public static int PlacedEmpty = 0;
		public static int PlacedArtifacts = 0;
		/// <summary>
		/// Added to TotalScore by Sqare9, HorizontalLine and VerticalLine.
		/// </summary>
		public static int CurrentPoints;

		public static void UncoverMines()
		{
			foreach (Element element in Elements)
			{
				if (element.Mine)
				{
					element.LoadTexture (0);
					element.ExplosionDeath.SetActive (true);
				}
			}
		}

		/// <summary>
		/// Out-of-range coordinates return false, which lets AdjacentMines probe past the edges
		/// without its own bounds checks. A rock, empty, artifact, chest or disabled tile never
		/// counts as a mine, even when its Mine flag is set.
		/// </summary>
		public static bool MineAt(int x, int y)
		{
			if (x >= 0 && y >= 0 && x < Width && y < Height)
			{
				if ((Elements [x, y].Rock) || (Elements [x, y].Empty) || (Elements [x, y].Artifact) || (Elements [x, y].Chest) || (Elements [x, y].Disabled))
				{
					return false;
				}

				return Elements [x, y].Mine;
			}

			return false;
		}

		public static bool FlagAt(int x, int y)
		{
			if (x >= 0 && y >= 0 && x < Width && y < Height)
			{
				return Elements [x, y].Flag;
			}

			return false;
		}

		public static void EndGame()
		{
			foreach (Element element in Elements)
			{
				element.DisableTapEvent ();
			}
		}

		public static void Die()
		{
			CustomUnitySingleton <Main> .Instance.GameMode = string.Empty;
			CustomUnitySingleton <Main> .Instance.LoseGame ();
		}

		/// <summary>
		/// FinalScore is computed only when GameModeFlags is false. Every enabled non-mine tile
		/// then shows its number and loses its tap event, and DefuseMines re-enables taps on the
		/// mines alone.
		/// </summary>
		public static void CollectPhase()
		{
			if (!CustomUnitySingleton <Main> .Instance.GameModeFlags)
			{
				ScoringSystem.FinalScore ();
			}

			CustomUnitySingleton <Main> .Instance.ActivateCollectPhase ();

			foreach (Element element in Elements)
			{
				if (element.Disabled)
				{
					continue;
				}

				if (element.Mine)
				{
					continue;
				}

				element.LoadTexture (AdjacentMines ((int) element.Index.x, (int) element.Index.y));
				element.DisableTapEvent ();
			}

			DefuseMines ();
		}

		/// <summary>
		/// Each mine is unflagged, shown with the first empty texture and a coin, and made tappable
		/// again.
		/// </summary>
		public static void DefuseMines()
		{
			foreach (Element element in Elements)
			{
				if (!element.Mine)
				{
					continue;	
				}

				element.RemoveFlag ();
				element.GetComponent <SpriteRenderer> ().sprite = element.EmptyTextures [0];
				element.Coin.SetActive (true);
				element.EnableTapEvents ();
			}
		}

		/// <summary>
		/// Checks all eight neighbours. For corner (0,0), five of them are out of range and add
		/// nothing, so the result is at most 3.
		/// </summary>
		public static int AdjacentMines(int x, int y)
		{
			int n = 0;
			if (MineAt (x, y + 1))
			{
				n++;
			}

			if (MineAt (x + 1, y + 1))
			{
				n++;
			}

			if (MineAt (x + 1, y))
			{
				n++;
			}

			if (MineAt (x + 1, y - 1))
			{
				n++;
			}

			if (MineAt (x, y - 1))
			{
				n++;
			}

			if (MineAt (x - 1, y - 1))
			{
				n++;
			}

			if (MineAt (x - 1, y))
			{
				n++;
			}

			if (MineAt (x - 1, y + 1))
			{
				n++;
			}

			return n;
		}

		/// <summary>
		/// Unlike MineAt, FlagAt does not exclude rock, empty or other special tiles.
		/// </summary>
		public static int AdjacentFlags(int x, int y)
		{
			int n = 0;
			if (FlagAt (x, y + 1))
			{
				n++;
			}

			if (FlagAt (x + 1, y + 1))
			{
				n++;
			}

			if (FlagAt (x + 1, y))
			{
				n++;
			}

			if (FlagAt (x + 1, y - 1))
			{
				n++;
			}

			if (FlagAt (x, y - 1))
			{
				n++;
			}

			if (FlagAt (x - 1, y - 1))
			{
				n++;
			}

			if (FlagAt (x - 1, y))
			{
				n++;
			}

			if (FlagAt (x - 1, y + 1))
			{
				n++;
			}

			return n;
		}

		/// <summary>
		/// Presses each in-board neighbour, but not the centre, unless it is disabled, a rock,
		/// flagged, already clicked or empty.
		/// </summary>
		public static void PressArround(Vector2 coords)
		{
			int x = (int) coords.x;
			int y = (int) coords.y;

			for (int i = x - 1; i <= x + 1; i++)
			{
				for (int j = y - 1; j <= y + 1; j++)
				{
					if (i < 0 || i >= Width || j < 0 || j >= Height)
					{
						continue;
					}

					if (Elements [i, j].Disabled || Elements [i, j].Rock || Elements [i, j].Flag || Elements [i, j].Clicked || Elements [i, j].Empty)
					{
						continue;
					}

					if (i == x && j == y)
					{
						continue;
					}

					Elements [i, j].PressTile ();
				}
			}
		}

		/// <summary>
		/// The chord only proceeds when the flag count equals the mine count. For example, 2 mines
		/// and 2 flags around the tile opens the rest, while 2 mines and 1 flag does nothing and
		/// counts no move.
		/// </summary>
		public static void Clear9(int x, int y)
		{
			if (AdjacentFlags (x, y) != AdjacentMines (x, y))
			{
				return;
			}

			CustomUnitySingleton <Main> .Instance.MovesNumber++;

			for (int j = x - 1; j <= x + 1; j++)
			{
				for (int k = y - 1; k <= y + 1; k++)
				{
					if (j < 0 || j >= Width || k < 0 || k >= Height)
					{
						continue;
					}

					if (Elements [j, k].Disabled || Elements [j, k].Rock)
					{
						continue;
					}

					if (j == x && k == y)
					{
						continue;
					}

					// A flagged mine is skipped. An unflagged mine either consumes the shield,
					// which gets flagged instead, or ends the round.
					if (Elements [j, k].Mine)
					{
						if (Elements [j, k].Flag)
						{
							continue;
						}

						if (!Elements [j, k].Flag)
						{
							if (CustomUnitySingleton <Main> .Instance.Shield)
							{
								CustomUnitySingleton <Main> .Instance.Shield = false;
								CustomUnitySingleton <Main> .Instance.ShieldGo.SetActive (false);
								Elements [j, k].FlagGO ();
					         	continue;
							}
							else
							{
								// Mines are uncovered first. If the board was already finished,
								// the round goes to the collect phase instead of death.
								UncoverMines ();

								if (IsFinished ())
								{
									CollectPhase ();
									return;
								}
								else
								{
									EndGame ();
								}

								Elements [j, k].GGDie();
								return;
							}
						}
					}

					// Each safe neighbour gets its own fresh visited array. IsFinished is checked
					// after every neighbour, so the collect phase can begin part way through the
					// 3x3.
					Elements [j, k].LoadTexture (AdjacentMines (j, k));
					FloodFill (j, k, new bool[Width, Height]);

					if (IsFinished ())
					{
						CollectPhase ();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Reveals and scores the tile, marks it Clicked, and spreads to all eight neighbours only
		/// from tiles with zero adjacent mines. Only those zero tiles are marked visited. A
		/// numbered tile can be reached again from another path, but Clicked stops it being scored
		/// twice. Example: a tile with 2 adjacent mines adds 2*100+100 = 300 once and stops the
		/// spread.
		/// </summary>
		public static void FloodFill(int x, int y, bool[,] visited)
		{
			if (x < 0 || y < 0 || x >= Width || y >= Height)
			{
				return;
			}

			if (Elements [x, y].Disabled || Elements [x, y].Rock)
			{
				return;
			}

			if (visited [x, y])
			{
				return;
			}

			Elements [x, y].EnableDoubleTap ();
			Elements [x, y].LoadTexture (AdjacentMines (x, y));

			if (!Elements [x, y].Clicked && !Elements [x, y].Mine)
			{
				ScoringSystem.TotalScore += (AdjacentMines (x, y) * 100 + 100);
			}

			Elements [x, y].Clicked = true;

			if (AdjacentMines (x, y) > 0)
			{
				return;
			}

			visited [x, y] = true;

			FloodFill (x - 1, y, visited);
			FloodFill (x - 1, y - 1, visited);
			FloodFill (x - 1, y + 1, visited);
			FloodFill (x + 1, y - 1, visited);
			FloodFill (x + 1, y + 1, visited);
			FloodFill (x + 1, y, visited);
			FloodFill (x, y - 1, visited);
			FloodFill (x, y + 1, visited);
		}

		/// <summary>
		/// Mines are ignored, so the board counts as finished even while mines are still covered.
		/// </summary>
		public static bool IsFinished()
		{
			foreach (Element element in Elements)
			{
				if (element.IsCovered () && !element.Mine)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Shuffles every flat index with Fisher-Yates, then walks the order until
		/// ToRevealHeadStart tiles are revealed or the indices run out.
		/// </summary>
		public static void HeadStartReveal()
		{
			HeadStartRevealed = 0;
			int[] positions = new int[CustomUnitySingleton <Main> .Instance.BoardHeight * CustomUnitySingleton <Main> .Instance.BoardLenght];
			for (int i = 0; i < positions.Length; i++)
			{
				positions[i] = i;
			}

			for (int i = 0; i < positions.Length; i++) {
				int temp = positions[i];
				int randomIndex = UnityEngine.Random.Range(i, positions.Length);
				positions[i] = positions[randomIndex];
				positions[randomIndex] = temp;
			}

			for (int i = 0; i < positions.Length && HeadStartRevealed < CustomUnitySingleton <Main> .Instance.ToRevealHeadStart; i++)
			{
				int index = positions[i];
				// Flat index to coordinates, row-major: with BoardLenght 5, index 12 gives y = 2
				// and x = 12 - 10 = 2.
				int y = index / CustomUnitySingleton <Main> .Instance.BoardLenght;
				int x = index - y * CustomUnitySingleton <Main> .Instance.BoardLenght;

				if (Elements [x, y].Mine || Elements [x, y].Rock || Elements [x, y].Chest || Elements [x, y].Disabled || Elements [x, y].Empty || Elements [x, y].Clicked)
					continue;

				if (Elements [x, y].Mine)
					Elements [x, y].FlagGO ();
				else
				{
					Elements [x, y].LoadTexture (AdjacentMines (x, y));
					ScoringSystem.TotalScore += (AdjacentMines (x, y) * 100 + 100);
					Elements [x, y].Clicked = true;

					if (AdjacentMines (x, y) != 0)
					{
						Elements [x, y].EnableDoubleTap ();
					}
				}

				// Only GameModeFlags mode spreads the reveal with FloodFill. Otherwise just the
				// single tile opens.
				if (CustomUnitySingleton <Main> .Instance.GameModeFlags)
				{
					FloodFill (x, y, new bool[Width, Height]);
				}

				HeadStartRevealed++;
			}

			// ShuffleEmpty runs after the reveal, so it can still add empty tiles next to revealed
			// ones.
			ShuffleEmpty ();
		}

		/// <summary>
		/// Tutorial levels 1 to 3 use fixed mine layouts and return early. Any other level falls
		/// through to random placement even in the tutorial.
		/// </summary>
		public static void ShuffleBombs()
		{
			if (CustomUnitySingleton <Main> .Instance.GetTutorial ())
			{
				if (CustomUnitySingleton <Main> .Instance.CurrentLevel == 1)
				{
					Elements [2, 1].Mine = true;
					Elements [3, 2].Mine = true;
					Elements [3, 5].Mine = true;
					return;
				}
				else if (CustomUnitySingleton <Main> .Instance.CurrentLevel == 2)
				{
					Elements [1, 1].Mine = true;
					Elements [1, 5].Mine = true;
					Elements [1, 7].Mine = true;
					Elements [2, 2].Mine = true;
					Elements [3, 3].Mine = true;
					return;
				}
				else if (CustomUnitySingleton <Main> .Instance.CurrentLevel == 3)
				{
					Elements [0, 1].Mine = true;
					Elements [0, 3].Mine = true;
					Elements [0, 5].Mine = true;
					Elements [0, 7].Mine = true;
					Elements [1, 8].Mine = true;
					Elements [3, 8].Mine = true;
					Elements [5, 8].Mine = true;
					Elements [4, 2].Mine = true;
					Elements [4, 4].Mine = true;
					Elements [4, 6].Mine = true;
					return;
				}
			}

			// The shuffled permutation is kept in BombPositions. Placement stops at BombsNumber
			// mines or when every index has been tried, so a crowded board can end with fewer
			// mines.
			BombPositions = new int[CustomUnitySingleton <Main> .Instance.BoardLenght * CustomUnitySingleton <Main> .Instance.BoardHeight];
			for (int i = 0; i < BombPositions.Length; i++)
			{
				BombPositions[i] = i;
			}

			for (int i = 0; i < BombPositions.Length; i++) {
				int temp = BombPositions[i];
				int randomIndex = UnityEngine.Random.Range(i, BombPositions.Length);
				BombPositions[i] = BombPositions[randomIndex];
				BombPositions[randomIndex] = temp;
			}

			for (int i = 0; i < BombPositions.Length && PlacedBombs < CustomUnitySingleton <Main> .Instance.BombsNumber; i++)
			{
				int index = BombPositions[i];
				int y = index / CustomUnitySingleton <Main> .Instance.BoardLenght;
				int x = index - y * CustomUnitySingleton <Main> .Instance.BoardLenght;

				if (Elements [x, y].Rock || Elements [x, y].Empty || Elements [x, y].Artifact || Elements [x, y].Chest || Elements [x, y].Disabled || Elements [x, y].Mine)
					continue;

				Elements [x, y].Mine = true;
				PlacedBombs++;
			}
		}

		/// <summary>
		/// Tutorial levels 1 and 2 get one fixed empty tile. Everywhere else, a cell is only taken
		/// when it has no adjacent mine, which needs mines already placed.
		/// </summary>
		public static void ShuffleEmpty()
		{
			if (CustomUnitySingleton <Main> .Instance.GetTutorial ())
			{
				if (CustomUnitySingleton <Main> .Instance.CurrentLevel == 1)
				{
					Elements [1, 3].Empty = true;
					return;
				}
				else if (CustomUnitySingleton <Main> .Instance.CurrentLevel == 2)
				{
					Elements [3, 5].Empty = true;
					return;
				}
			}

			int[] positions = new int[CustomUnitySingleton <Main> .Instance.BoardLenght * CustomUnitySingleton <Main> .Instance.BoardHeight];
			for (int i = 0; i < positions.Length; i++)
			{
				positions[i] = i;
			}

			for (int i = 0; i < positions.Length; i++) {
				int temp = positions[i];
				int randomIndex = UnityEngine.Random.Range(i, positions.Length);
				positions[i] = positions[randomIndex];
				positions[randomIndex] = temp;
			}

			for (int i = 0; i < positions.Length && PlacedEmpty < CustomUnitySingleton <Main> .Instance.EmptyNumber; i++)
			{
				int index = positions[i];
				int y = index / CustomUnitySingleton <Main> .Instance.BoardLenght;
				int x = index - y * CustomUnitySingleton <Main> .Instance.BoardLenght;

				if (Elements [x, y].Rock || Elements [x, y].Empty || Elements [x, y].Artifact || Elements [x, y].Chest || Elements [x, y].Disabled || Elements [x, y].Mine || AdjacentMines(x, y) != 0)
					continue;

				Elements [x, y].Empty = true;
				PlacedEmpty++;
			}
		}

		/// <summary>
		/// Each empty tile seeds its own flood, each with a fresh visited array.
		/// </summary>
		public static void FloodFillEmpty()
		{
			foreach (Element element in Elements)
			{
				if (element.Empty)
				{
					FloodFill ((int) element.Index.x, (int) element.Index.y, new bool[Width, Height]);
				}
			}
		}

		/// <summary>
		/// Uses the same shuffle and skip rules as ShuffleBombs, capped by ArtifactNumber.
		/// </summary>
		public static void ShuffleArtifacts()
		{
			int[] positions = new int[CustomUnitySingleton <Main> .Instance.BoardLenght * CustomUnitySingleton <Main> .Instance.BoardHeight];
			for (int i = 0; i < positions.Length; i++)
			{
				positions[i] = i;
			}

			for (int i = 0; i < positions.Length; i++) {
				int temp = positions[i];
				int randomIndex = UnityEngine.Random.Range(i, positions.Length);
				positions[i] = positions[randomIndex];
				positions[randomIndex] = temp;
			}

			for (int i = 0; i < positions.Length && PlacedArtifacts < CustomUnitySingleton <Main> .Instance.ArtifactNumber; i++)
			{
				int index = positions[i];
				int y = index / CustomUnitySingleton <Main> .Instance.BoardLenght;
				int x = index - y * CustomUnitySingleton <Main> .Instance.BoardLenght;

				if (Elements [x, y].Rock || Elements [x, y].Empty || Elements [x, y].Artifact || Elements [x, y].Chest || Elements [x, y].Disabled || Elements [x, y].Mine)
					continue;

				Elements [x, y].Artifact = true;
				PlacedArtifacts++;
			}
		}

		public static void RevealEmpty()
		{
			foreach (Element element in Elements)
			{
				if (element.Empty)
				{
					element.LoadTexture (AdjacentMines ((int) element.Index.x, (int) element.Index.y));
				}
			}
		}

		/// <summary>
		/// Marks as a mine the first tile, in array order, that still shows its default sprite, is
		/// active in the hierarchy and is neither a mine nor special. At most one tile changes, and
		/// none if no tile qualifies.
		/// </summary>
		public static void ReasignMine()
		{
			foreach (Element element in Elements)
			{
				if (element.Mine || element.GetComponent <SpriteRenderer> ().sprite != element.DefaultTexture || element.Rock || element.Empty || element.Artifact || element.Chest || !element.gameObject.activeInHierarchy)
					continue;

				element.Mine = true;
				return;
			}
		}

		/// <summary>
		/// Loops over the 3x3 clamped to the board. Only tiles still showing DefaultTexture and not
		/// empty lose their tap event, and among those only the unflagged ones are unrevealed.
		/// </summary>
		public static void Show9(int x, int y)
		{
			for(int i = Math.Max(x - 1, 0); i <= x + 1 && i < CustomUnitySingleton <Main> .Instance.BoardLenght; i++)
			{
				for(int j = Math.Max(y - 1, 0); j <= y + 1 && j < CustomUnitySingleton <Main> .Instance.BoardHeight; j++)
				{
					if (Elements[i, j].GetComponent <SpriteRenderer>().sprite != Elements[i, j].DefaultTexture)
						continue;

					if (Elements[i, j].Empty)
						continue;

					Elements[i, j].DisableTapEvent();

					if(!Elements[i, j].Flag)
						Elements[i, j].Unreveal();
				}
			}
		}

		/// <summary>
		/// The CollectPhase check on Main keeps a finished board from starting the collect phase
		/// twice.
		/// </summary>
		public static void Sqare9(int x, int y)
		{
			ScoringSystem.TotalScore += CurrentPoints;
			UIManager.UpdateScore ();

			if (IsFinished () && !CustomUnitySingleton <Main> .Instance.CollectPhase)
				CollectPhase ();
		}

		public static void HorizontalLine(int x, int y)
		{
			ScoringSystem.TotalScore += CurrentPoints;
			UIManager.UpdateScore ();

			if (IsFinished () && !CustomUnitySingleton <Main> .Instance.CollectPhase)
				CollectPhase ();	
		}

		public static void VerticalLine(int x, int y)
		{
			ScoringSystem.TotalScore += CurrentPoints;
			UIManager.UpdateScore ();

			if (IsFinished () && !CustomUnitySingleton <Main> .Instance.CollectPhase)
				CollectPhase ();
		}

		/// <summary>
		/// Hides every coin and blocks every tap, which ends coin collection.
		/// </summary>
		public static void EndCollectPhase()
		{
			foreach (Element element in Elements)
			{
				element.DisableTapEvent ();
				element.Coin.SetActive (false);
			}
		}

		/// <summary>
		/// Redraws until it finds a cell off the border, so all eight neighbours exist for
		/// SurroundChest. This needs Width and Height of at least 3 to ever find one.
		/// </summary>
		public static void ChestGenerator()
		{
			while (true) {
				int randomIndex = UnityEngine.Random.Range (0, Width * Height);
				int y = randomIndex / CustomUnitySingleton <Main> .Instance.BoardLenght;
				int x = randomIndex - y * CustomUnitySingleton <Main> .Instance.BoardLenght;

				if (x == 0 || x == Width - 1 || y == 0 || y == Height - 1)
					continue;

				Elements [x, y].Chest = true;
				SurroundChest (x, y);
				break;
			}
		}

		/// <summary>
		/// Assumes an interior cell and indexes the neighbours without bounds checks. MineAt
		/// ignores the chest tile itself, but the ring still counts as mines.
		/// </summary>
		public static void SurroundChest(int x, int y)
		{
			Elements [x - 1, y - 1].Mine = true;
			Elements [x - 1, y].Mine = true;
			Elements [x - 1, y + 1].Mine = true;
			Elements [x, y - 1].Mine = true;

			Elements [x, y + 1].Mine = true;
			Elements [x + 1, y - 1].Mine = true;
			Elements [x + 1, y].Mine = true;
			Elements [x + 1, y + 1].Mine = true;
		}

		/// <summary>
		/// Chords each in-board neighbour that is not a mine and whose flag count matches its mine
		/// count.
		/// </summary>
		public static void ClearArroundFlag(int x, int y)
		{			
			for (int p = x - 1; p <= x + 1; p++)
			{
				for (int q = y - 1; q <= y + 1; q++)
				{
					if (p == x && q == y)
						continue;

					if (p < 0 || q < 0 || p > Width - 1 || q > Height - 1)
						continue;

					if (AdjacentFlags (p, q) == AdjacentMines (p, q) && !Elements [p, q].Mine)
						Clear9 (p, q);
				}
			}
		}
	}
}
