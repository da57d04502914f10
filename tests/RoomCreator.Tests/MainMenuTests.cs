/*
 * Plays MainMenu through the host and checks its printed lines and PlayerPrefs. Keys for a room
 * carry its zero-based index, so "1roomname" names room 2. A "jellockN" of 0 unlocks room N, and
 * rooms 2 to 4 stay locked while their key is missing. Picking an open room stores its index in
 * "brojsobe" as a string and loads RoomSettings.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : Game
{
	[Fact]
	public void ShowsTheFourRoomsWithTheirNamesScreenshotsAndLocks()
	{
		// Screenshot1.png is read as the second room's picture, so slika2 gets a texture; the file
		// holds only a few bytes.
		File.WriteAllBytes(Path.Combine(folder, "Screenshot1.png"), new byte[] { 137, 80, 78, 71 });
		PlayerPrefs.SetString("1roomname", "Den");
		PlayerPrefs.SetInt("jellock2", 0);

		string output = Play("MainMenu", "show text1\nshow text2\nshow slika1\nshow slika2\nshow locked2\nshow locked3\nshow locked4\n");

		Assert.Contains("text1: active, text \"Room 1\"", output);
		Assert.Contains("text2: active, text \"Den\"", output);
		// "0 children" coming right after active means slika1 shows no texture part at all.
		Assert.Contains("slika1: active, 0 children", output);
		Assert.Contains("slika2: active, texture", output);
		Assert.Contains("locked2: inactive", output);
		Assert.Contains("locked3: active", output);
		Assert.Contains("locked4: active", output);
	}

	[Fact]
	public void AnUnlockedRoomOpensItsSettings()
	{
		PlayerPrefs.SetInt("jellock2", 0);

		string output = Play("MainMenu", "tap room2\nframes 60\n");

		Assert.Contains("LoadLevel RoomSettings", output);
		Assert.Equal("1", PlayerPrefs.GetString("brojsobe"));
	}

	[Fact]
	public void ALockedRoomShowsItsAlertAndOkUnlocksRoomsTwoAndThree()
	{
		// Cancel leaves room 3 locked; only OK opens the page and unlocks it.
		string output = Play("MainMenu", "tap room2\nshow alertText\nshow darkBackground\ntap alertOK\nshow locked2\nshow darkBackground\n" +
			"tap room3\nshow alertText\ntap alertCancel\nshow locked3\ntap room3\ntap alertOK\nshow locked3\nframes 60\n");

		Assert.Contains("alertText: active, text \"Please rate this\\napp to unlock\"", output);
		Assert.Contains("darkBackground: active", output);
		Assert.Contains("OpenURL market://details?id=com.example.roomcreator", output);
		Assert.Contains("locked2: inactive", output);
		Assert.Contains("darkBackground: inactive", output);
		Assert.Contains("alertText: active, text \"Like us on\\nfacebook to unlock\"", output);
		Assert.Contains("locked3: active", output);
		Assert.Contains("OpenURL https://www.facebook.com/examplestudio", output);
		Assert.Contains("locked3: inactive", output);
		Assert.DoesNotContain("LoadLevel", output);
		// A default of 1 keeps a missing key from passing as unlocked.
		Assert.Equal(0, PlayerPrefs.GetInt("jellock2", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("jellock3", 1));
	}

	[Fact]
	public void RoomFourHasNoOkAndOpensOnlyOnceARoomWasUploadedAndImported()
	{
		// At 3, room 4 stays locked with no OK button and no load; once set to 0 it opens like any
		// other room.
		PlayerPrefs.SetInt("jellock4", 3);
		string uploaded = Play("MainMenu", "show locked4\ntap room4\nshow alertText\nshow alertOK\ntap alertOK\nshow darkBackground\nframes 60\n");

		Assert.Contains("locked4: active", uploaded);
		Assert.Contains("alertText: active, text \"Upload and import a\\nroom once to unlock\"", uploaded);
		Assert.Contains("alertOK: inactive", uploaded);
		Assert.Contains("darkBackground: active", uploaded);
		Assert.DoesNotContain("LoadLevel", uploaded);

		PlayerPrefs.SetInt("jellock4", 0);
		string both = Play("MainMenu", "show locked4\ntap room4\nframes 60\n");

		Assert.Contains("locked4: inactive", both);
		Assert.Contains("LoadLevel RoomSettings", both);
		Assert.Equal("3", PlayerPrefs.GetString("brojsobe"));
	}

	[Fact]
	public void TheFacebookButtonOpensThePageAndUnlocksRoomThree()
	{
		string output = Play("MainMenu", "tap face\nshow locked3\n");

		Assert.Contains("OpenURL https://www.facebook.com/examplestudio", output);
		Assert.Contains("locked3: inactive", output);
		Assert.Equal(0, PlayerPrefs.GetInt("jellock3", 1));
	}

	[Fact]
	public void HelpAndSettingsOpenTheirScenes()
	{
		Assert.Contains("LoadLevel Help", Play("MainMenu", "tap help\nframes 60\n"));
		Assert.Contains("LoadLevel Settings", Play("MainMenu", "tap settings\nframes 60\n"));
		// The host gives Settings no scripts, so after 60 frames it is still the loaded scene.
		Assert.Equal("Settings", Application.loadedLevelName);
	}
}
