/*
 * Start resets the static jahazHealth to 15; every instance shares this single value.
 */
using UnityEngine;
using UnityScript;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class jahaz : MonoBehaviour
{
	[System.NonSerialized]
	public static int jahazHealth;


	public virtual void Start()
	{
		jahazHealth = 15;
	}
	
	public virtual void Update()
	{
	}


}
