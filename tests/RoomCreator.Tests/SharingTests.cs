/*
 * Exercises room upload and import in the RoomSettings and RoomPick scenes: each test starts or
 * skips the test server, seeds a saved room, plays a tap/type/frames script and checks the alert
 * texts and PlayerPrefs written. The upload, drawerUpload and Import scripts are reused, so
 * several tests chain an upload with an import that expects RoomID 1. Skipping StartServer reaches
 * the connection error, and passing it a number reaches the new-version alert.
 */
using UnityEngine;
using Xunit;

public class SharingTests : Game
{
	const string upload = "tap upload\nframes 2\nshow alertText\n";
	const string drawerUpload = "tap ladica1\ntap l1upload\nframes 2\nshow l1roomidtext\n";

	static string Import(string roomId)
	{
		return "tap iroomid\ntype " + roomId + "\ntap import\ntap alertOK\nframes 2\nshow alertText\nshow roomName\n";
	}

	[Fact]
	public void RoomSettingsUploadsTheRoomUnderANewRoomId()
	{
		StartServer();
		SaveRoom(0, "bed1");

		string output = Play("RoomSettings", upload + "show uroomid\n");

		Assert.Contains("alertText: active, text \"Room Uploaded!\"", output);
		Assert.Contains("uroomid: active, text \"Your RoomID: 1\"", output);
		Assert.Equal(1, PlayerPrefs.GetInt("0RoomID"));
		// jellock4 reads 3 after a successful upload, while the empty-room refusal is expected to
		// leave it at its default.
		Assert.Equal(3, PlayerPrefs.GetInt("jellock4"));
	}

	[Fact]
	public void RoomSettingsRefusesToUploadAnEmptyRoomWithoutAConnectionOrFromAnOldVersion()
	{
		string offline = Play("RoomSettings", "show alertText\n" + upload);
		Assert.Contains("alertText: active, text \"Error in\\nconnection!\"", offline);
		Assert.DoesNotContain("Uploaded", offline);

		StartServer(6);
		// Tapping alertOK on the new-version alert is expected to open the store page, checked
		// through the OpenURL line in the output.
		string old = Play("RoomSettings", upload + "tap alertOK\n");
		Assert.Contains("alertText: active, text \"New version available!\\nPlease update your app\"", old);
		Assert.Contains("OpenURL market://details?id=com.ixravio.roomcreator", old);

		StartServer();
		Assert.Contains("alertText: active, text \"Your room\\nis empty!\"", Play("RoomSettings", upload));
		// The default of 1 means jellock4 must be unset or 1, so the refused empty upload wrote no
		// 3 to it.
		Assert.Equal(1, PlayerPrefs.GetInt("jellock4", 1));
	}

