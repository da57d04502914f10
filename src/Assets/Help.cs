/*
 * Slides the help screen's GUI root to the origin on entry, then slides it left and loads the main
 * menu on Escape or on a tap of the back button. A press nudges the button down by 0.02, and
 * lifting the finger raises it again. The tap counts only if the finger lifts while still over the
 * button. Touches are ignored once exit has begun.
 */
using UnityEngine;

public class Help : MonoBehaviour {

	private bool jelkraj;
	private bool jelpocetak;
	
	private GameObject allgui;
	private GameObject goback;
	/// <summary>
	/// -1 when no button is held, 0 while the back button is held.
	/// </summary>
	private int kojipressed = -1;
	
	// Use this for initialization
	void Start () {
		jelkraj = false;
		jelpocetak = true;
		allgui = GameObject.Find("allGui");
		goback = GameObject.Find("back");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			jelkraj = true;
			jelpocetak = false;
		}
		
		if(jelkraj == false && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				if(goback.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 0;
					goback.transform.position = new Vector3(goback.transform.position.x, goback.transform.position.y - 0.02f, goback.transform.position.z);
				}
			}
		}
		if(jelkraj == false && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				if(kojipressed == 0){
					goback.transform.position = new Vector3(goback.transform.position.x, goback.transform.position.y + 0.02f, goback.transform.position.z);
					if(goback.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						jelkraj = true;
					}
				}
				// Keeps 0 only when exit was confirmed, so the slide-out check still knows the
				// cause.
				if(jelkraj == false){
					kojipressed = -1;
				}
			}
		}
		
		if(jelpocetak == true){
			// MoveTowards advances one unit per second and returns the target exactly when within
			// a step, so the equality test does end the slide.
			allgui.transform.position = Vector3.MoveTowards(allgui.transform.position, new Vector3(0, 0, 0), Time.deltaTime);
			if(allgui.transform.position == new Vector3(0, 0, 0)){
				jelpocetak = false;
			}
		}
		if(jelkraj == true){
			allgui.transform.position = Vector3.MoveTowards(allgui.transform.position, new Vector3(-1, 0, 0), Time.deltaTime);
			if(allgui.transform.position == new Vector3(-1, 0, 0)){
				jelkraj = false;
				// Escape leaves this at -1 and the back button at 0, and both lead to the main
				// menu.
				if(kojipressed == -1 || kojipressed == 0){
					Application.LoadLevel("MainMenu");
				}
			}
		}
	}
}
