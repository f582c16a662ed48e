using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void P6_hits_cost_life_regeneration_restores_it_and_exactly_zero_kills()
    {
        var gun = Player("1911", out var player);
        Engine.Frame();
        foreach (var (tag, left) in new[] { ("EnemyBullet_pistol", 99.5f), ("EnemyBullet_mp5", 98.5f), ("EnemyBullet_sniper", 97.25f), ("EnemyBullet_shotgun", 95.25f), ("EnemyBullet_m4", 94.75f), ("explosion", 19.75f) })
        {
            Engine.Touch(player.gameObject, Tagged(tag));
            Assert.Equal(left, player.PlayerLife);
        }
        Engine.Run(2);
        Assert.Equal(21.75f, player.PlayerLife);
        Assert.False(player.dead);
        player.PlayerLife = 100;
        for (int i = 0; i < 200; i++) Engine.Touch(player.gameObject, Tagged("EnemyBullet_pistol"));
        Assert.Equal(0f, player.PlayerLife);
        Engine.Frame();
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
        foreach (var reticle in gun.Reticles) reticle.gameObject.AddComponent<Renderer>();
        var soldier = Script<enemyScript>("soldier");
        soldier.EnemyLife = 1000;
        var head = Script<enemyScript>("head", soldier.gameObject);
        head.bodyPart = 1;
        head.c = soldier;
        Engine.Frame();
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        Engine.Frame();
        Assert.True(player.headShot.animation.IsPlaying("headshot_2"));
        Assert.True(gun.Reticles[1].renderer.enabled);
        Assert.False(gun.Reticles[0].renderer.enabled);
        Engine.Run(0.2f);
        Assert.False(gun.Reticles[1].renderer.enabled);
        player.headShot.animation.Stop("headshot_2");
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        Engine.Run(0.5f);
        Assert.False(player.headShot.animation.IsPlaying("headshot_2"));
        Engine.Run(0.6f);
        Assert.True(player.headShot.animation.IsPlaying("headshot_2"));
    }
}
