/*
 * Checks that Help returns to MainMenu from its back button and from Escape.
 */
using Xunit;

public class HelpTests : Game
{
	[Fact]
	public void BackOrEscapeReturnsToTheMainMenu()
	{
		Assert.Contains("LoadLevel MainMenu", Play("Help", "tap back\nframes 60\n"));
		Assert.Contains("LoadLevel MainMenu", Play("Help", "key escape\nframes 60\n"));
	}
}
