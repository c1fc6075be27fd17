/*
 * Plays the first-run tutorial and the help popups of the game modes. The tutorial tests start
 * with tutorialDone false and work through levels one to three with the exact taps, holds and
 * highlighted buttons each step expects, checking the tutorial text and the fixed mine layouts as
 * they go. The help test opens each mode's help, pages through its texts and checks that taps stay
 * blocked until it closes. Mines lists the mine coordinates as sorted text, so layouts compare as
 * plain arrays.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class TutorialTests
{
    [Fact]
    public void A_first_run_plays_levels_one_to_three_to_the_final_screen_and_a_relaunch_starts_outside_it()
    {
        using (Game game = new Game(tutorialDone: false))
        {
            string map = game.Do("click OpenWorld1", "show");
            // On the first run the map lists only level 1.
            Assert.Contains("Level1:", map);
            Assert.DoesNotContain("Level2:", map);

            game.Do("click HandLevelOne", "click PlayButton");
            // The tutorial board's mines are fixed, given here as sorted x y pairs.
            Assert.Equal(new[] { "2 1", "3 2", "3 5" }, Mines());
            // Tapping 1 3 is the empty-square step and holding 2 1 flags the mine for the next
            // step.
            game.Do("tap 1 3", "hold 2 1", "wait 1");
            Tiles.RevealSafe(game);
            // With the safe tiles open, the text asks the player to collect the stardust the mines
            // turned into.
            Assert.Contains("TutorialText: " + MyLanguage.TapOnTheStardust(), game.Do("show"));
            foreach (Element mine in Board.Tiles.Where(t => t.Mine).ToList())
                game.Do(Board.Tap(mine));
            Assert.Contains("Level2:", game.Do("wait 1", "click ContinueButton", "show"));

            game.Do("wait 1", "click GlowLevelTwo", "click PlayButton");
            Assert.Equal(new[] { "1 1", "1 5", "1 7", "2 2", "3 3" }, Mines());
            // Each step needs its own tile or button in order: shield, radar, then the radar's
            // tile.
            game.Do("tap 3 5", "click Button (1)", "click HandUI2", "tap 2 2", "wait 4");
            Tiles.RevealSafe(game);
            Assert.Contains("TutorialText: " + MyLanguage.TapOnVerticalPowerup(), game.Do("wait 6", "click ContinueButton", "show"));

            game.Do("wait 1", "click GlowLevelThree", "click PlayButton");
            Assert.Equal(10, Mines().Length);
            game.Do("click HandUI3", "tap 0 5", "wait 1", "click HandUI4", "tap 3 8", "wait 1", "click HandUI5", "tap 5 5", "wait 1");
            // The three hand-led power-up steps leave 9 tiles flagged.
            Assert.Equal(9, Board.Tiles.Count(t => t.Flag));
            Tiles.RevealSafe(game);
            Assert.StartsWith("screens: LevelSelect World1 FinalScreen", game.Do("wait 6", "click ContinueButton", "show"));
            // Each tutorial level ends with three stars.
            Assert.Equal(new[] { 3, 3, 3 }, PersistenceManager.Instance.PlayerProgress.LevelsProgress.Take(3));

            game.Relaunch();
            Assert.True(PersistenceManager.Instance.GameData.TutorialDone);
            Assert.False(game.Main.GetTutorial());
            // Finishing the tutorial gives five of each of the five power-ups.
            Assert.Equal(new[] { 5, 5, 5, 5, 5 }, new[] { game.Main.ShieldCount, game.Main.RadarCount, game.Main.VerticalCount, game.Main.HorizontalCount, game.Main.SquareCount });
            Assert.Contains("Level17:", game.Do("click OpenWorld1", "show"));
            // After the tutorial a head start opens without the tutorial grill.
            Assert.DoesNotContain("TutorialGrill", game.Do("click Level2", "click HeadStartButton", "show"));
        }
    }

    [Fact]
    public void Level_one_ignores_the_wrong_tiles_each_right_step_moves_it_on_and_a_new_start_resets_it()
    {
        using (Game game = new Game(tutorialDone: false))
        {
            // During the tutorial the plain Level1 button can't be clicked; only the highlighted
            // hand opens it.
            Assert.Throws<ArgumentException>(() => game.Do("click OpenWorld1", "click Level1"));
            game.Do("click HandLevelOne", "click PlayButton", "tap 0 0", "hold 2 1", "wait 1");
            // A tap or hold on a tile that is not the current step's is ignored, so both tiles
            // stay covered.
            Assert.Equal("##", "" + Board.Char(0, 0) + Board.Char(2, 1));
            Assert.Contains("TutorialText: " + MyLanguage.TapEmptySquare(), game.Do("show"));

            // In the tap-and-hold step, holding the wrong tile leaves it covered and the text
            // unchanged.
            game.Do("tap 1 3", "hold 3 4", "wait 1");
            Assert.Equal('#', Board.Char(3, 4));
            Assert.Contains("TutorialText: " + MyLanguage.TapandHold(), game.Do("show"));

            game.Do("hold 2 1", "wait 1");
            Assert.Equal('F', Board.Char(2, 1));
            Assert.Contains("TutorialText: " + MyLanguage.HereIsTheGoal(), game.Do("show"));
            // The goal step covers the screen with CanvasShadow1 until it is closed.
            Assert.NotNull(GameObject.Find("CanvasShadow1"));
            Assert.DoesNotContain("TutorialGrill", game.Do("click CloseTutorialGrill", "show"));

            // Leaving and starting level one again resets it: the shadow is gone, the text is back
            // at step one and the phase-three flag is cleared.
            game.Do("key Escape", "click HandLevelOne");
            Assert.Null(GameObject.Find("CanvasShadow1"));
            Assert.Contains("TutorialText: " + MyLanguage.TapEmptySquare(), game.Do("show"));
            Assert.False(game.Main.LevelOnePhase3Shown);
        }
    }

    [Fact]
    public void Level_two_offers_one_power_up_at_a_time_and_the_radar_only_works_on_its_tile()
    {
        using (Game game = new Game(tutorialDone: false))
        {
            // Setting TutorialLevel to 1 starts the tutorial at level two.
            PersistenceManager.Instance.GameData.TutorialLevel = 1;
            PersistenceManager.Instance.SaveGameData();
            game.Relaunch();
            game.Do("click OpenWorld1", "click GlowLevelTwo", "click PlayButton", "tap 0 0");
            // Before its step, a tap on 0 0 is ignored.
            Assert.Equal('#', Board.Char(0, 0));
            game.Do("tap 3 5");
            // The second power-up button is refused until the shield has been chosen.
            Assert.Throws<ArgumentException>(() => game.Do("click Button (2)"));
            game.Do("click Button (1)");
            Assert.True(game.Main.Shield);
            // After the shield only the second power-up, the radar, can be selected.
            Assert.Equal(new[] { false, true, false, false, false }, game.Main.CanSelectPowerupTutorial);
            Assert.Throws<ArgumentException>(() => game.Do("click Button (2)"));

            game.Do("click HandUI2", "tap 0 0");
            Assert.True(game.Main.Radar);
            // The radar ignores any tile but its own and stays active.
            Assert.Equal('#', Board.Char(0, 0));
            game.Do("tap 2 2");
            Assert.False(game.Main.Radar);
            // Used on 2 2 the radar shows the mine there and is spent.
            Assert.Equal('*', Board.Char(2, 2));
            Assert.Contains("TutorialText: " + MyLanguage.NowFinishLevel(), game.Do("show"));

            // With the tutorial over, that button no longer opens the shop.
            Assert.DoesNotContain("Shop Panel", game.Do("click Button (2)", "show"));
        }
    }

    [Fact]
    public void Each_game_mode_help_pages_through_its_texts_and_closing_enables_taps_again()
    {
        using (Game game = new Game())
        {
            // World 2 is unlocked so the reveal level, level 20, can be reached.
            PersistenceManager.Instance.PlayerProgress.WorldsUnlocked[1] = true;
            PersistenceManager.Instance.SaveProgress();
            PersistenceManager.Instance.GameData.LastLoginTime = DateTime.Now.AddDays(-2);
            PersistenceManager.Instance.SaveGameData();
            var helps = new[]
            {
                ("click OpenWorld1|click Level4", "ChestGame", new[] { MyLanguage.FindTheChest(), MyLanguage.ChestWithBombs() }),
                ("click OpenWorld1|click Level8", "ArtifactGame", new[] { MyLanguage.FindArtifacts(), MyLanguage.RevealThisManyArtifacts() }),
                ("click OpenWorld1|click Level12", "FlagGame", new[] { MyLanguage.OnlyFlags(), MyLanguage.ThisAmountOfFlags() }),
                ("swipe left|wait 1|click OpenWorld2|click Level20", "RevealGame", new[] { MyLanguage.CantPlaceFlags(), MyLanguage.LivesAvailable(), MyLanguage.RevealAllBlocks() }),
                ("click QuickEasy", "QuickGame", new[] { MyLanguage.EarnCoinsFinishQuickplay() }),
                // Seed 127: the daily quest draws level 20, a square board.
                ("click OpenWorld1|click DailyButton", "DailyGame", new[] { MyLanguage.Earn3CoinsForDaily() })
            };
            // Each entry holds the commands that open a help, joined by |, the help's popup name
            // and its pages in order.
            foreach (var (open, popup, texts) in helps)
            {
                game.Relaunch();
                string[] commands = open.Split('|');
                // The random state is seeded only right before the last command, so the daily
                // quest draws the same level on each run.
                game.Do(commands.SkipLast(1).ToArray());
                UnityEngine.Random.InitState(127);
                game.Do(commands.Last());
                foreach (string text in texts)
                {
                    string screen = game.Do("show");
                    // The first line of show lists the open screens, and the help must be among
                    // them.
                    Assert.Contains(" " + popup, screen.Split('\n')[0]);
                    Assert.Contains(popup + "Text: " + text.Trim(), screen);
                    // Taps are blocked while a help page is open.
                    Assert.False(game.Main.CanClick);
                    game.Do("click " + popup + "Next");
                }
                // After the last page the help closes, and half a second later taps work again.
                Assert.DoesNotContain(" " + popup, game.Do("show").Split('\n')[0]);
                game.Do("wait 0.5");
                Assert.True(game.Main.CanClick);
                // The daily quest is not started a second time.
                if (popup == "DailyGame")
                    continue;
                // Started again in the same launch, the help opens on its first page.
                game.Do(popup == "QuickGame" ? new[] { "key Escape", "key Escape" } : new[] { "key Escape" });
                Assert.Contains(popup + "Text: " + texts[0].Trim(), game.Do(commands.Last(), "show"));
            }
            // Level 4's help, paged through in an earlier launch, does not open in this launch.
            game.Do("key Escape", "click Level4", "key Escape");
            Assert.DoesNotContain("ChestGame", game.Do("show"));
        }
    }

    private static string[] Mines()
    {
        // The pairs are sorted as text, so 1 7 comes before 2 2.
        return Board.Tiles.Where(t => t.Mine).Select(t => t.Index.x + " " + t.Index.y).OrderBy(s => s).ToArray();
    }
}
