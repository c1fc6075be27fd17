using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>What a test knows of the board being played, of any type: its tiles' hidden state and the grid's numbers.</summary>
public static class Tiles
{
    /// <summary>
    /// Non-public fields are included, so a tile's hidden state can be read.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static Component[,] Elements
    {
        get { return Player.Board(); }
    }

    /// <summary>The tiles in play, each once (a romb board's cut-off cells share a pooled tile): rocks and holes left out.</summary>
    public static IEnumerable<Component> All
    {
        get { return Elements.Cast<Component>().Distinct().Where(t => t.gameObject.activeInHierarchy && !Is(t, "Rock") && !Is(t, "Disabled")); }
    }

    public static int Adjacent(int x, int y)
    {
        // "hex", "romb" and "oct" pick their grid. Any other type, the square "" included, counts
        // on the classic grid.
        switch (global::Main.Instance.LevelType)
        {
            case "hex": return HexaGrid.Grid.AdjacentMines(x, y);
            case "romb": return RombGrid.Grid.AdjacentMines(x, y);
            case "oct": return OctaGrid.Grid.AdjacentMines(x, y);
            default: return ClassicGrid.Grid.AdjacentMines(x, y);
        }
    }

    /// <summary>A tile's flag by name: Mine, Flag, Chest, Artifact, Empty ...</summary>
    public static bool Is(Component tile, string state)
    {
        // The state must name a bool field of the tile's own type. If it does not, GetField yields
        // null and the call throws.
        return (bool)tile.GetType().GetField(state, Fields).GetValue(tile);
    }

    public static Vector2 Index(Component tile)
    {
        return (Vector2)tile.GetType().GetField("Index", Fields).GetValue(tile);
    }

    public static int Adjacent(Component tile)
    {
        return Adjacent((int)Index(tile).x, (int)Index(tile).y);
    }

    /// <summary>The tiles touching this one as the board is laid out: a square's corners too, no two rombs.</summary>
    public static IEnumerable<Component> Around(Component tile)
    {
        // With tiles one unit apart, 1.5 reaches a square's diagonals (√2 ≈ 1.41) but not tiles
        // two away. 1.01 reaches only tiles in direct contact.
        float reach = global::Main.Instance.LevelType == "" ? 1.5f : 1.01f;
        return All.Where(n => n != tile && Vector2.Distance(n.transform.position, tile.transform.position) < reach && !(Romb(n) && Romb(tile)));
    }

    private static bool Romb(Component tile)
    {
        return tile is ElementRomb romb && romb.isRomb;
    }

    public static string Sprite(Component tile)
    {
        return tile.GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>What a revealed tile shows: its number, or a mine.</summary>
    public static char Shown(Component tile)
    {
        return Is(tile, "Mine") ? '*' : (char)('0' + Adjacent(tile));
    }

    public static bool Covered(Component tile)
    {
        // IsCovered is invoked by reflection because Component does not declare it.
        return (bool)tile.GetType().GetMethod("IsCovered").Invoke(tile, null);
    }

    public static char Char(Component tile)
    {
        return Player.TileChar(tile.gameObject);
    }

    /// <summary>A player's command on that tile: tap, double or hold.</summary>
    public static string Do(string command, Component tile)
    {
        // This builds the "command x y" form that Game.Do parses, for example "tap 3 5".
        return command + " " + Index(tile).x + " " + Index(tile).y;
    }

    /// <summary>Taps every covered safe tile, as a player who knows the board would.</summary>
    public static void RevealSafe(Game game)
    {
        // The list is snapshotted because each tap changes the board. Tapping stops once the
        // collect phase begins.
        foreach (Component tile in All.ToList())
            if (!Is(tile, "Mine") && !Is(tile, "Chest") && Covered(tile) && !global::Main.Instance.CollectPhase)
                game.Do(Do("tap", tile));
    }
}
