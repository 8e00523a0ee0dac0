/*
 * Checks leaderboard screens, cloud saves and score posting, mostly by booting a guest named Alice
 * and reading Menu texts, GameData and the backend's JSON file. Where other players or another
 * device are needed, a second ChilliConnectSdk is driven directly, so the game next meets records
 * it did not write.
 */
using System.Linq;
using ChilliConnect;
using SdkCore;
using UnityEngine;
using Xunit;

// Leaderboards, cloud save and score submission.
public class BackendTests
{
    static void GuestAlice() => Play.Run("frames 200", "type guest_player_nickname Alice", "send Menu Okay", "frames 10");

    // Logs the backend into this device's account, as another device of the same player would.
    static ChilliConnectSdk Account()
    {
        ChilliConnectSdk sdk = new ChilliConnectSdk("", false);
        // It uses the CCId and CCSecret the game stored when the guest account was made, so it
        // reaches the same player's records.
        sdk.PlayerAccounts.LogInUsingChilliConnect(new LogInUsingChilliConnectRequestDesc(PlayerPrefs.GetString("CCId"), PlayerPrefs.GetString("CCSecret")), (request, response) => { }, null);
        return sdk;
    }

    [Fact]
    public void LeaderboardsShowTwoPagesBestFirstAndThePlayersOwnRank()
    {
        Play.Start();
        ChilliConnectSdk others = new ChilliConnectSdk("", false);
        // Builds 25 other players with HighScore 10, 20 … 250 and MaxWave 1 … 25; each creation
        // callback logs the shared sdk into the new player, which the following calls rely on to
        // post under that player.
        for (int i = 1; i <= 25; i++)
        {
            others.PlayerAccounts.CreatePlayer(new CreatePlayerRequestDesc(), (request, player) =>
                others.PlayerAccounts.LogInUsingChilliConnect(new LogInUsingChilliConnectRequestDesc(player.ChilliConnectId, player.ChilliConnectSecret), (q, r) => { }, null), null);
            // The last and best player gets no UserName, so it is listed under the Player_ name
            // the later pattern checks.
            if (i < 25)
                others.PlayerAccounts.SetPlayerDetails(new SetPlayerDetailsRequestDesc { UserName = "Rider" + i }, (q, r) => { }, null);
            others.Leaderboards.AddScore(new AddScoreRequestDesc(i * 10, "HighScore"), (q, r) => { }, null);
            others.Leaderboards.AddScore(new AddScoreRequestDesc(i, "MaxWave"), (q, r) => { }, null);
        }
        GuestAlice();
        Play.Run("set GameData high_score 125", "set GameData high_wave 30", "set GameData max_bottles 7",
            "send GameData LeaderboardsHighScore", "send GameData LeaderboardsMaxWave", "send GameData LeaderboardsBottles", "frames 2",
            "send Menu Show_Statistics", "send Menu Show_Leaderboards", "frames 5");

        string[] names = Play.Menu.leaderboards_Hi_Scores_Names.text.Split('\n');
        // 26 names, 25 others plus Alice, each ending in a newline, split into 27 pieces.
        Assert.Equal(27, names.Length);
        Assert.Matches("^Player_[0-9a-f]{6}$", names[0]);
        Assert.Equal(new[] { "Rider24", "Rider23" }, names.Skip(1).Take(2));
        Assert.Equal("250\n240\n230", string.Join("\n", Play.Menu.leaderboards_Hi_Scores_Scores.text.Split('\n').Take(3)));
        // Alice's 125 is beaten by the 13 scores 130 … 250, so her rank is 14.
        Assert.Equal(("14", "Alice", "125"), (Play.Menu.leaderboards_Hi_Scores_Player_Pos.text, Play.Menu.leaderboards_Hi_Scores_Player_Name.text, Play.Menu.leaderboards_Hi_Scores_Player_Score.text));
        // Her wave 30 tops the others' best of 25, and on Bottles she is the only entry, so both
        // ranks are 1.
        Assert.Equal(("Alice", "1", "Alice", "30"), (Play.Menu.leaderboards_Top_Waves_Names.text.Split('\n')[0], Play.Menu.leaderboards_Top_Waves_Player_Pos.text, Play.Menu.leaderboards_Top_Waves_Player_Name.text, Play.Menu.leaderboards_Top_Waves_Player_Score.text));
        Assert.Equal(("Alice\n", "1", "7"), (Play.Menu.leaderboards_Bottles_Names.text, Play.Menu.leaderboards_Bottles_Player_Pos.text, Play.Menu.leaderboards_Bottles_Player_Score.text));
        Assert.Contains("\nleaderboards\n", Play.Screen());

        Play.Run("send Menu Back_From_Leaderboards");
        Assert.Contains("\nstatistics\n", Play.Screen());
        Assert.DoesNotContain("\nleaderboards\n", Play.Screen());
    }

