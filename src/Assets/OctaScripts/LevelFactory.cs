/*
 * Saves the current board layout and its settings as one level entry in Levels.xml. GenerateMatrix
 * reads sizes, counts, level type, star count and the game mode flags from the Main singleton. It
 * then scans the matching grid for rock and inactive cells. Next it loads the XML file, creating
 * it if absent, and replaces any entry with the same level number. Call SetLevel first to save
 * under a number other than 1.
 */
using System;
using UnityEngine;
using OctaGrid;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Collections.Generic;

public class LevelFactory : MonoBehaviour {
    private int _levelWidth;
    private int _levelHeight;
    private int _bombsCount;
    private int _emptyCount;
    private int _artifactCount;
    private int _flagNumber;
    private int _livesNumber;
    private string _levelType;
    private int _starsNumber;
    string GameMode;
    private char[,] LevelMatrix;
    /// <summary>
    /// Level number that names the saved XML element; for example, 3 gives Level3. It stays 1 until
    /// SetLevel succeeds.
    /// </summary>
    private int _currentLevel = 1;
	// Use this for initialization
	void Start () {
        // GenerateMatrix reads these three again along with the other settings, so saving does not
        // depend on Start having run.
        _levelWidth = CustomUnitySingleton<Main>.Instance.BoardLenght;
        _levelHeight = CustomUnitySingleton<Main>.Instance.BoardHeight;
        _bombsCount = CustomUnitySingleton<Main>.Instance.BombsNumber;
    }

    /// <summary>
    /// Parses the name with Convert.ToInt32. On a non-numeric or out-of-range string it logs a
    /// message and rethrows, leaving _currentLevel unchanged.
    /// </summary>
    public void SetLevel(string level)
    {
        try
        {
            _currentLevel = Convert.ToInt32(level);
        }
        catch (Exception)
        {
            Debug.Log("Invalid Level Name!");
            throw;
        }
    }

	
    public void GenerateMatrix()
    {
        _levelWidth = CustomUnitySingleton<Main>.Instance.BoardLenght;
        _levelHeight = CustomUnitySingleton<Main>.Instance.BoardHeight;
        _bombsCount = CustomUnitySingleton<Main>.Instance.BombsNumber;
        _emptyCount = CustomUnitySingleton<Main>.Instance.EmptyNumber;
        _artifactCount = CustomUnitySingleton<Main>.Instance.ArtifactNumber;
        _flagNumber = CustomUnitySingleton<Main>.Instance.FlagNumber;
        _livesNumber = CustomUnitySingleton<Main>.Instance.LivesNumber;
        _levelType = CustomUnitySingleton<Main>.Instance.LevelType;
        _starsNumber = CustomUnitySingleton<Main>.Instance.StarsNumber;
        // Cells start as the default char '\0'. The loop writes 'r' for rock cells and 'd' for
        // cells whose game object is inactive, with rock checked first, and only these two letters
        // are saved.
        LevelMatrix = new char[_levelWidth, _levelHeight];
        for (int i = 0; i < CustomUnitySingleton<Main>.Instance.BoardLenght; i++)
            for (int j = 0; j < CustomUnitySingleton<Main>.Instance.BoardHeight; j++)
                switch (CustomUnitySingleton<Main>.Instance.LevelType)
                {
                    // The LevelType string picks which grid's Elements are read. An empty string
                    // selects the classic grid, and any other value leaves every cell at '\0'.
                    case "hex":
                        if (HexaGrid.Grid.Elements[i, j].Rock)
                            LevelMatrix[i, j] = 'r';
                        else if (!HexaGrid.Grid.Elements[i, j].gameObject.activeInHierarchy)
                            LevelMatrix[i, j] = 'd';
                        break;
                    case "romb":
                        if (RombGrid.Grid.Elements[i, j].Rock)
                            LevelMatrix[i, j] = 'r';
                        else if (!RombGrid.Grid.Elements[i, j].gameObject.activeInHierarchy)
                            LevelMatrix[i, j] = 'd';
                        break;
                    case "":
                        if (ClassicGrid.Grid.Elements[i, j].Rock)
                            LevelMatrix[i, j] = 'r';
                        else if (!ClassicGrid.Grid.Elements[i, j].gameObject.activeInHierarchy)
                            LevelMatrix[i, j] = 'd';
                        break;
                }
        // Only one mode is stored: chest wins over artifact, artifact over flags, flags over
        // reveal, and with none set the mode is normal.
        if (CustomUnitySingleton<Main>.Instance.GameModeChest) 
            GameMode = "chest";
        else if (CustomUnitySingleton<Main>.Instance.GameModeArtifact) 
            GameMode = "artifact";
        else if (CustomUnitySingleton<Main>.Instance.GameModeFlags) 
            GameMode = "flags";
        else if (CustomUnitySingleton<Main>.Instance.GameModeReveal) 
            GameMode = "reveal";
        else GameMode = "normal";
            // Flat cell numbers run from 0 to width*height-1, decoded below as first index = n /
            // height and second index = n % height; with height 4, n = 7 gives cell [1, 3].
            int[] indices = new int[_levelWidth*_levelHeight];
        for (int i = 0; i < _levelWidth * _levelHeight; i++)
        {
            indices[i] = i;
        }
        // Creates the file with only an empty LevelEditor root, so the Load and Element calls
        // below find that root.
        if (!File.Exists("Levels.xml"))
        {
            using (XmlWriter writer = XmlWriter.Create("Levels.xml"))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("LevelEditor");
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
            }
        }
        XDocument LevelsSave = XDocument.Load("Levels.xml");
  
 
        // An existing element for this level number is removed first, so saving the same level
        // again replaces its entry instead of adding a second one.
        if (LevelsSave.Descendants("Level"+_currentLevel).Any())
        {
            LevelsSave.Element("LevelEditor").Element("Level"+_currentLevel).Remove();
            UnityEngine.Debug.Log("Saved!");
        }
        // Each marked cell becomes an Attribute holding its two indices and its letter; cells left
        // at '\0' produce nothing.
        LevelsSave.Element("LevelEditor").Add(
            new XElement("Level"+ _currentLevel,
                new XElement("BoardWidth", _levelWidth.ToString()),
                new XElement("BoardHeight", _levelHeight.ToString()),
                new XElement("BombsCount", _bombsCount.ToString()),
                new XElement("EmptyCount", _emptyCount.ToString()),
                new XElement("ArtifactCount", _artifactCount.ToString()),
                new XElement("FlagCount", _flagNumber.ToString()),
                new XElement("LivesCount", _livesNumber.ToString()),
                new XElement("LevelType", _levelType),
                new XElement("LevelMaxStars", _starsNumber.ToString()),
                new XElement("GameMode", GameMode),
                    from curr in indices
                        where LevelMatrix[curr / _levelHeight, curr % _levelHeight] == 'r' || LevelMatrix[curr / _levelHeight, curr % _levelHeight] == 'd'
                        select new XElement("Attribute",
                        new XElement("IndexLine", curr / _levelHeight),
                        new XElement("IndexCollumn", curr % _levelHeight), 
                        new XElement("Type", LevelMatrix[curr / _levelHeight, curr % _levelHeight])
                        )
                )
            );
        // Writes the whole document back over Levels.xml.
        LevelsSave.Save("Levels.xml");
    }
}
