/*
 * Computes the minimum click count for the current mine board and turns it into a score.
 * ReplicateGrid must run first. It reads the board size and layout type from Main and fills the
 * static Width, Height, VisitedGrid and _minMovesNumber, which the other methods rely on.
 * Neighbour rules differ by LevelType: hexagonal, rhombic, octagonal, or the default square grid.
 * Each helper branches on that same string. FinalScore adds to TotalScore and asks the UI to
 * refresh.
 */
using System;
using UnityEngine;

public class ScoringSystem
{

    /// <summary>
    /// Accumulates across FinalScore calls; nothing in this class resets it.
    /// </summary>
    public static int TotalScore;
    /// <summary>
    /// Minimum clicks needed to reveal every safe cell: one per connected zero region, plus one for
    /// each safe cell that no such region reveals.
    /// </summary>
    public static int _minMovesNumber;

    public static int Width;
    public static int Height;
    /// <summary>
    /// Indexed [x, y], with x below Width and y below Height; a cell is set to true once FloodFill
    /// reaches it.
    /// </summary>
    public static bool[,] VisitedGrid;

    public static void ReplicateGrid()
    {
        // Reset because the count is rebuilt from scratch for the board currently set in Main.
        _minMovesNumber = 0;
        Width = CustomUnitySingleton<Main>.Instance.BoardLenght;
        Height = CustomUnitySingleton<Main>.Instance.BoardHeight;

        VisitedGrid = new bool[Width, Height];

        switch (CustomUnitySingleton<Main>.Instance.LevelType)
        {
            case "hex":

                // First pass: an unvisited safe cell with no adjacent mines starts a new region.
                // One click on it opens the whole region, so it counts once, and FloodFill marks
                // everything that click reveals.
                foreach (ElementHex item in HexaGrid.Grid.Elements)
                {
                    if (AdjacentMines((int)item.Index.x, (int)item.Index.y) != 0)
                        continue;
                    if (item.Mine)
                        continue;
                    if (VisitedGrid[(int)item.Index.x, (int)item.Index.y])
                        continue;

                    _minMovesNumber++;
                    FloodFill((int)item.Index.x, (int)item.Index.y, VisitedGrid);
                }

                // Second pass: safe cells still unvisited are numbered cells that no region
                // reveals, and each needs its own click. Example: two zero regions plus five such
                // cells give _minMovesNumber = 7.
                foreach (ElementHex tile in HexaGrid.Grid.Elements)
                {
                    if (tile.Mine)
                        continue;
                    if (VisitedGrid[(int)tile.Index.x, (int)tile.Index.y]) continue;
                    _minMovesNumber++;
                }


                break;
            case "romb":
                // Same two passes as the hex case, over the rhombic grid's elements.
                foreach (ElementRomb item in RombGrid.Grid.Elements)
                {
                    if (AdjacentMines((int)item.Index.x, (int)item.Index.y) != 0)
                        continue;
                    if (item.Mine)
                        continue;
                    if (VisitedGrid[(int)item.Index.x, (int)item.Index.y])
                        continue;

                    _minMovesNumber++;
                    FloodFill((int)item.Index.x, (int)item.Index.y, VisitedGrid);
                }

                foreach (ElementRomb tile in RombGrid.Grid.Elements)
                {
                    if (tile.Mine) continue;

                    if (VisitedGrid[(int)tile.Index.x, (int)tile.Index.y]) continue;

                    _minMovesNumber++;

                }
                break;
            case "oct":
                // Same two passes, over the octagonal grid.
                foreach (ElementOctagon element in OctaGrid.Grid.Elements)
                {
                    if (AdjacentMines((int)element.Index.x, (int)element.Index.y) != 0)
                        continue;
                    if (element.Mine)
                        continue;
                    if (VisitedGrid[(int)element.Index.x, (int)element.Index.y])
                        continue;

                    _minMovesNumber++;
                    FloodFill((int)element.Index.x, (int)element.Index.y, VisitedGrid);
                }

                foreach (ElementOctagon tile in OctaGrid.Grid.Elements)
                {
                    if (tile.Mine) continue;

                    if (VisitedGrid[(int)tile.Index.x, (int)tile.Index.y]) continue;

                    _minMovesNumber++;
                }
                break;
            default://Classic
                // Same two passes, over the default square grid.
                foreach (Element item in ClassicGrid.Grid.Elements)
                {
                    if (AdjacentMines((int)item.Index.x, (int)item.Index.y) != 0)
                        continue;
                    if (item.Mine)
                        continue;
                    if (VisitedGrid[(int)item.Index.x, (int)item.Index.y])
                        continue;

                    _minMovesNumber++;
                    FloodFill((int)item.Index.x, (int)item.Index.y, VisitedGrid);
                }

                foreach (Element tile in ClassicGrid.Grid.Elements)
                {
                    if (tile.Mine) continue;
                    if (VisitedGrid[(int)tile.Index.x, (int)tile.Index.y]) continue;

                    _minMovesNumber++;
                }
                break;
        }
    }

