/*
 * Plain data for one level: board size, item counts, lives, type, game mode, cell letters, star
 * count and score thresholds.
 */
using System.Collections.Generic;

public class Level
{
    public int LevelNr;
    public int Width;
    public int Height;
    public int BombCount;
    public int EmptyCount;
    public int ArtifactCount;
    public int FlagCount;
    public int LivesCount;
    public string LevelType;
    public string GameMode;
    public char[,] Board;
    public int StarsNumber;
    public List<int> ScoreThreshold = new List<int>();
}
