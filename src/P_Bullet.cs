using UnityEngine;

/// <summary>
/// A player's bullet. Player enables it on each new bullet; it flies along the bullet's rotation,
/// so that what it hits is knocked along.
/// </summary>
public class P_Bullet : MonoBehaviour
{
	public float speed;

	void Start ()
	{
		float angle = transform.eulerAngles.z * Mathf.Deg2Rad;
		GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * speed;
	}
}
