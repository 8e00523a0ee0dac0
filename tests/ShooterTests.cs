/*
 * Plays the shooting modes from the menu and checks drawing, firing, misfires, refire timing,
 * input rules, losing the gun, death, the window-shot achievement and hitting the bird. Enter
 * boots offline, picks a mode, waits 70 frames so the enemy has decided, or only 2, and aims the
 * mouse at (5, 1.5). Printed sound: lines and objects found by name show what happened.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The shooter and the bird.
public class ShooterTests
{
    static Player Player => Play.Get<Player>("Player");

    // Boots and enters the mode; with wait, the enemy has decided before the player draws.
    static void Enter(string mode, bool wait = true) =>
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay", "send Menu " + mode, wait ? "frames 70" : "frames 2", "mouse 5 1.5");

    static int Count(string output, string line) => output.Split('\n').Count(l => l == line);

    [Fact]
    public void DrawThenFirstShotFiresBulletAndShellOnceTheEnemyHasDecided()
    {
        Play.Start();
        Enter("PlaySurvival");
        // Ten frames after the press the gun is still being drawn, so there is no bullet yet; the
        // shot comes within the next ten.
        string output = Play.Run("press", "frames 10");
        Assert.Null(GameObject.Find("Bullet(Clone)"));

        output += Play.Run("frames 10");
        Assert.Equal(1, Count(output, "sound: Shot"));
        Assert.Equal(1, GameData.shots_made);
        // The bullet leaves at 20 units a second along x, checked to three decimals.
        Assert.Equal(20f, Play.Get<Rigidbody2D>("Bullet(Clone)").velocity.x, 3);
        Assert.True(Player.Muzzle.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Muzzle"));
        Assert.NotNull(GameObject.Find("Shell(Clone)"));
        Assert.False(Play.Get<UnityEngine.UI.Text>("EARLY").enabled);

        // Seventy more frames remove the shell again.
        Play.Run("frames 70");
        Assert.Null(GameObject.Find("Shell(Clone)"));
    }

    [Fact]
    public void SurvivalShotBeforeTheEnemyDecidesMisfiresAndLaterClicksOnlyReAim()
    {
        Play.Start();
        Enter("PlaySurvival", false);
        // Pressing 2 frames in, before the enemy decides, misfires and lights the EARLY text
        // without a bullet.
        string output = Play.Run("press", "frames 20");
        Assert.Equal(1, Count(output, "sound: Misfire"));
        Assert.True(Play.Get<UnityEngine.UI.Text>("EARLY").enabled);
        Assert.Null(GameObject.Find("Bullet(Clone)"));

        // A later click only turns the shoulder to the new aim, 90 degrees for (0, 5), with no
        // second misfire and no shot counted.
        output = Play.Run("mouse 0 5", "press", "frames 1");
        Assert.Equal(1, Count(output, "sound: Misfire"));
        Assert.Equal(90f, Player.Shoulder.transform.eulerAngles.z, 3);
        Assert.Equal(0, GameData.shots_made);
    }

    [Fact]
    public void VersusAndBottlesFireWithoutWaitingForTheEnemy()
    {
        foreach (string mode in new[] { "PlayVersus", "PlayBottles" })
        {
            Play.Start();
            Enter(mode, false);
            // These modes shoot even though only 2 frames passed.
            Assert.Equal(1, Count(Play.Run("press", "frames 20"), "sound: Shot"));
        }
    }

    [Fact]
    public void ClicksOverTheUiAreIgnoredAndATouchDrawsOnAPhone()
    {
        Play.Start();
        Enter("PlaySurvival");
        Assert.DoesNotContain("sound:", Play.Run("overui true", "press", "frames 20"));

        Play.Run("overui false", "platform Android");
        // On Android a mouse press is ignored and a touch at the aim point draws and fires.
        Assert.DoesNotContain("sound:", Play.Run("press", "frames 20"));
        Assert.Equal(1, Count(Play.Run("touch 5 1.5", "frames 20"), "sound: Shot"));
    }

    [Fact]
    public void RefireWaitsForTheFireRateAndStopsWhileTheRestartNotificationShows()
    {
        Play.Start();
        Enter("PlaySurvival");
        Play.Run("press", "frames 20");
        // A press one frame after the first shot is too soon; after 30 more frames the fire rate
        // allows a second, so two shots are counted.
        Assert.Equal(0, Count(Play.Run("press", "frames 1"), "sound: Shot"));
        Assert.Equal(1, Count(Play.Run("frames 30", "press", "frames 1"), "sound: Shot"));
        Assert.Equal(2, GameData.shots_made);

        // Once restartNotification is active no shot fires, even after 40 frames.
        Assert.Equal(0, Count(Play.Run("activate restartNotification true", "frames 40", "press", "frames 1"), "sound: Shot"));
    }

    [Fact]
    public void RefireInBottlesStopsAfterALostGunEvenWithCollidedBullets()
    {
        Play.Start();
        Enter("PlayBottles");
        Play.Run("press", "frames 20");
        Assert.Equal(1, Count(Play.Run("frames 40", "press", "frames 1"), "sound: Shot"));

        Play.Run("set Rules BulletsCollideHappened true", "send Player LoseGun");
        // After LoseGun no refire happens in Bottles, even with BulletsCollideHappened set.
        Assert.Equal(0, Count(Play.Run("frames 40", "press", "frames 1"), "sound: Shot"));
    }

    [Fact]
    public void LosingTheGunDropsThePistolAndCostsFameOnce()
    {
        Play.Start();
        Enter("PlaySurvival");
        // LoseGun is sent twice to show the second call changes nothing.
        Play.Run("send Player LoseGun", "send Player LoseGun");

        GameObject pistol = GameObject.Find("Arm(Clone)");
        Assert.Equal(("P_Pistol", "Pistol", false, false), (pistol.tag, pistol.GetComponent<SpriteRenderer>().sprite.name, pistol.GetComponent<Rigidbody2D>().isKinematic, pistol.GetComponent<HingeJoint2D>().enabled));
        Assert.False(pistol.GetComponentsInChildren<Transform>().Single(t => t.name == "Muzzle").gameObject.activeSelf);
        Assert.Equal("Unarmed", Player.Arm.GetComponent<SpriteRenderer>().sprite.name);
        // Only one dropped pistol exists and fame fell by 50 just once.
        Assert.Single(Resources.FindObjectsOfTypeAll<Transform>(), t => t.name == "Arm(Clone)");
        Assert.Equal(-50, GameData.fame);
        Assert.True(Player.Rules.Fame.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LostFame"));
    }

    [Fact]
    public void DeathSendsTheEventFreesTheBodyAndKeepsTheBestWave()
    {
        Play.Start();
        Enter("PlaySurvival");
        (GameData.wave, GameData.high_wave) = (5, 2);
        // GoRagdoll twice sends the Game Over event once.
        string output = Play.Run("send Player GoRagdoll", "send Player GoRagdoll");

        Assert.Equal(1, output.Split('\n').Count(line => line.StartsWith("analytics: Game Over Death=") && line.EndsWith("died with score 0 at wave 5")));
        // Wave 5 beats the best wave of 2, so high_wave becomes 5.
        Assert.Equal(5, GameData.high_wave);
        Assert.True(Player.Dead);
        Assert.All(Player.Body.GetComponentsInChildren<Rigidbody2D>(), body => Assert.False(body.isKinematic));
    }

    [Fact]
    public void WindowShotUnlocksItsAchievementUnlessTheEnemyWasInnocent()
    {
        Play.Start();
        Enter("PlaySurvival");
        // With an innocent enemy the window shot earns nothing, even after the restart
        // notification appears and a frame passes.
        Play.Run("set Enemy Innocent true", "set Player windowShot true", "activate restartNotification true", "frames 1");
        Assert.Equal(0, GameData.achievements_progress[38]);

        Play.Run("set Enemy Innocent false", "frames 1");
        // Once the enemy is not innocent, the next frame unlocks achievement 38, stores it and
        // clears windowShot.
        Assert.Equal((1, 1), (GameData.achievements_progress[38], PlayerPrefs.GetInt("AchievementProgress_38")));
        Assert.False(Player.windowShot);
    }

    [Fact]
    public void BirdHitRewardsTheFirstHitAndKnocksTheBirdAlongEveryTime()
    {
        Play.Start();
        Enter("PlaySurvival");
        string output = Play.Run("press", "frames 20", "collide PTICA Bullet(Clone)");

        Assert.Equal(1, GameData.achievements_progress[45]);
        // The first hit unlocks achievement 45 and gives 200 experience and 250 fame.
        Assert.Equal((200f, 250), (GameData.experience, GameData.fame));
        Assert.Equal(1, Count(output, "sound: Chip"));
        Assert.True(Play.Get<Animator>("PTICA").GetBool("dead"));
        Rigidbody2D bird = Play.Get<Rigidbody2D>("PTICA");
        Assert.False(bird.isKinematic);
        Assert.Equal(10f, bird.velocity.x, 3);

        // The velocity is zeroed so the next check proves the second hit knocks the bird again,
        // while rewards and the sound are not repeated.
        bird.velocity = new Vector2(0, 0);
        output = Play.Run("collide PTICA Bullet(Clone)");
        Assert.Equal((200f, 250), (GameData.experience, GameData.fame));
        Assert.DoesNotContain("sound: Chip", output);
        Assert.Equal(10f, bird.velocity.x, 3);
    }
}
