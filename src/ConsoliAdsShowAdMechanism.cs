/// <summary>
/// Chooses which mediation manager ConsoliAds.initialize builds; Priority is also the fallback.
/// </summary>
public enum ConsoliAdsShowAdMechanism
{
		Priority = 0,
		RoundRobin = 1,
		RTB = 2,
}
