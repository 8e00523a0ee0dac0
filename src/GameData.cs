using UnityEngine;

/// <summary>
/// Holds the game's state in static fields and keeps it in PlayerPrefs, under the keys that
/// GameDataChilliConnect uploads and restores. It sits beside GameDataChilliConnect on the
/// persistent "GameData" object, starts disabled, and loads the saved values when that component
/// enables it.
/// </summary>
public class GameData : MonoBehaviour
{
	public static float experience;
	public static int level, fame;
	public static string nickname;
	public static int wave, high_wave, score, high_score, shots_made, kills, deaths, innocents_died, max_bottles;
	public static int player1_versus_score, player2_versus_score;
	public static bool device_connected, device_start_connected;
	public static string language_settings = string.Empty, blood_settings, audio_settings;
	public static bool language_switched;
	public static string previous_message_of_the_day, message_of_the_day_shown;
	public static int[] achievements_progress = new int[49];
	public static string m_TutorialShown;
	public static int m_ragdoll_explanation, m_versus_explanation;

	void Start ()
	{
		LoadDeviceData();
	}

	/// <summary>
	/// DataID goes up with every save, so this device's newer progress wins the DataID comparison
	/// in GameDataChilliConnect.GetPlayerData.
	/// </summary>
	public static void SaveDeviceData ()
	{
		PlayerPrefs.SetString("Language", language_settings);
		PlayerPrefs.SetString("Blood", blood_settings);
		PlayerPrefs.SetString("Audio", audio_settings);
		PlayerPrefs.SetInt("Score", score);
		PlayerPrefs.SetInt("HighScore", high_score);
		PlayerPrefs.SetInt("Wave", wave);
		PlayerPrefs.SetInt("MaxWave", high_wave);
		PlayerPrefs.SetInt("Kills", kills);
		PlayerPrefs.SetInt("Deaths", deaths);
		PlayerPrefs.SetInt("Innocents", innocents_died);
		PlayerPrefs.SetInt("Shots", shots_made);
		PlayerPrefs.SetInt("Bottles", max_bottles);
		PlayerPrefs.SetInt("Fame", fame);
		PlayerPrefs.SetInt("LVL", level);
		PlayerPrefs.SetFloat("EXP", experience);
		PlayerPrefs.SetString("TutorialShown", m_TutorialShown);
		PlayerPrefs.SetInt("ragdoll_explanation", m_ragdoll_explanation);
		PlayerPrefs.SetInt("versus_explanation", m_versus_explanation);
		for (int i = 0; i < achievements_progress.Length; i++)
		{
			PlayerPrefs.SetInt("AchievementProgress_" + i, achievements_progress[i]);
		}
		PlayerPrefs.SetString("PreviousMessageOfTheDay", previous_message_of_the_day);
		PlayerPrefs.SetString("MessageOfTheDayShown", message_of_the_day_shown);
		PlayerPrefs.SetInt("DataID", PlayerPrefs.GetInt("DataID", 0) + 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The defaults are those that GameDataChilliConnect.SetPlayerData uploads for a missing key,
	/// except Language: it stays empty until one is chosen, so the menu goes by the system language.
	/// </summary>
	public static void LoadDeviceData ()
	{
		nickname = PlayerPrefs.GetString("UserName");
		language_settings = PlayerPrefs.GetString("Language", string.Empty);
		blood_settings = PlayerPrefs.GetString("Blood", "Enabled");
		audio_settings = PlayerPrefs.GetString("Audio", "Enabled");
		score = PlayerPrefs.GetInt("Score", 0);
		high_score = PlayerPrefs.GetInt("HighScore", 0);
		wave = PlayerPrefs.GetInt("Wave", 0);
		high_wave = PlayerPrefs.GetInt("MaxWave", 0);
		kills = PlayerPrefs.GetInt("Kills", 0);
		deaths = PlayerPrefs.GetInt("Deaths", 0);
		innocents_died = PlayerPrefs.GetInt("Innocents", 0);
		shots_made = PlayerPrefs.GetInt("Shots", 0);
		max_bottles = PlayerPrefs.GetInt("Bottles", 0);
		fame = PlayerPrefs.GetInt("Fame", 0);
		level = PlayerPrefs.GetInt("LVL", 1);
		experience = PlayerPrefs.GetFloat("EXP", 0.0f);
		m_TutorialShown = PlayerPrefs.GetString("TutorialShown", "False");
		m_ragdoll_explanation = PlayerPrefs.GetInt("ragdoll_explanation", 0);
		m_versus_explanation = PlayerPrefs.GetInt("versus_explanation", 0);
		for (int i = 0; i < achievements_progress.Length; i++)
		{
			achievements_progress[i] = PlayerPrefs.GetInt("AchievementProgress_" + i, 0);
		}
		previous_message_of_the_day = PlayerPrefs.GetString("PreviousMessageOfTheDay");
		message_of_the_day_shown = PlayerPrefs.GetString("MessageOfTheDayShown", "False");
	}

	public static void UnlockAchievement (int id)
	{
		if (achievements_progress[id] > 0)
		{
			return;
		}
		achievements_progress[id] = 1;
		PlayerPrefs.SetInt("AchievementProgress_" + id, 1);
	}

	/// <summary>
	/// Log-out: every saved value goes, the account's id and secret with it.
	/// </summary>
	public static void ClearDataAndLoadDefaultValues ()
	{
		PlayerPrefs.DeleteAll();
		LoadDeviceData();
	}
}