    /// <summary>
    /// Marks the cell visited and recurses into its neighbours only when it has no adjacent mines.
    /// Numbered cells are marked but stop the spread, so a zero region is opened together with its
    /// numbered border. Out-of-range and already visited cells return at once, which ends the
    /// recursion. Recursion depth can grow to the size of a region.
    /// </summary>
    public static void FloodFill(int x, int y, bool[,] visited)
    {
        if (x < 0 || y < 0 || x >= Width || y >= Height) return;

        if (visited[x, y]) return;

        visited[x, y] = true;

        if (AdjacentMines(x, y) > 0) return;

        // Rhombic neighbours come from the tile's own TilesArround list rather than from fixed
        // offsets.
        if (CustomUnitySingleton<Main>.Instance.LevelType == "romb")
            foreach (ElementRomb rombTile in RombGrid.Grid.Elements[x, y].TilesArround())
            {
                FloodFill((int)rombTile.Index.x, (int)rombTile.Index.y, visited);
            }

        // The six hex neighbours, using the same offsets AdjacentMines uses for hex.
        if (CustomUnitySingleton<Main>.Instance.LevelType == "hex")
        {
            FloodFill(x - 1, y, visited);
            FloodFill(x - 1, y - 1, visited);
            FloodFill(x - 1, y + 1, visited);
            FloodFill(x + 1, y, visited);
            FloodFill(x, y - 1, visited);
            FloodFill(x, y + 1, visited);
        }

        // An empty LevelType spreads to all eight neighbours including diagonals, matching
        // AdjacentMines.
        if (CustomUnitySingleton<Main>.Instance.LevelType == string.Empty)
        {
            FloodFill(x - 1, y, visited);
            FloodFill(x - 1, y - 1, visited);
            FloodFill(x - 1, y + 1, visited);
            FloodFill(x + 1, y, visited);

            FloodFill(x, y - 1, visited);
            FloodFill(x, y + 1, visited);

            FloodFill(x + 1, y - 1, visited);
            FloodFill(x + 1, y + 1, visited);
        }

        // The octagonal layout spreads only to the four orthogonal neighbours.
        if (CustomUnitySingleton<Main>.Instance.LevelType == "oct")
        {
            FloodFill(x - 1, y, visited);
            FloodFill(x + 1, y, visited);

            FloodFill(x, y - 1, visited);
            FloodFill(x, y + 1, visited);
        }


    }

    /// <summary>
    /// Adds the squared minimum click count times 100; for _minMovesNumber = 7 that is 7 * 100 * 7
    /// = 4900.
    /// </summary>
    public static void FinalScore()
    {
        TotalScore += (_minMovesNumber * 100) * _minMovesNumber;

        if (CustomUnitySingleton<Main>.Instance.GameModeArtifact || CustomUnitySingleton<Main>.Instance.GameModeChest)
        {
            // The bonus shrinks as more moves are used. Math.Max avoids dividing by zero, so 0
            // moves scores like 1 move: 20000. With 8 moves, integer division gives 2500.
            TotalScore += 20000 / Math.Max(CustomUnitySingleton<Main>.Instance.MovesNumber, 1);
        }

        UIManager.UpdateScore();
    }

