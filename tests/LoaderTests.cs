/*
 * Tests LevelLoader, which reads the saved "Scene" code and "Rated" flag from PlayerPrefs and
 * either loads a level straight away or first shows a rating prompt. Each case sets the prefs,
 * gets the loader, advances the engine and checks Engine.LoadedLevels and the saved weapon.
 */
using UnityEngine;
using Xunit;

public class LoaderTests : SceneTest
{
    [Fact]
    public void L1_scene_code_picks_level_and_weapon()
    {
        PlayerPrefs.SetInt("Rated", 1);
        // With Rated at 1 no prompt appears. Codes 0 and 1 both go to the menu with no weapon, and
        // each hundred code (101, 201, 301, 401) goes to its mission with a starting weapon.
        foreach (var (scene, level, weapon) in new[] { (0, "Menu", ""), (1, "Menu", ""), (101, "Mission 01", "1911"), (201, "Mission 02", "m4a1"), (301, "Mission 03", "tank"), (401, "Mission 04", "hand") })
        {
            PlayerPrefs.SetInt("Scene", scene);
            // The weapon is blanked each pass, so the assertion sees only what the loader wrote.
            PlayerPrefs.SetString("currentWeapon", "");
            Script<LevelLoader>();
            Engine.Frame();
            Assert.Equal((level, weapon), (Engine.LoadedLevels[^1], PlayerPrefs.GetString("currentWeapon")));
        }
    }

    [Fact]
    public void L2_rating_prompt_comes_before_missions_two_and_three()
    {
        foreach (var (scene, button, level) in new[] { (201, "YesVolume", "Mission 02"), (301, "NoVolume", "Mission 03") })
        {
            // Rated is reset each pass because the YesVolume answer sets it to 1.
            PlayerPrefs.SetInt("Rated", 0);
            PlayerPrefs.SetInt("Scene", scene);
            var loader = Script<LevelLoader>();
            Engine.Frame();
            Assert.True(loader.rateUs.activeSelf && !loader.Canvas.activeSelf);
            Assert.Empty(Engine.LoadedLevels);
            Tap(button);
            // Nothing loads within 0.4 s of the tap. The level appears only after a further 0.7 s.
            Engine.Run(0.4f);
            Assert.Empty(Engine.LoadedLevels);
            Assert.Equal(button == "YesVolume", loader.Canvas.activeSelf == false && PlayerPrefs.GetInt("Rated") == 1);
            Engine.Run(0.7f);
            Assert.Equal(new[] { level }, Engine.LoadedLevels);
            Engine.LoadedLevels.Clear();
        }
        // Across both passes exactly one URL opens, from the YesVolume answer.
        Assert.Single(Engine.OpenedURLs);
    }
}
