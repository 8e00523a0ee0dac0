/*
 * Runs the main menu scene: it routes the player between the account panels, the menu screens and
 * the settings, and starts the game modes through the object named LoadingScreen. Start fetches
 * the message-of-the-day and list files, finds the persistent GameData object and links itself to
 * its online component, then picks the account panel or the main menu from the stored UserName.
 * Account actions start coroutines on m_gameDataChilliConnect, which reports progress back through
 * ShowSavingLoadingState, HideSavingLoadingState and ShowErrorMessage. Settings and statistics are
 * read from and written to static GameData fields. Update polls the downloads and restarts the
 * scene when the stored language changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Found on the GameData object in Start; every login, registration and leaderboard coroutine
	/// runs on this component.
	/// </summary>
	public GameDataChilliConnect m_gameDataChilliConnect;
	public GameData m_gameData;

	// Player screen
	public GameObject heroiclabs_panel;
	public GameObject wait_screen;
		public GameObject saving_text;
		public GameObject loading_text;
		public GameObject checking_text;
	public GameObject register_panel;
		public InputField registration_player_name;
		public InputField registration_player_nickname;
		public InputField registration_player_email;
		public InputField registration_player_password;
		/// <summary>
		/// Flipped by TogglePolicy; Register shows an error and does nothing else while this is
		/// false.
		/// </summary>
		public bool agree_policy;
	public GameObject guest_panel;
		public InputField guest_player_nickname;
	public GameObject login_panel;
		public InputField login_player_email;
		public InputField login_player_password;
	public GameObject player_information_panel;
		public InputField player_information_name;
		public InputField player_information_nickname;
		public InputField player_information_email;
	// Error
	bool panel_button_pressed;
	public GameObject error_message_panel;
		public Text error_message_text;
	// Connection status
	public GameObject device_connected;
	public GameObject device_not_connected;
	// Corner
	public Text corner_player_nickname;
	public GameObject account_type_icon;
		public Sprite[] account_type_icons;
	public GameObject logout_button;
	public Text saving_loading_state;
	/// <summary>
	/// Gate for PlaySurvival, PlayVersus, PlayBottles, PlayRagdolls and Quit.
	/// ShowSavingLoadingState clears it and HideSavingLoadingState sets it, so no scene can load
	/// and the app cannot quit while a save or load is shown.
	/// </summary>
	bool ready;

	// Message of the day
	public GameObject message_of_the_day_button;
	public GameObject vk_button;
	public GameObject twitter_button;
	public GameObject message_of_the_day;
	public Text message_of_the_day_text;
	/// <summary>
	/// Requests started in LoadDataFromWebsite and polled every frame through
	/// CheckForNewMessageOfTheDay until they finish.
	/// </summary>
	WWW english_message_of_the_day, russian_message_of_the_day, portuguese_message_of_the_day;
	bool new_message_of_the_day_available;
	WWW vip_list;
	WWW ban_list;
	/// <summary>
	/// Language the scene was built with. Update compares it with GameData.language_settings to
	/// detect a change made elsewhere.
	/// </summary>
	string menu_language;

	// Main menu
	public GameObject main_menu;
	public GameObject mode_select;
	public GameObject settings;
	public Text language_settings_value;
	public Text blood_settings_value;
	public Text audio_settings_value;
	public GameObject statistics;
	public Text level;
	public Text score;
	public Text wave;
	public Text deaths;
	public Text shots;
	public Text innocents;
	public Text kills;
	public GameObject achievements;
	public GameObject achievements_button;
	public Text achievementsStatusText;
	public GameObject leaderboards;
	public GameObject leaderboards_button;
	public Text leaderboards_Hi_Scores_Names;
	public Text leaderboards_Hi_Scores_Scores;
	public Text leaderboards_Hi_Scores_Player_Pos;
	public Text leaderboards_Hi_Scores_Player_Name;
	public Text leaderboards_Hi_Scores_Player_Score;
	public Text leaderboards_Bottles_Names;
	public Text leaderboards_Bottles_Scores;
	public Text leaderboards_Bottles_Player_Pos;
	public Text leaderboards_Bottles_Player_Name;
	public Text leaderboards_Bottles_Player_Score;
	public Text leaderboards_Top_Waves_Names;
	public Text leaderboards_Top_Waves_Scores;
	public Text leaderboards_Top_Waves_Player_Pos;
	public Text leaderboards_Top_Waves_Player_Name;
	public Text leaderboards_Top_Waves_Player_Score;
	public GameObject credits;
	public GameObject quit_button;

	// Other
	public Text lifetime_leaderboard;
	public Text monthly_leaderboard;
	public Text waves_leaderboard;
	public Text achievements_list;
	public GameObject achievements_1;
	public GameObject achievements_back_button;
	public GameObject versus_button;

	List<GameObject> achievement_texts = new List<GameObject>();

	void Start () {
		// Started first so the downloads run while the rest of the menu is set up.
		LoadDataFromWebsite();

		if (GameObject.Find("GameData")) {
			m_gameDataChilliConnect = GameObject.Find("GameData").GetComponent<GameDataChilliConnect>();
			// Gives the online component a reference back to this menu so it can drive the wait
			// screen and error panel.
			m_gameDataChilliConnect.m_menu = this;
			m_gameData = GameObject.Find("GameData").GetComponent<GameData>();
		} else {
			SceneManager.LoadScene(0);
		}

		// Connection indicators: the connected icon shows only when the device is online now but
		// was offline at start; the offline icon shows only when it is offline now and was at
		// start. If it started online, both are hidden. The Back_From_ methods repeat this same
		// check.
		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}

		// The callback is empty, so the result of the sign-in is ignored.
		Social.localUser.Authenticate (success => {});

		ready = true;
		
		menu_language = GameData.language_settings;

		ready = true;

		// Set by ChangeLanguage before the reload; it is cleared here so later loads of the menu
		// skip this block.
		if (GameData.language_switched) {
			main_menu.SetActive(false);
			settings.SetActive(true);
			GameData.language_switched = false;

			switch (GameData.language_settings) {
				case "English":
				language_settings_value.GetComponent<Text>().text = "中文";
				break;
				case "Russian":
				language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
				break;
				default:
				if (Application.systemLanguage == SystemLanguage.Russian) {
					language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
				} else {
					language_settings_value.GetComponent<Text>().text = "ENGLISH";
				}
				break;
			}
			switch (GameData.blood_settings) {
				case "Enabled":
				blood_settings_value.GetComponent<Text>().text = "ENABLED";
				break;
				case "Disabled":
				blood_settings_value.GetComponent<Text>().text = "DISABLED";
				break;
				default:
				blood_settings_value.GetComponent<Text>().text = "ENABLED";
				break;
			}
			switch (GameData.audio_settings) {
				case "Enabled":
				audio_settings_value.GetComponent<Text>().text = "ENABLED";
				break;
				case "NoSounds":
				audio_settings_value.GetComponent<Text>().text = "MUTE SOUNDS";
				break;
				case "NoMusic":
				audio_settings_value.GetComponent<Text>().text = "MUTE MUSIC";
				break;
				case "Disabled":
				audio_settings_value.GetComponent<Text>().text = "DISABLED";
				break;
				default:
				audio_settings_value.GetComponent<Text>().text = "ENABLED";
				break;
			}
			Translator.Translate();
		}

		// Reset on every menu start; PlayBottles sets it to "True" just before loading its scene.
		PlayerPrefs.SetString("LoadedBottlesSceneFromMenu", "False");
		// With no stored name the registration panel is shown. The corner text is only filled in
		// the else branch, so in that case it keeps its scene value.
		if (PlayerPrefs.GetString("UserName") == null || PlayerPrefs.GetString("UserName") == string.Empty) {
			main_menu.SetActive(false);
			heroiclabs_panel.SetActive(true);
			ShowRegistrationPanel();
		} else {
			main_menu.SetActive(true);
			heroiclabs_panel.SetActive(false);

			corner_player_nickname.text = PlayerPrefs.GetString("UserName");
		}

		// An empty corner name means there is no player name yet, so the guest panel replaces
		// whatever panel is showing.
		if (corner_player_nickname.text == string.Empty) {
			ShowGuestPanel();
		}
		
		settings.SetActive(false);
	}

	void Update () {
		// Catches a language change made outside ChangeLanguage. menu_language is updated first,
		// so the reload is requested only once.
		if (menu_language != GameData.language_settings) {
			print("Menu language: " + menu_language + " Storage language: " + GameData.language_settings + " <color=red>Scene will be restarted.</color>");
			menu_language = GameData.language_settings;
			GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 1);
		}
		
		CheckForNewMessageOfTheDay();

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
		}
	}

	/// <summary>
	/// Chooses the account panel from stored prefs. With a name and an email it shows the player's
	/// details. With a name but no email it shows the login panel and then copies the name into the
	/// registration and guest fields. ShowLoginPanel blanks those fields, so the copy must come
	/// after it. With no name it shows the login panel.
	/// </summary>
	public void OpenPlayerScreen () {
		main_menu.SetActive(false);
		heroiclabs_panel.SetActive(true);
		corner_player_nickname.gameObject.SetActive(false);

		if (PlayerPrefs.GetString("UserName") != null && PlayerPrefs.GetString("UserName") != string.Empty) {
			if (PlayerPrefs.GetString("Email") != null && PlayerPrefs.GetString("Email") != string.Empty) {
				ShowPlayerInformationPanel();
			} else {
				ShowLoginPanel();
				registration_player_nickname.text = PlayerPrefs.GetString("UserName");
				guest_player_nickname.text = PlayerPrefs.GetString("UserName");
			}
		} else {
			ShowLoginPanel();
		}
	}
	/// <summary>
	/// Returns to the main menu and refreshes the corner name and connection icons. If there is
	/// still no name, the guest panel is opened again.
	/// </summary>
	public void ClosePlayerScreen () {
		main_menu.SetActive(true);
		heroiclabs_panel.SetActive(false);
		corner_player_nickname.text = PlayerPrefs.GetString("UserName");
		corner_player_nickname.gameObject.SetActive(true);
		
		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}


		if (corner_player_nickname.text == string.Empty) {
			ShowGuestPanel();
		}
	}

	/// <summary>
	/// Hides the other three account panels only when this one is not already open. The fields are
	/// reset on every call, with the nickname prefilled from the stored UserName.
	/// </summary>
	public void ShowRegistrationPanel () {
		PlayButtonSound();
		if (register_panel.activeSelf == false) {
			register_panel.SetActive(true);
			login_panel.SetActive(false);
			guest_panel.SetActive(false);
			player_information_panel.SetActive(false);
		}
		registration_player_name.text = string.Empty;
		registration_player_nickname.text = PlayerPrefs.GetString("UserName");
		registration_player_email.text = string.Empty;
		registration_player_password.text = string.Empty;
	}
	/// <summary>
	/// Checks run in this order: policy accepted, then online at start, then field lengths. Name
	/// and nickname need at least 3 characters and the password at least 6. For example, a name of
	/// "Al" fails. A new account is created only when neither the CCId nor the CCSecret key is
	/// stored; if either one exists, the typed details are sent to the existing account.
	/// </summary>
	public void Register () {
        if (agree_policy) {
            print("Trying to register with name: " + registration_player_name.text);
            if (GameData.device_start_connected) {
				if (registration_player_name.text.Length > 2 && registration_player_nickname.text.Length > 2 && registration_player_password.text.Length > 5) {
					if (!PlayerPrefs.HasKey("CCId") && !PlayerPrefs.HasKey("CCSecret")) {
						StartCoroutine(m_gameDataChilliConnect.CreateNewAccount());
					} else {
						StartCoroutine(m_gameDataChilliConnect.SetPlayerDetails(registration_player_name.text, registration_player_nickname.text, registration_player_email.text, registration_player_password.text));
					}
				} else {
					string error_message = "One or more of the provided fields were not correctly formatted. \n \n Name & NickName: 3-50 alpha, numeric, underscore or dash characters. \n Email: Unique email address. \n Password: 6 - 50 characters.";
					ShowErrorMessage(error_message);
				}
            } else {
                ShowErrorMessage("Your device is not connected to the internet. You can create a guest account and register with that account when connection is restored.");
            }
        } else {
            ShowErrorMessage("Please read and agree to the privacy policy before registering");
        }
        
	}
    
    public void TogglePolicy () {
        agree_policy = !agree_policy;
    }
    public void ShowPolicy () {
        Application.OpenURL("http://www.game-site.example/privacypolicy.htm");
    }

	/// <summary>
	/// Clears the login fields and also the registration and guest nickname fields, so callers that
	/// want those prefilled must set them afterwards.
	/// </summary>
	public void ShowLoginPanel () {
		PlayButtonSound();
		if (login_panel.activeSelf == false) {
			register_panel.SetActive(false);
			login_panel.SetActive(true);
			guest_panel.SetActive(false);
			player_information_panel.SetActive(false);
		}
		login_player_email.text = string.Empty;
		login_player_password.text = string.Empty;
		registration_player_nickname.text = string.Empty;
		guest_player_nickname.text = string.Empty;
	}
	/// <summary>
	/// Login is only tried when the device was online at start; otherwise an error message is
	/// shown.
	/// </summary>
	public void LogIn () {
		print("试图用电子邮件登录: " + login_player_email.text);
		if (GameData.device_start_connected) {
			StartCoroutine(m_gameDataChilliConnect.LogInUsingEmail(login_player_email.text, login_player_password.text));
		} else {
			ShowErrorMessage("您的设备没有连接到互联网。您现在可以创建一个游客帐户，或者在恢复连接时尝试登录.");
		}
	}

	public void ShowGuestPanel () {
		PlayButtonSound();
		if (guest_panel.activeSelf == false) {
			register_panel.SetActive(false);
			login_panel.SetActive(false);
			guest_panel.SetActive(true);
			player_information_panel.SetActive(false);
		}

		guest_player_nickname.text = PlayerPrefs.GetString("UserName");
		registration_player_name.text = string.Empty;
	}
	/// <summary>
	/// Saves the nickname as UserName before any network call, so a later offline start still finds
	/// a name. Online, it creates an account if neither CCId nor CCSecret is stored, and otherwise
	/// sends the guest details. Offline, it enables m_gameData and returns straight to the menu. A
	/// nickname of 2 characters or fewer only shows the error.
	/// </summary>
	public void Okay () {
		print("Trying to start as guest with nickname: " + guest_player_nickname.text);
		if (guest_player_nickname.text.Length > 2) {
			PlayerPrefs.SetString("UserName", guest_player_nickname.text);
			if (GameData.device_start_connected) {
				if (!PlayerPrefs.HasKey("CCId") && !PlayerPrefs.HasKey("CCSecret")) {
					StartCoroutine(m_gameDataChilliConnect.CreateNewAccount());
				} else {
					StartCoroutine(m_gameDataChilliConnect.SetGuestDetails(guest_player_nickname.text));
				}
			} else {
				m_gameData.enabled = true;
				ClosePlayerScreen();
			}
		} else {
			string error_message = "提供的字段格式不正确. \n \n 昵称: 3 - 50个字母、数字、下划线或破折号字符。";
			ShowErrorMessage(error_message);
		}
	}

	/// <summary>
	/// The fields are filled from prefs only when the panel opens, so calling this again while it
	/// is open does not refresh them.
	/// </summary>
	public void ShowPlayerInformationPanel () {
		PlayButtonSound();
		if (player_information_panel.activeSelf == false) {
			register_panel.SetActive(false);
			login_panel.SetActive(false);
			guest_panel.SetActive(false);
			player_information_panel.SetActive(true);
			player_information_name.text = PlayerPrefs.GetString("DisplayName");
			player_information_nickname.text = PlayerPrefs.GetString("UserName");
			player_information_email.text = PlayerPrefs.GetString("Email");
		}
	}
	/// <summary>
	/// Emptying the corner name makes CloseErrorMessage and ClosePlayerScreen send the player to
	/// the guest panel until a name is set again.
	/// </summary>
	public void LogOut () {
		print("Logging out");
		corner_player_nickname.text = string.Empty;
		GameData.ClearDataAndLoadDefaultValues();
		ShowLoginPanel();
	}

	/// <summary>
	/// With no player name, closing an error returns to the guest panel instead of the main menu,
	/// so the main menu cannot be reached without a nickname.
	/// </summary>
	public void CloseErrorMessage () {
		PlayButtonSound();
		if (corner_player_nickname.text == string.Empty) {
			main_menu.SetActive(false);
			heroiclabs_panel.SetActive(true);
			ShowGuestPanel();
		}

		error_message_text.text = string.Empty;
		error_message_panel.SetActive(false);
	}
	public void ShowErrorMessage (string error_text) {
		PlayButtonSound();
		error_message_text.text = error_text;
		// Runs after the new text is set, so the fresh message is part of the translation pass.
		Translator.Translate();
		error_message_panel.SetActive(true);
	}

	/// <summary>
	/// Only "CHECKING", "SAVING" and "LOADING" turn on a matching text object; any other state
	/// shows just the label and the wait screen. These text objects stay on until
	/// HideSavingLoadingState turns all of them off.
	/// </summary>
	public void ShowSavingLoadingState (string state) {
		logout_button.SetActive(false);
		saving_loading_state.gameObject.SetActive(true);
		saving_loading_state.text = state;
		if (state == "CHECKING") {
			checking_text.SetActive(true);
		}
		if (state == "SAVING") {
			saving_text.SetActive(true);
		}
		if (state == "LOADING") {
			loading_text.SetActive(true);
		}
		wait_screen.SetActive(true);
		Translator.Translate();
		ready = false;
	}
	public void HideSavingLoadingState () {
		saving_loading_state.gameObject.SetActive(false);
		logout_button.SetActive(true);
		wait_screen.SetActive(false);
		checking_text.SetActive(false);
		saving_text.SetActive(false);
		loading_text.SetActive(false);
		ready = true;
	}

	/// <summary>
	/// Replaces any earlier requests. The three message requests are read here; the other two
	/// results are stored in their fields.
	/// </summary>
	public void LoadDataFromWebsite () {
		english_message_of_the_day = new WWW("http://www.game-site.example/motd_eng.txt");
		russian_message_of_the_day = new WWW("http://www.game-site.example/motd_rus.txt");
		portuguese_message_of_the_day = new WWW("http://www.game-site.example/motd_por.txt");
		vip_list = new WWW("http://www.game-site.example/vipsid.txt");
		ban_list = new WWW("http://www.game-site.example/blacklist.txt");
	}

	void CheckForNewMessageOfTheDay () {
		// A message is new once it has arrived without an error and differs from the last one shown.
		WWW message = MessageOfTheDayForLanguage();
		new_message_of_the_day_available = message.isDone && string.IsNullOrEmpty(message.error) && message.text != GameData.previous_message_of_the_day;
		message_of_the_day_button.SetActive(new_message_of_the_day_available);
	}

	/// <summary>
	/// Picks the request by menu_language. Only "Russian" and "Portuguese" have their own files;
	/// every other value, including an empty one, uses the English file.
	/// </summary>
	WWW MessageOfTheDayForLanguage () {
		switch (menu_language) {
			case "Russian":
			return russian_message_of_the_day;
			case "Portuguese":
			return portuguese_message_of_the_day;
			default:
			return english_message_of_the_day;
		}
	}

	public void ShowMessageOfTheDay () {
		PlayButtonSound();
		// May be called before the download finishes if wired to a button directly; the visible
		// button only appears once the request is done without error.
		message_of_the_day_text.text = MessageOfTheDayForLanguage().text;
		message_of_the_day.SetActive(true);
	}
	public void CloseMessageOfTheDay () {
		PlayButtonSound();
		// Storing the shown text as the previous message makes the next CheckForNewMessageOfTheDay
		// compare equal and hide the button.
		GameData.previous_message_of_the_day = message_of_the_day_text.text;
		PlayerPrefs.SetString("MessageOfTheDayShown", "True");
		GameData.message_of_the_day_shown = "True";
		message_of_the_day.SetActive(false);
	}

	public void Show_Mode_Select () {
		PlayButtonSound();
		main_menu.SetActive(false);
		mode_select.SetActive(true);
	}

	public void Back_From_Mode_Select () {
		PlayButtonSound();
		main_menu.SetActive(true);
		mode_select.SetActive(false);

		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}
	}

	public void PlaySurvival () {
		if (ready) {
			PlayButtonSound();
			GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 2);
		}
	}
	/// <summary>
	/// Both versus scores are zeroed before the scene loads, so each versus session starts at 0–0.
	/// </summary>
	public void PlayVersus () {
		if (ready) {
			PlayButtonSound();
			GameData.player1_versus_score = 0;
			GameData.player2_versus_score = 0;
			GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 3);
		}
	}
	/// <summary>
	/// The pref marks that the bottles scene was entered from the menu; Start resets it to "False"
	/// whenever the menu loads again.
	/// </summary>
	public void PlayBottles () {
		if (ready) {
			PlayButtonSound();
			PlayerPrefs.SetString("LoadedBottlesSceneFromMenu", "True");
			GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 4);
		}
	}

	/// <summary>
	/// Sets the three labels from the stored settings. Unknown or empty values fall to the default
	/// branch; for the language label, that branch checks the system language.
	/// </summary>
	public void Show_Settings () {
		PlayButtonSound();
		main_menu.SetActive(false);
		settings.SetActive(true);

		switch (GameData.language_settings) {
			case "English":
			language_settings_value.GetComponent<Text>().text = "中文";
			break;
			case "Russian":
			language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
			break;
			default:
			if (Application.systemLanguage == SystemLanguage.Russian) {
				language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
			} else {
				language_settings_value.GetComponent<Text>().text = "中文";
			}
			break;
		}
		switch (GameData.blood_settings) {
			case "Enabled":
			blood_settings_value.GetComponent<Text>().text = "显示";
			break;
			case "Disabled":
			blood_settings_value.GetComponent<Text>().text = "关闭";
			break;
			default:
			blood_settings_value.GetComponent<Text>().text = "显示";
			break;
		}
		switch (GameData.audio_settings) {
			case "Enabled":
			audio_settings_value.GetComponent<Text>().text = "正常";
			break;
			case "NoSounds":
			audio_settings_value.GetComponent<Text>().text = "静音";
			break;
			case "NoMusic":
			audio_settings_value.GetComponent<Text>().text = "静音";
			break;
			case "Disabled":
			audio_settings_value.GetComponent<Text>().text = "关闭";
			break;
			default:
			audio_settings_value.GetComponent<Text>().text = "开启";
			break;
		}

		Translator.Translate();
	}
	/// <summary>
	/// Toggles between "Russian" and "English". Any other stored value takes the system language:
	/// Russian on a Russian system, otherwise English. menu_language is set to match, so Update
	/// does not start a second reload. language_switched tells the reloaded Start to open settings.
	/// </summary>
	public void ChangeLanguage () {
		PlayButtonSound();
		GameData.language_switched = true;

		switch (GameData.language_settings) {
			case "English":
			GameData.language_settings = "Russian";
			menu_language = "Russian";
			language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
			break;
			case "Russian":
			GameData.language_settings = "English";
			menu_language = "English";
			language_settings_value.GetComponent<Text>().text = "ENGLISh";
			break;
			default:
			if (Application.systemLanguage == SystemLanguage.Russian) {
				GameData.language_settings = "Russian";
				menu_language = "Russian";
				language_settings_value.GetComponent<Text>().text = "РУССКИЙ";
			} else {
				GameData.language_settings = "English";
				menu_language = "English";
				language_settings_value.GetComponent<Text>().text = "中文";
			}
			break;
		}

		// Saved before the reload so the new scene reads the chosen language.
		GameData.SaveDeviceData();
		GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 1);
	}
	/// <summary>
	/// Two-state toggle; an unknown value is reset to "Enabled".
	/// </summary>
	public void ChangeBlood () {
		PlayButtonSound();
		switch (GameData.blood_settings) {
			case "Enabled":
			GameData.blood_settings = "Disabled";
			blood_settings_value.GetComponent<Text>().text = "不显示";
			break;
			case "Disabled":
			GameData.blood_settings = "Enabled";
			blood_settings_value.GetComponent<Text>().text = "显示";
			break;
			default:
			GameData.blood_settings = "Enabled";
			blood_settings_value.GetComponent<Text>().text = "ENABLED";
			break;
		}

		Translator.Translate();
	}
	/// <summary>
	/// Cycles Enabled → NoSounds → NoMusic → Disabled → Enabled; an unknown value goes to Enabled.
	/// PlayButtonSound is called only in the NoSounds, Disabled and default branches, each before
	/// the new setting is assigned.
	/// </summary>
	public void ChangeMuted () {
		switch (GameData.audio_settings) {
			case "Enabled":
			GameData.audio_settings = "NoSounds";
			audio_settings_value.GetComponent<Text>().text = "静音";
			break;
			case "NoSounds":
			PlayButtonSound();
			GameData.audio_settings = "NoMusic";
			audio_settings_value.GetComponent<Text>().text = "静音";
			break;
			case "NoMusic":
			GameData.audio_settings = "Disabled";
			audio_settings_value.GetComponent<Text>().text = "关闭";
			break;
			case "Disabled":
			PlayButtonSound();
			GameData.audio_settings = "Enabled";
			audio_settings_value.GetComponent<Text>().text = "正常";
			break;
			default:
			PlayButtonSound();
			GameData.audio_settings = "Enabled";
			audio_settings_value.GetComponent<Text>().text = "ENABLED";
			break;
		}

		print (GameData.audio_settings);
		Translator.Translate();
	}
	public void Back_From_Settings () {
		// Settings are saved before leaving, so changes made with ChangeBlood and ChangeMuted
		// persist even though those methods do not save.
		GameData.SaveDeviceData();
		PlayButtonSound();
		settings.SetActive(false);
		main_menu.SetActive(true);

		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}
	}

	public void Show_Statistics () {
		PlayButtonSound();

		main_menu.SetActive(false);
		statistics.SetActive(true);
		level.text = GameData.level.ToString();
		score.text = GameData.high_score.ToString();
		wave.text = GameData.high_wave.ToString();
		shots.GetComponent<Text>().text = GameData.shots_made.ToString();
		innocents.GetComponent<Text>().text = GameData.innocents_died.ToString();
		deaths.GetComponent<Text>().text = GameData.deaths.ToString();
		kills.GetComponent<Text>().text = GameData.kills.ToString();
	}
	public void Back_From_Statistics () {
		PlayButtonSound();

		statistics.SetActive(false);
		main_menu.SetActive(true);

		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}
	}

	/// <summary>
	/// Needs the device to have been online at start. It starts six coroutines at once, three for
	/// the player's own entries and three for the boards, and shows the panel right away without
	/// waiting for them.
	/// </summary>
	public void Show_Leaderboards () {
		if (GameData.device_start_connected) {
			corner_player_nickname.gameObject.SetActive(false);

			StartCoroutine(m_gameDataChilliConnect.LoadPlayerLeaderboardsHighScore());
			StartCoroutine(m_gameDataChilliConnect.LoadPlayerLeaderboardsMaxWave());
			StartCoroutine (m_gameDataChilliConnect.LoadPlayerLeaderboardsBottles ());

			StartCoroutine(m_gameDataChilliConnect.LoadLeaderboardsHighScore(1));
			StartCoroutine(m_gameDataChilliConnect.LoadLeaderboardsMaxWave(1));
			StartCoroutine (m_gameDataChilliConnect.LoadLeaderboardsBottles (1));

			leaderboards.SetActive(true);
			statistics.SetActive(false);
		} else {
			ShowErrorMessage("排行榜目前不可用。");
		}
	}

	public void Back_From_Leaderboards () {
		corner_player_nickname.gameObject.SetActive(true);
		PlayButtonSound();
		leaderboards.SetActive(false);
		statistics.SetActive(true);
	}

	public void Show_Achievements () {
		PlayButtonSound();

		achievementsStatusText.text = string.Empty;
		// Adds one line for each of indices 0 to 40. A progress above 0 gives a blank line and
		// anything else gives the locked text; for example, progress {0, 3} gives a locked line
		// and then a blank one. The achievements_progress array must have at least 41 entries.
		for (int i = 0; i < 41; i++) {
			if (GameData.achievements_progress[i] > 0) {
				achievementsStatusText.text = achievementsStatusText.text + "\n";
			} else {
				achievementsStatusText.text = achievementsStatusText.text + "锁定\n";
			}
		}
		
		corner_player_nickname.gameObject.SetActive(false);
		statistics.SetActive(false);
		achievements.SetActive(true);
	}
	public void Back_From_Achievements () {
		PlayButtonSound();
		corner_player_nickname.gameObject.SetActive(true);
		statistics.SetActive(true);
		achievements.SetActive(false);
	}

	public void Show_Credits () {
		PlayButtonSound();
		credits.SetActive(true);
		main_menu.SetActive(false);
	}
	public void Back_From_Credits () {
		PlayButtonSound();
		credits.SetActive(false);
		main_menu.SetActive(true);

		if (GameData.device_connected && !GameData.device_start_connected) {
			device_connected.SetActive(true);
		} else {
			device_connected.SetActive(false);
		}
		if (!GameData.device_connected && !GameData.device_start_connected) {
			device_not_connected.SetActive(true);
		} else {
			device_not_connected.SetActive(false);
		}
	}
	public void Quit () {
		if (ready) {
			PlayButtonSound();
			Application.Quit();
		}
	}

	public void OpenSequel () {
		PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
	}

	public void OpenDEULTwitter () {
		PlayButtonSound();
		Application.OpenURL("https://twitter.com/examplegame");
	}
	public void OpenLanvalorGamesTwitter () {
		PlayButtonSound();
		Application.OpenURL("https://twitter.com/examplestudio");
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so an active object named Click with an
	/// AudioSource must be in the scene, or this call throws.
	/// </summary>
	public void PlayButtonSound () {
		GameObject.Find("Click").GetComponent<AudioSource>().Play();
	}

	public void PlayRagdolls () {
		if (ready) {
			PlayButtonSound();
			GameObject.Find("LoadingScreen").SendMessage("LoadLevel", 5);
		}
	}
	
	/// <summary>
	/// Writes the reset values to prefs, then reads them back so the static GameData copies match
	/// what is stored. PlayerPrefs.Save writes them to disk at once rather than at quit.
	/// </summary>
	public void ResetTutorials () {
		PlayButtonSound();
		PlayerPrefs.SetString("TutorialShown", "False");
		PlayerPrefs.SetInt("ragdoll_explanation", 0);
		PlayerPrefs.SetInt("versus_explanation", 0);
		GameData.m_TutorialShown = PlayerPrefs.GetString("TutorialShown", "False");
		GameData.m_ragdoll_explanation = PlayerPrefs.GetInt("ragdoll_explanation", 0);
		GameData.m_versus_explanation = PlayerPrefs.GetInt("versus_explanation", 0);
		PlayerPrefs.Save();
	}
}
