// The start: the host's part for the campaign's opening on the stand-in engine. The menu, a tap on
// "Campaign" and on the first mission; the loader; mission 1's intro until the player has control.
using System;
using UnityEngine;

Engine.Scenes["Menu"] = () =>
{
    var menu = new GameObject("Menu").AddComponent<MenuScript>();
    menu.gameObject.AddComponent<AudioSource>();
    Engine.Fill(menu);
    // Each button's collider sits where the GUI camera's ray from its screen point meets it.
    foreach (var (button, x) in new[] { ("Campaign", 100f), ("1911", 300f) })
    {
        var collider = new GameObject(button).AddComponent<BoxCollider>();
        collider.transform.position = new Vector3(x, 100, 10);
        collider.size = new Vector3(50, 50, 1);
    }
};
Engine.Scenes["loadAsync"] = () => Engine.Fill(new GameObject("Loader").AddComponent<LevelLoader>());
GameMaster gameMaster = null;
Engine.Scenes["Mission 01"] = () =>
{
    gameMaster = new GameObject("GameMaster").AddComponent<GameMaster>();
    gameMaster.gameObject.AddComponent<AudioSource>();
    Engine.Fill(gameMaster);
    gameMaster.mainCameras[0].gameObject.AddComponent<fadeInOut>();
};

Engine.Load("Menu");
Engine.Run(0.5f);
Engine.Tap(100, 100);
Engine.Run(1.5f);
Engine.Tap(300, 100);
Engine.Frame(3);
Engine.Run(15);
Console.WriteLine("Levels loaded: " + string.Join(", ", Engine.LoadedLevels));
Console.WriteLine("Player active: " + gameMaster.Player.activeSelf + ", FPP active: " + gameMaster.FPP.activeSelf);
