/*
 * Exercises the game's scripts through xunit facts that build a scene, drive it frame by frame and
 * check the state that results. Most facts start with Play.Run, whose optional callback adds extra
 * objects to the scene and which returns the GameMasterObject. Host.Frame and Host.Frames step
 * time, Host.Press, Host.Axis and Host.Mouse feed input, and Host.Set writes fields named by
 * string. Play.Output captures what a call writes, so sounds and messages are checked as text. The
 * facts lean on static state such as GameMasterObject.Instance, GameMasterObject.playerUse and
 * Time.timeScale, and on destroyed objects comparing equal to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each job in shared/JOBS.md, numbered as there.
/// </summary>
public class JobTests
{
    [Fact]
    public void Job01_MenuStartLoadsMainSceneAndAnUnknownNameLoadsNothing()
    {
        Scenes.Register();
        Host.Run("Menu");
        // The load of an unknown name is followed by a frame inside the capture, so anything
        // written while that frame handles the load is caught. The name must appear in that text
        // while the menu stays, as the Single check below shows.
        string said = Play.Output(() =>
        {
            SceneManager.LoadScene("Nowhere");
            Host.Frame();
        });
        Assert.Contains("Nowhere", said);
        // Assert.Single both proves the menu holds exactly one SceneMan and returns it, so
        // StartScene runs on that one. After the next frame the menu's SceneMan is gone and the
        // main scene has set GameMasterObject.Instance.
        Assert.Single(Play.All<SceneMan>()).StartScene();
        Host.Frame();
        Assert.Empty(Play.All<SceneMan>());
        Assert.True(GameMasterObject.Instance != null);
    }

    [Fact]
    public void Job02_GameMasterSetsUpTheScene()
    {
        GameObject second = null;
        CrumbleWallParent wall = null;
        // The callback adds a second GameMasterObject and a wall to the scene, so the checks below
        // can see the duplicate stripped and the wall collected into wallParents.
        GameMasterObject gm = Play.Run(() =>
        {
            second = Scenes.Make("SecondMaster", Vector3.zero);
            second.AddComponent<GameMasterObject>();
            wall = Scenes.Make("Wall", new Vector3(40, 1, -20)).AddComponent<CrumbleWallParent>();
        });
        // Taken before any frame, because FindGameObjectsWithTag leaves out objects that are
        // inactive in the hierarchy, and these objects are expected to be hidden once the frames
        // run.
        GameObject[] pauseObjects = GameObject.FindGameObjectsWithTag("ShowOnPause");
        Vector3 end = gm.camPositions[0].position;
        // Worked example: if the camera starts 20 units from camPositions[0], after 10 frames it
        // must be between 1 and 19 units away, so it moves gradually rather than jumping. 50
        // frames later it must be within 1 unit.
        float before = Vector3.Distance(gm.camTrans.position, end);
        Host.Frames(10);
        // The second master's GameObject is still alive, since Object == treats only destroyed
        // objects as null, but it no longer holds a GameMasterObject, and Instance keeps the
        // first.
        Assert.True(second != null && second.GetComponent<GameMasterObject>() == null);
        Assert.Same(gm, GameMasterObject.Instance);
        Assert.All(pauseObjects, p => Assert.False(p.activeSelf));
        // Assert.Equal compares in order, so only TutorialImage and StoryText may be active in
        // tutorialObjects, and in that order.
        Assert.Equal(new[] { "TutorialImage", "StoryText" }, gm.tutorialObjects.Where(t => t.activeSelf).Select(t => t.name));
        Assert.Equal(new[] { wall }, gm.wallParents);
        Assert.InRange(Vector3.Distance(gm.camTrans.position, end), 1f, before - 1f);
        Host.Frames(50);
        Assert.True(Vector3.Distance(gm.camTrans.position, end) <= 1f);
    }

    [Fact]
    public void Job03_EscapePausesAndResumes()
    {
        Play.Run();
        GameObject pauseMenu = Play.Named("PauseMenu");
        Host.Frame();
        // Each Escape press is followed by a frame before checking, and the same key toggles both
        // ways: first timeScale 0 with the pause menu shown, then 1 with it hidden.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pauseMenu.activeSelf);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pauseMenu.activeSelf);
    }

    [Fact]
    public void Job04_TPagesThroughTheTutorialThenIsIgnored()
    {
        GameMasterObject gm = Play.Run();
        Host.Frame();
        // Each T press moves one page: ControlText, ExplainText and EndingText are each shown
        // beside TutorialImage. After that the tutorial closes and later presses show nothing;
        // null marks those presses, where the expected list is empty.
        foreach (string page in new[] { "ControlText", "ExplainText", "EndingText", null, null })
        {
            Host.Press(KeyCode.T);
            Host.Frame();
            string[] shown = page == null ? new string[0] : new[] { "TutorialImage", page };
            Assert.Equal(shown, gm.tutorialObjects.Where(t => t.activeSelf).Select(t => t.name));
        }
    }

    [Fact]
    public void Job05_HeroPanelSpawnsTheChosenHeroAndJumpRespawnsIt()
    {
        GameMasterObject gm = Play.Run();
        // The "Hero" press opens heroSelectPanel. Play.Hero(2) must then produce a Shielder
        // standing exactly on playerSpawnPoint.
        Host.Press("Hero");
        Host.Frame();
        Assert.True(gm.heroSelectPanel.activeSelf);
        GameObject player = Play.Hero(2);
        Assert.Equal(gm.playerSpawnPoint.position, player.transform.position);
        Assert.Equal(PlayerClass.Shielder, player.GetComponent<PlayerAbilities>().heroType);
        // 1000 damage is beyond the 600 the player starts with (see Job13), so after one frame
        // both the player and GameMasterObject.playerUse read as null. "Jump" must then bring back
        // a hero of the same class.
        player.GetComponent<PlayerHealth>().TakeDamage(1000);
        Host.Frame();
        Assert.True(player == null && GameMasterObject.playerUse == null);
        Host.Press("Jump");
        Host.Frame();
        Assert.Equal(PlayerClass.Shielder, GameMasterObject.playerUse.GetComponent<PlayerAbilities>().heroType);
    }

    [Fact]
    public void Job06_AxesMoveThePlayerAndTheMouseTurnsIt()
    {
        Play.Run();
        Host.Frames(60);
        GameObject player = Play.Hero();
        Animator animator = player.GetComponent<Animator>();
        // The mouse is moved to x 800 and then to x 0 at the same height. The player must face
        // within about 26 degrees of +x and then of -x (forward.x beyond 0.9 or below -0.9), and
        // turning alone leaves VSpeed at 0.
        Host.Mouse(800, 300);
        Host.Frame();
        Assert.True(player.transform.forward.x > 0.9f);
        Host.Mouse(0, 300);
        Host.Frame();
        Assert.True(player.transform.forward.x < -0.9f);
        Assert.Equal(0f, animator.GetFloat("VSpeed"));

        Vector3 start = player.transform.position;
        Host.Axis("Horizontal", 1);
        Host.Axis("Vertical", 1);
        // With both axes at 1 and dashModifier 2, 50 frames must carry the player exactly 10
        // units, to 3 decimal places, and VSpeed must read 1.
        player.GetComponent<PlayerMotor>().dashModifier = 2;
        Host.Frames(50);
        Assert.Equal(1f, animator.GetFloat("VSpeed"));
        Assert.Equal(10f, Vector3.Distance(start, player.transform.position), 3);
    }

    [Fact]
    public void Job07_AIMotorWalksToItsDestinationFacingItsMotion()
    {
        AIMotor motor = null;
        Transform goal = null;
        Play.Run(() =>
        {
            GameObject walker = Scenes.Make("Walker", new Vector3(50, 1, 50));
            walker.AddComponent<CharacterController>();
            motor = walker.AddComponent<AIMotor>();
            goal = Scenes.Make("Goal", new Vector3(70, 1, 50)).transform;
        });
        Host.Frames(20);
        // Without a destination the motor holds still for 20 frames. The goal lies 20 units along
        // +x, and 50 frames after SetDestination the walker must be at x 55, a quarter of the way,
        // facing straight along +x.
        Assert.Equal(new Vector3(50, 1, 50), motor.transform.position);
        motor.SetDestination(goal);
        Host.Frames(50);
        Assert.Equal(55f, motor.transform.position.x, 3);
        Assert.Equal(1f, motor.transform.forward.x, 3);
    }

    [Fact]
    public void Job08_ZoneTriggerMovesCameraSpawnsAndPlayer()
    {
        GameMasterObject gm = Play.Run();
        // Host.Set points the first MoveCamScript at the BossEnter position. Placing the player at
        // (0, 1, 25) must, within one frame, switch the camera position and take the player and
        // retrieval-bot spawn points from playZones[2] and playZones[3]. It must also clear the
        // decoy and move the player to (0, 3, 36).
        Host.Set(Play.All<MoveCamScript>()[0], "pos", pos.BossEnter);
        GameObject player = Play.Hero();
        player.transform.position = new Vector3(0, 1, 25);
        Host.Frame();
        Assert.Equal(pos.BossEnter, gm.currentCamPosition);
        Assert.Same(gm.playZones[2].GetComponentInChildren<PlayerSpawnPoint>().transform, gm.playerSpawnPoint);
        Assert.Same(gm.playZones[3].GetComponentInChildren<RetrievalBotSpawnPoint>().transform, gm.rbotSpawn);
        Assert.True(gm.decoy == null);
        Assert.Equal(new Vector3(0, 3, 36), player.transform.position);
        // The camera then has 600 frames to settle within 1 unit of camPositions[3].
        Host.Frames(600);
        Assert.True(Vector3.Distance(gm.camTrans.position, gm.camPositions[3].position) <= 1f);
    }

    [Fact]
    public void Job09_TouchingAFlagCarriesIt()
    {
        Play.Run();
        // HeroWithFlag hands back a player already holding a flag. The flag hangs on the player at
        // the attack spawn point, with gravity and both colliders off so it neither drops nor
        // collides. Its spawn is marked stolen and holds no flag of its own.
        GameObject player = Play.HeroWithFlag(out CaptureObject flag);
        FlagSpawn spawn = flag.spawn;
        Assert.Same(player.transform, flag.transform.parent);
        Assert.True(Vector3.Distance(player.GetComponent<PlayerAbilities>().attackSpawnPoint.position, flag.transform.position) < 0.01f);
        Assert.False(flag.GetComponent<Rigidbody>().useGravity);
        Assert.False(flag.GetComponent<BoxCollider>().enabled || flag.GetComponent<CapsuleCollider>().enabled);
        Assert.True(spawn.flagStolen && spawn.capObj == null);
    }

    [Fact]
    public void Job10_AFlagDroppedFarAwayIsFetchedHomeByARetrievalBot()
    {
        GameMasterObject gm = Play.Run();
        // Clearing decoy leaves the bot nothing to strike first; Job12 shows a bot breaks the
        // decoy before going for the flag.
        gm.decoy = null;
        GameObject player = Play.HeroWithFlag(out CaptureObject flag);
        FlagSpawn spawn = flag.spawn;
        // (-3, 1, 10) must be far enough from the flag's spawn to call a bot, unlike the drop in
        // Job13, which lands within 4 units of it.
        player.transform.position = new Vector3(-3, 1, 10);
        player.GetComponent<PlayerHealth>().TakeDamage(1000);
        // No frame is stepped, so the killing blow itself must have spawned exactly one
        // RetrievalBot at rbotSpawn, aimed at this flag.
        RetrievalBot bot = Assert.Single(Play.All<RetrievalBot>());
        Assert.Equal(gm.rbotSpawn.position, bot.transform.position);
        Assert.Same(flag.transform, bot.targetFlag);
        bool carried = false;
        // The loop runs up to 1500 frames, until the spawn holds a fresh flag, and carried notes
        // whether the bot was ever the flag's parent along the way. Afterwards the bot and the
        // fetched flag must be destroyed, and the new flag must stand 3 units above the spawn.
        for (int i = 0; i < 1500 && spawn.capObj == null; i++)
        {
            Host.Frame();
            carried |= flag != null && flag.transform.parent == bot.transform;
        }
        Assert.True(carried);
        Assert.True(bot == null && flag == null);
        Assert.Equal(spawn.transform.position + new Vector3(0, 3, 0), spawn.capObj.transform.position);
    }

    [Fact]
    public void Job11_TossThrowsTheHeldFlagAndCaptureScoresIt()
    {
        GameMasterObject gm = Play.Run();
        GameObject player = Play.HeroWithFlag(out CaptureObject flag);
        HandleFlags hands = player.GetComponent<HandleFlags>();
        player.transform.position = new Vector3(-3, 1, 10);
        Host.Frame();
        // Tosses with force 10 and, 5 frames later, checks that the flag has left the player and
        // moved more than 0.5 units on the ground plane. The heading must be within about 18
        // degrees of the flattened aim (a dot above 0.95); height is zeroed because only the
        // horizontal heading is checked.
        void TossFlies(CaptureObject held)
        {
            Vector3 aim = hands.pa.attackSpawnPoint.forward;
            Vector3 from = held.transform.position;
            hands.TossFlag(10);
            Host.Frames(5);
            Vector3 flown = held.transform.position - from;
            flown.y = 0;
            Assert.True(held.transform.parent == null);
            Assert.True(flown.magnitude > 0.5f && Vector3.Dot(flown.normalized, new Vector3(aim.x, 0, aim.z).normalized) > 0.95f);
        }
        TossFlies(flag);
        // The first toss must call no retrieval bot.
        Assert.Empty(Play.All<RetrievalBot>());
        // A second flag picked up later is the one thrown.
        flag = Play.All<FlagSpawn>().Select(s => s.capObj).Single(c => c != null);
        // The player is set 1 unit short of the second flag on z, and 2 frames let touching pick
        // it up.
        player.transform.position = flag.transform.position - new Vector3(0, 0, 1);
        Host.Frames(2);
        TossFlies(flag);

        // Capture must raise capObjsTaken to 1, destroy the held flag within a frame and write the
        // GrabFlag sound.
        string said = Play.Output(() => hands.Capture());
        Host.Frame();
        Assert.Equal(1, gm.capObjsTaken);
        Assert.True(flag == null);
        Assert.Contains("GrabFlag", said);
    }

    [Fact]
    public void Job12_ABotStrikesTheDecoyUntilItBreaksThenGoesForTheFlag()
    {
        GameMasterObject gm = Play.Run();
        DecoyScript decoy = Play.All<DecoyScript>()[0];
        // startingHealth is raised to 200 before the first frame so the decoy takes two strikes.
        // Worked through: the loop waits for the first strike, 200 to 100, and the slider follows.
        // The next 100 frames bring no second strike, and within 30 frames after that the second
        // strike destroys the decoy.
        decoy.startingHealth = 200;
        Host.Frame();
        CaptureObject flag = Play.All<FlagSpawn>()[0].capObj;
        // RetrieveFlag hands back the bot it sends for this flag.
        RetrievalBot bot = gm.RetrieveFlag(flag.transform, flag.spawn.transform);
        for (int i = 0; i < 500 && decoy.currentHealth == 200; i++)
        {
            Host.Frame();
        }
        Assert.Equal(100f, decoy.currentHealth);
        Assert.Equal(100f, decoy.healthSlider.value);
        Host.Frames(100);
        Assert.Equal(100f, decoy.currentHealth);
        Host.Frames(30);
        Assert.True(decoy == null);
        // Once the decoy is gone, the bot must close more than 3 units on the flag within 100
        // frames.
        float left = Vector3.Distance(bot.transform.position, flag.transform.position);
        Host.Frames(100);
        Assert.True(Vector3.Distance(bot.transform.position, flag.transform.position) < left - 3);
    }

    [Fact]
    public void Job13_HitsLowerHealthAndDeathDropsTheFlag()
    {
        Play.Run();
        GameObject player = Play.HeroWithFlag(out CaptureObject flag);
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        // Health starts at 600: 100 damage leaves 500, and 500 more brings it to 0. Within a frame
        // that destroys the player, clears playerUse and leaves the flag with no parent.
        health.TakeDamage(100);
        Assert.Equal(500f, health.currentHealth);
        health.TakeDamage(500);
        Host.Frame();
        Assert.True(player == null && GameMasterObject.playerUse == null);
        Assert.True(flag.transform.parent == null);
        // Dropped within 4 units of its spawn, so no bot comes.
        Assert.Empty(Play.All<RetrievalBot>());
    }

    [Fact]
    public void Job14_EnemyPatrolsChasesAttacksAndIsCured()
    {
        Play.Run();
        FollowPlayer enemy = Play.All<FollowPlayer>()[0];
        // closeEnough is set to 1.5 through Host.Set before any frame.
        Host.Set(enemy, "closeEnough", 1.5f);
        GameObject player = Play.Hero();
        // FarthestX's result over 200 frames must lie between 18.4 and 20, and the enemy must end
        // more than 1 unit below it on x, so it came back along its patrol.
        float farthest = Play.FarthestX(enemy.transform, 200);
        Assert.InRange(farthest, 18.4f, 20f);
        Assert.True(enemy.transform.position.x < farthest - 1);

        // The player is put 6 units ahead on z and 0.5 higher. The loop waits up to 150 frames for
        // the first hit, 600 to 500. Worked through, the second hit must land 71 to 80 frames
        // after the first, as 70 more frames leave 500 and 10 more give 400.
        player.transform.position = enemy.transform.position + new Vector3(0, 0.5f, 6);
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        for (int i = 0; i < 150 && health.currentHealth == 600; i++)
        {
            Host.Frame();
        }
        Assert.True(enemy.playerIsVisible);
        Assert.Equal(500f, health.currentHealth);
        Host.Frames(70);
        Assert.Equal(500f, health.currentHealth);
        Host.Frames(10);
        Assert.Equal(400f, health.currentHealth);

        // After Cure, 100 frames pass with no further damage, the renderer turns green and the
        // EnemyShutdown sound is written.
        string said = Play.Output(() => enemy.Cure());
        Host.Frames(100);
        Assert.Equal(400f, health.currentHealth);
        Assert.Equal(Color.green, enemy.GetComponent<Renderer>().material.color);
        Assert.Contains("EnemyShutdown", said);
    }

    [Fact]
    public void Job15_AnAlarmBotSendsTheEnemiesItSeesToItself()
    {
        GameObject alarmBot = null;
        FollowPlayer enemy = null;
        // The guard's two patrol targets are one post at its own spot, so it has nowhere to
        // patrol, and its Alarmed component starts disabled. The 1 by 2 by 4 wall at (65, 1, 8)
        // spans x 64.5 to 65.5, y 0 to 2 and z 6 to 10. It blocks the straight line from the
        // player at (60, 1, 8) to the guard at (70, 0.5, 8), while the line from the alarm bot at
        // (60, 0.5, 0) to the guard crosses x 65 at z 4, clear of it.
        Play.Run(() =>
        {
            alarmBot = Scenes.Make("AlarmBot", new Vector3(60, 0.5f, 0));
            Scenes.Box(alarmBot, Vector3.one);
            alarmBot.AddComponent<AlarmBotBehavior>();
            GameObject guard = Scenes.Make("Guard", new Vector3(70, 0.5f, 8), "Enemy");
            Scenes.Box(guard, Vector3.one);
            guard.AddComponent<Rigidbody>();
            guard.AddComponent<Renderer>();
            Transform post = Scenes.Make("Post", guard.transform.position).transform;
            Host.Set(enemy = guard.AddComponent<FollowPlayer>(), "targetOne", post, "targetTwo", post);
            guard.AddComponent<Alarmed>().enabled = false;
            Scenes.Box(Scenes.Make("Wall", new Vector3(65, 1, 8)), new Vector3(1, 2, 4));
        });
        Play.Hero().transform.position = new Vector3(60, 1, 8);
        float before = Vector3.Distance(enemy.transform.position, alarmBot.transform.position);
        // Within 10 frames the guard's FollowPlayer is switched off, and the guard has moved over
        // 0.5 units toward the alarm bot. After 300 more frames FollowPlayer is back on. Put back
        // at its start, the guard is alarmed again, so the alarm fires more than once.
        Host.Frames(10);
        Assert.False(enemy.enabled);
        Assert.True(Vector3.Distance(enemy.transform.position, alarmBot.transform.position) < before - 0.5f);
        Host.Frames(300);
        Assert.True(enemy.enabled);
        enemy.transform.position = new Vector3(70, 0.5f, 8);
        Host.Frames(10);
        Assert.False(enemy.enabled);
    }

    [Fact]
    public void Job16_ChaserTurnsToThePlayerAndMovesAlongItsFacing()
    {
        List<EnemyAi> chasers = new List<EnemyAi>();
        // A berserk chaser is placed at x 40 and a calm one at x -40; before any frame the berserk
        // one must be red and the calm one green. After 50 frames only the berserk one is checked:
        // it must be within 35 units of the player and face it within about 26 degrees.
        Play.Run(() =>
        {
            foreach (bool berserk in new[] { true, false })
            {
                GameObject chaser = Scenes.Make("Chaser", new Vector3(berserk ? 40 : -40, 1, 0));
                chaser.AddComponent<Renderer>();
                chaser.AddComponent<EnemyAi>().burserkRobot = berserk;
                chasers.Add(chaser.GetComponent<EnemyAi>());
            }
        });
        GameObject player = Play.Hero();
        Assert.Equal(Color.red, chasers[0].GetComponent<Renderer>().material.color);
        Assert.Equal(Color.green, chasers[1].GetComponent<Renderer>().material.color);
        Host.Frames(50);
        Vector3 toPlayer = player.transform.position - chasers[0].transform.position;
        Assert.True(toPlayer.magnitude < 35);
        Assert.True(Vector3.Dot(chasers[0].transform.forward, toPlayer.normalized) > 0.9f);
    }

    [Fact]
    public void Job17_APlayerCloseBySplitsItIntoEight()
    {
        GameObject splitter = null;
        Play.Run(() =>
        {
            splitter = Scenes.Make("Splitter", new Vector3(30, 1, 0));
            // The splitter's prefab field is set to the Tiny prefab. One frame with the hero where
            // Play.Hero leaves it must not split it. Once the player is moved to (22, 1, 0), 8
            // units away along x, it splits in one frame.
            Host.Set(splitter.AddComponent<ExplodeIntoTiny>(), "prefab", Host.Prefab("Tiny"));
        });
        GameObject player = Play.Hero();
        Host.Frame();
        Assert.True(splitter != null);
        player.transform.position = new Vector3(22, 1, 0);
        Host.Frame();
        // The eight clones must sit around (30, 1, 0): four at 3 units and four at 4.243, which is
        // 3 times the square root of 2, as the edge middles and corners of a square with half-side
        // 3 would.
        Vector3[] copies = Play.All<Transform>().Where(t => t.name == "Tiny(Clone)").Select(t => t.position).ToArray();
        Assert.True(splitter == null);
        Assert.Equal(8, copies.Length);
        Assert.Equal(4, copies.Count(c => Math.Abs(Vector3.Distance(c, new Vector3(30, 1, 0)) - 3) < 0.01f));
        Assert.Equal(4, copies.Count(c => Math.Abs(Vector3.Distance(c, new Vector3(30, 1, 0)) - 4.243f) < 0.01f));
    }

    [Fact]
    public void Job18_SpawnerSpawnsItsListInOrderPushedAlongNegativeX()
    {
        Play.Run(() =>
        {
            List<GameObject> prefabs = new List<GameObject>();
            foreach (string name in new[] { "A", "B", "C" })
            {
                GameObject prefab = Host.Prefab(name);
                Scenes.Box(prefab, Vector3.one);
                prefab.AddComponent<Rigidbody>();
                prefabs.Add(prefab);
            }
            // The spawner at (60, 0.5, -20) gets prefabs A, B and C, each with a box and a
            // Rigidbody. Spawned keeps only bodies beyond x 50, leaving out the rest of the scene.
            Host.Set(Scenes.Make("Spawner", new Vector3(60, 0.5f, -20)).AddComponent<EnemySpawnManager>(), "enemiesToSpawn", prefabs);
        });
        Rigidbody[] Spawned() => Play.All<Rigidbody>().Where(r => r.transform.position.x > 50).ToArray();
        // A appears within 10 frames, B by 20 and C by 60, in list order. Every clone must have
        // moved below x 59.95 with z still exactly -20, so the push is along -x only.
        Host.Frames(10);
        Assert.Equal(new[] { "A(Clone)" }, Spawned().Select(r => r.name));
        Host.Frames(10);
        Assert.Equal(new[] { "A(Clone)", "B(Clone)" }, Spawned().Select(r => r.name));
        Host.Frames(40);
        Assert.Equal(new[] { "A(Clone)", "B(Clone)", "C(Clone)" }, Spawned().Select(r => r.name));
        Assert.All(Spawned(), r => Assert.True(r.transform.position.x < 59.95f && r.transform.position.z == -20));
    }

    [Fact]
    public void Job19_LaserShuttlesAndShocksAPlayerInside()
    {
        Play.Run();
        LaserField laser = Play.All<LaserField>()[0];
        // FarthestX's result for the laser over 300 frames must lie between -8.6 and -8, and the
        // laser must end more than 1 unit below it on x.
        float farthest = Play.FarthestX(laser.transform, 300);
        Assert.InRange(farthest, -8.6f, -8f);
        Assert.True(laser.transform.position.x < farthest - 1);

        GameObject player = Play.Hero();
        // The player is pinned to the laser's position on each of 80 frames, and must lose 200 of
        // its 600 health, with the Shock sound written.
        string said = Play.Output(() =>
        {
            for (int i = 0; i < 80; i++)
            {
                player.transform.position = laser.transform.position;
                Host.Frame();
            }
        });
        Assert.Equal(400f, player.GetComponent<PlayerHealth>().currentHealth);
        Assert.Contains("Shock", said);
    }

    [Fact]
    public void Job20_ABulletDamagesOnceAndGoesAfterTwoSeconds()
    {
        List<BulletScript> bullets = new List<BulletScript>();
        // There are two bullets, at (0, 1, 0) and (30, 0, 0), each with its trigger sphere passed
        // in as triggerDetection. The player comes from (0, 1, 10) onto the first. That must take
        // 300 of its 600 health and leave both triggers disabled, including the untouched
        // bullet's; 100 frames later no BulletScript remains.
        Play.Run(() =>
        {
            foreach (Vector3 place in new[] { new Vector3(0, 1, 0), new Vector3(30, 0, 0) })
            {
                GameObject bullet = Scenes.Make("Bullet", place);
                SphereCollider trigger = bullet.AddComponent<SphereCollider>();
                trigger.isTrigger = true;
                Host.Set(bullet.AddComponent<BulletScript>(), "triggerDetection", trigger);
                bullets.Add(bullet.GetComponent<BulletScript>());
            }
        });
        GameObject player = Play.Hero();
        player.transform.position = new Vector3(0, 1, 10);
        Host.Frame();
        player.transform.position = new Vector3(0, 1, 0);
        Host.Frame();
        Assert.Equal(300f, player.GetComponent<PlayerHealth>().currentHealth);
        Assert.All(bullets, b => Assert.False(b.GetComponent<SphereCollider>().enabled));
        Host.Frames(100);
        Assert.Empty(Play.All<BulletScript>());
    }

    [Fact]
    public void Job21_WallsCrumbleOnceAndTheirBodiesGoAfterFourSeconds()
    {
        CrumbleWallParent wall = null;
        GameMasterObject gm = Play.Run(() =>
        {
            GameObject parent = Scenes.Make("Wall", new Vector3(40, 1, -20));
            // Three kinematic pieces sit left of, right of and above the wall's centre. The first
            // DestroyWalls frees them and pushes each away from the centre: the left piece toward
            // -x, the right toward +x and the top upward. The second call must leave those
            // velocities unchanged.
            foreach (Vector3 offset in new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) })
            {
                GameObject piece = Scenes.Make("Piece", parent.transform.position + offset, parent: parent.transform);
                Scenes.Box(piece, Vector3.one);
                piece.AddComponent<Rigidbody>().isKinematic = true;
            }
            wall = parent.AddComponent<CrumbleWallParent>();
        });
        Host.Frame();
        Rigidbody[] bodies = wall.GetComponentsInChildren<Rigidbody>();
        gm.DestroyWalls();
        Vector3[] pushed = bodies.Select(b => b.velocity).ToArray();
        gm.DestroyWalls();
        Assert.Equal(pushed, bodies.Select(b => b.velocity));
        Assert.All(bodies, b => Assert.False(b.isKinematic));
        Assert.True(pushed[0].x < 0 && pushed[1].x > 0 && pushed[2].y > 0);
        // After 210 frames every piece's Rigidbody reads as destroyed, while the wall still lists
        // its three child transforms.
        Host.Frames(210);
        Assert.All(bodies, b => Assert.True(b == null));
        Assert.Equal(3, wall.transform.childCount);
    }

    [Fact]
    public void Job22_EffectsFloatPulseAndFaceTheCamera()
    {
        List<FloatingSpinning> floaters = new List<FloatingSpinning>();
        ScalePulse pulse = null;
        FrontFacingBillboard sign = null;
        // Floaters at (50, 5, 0) use sine only, cosine only and both. After 100 frames, at t =
        // timeSinceLevelLoad, sine alone lifts y by sin t, cosine alone shifts x by cos t, and
        // both together trace a circle of radius 10. Vector3 == allows for float error.
        Play.Run(() =>
        {
            foreach ((bool sine, bool cos) in new[] { (true, false), (false, true), (true, true) })
            {
                FloatingSpinning floater = Scenes.Make("Floater", new Vector3(50, 5, 0)).AddComponent<FloatingSpinning>();
                floater.useSine = sine;
                floater.useCos = cos;
                floaters.Add(floater);
            }
            pulse = Scenes.Make("Pulse", Vector3.zero).AddComponent<ScalePulse>();
            sign = Scenes.Make("Sign", Vector3.zero).AddComponent<FrontFacingBillboard>();
        });
        List<float> sizes = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            sizes.Add(pulse.transform.localScale.x);
        }
        // The pulse's scale must have peaked between 2.9 and 3 and be between 1 and 1.2 on the
        // last frame.
        Assert.InRange(sizes.Max(), 2.9f, 3f);
        Assert.InRange(sizes.Last(), 1f, 1.2f);
        float t = Time.timeSinceLevelLoad;
        Assert.True(floaters[0].transform.position == new Vector3(50, 5 + Mathf.Sin(t), 0));
        Assert.True(floaters[1].transform.position == new Vector3(50 + Mathf.Cos(t), 5, 0));
        Assert.True(floaters[2].transform.position == new Vector3(50 + 10 * Mathf.Cos(t), 5 + 10 * Mathf.Sin(t), 0));
        // The billboard must face the same way as the main camera, not toward it.
        Assert.True(Vector3.Distance(sign.transform.forward, Camera.main.transform.forward) < 0.001f);
    }

    [Fact]
    public void Job23_SoundsPlayTheirClipOnlyWithAnAudioSource()
    {
        Play.Run();
        Host.Frame();
        // Clip 2 at volume 0.5 must print exactly one line naming GrabFlag. In the Quiet scene,
        // which holds only a HandlesPlayerSounds, the same call must print nothing.
        string said = Play.Output(() => HandlesPlayerSounds.Instance.PlaySpecificSound(2, 0.5f));
        Assert.Equal("[sound] GrabFlag at volume 0.5", said.Trim());

        Host.Scene("Quiet", () => Scenes.Make("Sounds", Vector3.zero).AddComponent<HandlesPlayerSounds>());
        Host.Run("Quiet");
        Assert.Empty(Play.Output(() => HandlesPlayerSounds.Instance.PlaySpecificSound(2, 0.5f)));
    }
}
