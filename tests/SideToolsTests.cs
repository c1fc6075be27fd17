/*
 * Drives the game's side tools inside a live Game: the settings sliders and level editor, the
 * asset importer, the sheets data container, the score and achievement wrapper, the link buttons
 * and the ad placements. Each test sends command strings through Game.Do and reads the result back
 * from static singletons, from log text captured by Game.Log, or from files in the working
 * directory. The sheet tests install a container built by Container and call
 * ComputeSpreadSheetList before any query, because the queries read only the JsonDataDictionary
 * that this call fills.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, which these tests need because they
/// share Main.Instance, PlayerPrefs and the process-wide current directory.
/// </summary>
[Collection("Scene")]
public class SideToolsTests
{
    [Fact]
    public void The_settings_sliders_and_restart_build_that_board_and_the_level_editor_writes_it_to_levels_xml()
    {
        // The current directory belongs to the whole process, so it is saved here and put back in
        // the finally block for the other tests in the collection.
        string cwd = Directory.GetCurrentDirectory();
        string editor = Directory.CreateTempSubdirectory("msueditor").FullName;
        using (Game game = new Game())
        {
            try
            {
                // Levels.xml is read by a relative path at the next step, so the editor's save
                // lands in this temporary folder and not in the game's data folder.
                Directory.SetCurrentDirectory(editor);
                // Level16 has a 6 by 11 board with 9 bombs, and typing 70 makes the editor save it
                // under the element Level70.
                game.Do("click OpenWorld1", "click Level16", "click PlayButton", "click SettingsButton", "type LevelName 70", "click SaveLevel");
                XElement level = XDocument.Load("Levels.xml").Root.Element("Level70");
                // Casting an XElement to string gives null for an absent child, so a missing field
                // fails the comparison instead of throwing.
                Assert.Equal(new[] { "6", "11", "9", "normal" }, new[] { "BoardWidth", "BoardHeight", "BombsCount", "GameMode" }.Select(e => (string)level.Element(e)));
                // Each Attribute element stores a row, a column and a type; level 16 has exactly
                // one, at 0 0 with type r.
                Assert.Equal(new[] { "0 0 r" }, level.Elements("Attribute").Select(a => a.Element("IndexLine").Value + " " + a.Element("IndexCollumn").Value + " " + a.Element("Type").Value));
                // The level name is parsed as a number, so letters throw a FormatException.
                Assert.Throws<FormatException>(() => game.Do("type LevelName abc"));

                // The slider names are spelled as the scene spells them; each slider writes its
                // value into the matching text on the panel.
                string panel = game.Do("slide LenghtSlider 5", "slide HeightSlider 7", "slide BombsCountSlider 4", "slide EmptyCountSlider 2", "show");
                Assert.Contains("LenghText: 5\nHeightText: 7\nBombsCount: 4\nEmptyCount: 2", panel);
                // Restart builds a new board from the slider values and reopens the pre-level
                // popup.
                Assert.StartsWith("screens: GameUI PopupPre ", game.Do("click Restart", "show"));
                // The new board matches the sliders: width 5, height 7 and 4 mines.
                Assert.Equal(new[] { 5, 7, 4 }, new[] { ClassicGrid.Grid.Width, ClassicGrid.Grid.Height, Board.Tiles.Count(t => t.Mine) });

                game.Do("click PlayButton", "click SettingsButton", "click SaveLevel");
                // Single throws unless the file holds exactly one level, so the second save
                // replaced Level70 instead of adding a copy.
                level = XDocument.Load("Levels.xml").Root.Elements().Single();
                // The custom board also stores its EmptyCount, which is 2 here.
                Assert.Equal("Level70 5 7 4 2", level.Name + " " + string.Join(" ", new[] { "BoardWidth", "BoardHeight", "BombsCount", "EmptyCount" }.Select(e => (string)level.Element(e))));
                // A board built from the sliders carries no attributes, so the tile from level 16
                // is not written again.
                Assert.Empty(level.Elements("Attribute"));
            }
            finally
            {
                // The directory is restored first, so the temporary folder is no longer the
                // current directory when it is removed with its contents.
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(editor, true);
            }
        }
    }

    [Fact]
    public void The_asset_importer_loads_a_sprite_from_resources_and_from_a_url_on_this_machine()
    {
        using (Game game = new Game())
        using (HttpListener server = new HttpListener())
        {
            // The importer fetches pictures from localhost under /UnityFileUpload/, so the
            // listener claims that prefix.
            server.Prefixes.Add("http://localhost:80/UnityFileUpload/");
            server.Start();
            // Answers one request only: it writes a few bytes of body, closes the response and
            // returns the requested path, which is checked later.
            Task<string> served = server.GetContextAsync().ContinueWith(t =>
            {
                t.Result.Response.OutputStream.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
                t.Result.Response.Close();
                return t.Result.Request.Url.AbsolutePath;
            });
            game.Do("click OpenWorld1", "click Level16", "click PlayButton");
            // The importer exists only in the level scene, so it is looked up after play has
            // started.
            AssetImporter importer = (AssetImporter)UnityEngine.Object.FindObjectOfType(typeof(AssetImporter));
            SpriteRenderer picture = importer.GetComponent<SpriteRenderer>();

            // With false the picture comes from bundled resources and is set at once, so the
            // sprite name can be checked right away.
            importer.setPicture("Background3", false);
            Assert.Equal("Background3", picture.sprite.name);
            // With true the picture is downloaded, which finishes later; hence the short wait and
            // the five-second cap on the served task.
            importer.setPicture("Sky", true);
            game.Do("wait 0.1");
            Assert.True(served.Wait(5000));
            // The importer adds .jpg to the given name, so Sky is requested as
            // /UnityFileUpload/Sky.jpg.
            Assert.Equal("/UnityFileUpload/Sky.jpg", served.Result);
            // The downloaded sprite replaced the one from resources; the test checks only that it
            // is no longer Background3.
            Assert.NotEqual("Background3", picture.sprite.name);
        }
    }

    [Fact]
    public void Sheets_data_parses_the_worksheets_answers_queries_and_saves_and_loads_its_container()
    {
        using (Game game = new Game())
        {
            // Prices has two complete rows; Broken is cut off in the middle of an object, so its
            // JSON cannot be parsed.
            ConnectionSettings.Instance.DataContainer = Container("Prices", "[{\"Item\":\"Shield\",\"Coins\":6,\"Weight\":0.5},{\"Item\":\"Radar\",\"Coins\":4,\"Weight\":1.5}]",
                "Broken", "{\"Item\":");
            // A worksheet whose JSON fails to parse is left out of JsonDataDictionary while the
            // other sheets are still added.
            SheetsDataContainer.Instance.ComputeSpreadSheetList();
            Assert.True(SheetsDataContainer.JsonDataDictionary.ContainsKey("Prices"));
            Assert.False(SheetsDataContainer.JsonDataDictionary.ContainsKey("Broken"));

            List<int> coins = new List<int>();
            // GetColumnData appends the column to the caller's list, converted to the list's
            // element type and in row order.
            SheetsDataContainer.GetColumnData("Prices", "Coins", coins);
            Assert.Equal(new[] { 6, 4 }, coins);
            // GetElement finds the row by its first-column value, Radar, and returns its Coins
            // cell, 4.
            Assert.Equal("4", SheetsDataContainer.GetElement("Prices", "Radar", "Coins").ToString());
            Dictionary<string, List<object>> rows = new Dictionary<string, List<object>>();
            // Each row is keyed by its first column, and its other cells follow in column order,
            // such as Shield: 6 0.5.
            SheetsDataContainer.GenerateSheetDictionaryRows("Prices", rows);
            Assert.Equal("Shield: 6 0.5, Radar: 4 1.5", string.Join(", ", rows.Select(r => r.Key + ": " + string.Join(" ", r.Value))));

            ConnectionSettings.Instance.DataContainer = new RemoteDataContainer();
            // After an empty container is installed, Load brings back both worksheet names, Broken
            // included, so the stored container keeps sheets that failed to parse.
            SheetsDataContainer.Instance.Load();
            Assert.Equal(new[] { "Prices", "Broken" }, ConnectionSettings.Instance.DataContainer.WorkSheetNames);
        }
    }

    [Fact]
    public void Sheet_queries_rename_repeated_rows_skip_empty_keys_and_answer_nothing_for_unknown_names()
    {
        using (Game game = new Game())
        {
            // The rows test the edge cases: Grass twice, a row with an empty name, Price as a
            // number, a string and absent, and Big above the int range.
            ConnectionSettings.Instance.DataContainer = Container("Worlds", "[{\"Name\":\"Grass\",\"Stars\":0,\"Price\":50.5,\"Big\":3000000000},"
                + "{\"Name\":\"Grass\",\"Stars\":35,\"Price\":\"7.25\"},{\"Name\":\"\",\"Stars\":1},{\"Name\":\"Sand\",\"Stars\":70}]");
            SheetsDataContainer.Instance.ComputeSpreadSheetList();
            Dictionary<string, List<object>> rows = new Dictionary<string, List<object>>();
            SheetsDataContainer.GenerateSheetDictionaryRows("Worlds", rows);
            // A repeated key gets a counter added, starting at 0, so the second Grass becomes
            // Grass0; the row with the empty name is skipped.
            Assert.Equal(new[] { "Grass", "Grass0", "Sand" }, rows.Keys);

            List<float> prices = new List<float>();
            List<long> big = new List<long>();
            List<string> names = new List<string> { "stale" };
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, yet 7.25 is still read as 7.25 at the assertion
            // below, so the string is not parsed with the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            SheetsDataContainer.GetColumnData("Worlds", "Price", prices);
            // The culture is restored before the other queries and before any failing assertion
            // can leave it changed.
            CultureInfo.CurrentCulture = culture;
            // 3000000000 is above Int32.MaxValue (2147483647) and still arrives whole in a long
            // list; rows that have no Big cell add nothing.
            SheetsDataContainer.GetColumnData("Worlds", "Big", big);
            // A sheet that does not exist clears the list, so the stale entry is gone and nothing
            // is added.
            SheetsDataContainer.GetColumnData("Nowhere", "Name", names);
            Assert.Equal(new[] { 50.5f, 7.25f }, prices);
            Assert.Equal(new[] { 3000000000L }, big);
            Assert.Empty(names);
            // GetElement returns null for a missing cell, a missing row or a missing sheet, as the
            // next three lines check.
            Assert.Null(SheetsDataContainer.GetElement("Worlds", "Sand", "Price"));
            Assert.Null(SheetsDataContainer.GetElement("Worlds", "Ice", "Stars"));
            Assert.Null(SheetsDataContainer.GetElement("Nowhere", "Sand", "Stars"));
            // For an unknown sheet the dictionary is cleared, dropping the three rows it held
            // before.
            SheetsDataContainer.GenerateSheetDictionaryRows("Nowhere", rows);
            Assert.Empty(rows);
        }
    }

    [Fact]
    public void Scores_and_achievements_go_through_the_sign_in_services_which_no_player_signs_in_to()
    {
        using (Game game = new Game())
        {
            // The wrapper is a persistent singleton, so the same instance serves every call below.
            MyScoreAndAchievments scores = CustomUnitySingletonPersistent<MyScoreAndAchievments>.Instance;
            // Game.Log returns the log lines written while the action runs.
            string log = Game.Log(() =>
            {
                scores.Connect();
                scores.SubmitScoreToLeaderboard(5000, "Score");
                scores.DisplayLeaderboard();
                scores.DisplayLeaderboards("Score");
                scores.UnlockAchievement("NoSuchAchievement");
                scores.IncrementAchievementBy("FirstWin", 1, 10);
                scores.DisplayAllPlayerAchievements();
            });
            // Connect reports the failure code SERVICE_MISSING, and no player signs in afterwards.
            Assert.Contains("Connection to google play services failed with code: SERVICE_MISSING", log);
            // With no signed-in player, looking up an achievement returns null.
            Assert.Null(scores.GetAchievement("achievement_first_win"));
            // Exactly three lines read not signed in; Trim keeps stray spaces or line endings from
            // changing the count.
            Assert.Equal(3, log.Split('\n').Count(l => l.Trim() == "not signed in"));
        }
    }

    [Fact]
    public void Feedback_rate_us_facebook_and_more_games_open_their_addresses_and_rate_this_app_asks_until_rated()
    {
        using (Game game = new Game())
        {
            game.Do("click CreditsButton", "click FeedbackButton");
            // The feedback link is a mailto address whose subject and body are URL-encoded, with
            // %20 for each space; only its start is compared because the body goes on.
            Assert.StartsWith("mailto:support@mail.example?subject=Feedback%20-%20MINESWEEPER%20UNIVERSE&body=Thank%20you%20for%20supporting%20us.", Host.LastOpenedUrl);
            // The whole link must form a valid absolute URI, so every part of it must be escaped.
            Assert.True(Uri.IsWellFormedUriString(Host.LastOpenedUrl, UriKind.Absolute));
            game.Do("click RateButton");
            Assert.Equal("market://details?id=com.example.minesweeper", Host.LastOpenedUrl);
            game.Do("click FacebookButton");
            Assert.Equal("https://business.facebook.com/ExampleStudio/", Host.LastOpenedUrl);
            game.Do("click MoreGamesButton");
            Assert.Equal("https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Host.LastOpenedUrl);

            // RateApp shows its popup until the preference Rated is 1; after that it logs nothing
            // at all.
            Assert.Contains("Rate-us popup: Please Rate our App", Game.Log(() => RateThisApp.Instance.RateApp()));
            PlayerPrefs.SetInt("Rated", 1);
            Assert.Equal("", Game.Log(() => RateThisApp.Instance.RateApp()));
        }
    }

    [Fact]
    public void Ads_placements_run_at_level_end_and_no_video_is_offered()
    {
        using (Game game = new Game())
        {
            // With the free head start used up, a video would be the only offer, and no video icon
            // appears because no video ad is available.
            PersistenceManager.Instance.GameData.HeadStartFreeUsed = true;
            game.Do("click OpenWorld1", "click Level2");
            Assert.False(GameObject.Find("HeadStartButton").transform.Find("IconVideo").gameObject.activeSelf);
            // The first tap is on a safe tile so the game is under way before a mine is tapped.
            game.Do("click PlayButton", Board.Tap(Board.Tiles.First(t => !t.Mine)));
            // The two seconds let the loss reach the adventure fail placement, which logs that no
            // ad is available.
            Assert.Contains("Ad placement MSU_Fullscreen_Adventure_Fail: no ad available", Game.Log(() => game.Do(Board.Tap(Board.Tiles.First(t => t.Mine)), "wait 2")));

            // Leaves the level for the menu, then starts an easy quick game through its help page.
            game.Do("click MenuButton", "key Escape", "wait 0.5", "click QuickEasy", "click QuickGameNext", "click PlayButton");
            Tiles.RevealSafe(game);
            // The nine seconds cover the collect phase up to the quick-play win placement.
            Assert.Contains("Ad placement MSU_Fullscreen_QuickPlay_Win: no ad available", Game.Log(() => game.Do("wait 9")));
            Assert.Contains("PopupWinQuick", game.Do("show"));
        }
    }

    /// <summary>
    /// Takes worksheet names at even positions, each followed by its JSON text; an odd count would
    /// read past the end of the array.
    /// </summary>
    private static RemoteDataContainer Container(params string[] namesAndData)
    {
        RemoteDataContainer container = new RemoteDataContainer();
        for (int i = 0; i < namesAndData.Length; i += 2)
        {
            container.WorkSheetNames.Add(namesAndData[i]);
            container.WorkSheetData.Add(namesAndData[i + 1]);
        }
        return container;
    }
}
