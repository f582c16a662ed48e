/*
 * Tests SG_preview, a row of on-screen buttons that play animations on a target model, zoom the
 * camera and swap renderers. Click flips y against Screen.height before tapping, then runs a
 * frame. Preview adds the Camera that the zoom changes and activates the target.
 */
using UnityEngine;
using Xunit;

public class PreviewTests : SceneTest
{
    static void Click(float x, float y)
    {
        Engine.Tap(x, Screen.height - y);
        Engine.Frame();
    }

    static SG_preview Preview()
    {
        var preview = Script<SG_preview>();
        preview.gameObject.AddComponent<Camera>();
        preview.target.SetActive(true);
        return preview;
    }

    [Fact]
    public void S1_random_fire_cycles_every_pump_clip()
    {
        var preview = Preview();
        preview.pumplist = new[] { new AnimationClip { name = "pump1" }, new AnimationClip { name = "pump2" }, new AnimationClip { name = "pump3" } };
        Engine.Frame();
        // Fire plays the pump clips in list order and wraps to the first after the last.
        foreach (var pump in new[] { "pump1", "pump2", "pump3", "pump1" })
        {
            Click(20, 20);
            Assert.True(preview.target.animation.IsPlaying("fire"));
            Engine.Run(0.4f);
            Assert.True(preview.target.animation.IsPlaying(pump));
            Engine.Run(1);
        }
    }

    [Fact]
    public void S1_buttons_reload_holster_run_zoom_a_frame_at_a_time_aim_first_and_swap_the_model()
    {
        var preview = Preview();
        var fov = preview.GetComponent<Camera>();
        var target = preview.target.animation;
        // Buttons at y 20: x 150 reloads, x 230 toggles holster and draw, and x 350 runs.
        foreach (var (x, clip) in new[] { (150, "reloadCycle"), (230, "holster"), (230, "draw"), (350, "running") })
        {
            Click(x, 20);
            Assert.True(target.IsPlaying(clip));
        }
        Engine.Run(1.4f);
        Assert.True(target.IsPlaying("idle"));
        Click(400, 20);
        Engine.Run(0.5f);
        Engine.Frame(10);
        // Zoom narrows the field of view from 50, reaching 40 and then 30 ten frames apart.
        // Clicking again widens it to 50 and plays aimOut.
        Assert.Equal(40, fov.fieldOfView);
        Engine.Frame(10);
        Assert.Equal(30, fov.fieldOfView);
        Click(400, 20);
        Engine.Frame(20);
        Assert.Equal((50f, true), (fov.fieldOfView, target.IsPlaying("aimOut")));
        // The x 540 button aims with a pump and ends zoomed at 30.
        Click(540, 20);
        Engine.Run(1.4f);
        Assert.Equal((30f, true), (fov.fieldOfView, target.IsPlaying("aimPump")));
        // These renderers let the x 600 button swap models. The first click shows SG_HP and hides
        // hands and SGmesh; the second hides SG_HP and shows shell.
        foreach (var name in new[] { "SG_HP", "hands", "shell", "SGmesh" }) new GameObject(name).AddComponent<Renderer>();
        Click(600, 20);
        Assert.True(GameObject.Find("SG_HP").renderer.enabled && !GameObject.Find("hands").renderer.enabled && !GameObject.Find("SGmesh").renderer.enabled);
        Click(600, 20);
        Assert.True(!GameObject.Find("SG_HP").renderer.enabled && GameObject.Find("shell").renderer.enabled);
    }
}
