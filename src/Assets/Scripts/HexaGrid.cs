/*
 * Runs a hexagonal minesweeper board held in one static grid of tiles. Setup randomly places
 * bombs, chest rings, artifacts, a head-start reveal and then empty tiles, each placement reading
 * flags the earlier ones set. During play, PressArround, Clear9 and FloodFill reveal tiles, add to
 * ScoringSystem.TotalScore and call IsFinished, which moves the game into CollectPhase or ends it
 * through EndGame. All methods share the static Elements array and counters, so state persists
 * across calls until something resets it. Every neighbour walk uses the same column-parity rule to
 * pick the six hex neighbours.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace HexaGrid
{
    public class Grid
    {
        /// <summary>
        /// Keeps the shuffled cell order from the most recent ShuffleBombs call.
        /// </summary>
        public static int[] BombPositions;
        /// <summary>
        /// Added to the total by Sqare9, HorizontalLine and VerticalLine.
        /// </summary>
        public static int CurrentPoints = 0;
        /// <summary>
        /// Static initializers run in textual order on first use of the class, so Width and Height
        /// are read once from Main before Elements is sized from them.
        /// </summary>
        public static int Width = CustomUnitySingleton<Main>.Instance.BoardLenght;
        public static int Height = CustomUnitySingleton<Main>.Instance.BoardHeight;

        public static ElementHex[,] Elements = new ElementHex[Width, Height];

        /// <summary>
        /// These placement counters are not reset by the shuffle methods; each shuffle loop stops
        /// when its counter reaches Main's target.
        /// </summary>
        public static int PlacedBombs = 0;
        /// <summary>
        /// Reset to zero at the start of each HeadStartReveal call.
        /// </summary>
        public static int HeadStartRevealed = 0;
        public static int PlacedEmpty = 0;
        public static int PlacedArtifacts = 0;

        /// <summary>
        /// Draws every mine with texture 0, whatever its other flags.
        /// </summary>
        public static void UncoverMines()
        {
            foreach (ElementHex element in Elements)
            {
                if (element.Mine)
                {
                    element.LoadTexture(0);
                }
            }
        }

        /// <summary>
        /// Returns false for out-of-range coordinates and for rock, empty, artifact, chest or
        /// disabled tiles, even when Mine is set on them, so those tiles never add to a neighbour's
        /// count.
        /// </summary>
        public static bool MineAt(int x, int y)
        {
            if (x >= 0 && y >= 0 && x < Width && y < Height)
            {
                if (Elements[x, y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x, y].Chest || Elements[x, y].Disabled)
                {
                    return false;
                }
                else
                {
                    return Elements[x, y].Mine;
                }
            }

            return false;
        }

        /// <summary>
        /// Out-of-range coordinates count as unflagged. Unlike MineAt, a flag on any tile counts,
        /// whatever its type.
        /// </summary>
        public static bool FlagAt(int x, int y)
        {
            if (x >= 0 && y >= 0 && x < Width && y < Height)
            {
                return Elements[x, y].Flag;
            }

            return false;
        }
        /// <summary>
        /// Turns off tapping on every tile.
        /// </summary>
        public static void EndGame()
        {
            foreach(ElementHex element in Elements)
            {
                element.DisableTapEvent();
            }
        }

        /// <summary>
        /// Clears the game mode before calling the lose handler.
        /// </summary>
        public static void Die()
        {
            CustomUnitySingleton<Main>.Instance.GameMode = string.Empty;

            Main.Instance.LoseGame();
        }

        /// <summary>
        /// Presses every hex neighbour of the tile that is not disabled, rock, flagged, clicked or
        /// empty. The tile itself is skipped.
        /// </summary>
        public static void PressArround(Vector2 coords)
        {
            int x = (int)coords.x;
            int y = (int)coords.y;

            for (int i = x - 1; i <= x + 1; i++)
            {
                for (int j = y - 1; j <= y + 1; j++)
                {
                    if (i < 0 || i >= Width || j < 0 || j >= Height)
                        continue;

                    if (Elements[i, j].Disabled || Elements[i, j].Rock || Elements[i, j].Flag || Elements[i, j].Clicked || Elements[i, j].Empty)
                        continue;

                    // Hex parity rule: an odd column has no upper-diagonal neighbours, e.g. x=3
                    // drops (2,y-1) and (4,y-1) and keeps (2,y+1) and (4,y+1).
                    if ((i == x - 1 && j == y - 1) || (i == x + 1 && j == y - 1))
                    {
                        if (x % 2 == 1)
                            continue;
                    }

                    // An even column instead drops the lower diagonals; the same two checks recur
                    // in every neighbour walk in this class.
                    if ((i == x + 1 && j == y + 1) || (i == x - 1 && j == y + 1))
                    {
                        if (x % 2 != 1)
                            continue;
                    }

                    if (i == x && j == y)
                        continue;

                    Elements[i, j].PressTile();
                }
            }
        }

        /// <summary>
        /// Ends play and starts coin collection: numbers are shown on all safe tiles, their taps
        /// are disabled, and then only the defused mines stay tappable.
        /// </summary>
        public static void CollectPhase()
        {
            // The final score is computed here only when not in flags mode.
            if (!CustomUnitySingleton<Main>.Instance.GameModeFlags)
            {
                ScoringSystem.FinalScore();
            }

            CustomUnitySingleton<Main>.Instance.ActivateCollectPhase();

            // Disabled tiles and mines are skipped; mines are handled by DefuseMines below.
            foreach (ElementHex element in Elements)
            {
                if (element.Disabled) continue;

                if (element.Mine)
                    continue;


                element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
                element.DisableTapEvent();
            }

            // Must run after the loop above, which disabled taps on the safe tiles; the mines then
            // get taps enabled again.
            DefuseMines();
        }

        /// <summary>
        /// Turns each mine into a collectable tile: the flag is removed, the empty sprite is shown,
        /// the coin appears and taps are enabled.
        /// </summary>
        public static void DefuseMines()
        {
            foreach (ElementHex element in Elements)
            {
                if (element.Mine)
                {
                    element.RemoveFlag();
                    element.GetComponent<SpriteRenderer>().sprite = element.EmptyTextures[0]; // Load empty

                    element.Coin.SetActive(true);

                    element.EnableTapEvents();
                }
            }
        }

        /// <summary>
        /// Counts mines among the six hex neighbours: four orthogonal ones plus two diagonals
        /// picked by column parity. For example, at (2,5) the checked cells are (2,6), (3,5),
        /// (2,4), (1,5), (3,4) and (1,4).
        /// </summary>
        public static int AdjacentMines(int x, int y)
        {
            int count = 0;

            if (MineAt(x, y + 1))
            {
                count++;
            }

            if (MineAt(x + 1, y))
            {
                count++;
            }

            if (MineAt(x, y - 1))
            {
                count++;
            }

            if (MineAt(x - 1, y))
            {
                count++;
            }

            // x % 2 != 1 also covers negative x, since -1 % 2 is -1 in C#, so such columns take
            // the even branch.
            if (x % 2 != 1)
            {
                if (MineAt(x + 1, y - 1))
                {
                    count++;
                }

                if (MineAt(x - 1, y - 1))
                {
                    count++;
                }
            }
            else
            {
                if (MineAt(x - 1, y + 1))
                {
                    count++;
                }

                if (MineAt(x + 1, y + 1))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Same six-neighbour walk as AdjacentMines, counting flags via FlagAt.
        /// </summary>
        public static int AdjacentFlags(int x, int y)
        {
            int count = 0;

            if (FlagAt(x, y + 1))
            {
                count++;
            }

            if (FlagAt(x + 1, y))
            {
                count++;
            }

            if (FlagAt(x, y - 1))
            {
                count++;
            }

            if (FlagAt(x - 1, y))
            {
                count++;
            }

            if (x % 2 != 1)
            {
                if (FlagAt(x + 1, y - 1))
                {
                    count++;
                }

                if (FlagAt(x - 1, y - 1))
                {
                    count++;
                }
            }
            else
            {
                if (FlagAt(x - 1, y + 1))
                {
                    count++;
                }

                if (FlagAt(x + 1, y + 1))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Chord action: when the flags around a tile match its mine count, every unflagged hex
        /// neighbour is revealed. A wrong flag exposes an unflagged mine, which uses up the shield
        /// or ends the game.
        /// </summary>
        public static void Clear9(int x, int y)
        {
            // Does nothing, and does not count a move, unless the counts match; e.g. 2 flags
            // against 3 mines returns at once.
            if (AdjacentFlags(x, y) != AdjacentMines(x, y))
                return;

            // Counted once per chord that goes ahead, whatever its outcome.
            Main.Instance.MovesNumber++;

            for (int i = x - 1; i <= x + 1; i++)
            {
                for (int j = y - 1; j <= y + 1; j++)
                {
                    if (i < 0 || i >= Width || j < 0 || j >= Height)
                        continue;

                    if ((i == x - 1 && j == y - 1) || (i == x + 1 && j == y - 1))
                    {
                        if (x % 2 == 1)
                            continue;
                    }

                    if ((i == x + 1 && j == y + 1) || (i == x - 1 && j == y + 1))
                    {
                        if (x % 2 != 1)
                            continue;
                    }

                    if (Elements[i, j].Disabled || Elements[i, j].Rock)
                        continue;

                    if (i == x && j == y)
                        continue;

                    // Flagged mines are left alone; an unflagged mine triggers the shield or loss
                    // branch and stops the walk.
                    if (Elements[i, j].Mine)
                    {
                        if (Elements[i, j].Flag)
                            continue;
                        else if (!Elements[i, j].Flag)
                        {
                            // The shield absorbs one hit: it is used up, its object is hidden and
                            // the mine is flagged instead. The remaining neighbours are not
                            // revealed.
                            if (CustomUnitySingleton<Main>.Instance.Shield)
                            {
                                CustomUnitySingleton<Main>.Instance.Shield = false;
                                CustomUnitySingleton<Main>.Instance.ShieldGo.SetActive(false);
                                Elements[i, j].FlagGO();
                                return;
                            }

                            // All mines are shown before deciding; if the only covered tiles left
                            // are mines, the round counts as finished and goes to collection
                            // rather than loss.
                            UncoverMines();

                            if (IsFinished())
                            {
                                CollectPhase();
                            }
                            else
                            {
                                EndGame();
                                Elements[i, j].GGDie();
                            }

                            return;
                        }
                    }

                    // Each safe neighbour is drawn with its count, and then a fresh visited grid
                    // starts a flood from it, so zero-count areas open up.
                    Elements[i, j].LoadTexture(AdjacentMines(i, j));

                    // The finish check runs after each neighbour, so collection can start partway
                    // through the walk and the rest is skipped.
                    FloodFill(i, j, new bool[Width, Height]);

                    if (IsFinished())
                    {
                        CollectPhase();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Recursively reveals from (x,y): each reached tile is drawn, made double-tappable, scored
        /// once and marked Clicked. The flood spreads only through tiles with zero adjacent mines.
        /// </summary>
        public static void FloodFill(int x, int y, bool[,] visited)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height)
                return;

            if (Elements[x, y].Disabled || Elements[x, y].Rock)
                return;

            // Only zero-count tiles are marked visited, so a numbered tile may be reached again
            // from several sides; the Clicked guard below stops it from being scored twice.
            if (visited[x, y])
                return;

            Elements[x, y].EnableDoubleTap();
            Elements[x, y].LoadTexture(AdjacentMines(x, y));

            // Score is 100 plus 100 per adjacent mine, e.g. a tile touching 2 mines adds 300.
            // Tiles already clicked add nothing.
            if(!Elements[x, y].Clicked && !Elements[x, y].Mine)
            {
                ScoringSystem.TotalScore += AdjacentMines(x, y) * 100 + 100;
            }

            Elements[x, y].Clicked = true;

            // Numbered tiles form the flood's border: they are revealed but do not spread it.
            if (AdjacentMines(x, y) > 0)
                return;

            // Marked before recursing so neighbours that lead back here stop at once.
            visited[x, y] = true;

            FloodFill(x - 1, y, visited);
            FloodFill(x + 1, y, visited);
            FloodFill(x, y - 1, visited);
            FloodFill(x, y + 1, visited);

            // Same parity rule as AdjacentMines: even columns spread to the upper diagonals, odd
            // columns to the lower ones.
            if (x % 2 != 1)
            {
                FloodFill(x + 1, y - 1, visited);
                FloodFill(x - 1, y - 1, visited);
            }
            else
            {
                FloodFill(x - 1, y + 1, visited);
                FloodFill(x + 1, y + 1, visited);
            }

        }

        /// <summary>
        /// True when no covered tile is safe, so covered mines alone do not block completion. An
        /// empty grid returns true.
        /// </summary>
        public static bool IsFinished()
        {
            foreach (ElementHex element in Elements)
            {
                if (element.IsCovered())
                {
                    if (!element.Mine)
                        return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Reveals up to ToRevealHeadStart random eligible tiles before play, scoring each like a
        /// flood reveal. It then places empty tiles, so empty placement always follows this reveal.
        /// </summary>
        public static void HeadStartReveal()
        {
            HeadStartRevealed = 0;

            int[] positions = new int[Main.Instance.BoardHeight * Main.Instance.BoardLenght];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

            // Fisher–Yates shuffle: Random.Range's int max is exclusive, so randomIndex falls in
            // [i, Length-1] and every ordering is equally likely.
            for (int i = 0; i < positions.Length; i++)
            {
                int temp = positions[i];
                int randomIndex = UnityEngine.Random.Range(i, positions.Length);
                positions[i] = positions[randomIndex];
                positions[randomIndex] = temp;
            }


            // Stops at the target count or when the board runs out; with too few eligible tiles
            // fewer are revealed.
            for (int i = 0; i < positions.Length && HeadStartRevealed < Main.Instance.ToRevealHeadStart; i++)
            {
                int index = positions[i];
                // Index to grid cell, row-major by board length: with BoardLenght 8, index 19
                // gives row 2, col 3.
                int row = index / Main.Instance.BoardLenght;
                int col = index - row * Main.Instance.BoardLenght;

                // Mines, rocks, chests, disabled, empty and already clicked tiles are passed over
                // without counting toward the target.
                if (Elements[col, row].Mine || Elements[col, row].Rock || Elements[col, row].Chest || Elements[col, row].Disabled || Elements[col, row].Empty || Elements[col, row].Clicked)
                {

                }
                else
                {
                    if (Elements[col, row].Mine)
                    {
                        Elements[col, row].FlagGO();
                    }
                    else
                    {
                        Elements[col, row].LoadTexture(AdjacentMines(col, row));

                        ScoringSystem.TotalScore += AdjacentMines(col, row) * 100 + 100;

                        Elements[col, row].Clicked = true;

                        // Only numbered tiles get double tap here; zero tiles get it when a flood
                        // reaches them.
                        if (AdjacentMines(col, row) != 0)
                        {
                            Elements[col, row].EnableDoubleTap();
                        }
                    }

                    // In flags mode each revealed tile also floods outward, so a zero tile can
                    // open a whole area.
                    if (Main.Instance.GameModeFlags)
                    {
                        FloodFill(col, row, new bool[Width, Height]);
                    }

                    HeadStartRevealed++;
                }
            }
            // Empty placement needs mines in place already, since it rejects tiles next to a mine.
            ShuffleEmpty();
        }

        /// <summary>
        /// Shuffles all cell indices and marks mines on the first eligible tiles until PlacedBombs
        /// reaches BombsNumber. Rocks, empties, artifacts, chests, disabled tiles and existing
        /// mines are skipped.
        /// </summary>
        public static void ShuffleBombs()
        {
            BombPositions = new int[Main.Instance.BoardLenght * Main.Instance.BoardHeight];

            for (int i = 0; i < BombPositions.Length; i++)
            {
                BombPositions[i] = i;
            }

            for (int i = 0; i < BombPositions.Length; i++)
            {
                int temp = BombPositions[i];
                int randomIndex = UnityEngine.Random.Range(i, BombPositions.Length);
                BombPositions[i] = BombPositions[randomIndex];
                BombPositions[randomIndex] = temp;
            }

            // If fewer eligible tiles exist than BombsNumber, the loop ends with fewer mines
            // placed.
            for (int i = 0; i < BombPositions.Length && PlacedBombs < Main.Instance.BombsNumber; i++)
            {
                int index = BombPositions[i];
                int row = index / Main.Instance.BoardLenght;
                int col = index - row * Main.Instance.BoardLenght;

                if (Elements[col, row].Rock || Elements[col, row].Empty || Elements[col, row].Artifact || Elements[col, row].Chest || Elements[col, row].Disabled || Elements[col, row].Mine)
                {
                    continue;
                }
                else
                {
                    Elements[col, row].Mine = true;
                    PlacedBombs++;
                }
            }
        }

        /// <summary>
        /// Marks random mine-free tiles with zero adjacent mines as Empty until PlacedEmpty reaches
        /// EmptyNumber. Empty tiles are then treated as non-mines by MineAt and skipped by
        /// PressArround.
        /// </summary>
        public static void ShuffleEmpty()
        {
            int[] emptyPositions = new int[Main.Instance.BoardLenght * Main.Instance.BoardHeight];

            for (int i = 0; i < emptyPositions.Length; i++)
            {
                emptyPositions[i] = i;
            }

            for (int i = 0; i < emptyPositions.Length; i++)
            {
                int temp = emptyPositions[i];
                int randomIndex = UnityEngine.Random.Range(i, emptyPositions.Length);
                emptyPositions[i] = emptyPositions[randomIndex];
                emptyPositions[randomIndex] = temp;
            }

            for (int i = 0; i < emptyPositions.Length && PlacedEmpty < Main.Instance.EmptyNumber; i++)
            {
                int index = emptyPositions[i];
                int row = index / Main.Instance.BoardLenght;
                int col = index - row * Main.Instance.BoardLenght;

                // The AdjacentMines check makes this depend on mines being placed first; running
                // earlier would let empties sit next to later mines.
                if (Elements[col, row].Rock || Elements[col, row].Empty || Elements[col, row].Artifact || Elements[col, row].Chest || Elements[col, row].Disabled || Elements[col, row].Mine || AdjacentMines(col, row) != 0)
                {
                    continue;
                }
                else
                {
                    Elements[col, row].Empty = true;
                    PlacedEmpty++;
                }
            }
        }

        /// <summary>
        /// Floods from every empty tile, each with its own visited grid, so regions touching
        /// several empties are walked again; Clicked keeps the score from repeating.
        /// </summary>
        public static void FloodFillEmpty()
        {
            foreach (ElementHex element in Elements)
            {
                if (element.Empty)
                {
                    FloodFill((int)element.Index.x, (int)element.Index.y, new bool[Width, Height]);
                }
            }
        }


        /// <summary>
        /// Shuffles cell indices and marks artifacts on eligible tiles until PlacedArtifacts
        /// reaches ArtifactNumber, using the same exclusions as bomb placement.
        /// </summary>
        public static void ShuffleArtifacts()
        {
            int[] artifactPositions = new int[Main.Instance.BoardLenght * Main.Instance.BoardHeight];

            for (int i = 0; i < artifactPositions.Length; i++)
            {
                artifactPositions[i] = i;
            }

            for (int i = 0; i < artifactPositions.Length; i++)
            {
                int temp = artifactPositions[i];
                int randomIndex = UnityEngine.Random.Range(i, artifactPositions.Length);
                artifactPositions[i] = artifactPositions[randomIndex];
                artifactPositions[randomIndex] = temp;
            }

            for (int i = 0; i < artifactPositions.Length && PlacedArtifacts < Main.Instance.ArtifactNumber; i++)
            {
                int index = artifactPositions[i];
                int row = index / Main.Instance.BoardLenght;
                int col = index - row * Main.Instance.BoardLenght;

                if (Elements[col, row].Rock || Elements[col, row].Empty || Elements[col, row].Artifact || Elements[col, row].Chest || Elements[col, row].Disabled || Elements[col, row].Mine)
                {
                    continue;
                }
                else
                {
                    Elements[col, row].Artifact = true;
                    PlacedArtifacts++;
                }
            }
        }

        /// <summary>
        /// Draws each empty tile with its adjacent-mine count without marking it clicked or scoring
        /// it.
        /// </summary>
        public static void RevealEmpty()
        {

            foreach (ElementHex element in Elements)
            {
                if (element.Empty)
                {
                    element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
                }

            }
        }

        /// <summary>
        /// Turns the first eligible tile into a mine and stops; an eligible tile is not a mine,
        /// still shows its default sprite, is not special and is active in the hierarchy.
        /// </summary>
        public static void ReasignMine()
        {
            // foreach over a 2D array varies the last index fastest, so the scan runs (0,0),
            // (0,1), ... and the chosen tile is the lowest x, then the lowest y.
            foreach (ElementHex element in Elements)
            {
                if (!element.Mine && element.GetComponent<SpriteRenderer>().sprite == element.DefaultTexture && !element.Rock && !element.Empty && !element.Artifact && !element.Chest)
                {
                    if (element.gameObject.activeInHierarchy)
                    {
                        element.Mine = true;

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Over the tile and its hex neighbours, tiles still showing the default sprite that are
        /// not empty get taps disabled, and unflagged ones are passed to Unreveal. The tile itself
        /// is included.
        /// </summary>
        public static void Show9(int x, int y)
        {
            // Bounds are clamped in the loop headers rather than checked inside, e.g. x=0 starts
            // at i=0.
            for (int i = Math.Max(x - 1, 0); i <= x + 1 && i < Main.Instance.BoardLenght; i++)
            {
                for (int j = Math.Max(y - 1, 0); j <= y + 1 && j < Main.Instance.BoardHeight; j++)
                {
                    // Only untouched tiles are affected; revealed tiles keep their state.
                    if (Elements[i, j].GetComponent<SpriteRenderer>().sprite != Elements[i, j].DefaultTexture)
                        continue;

                    if ((i == x - 1 && j == y - 1) || (i == x + 1 && j == y - 1))
                    {
                        if (x % 2 == 1)
                            continue;
                    }

                    if ((i == x + 1 && j == y + 1) || (i == x - 1 && j == y + 1))
                    {
                        if (x % 2 != 1)
                            continue;
                    }

                    if (Elements[i, j].Empty)
                        continue;

                    Elements[i, j].DisableTapEvent();

                    if (!Elements[i, j].Flag)
                    {
                        Elements[i, j].Unreveal();
                    }
                }
            }
        }

        /// <summary>
        /// Adds CurrentPoints, refreshes the score display and starts collection if the board is
        /// finished and collection is not already running. HorizontalLine and VerticalLine below do
        /// exactly the same.
        /// </summary>
        public static void Sqare9(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;

            UIManager.UpdateScore();

            if (IsFinished() && !Main.Instance.CollectPhase)
            {
                CollectPhase();
            }
        }

        public static void HorizontalLine(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;

            UIManager.UpdateScore();

            if (IsFinished() && !Main.Instance.CollectPhase)
            {
                CollectPhase();
            }
        }

        public static void VerticalLine(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;

            UIManager.UpdateScore();

            if (IsFinished() && !Main.Instance.CollectPhase)
            {
                CollectPhase();
            }
        }

        /// <summary>
        /// Ends collection by disabling taps and hiding coins on every tile.
        /// </summary>
        public static void EndCollectPhase()
        {
            foreach (ElementHex element in Elements)
            {
                element.DisableTapEvent();
                element.Coin.SetActive(false);
            }
        }

        /// <summary>
        /// Places one chest on a random interior tile and rings it with mines.
        /// </summary>
        public static void ChestGenerator()
        {
            while (true)
            {
                // Random.Range(0, Width * Height) returns a value in [0, Width*Height-1], decoded
                // row-major as in the shuffles.
                int index = UnityEngine.Random.Range(0, Width * Height);
                int row = index / Main.Instance.BoardLenght;
                int col = index - row * Main.Instance.BoardLenght;

                // Border picks are redrawn, so SurroundChest's x±1 and y±1 indexing stays inside
                // the array.
                if (col == 0 || col == Width - 1 || row == 0 || row == Height - 1)
                {
                    continue;
                }

                Elements[col, row].Chest = true;                

                SurroundChest(col, row);

                return;
            }
        }

        /// <summary>
        /// Sets Mine directly on all six hex neighbours, without checking their other flags or
        /// adding to PlacedBombs. The caller must pass an interior tile.
        /// </summary>
        public static void SurroundChest(int x, int y)
        {
            Elements[x - 1, y].Mine = true;
            Elements[x, y - 1].Mine = true;
            Elements[x, y + 1].Mine = true;
            Elements[x + 1, y].Mine = true;

            // Parity picks the diagonal pair, as in AdjacentMines, so the ring matches the
            // neighbours that tile counts.
            if (x % 2 != 1)
            {
                Elements[x + 1, y - 1].Mine = true;
                Elements[x - 1, y - 1].Mine = true;
            }
            else
            {
                Elements[x + 1, y + 1].Mine = true;
                Elements[x - 1, y + 1].Mine = true;
            }
        }

        /// <summary>
        /// For each hex neighbour of (x,y), runs Clear9 on it when it is not a mine and its flags
        /// match its mine count, so one action can cascade chords around the tile.
        /// </summary>
        public static void ClearArroundFlag(int x, int y)
        {
            for (int i = x - 1; i <= x + 1; i++)
            {
                for (int j = y - 1; j <= y + 1; j++)
                {
                    if (i == x && j == y)
                        continue;

                    if (i < 0 || j < 0 || i > Width - 1 || j > Height - 1)
                        continue;

                    if ((i == x - 1 && j == y - 1) || (i == x + 1 && j == y - 1))
                    {
                        if (x % 2 == 1)
                            continue;
                    }

                    if ((i == x + 1 && j == y + 1) || (i == x - 1 && j == y + 1))
                    {
                        if (x % 2 != 1)
                            continue;
                    }

                    // Clear9 repeats the flag check itself, so this test only picks which
                    // neighbours to try.
                    if (AdjacentFlags(i, j) == AdjacentMines(i, j) && !Elements[i, j].Mine)
                    {
                        Clear9(i, j);
                    }
                }
            }
        }
    }
}
