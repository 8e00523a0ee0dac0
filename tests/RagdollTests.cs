/*
 * Starts a ragdoll fight from the menu and checks mouse control, hits, the end of a round and the
 * restart and quit commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The ragdoll fight.
public class RagdollTests
{
    static Vector3 At(string part) => GameObject.Find(part).transform.position;

    static float Apart(string a, string b) => Vector2.Distance(At(a), At(b));

    [Fact]
    public void FiguresFightUntilOneGoesLimpAndTheCrowdAnswers()
    {
        Play.Start();
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay", "send Menu PlayRagdolls", "frames 2");
        float apart = Apart("ArmL2", "Tors1");
        float head = At("Head1").y;
        // Dragging with the mouse at (-3, 4) pulls ArmL2 toward Tors1 and lifts Head1.
        Play.Run("mouse -3 4", "press", "frames 10", "release");
        Assert.True(Apart("ArmL2", "Tors1") < apart);
        Assert.True(At("Head1").y > head);

        string output = Play.Run("collide ArmL2 Tors1", "collide ArmL2 Head1", "frames 1");
        // Two hits leave the Player at health 1 without sound; the third makes the Player go limp
        // with hinges off while the Enemy keeps its.
        Assert.Equal(1, Play.Get<RagdollFight>("Player").health);
        Assert.DoesNotContain("sound:", output);

        output = Play.Run("collide ArmR2 Tors1", "frames 1");
        Assert.Equal("sound: GirlGasp\nsound: Boo\n", output);
        Assert.Contains("\nResultCanvas\n", Play.Screen());
        Assert.All(Play.Get<RagdollFight>("Player").GetComponentsInChildren<HingeJoint2D>(), hinge => Assert.False(hinge.enabled));
        Assert.True(Play.Get<RagdollFight>("Enemy").GetComponentsInChildren<HingeJoint2D>().All(hinge => hinge.enabled));

        // Three hits of LegL1 on Tors2 make the crowd cheer.
        Assert.Contains("sound: Cheer", Play.Run("collide LegL1 Tors2", "collide LegL1 Tors2", "collide LegL1 Tors2", "frames 1"));

        Play.Run("send Player playagain", "frames 2");
        // playagain restores health to 3.
        Assert.Equal(3, Play.Get<RagdollFight>("Player").health);
        Play.Run("send Player quit", "frames 2");
        Assert.StartsWith("scene: Menu", Play.Screen());
    }
}
