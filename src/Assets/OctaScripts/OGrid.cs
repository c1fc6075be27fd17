/*
 * Holds one static board of ElementOctagon cells, sized from the Main singleton during static
 * initialization, plus counters the methods share. Setup methods scatter mines, empty cells,
 * artifacts and a chest by shuffling flat positions and marking eligible cells. Play methods
 * reveal cells through FloodFill, which also scores them, then call IsFinished to start the
 * collect phase, where mines become coin tiles. Neighbour counting uses only the four orthogonal
 * cells.
 */
using UnityEngine;
using OctaGrid;

namespace OctaGrid
{
	public class Grid 
	{
		/// <summary>
		/// Width and Height are read once at static initialization, so a later change to Main's
		/// board size is not seen here unless these fields are assigned again.
		/// </summary>
		public static int Width = CustomUnitySingleton<Main>.Instance.BoardLenght;
		public static int Height = CustomUnitySingleton<Main>.Instance.BoardHeight;
		/// <summary>
		/// These are running totals for the shuffle methods. None of those methods reset them, so a
		/// value left from an earlier board counts toward the next target.
		/// </summary>
		public static int PlacedBombs = 0;
		public static int[] BombPositions;
		public static int HeadStartRevealed = 0;
		public static int CurrentPoints = 0;
		public static int PlacedEmpty = 0;
		public static int PlacedArtifacts = 0;
		public static ElementOctagon[,] Elements = new ElementOctagon[Width, Height];
		
		public static void UncoverMines()
		{
			foreach (ElementOctagon element in Elements)
			{
				if (element.Mine)
				{
					element.LoadTexture(0);
				}
			}
		}
		public static bool MineAt(int x, int y)
		{
			if (x >= 0 && y >= 0 && x < Width && y < Height)
			{
				// Out-of-range coordinates count as no mine. A cell that is rock, empty, artifact,
				// chest or disabled never counts, even when its Mine flag is set.
				if (Elements[x, y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x, y].Chest || Elements[x, y].Disabled) return false;
				return Elements[x, y].Mine;
			}
			return false;

		}
		public static bool FlagAt(int x, int y)
		{
			if (x >= 0 && y >= 0 && x < Width && y < Height)
			{
				return Elements[x, y].Flag;
			}
			return false;
		}
		public static void EndGame()
		{
			foreach (ElementOctagon element in Elements)
			{
				element.DisableTapEvent();
			}
			CustomUnitySingleton<Main>.Instance.GameMode = string.Empty;
			CustomUnitySingleton<Main>.Instance.LoseGame();
		}
		//Change texture based on the revealed mines
		public static void CollectPhase()
		{
			// Flags mode skips FinalScore; every other mode scores before the collect phase
			// starts.
			if (!CustomUnitySingleton<Main>.Instance.GameModeFlags)
			{
				ScoringSystem.FinalScore();
			}

			CustomUnitySingleton<Main>.Instance.ActivateCollectPhase();
			// Each non-disabled, non-mine cell shows its adjacent-mine count and loses tap input.
			// Mines are handled afterwards by DefuseMines.
			foreach (ElementOctagon element in Elements)
			{
				if (element.Disabled) continue;
				if (element.Mine) continue;
				element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
				element.DisableTapEvent();
			}

			DefuseMines();
		}
		/// <summary>
		/// Turns every mine into a tappable coin tile: its flag is removed, its sprite becomes the
		/// first EmptyTextures entry and its Coin is shown.
		/// </summary>
		public static void DefuseMines()
		{
			foreach (ElementOctagon element in Elements)
			{
				if (!element.Mine) continue;
				element.RemoveFlag();
				element.GetComponent<SpriteRenderer>().sprite = element.EmptyTextures[0];
				element.Coin.SetActive(true);
				element.EnableTapEvents();
			}
		}
		//Get number of adjecent mines
		public static int AdjacentMines(int x, int y)
		{
			// Only the four orthogonal neighbours are checked, so the result is 0 to 4. For (0,
			// 0), the (0, -1) and (-1, 0) checks fall outside the board and add nothing.
			int sum = 0;

			if (MineAt(x, y + 1))
				sum++;
			if (MineAt(x + 1, y))
				sum++;
			if (MineAt(x, y - 1))
				sum++;
			if (MineAt(x - 1, y))
				sum++;

			return sum;
		}
		public static int AdjacentFlags(int x, int y)
		{
			// Follows the same four-neighbour pattern as AdjacentMines but counts flags;
			// out-of-range cells add nothing.
			int sum = 0;

			if (FlagAt(x, y + 1))
				sum++;
			if (FlagAt(x + 1, y))
				sum++;
			if (FlagAt(x, y - 1))
				sum++;
			if (FlagAt(x - 1, y))
				sum++;

			return sum;
		}
		public static void Clear9(int x, int y)
		{
			// The clear, and the move count, go ahead only when the flags around the cell equal
			// its mine count, both measured on the four orthogonal neighbours.
			if (AdjacentFlags(x, y) != AdjacentMines(x, y))
				return;
			CustomUnitySingleton<Main>.Instance.MovesNumber++;
			foreach (ElementOctagon tile in Elements[x, y].TilesArround())
			{
				if (tile.Disabled || tile.Rock) continue;
				if (tile.Mine)
				{

					if (tile.Flag) continue;
					if (!tile.Flag)
					{
						// An active shield absorbs the first unflagged mine reached: the shield is
						// used up, the mine is flagged and the clear stops there.
						if (CustomUnitySingleton<Main>.Instance.Shield)
						{
							CustomUnitySingleton<Main>.Instance.Shield = false;
							CustomUnitySingleton<Main>.Instance.ShieldGo.SetActive(false);
							tile.FlagGO();
							return;
						}

						// Without a shield the mines are shown. The game still enters the collect
						// phase if no covered safe cell remains; otherwise it is lost.
						UncoverMines();

						if (IsFinished())
						{
							CollectPhase();
							return;
						}

						EndGame();

						return;
					}

				}
				// Each safe neighbour is revealed and flood-filled with a fresh visited array. The
				// finish check runs after every one, so the collect phase can start partway
				// through the loop.
				tile.LoadTexture(AdjacentMines((int)tile.Index.x, (int)tile.Index.y));
				FloodFill((int)tile.Index.x, (int)tile.Index.y, new bool[Width, Height]);
				if (IsFinished())
				{
					CollectPhase();
					return;
				}
			}
		}
		