	[Fact]
	public void RoomSettingsImportsAnUploadedRoomByItsRoomId()
	{
		StartServer();
		SaveRoom(0, "bed1", "sofa2");
		PlayerPrefs.SetString("0roomname", "Den");
		PlayerPrefs.SetFloat("0dimx", 4.5f);
		PlayerPrefs.SetInt("0wallcolor", 7);
		PlayerPrefs.SetInt("0floortex", 2);
		// The upload runs under a decimal comma, and the float asserts below check that 4.5 and
		// 1.5 come back unchanged after import.
		UseDecimalComma();
		Play("RoomSettings", upload);
		// Pointing brojsobe at room 1 makes the import of RoomID 1 land in the 1-prefixed keys,
		// copying room 0's objects, dimensions, wall colour, floor texture and name.
		PlayerPrefs.SetString("brojsobe", "1");

		string output = Play("RoomSettings", Import("1"));

		Assert.Contains("alertText: active, text \"Room imported!\"", output);
		Assert.Contains("roomName: active, text \"Den\"", output);
		Assert.Equal(2, PlayerPrefs.GetInt("1kolikoobj"));
		Assert.Equal("sofa2", PlayerPrefs.GetString("1iobject1"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("1xpobject1"));
		Assert.Equal("Den", PlayerPrefs.GetString("1roomname"));
		Assert.Equal(4.5f, PlayerPrefs.GetFloat("1dimx"));
		Assert.Equal(7, PlayerPrefs.GetInt("1wallcolor"));
		Assert.Equal(2, PlayerPrefs.GetInt("1floortex"));
		Assert.Equal(0, PlayerPrefs.GetInt("jellock4"));

		Assert.Contains("alertText: active, text \"Wrong RoomID!\"", Play("RoomSettings", Import("99")));
	}

	[Fact]
	public void RoomSettingsStartsAnUploadLeftPendingOnceTheVersionCheckPasses()
	{
		StartServer();
		SaveRoom(2, "bed1");
		PlayerPrefs.SetString("brojsobe", "2");
		// An exitupload of 2 set before entry is expected to start the upload with no tap once the
		// version check passes, showing Uploading... first and ending with exitupload at 5.
		PlayerPrefs.SetInt("exitupload", 2);

		string output = Play("RoomSettings", "show alertText\nframes 3\nshow alertText\n");

		Assert.Contains("alertText: active, text \"Uploading...\"", output);
		Assert.Contains("alertText: active, text \"Room Uploaded!\"", output);
		Assert.Equal(1, PlayerPrefs.GetInt("2RoomID"));
		Assert.Equal(5, PlayerPrefs.GetInt("exitupload"));
	}

	[Fact]
	public void RoomPickUploadsFromADrawer()
	{
		StartServer();
		SaveRoom(0, "bed1");

		// frames 200 lets the upload message in l1roomidtext fall back to plain RoomID: 1, which
		// the third assert checks.
		string output = Play("RoomPick", drawerUpload + "show roomsUpl\nframes 200\nshow l1roomidtext\n");

		Assert.Contains("l1roomidtext: active, text \"Room Uploaded!\\nRoomID: 1\"", output);
		Assert.Contains("roomsUpl: active, text \"Rooms uploaded: 1\"", output);
		Assert.Contains("l1roomidtext: active, text \"RoomID: 1\"", output);
		Assert.Equal(1, PlayerPrefs.GetInt("totalupl"));
		Assert.Equal(3, PlayerPrefs.GetInt("jellock3"));
	}

	[Fact]
	public void RoomPickImportsIntoADrawerThroughItsBoxAndUnlocksRoomThree()
	{
		StartServer();
		SaveRoom(0, "bed1", "sofa2");
		PlayerPrefs.SetFloat("0dimy", 2.5f);
		UseDecimalComma();

		// Uploads drawer 1 as RoomID 1, goes back, opens drawer 2's box and types 1; the import is
		// expected to fill room 1's keys, count one import and report 2/4 rooms unlocked.
		string output = Play("RoomPick", drawerUpload + "tap l1back\ntap ladica2\ntap poklopac12\ntap l1kutijaRoomid\ntype 1\nshow l2kutijaroomidtext\n" +
			"tap l1kutijaOK\nframes 2\nshow l2kutijaroomidtext\nshow room2text\nshow roomsImp\nshow locked3\nshow roomsUnlock\n");

		Assert.Contains("l2kutijaroomidtext: active, text \"RoomID: 1\"", output);
		Assert.Contains("l2kutijaroomidtext: active, text \"Room loaded!\"", output);
		Assert.Contains("room2text: active, text \"Room 1\"", output);
		Assert.Contains("roomsImp: active, text \"Rooms imported: 1\"", output);
		Assert.Contains("locked3: active", output);
		Assert.Contains("roomsUnlock: active, text \"Rooms unlocked: 2/4\"", output);
		Assert.Equal(2, PlayerPrefs.GetInt("1kolikoobj"));
		Assert.Equal("sofa2", PlayerPrefs.GetString("1iobject1"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("1xpobject1"));
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("1dimy"));
		Assert.Equal(0, PlayerPrefs.GetInt("jellock3"));
	}

	[Fact]
	public void RoomPickRefusesAnUnknownRoomIdAnOldVersionAndNoConnection()
	{
		// No server is running yet, so importing 99 hits the connection error before the later
		// wrong-RoomID case.
		const string import = "tap ladica1\ntap poklopac11\ntap l1kutijaRoomid\ntype 99\ntap l1kutijaOK\nframes 2\nshow l1kutijaroomidtext\n";
		Assert.Contains("l1kutijaroomidtext: active, text \"Error in\\nconnection!\"", Play("RoomPick", import));

		StartServer(5);
		Assert.Contains("l1roomidtext: active, text \"New version available!\\nPlease update your app\"", Play("RoomPick", drawerUpload));

		StartServer();
		Assert.Contains("l1kutijaroomidtext: active, text \"Wrong RoomID!\"", Play("RoomPick", import));
		Assert.Equal(1, PlayerPrefs.GetInt("jellock3", 1));
	}
}
