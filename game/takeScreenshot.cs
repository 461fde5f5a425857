using UnityEngine;

public class takeScreenshot : MonoBehaviour {
	
	private bool pause;

	void Start(){
		pause = false;
		// An unset key reads 0, so numbering starts at 1 and the first file is Screenshot1.png.
		if (PlayerPrefs.GetInt("Screen") == 0) {
			PlayerPrefs.SetInt("Screen",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.P)){
			if (!pause) {
				pause = true;
				// A timeScale of 0 freezes scaled time and physics. P toggles it back to 1.
				Time.timeScale = 0;
			} else {
				pause = false;
				Time.timeScale = 1;
			}
		}
		// Each press of F writes one numbered file at twice the resolution.
		if(Input.GetKeyDown(KeyCode.F))
		{
			Application.CaptureScreenshot("Screenshot" + PlayerPrefs.GetInt("Screen") + ".png",2);
			print("Screen = " + PlayerPrefs.GetInt("Screen"));
			PlayerPrefs.SetInt("Screen",PlayerPrefs.GetInt("Screen")+1);
		}
	}
}
