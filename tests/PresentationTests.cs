/*
 * Tests presentation: texts by system language, music and ambience fades, sound groups and mutes,
 * camera zoom and pan limits, popup animation and the shop scrollbar. Language is switched through
 * Host.Language, and sound is driven through AudioAssistant.Main. Results are read from the "show"
 * dump: Sounds turns its sound line into a sorted list, and View cuts out its view line.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class PresentationTests
{
    [Fact]
    public void Texts_follow_the_system_language()
    {
        using (Game game = new Game())
        {
            // The language is set after launch, yet the credits opened next are in French, so
            // texts are looked up when shown.
            Host.Language = SystemLanguage.French;
            string credits = game.Do("click CreditsButton", "show");
            Assert.Contains("CreditsTitle: Crédits", credits);
            Assert.Contains("RulesText: Instructions :", credits);
            // The half-second wait lets the credits popup close before the map is clicked.
            string help = game.Do("click CloseCredits", "wait 0.5", "click OpenWorld1", "click Level4", "show");
            Assert.Contains("ChestGameText: Trouvez le coffre caché !", help);
        }
    }

    [Fact]
    public void Each_possible_language_has_its_own_texts_and_any_other_falls_back_to_english()
    {
        using (Game game = new Game())
        {
            // Enum.Parse to SystemLanguage requires every PossibleLanguages name to exist there
            // too.
            string[] names = Enum.GetNames(typeof(PossibleLanguages));
            string[] texts = names.Select(n =>
            {
                Host.Language = Enum.Parse<SystemLanguage>(n);
                // Three texts joined together serve as one fingerprint for each language.
                return MyLanguage.FindTheChest() + MyLanguage.Rules() + MyLanguage.WheelDouble();
            }).ToArray();
            // Japanese is not in PossibleLanguages.
            Host.Language = SystemLanguage.Japanese;
            string other = MyLanguage.FindTheChest() + MyLanguage.Rules() + MyLanguage.WheelDouble();
            // English is set back before the comparison, because the expected value is computed
            // under the current language.
            Host.Language = SystemLanguage.English;
            // Distinct fingerprints, one per name, mean no two languages share all three texts.
            Assert.Equal(names.Length, texts.Distinct().Count());
            Assert.DoesNotContain(other, texts);
            Assert.Equal(MyLanguage.FindTheChest() + MyLanguage.Rules() + MyLanguage.WheelDouble(), other);

            Host.Language = SystemLanguage.Japanese;
            // The newline requires the title to be exactly "Credits", the English fallback.
            Assert.Contains("CreditsTitle: Credits\n", game.Do("click CreditsButton", "show"));
        }
    }

    [Fact]
    public void Music_cross_fades_between_map_and_game_clicks_and_ambience_sound_and_mute_is_remembered()
    {
        using (Game game = new Game())
        {
            Assert.Equal(new[] { "ClickButton0", "MapAmbience0", "WorldSelect" }, Sounds(game.Do("click OpenWorld1", "show")));
            // Sounds are sorted by name, so play order doesn't matter. Music below 0.8 means the
            // fade-in is still running; after 1.5 s it is at 0.8 and the click has ended.
            Assert.True(Music().volume < 0.8f);
            Assert.Equal(new[] { "MapAmbience0", "WorldSelect" }, Sounds(game.Do("wait 1.5", "show")));
            Assert.Equal(0.8f, Music().volume);

            game.Do("click Level16", "click PlayButton");
            // Just after Play, the map music is still fading out; two seconds later only the game
            // music plays, at full volume.
            Assert.Equal("WorldSelect", Music().clip.name);
            Assert.True(Music().volume < 0.8f);
            Assert.Equal(new[] { "Game" }, Sounds(game.Do("wait 2", "show")));
            Assert.Equal(0.8f, Music().volume);

            game.Do("key Escape", "key Escape", "wait 2", "click CreditsButton", "click MuteButton", "wait 1.5");
            Assert.Equal(new string[0], Sounds(game.Do("show")));
            game.Relaunch();
            // After a relaunch the map music stays silent while the ambience plays, so the mute
            // was saved.
            Assert.Equal(new[] { "MapAmbience0" }, Sounds(game.Do("click OpenWorld1", "wait 1.5", "show")));
        }
    }

    [Fact]
    public void Sound_groups_overlap_up_to_their_amount_and_a_locked_group_drops_new_shots()
    {
        using (Game game = new Game())
        {
            AudioAssistant audio = AudioAssistant.Main;
            for (int i = 0; i < 4; i++)
                audio.Shot("ClickButton", false);
            // Of four ClickButton shots only three play at once.
            Assert.Equal(new[] { "ClickButton0", "ClickButton0", "ClickButton0" }, Sounds(game.Do("show")));

            game.Do("wait 0.5");
            for (int i = 0; i < 4; i++)
                audio.Shot("MapAmbience", i);
            audio.Shot("ClickTileFlag", 1);
            audio.Shot("ClickTileFlag", 2);
            audio.Shot("NoSuchSound");
            // Four ambience shots leave 1 to 3 playing, so the oldest is dropped. The second
            // ClickTileFlag is dropped, and NoSuchSound plays nothing without throwing.
            Assert.Equal(new[] { "ClickTileFlag1", "MapAmbience1", "MapAmbience2", "MapAmbience3" }, Sounds(game.Do("show")));
            audio.ShotStop("MapAmbience");
            // Half a second after ShotStop, only ambience 2 and 3 are still playing.
            Assert.Equal(new[] { "MapAmbience2", "MapAmbience3" }, Sounds(game.Do("wait 0.5", "show")));

            for (int i = 0; i < 3; i++)
                audio.Shot("ExplosionGood");
            game.Do("wait 0.05");
            audio.Shot("ExplosionGood");
            // A shot fired 0.05 s after three others leaves nothing playing 0.5 s later.
            Assert.DoesNotContain("ExplosionGood0", Sounds(game.Do("wait 0.5", "show")));
            for (int i = 0; i < 3; i++)
                audio.Shot("ExplosionGood");
            game.Do("wait 0.2");
            audio.Shot("ExplosionGood");
            // A shot fired after 0.2 s is the only one still playing 0.35 s later.
            Assert.Single(Sounds(game.Do("wait 0.35", "show")), s => s == "ExplosionGood0");

            audio.MuteSfx(true);
            audio.Shot("ClickButton");
            Assert.Empty(Sounds(game.Do("show")));
            // With effects muted the world music still plays and the ambience does not.
            Assert.Equal(new[] { "WorldSelect" }, Sounds(game.Do("click OpenWorld1", "wait 1.5", "show")));
            audio.MuteMusic(true);
            Assert.Empty(Sounds(game.Do("show")));
        }
    }

    [Fact]
    public void The_camera_zooms_in_three_steps_and_the_view_follows_the_level()
    {
        using (Game game = new Game())
        {
            string view = View(game.Do("click OpenWorld1", "click Level16", "click PlayButton", "show"));
            // Level16 opens at zoom 7.2, centred at 2.5,4.7, scale 1.
            Assert.Equal("zoom 7.2 at 2.5,4.7 scale 1 BoardGrass Background0 ExtraSquare0", view);
            Assert.Equal(0.31f, GameObject.Find("CameraUI").GetComponent<Camera>().nearClipPlane, 4);

            Assert.StartsWith("zoom 9.2 at 2.5,4.7 scale 0.9 ", View(game.Do("pinch in", "wait 0.5", "show")));
            // Past zoom 9.2 the camera stops and pinching in shrinks the scale instead, from 0.9
            // to 0.8.
            Assert.StartsWith("zoom 9.2 at 2.5,4.7 scale 0.8 ", View(game.Do("pinch in", "wait 0.5", "show")));
            Assert.StartsWith("zoom 7.2 at 2.5,4.7 scale 0.9 ", View(game.Do("pinch out", "wait 0.5", "show")));
            // The scale changes x and y only; z stays 1.
            Assert.Equal(1f, GameObject.Find("Tiles").transform.localScale.z);
            // The three steps are 9.2, 7.2 and 5.2; Space returns to 7.2.
            Assert.StartsWith("zoom 5.2 ", View(game.Do("pinch out", "wait 0.5", "pinch out", "wait 0.5", "show")));
            Assert.StartsWith("zoom 7.2 ", View(game.Do("key Space", "wait 0.5", "show")));
        }
    }

    [Fact]
    public void Dragging_pans_within_the_limits_of_each_board_type_and_zoom()
    {
        using (Game game = new Game())
        {
            game.Do("click OpenWorld1", "click Level16", "click PlayButton");
            // A positive drag moves the view to the low limits. At 7.2 x stays at 2.5 and y runs
            // from 5 to 6.88.
            Assert.StartsWith("zoom 7.2 at 2.5,5 ", View(game.Do("drag 1000 1000", "show")));
            Assert.StartsWith("zoom 7.2 at 2.5,6.88 ", View(game.Do("drag -1000 -1000", "show")));
            game.Do("key KeypadEnter", "wait 0.5");
            // KeypadEnter zooms to 5.2, where x runs 0.8 to 4.2 and y 3.6 to 8.28.
            Assert.StartsWith("zoom 5.2 at 0.8,3.6 ", View(game.Do("drag 1000 1000", "show")));
            Assert.StartsWith("zoom 5.2 at 4.2,8.28 ", View(game.Do("drag -1000 -1000", "show")));

            game.Do("key Escape", "wait 0.5", "click Level17", "click PlayButton");
            // Level17 has its own limits: x 0.49 to 3.89 and y 2.3 to 5.1.
            Assert.StartsWith("zoom 5.2 at 0.49,2.3 ", View(game.Do("drag 1000 1000", "show")));
            Assert.StartsWith("zoom 5.2 at 3.89,5.1 ", View(game.Do("drag -1000 -1000", "show")));

            // The unlock is set in memory and carried through the relaunch.
            game.Main.UnlockedWorld[1] = true;
            game.Relaunch();
            Assert.Equal("zoom 7.2 at 1.5,5.2 scale 1 BoardWinter Background1 ExtraSquare1",
                View(game.Do("swipe left", "wait 1", "click OpenWorld2", "click Level18", "click PlayButton", "show")));
            // On the world 2 board x stays at 0 and y runs from 5 to 6.67.
            Assert.StartsWith("zoom 7.2 at 0,5 ", View(game.Do("drag 1000 1000", "show")));
            Assert.StartsWith("zoom 7.2 at 0,6.67 ", View(game.Do("drag -1000 -1000", "show")));
        }
    }

    [Fact]
    public void Popups_animate_in_and_out_and_the_shop_scrollbar_starts_at_the_top()
    {
        using (Game game = new Game())
        {
            game.Do("click CreditsButton", "click CloseCredits");
            // The first dump line lists the open screens. The credits page stays there while it
            // animates out and is gone after 0.3 s.
            Assert.Contains("CreditsPage", game.Do("show").Split('\n')[0]);
            Assert.DoesNotContain("CreditsPage", game.Do("wait 0.3", "show").Split('\n')[0]);

            game.Main.ShieldCount = 0;
            game.Do("click OpenWorld1", "click Level2", "click PlayButton", "click Button (1)");
            UnityEngine.UI.Scrollbar bar = GameObject.Find("Scrollbar").GetComponent<UnityEngine.UI.Scrollbar>();
            bar.value = 0.3f;
            game.Do("click CloseShop", "click Button (1)");
            // After the shop is closed and reopened, the scrollbar is back at 1, its top.
            Assert.Equal(new[] { 1f, 0f }, new[] { bar.value, bar.size });
        }
    }

    private static string[] Sounds(string show)
    {
        string line = show.Split('\n').FirstOrDefault(l => l.StartsWith("sound: "));
        // The prefix "sound: " is 7 characters. No sound line gives an empty array, and the names
        // are sorted.
        return line == null ? new string[0] : line.Substring(7).Trim().Split(' ').OrderBy(s => s).ToArray();
    }

    private static string View(string show)
    {
        // The prefix "view: " is 6 characters. Single throws unless exactly one view line exists.
        return show.Split('\n').Single(l => l.StartsWith("view: ")).Substring(6).Trim();
    }

    private static AudioSource Music()
    {
        // The ambience loops too, so it is left out to find the one music source.
        return AudioAssistant.Main.GetComponentsInChildren<AudioSource>().Single(a => a.loop && !a.clip.name.StartsWith("MapAmbience"));
    }
}