		/// <summary>
		/// Recursive reveal that stops at the board edges, at disabled or rock cells and at cells
		/// already visited in this fill.
		/// </summary>
		public static void FloodFill(int x, int y, bool[,] visited)
		{
			if (x < 0 || y < 0 || x >= Width || y >= Height)
				return;
			if (Elements[x, y].Disabled || Elements[x, y].Rock)
				return;
			if (visited[x, y]) return;
			Elements[x, y].EnableDoubleTap();
			Elements[x, y].LoadTexture(AdjacentMines(x, y));
			if (!Elements[x, y].Clicked && !Elements[x, y].Mine)
			{
				// A safe cell scores once, on its first reveal: 100 plus 100 per adjacent mine, so
				// a cell with 2 mines around it adds 300.
				ScoringSystem.TotalScore += (AdjacentMines(x, y) * 100 + 100);
			}
			Elements[x, y].Clicked = true;
			// Cells with a count above zero are revealed but neither expanded nor marked visited,
			// so only zero cells spread the fill; Clicked keeps them from scoring twice.
			if (AdjacentMines(x, y) > 0)
			{
				return;
			}
			visited[x, y] = true;
			FloodFill(x - 1, y, visited);
			FloodFill(x + 1, y, visited);
			FloodFill(x, y - 1, visited);
			FloodFill(x, y + 1, visited);
			
		}
		public static bool IsFinished()
		{
			foreach (ElementOctagon element in Elements)
			{
				// The board counts as finished once no covered cell remains apart from mines.
				if (element.IsCovered() && !element.Mine) return false;
			}
			return true;
		}
			
