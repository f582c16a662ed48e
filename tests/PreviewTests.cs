using UnityEngine;
using Xunit;

public class PreviewTests : SceneTest
{
    static void Click(float x, float y)
    {
        Engine.Tap(x, Screen.height - y);
        Engine.Frame();
    }

    [Fact]
    public void S1_random_fire_cycles_every_pump_clip()
    {
        var preview = Script<SG_preview>();
        preview.gameObject.AddComponent<Camera>();
        preview.target.SetActive(true);
        preview.pumplist = new[] { new AnimationClip { name = "pump1" }, new AnimationClip { name = "pump2" }, new AnimationClip { name = "pump3" } };
        Engine.Frame();
        foreach (var pump in new[] { "pump1", "pump2", "pump3", "pump1" })
        {
            Click(20, 20);
            Assert.True(preview.target.animation.IsPlaying("fire"));
            Engine.Run(0.4f);
            Assert.True(preview.target.animation.IsPlaying(pump));
            Engine.Run(1);
        }
    }
}
