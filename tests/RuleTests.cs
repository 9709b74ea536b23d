using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void HeroAndJumpFollowThePlayerAndTheSpawnPoint()
    {
        GameMasterObject gm = Play.Run();
        Host.Press("Jump");
        Host.Frame();
        // With no hero spawned, a jump press must not create one.
        Assert.True(GameMasterObject.playerUse == null);

        GameObject player = Play.Hero();
        player.transform.position = new Vector3(0, 1, 10);
        Host.Frame();
        Host.Press("Hero");
        Host.Frame();
        Assert.True(player != null && !gm.heroSelectPanel.activeSelf);

        // The hero press removes the hero and reopens the selection panel only at the spawn point.
        player.transform.position = gm.playerSpawnPoint.position;
        Host.Frame();
        Host.Press("Hero");
        Host.Frame();
        Assert.True(player == null && GameMasterObject.playerUse == null);
        Assert.True(gm.heroSelectPanel.activeSelf);
    }

    [Fact]
    public void NoPickupWithinASecondOfADrop()
    {
        Play.Run();
        GameObject player = Play.HeroWithFlag(out CaptureObject flag);
        player.GetComponent<HandleFlags>().TossFlag(0);
        // Each round waits 30 frames, steps away, then returns to just in front of the flag. After
        // 30 frames the flag stays loose; after 60 it is carried.
        foreach (bool held in new[] { false, true })
        {
            Host.Frames(30);
            player.transform.position = new Vector3(0, 1, 20);
            Host.Frame();
            player.transform.position = flag.transform.position + new Vector3(0, 0, -1.1f);
            Host.Frame();
            Assert.Equal(held, flag.transform.parent == player.transform);
        }
    }

    [Fact]
    public void AWallHidesThePlayerAndTurnsAPatrol()
    {
        Play.Run(() => Scenes.Box(Scenes.Make("Wall", new Vector3(18, 1, -10)), new Vector3(1, 2, 6)));
        FollowPlayer enemy = Play.All<FollowPlayer>()[0];
        GameObject player = Play.Hero();
        // The hero stands at x 21, beyond the wall at x 18. The enemy must not see it and must
        // stay below x 16.5 for 100 frames.
        player.transform.position = new Vector3(21, 1, -10);
        float farthest = Play.FarthestX(enemy.transform, 100);
        Assert.False(enemy.playerIsVisible);
        Assert.True(farthest < 16.5f);
    }
}