		public static void HeadStartReveal()
		{
			HeadStartRevealed = 0;
			int[] allpositions = new int[CustomUnitySingleton<Main>.Instance.BoardHeight * CustomUnitySingleton<Main>.Instance.BoardLenght];
			for (int i = 0; i < allpositions.Length; i++)
			{
				allpositions[i] = i;
			}

			// Fisher–Yates shuffle: each slot swaps with a random slot at or after it, because
			// Unity's integer Random.Range excludes its upper bound.
			for (int i = 0; i < allpositions.Length; i++)
			{
				int temp = allpositions[i];
				int randomIndex = Random.Range(i, allpositions.Length);
				allpositions[i] = allpositions[randomIndex];
				allpositions[randomIndex] = temp;
			}

			for (int i = 0; i < allpositions.Length && HeadStartRevealed < CustomUnitySingleton<Main>.Instance.ToRevealHeadStart; i++)
			{
				int position = allpositions[i];
				int currentline = position / CustomUnitySingleton<Main>.Instance.BoardLenght;
				int currentcollumn = position - currentline * CustomUnitySingleton<Main>.Instance.BoardLenght;
				// Mines, rocks, chests, disabled, empty and already clicked cells are skipped and
				// do not count toward the head start.
				if (Elements[currentcollumn, currentline].Mine || Elements[currentcollumn, currentline].Rock || Elements[currentcollumn, currentline].Chest || Elements[currentcollumn, currentline].Disabled || Elements[currentcollumn, currentline].Empty || Elements[currentcollumn, currentline].Clicked) continue;
				if (Elements[currentcollumn, currentline].Mine)
				{
					Elements[currentcollumn, currentline].FlagGO();
				}
				else
				{
					// The cell scores as it would in FloodFill, and gets double tap only when it
					// has adjacent mines.
					Elements[currentcollumn, currentline].LoadTexture(AdjacentMines(currentcollumn, currentline));
					ScoringSystem.TotalScore += (AdjacentMines(currentcollumn, currentline) * 100 + 100);
					Elements[currentcollumn, currentline].Clicked = true;
					if (AdjacentMines(currentcollumn, currentline) != 0)
					{
						Elements[currentcollumn, currentline].EnableDoubleTap();
					}
				}
				// In flags mode the reveal also spreads through FloodFill.
				if (CustomUnitySingleton<Main>.Instance.GameModeFlags)
					FloodFill(currentcollumn, currentline, new bool[Width, Height]);
				HeadStartRevealed++;
			}
			
			ShuffleEmpty();
		}

		//Shuffle bomb locations
		public static void ShuffleBombs()
		{
			// The shuffled order is kept in BombPositions. Mines go to the first positions whose
			// cell is not rock, empty, artifact, chest, disabled or already a mine, until
			// PlacedBombs reaches BombsNumber.
			BombPositions = new int[CustomUnitySingleton<Main>.Instance.BoardLenght * CustomUnitySingleton<Main>.Instance.BoardHeight];

			for (int i = 0; i < BombPositions.Length; i++)
			{
				BombPositions[i] = i;
			}

			for (int i = 0; i < BombPositions.Length; i++)
			{
				int temp = BombPositions[i];
				int randomIndex = Random.Range(i, BombPositions.Length);
				BombPositions[i] = BombPositions[randomIndex];
				BombPositions[randomIndex] = temp;
			}

			for (int i = 0; i < BombPositions.Length && PlacedBombs < CustomUnitySingleton<Main>.Instance.BombsNumber; i++)
			{
				int position = BombPositions[i];
				int currentline = position / CustomUnitySingleton<Main>.Instance.BoardLenght;
				int currentcollumn = position - currentline * CustomUnitySingleton<Main>.Instance.BoardLenght;
				if (Elements[currentcollumn, currentline].Rock || Elements[currentcollumn, currentline].Empty || Elements[currentcollumn, currentline].Artifact || Elements[currentcollumn, currentline].Chest || Elements[currentcollumn, currentline].Disabled || Elements[currentcollumn, currentline].Mine) continue;
				Elements[currentcollumn, currentline].Mine = true;
				PlacedBombs++;
			}

		}

