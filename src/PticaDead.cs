/*
 * Reacts to a hit from either side's bullet: the first hit knocks the body loose and pays rewards,
 * and every hit unlocks achievement 45 and halves the bullet's velocity onto this body.
 */
using UnityEngine;

public class PticaDead : MonoBehaviour 
{
	bool played;

	void OnCollisionEnter2D(Collision2D coll)
    {
    	if(coll.collider.tag == "P_Bullet" || coll.collider.tag == "E_Bullet")
    	{
    		GameData.UnlockAchievement (45);
			if (played == false)
			{
				// Reward shrinks with level: at level 4, 100 / (4 / 2) adds 50 experience.
				GameData.experience += (100f / ((GameData.level / 2f)));

    			GameObject.Find ("Rules").GetComponent<Rules> ().FameGainLoss(transform.position, 250, true);
				GameObject.Find ("Chip").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("PTICA").GetComponent<Animator> ().SetBool ("dead", true);
				GetComponent<Rigidbody2D> ().isKinematic = false;
				GetComponent<Rigidbody2D> ().AddTorque (Random.Range (-150f, 150f));
				played = true;
			}
			GetComponent<Rigidbody2D> ().velocity = coll.collider.GetComponent<Rigidbody2D> ().velocity / 2;
    	}
    }
	
}
