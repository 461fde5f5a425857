/*
 * Moves this object toward HeliEnd at 15 units per second, stopping once it is within 5 units of
 * it.
 */
using UnityEngine;
using UnityScript;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class helitranslate : MonoBehaviour
{
	public GameObject HeliEnd;


	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		if (Vector3.Distance(transform.position, HeliEnd.transform.position) >= 5)
		{
			transform.position = Vector3.MoveTowards(transform.position, HeliEnd.transform.position, 15 * Time.deltaTime);
		}
	}
}
