using UnityEngine;

/// <summary>
/// This class has no behaviour: Start and Update are empty, so attaching it does nothing.
/// </summary>
public class BulletsMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
