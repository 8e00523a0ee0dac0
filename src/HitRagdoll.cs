using UnityEngine;

/// <summary>
/// On the hitting parts of a ragdoll figure: a hit on a part of another figure costs that figure
/// one point of health.
/// </summary>
public class HitRagdoll : MonoBehaviour
{
	void OnCollisionEnter2D (Collision2D coll)
	{
		RagdollFight other = coll.collider.GetComponentInParent<RagdollFight>();
		if (other != null && other != GetComponentInParent<RagdollFight>())
		{
			other.health--;
		}
	}
}