    /// <summary>
    /// Counts the mines around a cell using the current LevelType's offsets; a LevelType with no
    /// branch here gets 0. MineAt checks bounds, so offsets may point off the board.
    /// </summary>
    static int AdjacentMines(int x, int y)
    {
        int adjacentMines = 0;

        // Six offsets: (x, y±1), (x±1, y) and the two left-side diagonals (x-1, y±1).
        if (CustomUnitySingleton<Main>.Instance.LevelType == "hex")
        {
            if (MineAt(x, y + 1))
                adjacentMines++;
            if (MineAt(x + 1, y))
                adjacentMines++;


            if (MineAt(x, y - 1))
                adjacentMines++;
            if (MineAt(x - 1, y - 1))
                adjacentMines++;

            if (MineAt(x - 1, y))
                adjacentMines++;
            if (MineAt(x - 1, y + 1))
                adjacentMines++;


        }

        if (CustomUnitySingleton<Main>.Instance.LevelType == string.Empty)
        {
            if (MineAt(x, y + 1))
                adjacentMines++;
            if (MineAt(x + 1, y))
                adjacentMines++;


            if (MineAt(x, y - 1))
                adjacentMines++;
            if (MineAt(x - 1, y - 1))
                adjacentMines++;

            if (MineAt(x - 1, y))
                adjacentMines++;
            if (MineAt(x - 1, y + 1))
                adjacentMines++;
            if (MineAt(x + 1, y - 1))
                adjacentMines++;
            if (MineAt(x + 1, y + 1))
                adjacentMines++;

        }



        if (CustomUnitySingleton<Main>.Instance.LevelType == "oct")
        {

            if (MineAt(x, y + 1))
                adjacentMines++;
            if (MineAt(x + 1, y))
                adjacentMines++;

            if (MineAt(x, y - 1))
                adjacentMines++;
            if (MineAt(x - 1, y))
                adjacentMines++;

        }

        if (CustomUnitySingleton<Main>.Instance.LevelType == "romb")
        {
            // Rhombic tiles check four neighbours and return early. Other tiles in this layout
            // check eight, including cells two columns away at (x±2, y).
            if (RombGrid.Grid.Elements[x, y].isRomb)
            {
                if (MineAt(x - 1, y))    //1
                    adjacentMines++;
                if (MineAt(x - 1, y + 1))    //2
                    adjacentMines++;

                if (MineAt(x + 1, y))   //3
                    adjacentMines++;
                if (MineAt(x + 1, y + 1))   //4
                    adjacentMines++;

                return adjacentMines;
            }

            if (MineAt(x - 2, y))    //1
                adjacentMines++;

            if (MineAt(x - 1, y))    //2
                adjacentMines++;
            if (MineAt(x, y + 1))    //3
                adjacentMines++;
            if (MineAt(x + 1, y))    //4
                adjacentMines++;
            if (MineAt(x + 2, y))    //5
                adjacentMines++;
            if (MineAt(x + 1, y - 1))    //6
                adjacentMines++;
            if (MineAt(x, y - 1))    //7
                adjacentMines++;
            if (MineAt(x - 1, y - 1))    //8
                adjacentMines++;
            return adjacentMines;
        }

        return adjacentMines;
    }

    /// <summary>
    /// True only for an in-range cell flagged Mine that is not also Rock, Empty, Artifact, Chest or
    /// Disabled; any of those flags makes the cell count as no mine. Out-of-range coordinates give
    /// false.
    /// </summary>
    static bool MineAt(int x, int y)
    {

        switch (CustomUnitySingleton<Main>.Instance.LevelType)
        {
            case "hex":
                if (x >= 0 && y >= 0 && x < Width && y < Height)
                {

                    if (HexaGrid.Grid.Elements[x, y].Rock || HexaGrid.Grid.Elements[x, y].Empty ||
                        HexaGrid.Grid.Elements[x, y].Artifact || HexaGrid.Grid.Elements[x, y].Chest || HexaGrid.Grid.Elements[x, y].Disabled)
                        return false;

                    return HexaGrid.Grid.Elements[x, y].Mine;
                }
                break;
            case "oct":
                if (x >= 0 && y >= 0 && x < Width && y < Height)
                {

                    if (OctaGrid.Grid.Elements[x, y].Rock || OctaGrid.Grid.Elements[x, y].Empty ||
                        OctaGrid.Grid.Elements[x, y].Artifact || OctaGrid.Grid.Elements[x, y].Chest || OctaGrid.Grid.Elements[x, y].Disabled)
                        return false;

                    return OctaGrid.Grid.Elements[x, y].Mine;
                }
                break;
            case "romb":
                if (x >= 0 && y >= 0 && x < Width && y < Height)
                {

                    if (RombGrid.Grid.Elements[x, y].Rock || RombGrid.Grid.Elements[x, y].Empty ||
                        RombGrid.Grid.Elements[x, y].Artifact || RombGrid.Grid.Elements[x, y].Chest || RombGrid.Grid.Elements[x, y].Disabled)
                        return false;

                    return RombGrid.Grid.Elements[x, y].Mine;
                }
                break;
            default://Classic
                if (x >= 0 && y >= 0 && x < Width && y < Height)
                {
                    if (ClassicGrid.Grid.Elements[x, y].Rock || ClassicGrid.Grid.Elements[x, y].Empty ||
                        ClassicGrid.Grid.Elements[x, y].Artifact || ClassicGrid.Grid.Elements[x, y].Chest || ClassicGrid.Grid.Elements[x, y].Disabled)
                        return false;

                    return ClassicGrid.Grid.Elements[x, y].Mine;
                }
                break;
        }


        return false;
    }

}
