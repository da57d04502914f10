/*
 * Drives the Room scene end to end: each test seeds PlayerPrefs, runs the scene through Play with
 * a newline-separated script (call, show, click, drag, frames), then checks the returned text
 * output, the spawned hierarchy and the PlayerPrefs written. Tests that call Play twice rely on
 * the second run reading the PlayerPrefs the first run wrote, as the object counts of 2 in the
 * creation test show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : Game
{
	/// <summary>
	/// Returns the direct children of the object PlayerLoop.Lookup finds, in sibling order, so
	/// index asserts such as bathroom[24] match the order the panel holds its buttons.
	/// </summary>
	static string[] Children(string name)
	{
		Transform t = PlayerLoop.Lookup(name).transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject.name).ToArray();
	}

	[Fact]
	public void LoadsTheSavedRoomWithItsFloorQualityShadowsAndCamera()
	{
		PlayerPrefs.SetString("brojsobe", "1");
		SaveRoom(1, "bed1", "sofa2");
		// A 0 under 1object1 is expected to keep the second saved object out of the scene, as the
		// DoesNotContain check on object1 confirms.
		PlayerPrefs.SetInt("1object1", 0);
		PlayerPrefs.SetFloat("1yrobject0", 90);
		PlayerPrefs.SetFloat("1dimx", 6);
		PlayerPrefs.SetInt("jelgrafika", 0);
		PlayerPrefs.SetInt("jelshadows", 0);

		Play("Room", "");

		string[] scene = Children("Room");
		Assert.Contains("object0", scene);
		Assert.DoesNotContain("object1", scene);
		GameObject bed = GameObject.Find("object0");
		Assert.Equal(0.5f, bed.transform.position.x);
		// Euler angles come back as floats, so the yaw is compared to 3 decimal places rather than
		// exactly.
		Assert.Equal(90, bed.transform.eulerAngles.y, 3);
		Assert.Equal("Diffuse", bed.GetComponent<Renderer>().material.shader.name);
		Assert.Equal(new Vector3(6, 3, 10), GameObject.Find("pod").transform.localScale);
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(LightShadows.None, GameObject.Find("Directional light").GetComponent<Light>().shadows);
		Assert.Equal(new Vector3(60, 0, 0), GameObject.Find("MainCamera").transform.eulerAngles);
	}

	[Fact]
	public void TheCatalogOpensListsACategoryWithItsLockedObjectsApartSwitchesOrderScrollsAndCloses()
	{
		// The first script opens the catalog, waits 40 frames before reading the label, then drags
		// the object panel; the non-zero scroll positions asserted below come from those two
		// drags.
		string output = Play("Room", "call upaliDodavanje\nshow CanvasAdd\nshow CanvasUI\nframes 40\nshow ButtonRoomsObjectsText\n" +
			"drag PanelObjects 100 300\ndrag PanelObjects 600 300\n");

		Assert.Contains("CanvasAdd: active, enabled", output);
		Assert.Contains("CanvasUI: active, disabled", output);
		Assert.Contains("ButtonRoomsObjectsText: active, text \"ROOMS / objects\"", output);
		Assert.Equal(8, Children("PanelCategories").Length);
		string[] bathroom = Children("PanelObjects");
		Assert.Equal(40, bathroom.Length);
		// Collects the indexes holding the locked prefab clone; of 40 buttons exactly seven are
		// expected locked, at 20, 24, 25, 32, 33, 34 and 39.
		Assert.Equal(new[] { 20, 24, 25, 32, 33, 34, 39 }, Enumerable.Range(0, 40).Where(i => bathroom[i] == "ButtonObjectLocked(Clone)"));
		Assert.Equal("Bath", PlayerLoop.Lookup("PanelObjects").transform.GetChild(0).Find("Naslov").gameObject.GetComponent<Text>().text);
		Add add = PlayerLoop.root.GetComponent<Add>();
		Assert.NotEqual(0, add.scrollPosition.y);
		Assert.NotEqual(0, add.scrollPosition2.y);

		output = Play("Room", "call upaliDodavanje\ncall switchRoomsObjects\nshow ButtonRoomsObjectsText\nclick PanelCategories 2\nframes 10\ncall ugasiDodavanje2\nshow CanvasAdd\n");

		Assert.Contains("ButtonRoomsObjectsText: active, text \"rooms / OBJECTS\"", output);
		Assert.Equal(15, Children("PanelCategories").Length);
		Assert.Equal(new[] { "ButtonObject(Clone)", "ButtonObject(Clone)", "ButtonObject(Clone)", "ButtonObject(Clone)", "ButtonObject(Clone)", "ButtonObjectLocked(Clone)" }, Children("PanelObjects"));
		Assert.Contains("CanvasAdd: active, disabled", output);
	}

	[Fact]
	public void CreatingAnObjectPlacesSavesAndCountsItWithASoundWhenMusicIsOnAndClosesTheCatalog()
	{
		string output = Play("Room", "call upaliDodavanje\nframes 2\nclick PanelObjects 1\nshow CanvasAdd\n");

		Assert.Contains("Play music1", output);
		Assert.Contains("CanvasAdd: active, disabled", output);
		Assert.Contains("object0", Children("Room"));
		Assert.Equal("bath2", PlayerPrefs.GetString("0iobject0"));
		Assert.Equal(1, PlayerPrefs.GetInt("0object0"));
		Assert.Equal(1, PlayerPrefs.GetInt("0kolikoobj"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalobj"));

		PlayerPrefs.SetInt("jelmusic", 0);
		PlayerPrefs.SetInt("jelgrafika", 0);
		output = Play("Room", "call upaliDodavanje\nframes 2\nclick PanelObjects 0\ncall upaliDodavanje\n");

		Assert.DoesNotContain("Play", output);
		Assert.Equal(new[] { "object0", "object1" }, Children("Room").Where(n => n.StartsWith("object")));
		Assert.Equal(2, PlayerPrefs.GetInt("0kolikoobj"));
		Assert.Equal(2, PlayerPrefs.GetInt("totalobj"));
		Assert.Equal("Diffuse", GameObject.Find("object1").GetComponent<Renderer>().material.shader.name);
	}

	[Fact]
	public void ALockedObjectUnlocksItsGroupAfterAnAdAndTheErrorDialogGoesBack()
	{
		// The first click on index 24 only opens the unlock prompt, which WatchCancel closes; the
		// second click plus WatchOk and 40 frames is expected to unlock the whole group, so 39
		// turns unlocked while 32 stays locked.
		string output = Play("Room", "call upaliDodavanje\nframes 40\nclick PanelObjects 24\nshow CanvasUnlock\nclick WatchCancel\nshow CanvasUnlock\n" +
			"click PanelObjects 24\nclick WatchOk\nframes 40\ncall upaliError\nshow CanvasError\nclick ErrorBack\nshow CanvasError\n");

		Assert.Contains("CanvasUnlock: active, enabled", output);
		Assert.Contains("CanvasUnlock: active, disabled", output);
		Assert.Equal(0, PlayerPrefs.GetInt("jelzakljshower2", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("jelzakljshower3", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("jelzakljwc3", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("jelzakljsink9", 1));
		string[] bathroom = Children("PanelObjects");
		Assert.Equal("ButtonObject(Clone)", bathroom[24]);
		Assert.Equal("ButtonObject(Clone)", bathroom[39]);
		Assert.Equal("ButtonObjectLocked(Clone)", bathroom[32]);
		Assert.Contains("CanvasError: active, enabled", output);
		Assert.Contains("CanvasError: active, disabled", output);
	}

	[Fact]
	public void TheWheelTurnsTheCamera()
	{
		Play("Room", "");
		// Screen.width and Screen.height are ints, so integer division applies: a 1000 by 600
		// screen puts the wheel centre at (887, 496).
		Vector2 wheel = new Vector2(Screen.width * 887 / 1000, Screen.height * 827 / 1000);
		Vector2 from = PlayerLoop.Centre(GameObject.Find("rotateWheel")) - wheel;

		// Dragging to wheel + (-from.y, from.x) turns the handle's offset 90 degrees
		// counter-clockwise, e.g. an offset of (0, -100) becomes (100, 0), and the camera yaw is
		// expected to follow by 90 with pitch kept at 60.
		Play("Room", "drag rotateWheel " + (wheel.x - from.y) + " " + (wheel.y + from.x) + "\n");

		Assert.Equal(90, GameObject.Find("MainCamera").transform.eulerAngles.y, 2);
		Assert.Equal(60, GameObject.Find("MainCamera").transform.eulerAngles.x, 2);
		Assert.Equal(1, CamSwap.kojirot);
	}
}
