/*
 * Connects the game to the ChilliConnect backend for anonymous and email accounts, player details,
 * a cloud copy of saved progress and three leaderboards, while tracking whether the device can
 * reach the internet. Start launches two coroutines. Initialise waits, pings once, asks the
 * LoadingScreen object to load level 1, waits for a Menu, then logs in with stored credentials or
 * creates an account. StartPingGlobal repeats a reachability check every 60 seconds and toggles
 * the menu's connection indicators. Every network coroutine first runs StartPing and stops if
 * GameData.device_connected is false, then sends one SDK request whose callbacks update
 * PlayerPrefs or the Menu, or start the next coroutine. State is shared through PlayerPrefs keys
 * such as CCId, CCSecret, UserName and DataID, through the static GameData flags, and through the
 * enabled flag of the GameData component.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ChilliConnect;

/// <summary>
/// Sits on a GameObject that also carries a GameData component, which Start looks up. The object
/// survives scene loads, so its coroutines, SDK and login state carry across levels.
/// </summary>
public class GameDataChilliConnect : MonoBehaviour
{
    /// <summary>
    /// Raised with the ChilliConnect id once the active test group is known after a login. The
    /// empty default handler lets it be invoked without a null check even when nobody has
    /// subscribed.
    /// </summary>
    public event Action<string> OnPlayerLoggedIn = (a) => { };
    /// <summary>
    /// Fallback test group name when the server reports none. SetPlayerData also reuses it as the
    /// default for the Account, CurrentAugment, CurrentItem and CurrentTrail keys, so those read
    /// Default when unset.
    /// </summary>
    const string DEFAULT_TEST_GROUP = "Default";
    /// <summary>
    /// Assigned from outside this class. Initialise waits until it is non-null before logging in,
    /// and the ping coroutines skip their indicator update while it is null.
    /// </summary>
    public Menu m_menu;

    /// <summary>
    /// Created in Start. CloudData, PlayerAccounts and Leaderboards below are taken from it, while
    /// login and LiveOps calls go through it directly.
    /// </summary>
    private ChilliConnect.ChilliConnectSdk m_chilliConnect;
    /// <summary>
    /// Id of the account last logged in through Login; OnActiveTestReturned passes it to
    /// OnPlayerLoggedIn.
    /// </summary>
    private string m_chilliConnectId;

    private ChilliConnect.CloudData m_cloudData;
    private ChilliConnect.PlayerAccounts m_playerAccounts;
    private ChilliConnect.Leaderboards m_leaderboards;

    /// <summary>
    /// Sibling GameData component. Several paths set its enabled flag to true once startup, account
    /// setup or a cloud download finishes.
    /// </summary>
    private GameData m_gameData;

    /// <summary>
    /// Records this instance for Get as soon as the component is constructed, before Start runs. If
    /// more than one is constructed, the last one is what Get returns.
    /// </summary>
    public GameDataChilliConnect()
    {
        s_singletonInstance = this;
    }

    void Start()
    {
        m_gameData = GetComponent<GameData>();

        m_chilliConnect = new ChilliConnectSdk("YOUR_CHILLICONNECT_GAME_TOKEN", false);
        StartCoroutine(Initialise(m_chilliConnect));

        StartCoroutine(StartPingGlobal());

        // Initialise hits its first yield at once and StartPingGlobal never touches these fields,
        // so assigning them after the StartCoroutine calls still has them ready before any request
        // is sent.
        m_cloudData = m_chilliConnect.CloudData;
        m_playerAccounts = m_chilliConnect.PlayerAccounts;
        m_leaderboards = m_chilliConnect.Leaderboards;

        // Keeps this object, and with it the running coroutines and the SDK, alive when the
        // LoadLevel call in Initialise swaps scenes.
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// Startup sequence: decides GameData.device_start_connected from reachability plus one ping of
    /// up to 10 seconds, hands off to the loading screen, then waits for the Menu before choosing a
    /// login path. Stored CCId and CCSecret go to Login. With no credentials but a stored UserName,
    /// a fresh anonymous account is created. With neither, no request is sent. m_gameData is
    /// enabled at the end in every case, while any login coroutine it started is still running.
    /// </summary>
    IEnumerator Initialise(ChilliConnect.ChilliConnectSdk chilliConnect)
    {
        // The delay comes before any check, so StartPingGlobal, started in the same Start call,
        // has already begun its first ping by then.
        yield return new WaitForSeconds(3.0f);

        // Only NotReachable rules the network out. The other two reachability values mean it may
        // be there, so a ping confirms it.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable: internetPossiblyAvailable = false; break;
            case NetworkReachability.ReachableViaCarrierDataNetwork: internetPossiblyAvailable = true; break;
            case NetworkReachability.ReachableViaLocalAreaNetwork: internetPossiblyAvailable = true; break;
        }

        if (!internetPossiblyAvailable)
        {
            GameData.device_start_connected = false;
        }
        else
        {
            // The ping is polled once per frame, adding each frame's time. At 60 frames per second
            // the 10 second limit is about 600 frames. A ping that never completes leaves
            // device_start_connected as it was.
            UnityEngine.Ping ping = new UnityEngine.Ping(pingAddress);
            float timeOut = 0f;
            while (timeOut < 10f && !ping.isDone)
            {
                yield return null;
                timeOut += Time.deltaTime;
            }
            if (ping.isDone)
            {
                GameData.device_start_connected = true;
            }
        }

        // SendMessage calls a LoadLevel method with argument 1 on the components of the object
        // named LoadingScreen. The loop below then waits for m_menu to be set.
        GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 1);

        // Yields one frame at a time until other code assigns m_menu. OnChilliConnectLoggedIn
        // reads menu fields, so login cannot start before this.
        while (m_menu == null)
        {
            yield return 0;
        }

        m_chilliConnect = chilliConnect;

        // A start without a confirmed ping skips account handling entirely but still enables
        // m_gameData below.
        if (GameData.device_start_connected == true)
        {
            if (PlayerPrefs.HasKey("CCId") && PlayerPrefs.HasKey("CCSecret"))
            {
                Debug.Log("Current ChilliConnectID: " + PlayerPrefs.GetString("CCId"));
                StartCoroutine(Login(PlayerPrefs.GetString("CCId"), PlayerPrefs.GetString("CCSecret")));
            }
            else
            {
                if (PlayerPrefs.HasKey("UserName"))
                    StartCoroutine(CreateNewAccount());
            }
        }

        m_gameData.enabled = true;
    }

    /// <summary>
    /// Periodic check that sets GameData.device_connected from reachability and a ping of up to 10
    /// seconds, then updates the two indicator objects. It does not loop itself: after 60 seconds
    /// it starts a fresh copy and ends, so each cycle is a new coroutine.
    /// </summary>
    IEnumerator StartPingGlobal()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable: internetPossiblyAvailable = false; break;
            case NetworkReachability.ReachableViaCarrierDataNetwork: internetPossiblyAvailable = true; break;
            case NetworkReachability.ReachableViaLocalAreaNetwork: internetPossiblyAvailable = true; break;
        }

        if (!internetPossiblyAvailable)
        {
            GameData.device_connected = false;
        }
        else
        {
            UnityEngine.Ping ping = new UnityEngine.Ping(pingAddress);
            float timeOut = 0f;
            while (timeOut < 10f && !ping.isDone)
            {
                yield return null;
                timeOut += Time.deltaTime;
            }
            if (ping.isDone)
            {
                GameData.device_connected = true;
            }
            else
            {
                GameData.device_connected = false;
            }
        }

        // Clearing the startup flag on a failed check makes a later successful ping count as a
        // reconnection for the indicators below.
        if (GameData.device_connected == false && GameData.device_start_connected == true)
        {
            GameData.device_start_connected = false;
        }

        if (m_menu != null)
        {
            // Indicator rules, with C = connected now and S = connected at start. C true and S
            // false shows device_connected. C false and S false shows device_not_connected. C true
            // and S true hides both. C false with S true cannot reach here because of the reset
            // above. Example: started online, drops out (S cleared), comes back: C true and S
            // false, so device_connected shows.
            if (GameData.device_connected == true && GameData.device_start_connected == false)
            {
                m_menu.device_connected.SetActive(true);
            }
            else
            {
                m_menu.device_connected.SetActive(false);
            }
            if (GameData.device_connected == false && GameData.device_start_connected == false)
            {
                m_menu.device_not_connected.SetActive(true);
            }
            else
            {
                m_menu.device_not_connected.SetActive(false);
            }
        }
        // StartPing, run before each request, updates the same flags and indicators between these
        // 60 second cycles.
        yield return new WaitForSeconds(60.0f);
        StartCoroutine(StartPingGlobal());

    }

    /// <summary>
    /// On-demand version of the periodic check that gates every network coroutine. It uses the same
    /// flag and indicator logic, but the ping gets only 2 seconds and the result is printed.
    /// Callers wait on it with yield return StartCoroutine and then read GameData.device_connected.
    /// A slow ping therefore delays each request by up to 2 seconds, and a timeout cancels the
    /// request.
    /// </summary>
    IEnumerator StartPing()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable: internetPossiblyAvailable = false; break;
            case NetworkReachability.ReachableViaCarrierDataNetwork: internetPossiblyAvailable = true; break;
            case NetworkReachability.ReachableViaLocalAreaNetwork: internetPossiblyAvailable = true; break;
        }

        if (!internetPossiblyAvailable)
        {
            GameData.device_connected = false;
            print("<color=red>INTERNET IS NOT CONNECTED</color>");
        }
        else
        {
            UnityEngine.Ping ping = new UnityEngine.Ping(pingAddress);
            float timeOut = 0f;
            while (timeOut < 2f && !ping.isDone)
            {
                yield return null;
                timeOut += Time.deltaTime;
            }
            if (ping.isDone)
            {
                GameData.device_connected = true;
                print("<color=orange>INTERNET IS CONNECTED</color>");
            }
            else
            {
                GameData.device_connected = false;
                print("<color=red>INTERNET IS NOT CONNECTED</color>");
            }
        }

        if (GameData.device_connected == false && GameData.device_start_connected == true)
        {
            GameData.device_start_connected = false;
        }

        if (m_menu != null)
        {
            if (GameData.device_connected == true && GameData.device_start_connected == false)
            {
                m_menu.device_connected.SetActive(true);
            }
            else
            {
                m_menu.device_connected.SetActive(false);
            }
            if (GameData.device_connected == false && GameData.device_start_connected == false)
            {
                m_menu.device_not_connected.SetActive(true);
            }
            else
            {
                m_menu.device_not_connected.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Name of the test group from the last GetActiveTest answer, or DEFAULT_TEST_GROUP when the
    /// answer has none. It is null until the first answer arrives.
    /// </summary>
    public string TestGroup
    {
        get;
        set;
    }

    /// <summary>
    /// internetPossiblyAvailable is shared by all the check coroutines; each check keeps its own
    /// ping and timer, so checks that run at once do not cut each other's wait short.
    /// </summary>
    bool internetConnectBool = true;
    bool internetPossiblyAvailable;
    /// <summary>
    /// Address that every reachability check pings.
    /// </summary>
    const string pingAddress = "8.8.8.8";

    /// <summary>
    /// Returns the instance recorded by the constructor; null before any has been created.
    /// </summary>
    public static GameDataChilliConnect Get()
    {
        return s_singletonInstance;
    }

    /// <summary>
    /// Creates an anonymous player from an empty request. Success continues to
    /// OnChilliConnectAccountCreated, which saves the credentials and logs in; failure goes to
    /// AccountCreationFailed. Both callbacks start coroutines, so each re-runs the connection check
    /// before acting.
    /// </summary>
    public IEnumerator CreateNewAccount()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        CreatePlayerRequestDesc requestDesc = new CreatePlayerRequestDesc();

        m_chilliConnect.PlayerAccounts.CreatePlayer(requestDesc,
            (ChilliConnect.CreatePlayerRequest request, ChilliConnect.CreatePlayerResponse response) =>
            {
                StartCoroutine(OnChilliConnectAccountCreated(response));
            },

            (ChilliConnect.CreatePlayerRequest request, ChilliConnect.CreatePlayerError createError) =>
            {
                StartCoroutine(AccountCreationFailed());
            }
        );
    }

    /// <summary>
    /// Runs after a successful login. It asks for the active test, whose answer raises
    /// OnPlayerLoggedIn through OnActiveTestReturned. Then, from the menu's input fields and stored
    /// prefs, it decides which details to push or pull. The checks below are independent, so one
    /// call can start several requests.
    /// </summary>
    IEnumerator OnChilliConnectLoggedIn(string chilliConnectId, string chilliConnectSecret)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        m_chilliConnect.LiveOps.GetActiveTest(
            (ChilliConnect.GetActiveTestResponse response) =>
            {
                StartCoroutine(OnActiveTestReturned(response));
            },
            (ChilliConnect.GetActiveTestError error) =>
            {
                Debug.LogError(error.ErrorDescription);
            }
       );

        // Set after the GetActiveTest request is sent; OnActiveTestReturned reads it when raising
        // OnPlayerLoggedIn.
        m_chilliConnectId = chilliConnectId;

        if (PlayerPrefs.HasKey("CCId") && PlayerPrefs.HasKey("CCSecret"))
        {
            // A filled registration form sends the name field as DisplayName and the nickname
            // field as UserName, together with email and password.
            if (m_menu.registration_player_name.text != null && (!string.IsNullOrEmpty(m_menu.registration_player_name.text)))
            {
                StartCoroutine(SetPlayerDetails(m_menu.registration_player_name.text, m_menu.registration_player_nickname.text, m_menu.registration_player_email.text, m_menu.registration_player_password.text));
            }

            if (m_menu.guest_player_nickname.text != null && (!string.IsNullOrEmpty(m_menu.guest_player_nickname.text)))
            {
                StartCoroutine(SetGuestDetails(m_menu.guest_player_nickname.text));
            }

            // Only SetPlayerDetails and GetPlayerDetails store Email, while SetGuestDetails stores
            // just UserName, so this pair identifies a guest name. That name is sent again as the
            // account UserName.
            if (PlayerPrefs.HasKey("UserName") && !PlayerPrefs.HasKey("Email"))
            {
                StartCoroutine(SetGuestDetails(PlayerPrefs.GetString("UserName")));
            }

            // When both nickname fields are empty nothing is being set, so the account's details
            // and cloud save are fetched instead.
            if (m_menu.registration_player_nickname.text == null || m_menu.registration_player_nickname.text == String.Empty)
            {
                if (m_menu.guest_player_nickname.text == null || m_menu.guest_player_nickname.text == String.Empty)
                {
                    StartCoroutine(GetPlayerDetails());
                    StartCoroutine(GetPlayerData());
                }
            }

            // An empty corner nickname brings up the guest panel. SetGuestDetails's error handler
            // produces that state by blanking the field.
            if (m_menu.corner_player_nickname.text == String.Empty)
            {
                m_menu.ShowGuestPanel();
            }
        }
    }

    /// <summary>
    /// Handles a failed CreatePlayer. If a registration name was typed, the offline message is
    /// shown. Otherwise m_gameData is enabled and the player screen closes. When the re-check finds
    /// no connection, it returns early and does neither.
    /// </summary>
    IEnumerator AccountCreationFailed()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;
        if (m_menu.registration_player_name.text != null && (!String.IsNullOrEmpty(m_menu.registration_player_name.text)))
        {
            string errorMessage = ("Your device is not connected to the internet. You can create a guest account and register with that account when connection is restored.");
            
            m_menu.ShowErrorMessage(errorMessage);
        }
        else
        {
            m_gameData.enabled = true;
            m_menu.ClosePlayerScreen();
        }
    }

    /// <summary>
    /// Saves the new account's id and secret before logging in, so the next launch's Initialise
    /// takes the Login branch instead of creating another account.
    /// </summary>
    IEnumerator OnChilliConnectAccountCreated(ChilliConnect.CreatePlayerResponse response)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        PlayerPrefs.SetString("CCId", response.ChilliConnectId);
        PlayerPrefs.SetString("CCSecret", response.ChilliConnectSecret);

        StartCoroutine(Login(response.ChilliConnectId, response.ChilliConnectSecret));
    }

    /// <summary>
    /// Stores the test group name, falling back to DEFAULT_TEST_GROUP when the response holds none.
    /// Only then does it raise OnPlayerLoggedIn, so subscribers can already read TestGroup.
    /// </summary>
    IEnumerator OnActiveTestReturned(ChilliConnect.GetActiveTestResponse response)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        ChilliConnect.TestGroupDetails testGroup = response.TestGroup;
        if (testGroup != null)
        {
            TestGroup = testGroup.Name;
        }
        else
        {
            TestGroup = DEFAULT_TEST_GROUP;
        }

        OnPlayerLoggedIn(m_chilliConnectId);
    }

    /// <summary>
    /// Logs into the anonymous account. On success OnChilliConnectLoggedIn continues the flow with
    /// the same id and secret; on failure the error is only logged and nothing further starts.
    /// </summary>
    IEnumerator Login(string chilliConnectId, string chilliConnectSecret)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        ChilliConnect.LogInUsingChilliConnectRequestDesc loginUsingChilliConnectRequestDesc = new ChilliConnect.LogInUsingChilliConnectRequestDesc(chilliConnectId, chilliConnectSecret);

        m_chilliConnect.PlayerAccounts.LogInUsingChilliConnect(loginUsingChilliConnectRequestDesc,
            (ChilliConnect.LogInUsingChilliConnectRequest loginRequest, ChilliConnect.LogInUsingChilliConnectResponse loginResponse) =>
            {
                StartCoroutine(OnChilliConnectLoggedIn(chilliConnectId, chilliConnectSecret));
            },
            (ChilliConnect.LogInUsingChilliConnectRequest loginRequest, ChilliConnect.LogInUsingChilliConnectError error) =>
            {
                Debug.LogError(error.ErrorDescription);
            }
        );
    }

    /// <summary>
    /// Sets only the account UserName to the guest nickname. Success saves it as UserName, enables
    /// m_gameData and closes the player screen. Any failure shows the name-taken message and blanks
    /// the corner nickname, so the guest panel returns on the next login pass.
    /// </summary>
    public IEnumerator SetGuestDetails(string guestNickName)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.SetPlayerDetailsRequest, ChilliConnect.SetPlayerDetailsResponse> successCallback = (ChilliConnect.SetPlayerDetailsRequest request, ChilliConnect.SetPlayerDetailsResponse response) =>
        {
            print("Player details set successfully!");
            PlayerPrefs.SetString("UserName", guestNickName);
            m_gameData.enabled = true;
            m_menu.ClosePlayerScreen();
        };

        System.Action<ChilliConnect.SetPlayerDetailsRequest, ChilliConnect.SetPlayerDetailsError> errorCallback = (ChilliConnect.SetPlayerDetailsRequest request, ChilliConnect.SetPlayerDetailsError error) =>
        {

            print("An error occurred while setting player details: " + error.ErrorDescription);
            string errorMessage = ("The supplied UserName has already been taken by another player.");

            if (error.ErrorDescription == "UserName Taken. The supplied UserName has already taken by another player within this game.")
            {
                errorMessage = ("The supplied UserName has already been taken by another player.");
            }

            m_menu.corner_player_nickname.text = string.Empty;
            m_menu.ShowErrorMessage(errorMessage);
        };

        ChilliConnect.SetPlayerDetailsRequestDesc requestDesc = new ChilliConnect.SetPlayerDetailsRequestDesc();
        requestDesc.UserName = guestNickName;

        m_playerAccounts.SetPlayerDetails(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Registers a full account by sending DisplayName, UserName, Email and Password in one
    /// request. On success the first three are saved to PlayerPrefs and the screen closes; the
    /// password is not stored locally.
    /// </summary>
    public IEnumerator SetPlayerDetails(string DisplayName, string UserName, string Email, string Password)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.SetPlayerDetailsRequest, ChilliConnect.SetPlayerDetailsResponse> successCallback = (ChilliConnect.SetPlayerDetailsRequest request, ChilliConnect.SetPlayerDetailsResponse response) =>
        {
            print("Player details set successfully!");
            PlayerPrefs.SetString("UserName", UserName);
            PlayerPrefs.SetString("DisplayName", DisplayName);
            PlayerPrefs.SetString("Email", Email);
            m_gameData.enabled = true;
            m_menu.ClosePlayerScreen();
        };

        System.Action<ChilliConnect.SetPlayerDetailsRequest, ChilliConnect.SetPlayerDetailsError> errorCallback = (ChilliConnect.SetPlayerDetailsRequest request, ChilliConnect.SetPlayerDetailsError error) =>
        {

            print("An error occurred while setting player details: " + error.ErrorDescription);
            // Default message for any error text not matched below. Each check compares the whole
            // server text exactly, so at most one replaces it. Example: "A connection could not be
            // established." shows the offline advice, while an unlisted text keeps this formatting
            // summary.
            string errorMessage = ("One or more of the provided fields were not correctly formatted. \n \n Name & NickName: 3-50 alpha, numeric, underscore or dash characters \n Email: Unique email address \n Password: 6 - 50 characters");

            if (error.ErrorDescription == "UserName Taken. The supplied UserName has already taken by another player within this game.")
            {
                errorMessage = ("The supplied UserName has already been taken by another player.");
            }
            if(error.ErrorDescription == "Email Taken. The supplied Email address has already taken by another player within this game.")
            {
                errorMessage = ("The supplied Email address has already been taken by another player.");
            }
            if(error.ErrorDescription == "A connection could not be established.")
            {
                errorMessage = ("Your device is not connected to the internet. You can create a guest account and register with that account when connection is restored.");
            }

            m_menu.ShowErrorMessage(errorMessage);
        };

        ChilliConnect.SetPlayerDetailsRequestDesc requestDesc = new ChilliConnect.SetPlayerDetailsRequestDesc();
        requestDesc.DisplayName = DisplayName;
        requestDesc.UserName = UserName;
        requestDesc.Email = Email;
        requestDesc.Password = Password;

        m_playerAccounts.SetPlayerDetails(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Downloads the account's UserName, DisplayName and Email into PlayerPrefs. An empty or null
    /// UserName means the account has no name yet, so the guest panel is shown; otherwise the
    /// player screen closes. Errors are only printed.
    /// </summary>
    public IEnumerator GetPlayerDetails()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetPlayerDetailsResponse> successCallback = (ChilliConnect.GetPlayerDetailsResponse response) =>
        {
            print("Player details downloaded successfully!");
            PlayerPrefs.SetString("UserName", response.UserName);
            PlayerPrefs.SetString("DisplayName", response.DisplayName);
            PlayerPrefs.SetString("Email", response.Email);

            if (response.UserName == String.Empty || response.UserName == null)
            {
                m_menu.ShowGuestPanel();
            }
            else
            {
                m_menu.ClosePlayerScreen();
            }
        };

        System.Action<ChilliConnect.GetPlayerDetailsError> errorCallback = (ChilliConnect.GetPlayerDetailsError error) =>
        {

            print("An error occurred while downloadeding player details: " + error.ErrorDescription);
        };
        m_playerAccounts.GetPlayerDetails(successCallback, errorCallback);
    }

    /// <summary>
    /// Logs in with email and password. On success the new id and secret replace the stored
    /// anonymous ones, so later starts log into this account.
    /// </summary>
    public IEnumerator LogInUsingEmail(string Email, string Password)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.LogInUsingEmailRequest, ChilliConnect.LogInUsingEmailResponse> successCallback = (ChilliConnect.LogInUsingEmailRequest request, ChilliConnect.LogInUsingEmailResponse response) =>
        {
            print("Successfully logged in!");

            // Clearing the guest nickname stops a later OnChilliConnectLoggedIn from renaming this
            // account with it.
            m_menu.guest_player_nickname.text = String.Empty;

            // -1 sits below any non-negative cloud DataID, so the GetPlayerData started below
            // takes the cloud save over this device's. Example: a local DataID of 12 becomes -1,
            // and a cloud DataID of 3 passes 3 >= -1 and is applied.
            PlayerPrefs.SetInt("DataID", -1);
            PlayerPrefs.SetString("CCId", response.ChilliConnectId);
            PlayerPrefs.SetString("CCSecret", response.ChilliConnectSecret);

            // Both run side by side, each behind its own connection check.
            StartCoroutine(GetPlayerDetails());
            StartCoroutine(GetPlayerData());
        };

        System.Action<ChilliConnect.LogInUsingEmailRequest, ChilliConnect.LogInUsingEmailError> errorCallback = (ChilliConnect.LogInUsingEmailRequest request, ChilliConnect.LogInUsingEmailError error) =>
        {

            print("An error occurred while logging in: " + error.ErrorDescription);
            // All the credential and format texts map to this same message. Only the
            // connection-failure text switches it to the offline advice.
            string errorMessage = ("Email and password combination was not found.");

            if (error.ErrorDescription == "Invalid Request. One of more of the provided fields were not correctly formatted. The data property of the response body will contain specific error messages for each field.")
            {
                errorMessage = ("Email and password combination was not found.");
            }

            if (error.ErrorDescription == "Invalid Request. One or more of the provided fields were not correctly formatted. The data property of the response body will contain specific error messages for each field.")
            {
                errorMessage = ("Email and password combination was not found.");
            }

            if (error.ErrorDescription == "Invalid Credentials. The supplied credentials were not recognised.")
            {
                errorMessage = ("Email and password combination was not found.");
            }

            if (error.ErrorDescription == "A connection could not be established.")
            {
                errorMessage = ("Your device is not connected to the internet. You can create a guest account for now or try logging in when connection is restored.");
            }

            m_menu.ShowErrorMessage(errorMessage);
        };

        ChilliConnect.LogInUsingEmailRequestDesc loginDesc = new ChilliConnect.LogInUsingEmailRequestDesc(Email, Password);

        m_playerAccounts.LogInUsingEmail(loginDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Uploads a snapshot of the local PlayerPrefs save as one dictionary under the cloud key
    /// PlayerData. Missing prefs take the defaults given here, for example Lives 5, LVL 1,
    /// Multiplier 1, DataID 0 and Language from getDeviceLanguage. Each value's type (string, int
    /// or float) matches the getter GetPlayerData uses for that key, and must stay matched. DataID
    /// is sent as stored; this method does not change it.
    /// </summary>
    public IEnumerator SetPlayerData()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;
        SdkCore.MultiTypeDictionary playerData = new SdkCore.MultiTypeDictionaryBuilder()
            .Add("PreviousMessageOfTheDay", PlayerPrefs.GetString("PreviousMessageOfTheDay"))
            .Add("MessageOfTheDayShown", PlayerPrefs.GetString("MessageOfTheDayShown", "False"))
            .Add("Registered", PlayerPrefs.GetString("Registered", "False"))
            .Add("Account", PlayerPrefs.GetString("Account", DEFAULT_TEST_GROUP))

            .Add("DataID", PlayerPrefs.GetInt("DataID", 0))
            .Add("Language", PlayerPrefs.GetString("Language", getDeviceLanguage()))
            .Add("Blood", PlayerPrefs.GetString("Blood", "Enabled"))
            .Add("Audio", PlayerPrefs.GetString("Audio", "Enabled"))
            .Add("Capture", PlayerPrefs.GetString("Capture", "Disabled"))
            .Add("Difficulty", PlayerPrefs.GetFloat("Difficulty", 1.0f))
            .Add("Score", PlayerPrefs.GetInt("Score", 0))
            .Add("HighScore", PlayerPrefs.GetInt("HighScore", 0))
            .Add("Wave", PlayerPrefs.GetInt("Wave", 0))
            .Add("MaxWave", PlayerPrefs.GetInt("MaxWave", 0))
            .Add("Kills", PlayerPrefs.GetInt("Kills", 0))
            .Add("Deaths", PlayerPrefs.GetInt("Deaths", 0))
            .Add("Innocents", PlayerPrefs.GetInt("Innocents", 0))
            .Add("Shots", PlayerPrefs.GetInt("Shots", 0))
            .Add("Bottles", PlayerPrefs.GetInt("Bottles", 0))
            .Add("Lives", PlayerPrefs.GetInt("Lives", 5))
            .Add("Fame", PlayerPrefs.GetInt("Fame", 0))
            .Add("LVL", PlayerPrefs.GetInt("LVL", 1))
            .Add("EXP", PlayerPrefs.GetFloat("EXP", 0.0f))
            .Add("CurrentAugment", PlayerPrefs.GetString("CurrentAugment", DEFAULT_TEST_GROUP))
            .Add("Multiplier", PlayerPrefs.GetInt("Multiplier", 1))
            .Add("Speed", PlayerPrefs.GetInt("Speed", 1))
            .Add("Luck", PlayerPrefs.GetInt("Luck", 1))
            .Add("RateOfFire", PlayerPrefs.GetFloat("RateOfFire", 1.0f))
            .Add("CurrentAmmo", PlayerPrefs.GetString("CurrentAmmo", "DefaultAmmo"))
            .Add("ExplosiveAmmo", PlayerPrefs.GetInt("ExplosiveAmmo", 0))
            .Add("AntigravAmmo", PlayerPrefs.GetInt("AntigravAmmo", 0))
            .Add("AbsorbingAmmo", PlayerPrefs.GetInt("AbsorbingAmmo", 0))
            .Add("InstantAmmo", PlayerPrefs.GetInt("InstantAmmo", 0))
            .Add("ControlAmmo", PlayerPrefs.GetInt("ControlAmmo", 0))
            .Add("CurrentItem", PlayerPrefs.GetString("CurrentItem", DEFAULT_TEST_GROUP))
            .Add("BoughtElfEars", PlayerPrefs.GetString("BoughtElfEars", "False"))
            .Add("BoughtEars", PlayerPrefs.GetString("BoughtEars", "False"))
            .Add("BoughtPruzin", PlayerPrefs.GetString("BoughtPruzin", "False"))
            .Add("BoughtSantaHat", PlayerPrefs.GetString("BoughtSantaHat", "False"))
            .Add("BoughtDiadema", PlayerPrefs.GetString("BoughtDiadema", "False"))
            .Add("BoughtHorseMask", PlayerPrefs.GetString("BoughtHorseMask", "False"))
            .Add("BoughtWitchHat", PlayerPrefs.GetString("BoughtWitchHat", "False"))
            .Add("BoughtGoldFp", PlayerPrefs.GetString("BoughtGoldFp", "False"))
            .Add("BoughtTotemMask", PlayerPrefs.GetString("BoughtTotemMask", "False"))
            .Add("BoughtAqua", PlayerPrefs.GetString("BoughtAqua", "False"))
            .Add("BoughtHorns", PlayerPrefs.GetString("BoughtHorns", "False"))
            .Add("BoughtRobot", PlayerPrefs.GetString("BoughtRobot", "False"))
            .Add("BoughtSnakes", PlayerPrefs.GetString("BoughtSnakes", "False"))
            .Add("CurrentTrail", PlayerPrefs.GetString("CurrentTrail", DEFAULT_TEST_GROUP))
            .Add("BoughtRainbowBullet", PlayerPrefs.GetString("BoughtRainbowBullet", "False"))
            .Add("BoughtHeartBullet", PlayerPrefs.GetString("BoughtHeartBullet", "False"))
            .Add("BoughtShadowBullet", PlayerPrefs.GetString("BoughtShadowBullet", "False"))

            .Add("TutorialShown", PlayerPrefs.GetString("TutorialShown", "False"))
            .Add("ragdoll_explanation", PlayerPrefs.GetInt("ragdoll_explanation", 0))
            .Add("versus_explanation", PlayerPrefs.GetInt("versus_explanation", 0))

            .Add("AchievementProgress_0", PlayerPrefs.GetInt("AchievementProgress_0", 0))
            .Add("AchievementProgress_1", PlayerPrefs.GetInt("AchievementProgress_1", 0))
            .Add("AchievementProgress_2", PlayerPrefs.GetInt("AchievementProgress_2", 0))
            .Add("AchievementProgress_3", PlayerPrefs.GetInt("AchievementProgress_3", 0))
            .Add("AchievementProgress_4", PlayerPrefs.GetInt("AchievementProgress_4", 0))
            .Add("AchievementProgress_5", PlayerPrefs.GetInt("AchievementProgress_5", 0))
            .Add("AchievementProgress_6", PlayerPrefs.GetInt("AchievementProgress_6", 0))
            .Add("AchievementProgress_7", PlayerPrefs.GetInt("AchievementProgress_7", 0))
            .Add("AchievementProgress_8", PlayerPrefs.GetInt("AchievementProgress_8", 0))
            .Add("AchievementProgress_9", PlayerPrefs.GetInt("AchievementProgress_9", 0))
            .Add("AchievementProgress_10", PlayerPrefs.GetInt("AchievementProgress_10", 0))
            .Add("AchievementProgress_11", PlayerPrefs.GetInt("AchievementProgress_11", 0))
            .Add("AchievementProgress_12", PlayerPrefs.GetInt("AchievementProgress_12", 0))
            .Add("AchievementProgress_13", PlayerPrefs.GetInt("AchievementProgress_13", 0))
            .Add("AchievementProgress_14", PlayerPrefs.GetInt("AchievementProgress_14", 0))
            .Add("AchievementProgress_15", PlayerPrefs.GetInt("AchievementProgress_15", 0))
            .Add("AchievementProgress_16", PlayerPrefs.GetInt("AchievementProgress_16", 0))
            .Add("AchievementProgress_17", PlayerPrefs.GetInt("AchievementProgress_17", 0))
            .Add("AchievementProgress_18", PlayerPrefs.GetInt("AchievementProgress_18", 0))
            .Add("AchievementProgress_19", PlayerPrefs.GetInt("AchievementProgress_19", 0))
            .Add("AchievementProgress_20", PlayerPrefs.GetInt("AchievementProgress_20", 0))
            .Add("AchievementProgress_21", PlayerPrefs.GetInt("AchievementProgress_21", 0))
            .Add("AchievementProgress_22", PlayerPrefs.GetInt("AchievementProgress_22", 0))
            .Add("AchievementProgress_23", PlayerPrefs.GetInt("AchievementProgress_23", 0))
            .Add("AchievementProgress_24", PlayerPrefs.GetInt("AchievementProgress_24", 0))
            .Add("AchievementProgress_25", PlayerPrefs.GetInt("AchievementProgress_25", 0))
            .Add("AchievementProgress_26", PlayerPrefs.GetInt("AchievementProgress_26", 0))
            .Add("AchievementProgress_27", PlayerPrefs.GetInt("AchievementProgress_27", 0))
            .Add("AchievementProgress_28", PlayerPrefs.GetInt("AchievementProgress_28", 0))
            .Add("AchievementProgress_29", PlayerPrefs.GetInt("AchievementProgress_29", 0))
            .Add("AchievementProgress_30", PlayerPrefs.GetInt("AchievementProgress_30", 0))

            .Add("AchievementProgress_31", PlayerPrefs.GetInt("AchievementProgress_31", 0))
            .Add("AchievementProgress_32", PlayerPrefs.GetInt("AchievementProgress_32", 0))
            .Add("AchievementProgress_33", PlayerPrefs.GetInt("AchievementProgress_33", 0))
            .Add("AchievementProgress_34", PlayerPrefs.GetInt("AchievementProgress_34", 0))
            .Add("AchievementProgress_35", PlayerPrefs.GetInt("AchievementProgress_35", 0))
            .Add("AchievementProgress_36", PlayerPrefs.GetInt("AchievementProgress_36", 0))
            .Add("AchievementProgress_37", PlayerPrefs.GetInt("AchievementProgress_37", 0))
            .Add("AchievementProgress_38", PlayerPrefs.GetInt("AchievementProgress_38", 0))
            .Add("AchievementProgress_39", PlayerPrefs.GetInt("AchievementProgress_39", 0))
            .Add("AchievementProgress_40", PlayerPrefs.GetInt("AchievementProgress_40", 0))
            .Add("AchievementProgress_41", PlayerPrefs.GetInt("AchievementProgress_41", 0))
            .Add("AchievementProgress_42", PlayerPrefs.GetInt("AchievementProgress_42", 0))
            .Add("AchievementProgress_43", PlayerPrefs.GetInt("AchievementProgress_43", 0))
            .Add("AchievementProgress_44", PlayerPrefs.GetInt("AchievementProgress_44", 0))
            .Add("AchievementProgress_45", PlayerPrefs.GetInt("AchievementProgress_45", 0))
            .Add("AchievementProgress_46", PlayerPrefs.GetInt("AchievementProgress_46", 0))
            .Add("AchievementProgress_47", PlayerPrefs.GetInt("AchievementProgress_47", 0))
            .Add("AchievementProgress_48", PlayerPrefs.GetInt("AchievementProgress_48", 0))
            .Build();

        // Both outcomes are only printed; no retry follows a failed upload.
        System.Action<ChilliConnect.SetPlayerDataRequest, ChilliConnect.SetPlayerDataResponse> successCallback = (ChilliConnect.SetPlayerDataRequest request, ChilliConnect.SetPlayerDataResponse response) =>
        {
            print("Player data set successfully!");
        };

        System.Action<ChilliConnect.SetPlayerDataRequest, ChilliConnect.SetPlayerDataError> errorCallback = (ChilliConnect.SetPlayerDataRequest request, ChilliConnect.SetPlayerDataError error) =>
        {

            print("An error occurred while setting player data: " + error.ErrorDescription);
        };

        // The same key is read by GetPlayerData and removed by DeletePlayerData.
        ChilliConnect.SetPlayerDataRequestDesc requestDesc = new ChilliConnect.SetPlayerDataRequestDesc("PlayerData", playerData);

        m_cloudData.SetPlayerData(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Supplies the default language when no Language pref exists. Russian and Portuguese system
    /// languages map to their names; any other maps to English.
    /// </summary>
    static private string getDeviceLanguage()
    {
        string langTemp;

        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            langTemp = "Russian";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            langTemp = "Portuguese";
        }
        else
        {
            langTemp = "English";
        }

        return langTemp;
    }

    /// <summary>
    /// Fetches the PlayerData cloud key and overwrites the local prefs with it when the cloud copy
    /// is at least as new by DataID. Example: with local DataID 5, a cloud DataID of 5 or 6 applies
    /// the cloud values and 4 keeps the local ones. m_gameData is enabled on every successful
    /// response, including when no cloud data exists; an error response only logs.
    /// </summary>
    public IEnumerator GetPlayerData()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetPlayerDataRequest, ChilliConnect.GetPlayerDataResponse> successCallback = (ChilliConnect.GetPlayerDataRequest request, ChilliConnect.GetPlayerDataResponse response) =>
        {
            // No returned value means nothing was uploaded, so the game starts with the local
            // save.
            if (response.Values.Count == 0)
            {
                Debug.Log("No data for the requested cloud player data key.");
                m_gameData.enabled = true;
                return;
            }

            // Only the first returned value is read, matching the single key in the request.
            SdkCore.MultiTypeDictionary playerData = response.Values[0].Value.AsDictionary();

            // A missing local DataID counts as 0, so a device with none accepts any cloud save
            // whose DataID is 0 or more.
            if (playerData.GetInt("DataID") >= PlayerPrefs.GetInt("DataID", 0))
            {
                PlayerPrefs.SetInt("DataID", playerData.GetInt("DataID"));
                PlayerPrefs.SetString("Language", playerData.GetString("Language"));
                PlayerPrefs.SetString("Blood", playerData.GetString("Blood"));
                PlayerPrefs.SetString("Audio", playerData.GetString("Audio"));
                PlayerPrefs.SetString("Capture", playerData.GetString("Capture"));
                PlayerPrefs.SetFloat("Difficulty", playerData.GetFloat("Difficulty"));
                PlayerPrefs.SetInt("Score", playerData.GetInt("Score"));
                PlayerPrefs.SetInt("HighScore", playerData.GetInt("HighScore"));
                PlayerPrefs.SetInt("Wave", playerData.GetInt("Wave"));
                PlayerPrefs.SetInt("MaxWave", playerData.GetInt("MaxWave"));
                PlayerPrefs.SetInt("Kills", playerData.GetInt("Kills"));
                PlayerPrefs.SetInt("Deaths", playerData.GetInt("Deaths"));
                PlayerPrefs.SetInt("Innocents", playerData.GetInt("Innocents"));
                PlayerPrefs.SetInt("Shots", playerData.GetInt("Shots"));
                PlayerPrefs.SetInt("Bottles", playerData.GetInt("Bottles"));
                PlayerPrefs.SetInt("Lives", playerData.GetInt("Lives"));
                PlayerPrefs.SetInt("Fame", playerData.GetInt("Fame"));
                PlayerPrefs.SetInt("LVL", playerData.GetInt("LVL"));
                PlayerPrefs.SetFloat("EXP", playerData.GetFloat("EXP"));
                PlayerPrefs.SetString("CurrentAugment", playerData.GetString("CurrentAugment"));
                PlayerPrefs.SetInt("Multiplier", playerData.GetInt("Multiplier"));
                PlayerPrefs.SetInt("Speed", playerData.GetInt("Speed"));
                PlayerPrefs.SetInt("Luck", playerData.GetInt("Luck"));
                PlayerPrefs.SetFloat("RateOfFire", playerData.GetFloat("RateOfFire"));
                PlayerPrefs.SetString("CurrentAmmo", playerData.GetString("CurrentAmmo"));
                PlayerPrefs.SetInt("ExplosiveAmmo", playerData.GetInt("ExplosiveAmmo"));
                PlayerPrefs.SetInt("AntigravAmmo", playerData.GetInt("AntigravAmmo"));
                PlayerPrefs.SetInt("AbsorbingAmmo", playerData.GetInt("AbsorbingAmmo"));
                PlayerPrefs.SetInt("InstantAmmo", playerData.GetInt("InstantAmmo"));
                PlayerPrefs.SetInt("ControlAmmo", playerData.GetInt("ControlAmmo"));
                PlayerPrefs.SetString("CurrentItem", playerData.GetString("CurrentItem"));
                PlayerPrefs.SetString("BoughtElfEars", playerData.GetString("BoughtElfEars"));
                PlayerPrefs.SetString("BoughtEars", playerData.GetString("BoughtEars"));
                PlayerPrefs.SetString("BoughtPruzin", playerData.GetString("BoughtPruzin"));
                PlayerPrefs.SetString("BoughtSantaHat", playerData.GetString("BoughtSantaHat"));
                PlayerPrefs.SetString("BoughtDiadema", playerData.GetString("BoughtDiadema"));
                PlayerPrefs.SetString("BoughtHorseMask", playerData.GetString("BoughtHorseMask"));
                PlayerPrefs.SetString("BoughtWitchHat", playerData.GetString("BoughtWitchHat"));
                PlayerPrefs.SetString("BoughtGoldFp", playerData.GetString("BoughtGoldFp"));
                PlayerPrefs.SetString("BoughtTotemMask", playerData.GetString("BoughtTotemMask"));
                PlayerPrefs.SetString("BoughtAqua", playerData.GetString("BoughtAqua"));
                PlayerPrefs.SetString("BoughtHorns", playerData.GetString("BoughtHorns"));
                PlayerPrefs.SetString("BoughtRobot", playerData.GetString("BoughtRobot"));
                PlayerPrefs.SetString("BoughtSnakes", playerData.GetString("BoughtSnakes"));
                PlayerPrefs.SetString("CurrentTrail", playerData.GetString("CurrentTrail"));
                PlayerPrefs.SetString("BoughtRainbowBullet", playerData.GetString("BoughtRainbowBullet"));
                PlayerPrefs.SetString("BoughtHeartBullet", playerData.GetString("BoughtHeartBullet"));
                PlayerPrefs.SetString("BoughtShadowBullet", playerData.GetString("BoughtShadowBullet"));

                PlayerPrefs.SetString("TutorialShown", playerData.GetString("TutorialShown"));
                PlayerPrefs.SetInt("ragdoll_explanation", playerData.GetInt("ragdoll_explanation"));
                PlayerPrefs.SetInt("versus_explanation", playerData.GetInt("versus_explanation"));

                // Achievement progress is copied only when the cloud dictionary has the last of
                // the 49 keys, 0 to 48. A dictionary without it leaves every local achievement
                // value untouched.
                if (playerData.ContainsKey("AchievementProgress_48"))
                {
                    PlayerPrefs.SetInt("AchievementProgress_0", playerData.GetInt("AchievementProgress_0"));
                    PlayerPrefs.SetInt("AchievementProgress_1", playerData.GetInt("AchievementProgress_1"));
                    PlayerPrefs.SetInt("AchievementProgress_2", playerData.GetInt("AchievementProgress_2"));
                    PlayerPrefs.SetInt("AchievementProgress_3", playerData.GetInt("AchievementProgress_3"));
                    PlayerPrefs.SetInt("AchievementProgress_4", playerData.GetInt("AchievementProgress_4"));
                    PlayerPrefs.SetInt("AchievementProgress_5", playerData.GetInt("AchievementProgress_5"));
                    PlayerPrefs.SetInt("AchievementProgress_6", playerData.GetInt("AchievementProgress_6"));
                    PlayerPrefs.SetInt("AchievementProgress_7", playerData.GetInt("AchievementProgress_7"));
                    PlayerPrefs.SetInt("AchievementProgress_8", playerData.GetInt("AchievementProgress_8"));
                    PlayerPrefs.SetInt("AchievementProgress_9", playerData.GetInt("AchievementProgress_9"));
                    PlayerPrefs.SetInt("AchievementProgress_10", playerData.GetInt("AchievementProgress_10"));
                    PlayerPrefs.SetInt("AchievementProgress_11", playerData.GetInt("AchievementProgress_11"));
                    PlayerPrefs.SetInt("AchievementProgress_12", playerData.GetInt("AchievementProgress_12"));
                    PlayerPrefs.SetInt("AchievementProgress_13", playerData.GetInt("AchievementProgress_13"));
                    PlayerPrefs.SetInt("AchievementProgress_14", playerData.GetInt("AchievementProgress_14"));
                    PlayerPrefs.SetInt("AchievementProgress_15", playerData.GetInt("AchievementProgress_15"));
                    PlayerPrefs.SetInt("AchievementProgress_16", playerData.GetInt("AchievementProgress_16"));
                    PlayerPrefs.SetInt("AchievementProgress_17", playerData.GetInt("AchievementProgress_17"));
                    PlayerPrefs.SetInt("AchievementProgress_18", playerData.GetInt("AchievementProgress_18"));
                    PlayerPrefs.SetInt("AchievementProgress_19", playerData.GetInt("AchievementProgress_19"));
                    PlayerPrefs.SetInt("AchievementProgress_20", playerData.GetInt("AchievementProgress_20"));
                    PlayerPrefs.SetInt("AchievementProgress_21", playerData.GetInt("AchievementProgress_21"));
                    PlayerPrefs.SetInt("AchievementProgress_22", playerData.GetInt("AchievementProgress_22"));
                    PlayerPrefs.SetInt("AchievementProgress_23", playerData.GetInt("AchievementProgress_23"));
                    PlayerPrefs.SetInt("AchievementProgress_24", playerData.GetInt("AchievementProgress_24"));
                    PlayerPrefs.SetInt("AchievementProgress_25", playerData.GetInt("AchievementProgress_25"));
                    PlayerPrefs.SetInt("AchievementProgress_26", playerData.GetInt("AchievementProgress_26"));
                    PlayerPrefs.SetInt("AchievementProgress_27", playerData.GetInt("AchievementProgress_27"));
                    PlayerPrefs.SetInt("AchievementProgress_28", playerData.GetInt("AchievementProgress_28"));
                    PlayerPrefs.SetInt("AchievementProgress_29", playerData.GetInt("AchievementProgress_29"));
                    PlayerPrefs.SetInt("AchievementProgress_30", playerData.GetInt("AchievementProgress_30"));

                    PlayerPrefs.SetInt("AchievementProgress_31", playerData.GetInt("AchievementProgress_31"));
                    PlayerPrefs.SetInt("AchievementProgress_32", playerData.GetInt("AchievementProgress_32"));
                    PlayerPrefs.SetInt("AchievementProgress_33", playerData.GetInt("AchievementProgress_33"));
                    PlayerPrefs.SetInt("AchievementProgress_34", playerData.GetInt("AchievementProgress_34"));
                    PlayerPrefs.SetInt("AchievementProgress_35", playerData.GetInt("AchievementProgress_35"));
                    PlayerPrefs.SetInt("AchievementProgress_36", playerData.GetInt("AchievementProgress_36"));
                    PlayerPrefs.SetInt("AchievementProgress_37", playerData.GetInt("AchievementProgress_37"));
                    PlayerPrefs.SetInt("AchievementProgress_38", playerData.GetInt("AchievementProgress_38"));
                    PlayerPrefs.SetInt("AchievementProgress_39", playerData.GetInt("AchievementProgress_39"));
                    PlayerPrefs.SetInt("AchievementProgress_40", playerData.GetInt("AchievementProgress_40"));
                    PlayerPrefs.SetInt("AchievementProgress_41", playerData.GetInt("AchievementProgress_41"));
                    PlayerPrefs.SetInt("AchievementProgress_42", playerData.GetInt("AchievementProgress_42"));
                    PlayerPrefs.SetInt("AchievementProgress_43", playerData.GetInt("AchievementProgress_43"));
                    PlayerPrefs.SetInt("AchievementProgress_44", playerData.GetInt("AchievementProgress_44"));
                    PlayerPrefs.SetInt("AchievementProgress_45", playerData.GetInt("AchievementProgress_45"));
                    PlayerPrefs.SetInt("AchievementProgress_46", playerData.GetInt("AchievementProgress_46"));
                    PlayerPrefs.SetInt("AchievementProgress_47", playerData.GetInt("AchievementProgress_47"));
                    PlayerPrefs.SetInt("AchievementProgress_48", playerData.GetInt("AchievementProgress_48"));
                }

                // Flushes the updated prefs to storage before GameData.LoadDeviceData runs.
                PlayerPrefs.Save();
                print("Player data downloaded successfully!");
                m_gameData.enabled = true;
                GameData.LoadDeviceData();
            }
            // Also reached when the local save was newer and kept.
            m_gameData.enabled = true;
        };

        System.Action<ChilliConnect.GetPlayerDataRequest, ChilliConnect.GetPlayerDataError> errorCallback = (ChilliConnect.GetPlayerDataRequest request, ChilliConnect.GetPlayerDataError error) =>
        {
            Debug.Log("An error occurred while getting player data: " + error.ErrorDescription);
        };

        IList<string> keys = new List<string>()
        {
            "PlayerData"
        };

        m_cloudData.GetPlayerData(keys, successCallback, errorCallback);
    }

    /// <summary>
    /// Removes the PlayerData cloud key. Afterwards GetPlayerData finds no value and keeps the
    /// local save.
    /// </summary>
    public IEnumerator DeletePlayerData()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.DeletePlayerDataRequest> successCallback = (ChilliConnect.DeletePlayerDataRequest request) =>
        {
            Debug.Log("Player data deleted successfully!");
        };

        System.Action<ChilliConnect.DeletePlayerDataRequest, ChilliConnect.DeletePlayerDataError> errorCallback = (ChilliConnect.DeletePlayerDataRequest request, ChilliConnect.DeletePlayerDataError error) =>
        {

            Debug.Log("An error occurred while setting player data: " + error.ErrorDescription);
        };

        ChilliConnect.DeletePlayerDataRequestDesc requestDesc = new ChilliConnect.DeletePlayerDataRequestDesc("PlayerData");

        m_cloudData.DeletePlayerData(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Submits GameData.high_score to the HighScore board. Zero or negative values are not sent,
    /// and results are only logged.
    /// </summary>
    public IEnumerator LeaderboardsHighScore()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreResponse> successCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreResponse response) =>
        {
            Debug.Log("New score was succesfully added: ");

        };

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreError> errorCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreError error) =>
        {
            Debug.Log("An error occurred while adding score: " + error.ErrorDescription);
        };

        if (GameData.high_score > 0)
        {
            ChilliConnect.AddScoreRequestDesc requestDesc = new ChilliConnect.AddScoreRequestDesc(GameData.high_score, "HighScore");
            m_leaderboards.AddScore(requestDesc, successCallback, errorCallback);
        }

    }

    /// <summary>
    /// Same as LeaderboardsHighScore, for GameData.high_wave on the MaxWave board.
    /// </summary>
    public IEnumerator LeaderboardsMaxWave()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreResponse> successCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreResponse response) =>
        {
            Debug.Log("New score was succesfully added: ");

        };

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreError> errorCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreError error) =>
        {
            Debug.Log("An error occurred while adding score: " + error.ErrorDescription);
        };

        if (GameData.high_wave > 0)
        {
            ChilliConnect.AddScoreRequestDesc requestDesc = new ChilliConnect.AddScoreRequestDesc(GameData.high_wave, "MaxWave");
            m_leaderboards.AddScore(requestDesc, successCallback, errorCallback);
        }
    }

    /// <summary>
    /// Same pattern, for GameData.max_bottles on the Bottles board.
    /// </summary>
    public IEnumerator LeaderboardsBottles()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreResponse> successCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreResponse response) =>
        {
            Debug.Log("New score was succesfully added: ");

        };

        System.Action<ChilliConnect.AddScoreRequest, ChilliConnect.AddScoreError> errorCallback = (ChilliConnect.AddScoreRequest request, ChilliConnect.AddScoreError error) =>
        {
            Debug.Log("An error occurred while adding score: " + error.ErrorDescription);
        };

        if (GameData.max_bottles > 0)
        {
            ChilliConnect.AddScoreRequestDesc requestDesc = new ChilliConnect.AddScoreRequestDesc(GameData.max_bottles, "Bottles");
            m_leaderboards.AddScore(requestDesc, successCallback, errorCallback);
        }
    }

    /// <summary>
    /// Fills the HighScore table as two parallel text fields with one line per entry, names in one
    /// and scores in the other, so line n of each belongs to the same player. Page 1 clears both
    /// fields and then requests page 2, which appends. Page 2 starts nothing further, so called
    /// with 1 it shows at most 40 rows.
    /// </summary>
    public IEnumerator LoadLeaderboardsHighScore(int page)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresResponse> successCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresResponse response) =>
        {
            // Whether to clear is decided from the page in the response, not the argument.
            if (response.Page == 1)
            {
                m_menu.leaderboards_Hi_Scores_Names.text = string.Empty;
                m_menu.leaderboards_Hi_Scores_Scores.text = string.Empty;
            }

            // Takes at most 20 rows per page, fewer if the page is shorter.
            for (int i = 0; i < 20 && i < response.Scores.Count; i++)
            {
                // A player without a UserName is listed as Player_ followed by the first six
                // characters of their id.
                if (response.Scores[i].UserName == string.Empty || response.Scores[i].UserName == null)
                {
                    m_menu.leaderboards_Hi_Scores_Names.text += "Player_" + response.Scores[i].ChilliConnectId.Substring(0, 6) + "\n";
                }
                else
                {
                    m_menu.leaderboards_Hi_Scores_Names.text += response.Scores[i].UserName + "\n";
                }

                m_menu.leaderboards_Hi_Scores_Scores.text += response.Scores[i].Score + "\n";

            }

            if (response.Page == 1)
            {
                StartCoroutine(LoadLeaderboardsHighScore(2));
            }
        };

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresError> errorCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresError error) =>
        {
            Debug.Log("An error occurred while getting scores: " + error.ErrorDescription);

            // Only the names field shows the failure text; the scores field keeps whatever it
            // held.
            m_menu.leaderboards_Hi_Scores_Names.text = "Can't load leaderboards";
        };

        ChilliConnect.GetScoresRequestDesc requestDesc = new ChilliConnect.GetScoresRequestDesc("HighScore");
        requestDesc.Page = page;
        m_leaderboards.GetScores(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Shows the player's global rank and score on the HighScore board, next to the UserName from
    /// PlayerPrefs, or an empty name if none is stored.
    /// </summary>
    public IEnumerator LoadPlayerLeaderboardsHighScore()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreResponse> successCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreResponse response) =>
        {
            m_menu.leaderboards_Hi_Scores_Player_Pos.text = response.GlobalRank.ToString();
            m_menu.leaderboards_Hi_Scores_Player_Name.text = PlayerPrefs.GetString("UserName", string.Empty);
            m_menu.leaderboards_Hi_Scores_Player_Score.text = response.Score.ToString();
        };

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreError> errorCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreError error) =>
        {
            Debug.Log("An error occurred while getting score: " + error.ErrorDescription);
        };

        m_leaderboards.GetPlayerScore("HighScore", successCallback, errorCallback);
    }

    /// <summary>
    /// Same two-page fill as LoadLeaderboardsHighScore, for the MaxWave board and the Top_Waves
    /// fields.
    /// </summary>
    public IEnumerator LoadLeaderboardsMaxWave(int page)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresResponse> successCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresResponse response) =>
        {
            if (response.Page == 1)
            {
                m_menu.leaderboards_Top_Waves_Names.text = string.Empty;
                m_menu.leaderboards_Top_Waves_Scores.text = string.Empty;
            }

            for (int i = 0; i < 20 && i < response.Scores.Count; i++)
            {
                if (response.Scores[i].UserName == string.Empty || response.Scores[i].UserName == null)
                {
                    m_menu.leaderboards_Top_Waves_Names.text += "Player_" + response.Scores[i].ChilliConnectId.Substring(0, 6) + "\n";
                }
                else
                {
                    m_menu.leaderboards_Top_Waves_Names.text += response.Scores[i].UserName + "\n";
                }
                m_menu.leaderboards_Top_Waves_Scores.text += response.Scores[i].Score + "\n";

            }

            if (response.Page == 1)
            {
                StartCoroutine(LoadLeaderboardsMaxWave(2));
            }
        };

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresError> errorCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresError error) =>
        {
            Debug.Log("An error occurred while getting scores: " + error.ErrorDescription);

            m_menu.leaderboards_Top_Waves_Names.text = "Can't load leaderboards";
        };

        ChilliConnect.GetScoresRequestDesc requestDesc = new ChilliConnect.GetScoresRequestDesc("MaxWave");
        requestDesc.Page = page;
        m_leaderboards.GetScores(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// MaxWave counterpart of LoadPlayerLeaderboardsHighScore, writing to the Top_Waves player
    /// fields.
    /// </summary>
    public IEnumerator LoadPlayerLeaderboardsMaxWave()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreResponse> successCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreResponse response) =>
        {
            m_menu.leaderboards_Top_Waves_Player_Pos.text = response.GlobalRank.ToString();
            m_menu.leaderboards_Top_Waves_Player_Name.text = PlayerPrefs.GetString("UserName", string.Empty);
            m_menu.leaderboards_Top_Waves_Player_Score.text = response.Score.ToString();
        };

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreError> errorCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreError error) =>
        {
            Debug.Log("An error occurred while getting score: " + error.ErrorDescription);
        };

        m_leaderboards.GetPlayerScore("MaxWave", successCallback, errorCallback);
    }

    /// <summary>
    /// Same two-page fill, for the Bottles board and its fields.
    /// </summary>
    public IEnumerator LoadLeaderboardsBottles(int page)
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresResponse> successCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresResponse response) =>
        {
            if (response.Page == 1)
            {
                m_menu.leaderboards_Bottles_Names.text = string.Empty;
                m_menu.leaderboards_Bottles_Scores.text = string.Empty;
            }

            for (int i = 0; i < 20 && i < response.Scores.Count; i++)
            {
                if (response.Scores[i].UserName == string.Empty || response.Scores[i].UserName == null)
                {
                    m_menu.leaderboards_Bottles_Names.text += "Player_" + response.Scores[i].ChilliConnectId.Substring(0, 6) + "\n";
                }
                else
                {
                    m_menu.leaderboards_Bottles_Names.text += response.Scores[i].UserName + "\n";
                }
                    m_menu.leaderboards_Bottles_Scores.text += response.Scores[i].Score + "\n";

            }

            if (response.Page == 1)
            {
                StartCoroutine(LoadLeaderboardsBottles(2));
            }
        };

        System.Action<ChilliConnect.GetScoresRequest, ChilliConnect.GetScoresError> errorCallback = (ChilliConnect.GetScoresRequest request, ChilliConnect.GetScoresError error) =>
        {
            Debug.Log("An error occurred while getting scores: " + error.ErrorDescription);

            m_menu.leaderboards_Bottles_Names.text = "Can't load leaderboards";
        };

        ChilliConnect.GetScoresRequestDesc requestDesc = new ChilliConnect.GetScoresRequestDesc("Bottles");
        requestDesc.Page = page;
        m_leaderboards.GetScores(requestDesc, successCallback, errorCallback);
    }

    /// <summary>
    /// Bottles counterpart of the player rank display.
    /// </summary>
    public IEnumerator LoadPlayerLeaderboardsBottles()
    {
        yield return StartCoroutine(StartPing());
        if (GameData.device_connected == false) yield break;

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreResponse> successCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreResponse response) =>
        {
            m_menu.leaderboards_Bottles_Player_Pos.text = response.GlobalRank.ToString();
            m_menu.leaderboards_Bottles_Player_Name.text = PlayerPrefs.GetString("UserName", string.Empty);
            m_menu.leaderboards_Bottles_Player_Score.text = response.Score.ToString();
        };

        System.Action<ChilliConnect.GetPlayerScoreRequest, ChilliConnect.GetPlayerScoreError> errorCallback = (ChilliConnect.GetPlayerScoreRequest request, ChilliConnect.GetPlayerScoreError error) =>
        {
            Debug.Log("An error occurred while getting score: " + error.ErrorDescription);
        };

        m_leaderboards.GetPlayerScore("Bottles", successCallback, errorCallback);
    }

    /// <summary>
    /// Static so that Get works from any script; only the constructor writes it.
    /// </summary>
    private static GameDataChilliConnect s_singletonInstance = null;
}
