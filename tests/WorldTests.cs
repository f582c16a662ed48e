using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    // A soldier whose parts pass their hits to it.
    static enemyScript Soldier(out enemyScript head, out enemyScript body, out enemyScript limb)
    {
        var soldier = Script<enemyScript>("soldier");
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
        foreach (var (part, left) in new[] { (body, 88), (limb, 82), (body, 70) })
        {
            Engine.Touch(part.gameObject, Tagged("PlayerProjectile"));
            Assert.Equal(left, soldier.EnemyLife);
        }
        Engine.Frame();
        Assert.False(soldier.dying);
        Engine.Touch(head.gameObject, Tagged("PlayerProjectile"));
        Engine.Frame(2);
        Assert.True(soldier.dying);
        Assert.Equal(1, Count("soldierRagdoll(Clone)"));
        Assert.True(soldier == null);
    }
}