		/// <summary>
		/// Marks a cell empty only if it is unmarked and has no adjacent mine, so mines must be
		/// placed first. Fewer than EmptyNumber are placed if too few cells qualify.
		/// </summary>
		public static void ShuffleEmpty()
		{
			int[] allpositions = new int[CustomUnitySingleton<Main>.Instance.BoardLenght * CustomUnitySingleton<Main>.Instance.BoardHeight];
			for (int i = 0; i < allpositions.Length; i++)
			{
				allpositions[i] = i;
			}

			for (int i = 0; i < allpositions.Length; i++)
			{
				int temp = allpositions[i];
				int randomIndex = Random.Range(i, allpositions.Length);
				allpositions[i] = allpositions[randomIndex];
				allpositions[randomIndex] = temp;
			}

			for (int i = 0; i < allpositions.Length && PlacedEmpty < CustomUnitySingleton<Main>.Instance.EmptyNumber; i++)
			{
				int position = allpositions[i];
				int currentline = position / CustomUnitySingleton<Main>.Instance.BoardLenght;
				int currentcollumn = position - currentline * CustomUnitySingleton<Main>.Instance.BoardLenght;
				if (Elements[currentcollumn, currentline].Rock || Elements[currentcollumn, currentline].Empty || Elements[currentcollumn, currentline].Artifact || Elements[currentcollumn, currentline].Chest || Elements[currentcollumn, currentline].Disabled || Elements[currentcollumn, currentline].Mine || AdjacentMines(currentcollumn, currentline) != 0) continue;
				Elements[currentcollumn, currentline].Empty = true;
				PlacedEmpty++;
			}
		}
		/// <summary>
		/// Runs a separate flood fill, with its own visited array, from each empty cell.
		/// </summary>
		public static void FloodFillEmpty()
		{
			
			foreach (ElementOctagon element in Elements)
			{
				if (element.Empty)
				{
					FloodFill((int)element.Index.x, (int)element.Index.y, new bool[Width, Height]);

				}
			}
			
		}

		/// <summary>
		/// Uses the same shuffle and placement as ShuffleBombs, marking artifacts up to
		/// ArtifactNumber.
		/// </summary>
		public static void ShuffleArtifacts()
		{
			int[] allpositions = new int[CustomUnitySingleton<Main>.Instance.BoardLenght * CustomUnitySingleton<Main>.Instance.BoardHeight];
			for (int i = 0; i < allpositions.Length; i++)
			{
				allpositions[i] = i;
			}

			for (int i = 0; i < allpositions.Length; i++)
			{
				int temp = allpositions[i];
				int randomIndex = Random.Range(i, allpositions.Length);
				allpositions[i] = allpositions[randomIndex];
				allpositions[randomIndex] = temp;
			}

			for (int i = 0; i < allpositions.Length && PlacedArtifacts < CustomUnitySingleton<Main>.Instance.ArtifactNumber; i++)
			{
				int position = allpositions[i];
				int currentline = position / CustomUnitySingleton<Main>.Instance.BoardLenght;
				int currentcollumn = position - currentline * CustomUnitySingleton<Main>.Instance.BoardLenght;
				if (Elements[currentcollumn, currentline].Rock || Elements[currentcollumn, currentline].Empty || Elements[currentcollumn, currentline].Artifact || Elements[currentcollumn, currentline].Chest || Elements[currentcollumn, currentline].Disabled || Elements[currentcollumn, currentline].Mine) continue;
				Elements[currentcollumn, currentline].Artifact = true;
				PlacedArtifacts++;
			}
		}

