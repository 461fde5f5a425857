/*
 * Declares a component that holds only a flag and a counter, with no behavior.
 */
using UnityEngine;

public class CheckDestinationPoints : MonoBehaviour {

	public bool gameEnd;
	public int healthCounter;
}
