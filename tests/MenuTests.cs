/*
 * Tests MenuScript: the first-launch reset, the campaign weapon carousel, locked and open
 * missions, quality and music options, rating, back and escape navigation, and the end screen.
 * Menu() loads the Menu level, gets the script and runs one frame so its start-up code has run.
 * Saved checks the scene code, weapon and last loaded level that a choice writes. In these tests
 * isAt is 1 after Campaign, 2 after Options, 3 on the end screen and 0 after going back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    static MenuScript Menu()
    {
        Engine.Load("Menu");
        var menu = Script<MenuScript>();
        Engine.Frame();
        return menu;
    }

    static void Saved(int scene, string weapon, string level) =>
        Assert.Equal((scene, weapon, level), (PlayerPrefs.GetInt("Scene"), PlayerPrefs.GetString("currentWeapon"), Engine.LoadedLevels[^1]));

    [Fact]
    public void M1_first_launch_clears_progress_and_sets_mission_texts()
    {
        // Second and quality 5 are set beforehand so the test can see first launch clear them:
        // FirstTime becomes 1, quality 0 and Second 0.
        PlayerPrefs.SetInt("Second", 1);
        QualitySettings.SetQualityLevel(5);
        var menu = Menu();
        Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("FirstTime"), QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("Second")));
        Assert.StartsWith("YOUR MISSION", menu.description[0].text);
        Assert.Equal("GET UP AND FIND A WAY OUT!", menu.description[1].text);
        Assert.Equal("", menu.description[2].text);
    }

    [Fact]
    public void M2_campaign_opens_on_mission_one_and_the_arrows_step_through_0_to_3()
    {
        var menu = Menu();
        Tap("Campaign");
        Engine.Run(0.2f);
        // Campaign opens at weapon 0, which shows the first mission panel.
        Assert.Equal((1, 0), (menu.isAt, menu.weaponNumb));
        Assert.True(menu.missionSel[0].activeSelf);
        Tap("goForward_weapons");
        Tap("goForward_weapons");
        // Stepping to weapon 2 puts the soldier model into its aiming idle.
        Assert.True(menu.soldierMenu.animation.IsPlaying("combat_idle_aim"));
        Tap("goForward_weapons");
        Assert.Equal(3, menu.weaponNumb);
        // The forward arrow hides at weapon 3 and the back arrow at weapon 0, bounding the
        // carousel to 0–3.
        Assert.True(menu.weapons[3].activeSelf && !menu.weapons[2].activeSelf && !menu.forwardWeap.activeSelf);
        for (int i = 0; i < 3; i++) Tap("goBack_weapons");
        Assert.Equal(0, menu.weaponNumb);
        Assert.True(menu.missionSel[0].activeSelf && !menu.backWeap.activeSelf);
    }

    [Fact]
    public void M3_locked_missions_refuse_and_open_ones_start()
    {
        var menu = Menu();
        // With no progress saved, m4a1, tank and m1897 each play the error sound, and only the
        // menu has loaded.
        foreach (var mission in new[] { "m4a1", "tank", "m1897" })
        {
            Tap(mission);
            Assert.Same(menu.errorSound, menu.audio.clip);
        }
        Assert.Equal(new[] { "Menu" }, Engine.LoadedLevels);
        foreach (var (mission, scene) in new[] { ("m4a1", 201), ("tank", 301), ("1911", 101) })
        {
            // The flags are set again each pass because starting a mission clears both, as the
            // final assertion shows.
            PlayerPrefs.SetInt("Second", 1);
            PlayerPrefs.SetInt("Third", 1);
            Menu();
            Tap(mission);
            Saved(scene, mission, "loadAsync");
        }
        Assert.Equal(0, PlayerPrefs.GetInt("Second") + PlayerPrefs.GetInt("Third"));
    }

    [Fact]
    public void M4_options_show_the_settings_and_set_quality_and_music()
    {
        var menu = Menu();
        Tap("Options");
        Engine.Run(0.2f);
        Assert.Equal(2, menu.isAt);
        // Options shows graphics entries 1, 2 and 4 and hides entries 0, 3 and 5.
        Assert.Equal(new[] { false, true, true, false, true, false }, menu.graphics.Take(6).Select(g => g.activeSelf));
        Tap("NoVolume");
        // MusicVolume is stored inverted: NoVolume saves 1 and mutes the camera audio, while
        // YesVolume saves 0 and sets volume 1.
        Assert.Equal((1, 0f, true, false), (PlayerPrefs.GetInt("MusicVolume"), menu.mainCamera.audio.volume, menu.musicVolume[0].activeSelf, menu.musicVolume[1].activeSelf));
        Tap("YesVolume");
        Assert.Equal((0, 1f, false, true), (PlayerPrefs.GetInt("MusicVolume"), menu.mainCamera.audio.volume, menu.musicVolume[0].activeSelf, menu.musicVolume[1].activeSelf));
        // Each quality button sets its level (High 5, Low 0, Medium 3), saves scene 0 with no
        // weapon and leaves through loadAsync, so each pass starts from a fresh menu.
        foreach (var (button, level) in new[] { ("High", 5), ("Low", 0), ("Medium", 3) })
        {
            Menu();
            Tap(button);
            Engine.Run(0.2f);
            Assert.Equal(level, QualitySettings.GetQualityLevel());
            Saved(0, "", "loadAsync");
        }
    }

    [Fact]
    public void M5_rate_opens_the_store_page()
    {
        Menu();
        Tap("Zombies");
        Engine.Run(0.2f);
        // Rating opens one URL and records Rated as 1.
        Assert.Single(Engine.OpenedURLs);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
    }

    [Fact]
    public void M6_back_button_and_escape_undo_the_open_screen()
    {
        var menu = Menu();
        Tap("Options");
        Engine.Run(0.2f);
        Tap("goBack");
        Engine.Run(0.2f);
        Assert.Equal(0, menu.isAt);
        // goBack from Options returns to the main choices.
        Assert.True(menu.Choosables[0].activeSelf && !menu.Choosables[1].activeSelf);
        Tap("Campaign");
        Engine.Run(1.2f);
        Engine.Key(KeyCode.Escape);
        Engine.Run(1.2f);
        Assert.Equal(0, menu.isAt);
        // Escape from Campaign also returns to isAt 0, restoring Campaign[0] and weapons[4] and
        // hiding weapons[0].
        Assert.True(menu.Campaign[0].activeSelf && menu.weapons[4].activeSelf && !menu.weapons[0].activeSelf);
    }

    [Fact]
    public void M7_end_screen_counts_collectables_and_hides_rating_once_rated()
    {
        // One, Three and Five at 1 give a count of 3 while Two at 2 is not counted, producing 3 of
        // 5.
        foreach (var key in new[] { "FirstTime", "One", "Three", "Five", "Rated" }) PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("Two", 2);
        PlayerPrefs.SetInt("Scene", 1);
        Engine.Load("Menu");
        var menu = Script<MenuScript>();
        // The rating panel is turned on before the first frame so the test can see the end screen
        // hide it once Rated is 1.
        menu.finalRating.SetActive(true);
        Engine.Frame();
        Assert.Equal(3, menu.isAt);
        Assert.True(menu.finalScreen.activeSelf && !menu.finalRating.activeSelf);
        Assert.EndsWith("Collectables: 3/5", menu.finalScreenText.text);
        // Showing the end screen resets the saved scene to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Scene"));
    }
}
