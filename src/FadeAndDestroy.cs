using UnityEngine;

/// <summary>
/// Added to each spent shell: its sprite fades out, then the shell is destroyed.
/// </summary>
public class FadeAndDestroy : MonoBehaviour
{
	// Seconds the fade takes.
	public float fadeTime = 1f;

	void Update ()
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		Color color = sprite.color;
		color.a -= Time.deltaTime / fadeTime;
		sprite.color = color;
		if (color.a <= 0)
		{
			Destroy(gameObject);
		}
	}
}
