/*
 * Keeps a minesweeper-style board as static state and applies its rules to it. Elements is sized
 * once from Main's board dimensions. The placement methods mark mines, empties, artifacts or
 * chests by shuffling every cell index and taking eligible cells in shuffled order. ShuffleEmpty
 * reads adjacent-mine counts, so it gives meaningful results only after mines exist. In play,
 * Clear9 and FloodFill reveal tiles, add to ScoringSystem.TotalScore and call IsFinished. A
 * finished board moves to CollectPhase, where mine tiles become tappable coins; stepping on an
 * unflagged mine without a shield ends the game. Each tile's isRomb flag selects which of two
 * neighbourhood shapes is used.
 */
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace RombGrid
{
    public class Grid
    {
        /// <summary>
        /// Read once, when the class is first used; Elements below takes its size from these values
        /// at that moment.
        /// </summary>
        public static int Width = Main.Instance.BoardLenght;
        public static int Height = Main.Instance.BoardHeight;
        public static int[] BombPositions;

        /// <summary>
        /// Indexed [x, y], with 0 &lt;= x &lt; Width and 0 &lt;= y &lt; Height.
        /// </summary>
        public static ElementRomb[,] Elements = new ElementRomb[Width, Height];

        /// <summary>
        /// The placement loops never reset these counters, so each loop stops once the running
        /// total across all calls reaches its configured number.
        /// </summary>
        public static int PlacedBombs = 0;
        public static int CurrentPoints;
        public static int HeadStartRevealed = 0;
        public static int PlacedEmpty = 0;
        public static int PlacedArtifacts = 0;

        public static void UncoverMines()
        {
            foreach (ElementRomb element in Elements)
            {
                if (!element.Mine)
                {
                    continue;
                }

                element.LoadTexture(0);
            }
        }

        /// <summary>
        /// Rock, Empty, Artifact, Chest and Disabled tiles never count as mines here, even with
        /// Mine set. Out-of-range coordinates return false, which lets neighbour counts at the
        /// edges skip bounds checks.
        /// </summary>
        public static bool MineAt(int x, int y)
        {
            if (x >= 0 && y >= 0 && x < Width && y < Height)
            {
                if (Elements[x, y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x,y].Chest || Elements[x,y].Disabled)
                {
                    return false;
                }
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
            foreach (ElementRomb element in Elements)
            {
                element.DisableTapEvent();
            }
        }

        public static void Die()
        {
            Main.Instance.GameMode = String.Empty;
            Main.Instance.LoseGame();
        }

        /// <summary>
        /// Non-mine tiles get their number and lose tap input first. DefuseMines then turns every
        /// mine into a coin tile that accepts taps, so in this phase only the former mines react.
        /// </summary>
        public static void CollectPhase()
        {
            if (Main.Instance.GameModeFlags == false) { ScoringSystem.FinalScore(); }
            Main.Instance.ActivateCollectPhase();

            foreach (ElementRomb element in Elements)
            {
                if (element.Disabled)
                {
                    continue;
                }

                if (element.Mine)
                {
                    continue;
                }

                // Disabled tiles are skipped above, so this never draws a number on a disabled
                // cell.
                element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
                element.DisableTapEvent();
            }
            DefuseMines();
        }

        public static void DefuseMines()
        {
            foreach (ElementRomb element in Elements)
            {
                if (!element.Mine)
                {
                    continue;
                }
                element.RemoveFlag();
                // Chooses the first empty sprite of the set that matches the tile's shape.
                element.GetComponent<SpriteRenderer>().sprite = element.isRomb ? element.EmptyTexturesRomb[0] : element.EmptyTextures[0];
                element.Coin.SetActive(true);
                element.EnableTapEvents();
            }
        }


        /// <summary>
        /// Precondition: (x, y) must be in range, because Elements[x, y] is read directly. A romb
        /// tile counts 4 neighbours. Any other tile counts up to 8: two steps left and right, one
        /// step left and right except on the top row, and straight up, down and the three cells
        /// below. For example, (3, 2) checks (1,2), (2,2), (3,3), (4,2), (5,2), (4,1), (3,1) and
        /// (2,1).
        /// </summary>
        public static int AdjacentMines(int x, int y)
        {
            int total = 0;
            if (Elements[x, y].isRomb)
            {
                if (MineAt(x - 1, y)) { total++; }
                if (MineAt(x - 1, y + 1)) { total++; }
                if (MineAt(x + 1, y)) { total++; }
                if (MineAt(x + 1, y + 1)) { total++; }
                return total;
            }
            if (MineAt(x - 2, y)) { total++; }
            if (MineAt(x - 1, y) && y != Height - 1) { total++; }
            if (MineAt(x, y + 1)) { total++; }
            if (MineAt(x + 1, y) && y != Height - 1) { total++; }
            if (MineAt(x + 2, y)) { total++; }
            if (MineAt(x + 1, y - 1)) { total++; }
            if (MineAt(x, y - 1)) { total++; }
            if (MineAt(x - 1, y - 1)) { total++; }
            return total;
        }

        /// <summary>
        /// Uses the same offsets as the coordinate overload, reading the position from
        /// element.Index.
        /// </summary>
        public static int AdjacentMines(ElementRomb element)
        {
            int total = 0;
            int x = (int)element.Index.x;
            int y = (int)element.Index.y;
            if (element.isRomb)
            {
                if (MineAt(x - 1, y)) { total++; }
                if (MineAt(x - 1, y + 1)) { total++; }
                if (MineAt(x + 1, y)) { total++; }
                if (MineAt(x + 1, y + 1)) { total++; }
                return total;
            }
            if (MineAt(x - 2, y)) { total++; }
            if (MineAt(x - 1, y) && y != Height - 1) { total++; }
            if (MineAt(x, y + 1)) { total++; }
            if (MineAt(x + 1, y) && y != Height - 1) { total++; }
            if (MineAt(x + 2, y)) { total++; }
            if (MineAt(x + 1, y - 1)) { total++; }
            if (MineAt(x, y - 1)) { total++; }
            if (MineAt(x - 1, y - 1)) { total++; }
            return total;
        }

        /// <summary>
        /// Uses the same neighbourhood shape as AdjacentMines, but counts flags with no tile-type
        /// exclusions.
        /// </summary>
        public static int AdjacentFlags(int x, int y)
        {
            int total = 0;
            if (Elements[x, y].isRomb)
            {
                if (FlagAt(x - 1, y)) { total++; }
                if (FlagAt(x - 1, y + 1)) { total++; }
                if (FlagAt(x + 1, y)) { total++; }
                if (FlagAt(x + 1, y + 1)) { total++; }
                return total;
            }
            if (FlagAt(x - 2, y)) { total++; }
            if (FlagAt(x - 1, y) && y != Height - 1) { total++; }
            if (FlagAt(x, y + 1)) { total++; }
            if (FlagAt(x + 1, y) && y != Height - 1) { total++; }
            if (FlagAt(x + 2, y)) { total++; }
            if (FlagAt(x + 1, y - 1)) { total++; }
            if (FlagAt(x, y - 1)) { total++; }
            if (FlagAt(x - 1, y - 1)) { total++; }
            return total;
        }

        public static void PressArround(Vector2 coords)
        {
            int x = (int)coords.x;
            int y = (int)coords.y;
            foreach (ElementRomb element in Elements[x, y].TilesArround())
            {
                if (element.Disabled || element.Rock || element.Flag || element.Clicked || element.Empty) { continue; }
                element.PressTile();
            }
        }

        /// <summary>
        /// Acts like a chord click. Nothing happens, and no move is counted, unless the flags
        /// around (x, y) equal its mine count. It then reveals each neighbour in TilesArround
        /// order, so neighbours handled before a fatal mine remain revealed.
        /// </summary>
        public static void Clear9(int x, int y)
        {
            if (AdjacentFlags(x, y) != AdjacentMines(x, y))
            {
                return;
            }
            Main.Instance.MovesNumber++;
            foreach (ElementRomb element in Elements[x, y].TilesArround())
            {
                if (element.Disabled || element.Rock)
                {
                    continue;
                }
                if (element.Mine && element.Flag)
                {
                    continue;
                }
                if (element.Mine&& !element.Flag)
                {
                    // A shield absorbs one hit. It flags the mine and stops the loop, which leaves
                    // later neighbours untouched.
                    if (Main.Instance.Shield)
                    {
                        Main.Instance.Shield = false;
                        Main.Instance.ShieldGo.SetActive(false);
                        element.FlagGO();
                        return;
                    }
                    UncoverMines();
                    // If every safe tile is already open, hitting the mine still ends in the
                    // collect phase instead of a loss.
                    if (IsFinished())
                    {
                        CollectPhase();
                        return;
                    }
                    EndGame();
                    element.GGDie();
                    return;
                }
                element.LoadTexture(AdjacentMines(element));
                // Each neighbour gets a fresh visited grid, so separate fills may reopen the same
                // tiles. The Clicked check in FloodFill keeps them from being scored twice.
                FloodFill((int)element.Index.x, (int)element.Index.y, new bool[Width, Height]);

                if (!IsFinished())
                {
                    continue;
                }                
                CollectPhase();
                return;
            }
            
        }

        /// <summary>
        /// Reveals by recursion from (x, y). Every reached tile is drawn, marked Clicked and, the
        /// first time, scored at 100 plus 100 per adjacent mine, so a tile with 2 adjacent mines
        /// adds 300. Only zero-count tiles are marked visited and spread further. Numbered tiles
        /// end the branch and can be entered again from another side without scoring again.
        /// </summary>
        public static void FloodFill(int x, int y, bool[,] visited)
        {
            if (x < 0 || y < 0 || x >= Width || y >= Height)
            {
                return;
            }
            if (Elements[x, y].Disabled || Elements[x, y].Rock)
            {
                return;
            }
            if (visited[x, y])
            {
                return;
            }
            Elements[x, y].EnableDoubleTap();
            Elements[x, y].LoadTexture(AdjacentMines(x, y));
            if (!Elements[x, y].Clicked)
            {
                if (!Elements[x, y].Mine)
                {
                    ScoringSystem.TotalScore += (AdjacentMines(x, y)*100)+100;
                }
            }
            Elements[x,y].Clicked = true;
            if (AdjacentMines(x, y) > 0)
            {
                return;
            }

            visited[x, y] = true;
            foreach (ElementRomb element in Elements[x, y].TilesArround())
            {
                FloodFill((int)element.Index.x,(int)element.Index.y,visited);
            }
        }

        /// <summary>
        /// A board with no covered tile that is safe, enabled and not rock counts as finished.
        /// Covered Empty, Artifact and Chest tiles still keep it unfinished.
        /// </summary>
        public static bool IsFinished()
        {
            foreach (ElementRomb element in Elements)
            {
                if (element.IsCovered())
                {
                    if (!element.Mine && !element.Disabled && !element.Rock) { return false; }
                }
            }
            return true;
        }

        /// <summary>
        /// Opens up to ToRevealHeadStart random eligible tiles, scoring each the same way as
        /// FloodFill. If too few tiles qualify, fewer are opened. It ends by calling ShuffleEmpty.
        /// </summary>
        public static void HeadStartReveal()
        {
            HeadStartRevealed = 0;
            int[] positions = new int[Main.Instance.BoardHeight * Main.Instance.BoardLenght];
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

             // Shuffle to randomize
            
             for (int i = 0; i < positions.Length; i++)
             {
                 int value = positions[i];
                 // Random.Range with ints excludes its maximum, so the swap partner comes from i
                 // through Length-1. This is a Fisher–Yates shuffle, and each index appears
                 // exactly once.
                 int random = Random.Range(i, positions.Length);
                 positions[i] = positions[random];
                 positions[random] = value;
             }

            // Try and place
            for (int i = 0; i < positions.Length && HeadStartRevealed < Main.Instance.ToRevealHeadStart; i++)
            {
                int index = positions[i];
                // Decodes the index row by row. With BoardLenght 8, index 19 gives y = 2 and x =
                // 3.
                int y = index / Main.Instance.BoardLenght;
                int x = index - (y * Main.Instance.BoardLenght);

                if (Elements[x,y].Mine || Elements[x, y].Rock || Elements[x, y].Chest || Elements[x, y].Disabled || Elements[x, y].Empty || Elements[x, y].Clicked)
                {
                    continue;
                }
                
                Elements[x,y].LoadTexture(AdjacentMines(x,y));
                ScoringSystem.TotalScore += (AdjacentMines(x, y) * 100) + 100;
                Elements[x, y].Clicked = true;
                if(AdjacentMines(x, y) != 0) { Elements[x,y].EnableDoubleTap(); }
                // The tile is already Clicked at this point, so the fill does not score it a
                // second time.
                if (Main.Instance.GameModeFlags) { FloodFill(x,y,new bool[Width,Height]); }
                HeadStartRevealed++;
            }
            ShuffleEmpty();
        }

        /// <summary>
        /// Fills BombPositions with a shuffled order of every cell and marks mines on eligible
        /// cells in that order. Cells that already carry any role are skipped. Mines set by
        /// SurroundChest do not raise PlacedBombs.
        /// </summary>
        public static void ShuffleBombs()
        {
            BombPositions = new int[Main.Instance.BoardLenght*Main.Instance.BoardHeight];
             for (int i = 0; i < BombPositions.Length; i++)
             {
                 BombPositions[i] = i;
             }

             // Shuffle to randomize
             for (int i = 0; i < BombPositions.Length; i++)
             {
                 int value = BombPositions[i];
                 int random = Random.Range(i, BombPositions.Length);
                 BombPositions[i] = BombPositions[random];
                 BombPositions[random] = value;
             }

            // Choose the first BombsNumber positions from the Shuffled list
            // Try and place
            for (int i = 0; i < BombPositions.Length && PlacedBombs < Main.Instance.BombsNumber; i++)
            {
                int index = BombPositions[i];
                int y = index / Main.Instance.BoardLenght;
                int x = index - (y * Main.Instance.BoardLenght);

                // Colocated, dont place other mine here
                if (Elements[x,y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x, y].Chest || Elements[x, y].Disabled || Elements[x, y].Mine)
                {
                    continue;
                }

                Elements[x, y].Mine = true;
                PlacedBombs++;
            }
        }

        /// <summary>
        /// Only cells with no adjacent mines qualify, so mines need to be placed before this runs.
        /// </summary>
        public static void ShuffleEmpty()
        {
            int[] positions = new int[Main.Instance.BoardLenght * Main.Instance.BoardHeight];
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

            // Shuffle to randomize
            for (int i = 0; i < positions.Length; i++)
            {
                int value = positions[i];
                int random = Random.Range(i, positions.Length);
                positions[i] = positions[random];
                positions[random] = value;
            }

            // Try and place
            for (int i = 0; i < positions.Length && PlacedEmpty < Main.Instance.EmptyNumber; i++)
            {
                int index = positions[i];
                int y = index / Main.Instance.BoardLenght;
                int x = index - (y * Main.Instance.BoardLenght);

                if (Elements[x, y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x, y].Chest || Elements[x, y].Disabled || Elements[x, y].Mine || AdjacentMines(x,y) != 0)
                {
                    continue;
                }

                Elements[x, y].Empty = true;
                PlacedEmpty++;
            }
        }
        /// <summary>
        /// Starts a separate fill, with its own visited grid, from every Empty tile.
        /// </summary>
        public static void FloodFillEmpty()
        {
            foreach (ElementRomb element in Elements)
            {
                if (element.Empty == false) { continue; }
                FloodFill((int)element.Index.x, (int)element.Index.y, new bool[Width,Height]);
            }
        }

        public static void ShuffleArtifacts()
        {
            int[] positions = new int[Main.Instance.BoardLenght * Main.Instance.BoardHeight];
            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

            // Shuffle to randomize
            for (int i = 0; i < positions.Length; i++)
            {
                int value = positions[i];
                int random = Random.Range(i, positions.Length);
                positions[i] = positions[random];
                positions[random] = value;
            }

            // Try and place
            for (int i = 0; i < positions.Length && PlacedArtifacts < Main.Instance.ArtifactNumber; i++)
            {
                int index = positions[i];
                int y = index / Main.Instance.BoardLenght;
                int x = index - (y * Main.Instance.BoardLenght);

                if (Elements[x, y].Rock || Elements[x, y].Empty || Elements[x, y].Artifact || Elements[x, y].Chest || Elements[x, y].Disabled || Elements[x, y].Mine)
                {
                    continue;
                }

                Elements[x, y].Artifact = true;
                PlacedArtifacts++;
            }
        }

        /// <summary>
        /// Draws the count on each Empty tile. It does not mark tiles Clicked or add score.
        /// </summary>
        public static void RevealEmpty()
        {
            foreach (ElementRomb element in Elements)
            {
                if (element.Empty)
                {
                    element.LoadTexture(AdjacentMines((int)element.Index.x, (int)element.Index.y));
                }
            }
        }

        /// <summary>
        /// Marks at most one new mine: the first eligible tile found when enumerating Elements,
        /// where the second index changes fastest. Only a tile still showing DefaultTexture and
        /// active in the hierarchy qualifies. If no tile qualifies, nothing changes.
        /// </summary>
        public static void ReasignMine()
        {
            foreach (ElementRomb element in Elements)
            {
                if (element.Mine || element.GetComponent<SpriteRenderer>().sprite != element.DefaultTexture || element.Rock || element.Empty || element.Artifact || element.Chest || !element.gameObject.activeInHierarchy)
                {continue;}
                element.Mine = true;
                return;
            }
        }

        
        
        /// <summary>
        /// Acts only on radar neighbours that still show either default sprite and are not Empty.
        /// Each of them loses tap input, and Unreveal is called on the ones without a flag.
        /// </summary>
        public static void Show9(int x, int y)
        {
            foreach (ElementRomb element in Elements[x, y].TilesAroundRadar())
            {
                if (element.GetComponent<SpriteRenderer>().sprite != element.DefaultTexture && element.GetComponent<SpriteRenderer>().sprite != element.DefaultTextureRomb)
                    {continue;}    
                    if (element.Empty) {  continue; }
                element.DisableTapEvent();
                if (!element.Flag)
                {
                    element.Unreveal();
                }


            }
        }

        /// <summary>
        /// Adds the externally set CurrentPoints and refreshes the score display. It starts the
        /// collect phase once the board is finished, but only if that phase is not already active.
        /// </summary>
        public static void Sqare9(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;
            UIManager.UpdateScore();
            if (!IsFinished() || Main.Instance.CollectPhase) {return;}
            CollectPhase();
        }

        /// <summary>
        /// Follows the same scoring and finish check as Sqare9.
        /// </summary>
        public static void HorizontalLine(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;
            UIManager.UpdateScore();
            if (!IsFinished() || Main.Instance.CollectPhase) {return;}
            CollectPhase();
        }

        /// <summary>
        /// Follows the same scoring and finish check as Sqare9.
        /// </summary>
        public static void VerticalLine(int x, int y)
        {
            ScoringSystem.TotalScore += CurrentPoints;
            UIManager.UpdateScore();
            if (!IsFinished() || Main.Instance.CollectPhase) {return;}
            CollectPhase();
        }

        /// <summary>
        /// Turns off input and hides the coin on every tile, including the mine tiles that
        /// DefuseMines had made tappable.
        /// </summary>
        public static void EndCollectPhase()
        {
            foreach (ElementRomb element in Elements)
            {
                element.DisableTapEvent();
                element.Coin.SetActive(false);
            }
        }


        /// <summary>
        /// Draws random cells until one lies with x from 1 to Width-3 and y from 1 to Height-3.
        /// With Width 8, x can be 1 through 5. If either dimension is 3 or less, no cell qualifies
        /// and the loop never exits.
        /// </summary>
        public static void ChestGenerator()
        {
            while (true)
            {
                int randomIndex = Random.Range(0, Width*Height);
                int y = randomIndex / Main.Instance.BoardLenght;
                int x = randomIndex - (y * Main.Instance.BoardLenght);
                if (x == 0 || x >= Width - 2 || y == 0 || y >= Height - 2) { continue; } 
                Elements[x,y].Chest = true;
                SurroundChest(x,y);
                break;
            }
        }

        /// <summary>
        /// Mines the neighbours at the same offsets that AdjacentMines reads, ignoring their other
        /// roles. PlacedBombs is not increased. The chest's row is never the top row, so none of
        /// its horizontal neighbours are skipped when counting.
        /// </summary>
        public static void SurroundChest(int x, int y)
        {
            
            if (Elements[x,y].isRomb)
            {
                Elements[x-1,y].Mine = true;
                Elements[x-1,y+1].Mine = true;
                Elements[x+1,y].Mine = true;
                Elements[x+1,y+1].Mine = true;
            }
            else
            {
                Elements[x-1,y-1].Mine = true;
                Elements[x,y-1].Mine = true;
                Elements[x,y+1].Mine = true;
                Elements[x+1,y-1].Mine = true;
                Elements[x+1,y].Mine = true;
                Elements[x+2,y].Mine = true;
                Elements[x-2,y].Mine = true;
                Elements[x-1,y].Mine = true;
            }
            
        }

        /// <summary>
        /// Runs Clear9 on every non-mine neighbour whose flag count equals its mine count. Each
        /// Clear9 that goes ahead adds one to MovesNumber.
        /// </summary>
        public static void ClearArroundFlag(int x, int y)
        {
            foreach (var element in Elements[x,y].TilesArround())
            {
                if (AdjacentFlags((int)element.Index.x, (int)element.Index.y) == AdjacentMines((int)element.Index.x, (int)element.Index.y) && !element.Mine)
                {
                    Clear9((int)element.Index.x, (int)element.Index.y);
                }
            }
        }
    }
}
