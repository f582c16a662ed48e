/*
 * Tests the player's gun and life: weapon choice from the saved weapon, firing, reloading, aiming,
 * pickups, damage, regeneration, death and head-shot feedback. Player(weapon, out player) gives
 * the gun script and its player for that weapon. Each case then drives input with Engine.Button or
 * Press and advances time. It reads ammo fields, active weapons, playing animations and clones
 * counted by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void P1_the_saved_weapon_alone_is_shown_with_its_load()
    {
        var gun = Player("m4a1", out _);
        Engine.Run(0.6f);
        // m4a1 is weapon index 1 and the only one active.
        Assert.Equal(new[] { false, true, false, false }, gun.Weapons.Select(w => w.activeSelf));
        // A full m4a1 holds 30 in the clip and 60 in reserve, shown as count/total.
        Assert.Equal((1, 30, 30, 60, "shoot_last", "reload_empty"), (gun.weaponIndex, gun.bulletCapacity, gun.bulletCount, gun.bulletTotal, gun.ShootAnim, gun.ReloadAnim));
        Assert.Equal("30/60", gun.BulletsGUI.text);
        Assert.True(gun.BulletsGUI.gameObject.activeSelf);
    }

    [Fact]
    public void P2_fire_held_shoots_at_the_animation_rate_release_drops_a_shell_and_empty_reloads()
    {
        var gun = Player("1911", out _);
        (gun.bulletCount, gun.bulletTotal) = (3, 8);
        Engine.Frame();
        gun.Weapon.animation["shoot"].length = 0.2f;
        Engine.Button("Fire", true);
        Engine.Frame();
        Assert.True(gun.muzzleFlash[0].activeSelf);
        Engine.Run(0.28f);
        // About 0.3 s of holding fires twice, one shot per shoot animation, leaving 1 of 3.
        Assert.Equal((1, 2), (gun.bulletCount, Count("bullet(Clone)")));
        Engine.Button("Fire", false);
        Engine.Run(0.1f);
        // Releasing fire spawns a playAudioObject clone with a shell sound. The clone is gone a
        // second later.
        var shell = Engine.Objects.Find(o => o.name == "playAudioObject(Clone)");
        Assert.Same(gun.shellsAudio[0], shell.audio.clip);
        Engine.Run(1);
        Assert.True(shell == null);
        Engine.Button("Fire", true);
        Engine.Run(0.5f);
        Engine.Button("Fire", false);
        Engine.Run(1.2f);
        // Holding again fires the last round. The empty clip then takes all 8 reserve rounds, for
        // 3 bullets in all.
        Assert.Equal((8, 0, 3), (gun.bulletCount, gun.bulletTotal, Count("bullet(Clone)")));
    }

    [Fact]
    public void P3_reload_moves_a_clip_tops_up_from_a_short_reserve_and_loads_the_shotgun_shell_by_shell()
    {
        var gun = Player("m4a1", out _);
        Engine.Frame();
        Press("Fire");
        Engine.Run(1.1f);
        Press("Reload");
        Engine.Run(1.1f);
        // One shot leaves 29/60, and reload moves one round back to 30, giving 30/59.
        Assert.Equal((30, 59), (gun.bulletCount, gun.bulletTotal));
        (gun.bulletCount, gun.bulletTotal) = (0, 4);
        Press("Fire");
        Engine.Run(1.1f);
        Assert.Equal((4, 0), (gun.bulletCount, gun.bulletTotal));
        Engine.Load("Mission");
        gun = Player("m1897", out _);
        Engine.Frame();
        for (int i = 0; i < 2; i++)
        {
            Press("Fire");
            Engine.Run(2.1f);
        }
        Press("Reload");
        Engine.Run(2.1f);
        // Two shots leave 4 of 6. The reload adds one shell at a time, 5/35 and then 6/34 a second
        // later, so the reserve started at 36.
        Assert.Equal((5, 35), (gun.bulletCount, gun.bulletTotal));
        Engine.Run(1);
        Assert.Equal((6, 34), (gun.bulletCount, gun.bulletTotal));
        (gun.bulletCount, gun.bulletTotal) = (0, 1);
        Engine.Run(1.1f);
        Press("Fire");
        Engine.Run(2.5f);
        // An empty shotgun with 1 in reserve loads that shell and spawns one noBullet(Clone).
        Assert.Equal((1, 0, 1), (gun.bulletCount, gun.bulletTotal, Count("noBullet(Clone)")));
        (gun.bulletCount, gun.bulletTotal) = (0, 36);
        Engine.Button("Fire", true);
        Engine.Run(0.5f);
        Engine.Button("Fire", false);
        Engine.Run(1.6f);
        // From 0/36, holding and then releasing fire leaves 1/35 after 2.1 s: one shell loaded.
        Assert.Equal((1, 35), (gun.bulletCount, gun.bulletTotal));
    }

    [Fact]
    public void P4_aim_zooms_and_slows_the_walk_and_the_hand_punches()
    {
        var gun = Player("1911", out var player);
        gun.reticles[0].SetActive(true);
        Engine.Frame();
        Press("Aim");
        Assert.True(gun.gunCamera.animation.IsPlaying("aimingGunCamera_01") && !gun.reticles[0].activeSelf);
        Assert.Equal(3, player.DemoFppCharaJS.walkSpeed);
        Press("Aim");
        // Aiming plays the zoom, hides the first reticle and drops walkSpeed from 6 to 3. Aiming
        // again replays the clip at speed -1 and restores both.
        Assert.Equal((-1f, 6f, true), (gun.gunCamera.animation["aimingGunCamera_01"].speed, player.DemoFppCharaJS.walkSpeed, gun.reticles[0].activeSelf));
        Engine.Load("Mission");
        gun = Player("hand", out _);
        Engine.Frame();
        Engine.Button("Fire", true);
        Engine.Frame();
        // The hand plays one of three punch clips with a punch sound and fires no bullet.
        Assert.Contains(new[] { "punch_right", "punch_left", "punch_duble" }, gun.Weapon.animation.IsPlaying);
        Assert.Contains(gun.audio.clip, gun.punch);
        Assert.Equal(0, Count("bullet(Clone)"));
    }

    [Fact]
    public void P5_pickups_add_ammo_heal_fit_the_silencer_and_swap_to_the_shotgun()
    {
        var gun = Player("1911", out var player);
        gun.bulletTotal = 8;
        Engine.Frame();
        Engine.Touch(player.gameObject, Tagged("Ammo"));
        // An ammo pickup adds 64: 8 becomes 72.
        Assert.Equal(72, gun.bulletTotal);
        var aid = Tagged("Aid");
        Engine.Touch(player.gameObject, aid);
        // At full life the aid kit is ignored and stays active. At 40 it heals to 100 and the kit
        // deactivates.
        Assert.True(aid.activeSelf);
        player.PlayerLife = 40;
        Engine.Touch(player.gameObject, aid);
        Assert.Equal((100f, false), (player.PlayerLife, aid.activeSelf));
        Engine.Touch(player.gameObject, Tagged("Silencer"));
        Engine.Run(1.1f);
        gun.bulletCount = 8;
        Press("Fire");
        Assert.Same(gun.shotSilenced[0], gun.audio.clip);
        var shotgun = Tagged("ShotgunPickup");
        Engine.Touch(player.gameObject, shotgun);
        Engine.Run(3.2f);
        // The shotgun pickup switches to m1897 at index 2 with capacity 6 and deactivates the
        // pickup.
        Assert.Equal(("m1897", 2, "m1897", 6, false), (gun.currentWeapon, gun.weaponIndex, gun.Weapon.name, gun.bulletCapacity, shotgun.activeSelf));
    }

    [Fact]
    public void P6_hits_cost_life_regeneration_restores_it_and_exactly_zero_kills()
    {
        var gun = Player("1911", out var player);
        Engine.Frame();
        // Damage per hit from 100: pistol 0.5, mp5 1, sniper 1.25, shotgun 2, m4 0.5, explosion
        // 75.
        foreach (var (tag, left) in new[] { ("EnemyBullet_pistol", 99.5f), ("EnemyBullet_mp5", 98.5f), ("EnemyBullet_sniper", 97.25f), ("EnemyBullet_shotgun", 95.25f), ("EnemyBullet_m4", 94.75f), ("explosion", 19.75f) })
        {
            Engine.Touch(player.gameObject, Tagged(tag));
            Assert.Equal(left, player.PlayerLife);
        }
        Engine.Run(2);
        // Two seconds of regeneration add 2, taking 19.75 to 21.75.
        Assert.Equal(21.75f, player.PlayerLife);
        Assert.False(player.dead);
        player.PlayerLife = 100;
        // 200 pistol hits at 0.5 bring life to exactly 0.
        for (int i = 0; i < 200; i++) Engine.Touch(player.gameObject, Tagged("EnemyBullet_pistol"));
        Assert.Equal(0f, player.PlayerLife);
        Engine.Frame();
        // Death is set on the next frame. The view turns off, the weapon hides, the fade starts,
        // and loadAsync loads 2 s later.
        Assert.True(player.dead);
        Assert.False(player.FPP.activeSelf);
        Assert.True(gun.Weapon.animation.IsPlaying("hide"));
        Assert.Equal(1, player.fadeInOut.fadeDir);
        Engine.Run(2);
        Assert.Equal("loadAsync", Engine.LoadedLevels[^1]);
    }

    [Fact]
    public void P7_head_shot_plays_the_headshot_event_once_a_second_and_flashes_the_hit_reticle()
    {
        var gun = Player("1911", out var player);
        var soldier = Script<enemyScript>("soldier");
        // A 1000-life soldier survives the hits, so only the feedback is tested.
        soldier.EnemyLife = 1000;
        var head = Script<enemyScript>("head", soldier.gameObject);
        head.bodyPart = 1;
        head.c = soldier;
        Engine.Frame();
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        Engine.Frame();
        Assert.True(player.headShot.animation.IsPlaying("headshot_2"));
        // A hit shows the hit reticle and hides the normal one for under 0.2 s.
        Assert.True(gun.Reticles[1].renderer.enabled);
        Assert.False(gun.Reticles[0].renderer.enabled);
        Engine.Run(0.2f);
        Assert.False(gun.Reticles[1].renderer.enabled);
        player.headShot.animation.Stop("headshot_2");
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        Engine.Run(0.5f);
        // A second head shot does not replay the event at once; it plays between 0.7 s and 1.3 s
        // after that hit.
        Assert.False(player.headShot.animation.IsPlaying("headshot_2"));
        Engine.Run(0.6f);
        Assert.True(player.headShot.animation.IsPlaying("headshot_2"));
    }
}
