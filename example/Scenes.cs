// Example host: the game's two scenes, built in code as the engine's scene files would hold them.
// Art is left out; every object is a blank placeholder with the components the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    public static void Register()
    {
        // Host.Load runs these builders with loading set, so no Awake runs until the whole scene's
        // fields are set.
        Host.Scene("Menu", Menu);
        Host.Scene("MainScene", MainScene);
    }

    public static void Menu()
    {
        new GameObject("StartMenu").AddComponent<SceneMan>();
    }

    public static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Returns the collider so callers can chain to its gameObject or hand it to Host.Set.
    /// </summary>
    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static void MainScene()
    {
        // With size as the full extent, the floor's top face sits at y 0 and it runs from z -100
        // to 300, under every zone.
        Box(Make("Floor", new Vector3(0, -0.5f, 100), "Environment"), new Vector3(200, 1, 400));

        GameObject cameraObject = Make("Main Camera", new Vector3(0, 25, -20), "MainCamera");
        cameraObject.transform.rotation = Quaternion.Euler(60, 0, 0);
        Camera camera = cameraObject.AddComponent<Camera>();

        // Zone i lies 40 units along z, with its camera point, player spawn and bot spawn.
        List<Transform> camPoints = new List<Transform>();
        List<GameObject> zones = new List<GameObject>();
        for (int i = 0; i < Enum.GetValues(typeof(pos)).Length; i++)
        {
            // For i = 2: camera point (0, 20, 68), zone (0, 0, 80), player spawn (0, 1, 80), bot
            // spawn (0, 1, 74).
            camPoints.Add(Make("CamPoint" + i, new Vector3(0, 20, 40 * i - 12)).transform);
            GameObject zone = Make("Zone" + i, new Vector3(0, 0, 40 * i));
            // The spawn is a trigger so Host.Triggers sends PlayerSpawnPoint its enter and exit
            // messages; parenting it under the zone lets GetComponentInChildren find it below.
            Box(Make("PlayerSpawn" + i, new Vector3(0, 1, 40 * i), parent: zone.transform), new Vector3(3, 2, 3), true).gameObject.AddComponent<PlayerSpawnPoint>();
            Make("BotSpawn" + i, new Vector3(0, 1, 40 * i - 6), parent: zone.transform).AddComponent<RetrievalBotSpawnPoint>();
            zones.Add(zone);
        }

        GameObject sounds = Make("Sounds", Vector3.zero);
        sounds.AddComponent<AudioSource>();
        // One placeholder clip per soundIndexes name, in declaration order; Host.Set reaches the
        // field by name even if it is private or inherited.
        Host.Set(sounds.AddComponent<HandlesPlayerSounds>(), "clips", Enum.GetNames(typeof(HandlesPlayerSounds.soundIndexes)).Select(n => new AudioClip { name = n }).ToList());

        Make("PauseMenu", Vector3.zero, "ShowOnPause").AddComponent<Text>().text = "Paused";
        foreach (string page in new[] { "TutorialImage", "StoryText", "ControlText", "ExplainText", "EndingText" })
        {
            Make(page, Vector3.zero, "ShowOnTutorial");
        }
        GameObject heroPanel = Make("HeroSelectPanel", Vector3.zero);
        heroPanel.SetActive(false);

        // Prefabs stay out of Live, so their scripts never wake or update; only Instantiate copies
        // do. Children such as AttackPoint are left out too, since Root walks up to the prefab.
        GameObject player = Host.Prefab("Player");
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>();
        player.AddComponent<PlayerMotor>();
        player.AddComponent<HandleFlags>();
        player.AddComponent<PlayerAbilities>().attackSpawnPoint = Make("AttackPoint", new Vector3(0, 1, 1), parent: player.transform).transform;
        player.AddComponent<PlayerHealth>();

        GameObject flag = Host.Prefab("Flag");
        Host.Set(flag.AddComponent<CaptureObject>(), "flagTrigger", Box(flag, new Vector3(1.5f, 2, 1.5f), true), "flagPoleCollider", flag.AddComponent<CapsuleCollider>());
        flag.AddComponent<Rigidbody>();

        GameObject bot = Host.Prefab("RetrievalBot");
        bot.tag = "Retrieval Bot";
        Box(bot, Vector3.one);
        bot.AddComponent<Rigidbody>().isKinematic = true;
        bot.AddComponent<RetrievalBot>();

        foreach (Vector3 place in new[] { new Vector3(10, 1, 10), new Vector3(-10, 1, 10) })
        {
            GameObject spawnObject = Make("FlagSpawn", place);
            Box(spawnObject, new Vector3(2, 2, 2), true);
            FlagSpawn spawn = spawnObject.AddComponent<FlagSpawn>();
            // Wake returns early while loading, so these flag copies wake with the rest of the
            // scene after the build.
            spawn.capObj = Object.Instantiate(flag, place, Quaternion.identity).GetComponent<CaptureObject>();
            // The spawn is handed to the copy, not the prefab, so each of the two flags gets its
            // own spawn.
            spawn.capObj.SetFlagSpawn(spawn);
        }

        GameObject decoy = Make("Decoy", new Vector3(-6, 1, -6));
        Box(decoy, Vector3.one);
        decoy.AddComponent<DecoyScript>().healthSlider = Make("DecoyHealth", new Vector3(-6, 3, -6), parent: decoy.transform).AddComponent<Slider>();

        GameObject zoneExit = Make("ZoneExit", new Vector3(0, 1, 25));
        Box(zoneExit, new Vector3(6, 2, 1), true);
        // The exit trigger at z 25 sits between zone 0 and zone 1; its teleport point at z 36 lies
        // 4 units short of zone 1's centre at 40.
        Host.Set(zoneExit.AddComponent<MoveCamScript>(), "pos", pos.B1_Exit1, "teleportPoint", Make("TeleportPoint", new Vector3(0, 0, 36)).transform);

        GameObject enemy = Make("Enemy", new Vector3(15, 0.5f, -10), "Enemy");
        Box(enemy, Vector3.one);
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<Renderer>();
        // The patrol points lie 5 units to either side of the enemy along x.
        Host.Set(enemy.AddComponent<FollowPlayer>(), "targetOne", Make("PatrolA", new Vector3(10, 0.5f, -10)).transform, "targetTwo", Make("PatrolB", new Vector3(20, 0.5f, -10)).transform);

        GameObject laser = Make("LaserField", new Vector3(-12, 1, -12));
        Box(laser, new Vector3(0.2f, 2, 4), true);
        Host.Set(laser.AddComponent<LaserField>(), "targetOne", Make("LaserA", new Vector3(-16, 1, -12)).transform, "targetTwo", Make("LaserB", new Vector3(-8, 1, -12)).transform);

        // The game master is built last so every object it refers to already exists.
        GameMasterObject gm = Make("GameMaster", Vector3.zero).AddComponent<GameMasterObject>();
        gm.heroSelectPanel = heroPanel;
        gm.playerSpawnPoint = zones[0].GetComponentInChildren<PlayerSpawnPoint>().transform;
        gm.playerPrefab = player;
        gm.players = new List<Transform>();
        gm.retrievalBotPrefab = bot;
        gm.rbotSpawn = zones[0].GetComponentInChildren<RetrievalBotSpawnPoint>().transform;
        gm.flagPrefab = flag;
        // Every entry is the same flag prefab, one per zone, so objsToSpawn has as many entries as
        // pos has values.
        gm.objsToSpawn = zones.Select(z => flag).ToList();
        // This trigger starts 50 units below the floor.
        gm.rbotCol = Box(Make("RetrievalBotCollider", new Vector3(0, -50, 0)), Vector3.one, true);
        gm.decoy = decoy.transform;
        gm.camInUse = camera;
        // camPositions and playZones share index i, one entry per pos value.
        gm.camPositions = camPoints;
        gm.playZones = zones;
    }
}
