/*
 * Drives the menu through Play as a player would, each test from a fresh prefs folder, and checks
 * boot, guest and registered accounts, logging in and out, the player screen, errors, the saving
 * overlay and the message of the day. Results are read from the printed screen, the Menu text
 * fields, the prefs and the backend's JSON file in Play.Folder, while "offline", "online" and
 * "frames N" switch the network and let timed work run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Boot, accounts, the player screen, the error message, the overlay, the message of the day.
public class AccountTests
{
    [Fact]
    public void FirstRunBootsIntoTheMenuOnTheGuestPanel()
    {
        Play.Start();
        // Boot takes these 200 frames; with no stored nickname the menu opens on the guest panel
        // rather than the main menu.
        Play.Run("frames 200");

        string screen = Play.Screen();
        Assert.StartsWith("scene: Menu", screen);
        Assert.Contains("\nguest_panel\n", screen);
        Assert.DoesNotContain("\nmain_menu\n", screen);
    }

    [Fact]
    public void OfflineStartShowsNotConnectedPlaysLocallyAndRefusesWhatNeedsTheNetwork()
    {
        Play.Start();
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay");

        string screen = Play.Screen();
        Assert.Contains("\ndevice_not_connected\n", screen);
        Assert.Contains("corner_player_nickname: Alice", screen);
        // Offline the guest plays only locally, so no backend file is written in the data folder.
        Assert.False(File.Exists(Path.Combine(Play.Folder, "chilliconnect.json")));

        // The policy is agreed first so that Register gets past the policy check, which
        // RegistrationErrorsComeInOrder shows comes before every other check, and reaches the
        // network error.
        Play.Run("send Menu TogglePolicy", "send Menu Register");
        Assert.StartsWith("Your device is not connected to the internet.", Play.Menu.error_message_text.text);
        Play.Run("send Menu LogIn");
        Assert.StartsWith("您的设备没有连接到互联网", Play.Menu.error_message_text.text);
        Play.Run("send Menu Show_Leaderboards");
        Assert.Equal("排行榜目前不可用。", Play.Menu.error_message_text.text);

        // The ping check repeats every 60 s.
        Play.Run("online", "frames 3600");
        screen = Play.Screen();
        Assert.Contains("\ndevice_connected\n", screen);
        Assert.DoesNotContain("device_not_connected", screen);
    }

    [Fact]
    public void LaterStartsCreateTheAccountOfAStoredNameThenLogInWithTheStoredId()
    {
        Play.Start();
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay");
        string folder = Play.Folder;

        // The first start was offline, so Alice is only a stored nickname; restarting with the
        // same folder keeps the prefs and backend file, and now online the name becomes an account
        // within 210 frames, its id saved as CCId.
        Play.Start(folder);
        Play.Run("frames 210");
        Assert.Contains("\"UserName\":\"Alice\"", Play.Backend());
        string id = PlayerPrefs.GetString("CCId");

        // A third start finds the stored id and logs in with it instead of creating another
        // account, as the printed log shows.
        Play.Start(folder);
        string output = Play.Run("frames 210");
        Assert.Contains("Current ChilliConnectID: " + id, output);
        Assert.Contains("Player details downloaded successfully!", output);
    }

    [Fact]
    public void GuestAccountIsCreatedNamedAndShownInTheCorner()
    {
        Play.Start();
        Play.Run("frames 200", "type guest_player_nickname Alice", "send Menu Okay", "frames 10");

        string screen = Play.Screen();
        Assert.Contains("corner_player_nickname: Alice", screen);
        // Once named, the heroiclabs_panel is gone, the corner shows the nickname and the backend
        // holds the UserName.
        Assert.DoesNotContain("heroiclabs_panel", screen);
        Assert.Contains("\"UserName\":\"Alice\"", Play.Backend());
    }

    [Fact]
    public void GuestNicknameMustBeLongEnoughAndNotTaken()
    {
        Play.Start();
        // A two-letter nickname is refused as badly formatted, and nothing reaches the prefs.
        Play.Run("frames 200", "type guest_player_nickname Al", "send Menu Okay");
        Assert.StartsWith("提供的字段格式不正确", Play.Menu.error_message_text.text);
        Assert.False(PlayerPrefs.HasKey("UserName"));

        // The error panel is closed first; then Alice is created and logged out, and a second
        // guest asking for Alice is refused as taken, leaving the corner nickname empty.
        Play.Run("send Menu CloseErrorMessage", "type guest_player_nickname Alice", "send Menu Okay", "frames 10",
            "send Menu LogOut", "send Menu ShowGuestPanel", "type guest_player_nickname Alice", "send Menu Okay", "frames 10");
        Assert.Equal("The supplied UserName has already been taken by another player.", Play.Menu.error_message_text.text);
        Assert.Equal("", Play.Menu.corner_player_nickname.text);
    }

    [Fact]
    public void RegistrationStoresTheDetails()
    {
        Play.Start();
        Play.Run("frames 200", "send Menu TogglePolicy");
        Play.Run(Play.Registration("Alice_Smith", "Alice", "alice@example.com", "secret1"));

        // The form's name becomes DisplayName and its nickname UserName:
        // Registration("Alice_Smith", "Alice", ...) stores UserName Alice and DisplayName
        // Alice_Smith.
        Assert.Equal(("Alice", "Alice_Smith", "alice@example.com"), (PlayerPrefs.GetString("UserName"), PlayerPrefs.GetString("DisplayName"), PlayerPrefs.GetString("Email")));
        Assert.Contains("corner_player_nickname: Alice", Play.Screen());
        Assert.Contains("\"DisplayName\":\"Alice_Smith\"", Play.Backend());
    }

    [Fact]
    public void RegistrationErrorsComeInOrder()
    {
        Play.Start();
        // Without the policy toggle, Register stops at the policy message before looking at any
        // field.
        Play.Run("frames 200", "send Menu Register");
        Assert.Equal("Please read and agree to the privacy policy before registering", Play.Menu.error_message_text.text);

        Play.Run("send Menu TogglePolicy");
        Play.Run(Play.Registration("Bo", "Bob", "bob@example.com", "secret1"));
        // "Bo" is too short a name; the next attempt fixes the name but gives a malformed email,
        // and both yield the same format error.
        Assert.StartsWith("One or more of the provided fields were not correctly formatted.", Play.Menu.error_message_text.text);
        // The message is cleared between attempts so the next StartsWith cannot pass on leftover
        // text.
        Play.Menu.error_message_text.text = "";
        Play.Run(Play.Registration("Bob_Brown", "Bob", "not-an-address", "secret1"));
        Assert.StartsWith("One or more of the provided fields were not correctly formatted.", Play.Menu.error_message_text.text);

        // Bob_Brown is registered and logged out, so the next two attempts collide first on the
        // nickname Bob, then on the email alone.
        Play.Run(Play.Registration("Bob_Brown", "Bob", "bob@example.com", "secret1"));
        Play.Run("send Menu LogOut");
        Play.Run(Play.Registration("Rob_Roy", "Bob", "rob@example.com", "secret2"));
        Assert.Equal("The supplied UserName has already been taken by another player.", Play.Menu.error_message_text.text);
        Play.Run(Play.Registration("Rob_Roy", "Rob", "bob@example.com", "secret2"));
        Assert.Equal("The supplied Email address has already been taken by another player.", Play.Menu.error_message_text.text);
        // LogOut removed the stored Email and neither failed registration stored one.
        Assert.False(PlayerPrefs.HasKey("Email"));
    }

    [Fact]
    public void LogInByEmailTakesTheAccountWithItsDetailsAndCloudData()
    {
        Play.Start();
        Play.Run("frames 200", "send Menu TogglePolicy");
        Play.Run(Play.Registration("Alice_Smith", "Alice", "alice@example.com", "secret1"));
        string id = PlayerPrefs.GetString("CCId");
        // The upload leaves a cloud copy with kills 7 on this account for the later log in to
        // bring back.
        Play.Run("set GameData kills 7", "send Menu Back_From_Settings", "send GameData SetPlayerData", "frames 3", "send Menu LogOut");

        Play.Run("type login_player_email alice@example.com", "type login_player_password secret2", "send Menu LogIn", "frames 5");
        Assert.Equal("Email and password combination was not found.", Play.Menu.error_message_text.text);

        Play.Run("send Menu CloseErrorMessage", "type login_player_email alice@example.com", "type login_player_password secret1", "send Menu LogIn", "frames 5");
        // Logging in by email restores the same CCId, the account's nickname and email, and its
        // cloud data, so kills is 7 again.
        Assert.Equal((id, "Alice", "alice@example.com"), (PlayerPrefs.GetString("CCId"), PlayerPrefs.GetString("UserName"), PlayerPrefs.GetString("Email")));
        Assert.Equal(7, GameData.kills);
        Assert.Contains("corner_player_nickname: Alice", Play.Screen());
    }

    [Fact]
    public void PlayerScreenShowsARegisteredPlayerAndLogOutClearsEverything()
    {
        Play.Start();
        Play.Run("frames 200", "send Menu TogglePolicy");
        Play.Run(Play.Registration("Alice_Smith", "Alice", "alice@example.com", "secret1"));

        Play.Run("send Menu OpenPlayerScreen");
        string screen = Play.Screen();
        Assert.Contains("player_information_name: Alice_Smith\nplayer_information_nickname: Alice\nplayer_information_email: alice@example.com", screen);
        Assert.DoesNotContain("corner_player_nickname", screen);
        Play.Run("send Menu ClosePlayerScreen");
        Assert.Contains("corner_player_nickname: Alice", Play.Screen());

        // LogOut from the open player screen deletes the three account prefs and shows the login
        // panel.
        Play.Run("send Menu OpenPlayerScreen", "send Menu LogOut");
        Assert.False(PlayerPrefs.HasKey("CCId") || PlayerPrefs.HasKey("UserName") || PlayerPrefs.HasKey("Email"));
        Assert.Contains("\nlogin_panel\n", Play.Screen());
    }

    [Fact]
    public void ClosingAnErrorReturnsToTheGuestPanelOnlyWithoutANickname()
    {
        Play.Start();
        // ShowErrorMessage takes the rest of the command as its text.
        Play.Run("offline", "frames 200", "send Menu ShowErrorMessage Something went wrong");
        Assert.Contains("error_message_text: Something went wrong", Play.Screen());

        Play.Run("send Menu CloseErrorMessage");
        string screen = Play.Screen();
        Assert.DoesNotContain("error_message_panel", screen);
        Assert.Contains("\nguest_panel\n", screen);

        // With a nickname set, closing an error no longer reopens the guest panel.
        Play.Run("type guest_player_nickname Alice", "send Menu Okay", "send Menu ShowErrorMessage Oops", "send Menu CloseErrorMessage");
        Assert.DoesNotContain("guest_panel", Play.Screen());
    }

    [Fact]
    public void SavingOverlayShowsItsLabelAndHoldsModesAndQuit()
    {
        Play.Start();
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay", "send Menu ShowSavingLoadingState SAVING");
        string screen = Play.Screen();
        Assert.Contains("\nwait_screen\nsaving_text\n", screen);
        Assert.Contains("saving_loading_state: SAVING", screen);

        // While the wait screen shows, starting a mode or quitting does nothing, even given two
        // frames to act.
        Play.Run("send Menu PlaySurvival", "send Menu Quit", "frames 2");
        Assert.StartsWith("scene: Menu", Play.Screen());
        Assert.False(Application.hasQuit);

        Play.Run("send Menu HideSavingLoadingState", "send Menu PlaySurvival", "frames 2");
        Assert.StartsWith("scene: Survival", Play.Screen());
    }

    [Fact]
    public void MessageOfTheDayShowsInTheMenuLanguageUntilClosed()
    {
        Play.Start();
        Play.Run("offline", "frames 200", "type guest_player_nickname Alice", "send Menu Okay", "frames 1");
        Assert.Contains("\nmessage_of_the_day_button\n", Play.Screen());

        Play.Run("send Menu ShowMessageOfTheDay");
        Assert.Contains("message_of_the_day_text: Howdy, partner!", Play.Screen());
        Play.Run("send Menu CloseMessageOfTheDay", "frames 1");
        Assert.DoesNotContain("message_of_the_day", Play.Screen());

        // Two language changes and three frames to rebuild the menu make the message come in
        // Russian.
        Play.Run("send Menu ChangeLanguage", "send Menu ChangeLanguage", "frames 3", "send Menu ShowMessageOfTheDay");
        Assert.Contains("message_of_the_day_text: Привет, ковбой!", Play.Screen());
    }
}
