using UnityEngine;

/// <summary>
/// Ammo pickup. While the player is inside the trigger, a button grants ammo to four guns once,
/// then hides this object.
/// </summary>
public class PickGuns : MonoBehaviour {
	
	private GunHanddle gunhanddle;
	private bool playerInside;
	private bool ammoUsed;
	private Gun gun;
	
	public Texture dis;
	// Use this for initialization
	void Start () {
		
		gun = FindObjectOfType(typeof(Gun)) as Gun;
		gunhanddle = FindObjectOfType(typeof(GunHanddle)) as GunHanddle;
		
	}
	
	// Update is called once per frame
	void Update () {
	

	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			playerInside = false;
		}
	}
	void OnTriggerStay(Collider other){
		if(other.tag == "Player"){
			playerInside = true;
		}
	}
	
	void OnGUI(){
		
		if(playerInside && !ammoUsed){
			Screen.showCursor = true;
			if(GUI.Button(new Rect(0,Screen.height * 0.6f,Screen.width * 0.1f,Screen.height * 0.1f),dis))
			{
				GamePlay.gotAmmo = true;
				
				// Each switch activates another gun, so Gun is found again after every switch.
				// ownGunIndex restores the player's own gun at the end.
				int ownGunIndex = GunHanddle.GunIndex;
				
				gunhanddle.SwitchGun(3);
				gun = FindObjectOfType(typeof(Gun)) as Gun;
				gun.Clip += 5;
				
				gunhanddle.SwitchGun(4);
				gun = FindObjectOfType(typeof(Gun)) as Gun;
				gun.Clip += 5;
				
				gunhanddle.SwitchGun(2);
				gun = FindObjectOfType(typeof(Gun)) as Gun;
				gun.AmmoPack += 30;
				
				gunhanddle.SwitchGun(1);
				gun = FindObjectOfType(typeof(Gun)) as Gun;
				gun.AmmoPack += 12;
				
				gunhanddle.SwitchGun(ownGunIndex);
				gun = FindObjectOfType(typeof(Gun)) as Gun;	
				
				playerInside = false;
				// ammoUsed and the deactivation below stop a second grant.
				ammoUsed = true;
				
				gameObject.SetActive(false);
			}
			
		}
		
	}
}