    [Fact]
    public void CloudSaveUploadsThePrefsAndTheNewerDataIdWins()
    {
        Play.Start();
        GuestAlice();
        GameData.UnlockAchievement(2);
        // Back_From_Settings is sent before SetPlayerData so the prefs hold kills 7 when they are
        // uploaded.
        Play.Run("set GameData kills 7", "send Menu Back_From_Settings", "send GameData SetPlayerData", "frames 3");
        Assert.Contains("\"Kills\":7", Play.Backend());

        // Fetching back keeps the local kills 9, since the cloud copy does not count as newer.
        Play.Run("set GameData kills 9", "send Menu Back_From_Settings", "send GameData GetPlayerData", "frames 3");
        Assert.Equal(9, GameData.kills);

        // Lowering the local DataID to 1 makes the cloud copy newer, so the next fetch brings back
        // kills 7, writes it to the prefs and restores achievement 2.
        PlayerPrefs.SetInt("DataID", 1);
        PlayerPrefs.SetInt("AchievementProgress_2", 0);
        Play.Run("send GameData GetPlayerData", "frames 3");
        Assert.Equal((7, 7, 1), (GameData.kills, PlayerPrefs.GetInt("Kills"), GameData.achievements_progress[2]));
    }

    [Fact]
    public void DownloadTakesAchievementsOnlyWithTheLastSlotAndAnEmptyRecordChangesNothing()
    {
        Play.Start();
        GuestAlice();
        // The record has kills and achievement slot 0 but not the last slot, so the fetch takes
        // kills 3 and leaves slot 0 at 0.
        MultiTypeDictionary record = new MultiTypeDictionaryBuilder().Add("DataID", 5).Add("Kills", 3).Add("AchievementProgress_0", 1).Build();
        Account().CloudData.SetPlayerData(new SetPlayerDataRequestDesc("PlayerData", record), (q, r) => { }, null);

        Play.Run("send GameData GetPlayerData", "frames 3");
        Assert.Equal((3, 0), (GameData.kills, GameData.achievements_progress[0]));

        // With the cloud record deleted, fetching finds nothing and the local kills 4 stays.
        Play.Run("send GameData DeletePlayerData", "frames 3", "set GameData kills 4", "send GameData GetPlayerData", "frames 3");
        Assert.Equal(4, GameData.kills);
        Assert.DoesNotContain("PlayerData", Play.Backend());
    }

    [Fact]
    public void ScoresGoToTheirBoardsExceptZero()
    {
        Play.Start();
        GuestAlice();
        // A high wave of 0 is not posted, so only HighScore and Bottles appear in the Scores
        // record.
        Play.Run("set GameData high_score 120", "set GameData high_wave 0", "set GameData max_bottles 6",
            "send GameData LeaderboardsHighScore", "send GameData LeaderboardsMaxWave", "send GameData LeaderboardsBottles", "frames 3");

        Assert.Contains("\"Scores\":{\"HighScore\":120,\"Bottles\":6}", Play.Backend());
    }
}
