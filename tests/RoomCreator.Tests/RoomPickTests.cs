/*
 * Plays RoomPick and checks its texts, lock marks, settings, prefs and the transforms that drawers
 * (ladicaN) and the camera reach after a number of frames. Unlike in MainMenu, a lockedN object
 * here is active when room N is open: jellock2 at 0, or 100 created objects for room 4, turns it
 * on. The unlocked count includes room 1, so one more open room reads 2/4.
 */
using UnityEngine;
using Xunit;

public class RoomPickTests : Game
{
	[Fact]
	public void StartShowsRoomIdsNamesLocksCountsSettingsAndHints()
	{
		// Only room 1 has a RoomID, so room 2's id text is empty.
		PlayerPrefs.SetInt("0RoomID", 7);
		PlayerPrefs.SetString("1roomname", "Den");
		PlayerPrefs.SetInt("jellock2", 0);
		PlayerPrefs.SetInt("totalobj", 5);
		PlayerPrefs.SetInt("totalupl", 2);
		PlayerPrefs.SetInt("totalimp", 1);
		// Music off shows musicoff. A tutorial key at 1 hides its hint: tutslika goes inactive
		// while tutstol, with no key set, stays active.
		PlayerPrefs.SetInt("jelmusic", 0);
		PlayerPrefs.SetInt("tutslika", 1);

		string output = Play("RoomPick", "show l1roomidtext\nshow l2roomidtext\nshow room2text\nshow locked2\nshow l2locktext\nshow locked3\nshow locked4\n" +
			"show objCreated\nshow roomsUpl\nshow roomsImp\nshow roomsUnlock\nshow musicon\nshow musicoff\nshow metrika1\nshow tutslika\nshow tutstol\n");

		Assert.Contains("l1roomidtext: active, text \"RoomID: 7\"", output);
		Assert.Contains("l2roomidtext: active, text \"\"", output);
		Assert.Contains("room2text: active, text \"Den\"", output);
		Assert.Contains("locked2: active", output);
		Assert.Contains("l2locktext: active, text \"\"", output);
		Assert.Contains("locked3: inactive", output);
		Assert.Contains("locked4: inactive", output);
		Assert.Contains("objCreated: active, text \"Objects created: 5\"", output);
		Assert.Contains("roomsUpl: active, text \"Rooms uploaded: 2\"", output);
		Assert.Contains("roomsImp: active, text \"Rooms imported: 1\"", output);
		Assert.Contains("roomsUnlock: active, text \"Rooms unlocked: 2/4\"", output);
		Assert.Contains("musicon: inactive", output);
		Assert.Contains("musicoff: active", output);
		Assert.Contains("metrika1: active", output);
		Assert.Contains("tutslika: inactive", output);
		Assert.Contains("tutstol: active", output);
	}

	[Fact]
	public void RoomFourUnlocksOnceAHundredObjectsWereCreated()
	{
		// The threshold is exact: 99 objects leave locked4 off and 100 turn it on.
		PlayerPrefs.SetInt("totalobj", 99);
		Assert.Contains("locked4: inactive", Play("RoomPick", "show locked4\n"));
		PlayerPrefs.SetInt("totalobj", 100);
		string output = Play("RoomPick", "show locked4\nshow roomsUnlock\n");
		Assert.Contains("locked4: active", output);
		Assert.Contains("roomsUnlock: active, text \"Rooms unlocked: 2/4\"", output);
	}

	[Fact]
	public void ADrawerOpensClosesAndPlaysItsRoom()
	{
		string output = Play("RoomPick", "tap ladica2\nframes 400\nshow Main Camera\nshow ladica2\n");
		// The closing \n means scale is the last part, so the camera has no Light or Renderer.
		Assert.Contains("Main Camera: active, 0 children, at (5, 85, 90), turned (85, 0, 0), scale (1, 1, 1)\n", output);
		Assert.Contains("ladica2: active, 0 children, at (0, 0, 100), turned (0, 0, 0)", output);
		// Opening a drawer the first time sets tutladica.
		Assert.Equal(1, PlayerPrefs.GetInt("tutladica"));

		Play("RoomPick", "tap ladica2\nframes 300\ntap l1back\nframes 100\n");
		// The test finds the drawer after Play returns, so the scene objects outlive the run;
		// exact equality needs the slide to end on 134.
		Assert.Equal(134, GameObject.Find("ladica2").transform.position.z);
		Play("RoomPick", "tap ladica2\nframes 300\nkey escape\nframes 100\n");
		Assert.Equal(134, GameObject.Find("ladica2").transform.position.z);

		// l1play is tapped right after the drawer, with no frames between them except the tap's
		// own two.
		output = Play("RoomPick", "tap ladica2\ntap l1play\nframes 420\n");
		Assert.Contains("LoadLevel Room", output);
		Assert.Equal("Room", Application.loadedLevelName);
		Assert.Equal("1", PlayerPrefs.GetString("brojsobe"));
	}

