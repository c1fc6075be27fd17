/*
 * Plays the square-board game end to end through the Game harness: launch and level import, world
 * swipes, the level map, building a board, taps, flags, double taps, losing with restart, and
 * winning with coins, the wheel and saved stars. Board state comes from the Board and ClassicGrid
 * statics, screens from the text of show, and saved data from PersistenceManager and PlayerPrefs.
 * Several tests change progress, save it and call Relaunch so the change is read as the game
 * starts. StarHandlers uses reflection to count the subscribers of a private static delegate on
 * LevelSelect.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class SquareGameTests
{
    [Fact]
    public void Launch_opens_world_one_with_a_default_save_and_the_imported_levels()
    {
        // tutorialDone false gives the first-run path, which creates a default save.
        using (Game game = new Game(tutorialDone: false))
        {
            Assert.StartsWith("screens: WorldMap", game.Do("show"));
            Assert.Equal(1, game.Main.WorldNumber);
            // The imported list holds 68 levels; index 4 is Level5, a hex board.
            Assert.Equal(68, game.Main.LevelsList.Count);
            Assert.Equal("hex", game.Main.LevelsList[4].LevelType);
            Assert.True(File.Exists(Path.Combine(game.Data, "Levels.xml")));
            // Launch writes both the progress and the game data to PlayerPrefs, so neither key is
            // empty afterwards.
            Assert.NotEqual("", PlayerPrefs.GetString("PlayerProgress", ""));
            Assert.NotEqual("", PlayerPrefs.GetString("GameData", ""));
        }
    }

    [Fact]
    public void An_unreachable_levels_address_falls_back_to_the_bundled_list()
    {
        using (Game game = new Game())
        {
            // Unload shuts the running game down so Launch can start it again with another levels
            // address.
            Host.Unload();
            // Deleting the file shows that the fallback writes Levels.xml again from the bundled
            // list.
            File.Delete(Path.Combine(game.Data, "Levels.xml"));
            // Nothing answers at this address, so the fetch fails and the bundled 68 levels are
            // loaded.
            Program.Launch(game.Data, "http://127.0.0.1:9/Levels.xml");
            Assert.Equal(68, global::Main.Instance.LevelsList.Count);
            Assert.True(File.Exists(Path.Combine(game.Data, "Levels.xml")));
        }
    }

    [Fact]
    public void Swipes_change_the_world_and_its_name_and_escape_goes_back_from_the_level_map()
    {
        using (Game game = new Game())
        {
            // Swiping left moves to the next world; the wait lets the transition finish.
            game.Do("swipe left", "wait 1");
            Assert.Equal(2, game.Main.WorldNumber);
            Assert.True(GameObject.Find("WorldName2").activeSelf);
            // GameObject.Find returns only active objects, so null means the first world's name is
            // hidden.
            Assert.Null(GameObject.Find("WorldName1"));
            game.Do("swipe right");
            Assert.Equal(1, game.Main.WorldNumber);
            // A gate button jumps straight to its world without swiping.
            game.Do("click GateSelect3");
            Assert.Equal(3, game.Main.WorldNumber);
            game.Do("click GateSelect1");
            // World 2 is still locked, so its open button can't be clicked and the harness throws
            // ArgumentException.
            Assert.Throws<System.ArgumentException>(() => game.Do("swipe left", "click OpenWorld2"));
            game.Do("swipe right", "click OpenWorld1");
            Assert.StartsWith("screens: LevelSelect World1", game.Do("show"));
            game.Do("key Escape");
            Assert.StartsWith("screens: WorldMap", game.Do("show"));
        }
    }

    [Fact]
    public void The_level_map_shows_board_type_mode_and_stars_and_the_totals()
    {
        using (Game game = new Game())
        {
            // LevelsProgress is zero-based, so index 4 gives level 5 two stars.
            PersistenceManager.Instance.PlayerProgress.LevelsProgress[4] = 2;
            PersistenceManager.Instance.SaveProgress();
            // Relaunch makes the saved progress be read at start, as a real player's would be.
            game.Relaunch();
            string map = game.Do("click OpenWorld1", "show");
            Assert.Contains("Level1: Square Classic\n", map);
            Assert.Contains("Level5: Hexagon Chest **\n", map);
            // The world total adds the stars earned, 2, against the world's maximum of 35.
            Assert.Contains("TotalStarsWorld1: 2/35", map);
            Assert.Contains("TotalCoinsLevelSelect: 0", map);

            // Leaving and reopening the map adds no second star handler to a level.
            game.Do("key Escape", "wait 1", "click OpenWorld1");
            // The count is taken after the first reopen, so any further subscription would show as
            // a difference.
            int handlers = StarHandlers();
            game.Do("key Escape", "wait 1", "click OpenWorld1");
            Assert.Equal(handlers, StarHandlers());
        }
    }

    private static int StarHandlers()
    {
        // Reads the private static delegate LevelSelectOpen and counts its subscribers.
        return ((System.Delegate)typeof(LevelSelect).GetField("LevelSelectOpen", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).GetInvocationList().Length;
    }

    [Fact]
    public void A_level_button_builds_its_board_from_the_level_list_and_opens_the_pre_level_popup()
    {
        using (Game game = new Game())
        {
            string screen = game.Do("click OpenWorld1", "click Level16", "show");
            Assert.Contains("screens: GameUI PopupPre", screen);
            Assert.Equal(16, game.Main.CurrentLevel);
            // Level16's board is 6 by 11 with 9 mines, as in its entry in the level list.
            Assert.Equal(new[] { 6, 11 }, new[] { ClassicGrid.Grid.Width, ClassicGrid.Grid.Height });
            Assert.Equal(9, Board.Tiles.Count(t => t.Mine));
            // Board.Char gives one character per tile; 0 0 shows R, the level's attribute tile.
            Assert.Equal('R', Board.Char(0, 0));
            Assert.Equal(' ', Board.Char(5, 10));
            // The counter shows the flags left out of the mines, 9/9 before any flag is placed.
            Assert.Contains("Amount: 9/9", screen);

            // The level list fetched from the levels address is the one played, not only the one listed.
            XDocument levels = XDocument.Load(Path.Combine(game.Data, "Levels.xml"));
            // Only the copy is changed, to 4 bombs, so a count of 4 proves the fetched list was
            // the one played.
            levels.Root.Element("Level16").Element("BombsCount").Value = "4";
            levels.Save(Path.Combine(game.Data, "Fetched.xml"));
            Host.Unload();
            // The copy's file URI serves as the levels address for the new launch.
            Program.Launch(game.Data, new System.Uri(Path.Combine(game.Data, "Fetched.xml")).AbsoluteUri);
            Assert.Contains("Amount: 4/4", game.Do("click OpenWorld1", "click Level16", "show"));
            Assert.Equal(4, Board.Tiles.Count(t => t.Mine));
        }
    }

    [Fact]
    public void The_first_tap_is_never_a_mine_and_an_empty_tile_opens_its_area()
    {
        // Seed 2 fixes the mine layout, so the first mine tapped is the same on each run.
        using (Game game = new Game(seed: 2))
        {
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            Element mine = Board.Tiles.First(t => t.Mine);
            // Tapping a mine first moves it away: that tile is no longer a mine and the count
            // stays at 5.
            game.Do(Board.Tap(mine));
            Assert.False(mine.Mine);
            Assert.NotEqual('#', Board.Char((int)mine.Index.x, (int)mine.Index.y));
            Assert.Equal(5, Board.Tiles.Count(t => t.Mine));

            // Picks a covered safe tile with no mines around it, so a tap opens the area around
            // it.
            Element zero = Board.Tiles.First(t => t.IsCovered() && !t.Mine && ClassicGrid.Grid.AdjacentMines((int)t.Index.x, (int)t.Index.y) == 0);
            int score = ScoringSystem.TotalScore;
            game.Do(Board.Tap(zero));
            // Each revealed safe tile shows its neighbour count as a digit; a tile next to 2 mines
            // shows 2.
            foreach (Element tile in Board.Tiles.Where(t => !t.IsCovered() && !t.Mine))
                Assert.Equal((char)('0' + ClassicGrid.Grid.AdjacentMines((int)tile.Index.x, (int)tile.Index.y)), Board.Char((int)tile.Index.x, (int)tile.Index.y));
            Assert.True(Board.Tiles.Count(t => !t.IsCovered()) > 2);
            // Revealing tiles adds to the score.
            Assert.True(ScoringSystem.TotalScore > score);
        }
    }

    [Fact]
    public void Holding_a_tile_flags_and_unflags_it_and_the_mines_counter_follows()
    {
        using (Game game = new Game())
        {
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            // Takes a covered tile that is not empty; flagging lowers the counter whether or not
            // it hides a mine.
            Element tile = Board.Tiles.First(t => t.IsCovered() && !t.Empty);
            Assert.Contains("Amount: 4/5", game.Do(Board.Hold(tile), "show"));
            Assert.Equal('F', Board.Char((int)tile.Index.x, (int)tile.Index.y));
            // A second hold removes the flag, and the counter goes back from 4/5 to 5/5.
            Assert.Contains("Amount: 5/5", game.Do(Board.Hold(tile), "show"));
            Assert.Equal('#', Board.Char((int)tile.Index.x, (int)tile.Index.y));
        }
    }

    [Fact]
    public void A_double_tap_clears_around_a_number_whose_flags_match_else_its_neighbours_flash()
    {
        using (Game game = new Game())
        {
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            game.Do(Board.Tap(Board.Tiles.First(t => !t.Mine && t.IsCovered())));
            // The number tile needs at least one covered safe neighbour, or a double tap would
            // have nothing to open.
            Element number = Board.Tiles.First(t => !t.IsCovered() && !t.Mine && !t.Empty
                && ClassicGrid.Grid.AdjacentMines((int)t.Index.x, (int)t.Index.y) > 0
                && Tiles.Around(t).Cast<Element>().Any(n => n.IsCovered() && !n.Mine));
            int x = (int)number.Index.x, y = (int)number.Index.y;

            // With no flags placed, the flags do not match the number, so the neighbours flash
            // with their pressed sprite instead.
            game.Do("double " + x + " " + y);
            Assert.Contains(Tiles.Around(number), n => n.GetComponent<SpriteRenderer>().sprite.name.StartsWith("Pressed"));
            // The wait lets the flash end before the next double tap.
            game.Do("wait 0.5");

            // Flagging exactly the mines around it makes the flags equal the number, so the double
            // tap opens every other neighbour.
            foreach (Element mine in Tiles.Around(number).Cast<Element>().Where(n => n.Mine))
                game.Do(Board.Hold(mine));
            game.Do("double " + x + " " + y);
            Assert.All(Tiles.Around(number).Cast<Element>().Where(n => !n.Mine), n => Assert.False(n.IsCovered()));
        }
    }

    [Fact]
    public void A_level_started_right_after_leaving_another_takes_taps()
    {
        using (Game game = new Game())
        {
            // The level is left and started again at once; the wait lets the new board settle
            // before the tap.
            game.Do("click OpenWorld1", "click Level2", "click PlayButton", "key Escape", "click Level2", "click PlayButton", "wait 0.5");
            Element tile = Board.Tiles.First(t => !t.Mine && t.IsCovered());
            game.Do(Board.Tap(tile));
            Assert.False(tile.IsCovered());
        }
    }

    [Fact]
    public void A_mine_loses_and_restart_gives_a_fresh_board_of_the_same_size()
    {
        using (Game game = new Game())
        {
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            game.Do(Board.Tap(Board.Tiles.First(t => !t.Mine && t.IsCovered())));
            // The two seconds let the loss sequence end and the lose popup open.
            game.Do(Board.Tap(Board.Tiles.First(t => t.Mine)), "wait 2");
            string lost = game.Do("show");
            Assert.Contains("PopupLose", lost);
            // Level 2 is not a daily quest, so the daily fail popup stays shut.
            Assert.DoesNotContain("DailyFail", lost);
            // After a loss the board text shows the mines as *.
            Assert.Contains("*", lost.Substring(lost.IndexOf("board:")));

            string again = game.Do("click RestartButton", "show");
            Assert.Contains("PopupPre", again);
            // Restart keeps level 2's size, 6 by 9 with 5 mines, on a newly built board.
            Assert.Equal(new[] { 6, 9 }, new[] { ClassicGrid.Grid.Width, ClassicGrid.Grid.Height });
            Assert.Equal(5, Board.Tiles.Count(t => t.Mine));
            // 53 of the 54 cells count as covered on the new board.
            Assert.Equal(53, Board.Tiles.Count(t => t.IsCovered()));
        }
    }

    [Fact]
    public void A_win_collects_coins_spins_the_wheel_and_saves_the_stars()
    {
        using (Game game = new Game())
        {
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            Tiles.RevealSafe(game);
            // Once every safe tile is revealed the collect phase begins, and each of the 5 mines
            // shows as a coin, $.
            Assert.True(game.Main.CollectPhase);
            Assert.Equal(5, Board.Tiles.Count(t => Player.TileChar(t.gameObject) == '$'));
            int score = ScoringSystem.TotalScore;
            foreach (Element mine in Board.Tiles.Where(t => t.Mine).ToList())
                game.Do(Board.Tap(mine));
            // Each coin tapped adds 1000, so the five coins add 5000.
            Assert.Equal(score + 5000, ScoringSystem.TotalScore);

            // The 3.5 seconds let the collect phase end and the wheel popup open.
            game.Do("wait 3.5");
            Assert.Contains("PopupWheel", game.Do("show"));
            game.Do("click SpinButton", "wait 7.5");
            // Once stopped, the wheel neither spins again nor grants another prize.
            string stopped = game.Do("wait 2", "show");
            // Pressing L and waiting another spin leaves the screen unchanged, so the stopped
            // wheel stays as it was.
            Assert.Equal(stopped, game.Do("key L", "wait 7.5", "show"));
            string win = game.Do("click ClaimButton", "show");
            Assert.Contains("PopupWin", win);
            int stars = PersistenceManager.Instance.PlayerProgress.LevelsProgress[1];
            Assert.True(stars >= 1);
            // The coins paid equal the stars earned, and the total of coins matches them.
            Assert.Contains("LevelCoins: :  " + stars, win);
            Assert.Equal(stars, game.Main.TotalCoins);
            game.Relaunch();
            Assert.Equal(stars, PersistenceManager.Instance.PlayerProgress.LevelsProgress[1]);
            Assert.Equal(stars, PersistenceManager.Instance.PlayerProgress.TotalCoins);

            // A worse replay (the coins left to time out) keeps the best stars and pays nothing.
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            Tiles.RevealSafe(game);
            // Waiting 8 seconds before the spin lets the coins time out, so this win scores fewer
            // stars.
            game.Do("wait 8", "click SpinButton", "wait 7.5");
            Assert.Contains("LevelCoins: :  0", game.Do("click ClaimButton", "show"));
            // The map still shows three stars, the best from the first win.
            Assert.Contains("Level2: Square Classic ***\n", game.Do("click ContinueButton", "show"));
            game.Relaunch();
            Assert.Equal(new[] { stars, stars }, new[] { PersistenceManager.Instance.PlayerProgress.LevelsProgress[1], PersistenceManager.Instance.PlayerProgress.TotalCoins });

            // A win below a best that is below the level's maximum pays nothing either (level 60 scores 1 star without its coins).
            for (int i = 0; i < 59; i++)
                PersistenceManager.Instance.PlayerProgress.LevelsProgress[i] = 3;
            PersistenceManager.Instance.PlayerProgress.LevelsProgress[59] = 2;
            PersistenceManager.Instance.PlayerProgress.WorldsUnlocked[3] = true;
            PersistenceManager.Instance.SaveProgress();
            game.Relaunch();
            // The reveal mode's help has three pages to click through before play can start.
            game.Do("click GateSelect4", "click OpenWorld4", "click Level60", "click RevealGameNext", "click RevealGameNext", "click RevealGameNext", "click PlayButton");
            Tiles.RevealSafe(game);
            game.Do("wait 8", "click SpinButton", "wait 7.5");
            Assert.Contains("LevelCoins: :  0", game.Do("click ClaimButton", "show"));
            // The win below the best pays nothing, so total coins stay as they were after the
            // first win.
            Assert.Equal(stars, game.Main.TotalCoins);
            Assert.Contains("Level60: Square Reveal **\n", game.Do("click ContinueButton", "show"));
        }
    }
}
