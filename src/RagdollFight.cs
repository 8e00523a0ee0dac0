/*
 * Drives one 2D ragdoll fighter each frame. A human player drags a body part near the cursor
 * toward the mouse, while an AI ragdoll pulls every part that has HitRagdoll toward the object
 * named Tors1. Both happen only while allow_move is set and health is above zero. LateUpdate
 * watches health and runs a one-time death sequence once it drops to zero or below.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RagdollFight : MonoBehaviour
{
	//人偶的血量
	public int health;
	public bool ai;
	Transform[] body_parts;
	bool grabbed;
	Transform selected_part;
	//检测是否死亡
    bool dead;
    bool everyplayshown;
	public GameObject canv;
	public bool allow_move;


    // Use this for initialization
	void Start ()
	{

		string eventName = "Game Mode";
		Dictionary<string,object> eventParams = new Dictionary<string,object>();
		eventParams.Add("Ragdoll",GameData.nickname + " plays ragdoll fight.");
		Analytics. CustomEvent(eventName,eventParams);


        // This changes the global game clock, not just this ragdoll, so all time-scaled physics
        // and motion run 1.7 times faster.
        Time.timeScale = 1.7f;
		// The result includes this object's own Transform as well as its descendants; parts
		// without a Rigidbody2D are filtered out later.
		body_parts = GetComponentsInChildren<Transform> ();
	
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (allow_move)
        {
			if (health > 0 )
            {

				if (!ai)
                {
					foreach(Transform part in body_parts)
                    {
						// Only the first part in array order within 3 world units is taken,
						// because the null check blocks any other part until the mouse is
						// released.
						if(part.GetComponent<Rigidbody2D>() && Vector2.Distance(part.position,Camera.main.ScreenToWorldPoint(Input.mousePosition)) < 3f && Input.GetMouseButton(0) && selected_part == null)
                        {
							selected_part = part;	

							grabbed = true;
						}	
					}

					if(grabbed)
						if(selected_part != null)
							if(selected_part.GetComponent<Rigidbody2D>() != null)
							{
								// Pull grows with distance to the cursor, e.g. 2 units away adds 2
								// * 500 * deltaTime to velocity each frame.
								selected_part.GetComponent<Rigidbody2D>().velocity += new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x - selected_part.transform.position.x,Camera.main.ScreenToWorldPoint(Input.mousePosition).y - selected_part.transform.position.y) * 500 * Time.deltaTime;
							}
						
                    //if mouse is released, stop grabbing
					if(Input.GetMouseButtonUp(0))
					{
						// Clearing both lets the next press pick a new part.
						grabbed = false;
						selected_part = null;
					}

				} else
                {
					foreach(Transform part in body_parts)
						if(part.GetComponent<HitRagdoll>() != null)
							part.GetComponent<Rigidbody2D>().velocity += new Vector2((GameObject.Find("Tors1").transform.position - part.transform.position).x,(GameObject.Find("Tors1").transform.position - part.transform.position).y) * Time.deltaTime * 3.5f;
				}

			}
		}


	}
	
	void LateUpdate ()
    {
        //血量如果小于等于零，人偶死亡
		if (allow_move)
			if (health <= 0)	
				if(!dead)
                {
					// Setting dead first keeps this block from running twice, and disabling the
					// hinge joints lets the parts separate.
					dead = true;
						grabbed = false;
						foreach(Transform part in body_parts)
							if(part.GetComponent<HingeJoint2D>() != null && part.GetComponent<HingeJoint2D>().enabled )
							part.GetComponent<HingeJoint2D>().enabled = false;
					GameObject.Find("GirlGasp").GetComponent<AudioSource>().Play ();
					canv.SetActive(true);
					// Boo plays when the object named Player dies, and Cheer plays for any other
					// ragdoll.
					if (name == "Player")
                    {
						GameObject.Find("Boo").GetComponent<AudioSource>().Play ();
					}
                    else
                    {
						GameObject.Find("Cheer").GetComponent<AudioSource>().Play ();
					}

			}
        
	}

	public void playagain ()
    {

		GameObject.Find ("LoadingScreen").SendMessage ("LoadLevel", 5);
	}

	public void quit ()
    {

		GameObject.Find ("LoadingScreen").SendMessage ("LoadLevel", 1);
	}
}
