/*
 * Tests the mission controllers: GameMaster for mission one, and GameMaster_02, _03 and _04. Each
 * case drives a controller with SendMessage or with Engine.Touch on tagged objects, then advances
 * time with Engine.Run. It then checks active objects, playing animations, MusicPlayer's static
 * fields and the PlayerPrefs progress that moves play to the next mission. Mission1 sets scene 101
 * and adds the components the cutscene camera uses.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
    // Mission 1's GameMaster with the cutscene camera's turret (off until handed over) and aim, after
    // its intro unless told otherwise.
    static GameMaster Mission1(bool played = true)
    {
        PlayerPrefs.SetInt("Scene", 101);
        var gm = Script<GameMaster>();
        gm.mainCameras[0].gameObject.AddComponent<fadeInOut>();
        gm.camera_Cutscene2.AddComponent<aimControlFreak>();
        gm.camera_Cutscene2.AddComponent<CharacterController>();
        // Alt_GunJS is filled and left disabled so the turret hand-over can be seen enabling it.
        Engine.Fill(gm.camera_Cutscene2.AddComponent<Alt_GunJS>()).enabled = false;
        gm.inGameMenu.enabled = false;
        gm.M249[1].transform.parent = new GameObject("turret mount").AddComponent<Animation>().transform;
        // Engine.FrameLength runs a single frame, so only start-up code has run.
        Engine.Run(played ? 15 : Engine.FrameLength);
        return gm;
    }

    [Fact]
    public void G1_intro_plays_only_in_scene_101_then_gives_control()
    {
        // A scene code other than 101 deactivates the GameMaster object on its first frame.
        PlayerPrefs.SetInt("Scene", 7);
        var other = Script<GameMaster>();
        Engine.Frame();
        Assert.False(other.gameObject.activeSelf);
        var gm = Mission1(false);
        // The main cameras are disabled so the test can prove the intro re-enables the first
        // three.
        foreach (var c in gm.mainCameras) c.enabled = false;
        Engine.Run(0.6f);
        Assert.Same(gm.TruckSound, gm.camera_Cutscene.audio.clip);
        Assert.True(gm.lorry_Cutscene.animation.IsPlaying("intro_lorry_000"));
        Assert.Equal(1, MusicPlayer.PlaySong);
        Engine.Run(14.5f);
        // After 15 s the cutscene lorry gives way to the playable lorry, the player and FPP.
        Assert.True(gm.lorry_02.activeSelf && gm.Player.activeSelf && gm.FPP.activeSelf && !gm.lorry_Cutscene.activeSelf);
        Assert.True(gm.mainCameras.Take(3).All(c => c.enabled));
        Assert.Same(gm.Voices[1], gm.audio.clip);
    }

    [Fact]
    public void G2_targets_cleared_hand_over_the_turret_and_start_the_waves()
    {
        var gm = Mission1();
        var music = Script<MusicPlayer>("music");
        // Song 3 is renamed so its clip can be recognised after the switch.
        music.Songs[3].name = "firstWaves";
        PlayerPrefs.SetInt("MusicVolume", 1);
        // A kinematic body on the first changeKinematic entry shows when the waves release it.
        var body = gm.changeKinematic[0].gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        gm.gameObject.SendMessage("finishFirst");
        Assert.True(DemoFppCharaJS.cannotWalk && gm.weapons[0].animation.IsPlaying("hide"));
        Engine.Run(2);
        // Two seconds after finishFirst the music is on song 3, Command is cleared and volume is
        // 0, matching MusicVolume 1 as muted.
        Assert.Equal(("firstWaves", null, 0f), (music.audio.clip.name, MusicPlayer.Command, music.audio.volume));
        Assert.False(gm.camera_Cutscene2.GetComponent<aimControlFreak>().enabled);
        Engine.Run(7.5f);
        Assert.True(gm.camera_Cutscene2.GetComponent<Alt_GunJS>().enabled && gm.camera_Cutscene2.GetComponent<aimControlFreak>().enabled);
        Assert.True(gm.inGameMenu.enabled && gm.FPP.activeSelf);
        gm.inGameMenu.gameObject.SetActive(true);
        // With the in-game menu enabled, Escape toggles Time.timeScale between 0 and 1.
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(26);
        Assert.False(body.isKinematic);
        // By 35.5 s the body is dynamic and waves 0, 1 and 4 are on, while wave 2 stays off.
        Assert.True(gm.waves[0].activeSelf && gm.waves[1].activeSelf && gm.waves[4].activeSelf && !gm.waves[2].activeSelf);
    }

    [Fact]
    public void G3_every_drive_kill_destroyed_starts_the_escape_once()
    {
        var gm = Mission1();
        // Life is lowered so the test can see the escape restore it to 100.
        gm.main_Player.PlayerLife = 40;
        Engine.Fill(gm.helicopter[0].AddComponent<heliScript>());
        // With two objects, destroying only the first must leave driving allowed.
        gm.driveKills = new[] { new GameObject("a"), new GameObject("b") };
        Object.Destroy(gm.driveKills[0]);
        Engine.Frame(2);
        Assert.True(gm.canDrive);
        Object.Destroy(gm.driveKills[1]);
        Engine.Run(2);
        // Once both are gone, driving locks and the player view and aim switch off for the
        // letsDrive cutscene.
        Assert.False(gm.canDrive || gm.FPP.activeSelf || gm.aimControlScript.enabled);
        Assert.True(gm.camera_Cutscene2.animation.IsPlaying("letsDrive"));
        Engine.Run(30);
        // driveKillsCount matches the two destroyed objects after 32 s.
        Assert.Equal((2, 100f), (gm.driveKillsCount, gm.main_Player.PlayerLife));
        Assert.True(gm.waves[3].activeSelf && gm.camera_Cutscene2.GetComponent<Alt_GunJS>().enabled);
        int shots = Count("bullet(Clone)");
        Engine.Run(2);
        // Bullets already exist, and two more seconds add exactly one bullet(Clone).
        Assert.True(shots > 0 && Count("bullet(Clone)") == shots + 1);
    }

    [Fact]
    public void G4_mission_one_ends_in_mission_two()
    {
        var gm = Mission1();
        gm.gameObject.SendMessage("endFirstMission");
        Engine.Run(2);
        // A fadeDir of 1 starts the cutscene camera's fade.
        Assert.Equal(1, gm.fadeInCutsceneCam.fadeDir);
        Engine.Run(8);
        // By 10 s the mission unlocks Second, saves scene 201 and loads loadAsync.
        Assert.Equal((1, 201), (PlayerPrefs.GetInt("Second"), PlayerPrefs.GetInt("Scene")));
        Assert.Equal(new[] { "loadAsync" }, Engine.LoadedLevels);
    }

    [Fact]
    public void G5_mission_two_finds_the_key_and_moves_on_to_mission_three()
    {
        PlayerPrefs.SetInt("Scene", 201);
        var gm = Script<GameMaster_02>();
        Engine.Frame();
        // On its first frame the mission two controller requests its track through the static
        // Command.
        Assert.Equal("secondMission", MusicPlayer.Command);
        Engine.Run(1.2f);
        Assert.True(gm.Player.activeSelf && gm.FPP.activeSelf);
        gm.gameObject.SendMessage("findKeys");
        Engine.Run(6);
        Assert.Equal("You need to find a key\nto open the tank!", gm.cameraText[0].text);
        // While the find-the-key text shows, the player and its movement are off. They return by
        // 13 s with the first enemies.
        Assert.False(gm.Player.activeSelf || gm.CharaJS.enabled);
        Engine.Run(7);
        Assert.True(gm.Player.activeSelf && gm.CharaJS.enabled && gm.enemies[0].activeSelf);
        var key = Script<KeyScript>("key");
        key.gameObject.AddComponent<BoxCollider>();
        key.GameMaster = gm;
        // A Player-tagged touch plays the key's sound. After 2.7 s the key is destroyed and the
        // new enemies and arrows appear.
        Engine.Touch(key.gameObject, Tagged("Player"));
        Assert.Same(key.touchedSound, key.audio.clip);
        Engine.Run(2.7f);
        Assert.True(gm.newEnemies.activeSelf && gm.arrows.activeSelf && key == null);
        Assert.Equal("Go back to the battle tank!", gm.cameraText[1].text);
        Engine.Run(5);
        Assert.Equal("", gm.cameraText[1].text);
        gm.gameObject.SendMessage("nextMission");
        Engine.Run(15);
        // nextMission unlocks Third and saves scene 301 within 15 s.
        Assert.Equal((1, 301, "loadAsync"), (PlayerPrefs.GetInt("Third"), PlayerPrefs.GetInt("Scene"), Engine.LoadedLevels[^1]));
    }

    [Fact]
    public void G6_mission_three_brings_back_the_gui_and_the_tank_ends_the_campaign()
    {
        var gm = Script<GameMaster_03>();
        // MusicPlayer is cleared so the test can see the controller end up with the music player
        // created here.
        gm.MusicPlayer = null;
        gm.guiCamera.SetActive(true);
        var music = Script<MusicPlayer>("music", gm.gameObject);
        Engine.Frame();
        Assert.False(gm.guiCamera.activeSelf);
        Engine.Run(3.1f);
        Assert.True(gm.guiCamera.activeSelf && gm.FPP.activeSelf && gm.lifeBar.activeSelf && gm.MusicPlayer == music);
        Assert.Same(music.Songs[2], music.audio.clip);
        var trigger = Script<CutsceneTrigger>("trigger");
        var box = trigger.gameObject.AddComponent<BoxCollider>();
        trigger.GameMaster = gm;
        var tank = Tagged("TankObject");
        Engine.Touch(trigger.gameObject, tank);
        // The first tank touch disables the trigger's collider and starts finalScene_01. A second
        // touch 3.5 s later plays finalScene_02 and hides the incoming enemies.
        Assert.False(box.enabled);
        Assert.True(gm.cutsceneCam.animation.IsPlaying("finalScene_01"));
        Engine.Run(3.5f);
        Engine.Touch(trigger.gameObject, tank);
        Assert.True(gm.cutsceneCam.animation.IsPlaying("finalScene_02") && !gm.enemiesComing.activeSelf);
        Engine.Run(19);
        // The campaign ends by saving scene 1, the code MenuTests M7 uses for the end screen.
        Assert.Equal((1, "loadAsync"), (PlayerPrefs.GetInt("Scene"), Engine.LoadedLevels[^1]));
    }

    [Fact]
    public void G7_mission_four_gives_control_after_three_seconds()
    {
        var gm = Script<GameMaster_04>();
        Engine.Run(2.9f);
        Assert.False(gm.Player.activeSelf);
        // Control arrives between 2.9 s and 3.1 s, and the music request is song 1 at volume 0.3,
        // looping.
        Engine.Run(0.2f);
        Assert.True(gm.Player.activeSelf && gm.FPP.activeSelf);
        Assert.Equal((1, 0.3f, true), (MusicPlayer.PlaySong, MusicPlayer.vol, MusicPlayer.loopable));
    }
}
