/*
 * Plays RoomSettings for the room whose zero-based index is in "brojsobe", read as room 0 when
 * unset, and checks its texts, its scene changes and its reset and import alerts.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RoomSettingsTests : Game
{
	[Fact]
	public void ShowsTheRoomsNameScreenshotAndRoomId()
	{
		// "2" picks the third room, whose keys and screenshot file carry 2.
		PlayerPrefs.SetString("brojsobe", "2");
		PlayerPrefs.SetString("2roomname", "Attic");
		PlayerPrefs.SetInt("2RoomID", 42);
		File.WriteAllBytes(Path.Combine(folder, "Screenshot2.png"), new byte[] { 137, 80, 78, 71 });

		string output = Play("RoomSettings", "show roomName\nshow slika1\nshow uroomid\n");

		Assert.Contains("roomName: active, text \"Attic\"", output);
		Assert.Contains("slika1: active, texture", output);
		Assert.Contains("uroomid: active, text \"Your RoomID: 42\"", output);
	}

	[Fact]
	public void PlayOpensTheRoomAndBackOrEscapeTheMainMenu()
	{
		Assert.Contains("LoadLevel Room", Play("RoomSettings", "tap Play\nframes 60\n"));
		Assert.Equal("Room", Application.loadedLevelName);
		// The picture loads Room just as Play does.
		Assert.Contains("LoadLevel Room", Play("RoomSettings", "tap slika\nframes 60\n"));
		Assert.Contains("LoadLevel MainMenu", Play("RoomSettings", "tap back\nframes 60\n"));
		Assert.Contains("LoadLevel MainMenu", Play("RoomSettings", "key escape\nframes 60\n"));
	}

	[Fact]
	public void EscapeClosesAnOpenAlertBeforeItLeaves()
	{
		// The first escape only closes the reset alert, so the name still shows; the second
		// leaves, and its LoadLevel ends the output.
		string output = Play("RoomSettings", "tap reset\nkey escape\nframes 60\nshow roomName\nkey escape\nframes 60\n");

		Assert.Contains("roomName: active, text \"Room 1\"", output);
		Assert.EndsWith("LoadLevel MainMenu\n", output);
	}

	[Fact]
	public void ResetPutsTheRoomBackToItsDefaultsOnlyOnceConfirmed()
	{
		SaveRoom(0, "bed1", "sofa2");
		PlayerPrefs.SetString("0roomname", "Den");
		PlayerPrefs.SetFloat("0dimx", 4);
		PlayerPrefs.SetFloat("0dimy", 2);
		PlayerPrefs.SetFloat("0dimz", 5);
		PlayerPrefs.SetInt("0wallcolor", 7);
		PlayerPrefs.SetInt("0floortex", 2);

		string cancelled = Play("RoomSettings", "tap reset\nshow alertText\ntap alertCancel\n");

		Assert.Contains("alertText: active, text \"Are you sure\\nyou want to reset?\"", cancelled);
		// Cancel leaves both saved objects.
		Assert.Equal(2, PlayerPrefs.GetInt("0kolikoobj"));

		// Once confirmed, the room is back to Room 1, 10 by 3 by 10, wall 105, floor 5 and no
		// objects, and the alert shows its done text.
		string output = Play("RoomSettings", "tap reset\ntap alertOK\nshow alertText\nshow roomName\n");

		Assert.Contains("alertText: active, text \"Your room is now reset!\"", output);
		Assert.Contains("roomName: active, text \"Room 1\"", output);
		Assert.Equal(0, PlayerPrefs.GetInt("0kolikoobj"));
		Assert.Equal("Room 1", PlayerPrefs.GetString("0roomname"));
		Assert.Equal(10, PlayerPrefs.GetFloat("0dimx"));
		Assert.Equal(3, PlayerPrefs.GetFloat("0dimy"));
		Assert.Equal(10, PlayerPrefs.GetFloat("0dimz"));
		Assert.Equal(105, PlayerPrefs.GetInt("0wallcolor"));
		Assert.Equal(5, PlayerPrefs.GetInt("0floortex"));
	}

	[Fact]
	public void TheRoomIdKeyboardKeepsTenDigitsAndAnEmptyRoomIdIsRefused()
	{
		// Import with no RoomID shows the error without OK, and the twelve typed digits are cut to
		// ten: "123456789012" becomes "1234567890".
		string output = Play("RoomSettings", "tap import\nshow alertText\nshow alertOK\ntap alertCancel\ntap iroomid\ntype 123456789012\nshow iroomid\n");

		Assert.Contains("alertText: active, text \"RoomID can't\\nbe empty!\"", output);
		Assert.Contains("alertOK: inactive", output);
		Assert.Contains("iroomid: active, text \"Enter RoomID: 1234567890\"", output);
	}
}
