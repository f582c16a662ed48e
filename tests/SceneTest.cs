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
