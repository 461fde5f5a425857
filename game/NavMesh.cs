/*
 * Drives a NavMeshAgent toward gaurd every frame and picks its animation and speed from its
 * distance to enemy. Distances in (1,2] play death and then set the static dead flag; (3,5] plays
 * a hit and stops; [6,40] runs at 4.5; [41,70] walks at 2. Other distances leave the previous
 * state running. Once enemy is destroyed, the agent rests and deadWolf opens the level-complete
 * dialog; dead opens the replay-or-menu dialog.
 */
using UnityEngine;

public class NavMesh : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every instance and survives a reload until Start clears it.
	/// </summary>
	private static bool dead=false;
	public Texture level;
	public Texture level_c;

	public Texture replay;
	public Texture next;
	public Texture menu;
	public Transform enemy;
	public Transform gaurd;
	public Texture resume;
	private bool deadWolf=false;
	public Texture btnTexture7;
	public GUISkin skin;
	public GUIStyle style;
	public Texture btn7;
	public GameObject damage;
	private NavMeshAgent agent;
	// Use this for initialization
	void Start () 
	{
		dead=false;
		deadWolf=false;
		agent = GetComponent<NavMeshAgent>();
	}
	
	void Update () 
	{
		// Cleared every frame and set again only by the two hit bands below.
		damage.SetActive(false);
		if( enemy )
				{	
						float distanceToHunter = Vector3.Distance(enemy.position, transform.position);
						float distanceToGiver = Vector3.Distance(gaurd.position, transform.position);
		
						// For example, a distance of 1.5 plays death, while 2.5 matches no branch
						// and keeps the previous destination and animation.
						if(distanceToHunter > 1f && distanceToHunter <= 2f)
						{
							agent.SetDestination(gaurd.position);
							animation.Play ("death"); //gets killed!!
							damage.SetActive(true);
							// The agent stops and dead is set only once the death clip is actually
							// playing.
							if (animation["death"].enabled){
								agent.Stop(true);
								print("dead true");
								dead=true;
							}
						}
						else if(distanceToHunter > 3f && distanceToHunter <= 5f)
						{
							agent.SetDestination(gaurd.position);
							animation.Play ("getHit");
							agent.Stop(true);
							damage.SetActive(true);
				}
						else if(distanceToHunter >=6f && distanceToHunter <= 40f)
						{
							agent.speed = 4.5f; //Chasing Speed!
							agent.SetDestination(gaurd.position);
							animation.Play ("run");
						}
						else if(distanceToHunter >= 41f && distanceToHunter <= 70f) 
						{
							agent.speed = 2f; //Walking Speed!		
							agent.SetDestination(gaurd.position);
							animation.Play ("walk");
						}
				}
	else if(!enemy)
	{
		animation.Play("Take 001"); //Resting here!!!
		agent.Stop(true);
		deadWolf=true;
	}
}

	void OnGUI()
	{
		damage.SetActive(false);
		if (dead)
		{						
			GUI.skin=skin;
			GUI.Box(new Rect(Screen.width/4.5f,Screen.height/3.5f,Screen.width/1.8f,Screen.height/1.8f),level);
			//restart
			if (GUI.Button (new Rect(Screen.width/3.5f,Screen.height/1.8f,Screen.width/6.5f,Screen.height/5.5f),replay ))
				{
				dead=false;
					Application.LoadLevel(Application.loadedLevel);
				}
			//menu
			if (GUI.Button (new Rect(Screen.width/1.85f,Screen.height/1.8f,Screen.width/6.5f,Screen.height/5.5f),menu))
			{
				dead=false;
					Application.LoadLevel(0);
			}
		}

		if(deadWolf)
		{
			GUI.skin=skin;
			GUI.Box(new Rect(Screen.width/4.5f,Screen.height/3.5f,Screen.width/1.8f,Screen.height/1.8f),level_c);
			// Pauses all audio while the dialog shows; both buttons below unpause it.
			AudioListener.pause = true;
			//restart
			if (GUI.Button (new Rect(Screen.width/3.5f,Screen.height/1.8f,Screen.width/6.5f,Screen.height/5.5f),replay ))
			{
				Application.LoadLevel(Application.loadedLevel);
				AudioListener.pause = false;
				deadWolf=false;
			}
			//next level
			if (GUI.Button (new Rect(Screen.width/1.85f,Screen.height/1.8f,Screen.width/6.5f,Screen.height/5.5f),next))
			{
				// Loads the next scene in build order.
				Application.LoadLevel(Application.loadedLevel+1);
				AudioListener.pause = false;
				deadWolf=false;
			}
		}

	}
}
