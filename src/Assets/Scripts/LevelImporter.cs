/*
 * Loads level definitions from an XML document and hands them to the game's Main singleton. On
 * Awake a coroutine downloads the XML. On Android and iPhone it keeps a persistent copy, falling
 * back to the bundled Levels text asset when the download fails and no copy exists.
 * GenerateLevelTypes then builds a summary list of levels 1 to 68. When PopupManager raises
 * StartLevel, or GetDailyLevel picks a number, GenerateCurrentLevel reparses the XML, reads that
 * level's settings and board cells, and passes a filled Level to Main.Instance.ImportBoard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using UnityEngine;

public class LevelImporter : MonoBehaviour
{
    internal List<Level> LevelsList = new List<Level>();

    internal int BoardHeight, BoardWidth, BombsCount;
    internal int EmptyCount, ArtifactCount, FlagCount, LivesCount;
    internal string GameMode, LevelType, StarsNumber;

    private XDocument doc;
    internal int Score1, Score2, Score3;
    internal List<int> ScoreThreshold = new List<int>();
    public string LevelsUrl = "http://203.0.113.10/casual/Levels.xml";

    private void Awake()
    {
        StartCoroutine(GetXMLFromWeb());
    }

    private void OnEnable()
    {
        // The handler is attached in OnEnable and detached in OnDisable, so a disabled importer
        // does not react to StartLevel; the event supplies the level name as a string.
        PopupManager.StartLevel += GenerateCurrentLevel;
    }

    private void OnDisable()
    {
        PopupManager.StartLevel -= GenerateCurrentLevel;
    }

    private IEnumerator GetXMLFromWeb()
    {
        var request = new WWW(LevelsUrl);
        // Yielding the request suspends the coroutine until the download finishes, so error and
        // text are read only once they are final.
        yield return request;

        if (request.error == null)
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Only mobile builds store the response; editor and Windows builds read their XML
                // elsewhere in GenerateLevelTypes, so for them the download only decides which
                // branch runs.
                File.WriteAllText(Application.persistentDataPath + "/Levels.xml", request.text);
            }

            GenerateLevelTypes();
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // A copy left by an earlier successful download is kept; the bundled asset is
                // written only when no file exists, so the read in GenerateLevelTypes finds one.
                if (!File.Exists(Application.persistentDataPath + "/Levels.xml"))
                {
                    var textAsset = (TextAsset) Resources.Load("Levels", typeof(TextAsset));
                    File.WriteAllText(Application.persistentDataPath + "/Levels.xml", textAsset.text);
                }
            }

            GenerateLevelTypes();
        }
    }

    public void GenerateLevelTypes()
    {
        // Editors load Levels.xml relative to the working directory, and the Windows player parses
        // the bundled resource; on any other platform doc keeps its previous value.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                doc = XDocument.Parse(File.ReadAllText(Application.persistentDataPath + "/Levels.xml"));
                break;
            case RuntimePlatform.IPhonePlayer:
                doc = XDocument.Parse(File.ReadAllText(Application.persistentDataPath + "/Levels.xml"));
                break;
            case RuntimePlatform.OSXEditor:
                doc = XDocument.Load("Levels.xml");
                break;
            case RuntimePlatform.WindowsEditor:
                doc = XDocument.Load("Levels.xml");
                break;
            case RuntimePlatform.WindowsPlayer:
                var textAsset = (TextAsset) Resources.Load("Levels", typeof(TextAsset));
                doc = XDocument.Parse(textAsset.text);
                break;
        }

        // Each pass looks for an element named "Level" plus the number anywhere in the document,
        // e.g. i = 5 matches <Level5>.
        for (var i = 1; i <= 68; i++)
        {
            var levelNr = i;

            var levelInfo = from x in doc.Descendants("Level" + i)
                select new
                {
                    LevelNumber = levelNr,
                    GameMode = (string) x.Element("GameMode"),
                    LevelType = (string) x.Element("LevelType")
                };

            var addLevel = new Level();

            // When no element matches, the Level is still added with default fields; when several
            // match, the last one's values remain.
            foreach (var info in levelInfo)
            {
                addLevel.LevelNr = info.LevelNumber;
                addLevel.GameMode = info.GameMode;
                addLevel.LevelType = info.LevelType;
            }

            // The list is never cleared, so entry i - 1 describes level i only on the first call;
            // further calls append another 68.
            LevelsList.Add(addLevel);
        }

        // Main receives this same list instance rather than a copy, so later additions are visible
        // there too.
        Main.Instance.LevelsList = LevelsList;
    }

    public void GetDailyLevel()
    {
        var level = 0;
        int[] levelsArray = {17, 20, 21, 22, 23, 25, 27, 28, 33, 34, 35, 36, 38, 39, 42, 43, 44, 48, 49, 52, 53, 60, 63, 64, 68};
        // With int arguments Random.Range excludes the upper bound, giving an index from 0 to 24
        // for these 25 entries.
        var index = UnityEngine.Random.Range(0, levelsArray.Length);
        level = levelsArray[index];

        GenerateCurrentLevel(level.ToString());
    }
    
    public void GenerateCurrentLevel(string level)
    {
        // The three quick-play names skip number parsing and are looked up as LevelEasy,
        // LevelMedium or LevelHard; any other string must parse as an int, or int.Parse throws
        // before any XML is read.
        if (level == "Easy" || level == "Medium" || level == "Hard")
        {
            Main.Instance.QuickPlay = true;
            Main.Instance.QuickPlayName = level;
        }
        else
        {
            Main.Instance.CurrentLevel = int.Parse(level);
            Main.Instance.QuickPlayName = null;
        }
        
        // The OSX editor reaches the final branch here, so it reads the bundled resource rather
        // than Levels.xml on disk.
        if (Application.platform == RuntimePlatform.Android)
        {
            doc = XDocument.Parse(File.ReadAllText(Application.persistentDataPath + "/Levels.xml"));
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            doc = XDocument.Parse(File.ReadAllText(Application.persistentDataPath + "/Levels.xml"));
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            doc = XDocument.Load("Levels.xml");
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            var textAsset = (TextAsset) Resources.Load("Levels", typeof(TextAsset));
            doc = XDocument.Parse(textAsset.text);
        }
        else
        {
            var textAsset = (TextAsset) Resources.Load("Levels", typeof(TextAsset));
            doc = XDocument.Parse(textAsset.text);
        }

        var addLevel = new Level();

        try
        {
            // Converting the string to an element name throws XmlException when it is not a valid
            // XML name, so this probe stops before the query is built.
            doc.Descendants("Level" + level);
        }
        catch (XmlException)
        {
            Debug.Log("Invalid Level Name: Level" + level);
            return;
        }

        // The int casts throw when an element is missing or not numeric, while string casts give
        // null. The query is deferred and runs at Any and again at the foreach.
        var levelInfo = from x in doc.Descendants("Level" + level)
            select new
            {
                Width = (int) x.Element("BoardWidth"),
                Height = (int) x.Element("BoardHeight"),
                Bombs = (int) x.Element("BombsCount"),
                GameMode = (string) x.Element("GameMode"),
                EmptyTilesCount = (int) x.Element("EmptyCount"),
                ArtifactNumber = (int) x.Element("ArtifactCount"),
                FlagNumber = (int) x.Element("FlagCount"),
                LivesNumber = (int) x.Element("LivesCount"),
                LevelType = (string) x.Element("LevelType"),
                StarNumber = (int) x.Element("LevelMaxStars"),
                Score1 = (int) x.Element("Score1"),
                Score2 = (int) x.Element("Score2"),
                Score3 = (int) x.Element("Score3")
            };


        if (!levelInfo.Any())
        {
            Debug.Log("Invalid Level!");
            return;
        }

        // With duplicate matches, the scalar fields keep the last match, but ScoreThreshold gains
        // three values per match.
        foreach (var info in levelInfo)
        {
            addLevel.Height = info.Height;
            addLevel.Width = info.Width;
            addLevel.BombCount = info.Bombs;
            addLevel.GameMode = info.GameMode;
            addLevel.EmptyCount = info.EmptyTilesCount;
            addLevel.ArtifactCount = info.ArtifactNumber;
            addLevel.FlagCount = info.FlagNumber;
            addLevel.LivesCount = info.LivesNumber;
            addLevel.LevelType = info.LevelType;
            addLevel.StarsNumber = info.StarNumber;
            addLevel.ScoreThreshold.Add(info.Score1);
            addLevel.ScoreThreshold.Add(info.Score2);
            addLevel.ScoreThreshold.Add(info.Score3);
        }

        // The first dimension is Width and is indexed by IndexLine, so each IndexLine must be
        // below Width and each IndexCollumn below Height. Cells without an Attribute keep the
        // default '\0'.
        addLevel.Board = new char[addLevel.Width, addLevel.Height];

        var levelBoard = from x in doc.Descendants("Level" + level).Descendants("Attribute")
            select new
            {
                IndexLine = (int) x.Element("IndexLine"),
                IndexCollumn = (int) x.Element("IndexCollumn"),
                Type = (string) x.Element("Type")
            };

        foreach (var attribute in levelBoard)
        {
            // Only the first character of Type is stored, e.g. "X1" stores 'X'; an empty Type
            // throws IndexOutOfRangeException.
            addLevel.Board[attribute.IndexLine, attribute.IndexCollumn] = attribute.Type[0];
        }

        Main.Instance.ImportBoard(addLevel);
    }
}
