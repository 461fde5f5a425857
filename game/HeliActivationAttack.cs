/*
 * Drives an attacking helicopter toward the Player-tagged object and shoots at it once inside
 * attackDistance. Beyond that range, Update flies forward while turning toward the player. Inside
 * it, Update raycasts from gunEnd, fires on a frame counter when the ray hits the player, and
 * closes in or strafes according to randfor. ChangeMove, scheduled from Update, rerolls randfor.
 * Each shot lowers the PHealth value kept in PlayerPrefs.
 */
using UnityEngine;

public class HeliActivationAttack : MonoBehaviour
{
		
		private HeliMovements helimove;
		private Transform myTransform;
		private Transform target;
		public Transform gunEnd;
		public Transform MuzzlePos;
		public GameObject Muzzle;
    
		private RaycastHit hit;
		public Rigidbody bullet;
		public float runningSpeedFactor;
		public float rotationSpeed;
		public float moveSpeed;
		private bool once = true;
		public int bulletSpeed = 16000;
		public int apartDistance;
		private Rigidbody clone;
		public GamePlay agent;
		private int counter;
		public int attackDistance;
		public static bool isDrawBloodTexture1 = false;
		public int randfor;
		public static bool heliSound;
    
		
		void Start ()
		{
			agent = FindObjectOfType (typeof(GamePlay)) as GamePlay;
				
				target = GameObject.FindWithTag ("Player").transform;
				myTransform = gameObject.transform;
		}
		
		void Update ()
		{
				
       
				// A distance exactly equal to attackDistance matches neither branch, so the
				// helicopter neither moves nor fires that frame.
				float dist = Vector3.Distance (target.position, myTransform.position);
				if (dist > attackDistance) {
						myTransform.position += myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
						myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (target.position - myTransform.position), rotationSpeed * Time.deltaTime);
				}
        
				if (dist < attackDistance) {
						if (!heliSound) {
								heliSound = true;
						}
						
						
						
						// Left unnormalized, so the AddForce below grows with range: at 10 units
						// the force is 10 × bulletSpeed, 160000 by default.
						Vector3 direction = target.transform.position - gunEnd.transform.position;
                      
	
						// Only fills hit; the tag check below reads it to tell whether the player
						// is in the line of fire within 500 units.
						if (Physics.Raycast(gunEnd.transform.position, direction, out hit , 500.0f))
						{
						}
						
						myTransform.rotation = Quaternion.Slerp (myTransform.rotation, Quaternion.LookRotation (target.position - myTransform.position), rotationSpeed * Time.deltaTime);
            
            					
						// counter counts frames spent in range. It fires when counter is at least
						// 30 with the player in the ray, then resets to 0 and is bumped back to 1
						// at the end of Update, so shots come every 30 frames. If counter passed
						// 40 while the ray missed, e.g. 45, the next player hit only resets it and
						// the shot waits another 30 frames.
						if (hit.transform.tag == "Player" && counter >= 30) {
										
										if (counter < 40) {
                                
												clone = Instantiate (bullet, MuzzlePos.position, MuzzlePos.rotation) as Rigidbody;
												clone.AddForce (direction * bulletSpeed);
												GameObject muzzleFlash = (GameObject)Instantiate (Muzzle, MuzzlePos.transform.position, MuzzlePos.transform.rotation);
												Destroy (muzzleFlash, 0.1f);
												isDrawBloodTexture1 = true;
                                                // Damage is skipped while GamePlay.isPause is set.
                                                // When the PauseClicked preference is the string
                                                // True, PHealth is written back unchanged instead of
                                                // reduced by 1.
                                                if(!GamePlay.isPause){
												if(PlayerPrefs.GetString("PauseClicked")=="True"){
													PlayerPrefs.SetFloat ("PHealth", PlayerPrefs.GetFloat ("PHealth"));
												}else{
													PlayerPrefs.SetFloat ("PHealth", PlayerPrefs.GetFloat ("PHealth") - 1.0f);	
											}
												}
						}
										counter = 0;
              
						}      
								
								if (dist > apartDistance) 
								{
										myTransform.position += myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
								} 
								else 
								{
										// randfor 0 strafes right and advances, 1 strafes left and
										// backs off, 2 strafes right and backs off, and anything
										// else strafes left and advances. The forward or backward
										// part applies only between 50 and 200 units.
										if (randfor == 0) 
										{
												myTransform.position += myTransform.right * moveSpeed * runningSpeedFactor * Time.deltaTime;
												
												//If the distance between the player and enemy is smaller than this, then approach the player until it reaches to the attacking range
												if (dist > 50 && dist < 200) 
												{
														myTransform.position += myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
												}
												
										} 
										
										else if (randfor == 1) 
										{
												
												myTransform.position -= myTransform.right * moveSpeed * runningSpeedFactor * Time.deltaTime;
												
												//If the distance between the player and enemy is smaller than this, then approach the player until it reaches to the attacking range
												if (dist > 50 && dist < 200) 
												{
														myTransform.position -= myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
												}
												
										}
                  
										
										else if (randfor == 2) 
										{
												
												myTransform.position += myTransform.right * moveSpeed * runningSpeedFactor * Time.deltaTime;
												
												//If the distance between the player and enemy is smaller than this, then approach the player until it reaches to the attacking range
												if (dist > 50 && dist < 200) {
														myTransform.position -= myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
												}
												
										} else {
												
												myTransform.position -= myTransform.right * moveSpeed * runningSpeedFactor * Time.deltaTime;
												
												//If the distance between the player and enemy is smaller than this, then approach the player until it reaches to the attacking range
												if (dist > 50 && dist < 200) {
														myTransform.position += myTransform.forward * moveSpeed * runningSpeedFactor * Time.deltaTime;
												}
												
										}
										
										// once keeps a single ChangeMove pending, so randfor
										// changes at most every 4 seconds while inside
										// apartDistance.
										if (once) {
												once = false;
												
												//Decide a randon direction
												Invoke ("ChangeMove", 4.0f);
												
										}   
								}             
								counter++;
									}
		}
		
		/// <summary>
		/// Random.Range with int bounds excludes 4, so randfor becomes 0 to 3, one per strafe case.
		/// Resetting once lets Update schedule the next reroll.
		/// </summary>
		void ChangeMove ()
		{
				randfor = Random.Range (0, 4);
				once = true;
				
		}

		
		 
		 
 }
