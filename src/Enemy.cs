using UnityEngine;

/// <summary>
/// The opponent. It decides to draw by itself once its wait is over; a player who draws before
/// that misfires in Survival.
/// </summary>
public class Enemy : MonoBehaviour
{
	public bool Innocent, Dead, GunLost, DecisionMade, firstdecisionmade;
	// Seconds before the enemy decides.
	public float wait;

	void Update ()
	{
		if (DecisionMade == false)
		{
			wait -= Time.deltaTime;
			if (wait <= 0)
			{
				DecisionMade = true;
				firstdecisionmade = true;
			}
		}
	}
}
