/*
 * Drives a detail screen for one saved room slot. Start reads the slot number and that slot's
 * stored name, RoomID and screenshot from PlayerPrefs, then begins a server version check. Update
 * turns single touches into button presses, slides an alert panel in and out, and slides the whole
 * GUI away before loading another scene. Upload, RoomID fetch and import run as coroutines that
 * share state with Update through fields: provjera holds the version-check result, kojialert
 * decides what the alert's OK does, and kojauplroom holds an upload requested before the scene
 * loaded. Upload and getid are started from a press only after getVersion has reported success.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using System.IO;

public class RoomSettings : MonoBehaviour {
	/// <summary>
	/// Set when the GUI should slide out; once it reaches its end position Update loads the next
	/// scene, and while it is set no touches are handled.
	/// </summary>
	bool jelkraj;
	/// <summary>
	/// Set while the GUI slides in; cleared when it reaches the origin.
	/// </summary>
	bool jelpocetak;
	/// <summary>
	/// True while the alert panel is shown; it decides which buttons respond to touches and where
	/// the panel slides.
	/// </summary>
	bool jelalert;
	/// <summary>
	/// Control hit on touch begin: 0 back, 1 play, 2 picture, 3 upload, 4 OK, 5 cancel, 6 reset, 7
	/// import, -1 none. It is kept through the exit slide so the scene choice can read it.
	/// </summary>
	int kojipressed = -1;

	GameObject allgui,allalert,darkback;
	/// <summary>
	/// What the alert's OK button does: 1 just closes, 2 starts an import, 3 resets the room; 0
	/// after closing.
	/// </summary>
	int kojialert;
	GameObject goback,goplay,slika,goupload,goimport,goimportid,goreset,ok,cancel,alerttext;

	/// <summary>
	/// RoomID typed on the on-screen keyboard, at most ten characters; the import button refuses an
	/// empty value.
	/// </summary>
	string importid = string.Empty;
	/// <summary>
	/// Slot of an upload requested before this scene loaded, read from the exitupload pref; 5 means
	/// none is pending, and each path that starts or drops it sets it back to 5.
	/// </summary>
	int kojauplroom;

	/// <summary>
	/// Version-check result: 0 while getVersion has not answered, 1 when the server version is not
	/// above version, -1 on a connection or reply failure, -2 when the server reports a higher
	/// version.
	/// </summary>
	int provjera;
	/// <summary>
	/// Current slot number as text, prefixed to every per-room PlayerPrefs key, so slot "0" reads
	/// keys like "0roomname".
	/// </summary>
	string brs;

	/// <summary>
	/// Compared with the server's reported version in getVersion.
	/// </summary>
	static int version = 5;

	/// <summary>
	/// True while the number pad opened by the RoomID field is open; tsk is only read while this is
	/// set.
	/// </summary>
	bool tskopen;
	TouchScreenKeyboard tsk;

	// Use this for initialization
	void Start () {
	
		jelkraj=false;
		jelpocetak=true;
		jelalert=false;

		allgui=GameObject.Find("allGui");
		allalert=GameObject.Find("allAlert");
		goback=GameObject.Find("back");
		goplay=GameObject.Find("Play");
		slika=GameObject.Find("slika");
		goupload=GameObject.Find("upload");
		goimport=GameObject.Find("import");
		goimportid=GameObject.Find("iroomid");
		goreset=GameObject.Find("reset");
		ok=GameObject.Find("alertOK");
		cancel=GameObject.Find("alertCancel");
		alerttext=GameObject.Find("alertText");
		darkback=GameObject.Find("darkBackground");
		darkback.SetActive(false);

		// Slot defaults to "0"; int.Parse below needs a numeric string, and default names show
		// slot plus one, so slot "0" reads as Room 1.
		brs=PlayerPrefs.GetString("brojsobe","0");

		GameObject.Find("roomName").GetComponent<GUIText>().text=PlayerPrefs.GetString(brs+"roomname","Room "+(int.Parse(brs)+1).ToString());

		// When no screenshot exists for the slot, slika1 keeps the texture it already has.
		if(File.Exists(Application.persistentDataPath + "/Screenshot" + brs + ".png"))
		{
			Texture2D t=new Texture2D(Screen.width,Screen.height);
			
			WWW www = new WWW("file://" + Application.persistentDataPath + "/Screenshot" + brs + ".png");  
			// Spins until the local file read finishes, so the texture is filled before Start goes
			// on; the frame is blocked while reading.
			while(!www.isDone){}
			www.LoadImageIntoTexture (t);
			GameObject.Find("slika1").GetComponent<GUITexture>().texture=t;
		}
	
		// A RoomID of 0 means none has been assigned yet; the upload press then calls getid first.
		GameObject.Find("uroomid").GetComponent<GUIText>().text="Your RoomID: "+PlayerPrefs.GetInt(brs+"RoomID",0).ToString();

		// An exitupload value other than 5 opens the alert with no buttons, and getVersion starts
		// that upload once the check passes. The pref goes back to 5 at once so the request acts
		// only on this load.
		kojauplroom=PlayerPrefs.GetInt("exitupload",5);
		if(kojauplroom!=5)
		{
			jelalert=true;
			alerttext.GetComponent<GUIText>().text="Uploading...";
			ok.SetActive(false);
			cancel.SetActive(false);
		}
		PlayerPrefs.SetInt("exitupload",5);
		PlayerPrefs.Save();

		// Marks the check as pending until getVersion answers.
		provjera=0;
		StartCoroutine(getVersion());

		/* AUTOSCALE */
		GameObject.Find("alertText").GetComponent<GUIText>().fontSize=Screen.width*7/100;
		// Font sizes scale with screen width in integer math; on a 1080-pixel-wide screen 8/100
		// gives 86, the 86.4 truncated.
		GameObject.Find("loadingtext").GetComponent<GUIText>().fontSize=Screen.width*10/100;
		goupload.GetComponent<GUIText>().fontSize=Screen.width*8/100;
		goimport.GetComponent<GUIText>().fontSize=Screen.width*8/100;
		goreset.GetComponent<GUIText>().fontSize=Screen.width*8/100;
		goimportid.GetComponent<GUIText>().fontSize=Screen.width*6/100;
		GameObject.Find("uroomid").GetComponent<GUIText>().fontSize=Screen.width*6/100;
		goplay.GetComponent<GUIText>().fontSize=Screen.width*12/100;
		GameObject.Find("roomName").GetComponent<GUIText>().fontSize=Screen.width*6/100;
		/* AUTOSCALE */
	}
	
	// Update is called once per frame
	void Update () {

		// Escape first closes an open alert; only with no alert does it start the slide out, and
		// kojipressed then stays -1 so MainMenu is loaded.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(jelalert==true)
			{
				darkback.SetActive(false);
				jelalert=false;
			}
			else
			{
				jelpocetak=false;
				jelkraj=true;
			}
		}

		// Caps the typed RoomID at ten characters while the keyboard is open.
		if(tskopen==true && tsk.text.Length>10)
		{
			tsk.text=tsk.text.Substring(0,10);
		}

		// When the keyboard closes, its text becomes importid and is echoed in the RoomID field.
		if(tskopen==true && tsk.done==true)
		{
			tskopen=false;
			importid=tsk.text;
			goimportid.GetComponent<GUIText>().text="Enter RoomID: "+importid;
		}

		// Only single touches are handled, and none during the exit slide. On touch begin the hit
		// control is recorded and nudged down 0.02 as press feedback; jelalert decides whether the
		// main buttons or the alert's OK and Cancel can be hit.
		if(jelkraj==false && Input.touchCount == 1 && Input.GetTouch(0).phase==TouchPhase.Began)
		{
			if(jelalert==false && goback.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=0;
				goback.transform.position=new Vector3(goback.transform.position.x,goback.transform.position.y - 0.02f,goback.transform.position.z);
			}
			else if(jelalert==false && goplay.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=1;
				goplay.transform.position=new Vector3(goplay.transform.position.x,goplay.transform.position.y - 0.02f,goplay.transform.position.z);
			}
			else if(jelalert==false && slika.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=2;
				slika.transform.position=new Vector3(slika.transform.position.x,slika.transform.position.y - 0.02f,slika.transform.position.z);
			}
			else if(jelalert==false && goupload.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=3;
				goupload.transform.position=new Vector3(goupload.transform.position.x,goupload.transform.position.y - 0.02f,goupload.transform.position.z);
			}
			else if(jelalert==true && ok.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=4;
				ok.transform.position=new Vector3(ok.transform.position.x,ok.transform.position.y - 0.02f,ok.transform.position.z);
			}
			else if(jelalert==true && cancel.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=5;
				cancel.transform.position=new Vector3(cancel.transform.position.x,cancel.transform.position.y - 0.02f,cancel.transform.position.z);
			}
			else if(jelalert==false && goreset.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=6;
				goreset.transform.position=new Vector3(goreset.transform.position.x,goreset.transform.position.y - 0.02f,goreset.transform.position.z);
			}
			else if(jelalert==false && goimport.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
			{
				kojipressed=7;
				goimport.transform.position=new Vector3(goimport.transform.position.x,goimport.transform.position.y - 0.02f,goimport.transform.position.z);
			}
			else if(jelalert==false && goimportid.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
			{
				// The RoomID field acts on touch begin, without press feedback, and opens a number
				// pad.
				tskopen=true;
				tsk=TouchScreenKeyboard.Open(string.Empty,TouchScreenKeyboardType.NumberPad);
			}
		}
		else if(jelkraj==false && Input.touchCount == 1 && Input.GetTouch(0).phase==TouchPhase.Ended)
		{
			// On release the pressed control moves back up 0.02 whether or not the finger is still
			// over it; its action runs only if the release point still hits it.
			if(kojipressed==0)
			{
				goback.transform.position=new Vector3(goback.transform.position.x,goback.transform.position.y + 0.02f,goback.transform.position.z);
				if(goback.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
				{
					// Back, Play and the picture only start the exit slide; kojipressed kept from
					// the press picks the scene loaded when it ends.
					jelkraj=true;
				}
			}
			else if(kojipressed==1)
			{
				goplay.transform.position=new Vector3(goplay.transform.position.x,goplay.transform.position.y + 0.02f,goplay.transform.position.z);
				if(goplay.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
				{
					jelkraj=true;
				}
			}
			else if(kojipressed==2)
			{
				slika.transform.position=new Vector3(slika.transform.position.x,slika.transform.position.y + 0.02f,slika.transform.position.z);
				if(slika.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
				{
					jelkraj=true;
				}
			}
			else if(kojipressed==3)
			{
				goupload.transform.position=new Vector3(goupload.transform.position.x,goupload.transform.position.y + 0.02f,goupload.transform.position.z);
				if(goupload.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
				{
					// The outcome follows the version check: pending shows an error with Cancel, a
					// failed check reruns getVersion, a newer server version asks to update, a
					// missing RoomID fetches one first, otherwise the upload starts. Each case
					// sets kojialert 1 so a later OK just closes.
					if(provjera==0)
					{
						jelalert=true;
						alerttext.GetComponent<GUIText>().text="Error connecting!\nTry again";
						ok.SetActive(false);
						cancel.SetActive(true);
					}
					else if(provjera==-1)
					{
						jelalert=true;
						ok.SetActive(false);
						cancel.SetActive(false);
						provjera=0;
						alerttext.GetComponent<GUIText>().text="Uploading...";
						StartCoroutine(getVersion());
					}
					else if(provjera==-2)
					{
						jelalert=true;
						ok.SetActive(true);
						cancel.SetActive(true);
						alerttext.GetComponent<GUIText>().text="New version available!\nPlease update your app";
					}
					else if(PlayerPrefs.GetInt(brs+"RoomID",0)==0)
					{
						jelalert=true;
						alerttext.GetComponent<GUIText>().text="Loading RoomID...";
						ok.SetActive(false);
						cancel.SetActive(false);
						StartCoroutine(getid());
					}
					else
					{
						jelalert=true;
						ok.SetActive(false);
						cancel.SetActive(false);
						alerttext.GetComponent<GUIText>().text="Uploading...";
						StartCoroutine(upload(int.Parse(brs)));
					}
					kojialert=1;
				}
			}
			else if(kojipressed==4)
			{
				ok.transform.position=new Vector3(ok.transform.position.x,ok.transform.position.y + 0.02f,ok.transform.position.z);
				if(ok.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
				{
					// A pending update prompt takes priority over kojialert: OK then opens the
					// store page and closes the alert.
					if(provjera==-2)
					{
						Application.OpenURL("market://details?id=com.ixravio.roomcreator");
						jelalert=false;
						kojialert=0;
					}
					else if(kojialert==1)
					{
						jelalert=false;
						kojialert=0;
					}
					else if(kojialert==2)
					{
						// Buttons hide until the import coroutine reports back.
						StartCoroutine(import());
						kojialert=0;
						ok.SetActive(false);
						cancel.SetActive(false);
						alerttext.GetComponent<GUIText>().text="Importing...";
					}
					else if(kojialert==3)
					{
						// Reset writes default name, size, wall and floor values and an object
						// count of 0 for this slot; per-object keys stay but are no longer
						// counted. kojialert 1 makes the next OK just close.
						kojialert=1;
						PlayerPrefs.SetInt(brs+"kolikoobj",0);
						PlayerPrefs.SetString(brs+"roomname","Room "+(int.Parse(brs)+1).ToString());
						PlayerPrefs.SetFloat(brs+"dimx",10.0f);
						PlayerPrefs.SetFloat(brs+"dimy",3.0f);
						PlayerPrefs.SetFloat(brs+"dimz",10.0f);
						PlayerPrefs.SetInt(brs+"wallcolor",105);
						PlayerPrefs.SetInt(brs+"floortex",5);
						PlayerPrefs.Save();
						GameObject.Find("roomName").GetComponent<GUIText>().text="Room "+(int.Parse(brs)+1).ToString();
						ok.SetActive(true);
						cancel.SetActive(false);
						alerttext.GetComponent<GUIText>().text="Your room is now reset!";
					}
				}
			}
			else if(kojipressed==5)
			{
				cancel.transform.position=new Vector3(cancel.transform.position.x,cancel.transform.position.y + 0.02f,cancel.transform.position.z);
				if(cancel.GetComponent<GUITexture>().HitTest(Input.GetTouch(0).position))
				{
					jelalert=false;
					kojialert=0;
				}
			}
			else if(kojipressed==6)
			{
				goreset.transform.position=new Vector3(goreset.transform.position.x,goreset.transform.position.y + 0.02f,goreset.transform.position.z);
				if(goreset.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
				{
					// Reset only asks here; the reset itself runs on OK with kojialert 3.
					jelalert=true;
					kojialert=3;
					alerttext.GetComponent<GUIText>().text="Are you sure\nyou want to reset?";
					ok.SetActive(true);
					cancel.SetActive(true);
				}
			}
			else if(kojipressed==7)
			{
				goimport.transform.position=new Vector3(goimport.transform.position.x,goimport.transform.position.y + 0.02f,goimport.transform.position.z);
				if(goimport.GetComponent<GUIText>().HitTest(Input.GetTouch(0).position))
				{
					// An empty RoomID shows only Cancel, so kojialert 2 cannot reach the import
					// from this alert.
					jelalert=true;
					kojialert=2;
					if(importid.Equals(string.Empty))
					{
						alerttext.GetComponent<GUIText>().text="RoomID can't\nbe empty!";
						ok.SetActive(false);
						cancel.SetActive(true);
					}
					else
					{
						alerttext.GetComponent<GUIText>().text="Are you sure? Your\nold room will be lost!";
						ok.SetActive(true);
						cancel.SetActive(true);
					}
				}
			}
			// Cleared after each release unless the exit slide has begun, because the slide's end
			// reads it to pick the scene.
			if(jelkraj==false)
				kojipressed=-1;
		}

		if(jelpocetak==true)
		{
			// MoveTowards moves at most deltaTime per frame, one unit per second, and lands
			// exactly on the target, so the equality test ends the slide.
			allgui.transform.position=Vector3.MoveTowards(allgui.transform.position,new Vector3(0.0f,0.0f,0.0f),Time.deltaTime);
			if(allgui.transform.position==new Vector3(0.0f,0.0f,0.0f))
			{
				jelpocetak=false;
			}
		}

		if(jelkraj==true)
		{
			allgui.transform.position=Vector3.MoveTowards(allgui.transform.position,new Vector3(-1.0f,0.0f,0.0f),Time.deltaTime);
			if(allgui.transform.position==new Vector3(-1.0f,0.0f,0.0f))
			{
				jelkraj=false;
				// -1 (Escape) and 0 (back) load MainMenu, 1 and 2 (Play, picture) load Room, and
				// any other value also loads MainMenu.
				if(kojipressed==-1 || kojipressed==0)
				{
					Application.LoadLevel("MainMenu");
				}
				else if(kojipressed==1 || kojipressed==2)
				{
					GameObject.Find("loadingtext").GetComponent<GUIText>().text="LOADING...";
					Application.LoadLevel("Room");
				}
				else
				{
					Application.LoadLevel("MainMenu");
				}
			}
		}

		// The alert moves two units per second, toward the origin when shown and toward one unit
		// down when hidden.
		if(jelalert==true)
			allalert.transform.position=Vector3.MoveTowards(allalert.transform.position,new Vector3(0.0f,0.0f,0.0f),2.0f*Time.deltaTime);
		else
			allalert.transform.position=Vector3.MoveTowards(allalert.transform.position,new Vector3(0.0f,-1.0f,0.0f),2.0f*Time.deltaTime);
	}

	/// <summary>
	/// Asks the server for its current version and sets provjera; on success it also starts any
	/// upload left pending from exitupload.
	/// </summary>
	public IEnumerator getVersion()
	{
		WWW w=new WWW("http://rooms.example/data/roomcreator/getversion.php");
		yield return w;

		// A network error, and below a reply without a positive verzija, both set provjera -1,
		// drop the pending upload and leave only Cancel.
		if(w.error!=null)
		{
			provjera=-1;
			kojauplroom=5;
			alerttext.GetComponent<GUIText>().text="Error in\nconnection!";
			ok.SetActive(false);
			cancel.SetActive(true);
			w.Dispose();
		}
		else
		{
			var N=SimpleJSON.JSON.Parse(w.text);
			
			int bverzija=N["verzija"].AsInt;
			w.Dispose();

			if(bverzija>0)
			{
				// A server version not above version passes, e.g. 5 against 5; a server 6 gives
				// provjera -2 and the update prompt.
				if(bverzija<=version)
				{
					provjera=1;
					if(kojauplroom!=5)
					{
						// A pending slot without a RoomID fetches one first; getid then uploads
						// under brs.
						if(PlayerPrefs.GetInt(kojauplroom.ToString()+"RoomID",0)==0)
						{
							StartCoroutine(getid());
						}
						else
						{
							StartCoroutine(upload(kojauplroom));
						}
						kojauplroom=5;
					}
				}
				else
				{
					provjera=-2;
					kojauplroom=5;
					alerttext.GetComponent<GUIText>().text="New version available!\nPlease update your app";
					ok.SetActive(true);
					cancel.SetActive(true);
				}
			}
			else
			{
				provjera=-1;
				kojauplroom=5;
				alerttext.GetComponent<GUIText>().text="Error in\nconnection!";
				ok.SetActive(false);
				cancel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Fetches a fresh RoomID as maxid, stores it for the current slot, shows it and chains into
	/// upload; a network error or non-positive id leaves the alert on Cancel.
	/// </summary>
	public IEnumerator getid()
	{
		WWW w=new WWW("http://rooms.example/data/roomcreator/getid.php");
		yield return w;
		
		if(w.error!=null)
		{
			kojauplroom=5;
			ok.SetActive(false);
			cancel.SetActive(true);
			alerttext.GetComponent<GUIText>().text="Error in\nconnection!";
			w.Dispose();
		}
		else
		{
			var N=SimpleJSON.JSON.Parse(w.text);
			
			int bid=N["maxid"].AsInt;
			w.Dispose();
			
			if(bid>0)
			{
				// Written without its own Save; a later Save, such as the one after a successful
				// upload, persists it.
				PlayerPrefs.SetInt(brs+"RoomID",bid);
				GameObject.Find("uroomid").GetComponent<GUIText>().text="Your RoomID: "+bid.ToString();
				alerttext.GetComponent<GUIText>().text="Uploading...";
				StartCoroutine(upload(int.Parse(brs)));
			}
			else
			{
				alerttext.GetComponent<GUIText>().text="Error!\nTry again";
				ok.SetActive(false);
				cancel.SetActive(true);
			}
			kojauplroom=5;
		}
	}

	/// <summary>
	/// Packs the slot's objects into parallel space-separated strings and posts them with the
	/// room's name, size, wall and floor values. kojaladica is only used in the default name; every
	/// key is read under brs.
	/// </summary>
	public IEnumerator upload(int kojaladica)
	{
		kojauplroom=5;
		print(brs);
		int kolikoobj=PlayerPrefs.GetInt(brs+"kolikoobj",0);

		print(kolikoobj);

		string objekti=string.Empty;
		string cordx=string.Empty;
		string cordy=string.Empty;
		string cordz=string.Empty;
		string rot=string.Empty;
		string scale=string.Empty;
		int jelima=0;

		for(int i=0;i<kolikoobj;i++)
		{
			// Only objects flagged 1 are sent, so gaps are skipped and the lists stay aligned by
			// position: two live objects with x 1.5 and 2 give cordx "1.5 2" and their two names
			// in objekti in the same order.
			if(PlayerPrefs.GetInt(brs+"object"+i.ToString(),0)==1)
			{
				// Invariant culture keeps the decimal point a dot, so a locale's comma never
				// enters the lists.
				string xp=PlayerPrefs.GetFloat(brs+"xpobject"+i.ToString()).ToString(CultureInfo.InvariantCulture);
				string yp=PlayerPrefs.GetFloat(brs+"ypobject"+i.ToString()).ToString(CultureInfo.InvariantCulture);
				string zp=PlayerPrefs.GetFloat(brs+"zpobject"+i.ToString()).ToString(CultureInfo.InvariantCulture);
				string yr=PlayerPrefs.GetFloat(brs+"yrobject"+i.ToString()).ToString(CultureInfo.InvariantCulture);
				string sca=PlayerPrefs.GetFloat(brs+"scaleobject"+i.ToString()).ToString(CultureInfo.InvariantCulture);
				string trenkojiobj=PlayerPrefs.GetString(brs+"iobject"+i.ToString());

				if(!objekti.Equals(string.Empty))
					objekti=objekti+" "+trenkojiobj;
				else
					objekti=string.Empty+trenkojiobj;

				if(!cordx.Equals(string.Empty))
					cordx=cordx+" "+xp;
				else
					cordx=string.Empty+xp;
				if(!cordy.Equals(string.Empty))
					cordy=cordy+" "+yp;
				else
					cordy=string.Empty+yp;
				if(!cordz.Equals(string.Empty))
					cordz=cordz+" "+zp;
				else
					cordz=string.Empty+zp;
				if(!rot.Equals(string.Empty))
					rot=rot+" "+yr;
				else
					rot=string.Empty+yr;
				if(!scale.Equals(string.Empty))
					scale=scale+" "+sca;
				else
					scale=string.Empty+sca;
				jelima=1;
			}
		}

		// A room with no live objects, including an object count of 0, stops here without
		// contacting the server.
		if(jelima==0)
		{
			ok.SetActive(false);
			cancel.SetActive(true);
			alerttext.GetComponent<GUIText>().text="Your room\nis empty!";
			yield break;
		}

		WWWForm form=new WWWForm();
		form.AddField("roomid",PlayerPrefs.GetInt(brs+"RoomID",0));
		form.AddField("objekti",objekti);
		form.AddField("cordx",cordx);
		form.AddField("cordy",cordy);
		form.AddField("cordz",cordz);
		form.AddField("rot",rot);
		form.AddField("scale",scale);
		form.AddField("name",PlayerPrefs.GetString(brs+"roomname","Room "+(kojaladica+1).ToString()));
		form.AddField("dimx",PlayerPrefs.GetFloat(brs+"dimx",10.0f).ToString(CultureInfo.InvariantCulture));
		form.AddField("dimy",PlayerPrefs.GetFloat(brs+"dimy",3.0f).ToString(CultureInfo.InvariantCulture));
		form.AddField("dimz",PlayerPrefs.GetFloat(brs+"dimz",10.0f).ToString(CultureInfo.InvariantCulture));
		form.AddField("wall",PlayerPrefs.GetInt(brs+"wallcolor",105).ToString());
		form.AddField("floor",PlayerPrefs.GetInt(brs+"floortex",5).ToString());

		WWW w=new WWW("http://rooms.example/data/roomcreator/upload.php",form);
		yield return w;

		if(w.error!=null)
		{
			ok.SetActive(false);
			cancel.SetActive(true);
			alerttext.GetComponent<GUIText>().text="Error in\nconnection!";
			print(w.error);
			w.Dispose();
		}
		else
		{
			ok.SetActive(true);
			cancel.SetActive(false);
			kojialert=1;
			alerttext.GetComponent<GUIText>().text="Room Uploaded!";
			// After a successful upload jellock4 goes from 1 to 3, or 2 to 0; import makes the
			// matching 1 to 2 and 3 to 0 moves, so doing both in either order ends at 0.
			if(PlayerPrefs.GetInt("jellock4",1)==1)
				PlayerPrefs.SetInt("jellock4",3);
			else if(PlayerPrefs.GetInt("jellock4",1)==2)
				PlayerPrefs.SetInt("jellock4",0);
			PlayerPrefs.Save();
			w.Dispose();
		}
	}

	/// <summary>
	/// Downloads the room stored under importid and overwrites the current slot's objects and
	/// settings with it.
	/// </summary>
	public IEnumerator import()
	{
		WWWForm form=new WWWForm();
		form.AddField("roomid",importid);
		WWW w=new WWW("http://rooms.example/data/roomcreator/download.php",form);
		yield return w;

		if(w.error!=null)
		{
			kojialert=1;
			ok.SetActive(true);
			cancel.SetActive(false);
			alerttext.GetComponent<GUIText>().text="Error in connection!";
			w.Dispose();
		}
		else if(w.text.Equals("null"))
		{
			// A reply of exactly "null" is reported as a wrong RoomID.
			kojialert=1;
			ok.SetActive(true);
			cancel.SetActive(false);
			alerttext.GetComponent<GUIText>().text="Wrong RoomID!";
			w.Dispose();
		}
		else
		{
			var N=SimpleJSON.JSON.Parse(w.text);
			
			// The reply is a JSON list whose last entry holds room settings and whose earlier
			// entries are objects: 4 entries give 3 objects at 0 to 2, with settings at index 3.
			int kolikoobj=N.Count;
			kolikoobj=kolikoobj-1;
			PlayerPrefs.SetInt(brs+"kolikoobj",kolikoobj);
			for(int i=0;i<kolikoobj;i++)
			{
				PlayerPrefs.SetInt(brs+"object"+i.ToString(),1);
				PlayerPrefs.SetFloat(brs+"xpobject"+i.ToString(),N[i]["x"].AsFloat);
				PlayerPrefs.SetFloat(brs+"ypobject"+i.ToString(),N[i]["y"].AsFloat);
				PlayerPrefs.SetFloat(brs+"zpobject"+i.ToString(),N[i]["z"].AsFloat);
				// Imported objects get x and z rotation 0; only y rotation is carried.
				PlayerPrefs.SetFloat(brs+"xrobject"+i.ToString(),0.0f);
				PlayerPrefs.SetFloat(brs+"yrobject"+i.ToString(),N[i]["rot"].AsFloat);
				PlayerPrefs.SetFloat(brs+"zrobject"+i.ToString(),0.0f);
				PlayerPrefs.SetFloat(brs+"scaleobject"+i.ToString(),N[i]["scale"].AsFloat);
				PlayerPrefs.SetString(brs+"iobject"+i.ToString(),N[i]["objekt"]);
			}

			// Settings are written even when the list held no objects.
			PlayerPrefs.SetString(brs+"roomname",N[kolikoobj]["name"]);
			PlayerPrefs.SetFloat(brs+"dimx",N[kolikoobj]["dimx"].AsFloat);
			PlayerPrefs.SetFloat(brs+"dimy",N[kolikoobj]["dimy"].AsFloat);
			PlayerPrefs.SetFloat(brs+"dimz",N[kolikoobj]["dimz"].AsFloat);
			PlayerPrefs.SetInt(brs+"wallcolor",N[kolikoobj]["wall"].AsInt);
			PlayerPrefs.SetInt(brs+"floortex",N[kolikoobj]["floor"].AsInt);

			if(PlayerPrefs.GetInt("jellock4",1)==1)
				PlayerPrefs.SetInt("jellock4",2);
			else if(PlayerPrefs.GetInt("jellock4",1)==3)
				PlayerPrefs.SetInt("jellock4",0);
			PlayerPrefs.Save();

			GameObject.Find("roomName").GetComponent<GUIText>().text=N[kolikoobj]["name"];

			w.Dispose();

			// With no objects the import has still replaced the settings and object count, but the
			// alert reports an error.
			if(kolikoobj!=0)
			{
				kojialert=1;
				ok.SetActive(true);
				cancel.SetActive(false);
				alerttext.GetComponent<GUIText>().text="Room imported!";
			}
			else
			{
				kojialert=1;
				ok.SetActive(true);
				cancel.SetActive(false);
				alerttext.GetComponent<GUIText>().text="Error. Please\ntry again";
			}
		}
	}
}
