using UnityEngine;
using Xunit;

// Engine state is global: one test at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest() => Engine.Reset();

    // A script on an active object with the sound and animation it plays on; its unset references are
    // blank placeholders, as in a scene without its art.
    protected static T Script<T>(string name = null, GameObject parent = null) where T : MonoBehaviour
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.AddComponent<AudioSource>();
        go.AddComponent<Animation>();
        if (parent) go.transform.parent = parent.transform;
        return Engine.Fill(go.AddComponent<T>());
    }

    // The player object with main_Player and the walker, and under it the gun (GunJS) holding the four
    // weapons by name, each with its sounds and animations; the saved weapon is the one chosen.
    protected static GunJS Player(string weapon, out main_Player player)
    {
        PlayerPrefs.SetString("currentWeapon", weapon);
        player = Script<main_Player>("Player");
        player.DemoFppCharaJS = player.gameObject.AddComponent<DemoFppCharaJS>();
        var arms = new GameObject("arms");
        arms.transform.parent = player.transform;
        var gun = player.GunJS = Script<GunJS>("gun", arms);
        gun.playAudioObject.AddComponent<playAudio>();
        foreach (var reticle in gun.Reticles) reticle.gameObject.AddComponent<Renderer>();
        gun.Weapons = player.Weapons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            gun.Weapons[i] = new GameObject(new[] { "1911", "m4a1", "m1897", "hand" }[i]);
            gun.Weapons[i].AddComponent<Animation>();
            gun.Weapons[i].transform.parent = gun.transform;
        }
        return gun;
    }

    protected static void Press(string button)
    {
        Engine.Button(button, true);
        Engine.Frame();
        Engine.Button(button, false);
        Engine.Frame();
    }

    protected static int Count(string name) => Engine.Objects.FindAll(o => o.name == name).Count;

    protected static GameObject Tagged(string tag)
    {
        var go = new GameObject(tag) { tag = tag };
        go.AddComponent<BoxCollider>();
        return go;
    }

    // A tap on the named button, whose collider sits where the GUI camera's ray from the tap meets it.
    protected static void Tap(string button)
    {
        var box = Engine.Objects.Find(o => o.name == button && o.GetComponent<BoxCollider>())?.GetComponent<BoxCollider>();
        if (!box)
        {
            box = new GameObject(button).AddComponent<BoxCollider>();
            box.transform.position = new Vector3(Engine.Objects.Count * 10, -500, 10);
        }
        Engine.Tap(box.transform.position.x, box.transform.position.y);
        Engine.Frame();
    }
}
