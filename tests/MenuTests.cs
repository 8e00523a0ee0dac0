/*
 * Boots offline with a guest named Alice and checks the main menu's screens: mode select and the
 * scene each mode loads, settings and what they save, statistics, the achievements list, credits
 * and links, the tutorial reset and the language label. Results come from the printed screen, Menu
 * text fields, GameData and the prefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The menu's screens.
public class MenuTests
{
    static void Boot() => Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay");

    [Fact]
    public void ModesLoadTheirScenes()
    {
        Play.Start();
        Boot();
        Play.Run("send Menu Show_Mode_Select", "send Menu Back_From_Mode_Select");
        Assert.Contains("\nmain_menu\n", Play.Screen());
        Assert.DoesNotContain("\nmode_select\n", Play.Screen());

        // Each mode gets its own fresh start so one scene load cannot affect the next.
        foreach ((string mode, string scene) in new[] { ("PlaySurvival", "Survival"), ("PlayVersus", "Versus"), ("PlayBottles", "Bottles"), ("PlayRagdolls", "Ragdoll") })
        {
            Play.Start();
            Boot();
            // Both versus scores are set to 4, so the sum stays 8 unless the mode resets them;
            // only PlayVersus brings it to 0.
            GameData.player1_versus_score = GameData.player2_versus_score = 4;
            Play.Run("send Menu Show_Mode_Select", "send Menu " + mode, "frames 2");
            Assert.StartsWith("scene: " + scene, Play.Screen());
            Assert.Equal(mode == "PlayVersus" ? 0 : 8, GameData.player1_versus_score + GameData.player2_versus_score);
            Assert.Equal(mode == "PlayBottles" ? "True" : "False", PlayerPrefs.GetString("LoadedBottlesSceneFromMenu"));
        }
    }

    [Fact]
    public void SettingsToggleBloodCycleAudioAndAreSavedOnLeaving()
    {
        Play.Start();
        Boot();
        Play.Run("send Menu Show_Settings", "send Menu ChangeBlood");
        // One ChangeBlood turns blood off and shows the label in the menu's starting language.
        Assert.Equal(("Disabled", "不显示"), (GameData.blood_settings, Play.Menu.blood_settings_value.text));

        string cycle = "";
        for (int i = 0; i < 4; i++)
        {
            Play.Run("send Menu ChangeMuted");
            cycle += GameData.audio_settings + " ";
        }
        // From Enabled, four presses cycle NoSounds, NoMusic, Disabled and back to Enabled.
        Assert.Equal("NoSounds NoMusic Disabled Enabled ", cycle);

        // A fifth press leaves NoSounds, and leaving settings writes both choices to the prefs.
        Play.Run("send Menu ChangeMuted", "send Menu Back_From_Settings");
        Assert.Equal(("Disabled", "NoSounds"), (PlayerPrefs.GetString("Blood"), PlayerPrefs.GetString("Audio")));
        Assert.Contains("\nmain_menu\n", Play.Screen());

        Menu before = Play.Menu;
        Play.Run("send Menu Show_Settings", "send Menu ChangeLanguage", "frames 2");
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
        // Changing the language stores it and rebuilds the menu within two frames, so Play.Menu
        // finds a new component.
        Assert.NotSame(before, Play.Menu);
    }

    [Fact]
    public void StatisticsShowTheGameData()
    {
        Play.Start();
        Boot();
        (GameData.level, GameData.high_score, GameData.high_wave, GameData.shots_made) = (3, 1500, 12, 80);
        (GameData.innocents_died, GameData.deaths, GameData.kills) = (2, 9, 41);
        Play.Run("send Menu Show_Statistics");
        string screen = Play.Screen();
        // The screen lists the values in its own order, deaths before shots, not the order they
        // were set in.
        Assert.Contains("level: 3\nscore: 1500\nwave: 12\ndeaths: 9\nshots: 80\ninnocents: 2\nkills: 41", screen);
        Assert.DoesNotContain("\nmain_menu\n", screen);

        Play.Run("send Menu Back_From_Statistics");
        Assert.Contains("\nmain_menu\n", Play.Screen());
    }

    [Fact]
    public void AchievementsListFortyOneRowsWithTheLockedOnesMarked()
    {
        Play.Start();
        Boot();
        GameData.UnlockAchievement(1);
        Play.Run("send Menu Show_Achievements");

        string[] rows = Play.Menu.achievementsStatusText.text.Split('\n');
        // 41 rows each end in a newline, giving 42 pieces; row 1, the unlocked one, is empty, as
        // is the final piece, leaving 40 locked rows.
        Assert.Equal(42, rows.Length);
        Assert.Equal(new[] { "锁定", "", "锁定" }, rows.Take(3));
        Assert.Equal(40, rows.Count(row => row == "锁定"));
    }

    [Fact]
    public void CreditsLinksAndQuit()
    {
        Play.Start();
        Boot();
        Play.Run("send Menu Show_Credits");
        Assert.Contains("\ncredits\n", Play.Screen());
        Play.Run("send Menu Back_From_Credits");
        Assert.DoesNotContain("\ncredits\n", Play.Screen());

        string output = Play.Run("send Menu ShowPolicy", "send Menu OpenSequel", "send Menu OpenDEULTwitter", "send Menu OpenLanvalorGamesTwitter");
        // Each link prints one open URL line, four in all.
        Assert.Equal(4, output.Split('\n').Count(line => line.StartsWith("open URL: http")));

        // Escape in the menu quits after one frame.
        Play.Run("key Escape", "frames 1");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void ResetTutorialsClearsTheTutorialFlags()
    {
        Play.Start();
        Boot();
        (GameData.m_TutorialShown, GameData.m_ragdoll_explanation, GameData.m_versus_explanation) = ("True", 1, 1);
        // Back_From_Settings first saves the set flags to the prefs, so the reset is seen to clear
        // both GameData and the stored values.
        Play.Run("send Menu Back_From_Settings", "send Menu ResetTutorials");

        Assert.Equal(("False", 0, 0), (GameData.m_TutorialShown, GameData.m_ragdoll_explanation, GameData.m_versus_explanation));
        Assert.Equal(("False", 0, 0), (PlayerPrefs.GetString("TutorialShown"), PlayerPrefs.GetInt("ragdoll_explanation"), PlayerPrefs.GetInt("versus_explanation")));
    }

    [Fact]
    public void SettingsShowTheRussianLabelOnARussianSystem()
    {
        Play.Start();
        // Set before the boot, so the menu starts on a Russian system.
        Play.Run("language Russian");
        Boot();
        Play.Run("send Menu Show_Settings");
        Assert.Equal("РУССКИЙ", Play.Menu.language_settings_value.text);
    }
}
