/*
 * Drives an enemy that attacks while the player is within attackdistance. Each physics step,
 * FixedUpdate measures the distance from Enemy_Model to Player_Model. In range, it sets
 * AttackBool, calls Attack and raises the volume; out of range, it lowers the volume to 0.2. OnGUI
 * reads AttackBool to show a warning, and a delayed DisableAttackBool clears it. Sound_Once
 * latches so that Sounds_Army picks a sound once each time the player enters range.
 */
using System;
using UnityEngine;

[Serializable]
public class TankAI : MonoBehaviour
{
	public Transform Player_Model;
	public Transform Enemy_Model;
	public Transform checkHitByEnemy;
	public float attackdistance;
	public GameObject flame;
	public Transform flamePos;
	public GameObject SparkPrefab;
	public GameObject SparkPositionPoint;
	private GameObject SparkClone;
	public GameObject sphere;
	private int Randomnumber;
	public AudioClip GunSound;
	public GUISkin ArmySkin;
	private bool AttackBool;
	public AudioClip MetalHitSound;
	public int Sound_integer;
	private AudioClip Army_sound1;
	private AudioClip Army_sound2;
	private AudioClip Army_sound3;
	private bool Sound_Bool;
	private bool Sound_Once;
	public GameObject Sound_Object;
	public GameObject Sound_Object1;
	public GameObject Sound_Object2;
	private int Shot_Frame = -1;
	
    public virtual void Start()
	{
		// Starts quiet, with every sound object and the flame hidden, which matches the
		// out-of-range state.
		audio.volume = 0.2f;
		Sound_Bool = false;
		Sound_Object.SetActive(false);
		Sound_Object1.SetActive(false);
		Sound_Object2.SetActive(false);
		flame.SetActive(false);
		AttackBool = false;
		Army_sound1 = (AudioClip)Resources.Load("HeliAttack1", typeof(AudioClip));
		Army_sound2 = (AudioClip)Resources.Load("HeliAttack2", typeof(AudioClip));
		Army_sound3 = (AudioClip)Resources.Load("Army_sound2", typeof(AudioClip));
		// Lets the first step in range pick a sound in Sounds_Army.
		Sound_Once = true;
	}
	
    public virtual void FixedUpdate()
	{
		if(Vector3.Distance(Enemy_Model.position, Player_Model.position) < attackdistance)
		{
			AttackBool = true;
			// Each step in range replaces the pending reset, so the warning clears 2 seconds
			// after the last step that set AttackBool.
			CancelInvoke("DisableAttackBool");
			Invoke("DisableAttackBool", 2);
			Sound_Bool = true;
			Attack();
			audio.volume = 0.8f;
		}
		else
		{
			Sound_Bool = false;
			// Re-arms the latch so that the next entry into range picks a sound again.
			Sound_Once = true;
			audio.volume = 0.2f;
		}
		if(Sound_Bool && Sound_Once)
		{
			Sounds_Army();
			Sound_Once = false;
		}
	}
	
    public virtual void Attack()
	{
		// Time.frameCount counts rendered frames while this runs in FixedUpdate, so a shot fires
		// only when a physics step lands on a frame that is a multiple of 100, and once in that
		// frame however many steps it runs; the flame is hidden on every other step.
		if(Time.frameCount % 100 == 0)
		{
			if(Shot_Frame == Time.frameCount) return;
			Shot_Frame = Time.frameCount;
			SparkClone = (GameObject)Instantiate(SparkPrefab, SparkPositionPoint.transform.position, Quaternion.identity);
			// The spark clone lasts 0.2 seconds and the sphere 2 seconds before they are
			// destroyed.
			Destroy(SparkClone, 0.2f);
			audio.PlayOneShot(MetalHitSound);
			var Sphere = (GameObject)Instantiate(sphere, flamePos.transform.position, Quaternion.identity);
			// Aims at the object found by the name Player, not at Player_Model. The force grows
			// with distance, so a target 10 units away gets a force of 1000 along that line.
			var Direction = GameObject.Find("Player").transform.position - Sphere.transform.position;
			Sphere.transform.LookAt(GameObject.Find("Player").transform.position);
			Sphere.rigidbody.AddForce(Direction * 100);
			Destroy(Sphere, 2f);
			audio.PlayOneShot(GunSound);
			flame.SetActive(true);
		}else flame.SetActive(false);
	}
	
    public virtual void DisableAttackBool()
	{
		AttackBool = false;
	}
	
    public virtual void OnGUI()
	{
		GUI.skin = ArmySkin;
		// The warning shows only while AttackBool is set and the stored StartButton string is
		// exactly True. customStyles[26] needs the skin to hold at least 27 custom styles.
		if(AttackBool && PlayerPrefs.GetString("StartButton") == "True")
		{
			GUI.Label(new Rect(Screen.width * 0, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.1f), "HeliCopter is attaking.", ArmySkin.customStyles[26]);
			GUI.Label(new Rect(Screen.width * 0, Screen.height * 0.4f, Screen.width * 0.1f, Screen.height * 0.1f), "Go quickly", ArmySkin.customStyles[26]);
		}
	}
	
    public virtual void Sounds_Army()
	{
		// The integer overload excludes the upper bound, so this yields 0, 1 or 2, and exactly one
		// of the three sound objects ends up active.
		Sound_integer = UnityEngine.Random.Range(0, 3);
		if(Sound_integer == 0)
		{
			Sound_Object.SetActive(true);
			Sound_Object1.SetActive(false);
			Sound_Object2.SetActive(false);
		}
		else
		{
			if(Sound_integer == 1)
			{
				Sound_Object.SetActive(false);
				Sound_Object1.SetActive(true);
				Sound_Object2.SetActive(false);
			}
			else
			{
				if(Sound_integer == 2)
				{
					Sound_Object.SetActive(false);
					Sound_Object1.SetActive(false);
					Sound_Object2.SetActive(true);
				}
			}
		}
	}
	
}
