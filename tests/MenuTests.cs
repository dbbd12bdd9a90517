using Xunit;

public class MenuTests
{
	[Fact]
	public void ClaimingTheDailyAwardAddsFiftyCoinsAndClosesIt ()
	{
		Play.Start ();
		Play.Do ("wait 1.5");
		Assert.True (Play.Shown ("DailyAward"));
		Play.Do ("tap DailyAward ClaimAwardClicked");
		Assert.Equal (50, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (50, Play.Int (MyPlayerPrefs.totalCoinsEarned));
		Assert.False (Play.Shown ("DailyAward"));
	}
}