		/// <summary>
		/// Shows the count on each empty cell without scoring it or setting Clicked.
		/// </summary>
		public static void RevealEmpty()
		{
			foreach (ElementOctagon element in Elements)
			{
				if (element.Empty)
				{
					element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
				}
			}

		}
		/// <summary>
		/// Gives the Mine flag to the first eligible cell in array order (second index fastest),
		/// then stops. The cell must be active, still on its default sprite, and not a mine, rock,
		/// empty, artifact or chest.
		/// </summary>
		public static void ReasignMine()
		{
			foreach (ElementOctagon element in Elements)
			{
				if (element.Mine || element.GetComponent<SpriteRenderer>().sprite != element.DefaultTexture || element.Rock || element.Empty || element.Artifact || element.Chest || !element.gameObject.activeInHierarchy) continue;
				element.Mine = true;
				return;
			}
		}

		/// <summary>
		/// For each surrounding tile still on its default sprite: input is disabled, the count is
		/// shown, and then Unreveal runs unless the tile is flagged.
		/// </summary>
		public static void Show9(int x, int y)
		{
			foreach (ElementOctagon tile in Elements[x, y].TilesArround())
			{
				if (tile.GetComponent<SpriteRenderer>().sprite != tile.DefaultTexture) continue;
				tile.DisableTapEvent();
				tile.LoadTexture(AdjacentMines((int)tile.Index.x, (int)tile.Index.y));
				if (!tile.Flag)
					tile.Unreveal();
			}
		}
		/// <summary>
		/// Reveals the tiles around a cell and flags any mine found instead of setting it off. The
		/// loop stops once Main reports the collect phase.
		/// </summary>
		public static void Sqare9(int x, int y)
		{
			foreach (ElementOctagon tile in Elements[x, y].TilesArround())
			{
				if (CustomUnitySingleton<Main>.Instance.CollectPhase) break;
				if (tile.Disabled || tile.Rock) continue;
				FloodFill((int)tile.Index.x, (int)tile.Index.y, new bool[Width, Height]);
				// Chest tiles still go through FloodFill but are never flagged.
				if (tile.Chest) continue;
				if (tile.Mine)
				{
					bool flagged = tile.Flag;
					tile.FlagGO();
					tile.ResetTexture();
						// In flags mode each newly flagged mine counts toward FlagNumber; reaching
						// it starts the collect phase and resets the counter.
						if (CustomUnitySingleton<Main>.Instance.GameModeFlags && !flagged)
						{
							CustomUnitySingleton<Main>.Instance.RevealedFlags++;
							if (CustomUnitySingleton<Main>.Instance.RevealedFlags == CustomUnitySingleton<Main>.Instance.FlagNumber)
							{
								CollectPhase();
								CustomUnitySingleton<Main>.Instance.RevealedFlags = 0;
							}
						}
				}
			}
			// CurrentPoints is added once after the whole area. The score display is then
			// refreshed, and the finish check runs unless the collect phase has already begun.
			ScoringSystem.TotalScore += CurrentPoints;

			UIManager.UpdateScore();
			if (IsFinished() && !CustomUnitySingleton<Main>.Instance.CollectPhase)
			{
				CollectPhase();
			}
		}

