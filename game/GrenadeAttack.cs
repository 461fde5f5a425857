/*
 * Runs a timed grenade throw. When the static throwGrenade flag is raised and ammo allows, Update
 * plays the pin pull. Chained Invokes then play the throw at 0.5 s, spawn the nade rigidbody at
 * gunEnd 0.2 s later, and play the draw animation and re-arm after another 0.2 s.
 */
using UnityEngine;

public class GrenadeAttack : MonoBehaviour
{
		public AnimationClip GrenadeThrow;
		public AnimationClip pinPull;
		public AnimationClip Drawgrenade;
		public Rigidbody nade;
		public GameObject gunEnd;
		public Transform gEnd;
		public int grenadeAmount;
		public Gun gun;
		private Rigidbody clone;
		public static bool throwGrenade;
		public AudioClip explosionSoundBlast;

		private bool done;
		
		
		void Start ()
		{
				gEnd = gunEnd.transform;
				done = true;
				throwGrenade = false;
				gun = FindObjectOfType (typeof(Gun)) as Gun;
    
		}
		
		void Update ()
		{
				// done blocks a new throw until DrawG runs, and each throw takes one from both
				// gun.Clip and grenadeAmount, so both must have one left.
				if (throwGrenade == true && done == true && gun.Clip > 0 && grenadeAmount > 0) {
						done = false;
						throwGrenade = false;
						animation.Play (pinPull.name);
						gun.Clip -= 1;
						grenadeAmount -= 1;
						Invoke ("ThrowG", 0.5f);
				}
				// Plays the blast sound once per explosion by clearing the static explosionGrenade
				// flag after use.
				if (explosionGrenade.explosionDone == true) {
						audio.PlayOneShot (explosionSoundBlast);
						explosionGrenade.explosionDone = false;
				}
		}
		
		void ThrowG ()
		{
				animation.Play (GrenadeThrow.name);
				Invoke ("ThrowGG", 0.2f);
		}
		
		void ThrowGG ()
		{
				
				clone = Instantiate (nade, gEnd.position, gEnd.rotation) as Rigidbody;		
				Invoke ("DrawG", 0.2f);
		}
		
		void DrawG ()
		{
				animation.Play (Drawgrenade.name);	
				done = true;
				
		}
}