	[Fact]
	public void ADrawerResetsItsRoomOnlyWithItsLidOpen()
	{
		SaveRoom(0, "bed1");
		PlayerPrefs.SetString("0roomname", "Den");
		PlayerPrefs.SetFloat("0dimx", 4);

		// Unless the lid (resetpoklopac1) is tapped first, reset leaves the one saved object.
		Play("RoomPick", "tap ladica1\ntap l1resetbut\n");
		Assert.Equal(1, PlayerPrefs.GetInt("0kolikoobj"));

		// With the lid open, reset writes the defaults: name Room 1, width 10, wall 105, floor 5
		// and no objects.
		string output = Play("RoomPick", "tap ladica1\ntap resetpoklopac1\ntap l1resetbut\nshow room1text\n");
		Assert.Contains("room1text: active, text \"Room 1\"", output);
		Assert.Equal(0, PlayerPrefs.GetInt("0kolikoobj"));
		Assert.Equal("Room 1", PlayerPrefs.GetString("0roomname"));
		Assert.Equal(10, PlayerPrefs.GetFloat("0dimx"));
		Assert.Equal(105, PlayerPrefs.GetInt("0wallcolor"));
		Assert.Equal(5, PlayerPrefs.GetInt("0floortex"));
	}

	[Fact]
	public void EscapeStepsBackFromThePictureTheTableItsPhotosAndTheWardrobeThenQuits()
	{
		// The last escape quits, so "show after" is never read and Quit is the final line.
		string output = Play("RoomPick", "tap slika\nkey escape\nshow tutslika\ntap stol\ntap slika3\nshow tutslike\nkey escape\nkey escape\n" +
			"tap ormar\nshow tutormar\nkey escape\nshow rest\nkey escape\nshow after\n");

		Assert.Contains("tutslika: inactive", output);
		Assert.Contains("tutslike: inactive", output);
		Assert.Contains("tutormar: inactive", output);
		Assert.EndsWith("rest: active, 0 children, at (0, 0, 0), turned (0, 0, 0), scale (1, 1, 1)\nQuit\n", output);
	}

	[Fact]
	public void TheShirtsInTheWardrobeOpenTheirPagesAndUnlockRoomTwo()
	{
		// Of the two shows of locked2, the first prints inactive and the second active, so only
		// the second tap opens room 2; the count then reads 2/4.
		string output = Play("RoomPick", "tap majicaface\nshow locked2\ntap majicaface\nshow locked2\nshow l2locktext\nshow roomsUnlock\ntap majicatwitter\n");

		Assert.Contains("locked2: inactive", output);
		Assert.Contains("OpenURL https://www.facebook.com/ExampleStudio", output);
		Assert.Contains("locked2: active", output);
		Assert.Contains("l2locktext: active, text \"\"", output);
		Assert.Contains("roomsUnlock: active, text \"Rooms unlocked: 2/4\"", output);
		Assert.Contains("OpenURL https://twitter.com/examplestudio", output);
		Assert.Equal(0, PlayerPrefs.GetInt("jellock2", 1));
	}

	[Fact]
	public void TheSettingsToggleMusicMetricGraphicsAndShadows()
	{
		// One tap each sets metric, graphics and shadows to 0; music is tapped twice and ends on
		// 1, after its first tap turned musicon off.
		string output = Play("RoomPick", "tap music\ntap metrika\ntap grafika\ntap shadows\nshow musicon\nshow musicoff\nshow metrika1\nshow grafika2\nshow shadows1\ntap music\nshow musicon\n");

		Assert.Contains("musicon: inactive", output);
		Assert.Contains("musicoff: active", output);
		Assert.Contains("metrika1: inactive", output);
		Assert.Contains("grafika2: active", output);
		Assert.Contains("shadows1: inactive", output);
		Assert.Contains("musicon: active", output);
		Assert.Equal(1, PlayerPrefs.GetInt("jelmusic"));
		Assert.Equal(0, PlayerPrefs.GetInt("jelmetrika"));
		Assert.Equal(0, PlayerPrefs.GetInt("jelgrafika"));
		Assert.Equal(0, PlayerPrefs.GetInt("jelshadows"));
	}
}
