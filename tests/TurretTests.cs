/*
 * Drives the turret script (Alt_GunJS) through a reset engine by feeding it buttons, axes,
 * messages and elapsed time, then reading its bullet text, sound, animation and life. Firing has
 * two parts: holding Fire only starts the looping sound and animation, and each Fire message from
 * the animation-event object spends one bullet. Death reloads the loaded level, so the life test
 * loads one first.
 */
using UnityEngine;
using Xunit;

public class TurretTests : SceneTest
{
    static Alt_GunJS Turret()
    {
        var turret = Script<Alt_GunJS>("turret");
        turret.gameObject.AddComponent<aimControlFreak>();
        turret.gameObject.AddComponent<fadeInOut>();
        turret.fireAnimation = "Machinegun_shoot";
        turret.weapon.transform.parent = turret.transform;
        turret.guiCamera.SetActive(true);
        // One frame lets the scripts start, so the bullet text is already set when a test reads
        // it.
        Engine.Frame();
        return turret;
    }

    [Fact]
    public void T1_fire_loops_the_shot_and_each_animation_event_fires_one_bullet()
    {
        var turret = Turret();
        var fire = Script<Alt_GunJS_Fire>("fire event");
        fire.father = turret;
        Assert.Equal("100/\u221e", turret.guiBullets.text);
        Engine.Axis("Mouse X", 45);
        Engine.Frame();
        Assert.True(turret.transform.forward.x > 0.9f);
        Engine.Button("Fire", true);
        Engine.Frame();
        Assert.True(turret.audio.isPlaying && turret.audio.loop && turret.audio.clip == turret.shootingSound);
        Assert.True(turret.weapon.animation.IsPlaying("Machinegun_shoot"));
        // The held button spends nothing. This message, sent the way an animation event would send
        // it, spends one bullet, spawns one projectile and shows the flash.
        fire.gameObject.SendMessage("Fire");
        Assert.Equal(("99/\u221e", 1, true), (turret.guiBullets.text, Count("Projectile(Clone)"), turret.muzzleFlash.activeSelf));
        Engine.Run(0.1f);
        Assert.False(turret.muzzleFlash.activeSelf);
        Engine.Button("Fire", false);
        Engine.Frame();
        Assert.False(turret.audio.isPlaying || turret.isPlayinFire || turret.weapon.animation.IsPlaying("Machinegun_shoot"));
    }

    [Fact]
    public void T2_reload_and_an_empty_belt_refill_it_after_two_seconds()
    {
        var turret = Turret();
        turret.bullets = 40;
        Press("Reload");
        Assert.True(turret.isReloading && turret.audio.clip == turret.reloadSound);
        Engine.Run(2.1f);
        Assert.Equal((100, false), (turret.bullets, turret.isReloading));
        turret.bullets = 0;
        // No button is pressed here: an empty belt starts the reload by itself on the next frame.
        Engine.Frame();
        Assert.True(turret.isReloading);
        Engine.Run(2.1f);
        Assert.Equal(100, turret.bullets);
    }

    [Fact]
    public void T3_hits_cost_life_regeneration_stops_at_100_and_death_reloads_the_level()
    {
        Engine.Load("Mission 01");
        var turret = Turret();
        // Each strength costs its own amount. Strengths 1 to 5 cost 1, 2, 2.5, 6 and 10, and
        // strength 6 costs nothing.
        foreach (var (n, left) in new[] { (1, 99f), (2, 97f), (3, 94.5f), (4, 88.5f), (5, 78.5f), (6, 78.5f) })
        {
            turret.gameObject.SendMessage("hitted", n);
            Assert.Equal(left, turret.PlayerLife);
        }
        // The bar shows the whole part of the life of 78.5.
        Assert.Equal(78, turret.EnergyBar.valueCurrent);
        Engine.Run(1.5f);
        Assert.Equal(79.5f, turret.PlayerLife);
        turret.PlayerLife = 99.5f;
        Engine.Run(2);
        Assert.Equal(100.5f, turret.PlayerLife);
        var fade = turret.GetComponent<fadeInOut>();
        turret.PlayerLife = 0;
        Engine.Frame();
        Assert.True(turret.dying && !turret.guiCamera.activeSelf && !turret.GetComponent<aimControlFreak>().enabled);
        Engine.Run(2.1f);
        Assert.Equal(1f, fade.alpha);
        // The level loaded at the start appears twice, which shows that death loaded it again.
        Assert.Equal(new[] { "Mission 01", "Mission 01" }, Engine.LoadedLevels);
    }
}
