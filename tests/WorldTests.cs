/*
 * Checks enemy and scene scripts by putting each one on a blank object, touching it with tagged
 * colliders or sending it messages, then reading life, active flags and spawned clones. Spawns are
 * checked by counting clones by name. A destroyed script compares equal to null.
 */
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    // A soldier whose parts pass their hits to it.
    static enemyScript Soldier(out enemyScript head, out enemyScript body, out enemyScript limb)
    {
        var soldier = Script<enemyScript>("soldier");
        // The soldier has no MainObj, and its c points to itself. Each part sets bodyPart to 1, 2
        // or 3 (head, body, limb), MainObj to the soldier's object and c to the soldier, so a hit
        // on a part lowers the soldier's life.
        soldier.MainObj = null;
        soldier.c = soldier;
        var parts = new enemyScript[3];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = Script<enemyScript>("part " + (i + 1), soldier.gameObject);
            parts[i].bodyPart = i + 1;
            parts[i].MainObj = soldier.gameObject;
            parts[i].c = soldier;
        }
        (head, body, limb) = (parts[0], parts[1], parts[2]);
        return soldier;
    }

    [Fact]
    public void E1_part_hits_cost_life_and_a_soldier_out_of_life_leaves_one_ragdoll()
    {
        PlayerPrefs.SetString("currentWeapon", "1911");
        var soldier = Soldier(out var head, out var body, out var limb);
        Engine.Frame();
        Assert.Equal("1911", soldier.currentWeapon);
        // With the 1911 saved, a body hit costs 12 and a limb hit costs 6: life goes to 88, then
        // 82, then 70.
        foreach (var (part, left) in new[] { (body, 88), (limb, 82), (body, 70) })
        {
            Engine.Touch(part.gameObject, Tagged("PlayerProjectile"));
            Assert.Equal(left, soldier.EnemyLife);
        }
        Engine.Frame();
        Assert.False(soldier.dying);
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        // After two frames the soldier is marked dying, one ragdoll remains and the soldier object
        // is gone.
        Engine.Frame(2);
        Assert.True(soldier.dying);
        Assert.Equal(1, Count("soldierRagdoll(Clone)"));
        Assert.True(soldier == null);
    }

    [Fact]
    public void E1_heavy_weapons_cost_their_own_and_a_tank_shell_or_explosion_leaves_one_ragdoll()
    {
        var soldier = Soldier(out var head, out var body, out _);
        Engine.Frame();
        // These hits land on the soldier itself. A tank machine-gun round takes 25 (67 to 42) and
        // a mate's projectile takes 5 (42 to 37).
        foreach (var (tag, left) in new[] { ("PlayerBullet_M240", 67), ("TankBullet_machinegun", 42), ("MateProjectile", 37) })
        {
            Engine.Touch(soldier.gameObject, Tagged(tag));
            Assert.Equal(left, soldier.EnemyLife);
        }
        Engine.Touch(body.gameObject, Tagged("PlayerProjectile"));
        // In this test a body hit costs 24, from 37 to 13.
        Assert.Equal(13, soldier.EnemyLife);
        Engine.Touch(body.gameObject, Tagged("explosion"));
        Engine.Touch(head.gameObject, Tagged("explosion"));
        Engine.Frame();
        Assert.Equal(1, Count("soldierRagdoll(Clone)"));
        Assert.True(soldier == null);
        soldier = Soldier(out _, out _, out _);
        Engine.Frame();
        // A tank shell on a new soldier kills it outright. A count of 2 means exactly one new
        // ragdoll.
        Engine.Touch(soldier.gameObject, Tagged("TankBullet"));
        Engine.Frame(2);
        Assert.Equal(2, Count("soldierRagdoll(Clone)"));
    }

    [Fact]
    public void E2_enemy_tank_aims_fires_and_dies_at_zero()
    {
        var tank = Script<EnemyTank>("tank");
        tank.multiplier = 2;
        tank.PlayerTank.position = new Vector3(10, 0, 0);
        tank.EnergyBar.gameObject.SetActive(true);
        Engine.Frame();
        Assert.True(tank.Turret.forward.x > 0.99f);
        // One bullet exists by 5.1 seconds, and a second appears only after ten more.
        Engine.Run(5.1f);
        Assert.Equal(1, Count("bullet(Clone)"));
        Engine.Run(10);
        Assert.Equal(2, Count("bullet(Clone)"));
        // A tank shell costs 10, a machine-gun round 1 and an explosion 2.5. The bar then shows 86
        // for a life of 86.5.
        foreach (var (tag, life) in new[] { ("TankBullet", 90f), ("TankBullet_machinegun", 89f), ("explosion", 86.5f) })
        {
            Engine.Touch(tank.gameObject, Tagged(tag));
            Assert.Equal(life, tank.TankLife);
        }
        Assert.Equal(86, tank.EnergyBar.valueCurrent);
        tank.TankLife = 5;
        // At a life of 5 a shell ends the tank: the extra-life and wreck objects turn on, the bar
        // hides, the tank is destroyed and one extra explosion spawns.
        Engine.Touch(tank.gameObject, Tagged("TankBullet"));
        Engine.Frame();
        Assert.True(tank.addLife.activeSelf && tank.destroyed.activeSelf && !tank.EnergyBar.gameObject.activeSelf && tank == null);
        Assert.Equal(1, Count("extraExplosion(Clone)"));
    }

    [Fact]
    public void E3_towers_fall_once_after_four_or_five_hits()
    {
        foreach (var (number, hits) in new[] { (1, 4), (2, 5) })
        {
            var tower = Script<towerScript>("tower");
            tower.towerNumber = number;
            tower.arrows_01.SetActive(true);
            for (int i = 0; i < hits; i++)
            {
                // Tower 1 falls on its fourth hit and tower 2 on its fifth, and the explosion
                // stays off until then.
                Assert.False(tower.explosion.activeSelf);
                Engine.Touch(tower.gameObject, Tagged("PlayerProjectile"));
                Engine.Frame();
            }
            Assert.True(tower.explosion.activeSelf && !tower.arrows_01.activeSelf && tower.audio.clip == tower.explosionSound);
            Assert.True(tower.animation.IsPlaying(number == 1 ? "fallingTower" : "fallingTower_02"));
            Assert.Equal(number == 1, tower.enemiesToEnable.activeSelf && !tower.blocker.enabled);
            Assert.Equal(number == 2, tower.objectsToActivate2.activeSelf);
            // Turning the explosion off and hitting again shows that a fallen tower does not fall
            // a second time.
            tower.explosion.SetActive(false);
            Engine.Touch(tower.gameObject, Tagged("PlayerProjectile"));
            Engine.Frame();
            Assert.False(tower.explosion.activeSelf);
        }
    }

    [Fact]
    public void E4_a_tagged_hit_leaves_a_ragdoll_after_the_delay()
    {
        foreach (var father in new[] { false, true })
        {
            var parent = new GameObject("parent");
            var die = Script<DieScript>("part", parent);
            var box = die.gameObject.AddComponent<BoxCollider>();
            die.RagDoll.AddComponent<Rigidbody>();
            (die.delayTime, die.isFather) = (1, father);
            die.transform.position = new Vector3(3, 0, 0);
            Engine.Touch(die.gameObject, Tagged("PlayerProjectile"));
            // The hit turns the part's collider off at once, before any ragdoll appears.
            Assert.False(box.enabled);
            // With a delay of 1, nothing has spawned by 0.9 seconds. By 1.1 seconds the ragdoll is
            // there, at the part's x of 3.
            Engine.Run(0.9f);
            Assert.Equal(0, Count("RagDoll(Clone)"));
            Engine.Run(0.2f);
            var ragdoll = Engine.Objects.Find(o => o.name == "RagDoll(Clone)");
            Assert.Equal(3f, ragdoll.transform.position.x);
            // The parent is destroyed and the ragdoll thrown upward only when isFather is set.
            Assert.True(die == null && (parent == null) == father && (ragdoll.rigidbody.velocity.y > 0) == father);
            // Loading a level between passes clears the first ragdoll, so the second pass can
            // count zero again.
            Engine.Load("next");
        }
    }

    [Fact]
    public void E5_triggers_turn_on_alert_swap_and_push()
    {
        var trigger = Script<TriggerCollider>();
        // An Enemy tag does nothing. Only the TankObject tag turns the object on.
        Engine.Touch(trigger.gameObject, Tagged("Enemy"));
        Assert.False(trigger.objectToEnable.activeSelf);
        Engine.Touch(trigger.gameObject, Tagged("TankObject"));
        Assert.True(trigger.objectToEnable.activeSelf);
        var swap = Script<EnemySwapTrigger>();
        swap.delayTime = 1;
        swap.EnemyDisable.SetActive(true);
        var animator = swap.Soldier.AddComponent<Animator>();
        // The player's entry sets Alert at once. The swap of enabled and disabled enemies waits
        // for the one-second delay.
        Engine.Touch(swap.gameObject, Tagged("Player"));
        Assert.True(animator.GetBool("Alert"));
        Engine.Run(1.1f);
        Assert.True(swap.EnemyEnable.activeSelf && !swap.EnemyDisable.activeSelf);
        var lone = Script<EnemySwapTrigger>();
        // With nothing to disable, this trigger turns its own object off.
        lone.EnemyDisable = null;
        lone.Soldier.AddComponent<Animator>();
        Engine.Touch(lone.gameObject, Tagged("Player"));
        Engine.Frame();
        Assert.False(lone.gameObject.activeSelf);
        var main = Script<EnemiesTriggers>();
        main.isMain = true;
        var events = Script<EnemiesTriggers>();
        events.MainScript = main;
        var push = Script<addForceWhenCollided>();
        var body = push.gameObject.AddComponent<Rigidbody>();
        var obstacle = push.gameObject.AddComponent<NavMeshObstacle>();
        push.gameObject.AddComponent<disableRigidbody>();
        Engine.Frame();
        // Event 0, sent to a trigger that is not the main one, reaches the main trigger and turns
        // on group 0 only.
        events.gameObject.SendMessage("Events", 0);
        Assert.True(main.EnemyGroups[0].activeSelf && !main.EnemyGroups[1].activeSelf);
        var tank = Tagged("TankObject");
        // The tank is 1 unit behind the pushed object on z, so the push runs along +z with no x
        // part. The two touches leave a z speed of 2 and the obstacle turned off.
        push.transform.position = new Vector3(5, 0, 1);
        tank.transform.position = new Vector3(5, 0, 0);
        Engine.Touch(push.gameObject, tank);
        Engine.Touch(push.gameObject, tank);
        Assert.Equal((0f, 2f, false), (body.velocity.x, body.velocity.z, obstacle.enabled));
    }

    [Fact]
    public void E6_small_scene_scripts_do_their_one_thing()
    {
        var set = Script<SetActiveObject>();
        set.gameObject.SendMessage("activeObject");
        Assert.True(set.ObjectToActive.activeSelf);
        Script<SetQuality>().level = 4;
        var chosen = Script<AnimPlay>();
        var random = Script<AnimPlay>();
        foreach (var play in new[] { chosen, random })
        {
            play.gameObject.AddComponent<Animator>();
            play.animationName = new[] { "die_a", "die_b", "die_c" };
        }
        (chosen.randomPlay, chosen.animNumber) = (false, 1);
        var col = Script<random_Col>();
        Engine.Frame();
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal("die_b", chosen.anim.playing);
        Assert.Contains(random.anim.playing, random.animationName);
        // A projectile hit on random_Col writes the log line checked below.
        Engine.Touch(col.gameObject, Tagged("PlayerProjectile"));
        Assert.Equal("tocou nessa merda", Engine.Log[^1]);
    }
}
