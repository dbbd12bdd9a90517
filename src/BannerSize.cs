/// <summary>
/// Sizes that an adapter's requestBanner can be asked for, as 0 to 4.
/// </summary>
public enum BannerSize
{
		Banner = 0,
		SmartBanner = 1,
		IABBanner = 2,
		Leaderboard = 3,
		MediumRectangle = 4,
}
