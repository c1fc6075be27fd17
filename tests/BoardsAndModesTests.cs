/*
 * Drives whole levels of the game through a text harness and checks what a player would see. Level
 * builds a save, relaunches and presses the buttons that open a level. Each test then sends
 * commands to game.Do (click, tap, hold, double, swipe, wait, show) and compares the "show" dump,
 * Main's counters and each tile's state read through Tiles. Safe, Mines, Flag, Chorded and
 * Detonated pick tiles to act on or check what an action left. Every Game is disposed by its using
 * block, and the xUnit "Scene" collection keeps these tests from running in parallel with the
 * others in that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4-9 on the hex, romb and oct boards; the game modes, power-ups and headstart (jobs 10-19).</summary>
[Collection("Scene")]
public class BoardsAndModesTests
{
    // Levels.xml: 16-19 normal (square, hex, romb, oct), 4-7 chest, 8-11 artifact, 12-15 flags, 20-23 reveal.

    /// <summary>A save with world 2 open, that many of each power-up and coins; the level's button pressed.</summary>
    private static Game Level(int level, int powerups = 0, int coins = 0)
    {
        // The counts and coins are set on Main before Relaunch; the level is then opened by
        // pressing the same buttons a player would.
        Game game = new Game();
        Main main = game.Main;
        // The chained assignment gives all five power-up counts the same value.
        main.ShieldCount = main.RadarCount = main.VerticalCount = main.HorizontalCount = main.SquareCount = powerups;
        main.TotalCoins = coins;
        // Index 1 is the second world; opening it lets the OpenWorld2 button be clicked.
        main.UnlockedWorld[1] = true;
        game.Relaunch();
        // Levels above 17 belong to world 2. For example, level 18 swipes left, then clicks
        // OpenWorld2 and Level18. Level 16 sends "wait 0", then clicks OpenWorld1 and Level16.
        int world = level > 17 ? 2 : 1;
        game.Do(world == 2 ? "swipe left" : "wait 0", "click OpenWorld" + world, "click Level" + level);
        return game;
    }

    /// <summary>
    /// Returns the first tile in Tiles.All order that is covered, not a mine and not flagged, with
    /// an index of at least (atLeastX, atLeastY), so power-up areas around it stay on the board.
    /// LINQ's First throws if no tile fits.
    /// </summary>
    private static Component Safe(int atLeastX = 0, int atLeastY = 0)
    {
        return Tiles.All.First(t => Tiles.Covered(t) && !Tiles.Is(t, "Mine") && !Tiles.Is(t, "Flag")
            && Tiles.Index(t).x >= atLeastX && Tiles.Index(t).y >= atLeastY);
    }

    /// <summary>
    /// ToList fixes the mines at the moment of the get, so later taps and holds do not change a
    /// list a test is walking. Each get builds a new list.
    /// </summary>
    private static IEnumerable<Component> Mines
    {
        get { return Tiles.All.Where(t => Tiles.Is(t, "Mine")).ToList(); }
    }

    // Jobs 4-9 on the other board types.

    [Theory]
    [InlineData(17, "hex", 7, 9, 9)]
    [InlineData(18, "romb", 8, 12, 13)]
    [InlineData(19, "oct", 9, 10, 12)]
    public void A_level_button_builds_a_board_of_its_type(int level, string type, int width, int height, int bombs)
    {
        using (Game game = Level(level))
        {
            // The '#' count is taken only after "board:" in the dump, so the covered tiles it
            // shows must match the covered tiles on the board.
            string screen = game.Do("show");
            Assert.Contains("screens: GameUI PopupPre", screen);
            Assert.Contains("Amount: " + bombs + "/" + bombs, screen);
            Assert.Equal(type, game.Main.LevelType);
            // Elements is two-dimensional: dimension 0 is the width and dimension 1 is the height.
            Assert.Equal(new[] { width, height }, new[] { Tiles.Elements.GetLength(0), Tiles.Elements.GetLength(1) });
            Assert.Equal(bombs, Mines.Count());
            Assert.Equal(Tiles.All.Count(Tiles.Covered), screen.Substring(screen.IndexOf("board:")).Count(c => c == '#'));
        }
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void The_first_tap_is_never_a_mine_and_revealing_scores(int level)
    {
        using (Game game = Level(level))
        {
            game.Do("click PlayButton");
            // The first mine is picked before the first tap. After the tap, that tile is no longer
            // a mine and shows its number, and the mine total is unchanged, so the mine was moved
            // elsewhere.
            Component mine = Mines.First();
            game.Do(Tiles.Do("tap", mine));
            Assert.False(Tiles.Is(mine, "Mine"));
            Assert.Equal(Tiles.Shown(mine), Tiles.Char(mine));
            Assert.Equal(game.Main.BombsNumber, Mines.Count());
            Assert.True(ScoringSystem.TotalScore > 0);
            Assert.Contains("ScoreText: " + ScoringSystem.TotalScore, game.Do("show"));
        }
    }

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void Each_board_counts_the_mines_touching_a_tile_and_floods_out_from_empty_ones(int level)
    {
        using (Game game = Level(level))
        {
            game.Do("click PlayButton");
            // Checks every tile's own count against a fresh count of its mine neighbours from
            // Tiles.Around.
            foreach (Component tile in Tiles.All)
                Assert.Equal(Tiles.Around(tile).Count(n => Tiles.Is(n, "Mine")), Tiles.Adjacent(tile));
            int covered = Tiles.All.Count(Tiles.Covered);
            // Tapping a covered safe tile with no mine neighbours must uncover more than that one
            // tile. Every uncovered tile with zero mine neighbours must then have no covered
            // neighbours, except tiles that are Empty.
            game.Do(Tiles.Do("tap", Tiles.All.First(t => Tiles.Covered(t) && !Tiles.Is(t, "Mine") && Tiles.Adjacent(t) == 0)));
            Assert.True(Tiles.All.Count(Tiles.Covered) < covered - 1);
            foreach (Component tile in Tiles.All.Where(t => !Tiles.Covered(t)))
            {
                Assert.Equal(Tiles.Shown(tile), Tiles.Char(tile));
                if (Tiles.Adjacent(tile) == 0 && !Tiles.Is(tile, "Empty"))
                    Assert.DoesNotContain(Tiles.Around(tile), Tiles.Covered);
            }
        }
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void Holding_flags_and_unflags_and_the_counter_follows(int level)
    {
        using (Game game = Level(level))
        {
            game.Do("click PlayButton");
            // Safe gives a non-mine, so the flag is a wrong one; the counter still falls. With 9
            // bombs it reads "Amount: 8/9" after one hold and "Amount: 9/9" after the second.
            Component tile = Safe();
            int bombs = game.Main.BombsNumber;
            Assert.Contains("Amount: " + (bombs - 1) + "/" + bombs, game.Do(Tiles.Do("hold", tile), "show"));
            Assert.Equal('F', Tiles.Char(tile));
            Assert.Contains("Amount: " + bombs + "/" + bombs, game.Do(Tiles.Do("hold", tile), "show"));
            Assert.Equal('#', Tiles.Char(tile));
        }
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void A_double_tap_clears_around_a_number_whose_flags_match(int level)
    {
        using (Game game = Level(level))
        {
            // The first tap opens a flood, so uncovered numbered tiles exist to double-tap.
            game.Do("click PlayButton", Tiles.Do("tap", Tiles.All.First(t => !Tiles.Is(t, "Mine") && Tiles.Adjacent(t) == 0 && Tiles.Covered(t))));
            Component number = Tiles.All.First(t => !Tiles.Covered(t) && !Tiles.Is(t, "Mine") && Tiles.Adjacent(t) > 0
                && Tiles.Around(t).Any(n => Tiles.Covered(n) && !Tiles.Is(n, "Mine")));
            // The flags do not match yet, so the chord must not uncover anything. On non-octagon
            // boards the neighbours briefly show a Pressed sprite, and 0.3 s later a safe
            // neighbour is still covered.
            game.Do(Tiles.Do("double", number));
            if (!(number is ElementOctagon))
                Assert.Contains(Tiles.Around(number), n => Tiles.Sprite(n).StartsWith("Pressed"));
            game.Do("wait 0.3");
            Assert.Contains(Tiles.Around(number), n => Tiles.Covered(n) && !Tiles.Is(n, "Mine"));

            // Flagging every mine around the number makes its flags match, so the second double
            // tap uncovers all its safe neighbours.
            foreach (Component mine in Tiles.Around(number).Where(n => Tiles.Is(n, "Mine")))
                game.Do(Tiles.Do("hold", mine));
            game.Do(Tiles.Do("double", number));
            Assert.DoesNotContain(Tiles.Around(number), n => Tiles.Covered(n) && !Tiles.Is(n, "Mine"));

            // A chord that uncovers the last safe tile ends the level once, though tiles are left in its loop.
            var chord = (from n in Tiles.All where !Tiles.Is(n, "Mine") && Tiles.Adjacent(n) > 0
                         let loop = Chorded(n)
                         from c in loop
                         where c != n && Tiles.Covered(c) && !Tiles.Is(c, "Mine") && !Tiles.Around(c).Any(a => !Tiles.Is(a, "Mine") && Tiles.Adjacent(a) == 0)
                             && loop.Skip(loop.IndexOf(c) + 1).Any(a => !Tiles.Is(a, "Mine"))
                         select new { n, c }).First();
            // The query finds a numbered tile n and a covered safe tile c in its chord order. No
            // zero tile touches c, so tapping the others cannot flood it open, and a safe tile
            // follows c in that order. Every other safe tile is tapped, leaving c as the last one
            // to uncover.
            foreach (Component tile in Tiles.All.Where(t => t != chord.c && !Tiles.Is(t, "Mine")).ToList())
                if (Tiles.Covered(tile))
                    game.Do(Tiles.Do("tap", tile));
            // The chord only clears once every mine around n is flagged.
            foreach (Component mine in Tiles.Around(chord.n).Where(m => Tiles.Is(m, "Mine") && !Tiles.Is(m, "Flag")))
                game.Do(Tiles.Do("hold", mine));
            // The stub analytics logs "Analytics: " plus the category, so exactly one End Game
            // event must appear across the chord and 6 s of frames.
            Assert.Single(Regex.Matches(Game.Log(() => game.Do(Tiles.Do("double", chord.n), "wait 6")), "Analytics: End Game"));
        }
    }

    /// <summary>The tiles a chord on this one goes through, in its grid's order.</summary>
    private static List<Component> Chorded(Component tile)
    {
        // A tile type with a public TilesArround method gives its own chord order. Otherwise the
        // neighbours are sorted by x and then by y. Entries outside Tiles.All are dropped.
        System.Reflection.MethodInfo around = tile.GetType().GetMethod("TilesArround");
        if (around == null)
            return Tiles.Around(tile).OrderBy(t => Tiles.Index(t).x).ThenBy(t => Tiles.Index(t).y).ToList();
        return ((IEnumerable)around.Invoke(tile, null)).Cast<Component>().Where(Tiles.All.Contains).ToList();
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void A_mine_loses_and_restart_gives_a_fresh_board_of_the_same_size(int level)
    {
        using (Game game = Level(level))
        {
            // A safe tap goes first, so the mine tap is not the first tap, which cannot hit a
            // mine. The 2 s wait lets the lose popup open.
            game.Do("click PlayButton", Tiles.Do("tap", Safe()), Tiles.Do("tap", Mines.First()), "wait 2");
            string lost = game.Do("show");
            Assert.Contains("PopupLose", lost);
            // A '*' in the board part of the dump is a revealed mine.
            Assert.Contains("*", lost.Substring(lost.IndexOf("board:")));

            int width = Tiles.Elements.GetLength(0), height = Tiles.Elements.GetLength(1);
            Assert.Contains("PopupPre", game.Do("click RestartButton", "show"));
            Assert.Equal(new[] { width, height }, new[] { Tiles.Elements.GetLength(0), Tiles.Elements.GetLength(1) });
            Assert.Equal(game.Main.BombsNumber, Mines.Count());
            // A restarted board starts with exactly EmptyNumber tiles uncovered and BombsNumber
            // mines.
            Assert.Equal(game.Main.EmptyNumber, Tiles.All.Count(t => !Tiles.Covered(t)));
        }
    }

    [Theory]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void A_win_turns_mines_into_coins_then_the_wheel_and_the_stars_follow(int level)
    {
        using (Game game = Level(level))
        {
            game.Do("click PlayButton");
            // RevealSafe uncovers every safe tile. That starts the collect phase, in which each
            // mine shows '$' and is worth 1000 when tapped.
            Tiles.RevealSafe(game);
            Assert.True(game.Main.CollectPhase);
            Assert.All(Mines, m => Assert.Equal('$', Tiles.Char(m)));
            int score = ScoringSystem.TotalScore;
            game.Do(Tiles.Do("tap", Mines.First()));
            Assert.Equal(score + 1000, ScoringSystem.TotalScore);

            // The wheel appears 8.5 s later. Spinning, waiting 7.5 s and claiming leads to
            // PopupWin and stores progress at index level - 1.
            game.Do("wait 8.5");
            Assert.Contains("PopupWheel", game.Do("show"));
            Assert.Contains("PopupWin", game.Do("click SpinButton", "wait 7.5", "click ClaimButton", "show"));
            Assert.True(PersistenceManager.Instance.PlayerProgress.LevelsProgress[level - 1] >= 1);
        }
    }

    // Game modes.

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void Tapping_the_chest_shows_every_mine_and_starts_the_collect_phase(int level)
    {
        using (Game game = Level(level))
        {
            // Chest levels count one target, and every neighbour of the chest is a mine.
            Assert.Contains("Amount: 0/1", game.Do("click PlayButton", "show"));
            Component chest = Tiles.All.Single(t => Tiles.Is(t, "Chest"));
            Assert.All(Tiles.Around(chest), n => Assert.True(Tiles.Is(n, "Mine")));
            game.Do(Tiles.Do("tap", chest));
            Assert.True(game.Main.CollectPhase);
            Assert.Equal('C', Tiles.Char(chest));
            Assert.All(Mines, m => Assert.Equal('$', Tiles.Char(m)));
        }
    }

    [Theory]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    [InlineData(11)]
    public void Revealing_every_artifact_starts_the_collect_phase_and_the_counter_shows_them(int level)
    {
        using (Game game = Level(level))
        {
            Assert.Contains("Amount: 0/3", game.Do("click PlayButton", "show"));
            List<Component> artifacts = Tiles.All.Where(t => Tiles.Is(t, "Artifact")).ToList();
            Assert.Equal(3, artifacts.Count);
            // Where is evaluated lazily, so CollectPhase is checked before each tap and the loop
            // stops once it starts. The counter is compared with the artifacts showing 'A', since
            // a tap can uncover more than one artifact.
            foreach (Component artifact in artifacts.Where(a => !game.Main.CollectPhase))
            {
                string shown = game.Do(Tiles.Do("tap", artifact), "show");
                if (!game.Main.CollectPhase)
                    Assert.Contains("Amount: " + artifacts.Count(a => Tiles.Char(a) == 'A') + "/3", shown);
            }
            Assert.True(game.Main.CollectPhase);
            Assert.All(artifacts, a => Assert.Equal('A', Tiles.Char(a)));
        }
    }

    [Theory]
    [InlineData(12)]
    [InlineData(13)]
    [InlineData(14)]
    [InlineData(15)]
    public void In_the_flags_mode_only_flags_play_a_right_one_clears_around_and_enough_win(int level)
    {
        using (Game game = Level(level))
        {
            game.Do("click PlayButton");
            Component safe = Safe();
            // In the flags mode a tap does nothing, so the safe tile stays covered.
            game.Do(Tiles.Do("tap", safe));
            Assert.True(Tiles.Covered(safe));

            // Picks a mine beside a covered safe tile that touches only that one mine. Flagging it
            // must raise the counter to 1/4 and uncover some tiles, and holding it again unflags
            // it back to 0/4.
            Component first = Mines.First(m => Tiles.Around(m).Any(n => Tiles.Covered(n) && !Tiles.Is(n, "Mine") && Tiles.Adjacent(n) == 1));
            int covered = Tiles.All.Count(Tiles.Covered);
            Assert.Contains("Amount: 1/4", game.Do(Tiles.Do("hold", first), "show"));
            Assert.True(Tiles.All.Count(Tiles.Covered) < covered);
            Assert.Contains("Amount: 0/4", game.Do(Tiles.Do("hold", first), "show"));
            // The third hold flags it again, and three more mines bring the count to four, which
            // starts the collect phase.
            game.Do(Tiles.Do("hold", first));
            foreach (Component mine in Mines.Where(m => !Tiles.Is(m, "Flag")).Take(3))
                game.Do(Tiles.Do("hold", mine));
            Assert.True(game.Main.CollectPhase);
        }
    }

    [Theory]
    [InlineData(12)]
    [InlineData(13)]
    [InlineData(14)]
    public void In_the_flags_mode_a_shield_takes_a_wrong_flag_and_the_next_one_loses(int level)
    {
        using (Game game = Level(level, powerups: 1))
        {
            // Button (1) arms the shield. Holding a safe tile is a wrong flag, which uses up the
            // shield and count instead of losing; a second wrong flag then loses.
            game.Do("click PlayButton", "click Button (1)", Tiles.Do("hold", Safe()));
            Assert.False(game.Main.Shield);
            Assert.Equal(0, game.Main.ShieldCount);
            Assert.DoesNotContain("PopupLose", game.Do("wait 2", "show"));
            Assert.Contains("PopupLose", game.Do(Tiles.Do("hold", Safe()), "wait 2", "show"));
        }
    }

    /// <summary>Holds mines in turn, those amid covered tiles first, until a covered tile without a flag fits; answers that tile.</summary>
    private static Component Flag(Game game, Func<Component, bool> fits)
    {
        // Flags mines, those with the most covered neighbours first, until some covered unflagged
        // tile passes fits. It returns that tile, or null after every mine is held. The mines it
        // held stay flagged.
        foreach (Component mine in Mines.OrderByDescending(m => Tiles.Around(m).Count(Tiles.Covered)))
        {
            game.Do(Tiles.Do("hold", mine));
            Component tile = Tiles.All.FirstOrDefault(t => Tiles.Covered(t) && !Tiles.Is(t, "Flag") && fits(t));
            if (tile != null)
                return tile;
        }
        return null;
    }

    [Theory]
    [InlineData(12, 5)]
    [InlineData(12, 3)]
    [InlineData(12, 4)]
    [InlineData(13, 5)]
    [InlineData(14, 5)]
    [InlineData(15, 5)]
    public void In_the_flags_mode_a_power_up_counts_a_mine_flagged_before_once(int level, int button)
    {
        using (Game game = Level(level, powerups: 1))
        {
            // hit(t) lists the tiles the power-up would cover. Button 5 covers t and its
            // neighbours. Button 3 covers t's column and button 4 its row, both within 4 of t. For
            // example, a vertical tap at (3,6) covers (3,2) through (3,10).
            Func<Component, List<Component>> hit = t => button == 5 ? Tiles.Around(t).Append(t).ToList()
                : Tiles.All.Where(n => (button == 3 ? Tiles.Index(n).x == Tiles.Index(t).x : Tiles.Index(n).y == Tiles.Index(t).y) && Vector2.Distance(Tiles.Index(n), Tiles.Index(t)) <= 4).ToList();
            game.Do("click PlayButton");
            // The chosen area holds a flagged mine, and its unflagged mines keep RevealedFlags
            // below 4. For example, with 2 revealed and 1 unflagged mine in the area, 3 < 4, so
            // the level must not end.
            Component tile = Flag(game, t => hit(t).Any(n => Tiles.Is(n, "Flag")) && game.Main.RevealedFlags + hit(t).Count(n => Tiles.Is(n, "Mine") && !Tiles.Is(n, "Flag")) < 4);
            game.Do("click Button (" + button + ")", Tiles.Do("tap", tile), "wait 1");
            Assert.False(game.Main.CollectPhase);
            // A mine that was already flagged must not be counted again when the power-up hits it.
            Assert.Equal(Mines.Count(m => Tiles.Is(m, "Flag")), game.Main.RevealedFlags);
        }
    }

    [Theory]
    [InlineData(12)]
    [InlineData(13)]
    [InlineData(14)]
    [InlineData(15)]
    public void In_the_flags_mode_a_power_up_that_finds_the_last_flag_ends_the_level_once(int level)
    {
        using (Game game = Level(level, powerups: 1))
        {
            game.Do("click PlayButton");
            // Picks a tile whose square area holds exactly the unflagged mines that bring
            // RevealedFlags to 4. Button 5 on it must then log one End Game.
            Component tile = Flag(game, t => game.Main.RevealedFlags + Tiles.Around(t).Append(t).Count(n => Tiles.Is(n, "Mine") && !Tiles.Is(n, "Flag")) == 4);
            Assert.Single(Regex.Matches(Game.Log(() => game.Do("click Button (5)", Tiles.Do("tap", tile), "wait 6")), "Analytics: End Game"));
        }
    }

    [Theory]
    [InlineData(20)]
    [InlineData(21)]
    [InlineData(22)]
    [InlineData(23)]
    public void In_the_reveal_mode_there_are_no_flags_and_each_mine_costs_a_life_until_the_last(int level)
    {
        using (Game game = Level(level))
        {
            // The reveal mode counts lives: three at start. Holding a mine does not flag it. After
            // a safe first tap, each mine tap reveals it ('*') and costs a life, and only the
            // third opens PopupLose.
            Assert.Contains("Amount: 3/3", game.Do("click PlayButton", "show"));
            List<Component> mines = Mines.ToList();
            game.Do(Tiles.Do("hold", mines[0]));
            Assert.Equal('#', Tiles.Char(mines[0]));
            Assert.Contains("Amount: 2/3", game.Do(Tiles.Do("tap", Safe()), Tiles.Do("tap", mines[0]), "show"));
            Assert.Equal('*', Tiles.Char(mines[0]));
            Assert.Contains("Amount: 1/3", game.Do(Tiles.Do("tap", mines[1]), "wait 2", "show"));
            Assert.DoesNotContain("PopupLose", game.Do("show"));
            Assert.Contains("PopupLose", game.Do(Tiles.Do("tap", mines[2]), "wait 2", "show"));
        }
    }

    // Power-ups and headstart.

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void The_shield_flags_the_next_mine_instead_of_losing(int level)
    {
        using (Game game = Level(level, powerups: 2))
        {
            // With two shields, arming one leaves a count of 1. The mine it then meets is flagged
            // rather than lost on, and the shield turns off.
            Assert.Contains("ShieldCount: 1", game.Do("click PlayButton", Tiles.Do("tap", Safe()), "click Button (1)", "show"));
            Assert.True(game.Main.Shield);
            Component mine = Mines.First();
            game.Do(Tiles.Do("tap", mine), "wait 2");
            Assert.Equal('F', Tiles.Char(mine));
            Assert.False(game.Main.Shield);
            Assert.DoesNotContain("PopupLose", game.Do("show"));
        }
    }

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void The_radar_shows_the_numbers_around_a_tile_then_covers_them_again(int level)
    {
        using (Game game = Level(level, powerups: 1))
        {
            // Safe(2,2) keeps the tile off the low edges. The area is taken before play: its
            // covered neighbours plus the tile. The radar shows their numbers and, 4 s later,
            // covers them again and leaves a count of 0.
            Component tile = Safe(2, 2);
            List<Component> area = Tiles.Around(tile).Where(Tiles.Covered).Append(tile).ToList();
            game.Do("click PlayButton", "click Button (2)", Tiles.Do("tap", tile));
            Assert.All(area, t => Assert.Equal(Tiles.Shown(t), Tiles.Char(t)));
            Assert.Contains("RadarCount: 0", game.Do("wait 4", "show"));
            Assert.All(area, t => Assert.Equal('#', Tiles.Char(t)));
        }
    }

    /// <summary>What a detonation leaves: a mine flagged, any other tile showing its number.</summary>
    private static void Detonated(IEnumerable<Component> tiles)
    {
        // A mine must show 'F' and any other tile its number.
        Assert.All(tiles, t => Assert.Equal(Tiles.Is(t, "Mine") ? 'F' : Tiles.Shown(t), Tiles.Char(t)));
    }

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void The_vertical_and_horizontal_lines_detonate_nine_tiles_centred_on_the_tap(int level)
    {
        using (Game game = Level(level, powerups: 1))
        {
            // Button 3 detonates the tapped column within 4 rows, and button 4 the tapped row
            // within 4 columns. Each tap is followed by 1 s so the detonation finishes before
            // checking.
            Vector2 at = Tiles.Index(Safe(2, 5));
            game.Do("click PlayButton", "click Button (3)", "tap " + at.x + " " + at.y, "wait 1");
            Detonated(Tiles.All.Where(t => Tiles.Index(t).x == at.x && Mathf.Abs(Tiles.Index(t).y - at.y) <= 4));

            at = Tiles.Index(Safe(3, 2));
            game.Do("click Button (4)", "tap " + at.x + " " + at.y, "wait 1");
            Detonated(Tiles.All.Where(t => Tiles.Index(t).y == at.y && Mathf.Abs(Tiles.Index(t).x - at.x) <= 4));
            Assert.Contains("VerticalCount: 0", game.Do("show"));
            Assert.False(game.Main.Vertical || game.Main.Horizontal);
        }
    }

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void The_square_detonates_the_tiles_around_the_tap(int level)
    {
        using (Game game = Level(level, powerups: 1))
        {
            Component tile = Safe(2, 2);
            game.Do("click PlayButton", "click Button (5)", Tiles.Do("tap", tile), "wait 1");
            // Button 5 detonates the tapped tile and all its neighbours.
            Detonated(Tiles.Around(tile).Append(tile));
            Assert.Contains("SquareCount: 0", game.Do("show"));
        }
    }

    [Fact]
    public void With_none_left_the_shop_opens_on_coins_or_power_ups_and_a_cancelled_one_comes_back()
    {
        using (Game game = Level(16))
        {
            // With no radars and no coins, the radar button opens the shop on its coins page.
            Assert.Contains("screens: GameUI Shop Panel CoinsPage\n", game.Do("click PlayButton", "click Button (2)", "show"));
        }
        using (Game game = Level(16, powerups: 1, coins: 4))
        {
            game.Do("click PlayButton", "click Button (2)");
            // A second click cancels the armed radar and keeps its count at 1. The following tap
            // then only uncovers as usual.
            Assert.True(game.Main.Radar);
            Assert.Contains("RadarCount: 1", game.Do("click Button (2)", "show"));
            Assert.False(game.Main.Radar);
            Component tile = Safe(2, 2);
            game.Do(Tiles.Do("tap", tile));
            Assert.Equal(Tiles.Shown(tile), Tiles.Char(tile));

            // After the radar is used, none are left but 4 coins are, and the button opens the
            // power-ups page instead.
            game.Do("click Button (2)", Tiles.Do("tap", Safe(2, 2)), "wait 4");
            Assert.Contains("screens: GameUI Shop Panel PowerupsPage\n", game.Do("click Button (2)", "show"));
        }
    }

    [Theory]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    public void Headstart_reveals_fifteen_percent_of_the_board(int level)
    {
        using (Game game = Level(level))
        {
            // Uncovered tiles are counted while PopupPre is still open. The headstart closes it,
            // then uncovers Length * 15 / 100 more tiles, none of them mines. For example, a 7 by
            // 9 hex board has 63 tiles, and 945 / 100 gives 9 tiles.
            int revealed = Tiles.All.Count(t => !Tiles.Covered(t));
            Assert.Contains("screens: GameUI\n", game.Do("click HeadStartButton", "show"));
            Assert.Equal(Tiles.Elements.Length * 15 / 100, Tiles.All.Count(t => !Tiles.Covered(t)) - revealed);
            Assert.All(Tiles.All.Where(t => !Tiles.Covered(t)), t => Assert.Equal(Tiles.Shown(t), Tiles.Char(t)));
            Assert.DoesNotContain(Mines, m => !Tiles.Covered(m));
        }
    }

    [Theory]
    [InlineData(12)]
    [InlineData(13)]
    [InlineData(14)]
    [InlineData(15)]
    public void In_the_flags_mode_headstart_scores_each_tile_it_reveals_once(int level)
    {
        using (Game game = Level(level))
        {
            // Each tile the headstart uncovers scores 100 plus 100 per mine neighbour, once. For
            // example, a tile touching 2 mines adds 300.
            List<Component> covered = Tiles.All.Where(Tiles.Covered).ToList();
            int score = ScoringSystem.TotalScore;
            game.Do("click HeadStartButton");
            Assert.Equal(score + covered.Where(t => !Tiles.Covered(t)).Sum(t => Tiles.Adjacent(t) * 100 + 100), ScoringSystem.TotalScore);
        }
    }
}
