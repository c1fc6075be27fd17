using System.Collections.Generic;
using System.Linq;

/// <summary>What a test knows of the square board that the player does not: where the mines are.</summary>
public static class Board
{
    /// <summary>
    /// x picks the first index of Elements, y the second.
    /// </summary>
    public static Element At(int x, int y)
    {
        return ClassicGrid.Grid.Elements[x, y];
    }

    public static IEnumerable<Element> Tiles
    {
        // Cast walks the 2D array with its last index fastest: [0,0], [0,1], and so on, before
        // [1,0].
        get { return ClassicGrid.Grid.Elements.Cast<Element>(); }
    }

    public static char Char(int x, int y)
    {
        return Player.TileChar(At(x, y).gameObject);
    }

    public static string Tap(Element tile)
    {
        return "tap " + tile.Index.x + " " + tile.Index.y;
    }

    public static string Hold(Element tile)
    {
        return "hold " + tile.Index.x + " " + tile.Index.y;
    }
}
