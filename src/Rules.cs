using UnityEngine;

/// <summary>
/// The round's shared objects and sounds, and the fame that shots and hits win or lose.
/// </summary>
public class Rules : MonoBehaviour
{
	public GameObject restartNotification, Blocker, Fame;
	public AudioSource Shot, Misfire;
	public bool BulletsCollideHappened;

	public void FameGainLoss (Vector3 position, int amount, bool gain)
	{
		if (gain)
		{
			GameData.fame += amount;
		}
		else
		{
			GameData.fame -= amount;
		}
	}
}
