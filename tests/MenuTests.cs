using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void M1_first_launch_clears_progress_and_sets_mission_texts()
    {
        PlayerPrefs.SetInt("Second", 1);
        QualitySettings.SetQualityLevel(5);
        var menu = Script<MenuScript>();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("Second"));
        Assert.StartsWith("YOUR MISSION", menu.description[0].text);
        Assert.Equal("GET UP AND FIND A WAY OUT!", menu.description[1].text);
        Assert.Equal("", menu.description[2].text);
    }
}
