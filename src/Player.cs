/*
 * Drives the player's gunfighter: the first click or tap aims and commits, the first shot fires
 * once the draw animation leaves its "Player" state, and further shots follow at a timed interval.
 * It also handles misfires, losing the gun and ragdoll death. Update reads input and sets
 * DecisionMade, PointToRotateTo and ReadyForNewShot. LateUpdate turns DecisionMade into the first
 * shot and sets ShotMade, which the interval code in Update needs before it runs. Behaviour
 * branches on the active scene name (Survival, Versus or Bottles) and on desktop versus mobile
 * platforms. Rules supplies sounds, UI objects and fame changes, and GameData holds shared
 * counters and records.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class Player : MonoBehaviour {

	public Rules Rules;
	public Enemy Enemy;

	public GameObject Body;
	public GameObject Shoulder, Arm;
	public GameObject Arm3, Arm2, Arm1;
	public GameObject BulletSpawner, Chamber, Muzzle;
	public GameObject Bullet, Shell;
	public GameObject PlayerAnimation;
	public GameObject HorseHead, HorseHead2;

	/// <summary>
	/// DecisionMade is set by the first accepted input. ShotMade is set once the first shot or
	/// misfire has resolved. Calculated makes the fame loss in LoseGun apply once. GotRagdollParts
	/// guards the one-time caching of Ragdoll.
	/// </summary>
	public bool DecisionMade, ShotMade, Misfired, GunLost, Dead, JustDied, GotRagdollParts, Calculated;
	/// <summary>
	/// Set when an interval-shot input is accepted and cleared as soon as that shot spawns; while
	/// it is set, a new input does not re-aim.
	/// </summary>
	public bool ReadyForNewShot;//autofier
	public bool KeepShooting;//autofier
	public bool windowShot;//window shot

	/// <summary>
	/// Aim angle in radians from the shoulder to the pointer, measured from the positive x axis;
	/// converted to degrees whenever it is applied to the shoulder.
	/// </summary>
	public float PointToRotateTo;

	/// <summary>
	/// FireRate counts down in seconds between interval shots and is refilled from FireRateReset
	/// after each one.
	/// </summary>
	public float FireRate, FireRateReset;

	public Sprite[] Sprites;

	Rigidbody2D[] Ragdoll;

	/// <summary>
	/// Records the wave reached, and primes the shot countdown so the first interval shot waits a
	/// full FireRateReset.
	/// </summary>
	void Start ()
	{
		if(GameData.wave > GameData.high_wave)
		{
			GameData.high_wave = GameData.wave;
		}
		FireRate = FireRateReset;
    }

	void LateUpdate () 
	{
		// Achievement 38 needs a window shot in Survival, the player alive and the enemy not
		// innocent, with the restart notification already showing; clearing windowShot stops it
		// unlocking every frame.
		if(SceneManager.GetActiveScene().name == "Survival" && windowShot == true && Dead == false && Rules.restartNotification.activeSelf == true && Enemy.Innocent == false)
		{
			GameData.UnlockAchievement (38);
			windowShot = false;
		}

		if (SceneManager.GetActiveScene ().name == "Survival" || SceneManager.GetActiveScene ().name == "Versus") 
		{
			if (DecisionMade)
			{
				if(!PlayerAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Player")) 
				{
					PlayerAnimation.SetActive(false);
					Shoulder.SetActive(true);
					ShowPlayer();
					// ShotMade makes this block run once, so the first shot or misfire happens a
					// single time per round.
					if (DecisionMade == true && Dead == false && GunLost == false && ShotMade == false) 
					{
						// Within this branch the scene is Survival or Versus. Versus always fires.
						// Survival fires only if the enemy has already decided; otherwise the
						// player drew too early and it counts as a misfire.
						if (SceneManager.GetActiveScene ().name == "Bottles" || SceneManager.GetActiveScene ().name == "Versus" || Enemy.firstdecisionmade == true) 
						{
							GameData.shots_made++;

							//Shell Spawning
							GameObject newShell = Instantiate (Shell, Chamber.transform.position, Shoulder.transform.rotation) as GameObject;
							newShell.GetComponent<Rigidbody2D> ().isKinematic = false;
							// The ejected shell gets a random kick of x in [-1, 1] and y in [3, 6]
							// and a spin of up to 0.6 either way; FadeAndDestroy is added to the
							// copy.
							newShell.GetComponent<Rigidbody2D> ().AddForce (new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (3f, 6f), 0), ForceMode2D.Impulse);
							newShell.GetComponent<Rigidbody2D> ().AddTorque (UnityEngine.Random.Range (-0.6f, 0.6f), ForceMode2D.Impulse);
							newShell.AddComponent<FadeAndDestroy> ();

							//Bullet Spawning
							GameObject newBullet = Instantiate (Bullet, BulletSpawner.transform.position, Shoulder.transform.rotation) as GameObject;
							// Only the spawned copy is made dynamic and has P_Bullet enabled; the
							// Bullet prefab itself is left as it is.
							newBullet.GetComponent<Rigidbody2D> ().isKinematic = false;
							newBullet.GetComponent<P_Bullet> ().enabled = true;

							Muzzle.GetComponent<Animator> ().Play ("Muzzle");
							Rules.Shot.Play ();
						} 
						else 
						{
							Misfired = true;
							// The "EARLY" text is looked up by name at the moment of the misfire
							// and shown to tell the player they drew first.
							GameObject.Find ("EARLY").GetComponent<Text> ().enabled = true;
							Rules.Misfire.Play ();
						}
						ShotMade = true;
					}
				}
			}
		}
		else if (SceneManager.GetActiveScene ().name == "Bottles") 
		{
			if (DecisionMade) 
			{
				if (!PlayerAnimation.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("Player")) 
				{
					PlayerAnimation.SetActive (false);
					Shoulder.SetActive (true);
					ShowPlayer ();
					if (DecisionMade == true && Dead == false && GunLost == false && ShotMade == false) 
					{
						// Inside the Bottles branch the scene test always holds, so the first shot
						// here never counts as a misfire.
						if (SceneManager.GetActiveScene ().name == "Bottles" || Enemy.DecisionMade == true) 
						{
							GameData.shots_made++;

							//Shell Spawning
							GameObject newShell = Instantiate (Shell, Chamber.transform.position, Shoulder.transform.rotation) as GameObject;
							newShell.GetComponent<Rigidbody2D> ().isKinematic = false;
							newShell.GetComponent<Rigidbody2D> ().AddForce (new Vector3 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (3f, 6f), 0), ForceMode2D.Impulse);
							newShell.GetComponent<Rigidbody2D> ().AddTorque (UnityEngine.Random.Range (-0.6f, 0.6f), ForceMode2D.Impulse);
							newShell.AddComponent<FadeAndDestroy> ();

							//Bullet Spawning
							GameObject newBullet = Instantiate (Bullet, BulletSpawner.transform.position, Shoulder.transform.rotation) as GameObject;
							newBullet.GetComponent<Rigidbody2D> ().isKinematic = false;
							newBullet.GetComponent<P_Bullet> ().enabled = true;

							Muzzle.GetComponent<Animator> ().Play ("Muzzle");
							Rules.Shot.Play ();
						} 
						else 
						{
							Misfired = true;
							Rules.Misfire.Play ();
						}
						ShotMade = true;
					}
				}
			}
		}
	}

	void Update () 
	{
		// While Misfired is set, Misfire runs every frame and handles its own input.
		if (Misfired == true) 
		{
			Misfire ();
		}

		if (Dead == false && ShotMade == false && GunLost == false) 
		{
			// Desktop input: a left click that is not over a UI element. Clicks on buttons
			// therefore do not count as a draw.
			if ((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) && Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject ())
			{
				PlayerAnimation.GetComponent<Animator> ().Play ("Player");

				// Atan2 of the world-space offset gives the angle; e.g. a pointer 1 unit right and
				// 1 up from the shoulder gives 0.785 rad, which is 45 degrees after Rad2Deg.
				PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.mousePosition).x - Shoulder.transform.position.x);
				Shoulder.transform.eulerAngles = new Vector3 (0, 0, PointToRotateTo * Mathf.Rad2Deg);

				DecisionMade = true;
			}
			else if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) && Input.touchCount > 0 && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
			{
				if (Input.GetTouch (0).phase == TouchPhase.Began) 
				{
					PlayerAnimation.GetComponent<Animator> ().Play ("Player");

					PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position).x - Shoulder.transform.position.x);
					Shoulder.transform.eulerAngles = new Vector3 (0, 0, PointToRotateTo * Mathf.Rad2Deg);

					DecisionMade = true;
				}
			}
		}

		//shoot by interval
		if(SceneManager.GetActiveScene().name == "Survival" || SceneManager.GetActiveScene().name == "Versus") 
		{
			// Interval shots in Survival and Versus start only after the first shot succeeded, the
			// enemy has decided and no restart notification is up. A misfire or lost gun stops
			// them.
			if((Rules.restartNotification.activeSelf == false) && (Enemy.DecisionMade == true) && ShotMade == true && Misfired == false && GunLost == false && Dead == false)
			{
				FireRate -= Time.deltaTime;
				// Once FireRate reaches zero it stays at or below zero until a shot fires, so the
				// next accepted tap fires in that same frame; e.g. with FireRateReset 0.5, taps
				// within half a second of a shot are ignored.
				if(FireRate <= 0)
				{
					if((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) && Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject())
					{
						if(ReadyForNewShot == false)
						{
							PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.mousePosition).x - Shoulder.transform.position.x);
						}
						ReadyForNewShot = true;
						KeepShooting = true;
					}
					else if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) && Input.touchCount > 0 && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
					{
						if(Input.GetTouch (0).phase == TouchPhase.Began)
						{
							if(ReadyForNewShot == false)
							{
								PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x - Shoulder.transform.position.x);
							}
							ReadyForNewShot = true;
							KeepShooting = true;
						}
					}
					// The shoulder is re-pointed every frame while the timer is expired, even with
					// no new input.
					Shoulder.transform.eulerAngles = new Vector3 (0, 0, PointToRotateTo * Mathf.Rad2Deg);
					
					if(ReadyForNewShot == true)
					{					
						GameData.shots_made++;

                        //Shell Spawning
                        GameObject newShell = Instantiate(Shell, Chamber.transform.position, Shoulder.transform.rotation) as GameObject;
                        newShell.GetComponent<Rigidbody2D>().isKinematic = false;
                        newShell.GetComponent<Rigidbody2D>().AddForce(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(3f, 6f), 0), ForceMode2D.Impulse);
                        newShell.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-0.6f, 0.6f), ForceMode2D.Impulse);
                        newShell.AddComponent<FadeAndDestroy>();

                        //Bullet Spawning
                        GameObject newBullet = Instantiate(Bullet, BulletSpawner.transform.position, Shoulder.transform.rotation) as GameObject;
                        newBullet.GetComponent<Rigidbody2D>().isKinematic = false;
                        newBullet.GetComponent<P_Bullet>().enabled = true;

                        Muzzle.GetComponent<Animator>().Play("Muzzle");
                        Rules.Shot.Play();
                        // Refill the countdown and clear the ready flag so the next shot needs a
                        // fresh input and a full interval.
                        FireRate = FireRateReset;
						ReadyForNewShot = false;
					}
				}
			}
		}
		else if(SceneManager.GetActiveScene().name == "Bottles") 
		{
			// Inside the Bottles branch the scene test makes the enemy and collision checks
			// irrelevant, so interval shots begin right after the first shot.
			if(ShotMade == true && Misfired == false && GunLost == false && Dead == false && (SceneManager.GetActiveScene().name == "Bottles" || Enemy.Dead == true || Enemy.GunLost == true || Rules.BulletsCollideHappened == true))
			{
				FireRate -= Time.deltaTime;
				if(FireRate <= 0)
				{
					// With the camera moved to positive x, Rules.Blocker is hidden and clicks and
					// touches are accepted even over UI elements. The other branch keeps the UI
					// check.
					if (Camera.main.transform.position.x > 0)
					{
						Rules.Blocker.SetActive(false);

						if((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) && Input.GetMouseButtonDown (0))
						{
							if(ReadyForNewShot == false)
							{
								PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.mousePosition).x - Shoulder.transform.position.x);
							}
							ReadyForNewShot = true;
							KeepShooting = true;
						}
						else if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) && Input.touchCount > 0)
						{
							if(Input.GetTouch(0).phase == TouchPhase.Began)
							{
								if(ReadyForNewShot == false)
								{
									PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x - Shoulder.transform.position.x);
								}
								ReadyForNewShot = true;
								KeepShooting = true;
							}
						}
					}
					else
					{
						if((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) && Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject())
						{
							if(ReadyForNewShot == false)
							{
								PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.mousePosition).x - Shoulder.transform.position.x);
							}
							ReadyForNewShot = true;
							KeepShooting = true;
						}
						else if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) && Input.touchCount > 0 && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
						{
							if(Input.GetTouch(0).phase == TouchPhase.Began)
							{
								if(ReadyForNewShot == false)
								{
									PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.GetTouch(0).position).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position).x - Shoulder.transform.position.x);
								}
								ReadyForNewShot = true;
								KeepShooting = true;
							}
						}
					}
					Shoulder.transform.eulerAngles = new Vector3 (0, 0, PointToRotateTo * Mathf.Rad2Deg);
					
					if(ReadyForNewShot == true)
					{					
						GameData.shots_made++;

                        //Shell Spawning
                        GameObject newShell = Instantiate(Shell, Chamber.transform.position, Shoulder.transform.rotation) as GameObject;
                        newShell.GetComponent<Rigidbody2D>().isKinematic = false;
                        newShell.GetComponent<Rigidbody2D>().AddForce(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(3f, 6f), 0), ForceMode2D.Impulse);
                        newShell.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(-0.6f, 0.6f), ForceMode2D.Impulse);
                        newShell.AddComponent<FadeAndDestroy>();

                        //Bullet Spawning
                        GameObject newBullet = Instantiate(Bullet, BulletSpawner.transform.position, Shoulder.transform.rotation) as GameObject;
                        newBullet.GetComponent<Rigidbody2D>().isKinematic = false;
                        newBullet.GetComponent<P_Bullet>().enabled = true;

                        Muzzle.GetComponent<Animator>().Play("Muzzle");
                        Rules.Shot.Play();
                        FireRate = FireRateReset;
						ReadyForNewShot = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles the state after an early draw. In Survival, while the round is live, each new click
	/// or tap only plays the misfire sound and re-aims the shoulder; no bullet is spawned.
	/// </summary>
	public void Misfire() 
	{
		if (SceneManager.GetActiveScene ().name == "Survival") 
		{
			if (Rules.restartNotification.activeSelf == false && Dead == false && GunLost == false) 
			{
				if ((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WP8Player) && Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)
				{
					Rules.Misfire.Play ();
					PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position).x - Shoulder.transform.position.x);
				}
				else if ((Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) && Input.GetMouseButtonDown (0))
				{
					Rules.Misfire.Play ();
					PointToRotateTo = Mathf.Atan2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).y - Shoulder.transform.position.y, Camera.main.ScreenToWorldPoint (Input.mousePosition).x - Shoulder.transform.position.x);
				}
				
				Shoulder.transform.eulerAngles = new Vector3 (0, 0, PointToRotateTo * Mathf.Rad2Deg);
			}
		}
	}

	/// <summary>
	/// Disarms the player: GunLost blocks all further aiming and shooting in Update and LateUpdate,
	/// the gun is thrown off as a separate physics object, and fame drops by 50.
	/// </summary>
	public void LoseGun ()
	{
		ShowPlayer ();

		GunLost = true;

		// Sprites[0] on the arm gates the drop. After the swap to Sprites[1] the test fails, so
		// repeated calls throw only one gun.
		if (Arm.GetComponent<SpriteRenderer> ().sprite == Sprites [0]) 
		{
			Arm.GetComponent<SpriteRenderer> ().sprite = Sprites [1];
			
			// The clone becomes a free, tagged, hinge-less rigid body showing Sprites[2], with its
			// muzzle child hidden. It is thrown with an impulse of x in [-4, 4], y in [0, 6] and a
			// spin of up to 5 either way.
			GameObject newArm = Instantiate (Arm, Arm.transform.position, Arm.transform.rotation) as GameObject;
			newArm.transform.tag = "P_Pistol";
			newArm.GetComponent<SpriteRenderer> ().sprite = Sprites [2];
			newArm.GetComponent<HingeJoint2D> ().enabled = false;
			newArm.GetComponent<Rigidbody2D> ().isKinematic = false;
			foreach (Transform child in newArm.GetComponentsInChildren<Transform>()) {
				if (child != null)
				if (child.name == "Muzzle") {
					child.gameObject.SetActive (false);
				}
			}
			// The three arm segments become dynamic so the now empty arm hangs loose under
			// physics.
			Arm3.GetComponent<Rigidbody2D> ().isKinematic = false;
			Arm2.GetComponent<Rigidbody2D> ().isKinematic = false;
			Arm1.GetComponent<Rigidbody2D> ().isKinematic = false;
			newArm.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (UnityEngine.Random.Range (-4f, 4f), UnityEngine.Random.Range (0f, 6f)), ForceMode2D.Impulse);
			newArm.GetComponent<Rigidbody2D> ().AddTorque (UnityEngine.Random.Range (-5f, 5f), ForceMode2D.Impulse);
		}
		
		if (Calculated == false && GunLost == true) 
		{
			Rules.FameGainLoss (Body.transform.position, 50, false);
			Rules.Fame.GetComponent<Animator>().Play("LostFame");
			Calculated = true;
		}
	}

	/// <summary>
	/// Kills the player. It may run more than once: the analytics event and Dead flag happen only
	/// on the first call, while the gun-drop roll and the unfreezing of the body run on every call.
	/// </summary>
	public void GoRagdoll () 
	{
		PlayerAnimation.SetActive (false);

		// For end of the game statistics
		if(GameData.wave > GameData.high_wave)
		{
			GameData.high_wave = GameData.wave;
		}

		if(Dead == false)
		{
			string placeOfEvent = "Game Over";
			Dictionary<string, object> details = new Dictionary<string, object>();
			// The event records nickname, score and wave in one text value under the key "Death".
			details.Add("Death", GameData.nickname + " died with score " + GameData.score + " at wave " + GameData.wave);
			Analytics.CustomEvent(placeOfEvent, details);
			
			PlayerAnimation.SetActive (false);
			Shoulder.SetActive (true);
			ShowPlayer ();

			Dead = true;
		}

		// Range with int arguments excludes the maximum, so this picks from 0, 1 or 2; the gun
		// flies off in one death out of three, using the same drop as LoseGun but without GunLost
		// or a fame loss.
		if (UnityEngine.Random.Range (0, 3) == 0) 
		{
			if (Arm.GetComponent<SpriteRenderer> ().sprite == Sprites [0]) 
			{
				Arm.GetComponent<SpriteRenderer> ().sprite = Sprites [1];

				GameObject newArm = Instantiate (Arm, Arm.transform.position, Arm.transform.rotation) as GameObject;
				newArm.transform.tag = "P_Pistol";
				newArm.GetComponent<SpriteRenderer> ().sprite = Sprites [2];
				newArm.GetComponent<HingeJoint2D> ().enabled = false;
				newArm.GetComponent<Rigidbody2D> ().isKinematic = false;
				foreach (Transform child in newArm.GetComponentsInChildren<Transform>()) 
				{
					if(child != null)
					if (child.name == "Muzzle") 
					{
						child.gameObject.SetActive (false);
					}
				}
				Arm3.GetComponent<Rigidbody2D> ().isKinematic = false;
				Arm2.GetComponent<Rigidbody2D> ().isKinematic = false;
				Arm1.GetComponent<Rigidbody2D> ().isKinematic = false;
				newArm.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (UnityEngine.Random.Range (-4f, 4f), UnityEngine.Random.Range (0f, 6f)), ForceMode2D.Impulse);
				newArm.GetComponent<Rigidbody2D> ().AddTorque (UnityEngine.Random.Range (-5f, 5f), ForceMode2D.Impulse);
			}
		}

		if (GotRagdollParts == false) 
		{
			// Every Rigidbody2D under Body is collected once and reused; parts added to Body later
			// are not picked up.
			Ragdoll = Body.GetComponentsInChildren<Rigidbody2D> ();
			GotRagdollParts = true;
		}
		foreach (Rigidbody2D comp in Ragdoll) 
		{
			comp.GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}

	/// <summary>
	/// Re-enables every sprite renderer under Body, so any body part switched off elsewhere becomes
	/// visible before a shot, gun loss or death.
	/// </summary>
	public void ShowPlayer ()
	{
		foreach (SpriteRenderer rend in Body.GetComponentsInChildren<SpriteRenderer> ())
		{
			rend.enabled = true;
		}
	}
}
