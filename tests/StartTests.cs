/*
 * Checks that a new game starts at level 1 and the screen text shows it.
 */
using Xunit;

public class StartTests : SceneFixture
{
	[Fact]
	public void NewGameShowsTheStartingLevelOnTheHUD()
	{
		CIGGameState gameState = Find<CIGGameState>();

		Assert.Equal(1, gameState.Level);
		Assert.Contains("  " + Localization.Get("level") + " 1 (", Screen());
	}
}