		/// <summary>
		/// Same steps as Sqare9 along the row through (x, y), from x - 4 to x + 4; with x = 2,
		/// cells -2 and -1 are skipped, leaving 0 to 6.
		/// </summary>
		public static void HorizontalLine(int x, int y)
		{
			for (int xaux = x - 4; xaux <= x + 4; xaux++)
			{
				if (CustomUnitySingleton<Main>.Instance.CollectPhase) break;
				if (xaux < 0 || xaux >= Width) continue;
				if (Elements[xaux, y].Disabled || Elements[xaux, y].Rock) continue;
				FloodFill(xaux, y, new bool[Width, Height]);
				if (Elements[xaux, y].Chest) continue;
				if (Elements[xaux, y].Mine)
				{
					bool flagged = Elements[xaux, y].Flag;
					Elements[xaux, y].FlagGO();
					Elements[xaux, y].ResetTexture();
					if (CustomUnitySingleton<Main>.Instance.GameModeFlags && !flagged)
					{
						CustomUnitySingleton<Main>.Instance.RevealedFlags++;
						if (CustomUnitySingleton<Main>.Instance.RevealedFlags == CustomUnitySingleton<Main>.Instance.FlagNumber)
						{
							CollectPhase();
							CustomUnitySingleton<Main>.Instance.RevealedFlags = 0;
						}
					}
				}
			}
			ScoringSystem.TotalScore += CurrentPoints;

			UIManager.UpdateScore();
			if (IsFinished() && !CustomUnitySingleton<Main>.Instance.CollectPhase)
			{
				CollectPhase();
			}
		}
		/// <summary>
		/// Same as HorizontalLine but along the column, from y - 4 to y + 4, clipped to the board.
		/// </summary>
		public static void VerticalLine(int x, int y)
		{
			for (int yaux = y - 4; yaux <= y + 4; yaux++)
			{
				if (CustomUnitySingleton<Main>.Instance.CollectPhase) break;
				if (yaux < 0 || yaux >= Height) continue;
				if (Elements[x, yaux].Disabled || Elements[x, yaux].Rock) continue;
				FloodFill(x, yaux, new bool[Width, Height]);
				if (Elements[x, yaux].Chest) continue;
				if (Elements[x, yaux].Mine)
				{
					bool flagged = Elements[x, yaux].Flag;
					Elements[x, yaux].FlagGO();
					Elements[x, yaux].ResetTexture();
					if (CustomUnitySingleton<Main>.Instance.GameModeFlags && !flagged)
					{
						CustomUnitySingleton<Main>.Instance.RevealedFlags++;
						if (CustomUnitySingleton<Main>.Instance.RevealedFlags == CustomUnitySingleton<Main>.Instance.FlagNumber)
						{
							CollectPhase();
							CustomUnitySingleton<Main>.Instance.RevealedFlags = 0;
						}
					}
				}
			}
			ScoringSystem.TotalScore += CurrentPoints;
			UIManager.UpdateScore();
			if (IsFinished() && !CustomUnitySingleton<Main>.Instance.CollectPhase)
			{
				CollectPhase();
			}
		}

		/// <summary>
		/// Disables input and hides the coin on every cell.
		/// </summary>
		public static void EndCollectPhase()
		{
			foreach (ElementOctagon element in Elements)
			{
				element.DisableTapEvent();
				element.Coin.SetActive(false);
			}
		}

		/// <summary>
		/// Picks random cells until one is off the border, so all four orthogonal neighbours exist
		/// for SurroundChest. Width and Height must be at least 3 for such a cell to exist.
		/// </summary>
		public static void ChestGenerator()
		{
			while (true)
			{
				int position = Random.Range(0, Width * Height);
				int gridline = position / CustomUnitySingleton<Main>.Instance.BoardLenght;
				int gridcollumn = position - gridline * CustomUnitySingleton<Main>.Instance.BoardLenght;
				if (gridcollumn == 0 || gridcollumn == Width-1 || gridline == 0 || gridline == Height-1) continue;
				Elements[gridcollumn, gridline].Chest = true;

				SurroundChest(gridcollumn, gridline);
				return;
				
			}
		}
		/// <summary>
		/// Sets the Mine flag on the chest's four orthogonal neighbours, whatever they held before,
		/// so x and y must be interior.
		/// </summary>
		public static void SurroundChest(int x, int y)
		{
			Elements[x - 1, y].Mine = true;
			Elements[x, y - 1].Mine = true;
			Elements[x, y + 1].Mine = true;
			Elements[x + 1, y].Mine = true;
		}
		/// <summary>
		/// For each surrounding non-mine tile whose flag count matches its mine count, runs Clear9
		/// on that tile.
		/// </summary>
		public static void ClearArroundFlag(int x, int y)
		{
			foreach (ElementOctagon tile in Elements[x, y].TilesArround())
			{
				if (AdjacentFlags((int)tile.Index.x, (int)tile.Index.y) == AdjacentMines((int)tile.Index.x, (int)tile.Index.y) && !tile.Mine)
				{
					Clear9((int)tile.Index.x, (int)tile.Index.y);
				}
			}
		}


	}
}
