using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The "LoadingScreen" object of each scene. Other scripts reach it with
/// SendMessage("LoadLevel", index).
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	public void LoadLevel (int index)
	{
		SceneManager.LoadScene(index);
	}
}
