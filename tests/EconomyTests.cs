/*
 * Tests the coin economy through a launched game: shop purchases, billing, world gates, world
 * purchase, quick-play and daily rewards, and what survives a relaunch. Each test builds a Game on
 * a fresh data folder and may seed coins and stars with Saved, which relaunches. It then sends
 * player commands and checks Main, PersistenceManager and the "show" dump. Helpers cover a lost
 * game (Lose), a day passing (DayLater) and a seeded daily start (PlayDaily).
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Joins the "Scene" collection, which disables parallel runs, because every test drives the one
/// static Host and its singletons.
/// </summary>
[Collection("Scene")]
public class EconomyTests
{
    /// <summary>Relaunches with that many coins and stars saved (3 a level from level 1 on).</summary>
    private static void Saved(Game game, int coins, int stars = 0)
    {
        // The values go into the live Main and progress objects before the relaunch, and the tests
        // expect them to be in place after it.
        game.Main.TotalCoins = coins;
        // Spreads stars three to a level from index 0. For stars = 35, indexes 0 to 10 get 3 and
        // index 11 gets min(3, 35 - 33) = 2. For stars = 0 the loop does not run.
        for (int i = 0; i * 3 < stars; i++)
            PersistenceManager.Instance.PlayerProgress.LevelsProgress[i] = Math.Min(3, stars - i * 3);
        game.Relaunch();
    }

    private static int Count(string name)
    {
        // GameObject.Find only sees active objects, so the counter must be on screen. A missing
        // object or non-numeric text makes this throw.
        return int.Parse(GameObject.Find(name + "Count").GetComponent<UnityEngine.UI.Text>().text);
    }

    private static void Lose(Game game)
    {
        // A safe covered tile is tapped first, so the mine tap that follows is never the opening
        // move of the board.
        game.Do(Board.Tap(Board.Tiles.First(t => !t.Mine && t.IsCovered())));
        // The two-second wait lets the loss play out before the next command.
        game.Do(Board.Tap(Board.Tiles.First(t => t.Mine)), "wait 2");
    }

    /// <summary>Relaunches the next day, a day after the last daily.</summary>
    private static void DayLater(Game game)
    {
        // Twenty-five hours back is more than a day, so the relaunched game offers the daily.
        // Without this the daily button can't be clicked.
        PersistenceManager.Instance.GameData.LastLoginTime = DateTime.Now.AddHours(-25);
        game.Relaunch();
    }

    /// <summary>Starts the daily from the level map; the seed draws level 36, a square board.</summary>
    private static string PlayDaily(Game game)
    {
        // Seeding just before the click makes the daily draw the same level on every run.
        UnityEngine.Random.InitState(9);
        // Returns the dump with the daily popup open, so callers can read its text.
        string daily = game.Do("click DailyButton", "show");
        game.Do("click DailyGameNext", "click PlayButton");
        return daily;
    }

    [Fact]
    public void The_shop_sells_power_ups_and_packs_for_coins_and_coins_only_through_billing_which_answers_unpaid()
    {
        using (Game game = new Game())
        {
            Saved(game, 30);
            // With 30 coins, opening Level2 and pressing Button (1) opens the shop on its
            // power-ups page.
            string shop = game.Do("click OpenWorld1", "click Level2", "click PlayButton", "click Button (1)", "show");
            Assert.Contains("Shop Panel PowerupsPage", shop);
            Assert.Contains("ShieldCount: 3", game.Do("click OpenShield", "click BuyShield3", "show"));
            // Three shields took 30 - 14 = 16 coins.
            Assert.Equal(14, game.Main.TotalCoins);
            game.Do("click PacksCategory", "click BuyExplorerPack1");
            // Explorer pack 1 costs 14 - 5 = 9 coins and adds one shield (3 to 4) and one radar.
            Assert.Equal(new[] { 5, 4, 1 }, new[] { game.Main.TotalCoins, Count("Shield"), Count("Radar") });

            // With 5 coins the full pack can't be bought, so the coins page opens and the coins
            // stay at 5.
            Assert.Contains("Shop Panel CoinsPage", game.Do("click BuyFullPack1", "show"));
            Assert.Equal(5, game.Main.TotalCoins);
            // The throw shows WatchVideo can't be clicked here.
            Assert.Throws<ArgumentException>(() => game.Do("click WatchVideo"));
            game.Do("click BuyCoins3");
            // The coin pack goes through billing, which answers unpaid here, so nothing is added.
            Assert.Equal(5, game.Main.TotalCoins);
        }
    }

    [Fact]
    public void The_exact_price_buys_and_a_coin_short_opens_the_coins_page_for_power_ups_packs_and_worlds()
    {
        using (Game game = new Game())
        {
            // 49 coins is one below the world price of 50.
            Saved(game, 49);
            string world = game.Do("swipe left", "click BuyWorld2", "click BuyWorld", "show");
            Assert.Contains("Shop Panel CoinsPage", world);
            // UnlockedWorld is zero-based, so index 1 is world 2.
            Assert.False(game.Main.UnlockedWorld[1]);

            game.Do("click PowerupsCategory", "click OpenSquare", "click BuySquare9");
            Assert.Contains("Shop Panel CoinsPage", game.Do("click PacksCategory", "click BuyFullPack1", "show"));
            // Square9 took 49 - 19 = 30 coins, and 19 coins are too few for the full pack.
            Assert.Equal(19, game.Main.TotalCoins);
            // Detonator pack 1 and Vertical1 together cost exactly the remaining 19, leaving 0.
            game.Do("click PacksCategory", "click BuyDetonatorPack1", "click PowerupsCategory", "click OpenVertical", "click BuyVertical1");
            // With 0 coins, Radar1 opens the coins page and the radar count stays 0.
            Assert.Contains("Shop Panel CoinsPage", game.Do("click PowerupsCategory", "click OpenRadar", "click BuyRadar1", "show"));
            Assert.Equal(new[] { 0, 10, 2, 1, 0 }, new[] { game.Main.TotalCoins, game.Main.SquareCount,
                game.Main.VerticalCount, game.Main.HorizontalCount, game.Main.RadarCount });
        }
    }

    [Fact]
    public void Category_buttons_show_one_shop_page_at_a_time()
    {
        using (Game game = new Game())
        {
            // With no coins seeded, trying to buy a world opens the shop on its coins page.
            game.Do("swipe left", "click BuyWorld2", "click BuyWorld");
            // Only one page name appears in the dump, so switching categories replaces the page.
            Assert.Contains("Shop Panel CoinsPage WorldMap", game.Do("click PowerupsCategory", "click CoinsCategory", "show"));
            Assert.Contains("Shop Panel PacksPage WorldMap", game.Do("click PacksCategory", "show"));
            // ActiveArrow marks the selected category only.
            Assert.True(GameObject.Find("PacksCategory").transform.Find("ActiveArrow").gameObject.activeSelf);
            Assert.False(GameObject.Find("CoinsCategory").transform.Find("ActiveArrow").gameObject.activeSelf);
            // Clicking the selected category again keeps the same page.
            Assert.Contains("Shop Panel PacksPage WorldMap", game.Do("click PacksCategory", "show"));
            Assert.StartsWith("screens: WorldMap", game.Do("click CloseShop", "show"));
        }
    }

    [Fact]
    public void A_paid_purchase_adds_the_products_coins_and_an_unknown_product_adds_none()
    {
        using (Game game = new Game())
        {
            game.Do("swipe left", "click BuyWorld2", "click BuyWorld");
            // Consume with true credits the 60 coins and writes them to the saved progress at
            // once. The unknown id "coins_1" adds nothing.
            MyBilling.Instance.Consume("coins_60", true);
            MyBilling.Instance.Consume("coins_1", true);
            Assert.Equal(60, game.Main.TotalCoins);
            Assert.Equal(60, PersistenceManager.Instance.PlayerProgress.TotalCoins);
        }
    }

    [Fact]
    public void Stars_make_the_gate_blink_and_open_it_and_the_world_stays_unlocked()
    {
        using (Game game = new Game())
        {
            // 35 stars is the fewest that open the world 2 gate; the next test shows 34 leaves it
            // shut.
            Saved(game, 0, 35);
            game.Do("click OpenWorld1", "click Level2", "click PlayButton");
            Lose(game);
            game.Do("click MenuButton", "click BackToWorlds", "swipe left");
            // The gate is checked on the world map after coming back from a lost level.
            Assert.True(GameObject.Find("Gate2").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Blink"));
            Assert.Contains("PopupUnlock", game.Do("click Gate2", "show"));
            // Four seconds lets the unlock popup finish before world 2 is opened.
            game.Do("wait 4");
            Assert.StartsWith("screens: LevelSelect World2", game.Do("click OpenWorld2", "show"));
            // After a relaunch world 2 still opens.
            game.Relaunch();
            Assert.StartsWith("screens: LevelSelect World2", game.Do("swipe left", "click OpenWorld2", "show"));
        }
    }

    [Fact]
    public void Too_few_stars_leave_the_gate_shut()
    {
        using (Game game = new Game())
        {
            Saved(game, 0, 34);
            game.Do("swipe left", "click Gate2", "wait 4");
            Assert.DoesNotContain("PopupUnlock", game.Do("show"));
            // The throw shows OpenWorld2 can't be clicked while the gate is shut.
            Assert.Throws<ArgumentException>(() => game.Do("click OpenWorld2"));
        }
    }

    [Fact]
    public void A_world_is_bought_for_50_coins()
    {
        using (Game game = new Game())
        {
            Saved(game, 50);
            // Two swipes reach the world 3 page; 50 coins buys it and leaves 0.
            game.Do("swipe left", "swipe left", "click BuyWorld3", "click BuyWorld");
            Assert.Equal(0, game.Main.TotalCoins);
            Assert.StartsWith("screens: LevelSelect World3", game.Do("click OpenWorld3", "show"));
            // Index 2 is world 3, and the unlock is already in the saved progress.
            Assert.True(PersistenceManager.Instance.PlayerProgress.WorldsUnlocked[2]);
        }
    }

    [Fact]
    public void A_quick_play_win_pays_its_coins_and_opens_the_quick_win_popup()
    {
        using (Game game = new Game())
        {
            game.Do("click QuickEasy", "click QuickGameNext", "click PlayButton");
            // The easy quick game is an 8 by 8 board.
            Assert.Equal(new[] { 8, 8 }, new[] { ClassicGrid.Grid.Width, ClassicGrid.Grid.Height });
            Tiles.RevealSafe(game);
            // The 8.5-second wait lets the win play out until its popup shows.
            game.Do("wait 8.5");
            Assert.Contains("PopupWinQuick", game.Do("show"));
            Assert.Equal(1, PersistenceManager.Instance.PlayerProgress.TotalCoins);
            Assert.Contains("TotalCoinsLevelSelect: 1", game.Do("click QuickContinueButton", "show"));
        }
    }

    [Fact]
    public void A_day_after_the_last_daily_its_button_plays_a_level_whose_win_pays_3_coins_and_restarts_the_timer()
    {
        using (Game game = new Game())
        {
            // Before the day has passed the daily button can't be clicked.
            Assert.Throws<ArgumentException>(() => game.Do("click OpenWorld1", "click DailyButton"));
            DayLater(game);
            game.Do("click OpenWorld1");
            Assert.Contains("DailyGameText: Earn 3", PlayDaily(game));
            // The seed from PlayDaily draws level 36.
            Assert.Equal(36, game.Main.CurrentLevel);
            Tiles.RevealSafe(game);
            game.Do("wait 8.5");
            Assert.Contains("PopupWinQuick", game.Do("show"));
            Assert.Equal(3, game.Main.TotalCoins);
            // The win resets LastLoginTime to now, so the daily is locked again.
            Assert.True(DateTime.Now - PersistenceManager.Instance.GameData.LastLoginTime < TimeSpan.FromMinutes(1));
            game.Do("click QuickContinueButton");
            Assert.Throws<ArgumentException>(() => game.Do("click DailyButton"));
        }
    }

    [Fact]
    public void A_daily_after_a_quick_play_pays_only_the_daily_coins()
    {
        using (Game game = new Game())
        {
            DayLater(game);
            game.Do("click QuickEasy", "click QuickGameNext", "click PlayButton");
            Tiles.RevealSafe(game);
            game.Do("wait 8.5", "click QuickContinueButton", "click BackToWorlds", "click OpenWorld1");
            PlayDaily(game);
            Tiles.RevealSafe(game);
            game.Do("wait 8.5");
            // The quick game's 1 coin and the daily's 3 add up to 4; the daily does not pay the
            // quick reward on top.
            Assert.Equal(1 + 3, game.Main.TotalCoins);
        }
    }

    [Fact]
    public void A_lost_daily_shows_the_fail_note_and_keeps_the_daily()
    {
        using (Game game = new Game())
        {
            DayLater(game);
            game.Do("click OpenWorld1");
            PlayDaily(game);
            Lose(game);
            Assert.Contains("DailyFail: Daily quest failed", game.Do("show"));
            game.Do("click MenuButton", "click DailyButton");
            // After a loss the daily button still opens the daily.
            Assert.True(game.Main.DailyGame);
        }
    }

    [Fact]
    public void Coins_power_ups_worlds_and_stars_come_back_after_quitting()
    {
        using (Game game = new Game())
        {
            // Starts with 60 coins and two stars on level 1.
            Saved(game, 60, 2);
            game.Do("swipe left", "click BuyWorld2", "click BuyWorld", "swipe right");
            // World 2 costs 50 and Radar1 costs 4, so 60 - 50 - 4 = 6 coins are left.
            game.Do("click OpenWorld1", "click Level2", "click PlayButton", "click Button (2)", "click OpenRadar", "click BuyRadar1");
            game.Relaunch();
            Assert.Contains("TotalCoinsLevelSelect: 6", game.Do("swipe left", "click OpenWorld2", "show"));
            // The newline after "**" makes the line end with exactly two stars.
            Assert.Contains("Level1: Square Classic **\n", game.Do("click BackToWorlds", "swipe right", "click OpenWorld1", "show"));
            Assert.Contains("RadarCount: 1", game.Do("click Level2", "show"));
        }
    }
}
