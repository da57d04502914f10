/*
 * Lets one finger drag an on-screen wheel to turn the main camera around its vertical axis, and
 * sets shadow quality from a saved preference at start. A touch that begins on the wheel starts a
 * drag and records the touch point and the wheel's angle. Each move adds the signed angle swept
 * around the wheel's centre to that start angle. The camera copies the wheel's yaw at a fixed
 * 60-degree pitch. Ending the touch stops the drag.
 */
using UnityEngine;

public class CamSwap : MonoBehaviour {

	/// <summary>
	/// Static, so any class can read it without a reference; Start resets it to 0.
	/// </summary>
	public static int kojirot = 2;
	public static bool jelkamera = true;
	private Touch touch;
	
	private Camera cam;
	private GameObject rotateWheel;
	private bool jelokretanje;
	private Vector2 poctouch;
	private Vector2 wheelpos;
	private float pocrot;
	
	// Use this for initialization
	void Start () {
		// Scene objects are looked up by name, so "MainCamera", "Directional light" and
		// "rotateWheel" must exist when this runs.
		cam = GameObject.Find("MainCamera").GetComponent<Camera>();
		kojirot = 0;
		cam.transform.rotation = Quaternion.Euler(60, kojirot * 90, 0);
		jelkamera = true;
		
		if(PlayerPrefs.GetInt("jelshadows", 1) == 1){
			GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.Soft;
		}
		else{
			GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.None;
		}
		
		rotateWheel = GameObject.Find("rotateWheel");
		jelokretanje = false;
		// The wheel's pivot in pixels is a fixed fraction of screen size, truncated to whole
		// pixels: a width of 1000 gives x = 887.
		wheelpos = new Vector2(Screen.width * 887 / 1000, Screen.height * 827 / 1000);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				Ray ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				
				if(Physics.Raycast(ray, out hit) && hit.transform.gameObject.Equals(rotateWheel)){
					jelokretanje = true;
					poctouch = Input.GetTouch(0).position;
					pocrot = rotateWheel.transform.eulerAngles.z;
				}
			}
		}
		
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				if(jelokretanje == true){
					Vector3 d1 = new Vector3((poctouch - wheelpos).x, (poctouch - wheelpos).y, 0);
					Vector3 d2 = new Vector3((Input.GetTouch(0).position - wheelpos).x, (Input.GetTouch(0).position - wheelpos).y, 0);
					// Vector3.Angle is unsigned (0 to 180); the cross product's z sign makes
					// counterclockwise drags positive.
					float angle = Vector3.Angle(d1, d2);
					Vector3 cross = Vector3.Cross(d1, d2);
					if (cross.z < 0) { angle = -angle; }
					rotateWheel.transform.localEulerAngles = new Vector3(0, 0, pocrot + angle);
					
					cam.transform.rotation = Quaternion.Euler(60, rotateWheel.transform.eulerAngles.z, 0);
					// Gives the nearest quarter-turn: 100 degrees gives (100+45)/90 = 1, while 315
					// degrees and above give 4.
					kojirot = (int)((rotateWheel.transform.eulerAngles.z + 45)/90);
				}
			}
		}
		
		if(Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				jelokretanje = false;
			}
		}
	}
}
