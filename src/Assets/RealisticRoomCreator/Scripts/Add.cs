/*
 * Lets the user browse a catalog of furniture prefabs, place them in the current room, and
 * restores objects saved earlier, keeping every placed object under per-room PlayerPrefs keys.
 * Start reloads the saved objects, scales the floor, builds the category bar and requests the ad
 * placements. Choosing a category fills pomniz, and while the add menu is open Update adds one
 * object button per frame from that list. Clicking an open button spawns the object through
 * kreirajObjekt and hands it to Move. Clicking a locked one opens an unlock dialog that shows
 * placement content, and the placement and video callbacks then unlock that object's whole group
 * in zakljucani.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Add : MonoBehaviour
{
	/// <summary>
	/// Scroll offsets for the two lists, driven by touch drags in Update rather than by the scroll
	/// views themselves.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	public Vector2 scrollPosition2 = Vector2.zero;
	/// <summary>
	/// Screen areas used to decide which list a drag scrolls, computed once when the component is
	/// created. The math is integer: on a 1080 wide screen, 1080*4/100 gives an x of 43.
	/// </summary>
	private Rect box1 = new Rect(Screen.width * 4/100, Screen.height * 25/100, Screen.width * 27/100, Screen.height * 70/100);
	private Rect box2 = new Rect(Screen.width * 36/100, Screen.height * 25/100, Screen.width * 60/100, Screen.height * 70/100);
	/// <summary>
	/// Reset to 0 when a touch begins and incremented once per frame, so it holds the frames since
	/// the last touch start.
	/// </summary>
	private static int lasttouch = 0;
	private static Touch touch;

	/// <summary>
	/// The object most recently spawned, either restored in Start or created in kreirajObjekt.
	/// </summary>
	public static GameObject trenobj;
	/// <summary>
	/// Number of object slots used in the current room. Slot i has keys brs+"object"+i and similar,
	/// so it also serves as the next free slot index.
	/// </summary>
	public static int kolikoobj = 0;
	/// <summary>
	/// Count of objects created across all rooms, kept under one key that has no room prefix.
	/// </summary>
	public static int totalobj = 0;
	/// <summary>
	/// Current room id from "brojsobe", used as the prefix of every per-room key.
	/// </summary>
	private static string brs;

	/// <summary>
	/// Room labels for the rooms sort. Each label's index picks the list in noviobjekti with the
	/// same index, and the last label, "All", pairs with the full list.
	/// </summary>
	private static string[] novekat = new string[]{"Bathroom", "Bedroom", "Dining room", "Kitchen", "Living room", "Office", "Other", "All"};
	/// <summary>
	/// Object type labels for the objects sort. Each index matches the list in noviobjekti2 with
	/// the same index.
	/// </summary>
	private static string[] novekat2 = new string[]{"Beds", "Cabinets", "Carpets", "Chairs", "Doors & Windows", "Electronics", "Furniture", "Lighting", "Nightstands", "Plumbings", "Shelves", "Tables", "Wardrobes", "Other", "All"};
	/// <summary>
	/// Prefab names per room, one list for each label in novekat and in the same order. Index 7
	/// holds every name and is also the table that addImena follows.
	/// </summary>
	private static string[][] noviobjekti = new string[][]{ new string[]{"bath1","bath2","bath3","bathcab1","bathcab2","bathcab3","bathcab4","bathcab5","bathcab6","bathcabinet1","bathcabinet2","bookcase2","cabinet12","cabinet13","cabinet2","cabinet3","cabinet4","nightstand2","nightstand3","perilica1","perilica2","shelve12","shelve13","shower1","shower2","shower3","sink1","sink2","sink5","sink6","sink7","sink8","sink9","sink10","sink11","towels1","towels2","wc1","wc2","wc3"}, new string[]{"bathcabinet1","bathcabinet2","bed1","bed2","bed3","bed4","bed5","bed6","bed7","bed8","bed9","bed10","bed11","bed12","bookcase1","bookcase2","cabinet10","cabinet11","cabinet12","cabinet13","cabinet15","cabinet16","commode1","commode2","commode3","cabinet3","cabinet4","cabinet5","cabinet6","cabinet7","cabinet8","cabinet9","chair7","chair8","closet1","closet10","closet11","closet12","closet13","closet14","closet15","closet2","closet3","closet4","closet5","closet6","closet7","closet8","closet9","cushion1","cushion2","cushion3","cushion4","decor1","decor2","decor3","decor4","decor5","decor6","decor7","decor8","nightstand1","nightstand2","nightstand3","nightstand4","nightstand5","nightstand6","nightstand7","shelve1","shelve17","shelve18","shelve19","shelve20","shelve2","shelve6","shelve7","shelve8","shelf1","shelf2","shelf3","shelf4","sofa1","sofa2","sofa23","sofa24","sofa27","sofa28","sofa29","sofa3","sofa4"}, new string[]{"bar1","bar2","bar3","cabinet1","cabinet2","chair1","chair2","chair3","chair5","chair6","closet1","closet2","decor1","decor2","decor3","microwave1","shelve1","shelve2","stool1","stool2","table1","table10","table11","table2","table3","table4","table5","table8","table9"}, new string[]{"bar1","bar2","bar3","cabinet15","cabinet16","chair1","chair2","chair3","chair5","chair6","fridge1","fridge2","fridge3","fridge4","kitchen1","kitchen10","kitchen11","kitchen12","kitchen13","kitchen14","kitchen15","kitchen16","kitchen17","kitchen18","kitchen19","kitchen2","kitchen20","kitchen21","kitchen22","kitchen23","kitchen24","kitchen25","kitchen3","kitchen4","kitchen5","kitchen6","kitchen7","kitchen8","kitchen9","microwave1","napa1","napa2","napa3","shelve1","shelve10","shelve11","shelve12","shelve13","shelve14","shelve2","shelve9","sink3","sink4","stool1","stool2"}, new string[]{"bar1","bar2","bar3","bathcabinet1","bathcabinet2","bookcase1","bookcase2","cabinet1","cabinet10","cabinet11","cabinet14","cabinet15","cabinet16","commode1","commode2","commode3","cabinet2","cabinet3","cabinet4","closet1","closet2","cushion1","cushion2","cushion3","cushion4","decor1","decor2","decor3","decor4","decor5","decor6","kamin1","kamin2","kamin3","kamin4","nightstand1","nightstand2","nightstand3","nightstand4","nightstand5","nightstand6","nightstand7","shelve1","shelve10","shelve11","shelve12","shelve13","shelve14","shelve15","shelve16","shelve17","shelve18","shelve19","shelve20","shelve2","shelve3","shelve4","shelve5","shelve6","shelve7","shelve8","shelve9","shelf1","shelf2","shelf3","shelf4","sofa1","sofa10","sofa11","sofa12","sofa13","sofa14","sofa15","sofa16","sofa17","sofa18","sofa19","sofa2","sofa20","sofa21","sofa22","sofa23","sofa24","sofa25","sofa26","sofa27","sofa28","sofa29","sofa3","sofa30","sofa31","sofa32","sofa4","sofa5","sofa6","sofa7","sofa8","sofa9","table11","table12","table13","table14","table6","table7"}, new string[]{"bathcabinet2","cabinet1","cabinet12","cabinet13","cabinet14","cabinet2","cabinet3","cabinet4","cabinet8","cabinet9","chair10","chair2","chair3","chair4","chair7","chair8","chair9","closet10","closet11","closet8","closet9","decor1","decor2","decor3","decor4","decor5","decor6","decor7","decor8","laptop1","nightstand1","nightstand2","nightstand3","shelve1","shelve10","shelve11","shelve17","shelve18","shelve19","shelve20","shelve2","shelve3","shelve4","shelve5","shelve6","shelve7","shelve8","shelve9","shelf1","shelf2","shelf3","shelf4","sofa1","sofa18","sofa19","sofa2","sofa20","sofa21","sofa23","sofa24","sofa25","sofa26","sofa27","sofa28","sofa29","sofa3","sofa4","table10","table11","table12","table13","table14","table15","table16","table17","table18","table6","table7","table8","table9"}, new string[]{"bin1","bin2","curtain1","curtain2","curtain3","curtain4","curtain5","curtain6","curtain7","curtain8","curtain9","curtain10","curtain11","door1","door2","door3","frame1","frame2","mirror1","mirror2","mirror3","lamp1","lamp10","lamp11","lamp12","lamp13","lamp14","lamp15","lamp2","lamp3","lamp4","lamp5","lamp6","lamp7","lamp8","lamp9","laptop1","radiator1","radiator2","radiator3","radiator4","rug1","rug2","rug3","rug4","rug5","rug6","tv1","tv2","tv3","tv4","window1","window2","window3","window4","window5"}, new string[]{"bar1","bar2","bar3","bath1","bath2","bath3","bathcab1","bathcab2","bathcab3","bathcab4","bathcab5","bathcab6","bathcabinet1","bathcabinet2","bed1","bed2","bed3","bed4","bed5","bed6","bed7","bed8","bed9","bed10","bed11","bed12","bin1","bin2","bookcase1","bookcase2","cabinet1","cabinet10","cabinet11","cabinet12","cabinet13","cabinet14","cabinet15","cabinet16","commode1","commode2","commode3","cabinet2","cabinet3","cabinet4","cabinet5","cabinet6","cabinet7","cabinet8","cabinet9","chair1","chair10","chair2","chair3","chair4","chair5","chair6","chair7","chair8","chair9","closet1","closet10","closet11","closet12","closet13","closet14","closet15","closet2","closet3","closet4","closet5","closet6","closet7","closet8","closet9","curtain1","curtain2","curtain3","curtain4","curtain5","curtain6","curtain7","curtain8","curtain9","curtain10","curtain11","cushion1","cushion2","cushion3","cushion4","decor1","decor2","decor3","decor4","decor5","decor6","decor7","decor8","door1","door2","door3","frame1","frame2","fridge1","fridge2","fridge3","fridge4","kamin1","kamin2","kamin3","kamin4","kitchen1","kitchen10","kitchen11","kitchen12","kitchen13","kitchen14","kitchen15","kitchen16","kitchen17","kitchen18","kitchen19","kitchen2","kitchen20","kitchen21","kitchen22","kitchen23","kitchen24","kitchen25","kitchen3","kitchen4","kitchen5","kitchen6","kitchen7","kitchen8","kitchen9","lamp1","lamp10","lamp11","lamp12","lamp13","lamp14","lamp15","lamp2","lamp3","lamp4","lamp5","lamp6","lamp7","lamp8","lamp9","laptop1","microwave1","mirror1","mirror2","mirror3","napa1","napa2","napa3","nightstand1","nightstand2","nightstand3","nightstand4","nightstand5","nightstand6","nightstand7","perilica1","perilica2","radiator1","radiator2","radiator3","radiator4","rug1","rug2","rug3","rug4","rug5","rug6","shelve1","shelve10","shelve11","shelve12","shelve13","shelve14","shelve15","shelve16","shelve17","shelve18","shelve19","shelve20","shelve2","shelve3","shelve4","shelve5","shelve6","shelve7","shelve8","shelve9","shelf1","shelf2","shelf3","shelf4","shower1","shower2","shower3","sink1","sink2","sink3","sink4","sink5","sink6","sink7","sink8","sink9","sink10","sink11","sofa1","sofa10","sofa11","sofa12","sofa13","sofa14","sofa15","sofa16","sofa17","sofa18","sofa19","sofa2","sofa20","sofa21","sofa22","sofa23","sofa24","sofa25","sofa26","sofa27","sofa28","sofa29","sofa3","sofa30","sofa31","sofa32","sofa4","sofa5","sofa6","sofa7","sofa8","sofa9","stool1","stool2","table1","table10","table11","table12","table13","table14","table15","table16","table17","table18","table2","table3","table4","table5","table6","table7","table8","table9","towels1","towels2","tv1","tv2","tv3","tv4","wc1","wc2","wc3","window1","window2","window3","window4","window5"}};
	/// <summary>
	/// Display titles parallel to noviobjekti[7]: the title for a name is found at that name's
	/// index there. For example, "bar1" is at index 0, which gives "Table".
	/// </summary>
	private static string[] addImena = new string[]{"Table","Table","Table","Bath","Bath","Bath","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bed","Bin","Bin","Bookcase","Bookcase","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Commode","Commode","Commode","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Cabinet","Chair","Chair","Chair","Chair","Chair","Chair","Chair","Chair","Chair","Chair","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Closet","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Curtain","Cushion","Cushion","Cushion","Cushion","Decor","Decor","Decor","Decor","Decor","Decor","Decor","Decor","Door","Door","Door","Frame","Frame","Fridge","Fridge","Fridge","Fridge","Fireplace","Fireplace","Fireplace","Fireplace","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Element","Stove","Stove","Element","Element","Element","Element","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Lamp","Laptop","Microwave","Mirror","Mirror","Mirror","Hood","Hood","Hood","Nightstand","Nightstand","Nightstand","Nightstand","Nightstand","Nightstand","Nightstand","Washer","Washer","Radiator","Radiator","Radiator","Radiator","Carpet","Carpet","Carpet","Carpet","Carpet","Carpet","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shelf","Shower","Shower","Shower","Sink","Sink","Sink","Sink","Sink","Sink","Sink","Sink","Sink","Sink","Sink","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Sofa","Stool","Stool","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Table","Towels","Towels","TV","TV","TV","TV","WC","WC","WC","Window","Window","Window","Window","Window"};
	/// <summary>
	/// Prefab names per object type, one list for each label in novekat2. The last list repeats the
	/// full catalog.
	/// </summary>
	private static string[][] noviobjekti2 = new string[][]{ new string[]{"bed1","bed2","bed3","bed4","bed5","bed6","bed7","bed8","bed9","bed10","bed11","bed12"}, new string[]{"bathcab1","bathcab2","bathcab3","bathcab4","bathcab5","bathcab6","bathcabinet1","bathcabinet2","bookcase1","bookcase2","cabinet1","cabinet10","cabinet11","cabinet12","cabinet13","cabinet14","cabinet15","cabinet16","commode1","commode2","commode3","cabinet2","cabinet3","cabinet4","cabinet5","cabinet6","cabinet7","cabinet8","cabinet9","kitchen1","kitchen10","kitchen11","kitchen12","kitchen13","kitchen14","kitchen15","kitchen16","kitchen17","kitchen18","kitchen19","kitchen2","kitchen20","kitchen21","kitchen22","kitchen23","kitchen24","kitchen25","kitchen3","kitchen5","kitchen6","kitchen7","kitchen8","kitchen9"}, new string[]{"rug1","rug2","rug3","rug4","rug5","rug6"}, new string[]{"chair1","chair2","chair3","chair4","chair5","chair6","chair7","chair8","chair9","chair10","stool1","stool2"}, new string[]{"curtain1","curtain2","curtain3","curtain4","curtain5","curtain6","curtain7","curtain8","curtain9","curtain10","curtain11","door1","door2","door3","frame1","frame2","mirror1","mirror2","mirror3","window1","window2","window3","window4","window5"}, new string[]{"fridge1","fridge2","fridge3","fridge4","kitchen4","laptop1","microwave1","napa1","napa2","napa3","perilica1","perilica2","tv1","tv2","tv3","tv4"}, new string[]{"sofa1","sofa2","sofa3","sofa4","sofa5","sofa6","sofa7","sofa8","sofa9","sofa10","sofa11","sofa12","sofa13","sofa14","sofa15","sofa16","sofa17","sofa18","sofa19","sofa20","sofa21","sofa22","sofa23","sofa24","sofa25","sofa26","sofa27","sofa28","sofa29","sofa30","sofa31","sofa32"}, new string[]{"lamp1","lamp2","lamp3","lamp4","lamp5","lamp6","lamp7","lamp8","lamp9","lamp10","lamp11","lamp12","lamp13","lamp14","lamp15"}, new string[]{"nightstand1","nightstand2","nightstand3","nightstand4","nightstand5","nightstand6","nightstand7"}, new string[]{"bath1","bath2","bath3","shower1","shower2","shower3","sink1","sink2","sink3","sink4","sink5","sink6","sink7","sink8","sink9","sink10","sink11","wc1","wc2","wc3"}, new string[]{"decor1","decor2","decor3","decor4","decor5","decor6","shelve1","shelve2","shelve3","shelve4","shelve5","shelve6","shelve7","shelve8","shelve9","shelve10","shelve11","shelve12","shelve13","shelve14","shelve15","shelve16","shelve17","shelve18","shelve19","shelve20","shelf1","shelf2","shelf3","shelf4"}, new string[]{"bar1","bar2","bar3","table1","table2","table3","table4","table5","table6","table7","table8","table9","table10","table11","table12","table13","table14","table15","table16","table17","table18"}, new string[]{"closet1","closet2","closet3","closet4","closet5","closet6","closet7","closet8","closet9","closet10","closet11","closet12","closet13","closet14","closet15"}, new string[]{"bin1","bin2","cushion1","cushion2","cushion3","cushion4","decor7","decor8","kamin1","kamin2","kamin3","kamin4","radiator1","radiator2","radiator3","radiator4","towels1","towels2"}, new string[]{"bar1","bar2","bar3","bath1","bath2","bath3","bathcab1","bathcab2","bathcab3","bathcab4","bathcab5","bathcab6","bathcabinet1","bathcabinet2","bed1","bed2","bed3","bed4","bed5","bed6","bed7","bed8","bed9","bed10","bed11","bed12","bin1","bin2","bookcase1","bookcase2","cabinet1","cabinet10","cabinet11","cabinet12","cabinet13","cabinet14","cabinet15","cabinet16","commode1","commode2","commode3","cabinet2","cabinet3","cabinet4","cabinet5","cabinet6","cabinet7","cabinet8","cabinet9","chair1","chair10","chair2","chair3","chair4","chair5","chair6","chair7","chair8","chair9","closet1","closet10","closet11","closet12","closet13","closet14","closet15","closet2","closet3","closet4","closet5","closet6","closet7","closet8","closet9","curtain1","curtain2","curtain3","curtain4","curtain5","curtain6","curtain7","curtain8","curtain9","curtain10","curtain11","cushion1","cushion2","cushion3","cushion4","decor1","decor2","decor3","decor4","decor5","decor6","decor7","decor8","door1","door2","door3","frame1","frame2","fridge1","fridge2","fridge3","fridge4","kamin1","kamin2","kamin3","kamin4","kitchen1","kitchen10","kitchen11","kitchen12","kitchen13","kitchen14","kitchen15","kitchen16","kitchen17","kitchen18","kitchen19","kitchen2","kitchen20","kitchen21","kitchen22","kitchen23","kitchen24","kitchen25","kitchen3","kitchen4","kitchen5","kitchen6","kitchen7","kitchen8","kitchen9","lamp1","lamp10","lamp11","lamp12","lamp13","lamp14","lamp15","lamp2","lamp3","lamp4","lamp5","lamp6","lamp7","lamp8","lamp9","laptop1","microwave1","mirror1","mirror2","mirror3","napa1","napa2","napa3","nightstand1","nightstand2","nightstand3","nightstand4","nightstand5","nightstand6","nightstand7","perilica1","perilica2","radiator1","radiator2","radiator3","radiator4","rug1","rug2","rug3","rug4","rug5","rug6","shelve1","shelve10","shelve11","shelve12","shelve13","shelve14","shelve15","shelve16","shelve17","shelve18","shelve19","shelve20","shelve2","shelve3","shelve4","shelve5","shelve6","shelve7","shelve8","shelve9","shelf1","shelf2","shelf3","shelf4","shower1","shower2","shower3","sink1","sink2","sink3","sink4","sink5","sink6","sink7","sink8","sink9","sink10","sink11","sofa1","sofa10","sofa11","sofa12","sofa13","sofa14","sofa15","sofa16","sofa17","sofa18","sofa19","sofa2","sofa20","sofa21","sofa22","sofa23","sofa24","sofa25","sofa26","sofa27","sofa28","sofa29","sofa3","sofa30","sofa31","sofa32","sofa4","sofa5","sofa6","sofa7","sofa8","sofa9","stool1","stool2","table1","table10","table11","table12","table13","table14","table15","table16","table17","table18","table2","table3","table4","table5","table6","table7","table8","table9","towels1","towels2","tv1","tv2","tv3","tv4","wc1","wc2","wc3","window1","window2","window3","window4","window5"}};
	/// <summary>
	/// Groups of lockable objects. Unlocking any name in a group clears the lock flag for the whole
	/// group, and a name in no group is never locked.
	/// </summary>
	private static string[][] zakljucani = new string[][]{ new string[]{"sink9","sink10","sink11"}, new string[]{"radiator3","radiator4"}, new string[]{"bed8","bed9","bed10","bed11","bed12"}, new string[]{"perilica2"}, new string[]{"commode1","commode2","commode3"}, new string[]{"rug6"}, new string[]{"shelf1","shelf2","shelf3","shelf4"}, new string[]{"mirror1","mirror2","mirror3"}, new string[]{"fridge3","fridge4"}, new string[]{"curtain8","curtain9","curtain10","curtain11","window5"}, new string[]{"wc3","shower2","shower3"} };
	/// <summary>
	/// The list currently being shown, set by selectCat and read by Update and by the button
	/// listeners when they are clicked.
	/// </summary>
	private string[] pomniz;

	private GUISkin guissp;
	private GUISkin guistp;

	private float pocdx;
	private float pocdy;
	private float pocdz;

	public static Shader shader;
	public static bool jelhigh;
	private GameObject obj;
	private GameObject objlocked;
	/// <summary>
	/// Index in pomniz of the next button that Update will build. selectCat resets it to 0.
	/// </summary>
	private int brobj;
	/// <summary>
	/// Category index last chosen, used to rebuild the list after an unlock.
	/// </summary>
	private int selectedCat;
	/// <summary>
	/// While true, Update keeps adding buttons from pomniz. It is set by upaliDodavanje and cleared
	/// by both ugasiDodavanje methods.
	/// </summary>
	public static bool dodaj = false;
	/// <summary>
	/// True for the rooms sort (novekat and noviobjekti), false for the objects sort (novekat2 and
	/// noviobjekti2).
	/// </summary>
	public static bool kojisort = true;
	/// <summary>
	/// 1 while trenobj has its shader swapped by kreirajObjekt, so upaliDodavanje knows to restore
	/// it.
	/// </summary>
	public static int jeltrenobj = 0;
	public static bool jeldodaj = true;

	private TapjoyUnity.TJPlacement placement;
	private TapjoyUnity.TJPlacement placement2;

	private Texture2D tex;
	
	void Start()
	{
		// Button prefabs for locked and open catalog entries, loaded once and cloned for each
		// entry.
		objlocked = Resources.Load<GameObject>("UIMenu/ButtonObjectLocked");
		obj = Resources.Load<GameObject>("UIMenu/ButtonObject");
		brs = PlayerPrefs.GetString("brojsobe","0");
		// Falls back to 0 objects when the room has never been saved.
		kolikoobj = PlayerPrefs.GetInt(brs+"kolikoobj",0);
		totalobj = PlayerPrefs.GetInt("totalobj",0);
		jeldodaj = true;
		jeltrenobj = 0;
		// A "jelgrafika" value of 1, which is also the default, selects high graphics and quality
		// level 5. Any other value selects level 2 and the shader swaps below.
		if(PlayerPrefs.GetInt("jelgrafika",1) == 1){
			jelhigh = true;
		}else{
			jelhigh = false;
		}
		if(jelhigh){
			if(QualitySettings.GetQualityLevel() != 5){
				QualitySettings.SetQualityLevel(5,true);
			}
		}else{
			if(QualitySettings.GetQualityLevel() != 2){
				QualitySettings.SetQualityLevel(2,true);
			}
		}
		
		// Restores each slot whose flag is 1 and skips slots whose flag is 0, so a slot can be
		// hidden without renumbering the others.
		for(int i = 0; i < kolikoobj; i++){
			if(PlayerPrefs.GetInt(brs+"object"+i.ToString(),0) == 1){
				float xp = PlayerPrefs.GetFloat(brs+"xpobject"+i.ToString());
				float yp = PlayerPrefs.GetFloat(brs+"ypobject"+i.ToString());
				float zp = PlayerPrefs.GetFloat(brs+"zpobject"+i.ToString());
				float yr = PlayerPrefs.GetFloat(brs+"yrobject"+i.ToString());
				
				string _imeo = PlayerPrefs.GetString(brs+"iobject"+i.ToString());
				GameObject prefab = (GameObject)Resources.Load(_imeo);
				// Only the saved Y rotation is applied. X and Z come from the prefab, even though
				// kreirajObjekt also saves xr and zr.
				trenobj = Instantiate(prefab,new Vector3(xp,yp,zp),Quaternion.Euler(prefab.transform.rotation.eulerAngles.x,yr,prefab.transform.rotation.eulerAngles.z));
				// The name carries the slot index, which ties the scene object back to its
				// PlayerPrefs keys.
				trenobj.name = "object"+i.ToString();
				
				if(!jelhigh){
					// In low graphics, every non-transparent material gets the plain "Diffuse"
					// shader. Materials using either of the two transparent shaders keep them, so
					// they stay see-through.
					Material[] mats = trenobj.GetComponent<Renderer>().materials;
					for(int j = 0; j < mats.Length; j++){
						if(!mats[j].shader.Equals(Shader.Find("Transparent/Diffuse")) && !mats[j].shader.Equals(Shader.Find("Transparent/Bumped Specular"))) {
							mats[j].shader = Shader.Find("Diffuse");
						}
					}
				}
				
				// Stores the prefab's unscaled base size before the saved scale factor is applied
				// below.
				PlayerPrefs.SetFloat(brs+"dxobject"+i.ToString(),trenobj.transform.localScale.x);
				PlayerPrefs.SetFloat(brs+"dyobject"+i.ToString(),trenobj.transform.localScale.y);
				PlayerPrefs.SetFloat(brs+"dzobject"+i.ToString(),trenobj.transform.localScale.z);
				PlayerPrefs.Save();
				
				// Factors under 0.5, including any corrupt small value, fall back to 1.0. For
				// example, base (1,2,1) with a factor of 1.5 becomes (1.5,3,1.5), while a factor
				// of 0.3 leaves it at (1,2,1).
				float sca = PlayerPrefs.GetFloat(brs+"scaleobject"+i.ToString(),1.0f);
				if(sca < 0.5f){
					sca = 1.0f;
				}
				trenobj.transform.localScale = new Vector3(trenobj.transform.localScale.x*sca,trenobj.transform.localScale.y*sca,trenobj.transform.localScale.z*sca);
			}
		}
		
		// The floor object "pod" takes the room size, which defaults to 10 x 3 x 10 when the room
		// has none saved.
		float sdimx = PlayerPrefs.GetFloat(brs+"dimx",10);
		float sdimy = PlayerPrefs.GetFloat(brs+"dimy",3);
		float sdimz = PlayerPrefs.GetFloat(brs+"dimz",10);
		GameObject.Find("pod").transform.localScale = new Vector3(sdimx,sdimy,sdimz);
		
		guistp = Resources.Load("testovi/guistp") as GUISkin;
		guissp = Resources.Load("testovi/guissp") as GUISkin;
		// Font size scales with screen width: 1050/35 gives 30.
		guistp.button.fontSize = Screen.width/35;
		guissp.button.fontSize = Screen.width/35;
		
		// Set to false so that the toggle in switchRoomsObjects flips it to true, opening the menu
		// in the rooms sort.
		kojisort = false;
		brobj = 0;
		switchRoomsObjects();

		placement = TapjoyUnity.TJPlacement.CreatePlacement("RCPlacement");
		placement2 = TapjoyUnity.TJPlacement.CreatePlacement("RCFull");

		// Setup handlers for placement callbacks
		TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TapjoyUnity.TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
		TapjoyUnity.TJPlacement.OnContentShow += HandlePlacementContentShow;
		TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		
		// Setup handlers for video callbacks
		TapjoyUnity.Tapjoy.OnVideoStart += HandleVideoStart;
		TapjoyUnity.Tapjoy.OnVideoError += HandleVideoError;
		TapjoyUnity.Tapjoy.OnVideoComplete += HandleVideoComplete;
		
		// Preloads both placements so content may be ready by the time otkljucajObjekt checks
		// IsContentAvailable.
		placement.RequestContent();
		placement2.RequestContent();
	}
	// Called when a placement successfully returns content
	public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
	{
	}
	// Called when a placement fails to return content
	public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
	{
	}
	// Called when content for a placement is successfully pre-loaded and ready to be presented
	public void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
	{
	}
	// Called before content for a placement gets presented fullscreen
	public void HandlePlacementContentShow(TapjoyUnity.TJPlacement placement3)
	{
		// Requests the next piece of content for whichever placement is now being shown, so a
		// later unlock has something to show.
		if(placement == placement3){
			placement.RequestContent();
		}else{
			placement2.RequestContent();
		}
		
		// Reads the name that otkljucajObjekt stored just before showing content.
		string otkljucano = PlayerPrefs.GetString("unlockobject",string.Empty);
		int kojesomed = -1;
		// Finds the group holding that name. The break only leaves the inner loop, so scanning
		// continues through the later groups.
		for(int g = 0; g < zakljucani.Length; g++){
			for(int h = 0; h < zakljucani[g].Length; h++){
				if(otkljucano.Equals(zakljucani[g][h])){
					kojesomed = g;
					break;
				}
			}
		}
		// When the name is in no group, kojesomed stays -1 and nothing is unlocked.
		if(kojesomed != -1){
			for(int g = 0; g < zakljucani[kojesomed].Length; g++){
				// A flag of 0 marks the name unlocked for jelzaklj. Every member of the group is
				// cleared, not just the requested name.
				PlayerPrefs.SetInt("jelzaklj"+zakljucani[kojesomed][g],0);
			}
		}
		// Rebuilds the current list so the newly unlocked entries come back as open buttons.
		selectCat(selectedCat);
		
	}
	// Called before content for a placement gets dismissed
	public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement)
	{
	}
	/// <summary>
	/// No action is needed when a video starts.
	/// </summary>
	public void HandleVideoStart()
	{
	}
	// Called when a video ends prematurely with an error message
	public void HandleVideoError(string status)
	{
		// Shows the error dialog, whose close button requests content again.
		upaliError();
	}
	// Called when a video has finished playing back completely.
	public void HandleVideoComplete()
	{
		// Only the first placement is requested again here, and then the same group unlock as in
		// HandlePlacementContentShow is repeated.
		placement.RequestContent();

		string otkljucano = PlayerPrefs.GetString("unlockobject",string.Empty);
		int kojesomed = -1;
		for(int g = 0; g < zakljucani.Length; g++){
			for(int h = 0; h < zakljucani[g].Length; h++){
				if(otkljucano.Equals(zakljucani[g][h])){
					kojesomed = g;
					break;
				}
			}
		}
		if(kojesomed != -1){
			for(int g = 0; g < zakljucani[kojesomed].Length; g++){
				PlayerPrefs.SetInt("jelzaklj"+zakljucani[kojesomed][g],0);
			}
		}
		selectCat(selectedCat);
	}

	void Update () 
	{
		// Only the first touch is read, and the static field keeps the last value between frames.
		if(Input.touchCount > 0){
			touch = Input.GetTouch(0);
		}
		if(Input.touchCount > 0 && touch.phase == TouchPhase.Began){
			lasttouch = 0;
		}else if(Input.touchCount > 0 && touch.phase == TouchPhase.Moved && box1.Contains(touch.position)){
			scrollPosition.y = scrollPosition.y + (touch.deltaPosition.y*3.0f);
		}else if(Input.touchCount > 0 && touch.phase == TouchPhase.Moved && box2.Contains(touch.position)){
			scrollPosition2.y = scrollPosition2.y + (touch.deltaPosition.y*5.0f);
		}
		lasttouch++;
		
		if(dodaj){
			// Builds at most one button per frame, which spreads long lists such as the full
			// catalog over many frames.
			if(brobj < pomniz.Length){
				// Locked names get the locked prefab, whose click opens the unlock dialog instead
				// of spawning the object.
				if(!jelzaklj(pomniz[brobj])){
					GameObject objektic = Instantiate(obj);
					// Each name shown must appear in noviobjekti[7], because its index there is
					// used to read the title from addImena.
					int indobj = Array.IndexOf(noviobjekti[7],pomniz[brobj]);
					objektic.transform.Find("Naslov").gameObject.GetComponent<Text>().text = addImena[indobj];
					Sprite _spr = Resources.Load<Sprite>("slike/"+pomniz[brobj]);
					objektic.transform.Find("Image").gameObject.GetComponent<Image>().sprite = _spr;
					objektic.transform.SetParent(GameObject.Find("PanelObjects").transform, false);
					// Copies the index so the listener keeps this button's position. brobj itself
					// has moved on by the time of the click.
					int tfi = brobj;
					// pomniz is read at click time. selectCat destroys the old buttons whenever it
					// replaces pomniz.
					objektic.GetComponent<Button>().onClick.AddListener(() => kreirajObjekt(pomniz[tfi]));
				}else{
					GameObject objektic = Instantiate(objlocked);
					int indobj = Array.IndexOf(noviobjekti[7],pomniz[brobj]);
					objektic.transform.Find("Naslov").gameObject.GetComponent<Text>().text = addImena[indobj];
					Sprite _spr = Resources.Load<Sprite>("slike/"+pomniz[brobj]);
					objektic.transform.Find("Image").gameObject.GetComponent<Image>().sprite = _spr;
					objektic.transform.SetParent(GameObject.Find("PanelObjects").transform, false);
					int tfi = brobj;
					objektic.GetComponent<Button>().onClick.AddListener(() => upaliOtkljucavanje(pomniz[tfi]));
				}
				brobj++;
			}
		}
	}
	/// <summary>
	/// Flips between the two sorts and rebuilds the category bar for the new one.
	/// </summary>
	public void switchRoomsObjects(){
		// The label below uses upper case for the active sort.
		kojisort = !kojisort;
		if(kojisort){
			GameObject.Find("ButtonRoomsObjectsText").GetComponent<Text>().text = "ROOMS / objects";
		}else{
			GameObject.Find("ButtonRoomsObjectsText").GetComponent<Text>().text = "rooms / OBJECTS";
		}
		
		GameObject panelkat = GameObject.Find("PanelCategories");
		int brd = panelkat.transform.childCount;
		// Destroy is deferred until the end of the frame, so the children stay in place and
		// GetChild(i) remains valid for the whole loop.
		for(int i = 0; i < brd; i++) {
			Destroy(panelkat.transform.GetChild(i).gameObject);
		}

		string[] koji;
		if(kojisort){
			koji = novekat;
		}else{
			koji = novekat2;
		}
		for(int i = 0; i < koji.Length; i++){
			GameObject kategorija = (GameObject)Instantiate(Resources.Load("UIMenu/ButtonCategory"));
			kategorija.transform.Find("Text").gameObject.GetComponent<Text>().text = koji[i];
			// The category icon is loaded by the label text itself, so each label needs a sprite
			// of the same name under UIMenu/CategoryIcons.
			kategorija.transform.Find("Image").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIMenu/CategoryIcons/"+koji[i]);
			kategorija.transform.SetParent(panelkat.transform, false);
			// Copies i so each button's listener keeps its own category index.
			int tfi = i;
			kategorija.GetComponent<Button>().onClick.AddListener(() => selectCat(tfi));
		}
		panelkat.transform.parent.gameObject.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
		// Every switch starts on the first category of the new sort.
		selectCat(0);
	}
	/// <summary>
	/// br must be a valid index for the active sort: 0 to 7 for rooms, 0 to 14 for objects.
	/// </summary>
	public void selectCat(int br){
		selectedCat = br;
		GameObject panelobj = GameObject.Find("PanelObjects");
		int brd = panelobj.transform.childCount;
		for(int i = 0; i < brd; i++) {
			Destroy(panelobj.transform.GetChild(i).gameObject);
		}
		// Resetting brobj makes Update rebuild the emptied panel from the start of the new list,
		// one button per frame.
		brobj = 0;

		if(kojisort){
			pomniz = noviobjekti[br];
		}else{
			pomniz = noviobjekti2[br];
		}
		panelobj.transform.parent.gameObject.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;
	}
	public void upaliOtkljucavanje(string objn){
		// Earlier listeners are removed first, so reopening the dialog never stacks old handlers
		// or unlocks a previous name.
		GameObject.Find("WatchOk").GetComponent<Button>().onClick.RemoveAllListeners();
		GameObject.Find("WatchCancel").GetComponent<Button>().onClick.RemoveAllListeners();
		GameObject.Find("CanvasUnlock").GetComponent<Canvas>().enabled = true;
		GameObject.Find("WatchCancel").GetComponent<Button>().onClick.AddListener(() => ugasiOtkljucavanje());
		GameObject.Find("WatchOk").GetComponent<Button>().onClick.AddListener(() => otkljucajObjekt(objn));
	}
	public void ugasiOtkljucavanje(){
		GameObject.Find("CanvasUnlock").GetComponent<Canvas>().enabled = false;
	}
	public void otkljucajObjekt(string objn){
		GameObject.Find("CanvasUnlock").GetComponent<Canvas>().enabled = false;
		// Saved before content is shown, because the placement and video callbacks read
		// "unlockobject" to know what to unlock.
		PlayerPrefs.SetString("unlockobject",objn);
		PlayerPrefs.Save();
		
		// Tries the first placement, then the second, and shows the error dialog only when neither
		// has content.
		if(placement.IsContentAvailable()){
			placement.ShowContent();
		}else{
			if(placement2.IsContentAvailable()){
				placement2.ShowContent();
			}else{
				upaliError();
			}
		}
	}
	public void upaliError(){
		// Clears old listeners so repeated errors bind the close button only once.
		GameObject.Find("ErrorBack").GetComponent<Button>().onClick.RemoveAllListeners();
		GameObject.Find("CanvasError").GetComponent<Canvas>().enabled = true;
		GameObject.Find("ErrorBack").GetComponent<Button>().onClick.AddListener(() => ugasiError());
	}
	public void ugasiError(){
		GameObject.Find("CanvasError").GetComponent<Canvas>().enabled = false;
		// After an error, both placements are requested again so a later attempt may find content.
		placement.RequestContent();
		placement2.RequestContent();
	}
	/// <summary>
	/// Spawns the named prefab as a new object in the next free slot, saves it, and hands it to
	/// Move for positioning.
	/// </summary>
	public void kreirajObjekt(string objn){
		Camera cam = GameObject.Find("MainCamera").GetComponent<Camera>();
		
		GameObject prefab = (GameObject)Resources.Load(objn);
		// Placed at floor height 0, directly under the camera's X and Z, using the prefab's own
		// rotation.
		trenobj = Instantiate(prefab,new Vector3(cam.transform.position.x,0.0f,cam.transform.position.z),prefab.transform.rotation);
		trenobj.name = "object"+kolikoobj.ToString();
		
		if(!jelhigh){
			Material[] mats = trenobj.GetComponent<Renderer>().materials;
			for(int i = 0; i < mats.Length; i++){
				if(!mats[i].shader.Equals(Shader.Find("Transparent/Diffuse")) && !mats[i].shader.Equals(Shader.Find("Transparent/Bumped Specular"))){
					mats[i].shader = Shader.Find("Diffuse");
				}
			}
		}

		// Clears the "prviobjekt" flag once the first object has been placed.
		if(PlayerPrefs.GetInt("prviobjekt",1) == 1){
			PlayerPrefs.SetInt("prviobjekt",0);
		}
		
		// Writes every key for slot kolikoobj before the count goes up, so Start's loop over 0 to
		// kolikoobj-1 always includes this slot.
		PlayerPrefs.SetInt(brs+"object"+kolikoobj.ToString(),1);
		PlayerPrefs.SetString(brs+"iobject"+kolikoobj.ToString(),objn);
		PlayerPrefs.SetFloat(brs+"xpobject"+kolikoobj.ToString(),trenobj.transform.position.x);
		PlayerPrefs.SetFloat(brs+"ypobject"+kolikoobj.ToString(),trenobj.transform.position.y);
		PlayerPrefs.SetFloat(brs+"zpobject"+kolikoobj.ToString(),trenobj.transform.position.z);
		PlayerPrefs.SetFloat(brs+"xrobject"+kolikoobj.ToString(),trenobj.transform.eulerAngles.x);
		PlayerPrefs.SetFloat(brs+"yrobject"+kolikoobj.ToString(),trenobj.transform.eulerAngles.y);
		PlayerPrefs.SetFloat(brs+"zrobject"+kolikoobj.ToString(),trenobj.transform.eulerAngles.z);
		PlayerPrefs.SetFloat(brs+"dxobject"+kolikoobj.ToString(),trenobj.transform.localScale.x);
		PlayerPrefs.SetFloat(brs+"dyobject"+kolikoobj.ToString(),trenobj.transform.localScale.y);
		PlayerPrefs.SetFloat(brs+"dzobject"+kolikoobj.ToString(),trenobj.transform.localScale.z);
		PlayerPrefs.Save();

		if(PlayerPrefs.GetInt("jelmusic",1) == 1){
			// Rotates through four sounds by slot index: slot 6 gives (6%4)+1 = 3, which plays
			// "music3".
			int rndi = (kolikoobj%4)+1;
			GameObject.Find("music"+rndi.ToString()).GetComponent<AudioSource>().Play();
		}
		
		kolikoobj = kolikoobj + 1;
		PlayerPrefs.SetInt(brs+"kolikoobj",kolikoobj);
		totalobj = totalobj + 1;
		PlayerPrefs.SetInt("totalobj",totalobj);
		PlayerPrefs.Save();
		
		// Keeps the original shader in the static field and swaps in "Reflective/Diffuse".
		// upaliDodavanje puts the original back when jeltrenobj is 1.
		shader = trenobj.GetComponent<Renderer>().material.shader;
		trenobj.GetComponent<Renderer> ().material.shader = Shader.Find ("Reflective/Diffuse");
		
		Move.visinaobj = trenobj.transform.position.y;
		// Reads the scale key of the slot just written, which falls back to 1.0, and applies the
		// same 0.5 floor as Start.
		Move.velicinaobj = PlayerPrefs.GetFloat(brs+"scaleobject"+(kolikoobj-1).ToString(),1.0f);
		if(Move.velicinaobj < 0.5f){
			Move.velicinaobj = 1.0f;
		}
		Move.trenutnavelicinaobj = Move.velicinaobj;
		
		// ugasiDodavanje turns walking and the main UI back on, and the lines after it then hide
		// CanvasUI and switch to move mode, so this order matters.
		ugasiDodavanje();
		
		GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = false;
		jeltrenobj = 1;
		Move.kojigumb = 1;
		Move.jelmove = true;
		jeldodaj = false;
		Walk.jelhodanje = false;
		CamSwap.jelkamera = true;
		// Advances the tutorial from step 3 to 4 only; other steps are left alone.
		if(Move.tutfaza == 3){
			Move.tutfaza = 4;
		}
	}
	/// <summary>
	/// Opens the catalog. Setting dodaj lets Update continue building buttons from brobj, so a list
	/// that was already complete is left as it is.
	/// </summary>
	public void upaliDodavanje(){
		GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = false;
		GameObject.Find("CanvasAdd").GetComponent<Canvas>().enabled = true;
		dodaj = true;

		if(Move.tutfaza == 2){
			Move.tutfaza = 3;
		}

		Move.kojigumb = 3;
		
		// Restores the shader that kreirajObjekt swapped out on the object that was last selected.
		if(jeltrenobj == 1){
			jeltrenobj = 0;
			trenobj.GetComponent<Renderer>().material.shader = shader;
		}
		
		Move.jelmove = false;
		jeldodaj = false;
		Walk.jelhodanje = false;
		CamSwap.jelkamera = false;
	}

	/// <summary>
	/// Closes the catalog and brings back the main UI, walking and the camera. It is static so it
	/// can be called without an instance.
	/// </summary>
	public static void ugasiDodavanje(){
		GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = true;
		GameObject.Find("CanvasAdd").GetComponent<Canvas>().enabled = false;
		dodaj = false;
		Move.kojigumb = 0;
		Move.jelmove = false;
		jeldodaj = true;
		Walk.jelhodanje = true;
		CamSwap.jelkamera = true;
	}
	/// <summary>
	/// Repeats ugasiDodavanje step for step as an instance method; a change to one needs the same
	/// change in the other.
	/// </summary>
	public void ugasiDodavanje2(){
		GameObject.Find("CanvasUI").GetComponent<Canvas>().enabled = true;
		GameObject.Find("CanvasAdd").GetComponent<Canvas>().enabled = false;
		dodaj = false;
		Move.kojigumb = 0;
		Move.jelmove = false;
		jeldodaj = true;
		Walk.jelhodanje = true;
		CamSwap.jelkamera = true;
	}
	
	/// <summary>
	/// Returns true only for a name that is in some group of zakljucani and whose "jelzaklj" flag
	/// is still 1. The flag defaults to 1, so grouped names start locked.
	/// </summary>
	private bool jelzaklj(string imeo){
		for(int i = 0; i < zakljucani.Length; i++){
			for(int j = 0; j < zakljucani[i].Length; j++){
				if(imeo.Equals(zakljucani[i][j])){
					if(PlayerPrefs.GetInt("jelzaklj"+imeo,1) == 1){
						return true;
					}else{
						return false;
					}
				}
			}
		}
		return false;
	}
}
