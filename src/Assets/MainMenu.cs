/*
 * Runs the main menu: four room tiles with saved screenshots, names and lock overlays, plus
 * buttons for a social page, help and settings. Start fills previews from screenshot files, hides
 * overlays of unlocked rooms, and sizes text from screen width. Update handles one touch at a
 * time. When a touch begins, the touched button is recorded in kojipressed and nudged down. When
 * it ends, the button rises and acts only if the finger is still over it. Leaving sets jelkraj,
 * slides allGui right, and then loads the scene chosen by kojipressed. A locked room raises an
 * alert panel that slides in while jelalert is true.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	/// <summary>
	/// Which room raised the alert (2, 3 or 4); it starts at 0. At 4 the OK button is skipped, so
	/// only Cancel closes the alert.
	/// </summary>
	private int kojialert;
	
	private GameObject goface;
	private GameObject gohelp;
	private GameObject gosettings;
	
	private GameObject gor1;
	private GameObject gor2;
	private GameObject gor3;
	private GameObject gor4;
	
	private bool jellock2;
	private bool jellock3;
	private bool jellock4;
	
	private bool jelkraj;
	private bool jelpocetak;
	private bool jelalert;
	
	private GameObject allgui;
	private GameObject allalert;
	private GameObject alertok;
	private GameObject alertcancel;
	private GameObject darkback;
	
	/// <summary>
	/// Button codes: 1 to 4 are room tiles, 11 the social button, 12 help, 13 settings, 21 alert
	/// OK, 22 alert Cancel, and -1 means none.
	/// </summary>
	private int kojipressed = -1;
	
	// Use this for initialization
	void Start () {
		
		jelkraj = false;
		jelpocetak = true;
		jelalert = false;
		
			
		// Screenshot0 to Screenshot3 fill slika1 to slika4. A missing file leaves that tile's
		// texture unchanged.
		for(int i = 0; i < 4; i++){
			if(System.IO.File.Exists(Application.persistentDataPath + "/Screenshot" + i.ToString() + ".png")){
				Texture2D slika = new Texture2D(Screen.width, Screen.height);
				WWW slikawww = new WWW("file://" + Application.persistentDataPath + "/Screenshot" + i.ToString() + ".png");
				while(!slikawww.isDone);
				slikawww.LoadImageIntoTexture(slika);
				slikawww.Dispose();
				GameObject.Find("slika" + (i+1).ToString()).GetComponent<GUITexture>().texture = slika;
			}
		}
		
		
		goface = GameObject.Find("face");
		gohelp = GameObject.Find("help");
		gosettings = GameObject.Find("settings");
		gor1 = GameObject.Find("room1");
		gor2 = GameObject.Find("room2");
		gor3 = GameObject.Find("room3");
		gor4 = GameObject.Find("room4");
		
		allgui = GameObject.Find("allGui");
		allalert = GameObject.Find("allAlert");
		alertok = GameObject.Find("alertOK");
		alertcancel = GameObject.Find("alertCancel");
		darkback = GameObject.Find("darkBackground");
		darkback.SetActive(false);
		
		// A missing key counts as locked. Rooms 2 and 3 are locked only for the value 1, but room
		// 4 for any nonzero value.
		jellock2 = PlayerPrefs.GetInt("jellock2", 1) == 1;
		jellock3 = PlayerPrefs.GetInt("jellock3", 1) == 1;
		jellock4 = PlayerPrefs.GetInt("jellock4", 1) != 0;
		
		if(jellock2 == false){
			// GameObject.Find returns only active objects, so each overlay can be found and hidden
			// here only while it is still active.
			GameObject.Find("locked2").SetActive(false);
		}
		if(jellock3 == false){
			GameObject.Find("locked3").SetActive(false);
		}
		if(jellock4 == false){
			GameObject.Find("locked4").SetActive(false);
		}
		
		GameObject.Find("text1").GetComponent<GUIText>().text = PlayerPrefs.GetString("0roomname", "Room 1");
		GameObject.Find("text2").GetComponent<GUIText>().text = PlayerPrefs.GetString("1roomname", "Room 2");
		GameObject.Find("text3").GetComponent<GUIText>().text = PlayerPrefs.GetString("2roomname", "Room 3");
		GameObject.Find("text4").GetComponent<GUIText>().text = PlayerPrefs.GetString("3roomname", "Room 4");
		
		// Sizes are pixels from screen width in integer math: a width of 1080 gives 75 for the
		// alert and 54 for room names.
		GameObject.Find("alertText").GetComponent<GUIText>().fontSize = Screen.width * 7 / 100;
		GameObject.Find("text1").GetComponent<GUIText>().fontSize = Screen.width * 5 / 100;
		GameObject.Find("text2").GetComponent<GUIText>().fontSize = Screen.width * 5 / 100;
		GameObject.Find("text3").GetComponent<GUIText>().fontSize = Screen.width * 5 / 100;
		GameObject.Find("text4").GetComponent<GUIText>().fontSize = Screen.width * 5 / 100;
	}
	
	// Update is called once per frame
	void Update () {
		// Touches are ignored while the menu slides in or out.
		if(jelkraj == false && jelpocetak == false && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				// The alert buttons are tested first, so they take priority over tiles and buttons
				// at the same spot.
				if(kojialert != 4 && alertok.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 21;
					alertok.transform.position = new Vector3(alertok.transform.position.x, alertok.transform.position.y - 0.02f, alertok.transform.position.z);
				}
				else if(alertcancel.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 22;
					alertcancel.transform.position = new Vector3(alertcancel.transform.position.x, alertcancel.transform.position.y - 0.02f, alertcancel.transform.position.z);
				}
				else if(gor1.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 1;
					gor1.transform.position = new Vector3(gor1.transform.position.x, gor1.transform.position.y - 0.02f, gor1.transform.position.z);
				}
				else if(gor2.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 2;
					gor2.transform.position = new Vector3(gor2.transform.position.x, gor2.transform.position.y - 0.02f, gor2.transform.position.z);
				}
				else if(gor3.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 3;
					gor3.transform.position = new Vector3(gor3.transform.position.x, gor3.transform.position.y - 0.02f, gor3.transform.position.z);
				}
				else if(gor4.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 4;
					gor4.transform.position = new Vector3(gor4.transform.position.x, gor4.transform.position.y - 0.02f, gor4.transform.position.z);
				}
				else if(goface.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 11;
					goface.transform.position = new Vector3(goface.transform.position.x, goface.transform.position.y - 0.02f, goface.transform.position.z);
				}
				else if(gohelp.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 12;
					gohelp.transform.position = new Vector3(gohelp.transform.position.x, gohelp.transform.position.y - 0.02f, gohelp.transform.position.z);
				}
				else if(gosettings.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
					kojipressed = 13;
					gosettings.transform.position = new Vector3(gosettings.transform.position.x, gosettings.transform.position.y - 0.02f, gosettings.transform.position.z);
				}
			}
		}
		
		if(jelkraj == false && jelpocetak == false && Input.touchCount == 1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// The button is always raised again, but it acts only if the release lands inside
				// it.
				if(kojipressed == 1){
					gor1.transform.position = new Vector3(gor1.transform.position.x, gor1.transform.position.y + 0.02f, gor1.transform.position.z);
					if(gor1.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						// The chosen room's zero-based index is saved under "brojsobe" as a string
						// before the slide-out starts.
						PlayerPrefs.SetString("brojsobe", "0");
						jelkraj = true;
					}
				}
				else if(kojipressed == 2){
					gor2.transform.position = new Vector3(gor2.transform.position.x, gor2.transform.position.y + 0.02f, gor2.transform.position.z);
					if(gor2.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						if(jellock2 == true){
							// A locked room shows the dark background and the alert instead of
							// leaving, with text that depends on the room.
							darkback.SetActive(true);
							alertok.SetActive(true);
							jelalert = true;
							kojialert = 2;
							GameObject.Find("alertText").GetComponent<GUIText>().text = "Please rate this\napp to unlock";
						}
						else{
							PlayerPrefs.SetString("brojsobe", "1");
							jelkraj = true;
						}
					}
				}
				else if(kojipressed == 3){
					gor3.transform.position = new Vector3(gor3.transform.position.x, gor3.transform.position.y + 0.02f, gor3.transform.position.z);
					if(gor3.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						if(jellock3 == true){
							darkback.SetActive(true);
							alertok.SetActive(true);
							jelalert = true;
							kojialert = 3;
							GameObject.Find("alertText").GetComponent<GUIText>().text = "Like us on\nfacebook to unlock";
						}
						else{
							PlayerPrefs.SetString("brojsobe", "2");
							jelkraj = true;
						}
					}
				}
				else if(kojipressed == 4){
					gor4.transform.position = new Vector3(gor4.transform.position.x, gor4.transform.position.y + 0.02f, gor4.transform.position.z);
					if(gor4.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						if(jellock4 == true){
							darkback.SetActive(true);
							// The room 4 alert hides OK, so Cancel is its only way out.
							alertok.SetActive(false);
							jelalert = true;
							kojialert = 4;
							GameObject.Find("alertText").GetComponent<GUIText>().text = "Upload and import a\nroom once to unlock";
						}
						else{
							PlayerPrefs.SetString("brojsobe", "3");
							jelkraj = true;
						}
					}
				}
				else if(kojipressed == 11){
					goface.transform.position = new Vector3(goface.transform.position.x, goface.transform.position.y + 0.02f, goface.transform.position.z);
					if(goface.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						Application.OpenURL("https://www.facebook.com/examplestudio");
						// Visiting the page also unlocks room 3. The lock check keeps Find from
						// running once "locked3" is inactive, when it would return null.
						if(jellock3 == true){
							PlayerPrefs.SetInt("jellock3", 0);
							PlayerPrefs.Save();
							jellock3 = false;
							GameObject.Find("locked3").SetActive(false);
						}
					}
				}
				else if(kojipressed == 12){
					gohelp.transform.position = new Vector3(gohelp.transform.position.x, gohelp.transform.position.y + 0.02f, gohelp.transform.position.z);
					if(gohelp.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						jelkraj = true;
					}
				}
				else if(kojipressed == 13){
					gosettings.transform.position = new Vector3(gosettings.transform.position.x, gosettings.transform.position.y + 0.02f, gosettings.transform.position.z);
					if(gosettings.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						jelkraj = true;
					}
				}
				else if(kojialert != 4 && kojipressed == 21){
					alertok.transform.position = new Vector3(alertok.transform.position.x, alertok.transform.position.y + 0.02f, alertok.transform.position.z);
					if(alertok.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						if(kojialert == 2){
							Application.OpenURL("market://details?id=com.example.roomcreator");
							// Saving 0 marks the room unlocked, and Save writes the preferences at
							// once.
							PlayerPrefs.SetInt("jellock2", 0);
							PlayerPrefs.Save();
							jellock2 = false;
							GameObject.Find("locked2").SetActive(false);
						}
						else if(kojialert == 3){
							Application.OpenURL("https://www.facebook.com/examplestudio");
							PlayerPrefs.SetInt("jellock3", 0);
							PlayerPrefs.Save();
							jellock3 = false;
							GameObject.Find("locked3").SetActive(false);
						}
						// Either alert closes here, and the panel then slides down in the last
						// block of Update.
						darkback.SetActive(false);
						jelalert = false;
					}
				}
				else if(kojipressed == 22){
					alertcancel.transform.position = new Vector3(alertcancel.transform.position.x, alertcancel.transform.position.y + 0.02f, alertcancel.transform.position.z);
					if(alertcancel.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position)){
						darkback.SetActive(false);
						jelalert = false;
					}
				}
				// The code survives only when leaving, so the slide-out can pick the scene; code
				// 11 never sets jelkraj.
				if(jelkraj == false){
					kojipressed = -1;
				}
			}
		}
		
		if(jelkraj == true){
			// Slides right at one unit per second. On reaching x = 1 it loads RoomSettings for any
			// room, or Help or Settings.
			allgui.transform.position = Vector3.MoveTowards(allgui.transform.position, new Vector3(1, 0, 0), Time.deltaTime);
			if(allgui.transform.position == new Vector3(1, 0, 0)){
				jelkraj = false;
				if(kojipressed == 1){
					Application.LoadLevel("RoomSettings");
				}
				else if(kojipressed == 2){
					Application.LoadLevel("RoomSettings");
				}
				else if(kojipressed == 3){
					Application.LoadLevel("RoomSettings");
				}
				else if(kojipressed == 4){
					Application.LoadLevel("RoomSettings");
				}
				else if(kojipressed == 12){
					Application.LoadLevel("Help");
				}
				else if(kojipressed == 13){
					Application.LoadLevel("Settings");
				}
			}
		}
		
		// Entry slide to the origin; touches stay blocked until it arrives.
		if(jelpocetak == true){
			allgui.transform.position = Vector3.MoveTowards(allgui.transform.position, new Vector3(0, 0, 0), Time.deltaTime);
			if(allgui.transform.position == new Vector3(0, 0, 0)){
				jelpocetak = false;
			}
		}
		
		// Each frame, the alert panel moves toward the origin while shown and toward (0, -1) while
		// hidden.
		if(jelalert == true){
			allalert.transform.position = Vector3.MoveTowards(allalert.transform.position, new Vector3(0, 0, 0), Time.deltaTime);
		}
		else{
			allalert.transform.position = Vector3.MoveTowards(allalert.transform.position, new Vector3(0, -1, 0), Time.deltaTime);
		}
	}
}
