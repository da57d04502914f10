/*
 * Runs a menu scene with four room slots. Taps are resolved by raycasts and set view flags; Escape
 * clears them again. Each frame, Update eases the camera and the scene objects toward fixed
 * targets chosen by those flags. Per-slot data lives in PlayerPrefs under keys that begin with the
 * slot index, and Start loads it into TextMesh labels and lock states. Coroutines talk to a remote
 * server: getVersion sets provjera, which gates every upload and import; getid fetches a room id
 * and then chains into upload; import writes a downloaded room into the slot's keys.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Globalization;
using UnityEngine.UI;

public class RoomPick : MonoBehaviour {
	/// <summary>
	/// Resting camera position. The camera eases back here whenever no view flag is set.
	/// </summary>
	private int poccamx = 38;
	private int poccamy = 35;
	private int poccamz = -183;

	/// <summary>
	/// kojalad picks the slot that every per-slot array is indexed by, so it must stay within 0..3.
	/// Even when no slot is open it still drives the lid, cover and slide animations for that slot.
	/// </summary>
	private bool ladopen;
	private bool playing;
	private int kojalad;
	/// <summary>
	/// Camera target while a slot is open. The y value comes from koncamy for the chosen slot; for
	/// example, slot 2 uses 60.
	/// </summary>
	private int koncamladx = 5;
	private int koncamladz = 90;
	private int[] koncamy = {100, 85, 60, 35};
	/// <summary>
	/// Percentage threshold for the slot's slide. The camera only starts moving once z drops below
	/// (134+100)*54/100 = 12636/100 = 126 in integer math.
	/// </summary>
	private int pvlad = 54;

	/// <summary>
	/// The selected ladice object slides along z between these values. pocladz is the rest position
	/// and also the point where play loads the next scene; konladz is the fully open position.
	/// </summary>
	private int pocladz = 134;
	private int konladz = 100;

	private GameObject cam;
	private GameObject[] ladice = new GameObject[4];

	/// <summary>
	/// View flags set by taps. Update checks playing, then ladopen, slika, stol, zoom and ormar in
	/// that order, so an earlier flag wins if several are set.
	/// </summary>
	private bool kutija;
	private bool slika;
	private bool stol;
	private bool zoom;
	private bool ormar;

	private int koncamslikax = 120;
	private int koncamslikay = 113;
	private int koncamslikaz = 70;

	private int koncamstolx = 142;
	private int koncamstoly = 80;
	private int koncamstolz = 70;

	private int koncamzoomx = 110;
	private int koncamzoomy = 25;
	private int koncamzoomz = 119;

	/// <summary>
	/// Per-picture zoom targets, indexed by the picture number minus one. A tap copies them into
	/// koncamzoomx and koncamzoomz.
	/// </summary>
	private int[] koncamzx = {110, 107, 145, 174, 181};
	private int[] koncamzz = {119, 142, 128, 142, 121};

	private int koncamormarx = -101;
	private int koncamormary = 70;
	private int koncamormarz = 10;

	private GameObject[] poklopac1 = new GameObject[4];
	private GameObject[] poklopac2 = new GameObject[4];

	/// <summary>
	/// resettof means the reset cover is up. resetpress is true from press-down on the reset button
	/// until release. resetbutt keeps the pressed object so it can be moved back on release.
	/// </summary>
	private bool resettof;
	private GameObject[] resetpokl = new GameObject[4];
	private static bool resetpress = false;
	private GameObject resetbutt;

	private GameObject[] otkljucavanja = new GameObject[4];

	/// <summary>
	/// A roomID of 0 means the slot has no server id yet, so an upload first goes through getid.
	/// </summary>
	private static int[] roomID = new int[4];
	private TextMesh[] tm = new TextMesh[4];

	private TextMesh[] imptm = new TextMesh[4];

	/// <summary>
	/// Server check state: 0 means no reply yet, 1 means OK, -1 means a connection or response
	/// error, and -2 means the server reports a newer version than the local one.
	/// </summary>
	private static int provjera;

	private TextMesh[] roomnametm = new TextMesh[4];

	/// <summary>
	/// Lifetime counters mirrored in PlayerPrefs. totalunlock is not stored; Start recomputes it.
	/// </summary>
	private static int totalobj;
	private static int totalupl;
	private static int totalimp;
	private static int totalunlock;

	private TextMesh[] locktm = new TextMesh[4];
	
	/// <summary>
	/// tsk is the on-screen keyboard used to enter an import id. Update polls it while tskopen is
	/// true.
	/// </summary>
	private TouchScreenKeyboard tsk;
	private bool tskopen;

	/// <summary>
	/// Label timer. At 0 it is idle. Upload sets it to 1, Update then increments it every frame,
	/// and once it passes 200 the slot label goes back to "RoomID: n".
	/// </summary>
	private static int counter = 0;

	/// <summary>
	/// Compared against the server's "verzija" value in getVersion.
	/// </summary>
	private static int version = 4;

	/// <summary>
	/// The id typed on the keyboard, capped at 10 characters by Update and sent by import.
	/// </summary>
	private static string importid = string.Empty;

	private GameObject musicon;
	private GameObject musicoff;
	/// <summary>
	/// Each setting flag mirrors a 1/0 PlayerPrefs value that defaults to 1. Its on and off objects
	/// always show exactly one of the pair.
	/// </summary>
	private static bool jelmusic;

	private GameObject meton;
	private GameObject metoff;
	private static bool jelmet;

	private GameObject highon;
	private GameObject highoff;
	private static bool jelhigh;

	private GameObject shadon;
	private GameObject shadoff;
	private static bool jelshad;

	private GameObject ormarl1;
	private GameObject ormarl2;

	/// <summary>
	/// Per-slot lock: 0 means unlocked. For index 2, stored value 2 means an import is done and 3
	/// means an upload is done; doing the other step then sets it to 0.
	/// </summary>
	private static int[] jellock = new int[4];

	/// <summary>
	/// Speed multiplier applied to most of the easing rates in Update.
	/// </summary>
	private static float multi = 1.5f;

	// Use this for initialization
	void Start () {
		// GameObject.Find skips inactive objects, so every name looked up here must exist and be
		// active when Start runs. The chained GetComponent and SetActive calls need a non-null
		// result.
		cam = GameObject.Find ("Main Camera");

		for (int i=0; i < 4; i++) {
			ladice[i] = GameObject.Find("ladica" + (i+1));
			poklopac1[i] = GameObject.Find ("poklopac1" + (i+1));
			poklopac2[i] = GameObject.Find ("poklopac2" + (i+1));
			resetpokl[i] = GameObject.Find("resetpoklopac" + (i+1));

			// Keys carry the slot index as a prefix, for example "2RoomID". With the default 0,
			// the label keeps its scene text.
			roomID[i] = PlayerPrefs.GetInt(i + "RoomID", 0);

			tm[i] = GameObject.Find ("l" + (i+1) + "roomidtext").GetComponent(typeof(TextMesh)) as TextMesh;
			if(roomID[i]!=0){
				tm[i].text = "RoomID: " + roomID[i];
			}

			imptm[i] = GameObject.Find ("l" + (i+1) + "kutijaroomidtext").GetComponent(typeof(TextMesh)) as TextMesh;
			// Slot 0 has no lock label, so locktm[0] stays null and only indices 1..3 may use it.
			if(i!=0){
				locktm[i] = GameObject.Find ("l" + (i+1) + "locktext").GetComponent(typeof(TextMesh)) as TextMesh;
			}
			roomnametm[i] = GameObject.Find ("room" + (i+1) + "text").GetComponent(typeof(TextMesh)) as TextMesh;
			roomnametm[i].text = PlayerPrefs.GetString(i + "roomname", "Room " + (i+1));
		}
		// Slot 0 is always unlocked, and slots 1 and 2 default to locked. Slot 3 unlocks once more
		// than 99 objects have been created in total.
		jellock[0] = 0;
		jellock [1] = PlayerPrefs.GetInt ("jellock2", 1);
		jellock [2] = PlayerPrefs.GetInt ("jellock3", 1);

		totalobj = PlayerPrefs.GetInt ("totalobj", 0);
		if (totalobj > 99)
			jellock [3] = 0;
		else
			jellock [3] = 1;

		totalimp = PlayerPrefs.GetInt ("totalimp", 0);
		totalupl = PlayerPrefs.GetInt ("totalupl", 0);

		// Starts at 1 for slot 0, then gains one for each unlocked slot. For example, jellock
		// {0,0,2,1} gives "2/4".
		totalunlock = 1;

		otkljucavanja [1] = GameObject.Find ("locked2");
		otkljucavanja [2] = GameObject.Find ("locked3");
		otkljucavanja [3] = GameObject.Find ("locked4");

		// The otkljucavanja object stays visible only for unlocked slots, and their lock text is
		// cleared.
		for (int i = 1; i < 4; i++) {
			if (jellock [i] != 0) {
				otkljucavanja [i].SetActive (false);
			} else {
				locktm[i].text = string.Empty;
				totalunlock++;
			}
		}
		TextMesh tempid = GameObject.Find ("objCreated").GetComponent(typeof(TextMesh)) as TextMesh;
		tempid.text = "Objects created: " + totalobj;

		tempid = GameObject.Find ("roomsUpl").GetComponent(typeof(TextMesh)) as TextMesh;
		tempid.text = "Rooms uploaded: " + totalupl;

		tempid = GameObject.Find ("roomsImp").GetComponent(typeof(TextMesh)) as TextMesh;
		tempid.text = "Rooms imported: " + totalimp;

		tempid = GameObject.Find ("roomsUnlock").GetComponent(typeof(TextMesh)) as TextMesh;
		tempid.text = "Rooms unlocked: " + totalunlock + "/4";

		musicon = GameObject.Find ("musicon");
		musicoff = GameObject.Find ("musicoff");
		// Each setting is read with a default of 1, then exactly one of its on and off objects is
		// activated.
		if (PlayerPrefs.GetInt ("jelmusic", 1) == 1) {
			jelmusic = true;
		} else {
			jelmusic = false;
		}
		if (jelmusic) {
			musicon.SetActive(true);
			musicoff.SetActive(false);
		}
		else {
			musicon.SetActive(false);
			musicoff.SetActive(true);
		}

		meton = GameObject.Find ("metrika1");
		metoff = GameObject.Find ("metrika2");
		if (PlayerPrefs.GetInt ("jelmetrika", 1) == 1) {
			jelmet = true;
		} else {
			jelmet = false;
		}
		if (jelmet) {
			meton.SetActive(true);
			metoff.SetActive(false);
		}
		else {
			meton.SetActive(false);
			metoff.SetActive(true);
		}

		highon = GameObject.Find ("grafika1");
		highoff = GameObject.Find ("grafika2");
		if (PlayerPrefs.GetInt ("jelgrafika", 1) == 1) {
			jelhigh = true;
		} else {
			jelhigh = false;
		}
		if (jelhigh) {
			highon.SetActive(true);
			highoff.SetActive(false);
		}
		else {
			highon.SetActive(false);
			highoff.SetActive(true);
		}

		shadon = GameObject.Find ("shadows1");
		shadoff = GameObject.Find ("shadows2");
		if (PlayerPrefs.GetInt ("jelshadows", 1) == 1) {
			jelshad = true;
		} else {
			jelshad = false;
		}
		if (jelshad) {
			shadon.SetActive(true);
			shadoff.SetActive(false);
		}
		else {
			shadon.SetActive(false);
			shadoff.SetActive(true);
		}

		ormarl1 = GameObject.Find ("ormarl1");
		ormarl2 = GameObject.Find ("ormarl2");

		// Tutorial hints that are already marked 1 are hidden. Find must run while they are still
		// active.
		if (PlayerPrefs.GetInt ("tutormar", 0) == 1)
			GameObject.Find("tutormar").SetActive(false);
		if (PlayerPrefs.GetInt ("tutslika", 0) == 1)
			GameObject.Find("tutslika").SetActive(false);
		if (PlayerPrefs.GetInt ("tutstol", 0) == 1)
			GameObject.Find("tutstol").SetActive(false);
		if (PlayerPrefs.GetInt ("tutladica", 0) == 1)
			GameObject.Find("tutladica").SetActive(false);
		if(PlayerPrefs.GetInt("tutslike", 0) == 1)
			GameObject.Find("tutslike").SetActive(false);

		// "exitupload" may carry a slot index to reopen; 5 means none. Keeping it in kojaupllad
		// lets a successful getVersion continue with getid or upload for that slot. The key is
		// reset to 5 so this happens only once.
		kojaupllad = PlayerPrefs.GetInt ("exitupload", 5);

		if (kojaupllad != 5) {
			kojalad = kojaupllad;
			ladopen = true;
		}
		PlayerPrefs.SetInt ("exitupload", 5);
		PlayerPrefs.Save ();

		// Reset to 0 before the check, so any upload or import tap before the reply only asks the
		// user to retry.
		provjera = 0;
		StartCoroutine (getVersion ());
	}

	// Update is called once per frame
	void Update () {
		// A nonzero counter keeps counting until it passes 200, then restores the id label and
		// stops.
		if (counter > 0)
			counter++;
		if (counter > 200) {
			tm[kojalad].text = "RoomID: " + roomID[kojalad];
			counter = 0;
		}

		// Escape backs out one level using the precedence shown. Zoom returns to the desk view,
		// and with nothing open the app quits.
		if (Input.GetKeyDown (KeyCode.Escape)) { 
				if(ladopen){
					ladopen = false;
					kutija = false;
					resettof = false;
				}
				else if(slika){
					slika = false;
				}
				else if (stol){
					stol = false;
				}
				else if(zoom){
					zoom = false;
					stol = true;
				}
				else if(ormar){
					ormar = false;
				}
				else
					Application.Quit();
		}

		// Trims the keyboard text to 10 characters while it is open, for example "12345678901"
		// becomes "1234567890".
		if (tskopen && tsk.text.Length > 10) {
			tsk.text = tsk.text.Substring (0, 10);
		}

		// When the keyboard reports done, its text becomes importid and is shown on the open
		// slot's import label.
		if(tskopen && tsk.done) {
			tskopen = false;
			importid = tsk.text;
			imptm[kojalad].text = "RoomID: " + importid;
		}

		// Four mutually exclusive touch branches keyed on phase and flags: room objects with
		// nothing open, pictures in the desk view, slot controls with a slot open, and
		// reset-button release. Only single touches are handled.
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && !ladopen && !stol){
			Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			
			if (Physics.Raycast(ray, out hit)) {
				// Tapping ladica1..ladica4 opens slot 0..3. The first such tap also stores and
				// hides the tutladica hint for good.
				if(hit.transform.gameObject.name.Equals("ladica1")){
					ladopen = true;
					kojalad = 0;

					if (PlayerPrefs.GetInt ("tutladica", 0) == 0) {
						PlayerPrefs.SetInt ("tutladica", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutladica").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("ladica2")){
					ladopen = true;
					kojalad = 1;

					if (PlayerPrefs.GetInt ("tutladica", 0) == 0) {
						PlayerPrefs.SetInt ("tutladica", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutladica").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("ladica3")){
					ladopen = true;
					kojalad = 2;

					if (PlayerPrefs.GetInt ("tutladica", 0) == 0) {
						PlayerPrefs.SetInt ("tutladica", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutladica").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("ladica4")){
					ladopen = true;
					kojalad = 3;

					if (PlayerPrefs.GetInt ("tutladica", 0) == 0) {
						PlayerPrefs.SetInt ("tutladica", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutladica").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("slika")){
					slika = true;

					if (PlayerPrefs.GetInt ("tutslika", 0) == 0) {
						PlayerPrefs.SetInt ("tutslika", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutslika").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("stol") || hit.transform.gameObject.name.Equals("stolica")){
					stol = true;
					zoom = false;

					if (PlayerPrefs.GetInt ("tutstol", 0) == 0) {
						PlayerPrefs.SetInt ("tutstol", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutstol").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("ormar") || hit.transform.gameObject.name.Equals("ormarl1") || hit.transform.gameObject.name.Equals("ormarl2")){
					ormar = true;

					if (PlayerPrefs.GetInt ("tutormar", 0) == 0) {
						PlayerPrefs.SetInt ("tutormar", 1);
						PlayerPrefs.Save ();
						GameObject.Find ("tutormar").SetActive (false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("majicaface")){
					if(ormar){
						Application.OpenURL("https://www.facebook.com/ExampleStudio");
						PlayerPrefs.SetInt("jellock2", 0);
						PlayerPrefs.Save();
						otkljucavanja[1].SetActive(true);
						locktm[1].text = string.Empty;
						if(jellock[1] != 0)
							totalunlock++;
						jellock[1] = 0;
						TextMesh temptm = GameObject.Find("roomsUnlock").GetComponent(typeof(TextMesh)) as TextMesh;
						temptm.text = "Rooms unlocked: " + totalunlock + "/4";
					}
					else{
						ormar = true;
					}
				}
				else if(hit.transform.gameObject.name.Equals("majicatwitter")){
					if(ormar){
						Application.OpenURL("https://twitter.com/examplestudio");
						PlayerPrefs.SetInt("jellock2", 0);
						PlayerPrefs.Save();
						otkljucavanja[1].SetActive(true);
						locktm[1].text = string.Empty;
						if(jellock[1] != 0)
							totalunlock++;
						jellock[1] = 0;
						TextMesh temptm = GameObject.Find("roomsUnlock").GetComponent(typeof(TextMesh)) as TextMesh;
						temptm.text = "Rooms unlocked: " + totalunlock + "/4";
					}
					else{
						ormar = true;
					}
				}

				else if(hit.transform.gameObject.name.Equals("music") || hit.transform.gameObject.name.Equals("musicon") || hit.transform.gameObject.name.Equals("musicoff")){
					if(jelmusic){
						jelmusic = false;
						PlayerPrefs.SetInt("jelmusic", 0);
						musicon.SetActive(false);
						musicoff.SetActive(true);
					}
					else{
						jelmusic = true;
						PlayerPrefs.SetInt("jelmusic", 1);
						musicon.SetActive(true);
						musicoff.SetActive(false);
					}
				}

				else if(hit.transform.gameObject.name.Equals("metrika") || hit.transform.gameObject.name.Equals("metrika1") || hit.transform.gameObject.name.Equals("metrika2")){
					if(jelmet){
						jelmet = false;
						PlayerPrefs.SetInt("jelmetrika", 0);
						meton.SetActive(false);
						metoff.SetActive(true);
					}
					else{
						jelmet = true;
						PlayerPrefs.SetInt("jelmetrika", 1);
						meton.SetActive(true);
						metoff.SetActive(false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("grafika") || hit.transform.gameObject.name.Equals("grafika1") || hit.transform.gameObject.name.Equals("grafika2")){
					if(jelhigh){
						jelhigh = false;
						PlayerPrefs.SetInt("jelgrafika", 0);
						highon.SetActive(false);
						highoff.SetActive(true);
					}
					else{
						jelhigh = true;
						PlayerPrefs.SetInt("jelgrafika", 1);
						highon.SetActive(true);
						highoff.SetActive(false);
					}
				}
				else if(hit.transform.gameObject.name.Equals("shadows") || hit.transform.gameObject.name.Equals("shadows1") || hit.transform.gameObject.name.Equals("shadows2")){
					if(jelshad){
						jelshad = false;
						PlayerPrefs.SetInt("jelshadows", 0);
						shadon.SetActive(false);
						shadoff.SetActive(true);
					}
					else{
						jelshad = true;
						PlayerPrefs.SetInt("jelshadows", 1);
						shadon.SetActive(true);
						shadoff.SetActive(false);
					}
				}
			}
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && !ladopen && stol){
			Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)){
				// Any picture tap dismisses the tutslike hint. The chain below then picks that
				// picture's zoom target.
				if(hit.transform.gameObject.name.Equals("slika1") || hit.transform.gameObject.name.Equals("slika2") || hit.transform.gameObject.name.Equals("slika3") || hit.transform.gameObject.name.Equals("slika4") || hit.transform.gameObject.name.Equals("slika5")){
					if(PlayerPrefs.GetInt("tutslike", 0) == 0){
						PlayerPrefs.SetInt("tutslike", 1);
						PlayerPrefs.Save();
						GameObject.Find("tutslike").SetActive(false);
					}
				}
				// Copies the target into the fields that the zoom branch of the movement code
				// reads each frame.
				if(hit.transform.gameObject.name.Equals("slika1")){
					zoom = true;
					stol = false;
					koncamzoomx = koncamzx[0];
					koncamzoomz = koncamzz[0];
				}
				else if(hit.transform.gameObject.name.Equals("slika2")){
					zoom = true;
					stol = false;
					koncamzoomx = koncamzx[1];
					koncamzoomz = koncamzz[1];
				}
				else if(hit.transform.gameObject.name.Equals("slika3")){
					zoom = true;
					stol = false;
					koncamzoomx = koncamzx[2];
					koncamzoomz = koncamzz[2];
				}
				else if(hit.transform.gameObject.name.Equals("slika4")){
					zoom = true;
					stol = false;
					koncamzoomx = koncamzx[3];
					koncamzoomz = koncamzz[3];
				}
				else if(hit.transform.gameObject.name.Equals("slika5")){
					zoom = true;
					stol = false;
					koncamzoomx = koncamzx[4];
					koncamzoomz = koncamzz[4];
				}
			}
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began && ladopen){
			Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit)) {
				// The l1 controls are shared by all slots; kojalad decides which slot they act on.
				if(hit.transform.gameObject.name.Equals("l1back")){
					ladopen = false;
					kutija = false;
				}
				else if(hit.transform.gameObject.name.Equals("l1play")){
					playing = true;
					kutija = false;

					PlayerPrefs.SetString("brojsobe", kojalad.ToString());
					PlayerPrefs.Save();
				}
				else if(hit.transform.gameObject.name.Equals("l1upload")){
					kutija = false;

					if(provjera == 0){
						tm[kojalad].text = "Error connecting!\nTry again";
					}
					else if(provjera == -1){
						tm[kojalad].text = "Error in\nconnection!";
						StartCoroutine(getVersion());
					}
					else if(provjera == -2){
						tm[kojalad].text = "New version available!\nPlease update your app";
					}
					else if(roomID[kojalad] == 0){
						StartCoroutine(getid(kojalad));
					}
					else{
						StartCoroutine(upload(kojalad));
					}
				}
				else if((hit.transform.gameObject.name.Length >= 9 && hit.transform.gameObject.name.Substring(0, 9).Equals("poklopac1")) || (hit.transform.gameObject.name.Length >= 9 && hit.transform.gameObject.name.Substring(0, 9).Equals("poklopac2"))){
					kutija = true;
				}
				else if(hit.transform.gameObject.name.Length >= 13 && hit.transform.gameObject.name.Substring(0, 13).Equals("resetpoklopac")){
					resettof = true;
				}
				else if(hit.transform.gameObject.name.Equals("l1resetbut") && resettof){
					resetpress = true;
					resetbutt = hit.transform.gameObject;
					resetbutt.transform.localPosition = new Vector3(resetbutt.transform.localPosition.x, resetbutt.transform.localPosition.y, 3f);
				}
				else if(hit.transform.gameObject.name.Equals("l1kutijaCancel") && kutija){
					kutija = false;
				}
				else if(hit.transform.gameObject.name.Equals("l1kutijaRoomid") && kutija){
					tskopen = true;
					tsk = TouchScreenKeyboard.Open("",TouchScreenKeyboardType.NumberPad);
				}
				else if(hit.transform.gameObject.name.Equals("l1kutijaOK") && kutija){
					if(provjera == 0){
						imptm[kojalad].text = "Error!\nTry again";
					}
					else if(provjera == -1){
						imptm[kojalad].text = "Error in\nconnection!";
						StartCoroutine(getVersion());
					}
					else if(provjera == -2){
						imptm[kojalad].text = "New version available!\nPlease update your app";
					}
					else if(importid.Equals(string.Empty)){
						imptm[kojalad].text = "RoomID can't\nbe empty!";
					}
					else{
						StartCoroutine(import(kojalad));
					}
				}
			}
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended && ladopen){
			Ray ray = cam.GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				if(hit.transform.gameObject.name.Equals("l1resetbut") && resettof && resetpress){
					PlayerPrefs.SetInt(kojalad+"kolikoobj", 0);
					PlayerPrefs.SetString(kojalad+"roomname", "Room " + (kojalad+1));
					PlayerPrefs.SetFloat(kojalad+"dimx", 10);
					PlayerPrefs.SetFloat(kojalad+"dimy", 3);
					PlayerPrefs.SetFloat(kojalad+"dimz", 10);
					PlayerPrefs.SetInt(kojalad+"wallcolor", 105);
					PlayerPrefs.SetInt(kojalad+"floortex", 5);
					PlayerPrefs.Save();
					roomnametm[kojalad].text = "Room " + (kojalad+1);

					resettof = false;
				}
				// The button returns to its raised position only when the release ray hits some
				// collider.
				if(resetpress){
					resetpress = false;
					resetbutt.transform.localPosition = new Vector3(resetbutt.transform.localPosition.x, resetbutt.transform.localPosition.y, -1.2f);
				}
			}
		}
		// Opens or closes the current slot's lids every frame, turning them toward z 110 and -110
		// or back to 0 at 40 degrees per second.
		if (kutija) {
			poklopac1[kojalad].transform.rotation = Quaternion.Euler(Vector3.MoveTowards(poklopac1[kojalad].transform.rotation.eulerAngles, new Vector3(poklopac1[kojalad].transform.rotation.eulerAngles.x, poklopac1[kojalad].transform.rotation.eulerAngles.y, 110), 40f * Time.deltaTime));
			poklopac2[kojalad].transform.rotation = Quaternion.RotateTowards(poklopac2[kojalad].transform.rotation, Quaternion.Euler(poklopac2[kojalad].transform.rotation.eulerAngles.x, poklopac2[kojalad].transform.rotation.eulerAngles.y, -110), 40f * Time.deltaTime);
		}
		else{
			poklopac1[kojalad].transform.rotation = Quaternion.Euler(Vector3.MoveTowards(poklopac1[kojalad].transform.rotation.eulerAngles, new Vector3(poklopac1[kojalad].transform.rotation.eulerAngles.x, poklopac1[kojalad].transform.rotation.eulerAngles.y, 0), 40f * Time.deltaTime));
			poklopac2[kojalad].transform.rotation = Quaternion.RotateTowards(poklopac2[kojalad].transform.rotation, Quaternion.Euler(poklopac2[kojalad].transform.rotation.eulerAngles.x, poklopac2[kojalad].transform.rotation.eulerAngles.y, 0), 40f * Time.deltaTime);
		}

		// The reset cover turns toward z -140, or back to 0, at 80 degrees per second.
		if (resettof) {
			resetpokl[kojalad].transform.rotation = Quaternion.RotateTowards(resetpokl[kojalad].transform.rotation, Quaternion.Euler(resetpokl[kojalad].transform.rotation.eulerAngles.x, resetpokl[kojalad].transform.rotation.eulerAngles.y, -140), 80f * Time.deltaTime);
		}
		else{
			resetpokl[kojalad].transform.rotation = Quaternion.RotateTowards(resetpokl[kojalad].transform.rotation, Quaternion.Euler(resetpokl[kojalad].transform.rotation.eulerAngles.x, resetpokl[kojalad].transform.rotation.eulerAngles.y, 0), 80f * Time.deltaTime);
		}

		// The exact equality test works because MoveTowards returns the target itself once it is
		// within one step. At 20 units per second, the scene loads on the frame z reaches 134.
		if(playing){
			ladice[kojalad].transform.position = Vector3.MoveTowards(ladice[kojalad].transform.position, new Vector3(ladice[kojalad].transform.position.x, ladice[kojalad].transform.position.y, pocladz), 20 * Time.deltaTime);
			if(ladice[kojalad].transform.position.z == pocladz)
			{
				GameObject.Find("loadingtext").GetComponent<GUIText>().text = "LOADING...";
				Application.LoadLevel("Room");
			}
		}
		else if(ladopen){
			// The slot slides to konladz at 1.5*15 = 22.5 units per second. The camera follows
			// once z is below 126 and pitches to 85 degrees only after the slot is fully open.
			ladice[kojalad].transform.position = Vector3.MoveTowards(ladice[kojalad].transform.position, new Vector3(ladice[kojalad].transform.position.x, ladice[kojalad].transform.position.y, konladz), multi * 15 * Time.deltaTime);
			if(ladice[kojalad].transform.position.z < (pocladz+konladz)*pvlad/100)
				cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(koncamladx, koncamy[kojalad], koncamladz), multi * 90 * Time.deltaTime);
			if(ladice[kojalad].transform.position.z == konladz){
				cam.transform.rotation = Quaternion.Euler(Vector3.MoveTowards(cam.transform.rotation.eulerAngles, new Vector3(85, cam.transform.rotation.eulerAngles.y, cam.transform.rotation.eulerAngles.z), multi * 62 * Time.deltaTime));
			}

		}
		else if(slika){
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(koncamslikax, koncamslikay, koncamslikaz), multi * 120 * Time.deltaTime);
		}
		else if(stol){
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(koncamstolx, koncamstoly, koncamstolz), multi * 145 * Time.deltaTime);
			cam.transform.rotation = Quaternion.RotateTowards(cam.transform.rotation, Quaternion.Euler(50, cam.transform.rotation.eulerAngles.y, cam.transform.rotation.eulerAngles.z), multi * 27 * Time.deltaTime);
		}
		else if(zoom){
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(koncamzoomx, koncamzoomy, koncamzoomz), multi * 80 * Time.deltaTime);
			cam.transform.rotation = Quaternion.Euler(Vector3.MoveTowards(cam.transform.rotation.eulerAngles, new Vector3(90, cam.transform.rotation.eulerAngles.y, cam.transform.rotation.eulerAngles.z), multi * 37 * Time.deltaTime));
		}
		else if(ormar){
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(koncamormarx, koncamormary, koncamormarz), multi * 120 * Time.deltaTime);
			ormarl1.transform.rotation = Quaternion.RotateTowards(ormarl1.transform.rotation, Quaternion.Euler(ormarl1.transform.rotation.eulerAngles.x, 190, ormarl1.transform.rotation.eulerAngles.z), multi * 40 * Time.deltaTime);
			ormarl2.transform.rotation = Quaternion.RotateTowards(ormarl2.transform.rotation, Quaternion.Euler(ormarl2.transform.rotation.eulerAngles.x, -10, ormarl2.transform.rotation.eulerAngles.z), multi * 40 * Time.deltaTime);
		}
		else{
			ladice[kojalad].transform.position = Vector3.MoveTowards(ladice[kojalad].transform.position, new Vector3(ladice[kojalad].transform.position.x, ladice[kojalad].transform.position.y, pocladz), multi * 27 * Time.deltaTime);
			cam.transform.position = Vector3.MoveTowards(cam.transform.position, new Vector3(poccamx, poccamy, poccamz), multi * 120 * Time.deltaTime);
			cam.transform.rotation = Quaternion.Euler(Vector3.MoveTowards(cam.transform.rotation.eulerAngles, new Vector3(0, cam.transform.rotation.eulerAngles.y, cam.transform.rotation.eulerAngles.z), multi * 60 * Time.deltaTime));

			ormarl1.transform.rotation = Quaternion.RotateTowards(ormarl1.transform.rotation, Quaternion.Euler(ormarl1.transform.rotation.eulerAngles.x, 100, ormarl1.transform.rotation.eulerAngles.z), multi * 53 * Time.deltaTime);
			ormarl2.transform.rotation = Quaternion.RotateTowards(ormarl2.transform.rotation, Quaternion.Euler(ormarl2.transform.rotation.eulerAngles.x, 90, ormarl2.transform.rotation.eulerAngles.z), multi * 53 * Time.deltaTime);
		}
	}

	/// <summary>
	/// Posts importid, and a reply of "null" means the id is unknown. The JSON array holds
	/// N.Count-1 objects followed by one room-settings entry. For example, with Count 4, objects
	/// are at 0..2 and the settings at 3.
	/// </summary>
	public IEnumerator import(int kojalad) {
		imptm[kojalad].text = "Loading...";

		WWWForm form = new WWWForm ();
		form.AddField ("roomid", importid);

		WWW w = new WWW ("http://rooms.example/data/roomcreato/download.php", form);
		yield return w;

		if (w.error != null) {
			imptm[kojalad].text = "Error! Try again";
			w.Dispose();
		}
		else if(w.text.Equals("null")){
			imptm[kojalad].text = "Wrong RoomID!";
			w.Dispose();
		}
		else{
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(w.text);

			int kolikoobj = N.Count;
			kolikoobj--;
			PlayerPrefs.SetInt(kojalad+"kolikoobj", kolikoobj);
			for(int i = 0; i < kolikoobj; i++){
				// Only the y rotation is transferred; x and z rotations are stored as 0.
				PlayerPrefs.SetInt(kojalad+"object"+i, 1);

				PlayerPrefs.SetFloat(kojalad+"xpobject"+i, N[i]["x"].AsFloat);
				PlayerPrefs.SetFloat(kojalad+"ypobject"+i, N[i]["y"].AsFloat);
				PlayerPrefs.SetFloat(kojalad+"zpobject"+i, N[i]["z"].AsFloat);

				PlayerPrefs.SetFloat(kojalad+"xrobject"+i, 0);
				PlayerPrefs.SetFloat(kojalad+"yrobject"+i, N[i]["rot"].AsFloat);
				PlayerPrefs.SetFloat(kojalad+"zrobject"+i, 0);

				PlayerPrefs.SetFloat(kojalad+"scaleobject"+i, N[i]["scale"].AsFloat);

				PlayerPrefs.SetString(kojalad+"iobject"+i, N[i]["objekt"]);
			}
			PlayerPrefs.SetString(kojalad+"roomname", N[kolikoobj]["name"]);
			PlayerPrefs.SetFloat(kojalad+"dimx", N[kolikoobj]["dimx"].AsFloat);
			PlayerPrefs.SetFloat(kojalad+"dimy", N[kolikoobj]["dimy"].AsFloat);
			PlayerPrefs.SetFloat(kojalad+"dimz", N[kolikoobj]["dimz"].AsFloat);
			PlayerPrefs.SetInt(kojalad+"wallcolor", N[kolikoobj]["wall"].AsInt);
			PlayerPrefs.SetInt(kojalad+"floortex", N[kolikoobj]["floor"].AsInt);
			// jellock3 goes from 1 to 2 after the first import. If it was 3 (an upload was already
			// done), it becomes 0 and slot index 2 unlocks. A value of 2 stays unchanged.
			if(PlayerPrefs.GetInt("jellock3", 1) == 1){
				PlayerPrefs.SetInt("jellock3", 2);
			}
			else if(PlayerPrefs.GetInt("jellock3", 1) == 3){
				PlayerPrefs.SetInt("jellock3", 0);
				otkljucavanja[2].SetActive(true);
				locktm[2].text = string.Empty;
				totalunlock++;
				TextMesh temptm = GameObject.Find("roomsUnlock").GetComponent(typeof(TextMesh)) as TextMesh;
				temptm.text = "Rooms unlocked: " + totalunlock + "/4";
			}
			// The import counter rises even when no objects came back, and the slot keys have
			// already been overwritten by then.
			totalimp++;
			PlayerPrefs.SetInt("totalimp", totalimp);
			PlayerPrefs.Save();
			TextMesh temptm2 = GameObject.Find("roomsImp").GetComponent(typeof(TextMesh)) as TextMesh;
			temptm2.text = "Rooms imported: " + totalimp;
			roomnametm[kojalad].text = N[kolikoobj]["name"];
			w.Dispose();
			// A room with zero objects is reported as an error and leaves the import panel open.
			if(kolikoobj != 0){
				imptm[kojalad].text = "Room loaded!";
				kutija = false;
			}
			else {
				imptm[kojalad].text = "Error!\nTry again";
			} 
		}

	}

	private int kojaupllad;
	/// <summary>
	/// Builds space-separated parallel lists from objects whose "object"+i flag is 1. Invariant
	/// culture keeps '.' as the decimal mark, so two objects at x 1.5 and -2 give cordx "1.5 -2".
	/// </summary>
	public IEnumerator upload(int kojaladica) {
		// Clears any pending request from Start, so a later getVersion does not start this upload
		// again.
		kojaupllad = 5;

		tm[kojaladica].text = "Uploading...";
		int kolikoobj = PlayerPrefs.GetInt (kojaladica+"kolikoobj", 0);

		string objekti = string.Empty;
		string cordx = string.Empty;
		string cordy = string.Empty;
		string cordz = string.Empty;
		string rot = string.Empty;
		string scale = string.Empty;
		
		int jelima = 0;

		for (int i = 0; i < kolikoobj; i++) {
			if(PlayerPrefs.GetInt(kojaladica+"object"+i, 0) == 1){
				string xp = PlayerPrefs.GetFloat(kojaladica+"xpobject"+i).ToString(CultureInfo.InvariantCulture);
				string yp = PlayerPrefs.GetFloat(kojaladica+"ypobject"+i).ToString(CultureInfo.InvariantCulture);
				string zp = PlayerPrefs.GetFloat(kojaladica+"zpobject"+i).ToString(CultureInfo.InvariantCulture);
				string yr = PlayerPrefs.GetFloat(kojaladica+"yrobject"+i).ToString(CultureInfo.InvariantCulture);
				string sca = PlayerPrefs.GetFloat(kojaladica+"scaleobject"+i).ToString(CultureInfo.InvariantCulture);
				string trenkojiobj = PlayerPrefs.GetString(kojaladica+"iobject"+i);

				if(!objekti.Equals(string.Empty)){
					objekti = objekti + " " + trenkojiobj;
				}
				else{
					objekti = string.Empty + trenkojiobj;
				}

				if(!cordx.Equals(string.Empty)){
					cordx = cordx + " " + xp;
				}
				else{
					cordx = string.Empty + xp;
				}

				if(!cordy.Equals(string.Empty)){
					cordy = cordy + " " + yp;
				}
				else{
					cordy = string.Empty + yp;
				}

				if(!cordz.Equals(string.Empty)){
					cordz = cordz + " " + zp;
				}
				else{
					cordz = string.Empty + zp;
				}

				if(!rot.Equals(string.Empty)){
					rot = rot + " " + yr;
				}
				else{
					rot = string.Empty + yr;
				}

				if(!scale.Equals(string.Empty)){
					scale = scale + " " + sca;
				}
				else{
					scale = string.Empty + sca;
				}

				jelima = 1;
			}
		}
		// If no object is flagged, no request is sent.
		if (jelima == 0) {
			tm[kojaladica].text = "Your room\nis empty!";
			yield return null;
		}
		else {
			WWWForm form = new WWWForm ();
			
			form.AddField ("roomid", roomID [kojaladica]);
			form.AddField ("objekti", objekti);
			form.AddField ("cordx", cordx);
			form.AddField ("cordy", cordy);
			form.AddField ("cordz", cordz);
			form.AddField ("rot", rot);
			form.AddField ("scale", scale);
			form.AddField ("name", PlayerPrefs.GetString(kojaladica+"roomname", "Room " + (kojaladica+1)));
			form.AddField ("dimx", PlayerPrefs.GetFloat(kojaladica+"dimx", 10.0f).ToString(CultureInfo.InvariantCulture));
			form.AddField ("dimy", PlayerPrefs.GetFloat(kojaladica+"dimy", 3f).ToString(CultureInfo.InvariantCulture));
			form.AddField ("dimz", PlayerPrefs.GetFloat(kojaladica+"dimz", 10.0f).ToString(CultureInfo.InvariantCulture));
			form.AddField ("wall", PlayerPrefs.GetInt(kojaladica+"wallcolor", 105).ToString());
			form.AddField ("floor", PlayerPrefs.GetInt(kojaladica+"floortex", 5).ToString());

			WWW w = new WWW ("http://rooms.example/data/roomcreato/upload.php", form);
			yield return w;

			if (w.error != null) {
				tm[kojaladica].text = "Error!\nTry again";
				w.Dispose();
			}
			else {
				tm[kojaladica].text = "Room Uploaded!\nRoomID: " + roomID [kojaladica];
				// jellock3 goes from 1 to 3 after the first upload, or from 2 (an import was
				// already done) to 0, which unlocks slot index 2.
				if(PlayerPrefs.GetInt("jellock3", 1) == 1){
					PlayerPrefs.SetInt("jellock3", 3);
				}
				else if(PlayerPrefs.GetInt("jellock3", 1) == 2){
					PlayerPrefs.SetInt("jellock3", 0);
					otkljucavanja[2].SetActive(true);
					locktm[2].text = string.Empty;
					totalunlock++;
					TextMesh temptm = GameObject.Find("roomsUnlock").GetComponent(typeof(TextMesh)) as TextMesh;
					temptm.text = "Rooms unlocked: " + totalunlock + "/4";
				}
				totalupl++;
				PlayerPrefs.SetInt("totalupl", totalupl);
				PlayerPrefs.Save();
				TextMesh temptm2 = GameObject.Find("roomsUpl").GetComponent(typeof(TextMesh)) as TextMesh;
				temptm2.text = "Rooms uploaded: " + totalupl;
				w.Dispose ();
				// Starts the label timer, so the "Room Uploaded!" text is replaced after about 200
				// frames.
				counter = 1;
			}
		}
	}

	/// <summary>
	/// Fetches "maxid". A positive value becomes the slot's id in both the static array and
	/// PlayerPrefs, then an upload starts. StartCoroutine runs upload up to its first yield, so the
	/// label set next replaces whatever upload wrote before that yield.
	/// </summary>
	public IEnumerator getid(int kojalad) {
		tm[kojalad].text = "Loading RoomID...";
		WWW w = new WWW ("http://rooms.example/data/roomcreato/getid.php");
		yield return w;

		if (w.error != null) {
			tm[kojalad].text = "Error!\nTry again";
			kojaupllad = 5;
			w.Dispose();
		}
		else {
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(w.text);
			int a = N["maxid"].AsInt;
			w.Dispose ();
			if(a > 0){
				roomID[kojalad] = a;
				PlayerPrefs.SetInt(kojalad+"RoomID", a);
				StartCoroutine(upload(kojalad));
				tm[kojalad].text = "RoomID: " + roomID[kojalad];
			}
			else {
				tm[kojalad].text = "Error!\nTry again";
			}
			// Clears the pending request in both outcomes, so getVersion cannot repeat it.
			kojaupllad = 5;
		}

	}

	/// <summary>
	/// Reads "verzija". A positive value at or below version sets 1, a higher one sets -2, and an
	/// error or non-positive value sets -1. For example, a server value of 4 gives 1 and 5 gives
	/// -2.
	/// </summary>
	public IEnumerator getVersion() {
		WWW w = new WWW ("http://rooms.example/data/roomcreato/getversion.php");
		yield return w;
		
		if (w.error != null) {
			provjera = -1;
			kojaupllad = 5;
			w.Dispose();
		}
		else {
			SimpleJSON.JSONNode N = SimpleJSON.JSON.Parse(w.text);
			int a = N["verzija"].AsInt;
			w.Dispose ();
			if(a > 0){
				if(a <= version){
					provjera = 1;

					// Resumes the slot request carried over from Start, through getid when the
					// slot still has no id.
					if(kojaupllad != 5) {
						if(roomID[kojaupllad] == 0){
							StartCoroutine(getid(kojaupllad));
						}
						else{
							StartCoroutine(upload(kojaupllad));
						}
					}
				}
				else{
					provjera = -2;
					kojaupllad = 5;
				}
			}
			else {
				provjera = -1;
				kojaupllad = 5;
			}
		}
	}
}
