// Ads, purchases, consent and analytics through host's scene: the nine jobs of the ad layer and its mediation rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Prefix that Paid and the declined-payment check put before each short product id, so
	/// remove_ads becomes the full store id.
	/// </summary>
	const string Sku = "com.pelderix.grand.city.rescue.flyingrobot.";
	/// <summary>
	/// Log text that marks which of the two interstitial networks showed; the mediation tests
	/// compare where and in what order these appear in captured output.
	/// </summary>
	const string AdMobShown = "AdMob showed an interstitial", FacebookShown = "Audience Network showed an interstitial";

	/// <summary>A new run whose ads use the mechanism, with the device's consent answered yes.</summary>
	static string Consented (ConsoliAdsShowAdMechanism mechanism = ConsoliAdsShowAdMechanism.Priority)
	{
		// The mechanism is set after Start and before the consent answer, the same order the
		// mediation tests keep; the text printed through the 0.2 second wait is returned.
		Play.Start ();
		ConsoliAds.Instance.showAdMechanism = mechanism;
		return Play.Do ("send Consent callbackFromConsent true", "wait 0.2");
	}

	/// <summary>What the game's code prints while it runs, within one frame.</summary>
	static string Said (Action action)
	{
		TextWriter was = Console.Out;
		var now = new StringWriter ();
		Console.SetOut (now);
		action ();
		// The earlier writer is put back before returning, so output from later steps is not mixed
		// into this capture.
		Console.SetOut (was);
		return now.ToString ();
	}

	static int Count (string kind, AdNetworkName network, PlaceholderName at, int failOver = 0)
	{
		// The saved counter key joins the kind (Req, Imp or Clk), the network's and placeholder's
		// enum numbers and the failover index; for example, Imp with network value 2, placeholder
		// value 5 and failover 1 gives Imp_AdNetworkType_2_SceneType_5_SS_1_FO_1. The SS part is
		// always 1.
		return Play.Int (kind + "_AdNetworkType_" + (int)network + "_SceneType_" + (int)at + "_SS_1_FO_" + failOver);
	}

	/// <summary>The store's paid answer, as only the billing service (here, the test) can give it.</summary>
	static void Paid (string id)
	{
		// ProcessPurchase is called directly because the stub store's InitiatePurchase only ever
		// reports a declined payment.
		PELDERIXInAppPurchases.instance.ProcessPurchase (new PurchaseEventArgs (new Product (new ProductDefinition (Sku + id))));
	}

	static Dictionary<string, string> Prefs ()
	{
		// Snapshots every saved entry as its JSON text, so values of any kind compare by their
		// serialized form.
		return PlayerPrefs.Entries ().ToDictionary (e => e.Key, e => e.Value.ToString ());
	}

	/// <summary>The saved ints that the action changed.</summary>
	static Dictionary<string, int> Granted (Action action)
	{
		var before = Prefs ();
		action ();
		// A key counts as changed when it is new or its JSON text differs, and each such key is
		// read back through Play.Int. An action that rewrites an entry with the same value yields
		// nothing.
		return Prefs ().Where (e => !before.TryGetValue (e.Key, out string v) || v != e.Value).ToDictionary (e => e.Key, e => Play.Int (e.Key));
	}

	static Dictionary<string, int> Ones (params string[] keys)
	{
		// Builds an expected grant map with each key set to 1; with no keys it is empty, which
		// means nothing should be saved.
		return keys.ToDictionary (k => k, k => 1);
	}

	[Fact]
	public void ConsentAnswerInitializesTheAdsAndLoadsTheRewardedVideo ()
	{
		// Both answers must initialize the ad layer and load the rewarded video, and only a yes
		// also starts analytics.
		foreach (string answer in new[] { "true", "false" }) {
			Play.Start ();
			// Before any answer, placeholder 4 has no rewarded video, so availability afterwards
			// comes from the consent callback.
			Assert.False (ConsoliAds.Instance.IsRewardedVideoAvailable (4));
			string said = Play.Do ("send Consent callbackFromConsent " + answer, "wait 0.1");
			Assert.Contains ("CAWrapper initialized: app consoli-app, listener ConsoliAds, consent " + (answer == "true" ? "True" : "False"), said);
			Assert.Equal (answer == "true", said.Contains ("GameAnalytics initialized"));
			Assert.True (ConsoliAds.Instance.IsRewardedVideoAvailable (4));
		}
	}

	[Fact]
	public void BannerComesFiveSecondsIntoTheFirstMenuLeavesForGameplayAndReturnsOnLevelSelection ()
	{
		Consented ();
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
		// Counting the 0.2 seconds that Consented waits, the banner is absent at 4.7 seconds and
		// present by 5.2 seconds.
		Assert.DoesNotContain ("banner", Play.Do ("wait 4.5"));
		Assert.Contains ("AdMob showed a smart banner at Top: admob-banner", Play.Do ("wait 0.5"));
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0");
		Assert.Contains ("AdMob removed the banner", Play.Do ("tap RobotSelection/Select SelectClicked", "wait 0.1"));
		Play.Do ("send GpUi ShowLevelCompleteDialogue", "wait 2.5");
		Assert.Contains ("AdMob showed a smart banner", Play.Do ("tap LevelComplete/Next NextClicked", "wait 0.1"));
		Assert.True (Play.Shown ("LevelSelection"));

		// A banner network that has no adapter shows nothing.
		Play.Start ();
		// This is changed before consent, so the ads initialize with the first scene's banner set
		// to a network that has no adapter; the run must then print no banner line and record no
		// errors.
		ConsoliAds.Instance.scenes [0].bannerDetails.adType = AdNetworkNameBanner.APPLOVINBANNER;
		Assert.DoesNotContain ("banner", Play.Do ("send Consent callbackFromConsent true", "wait 5.5"));
		Assert.Empty (Engine.errors);
	}

	[Fact]
	public void InterstitialsShowAtEachPlaceholderAndAreCounted ()
	{
		Consented ();
		Assert.Contains ("showExitDialog", Play.Do ("key Escape"));
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0");
		Play.Do ("tap RobotSelection/Buy BuyClicked", "tap Confirmation/Yes YesClicked", "tap Purchased/Ok OkButtonClicked false");
		Play.Do ("tap RobotSelection/Select SelectClicked", "wait 0.1", "send GpUi ShowLevelFailDialogue", "wait 2.1");
		// showAd(1) targets the main menu placeholder, which refuses interstitials, so its request
		// count stays 0 below.
		Assert.Contains ("Cannot be Shown on MainMenu", Said (() => ConsoliPELDERIXUtills.showAd (1)));
		// Each placeholder passed on the way gets exactly one request and one impression from the
		// first interstitial network, at failover index 0.
		foreach (PlaceholderName at in new[] { PlaceholderName.Default, PlaceholderName.LevelSelection, PlaceholderName.GamePlay }) {
			Assert.Equal (1, Count ("Req", AdNetworkName.ADMOBINTERSTITIAL, at));
			Assert.Equal (1, Count ("Imp", AdNetworkName.ADMOBINTERSTITIAL, at));
		}
		Assert.Equal (0, Count ("Req", AdNetworkName.ADMOBINTERSTITIAL, PlaceholderName.MainMenu));
		Assert.Empty (Engine.errors);
	}

	[Fact]
	public void ConsoliAdsOwnNetworksAnswerThroughTheNativeBridge ()
	{
		Consented ();
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0");
		Assert.Contains ("CAWrapper showed a rewarded video for scene 4", Play.Do ("tap RobotSelection/WatchVideo watchVideoToGetCoins"));
		Assert.Equal (100, Play.Int (MyPlayerPrefs.coins));
		Play.Do ("tap RobotSelection/Select SelectClicked", "wait 0.1");
		// The pause placeholder is served through the native wrapper, so its impression is counted
		// under CONSOLIADS rather than an interstitial network.
		Assert.Contains ("CAWrapper showed an interstitial for scene 3", Play.Do ("send GpUi ShowPauseDialogue"));
		Assert.Equal (1, Count ("Imp", AdNetworkName.CONSOLIADS, PlaceholderName.Pause));
	}

	[Fact]
	public void WatchVideoPaysCoinsUnlocksTheNextLevelAndStartsALockedOne ()
	{
		Consented ();
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0", "tap RobotSelection/WatchVideo watchVideoToGetCoins");
		Play.Do ("tap RobotSelection/Select SelectClicked", "wait 0.1", "send GpUi ShowLevelFailDialogue", "tap LevelFail/Restart RestartClicked", "wait 0.1", "send GpUi ShowLevelFailDialogue");
		// After the robot-selection video and two level fails, the first tap finds no video: the
		// game shows a toast and asks for a new rewarded video.
		string none = Play.Do ("tap LevelFail/WatchVideo WatchVideoClicked");
		Assert.Contains ("showToast(No Video is Availble, Please Try Later.)", none);
		Assert.Contains ("loadRewardedVideo", none);
		// 0.1 seconds later the second tap finds one and unlocks level 1 without adding coins, so
		// coins stay at the 100 paid at robot selection.
		Play.Do ("wait 0.1", "tap LevelFail/WatchVideo WatchVideoClicked", "wait 0.1");
		Assert.Equal (1, Play.Int (MyPlayerPrefs.LevelsUnlocked));
		Assert.Equal (100, Play.Int (MyPlayerPrefs.coins));

		// Two taps with a 0.1 second wait, as in the level-fail case, end on robot selection with
		// level 3 marked as a watch-video level. The unlocked count stays 1, so the video plays
		// the level without unlocking it.
		Play.Do ("tap LevelSelection Mode_Selection", "tap LevelCards/Level3 watchVideoToPlay 3", "wait 0.1", "tap LevelCards/Level3 watchVideoToPlay 3");
		Assert.True (Play.Shown ("RobotSelection"));
		Assert.Equal (3, GameConstants.currentLevel);
		Assert.True (GameConstants.isWatchVideoLevel);
		Assert.Equal (1, Play.Int (MyPlayerPrefs.LevelsUnlocked));
	}

	[Fact]
	public void RemovedAdsHideBannerAndInterstitialsButNotRewardedVideo ()
	{
		// A temporary prefs file lets the second Play.Start on the same file reload the saved
		// remove-ads flag.
		string prefs = Path.GetTempFileName ();
		Play.Start (prefs);
		Play.Do ("send Consent callbackFromConsent true", "wait 5.5", "tap MainMenu StoreClicked", "tap Store/RemoveAds InAppClicked remove_ads");
		string said = Said (() => Paid ("remove_ads"));
		Assert.Contains ("AdMob removed the banner", said);
		// After the purchase, the banner, the gameplay interstitial and a direct interstitial for
		// scene 5 must print no show line, while the rewarded video still shows.
		Assert.DoesNotContain ("showed", Play.Do ("tap AdTest showBanner", "tap AdTest showGamePlayAd") + Said (() => ConsoliAds.Instance.ShowInterstitial (5)));
		Assert.Contains ("CAWrapper showed a rewarded video", Play.Do ("tap AdTest showRewardedVideo"));
		Play.Do ("tap Store BackButtonClicked", "wait 0.1", "tap MainMenu StoreClicked");
		Assert.False (Play.Shown ("Store/RemoveAds"));

		Play.Start (prefs, true);
		// On the restart, the saved flag alone keeps the banner, the 5.5 second wait and the exit
		// flow from showing any ad.
		Assert.DoesNotContain ("showed", Play.Do ("send Consent callbackFromConsent true", "wait 5.5", "key Escape"));
	}

	[Fact]
	public void StoreButtonsAnswerUnpaidAndAPaidAnswerGrantsWhatTheirHandlerGrants ()
	{
		Play.Start ();
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
		// Each row taps a button, expects no saved change and a declined-payment log, then feeds a
		// paid answer and expects exactly its grant map; rows with a null id only navigate. The
		// unlock-all rows grant nothing when bought from the store, while the same ids bought from
		// level or robot selection write the level count or the four robot flags.
		var buys = new List<(string tap, string id, Dictionary<string, int> grant)> {
			("tap Store/RemoveAds InAppClicked remove_ads", "remove_ads", Ones (MyPlayerPrefs.removeAds)),
			("tap Store/DoubleTime InAppClicked double_time", "double_time", Ones (MyPlayerPrefs.doubleTime)),
			("tap Store/DoubleStamina InAppClicked double_stamina", "double_stamina", Ones (MyPlayerPrefs.doubleStamina)),
			("tap Store/DoubleHealth InAppClicked double_health", "double_health", Ones (MyPlayerPrefs.doubleHealth)),
			("tap Store/UnlockAllLevels InAppClicked unlock_all_levels", "unlock_all_levels", Ones ()),
			("tap Store/UnlockAllRobots InAppClicked unlock_all_robots", "unlock_all_robots", Ones ()),
			("tap MainMenu PlayButtonClicked", null, null),
			("tap LevelSelection Mode_Selection", null, null),
			("tap SimpleLevels/UnlockAll unloackAllButtonClicked", "unlock_all_levels", new Dictionary<string, int> { { MyPlayerPrefs.LevelsUnlocked, GameConstants.TotalLevels } }),
			("tap LevelCards/Level0 LevelCardClicked 0", null, null),
			("tap RobotSelection/UnlockAll unlockAllButtonClicked", "unlock_all_robots", Ones (MyPlayerPrefs.robot1, MyPlayerPrefs.robot2, MyPlayerPrefs.robot3, MyPlayerPrefs.robot4)),
		};
		Play.Do ("tap MainMenu StoreClicked");
		foreach (var buy in buys) {
			if (buy.id == null) {
				Play.Do (buy.tap);
				continue;
			}
			string said = null;
			// said is assigned inside the lambda because Granted runs the action itself.
			Assert.Empty (Granted (() => said = Play.Do (buy.tap)));
			Assert.Contains ("Store: " + Sku + buy.id + " not paid", said);
			Assert.Equal (buy.grant, Granted (() => Paid (buy.id)));
		}
		Assert.False (Play.Shown ("Store/DoubleTime"));
		Assert.False (Play.Shown ("LevelCards/Level16/Lock"));
		Assert.False (Play.Shown ("RobotSelection/UnlockAll"));

		Play.Start ();
		// unlock_everything is tapped in the store but paid only after navigating to robot
		// selection. Its single answer must set remove-ads, the everything flag, double time,
		// double health and the four robots to 1, and the level count to TotalLevels; double
		// stamina is not in the map, so it must not change.
		Play.Do ("tap MainMenu StoreClicked", "tap Store/UnlockEverything InAppClicked unlock_everything");
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0");
		var all = Ones (MyPlayerPrefs.removeAds, MyPlayerPrefs.unlockeverything, MyPlayerPrefs.doubleTime, MyPlayerPrefs.doubleHealth, MyPlayerPrefs.robot1, MyPlayerPrefs.robot2, MyPlayerPrefs.robot3, MyPlayerPrefs.robot4);
		all [MyPlayerPrefs.LevelsUnlocked] = GameConstants.TotalLevels;
		Assert.Equal (all, Granted (() => Paid ("unlock_everything")));
		Play.Do ("tap RobotSelection/Back BackClicked", "tap LevelSelection backButtonPressed", "wait 0.1", "tap MainMenu StoreClicked");
		Assert.False (Play.Shown ("Store/UnlockEverything"));
		Assert.Empty (Engine.errors);
	}

	[Fact]
	public void PriorityTakesTheFirstLoadedNetworkFallsOverToTheNextAndSkipsTheFirstWhenTold ()
	{
		Play.Start ();
		// skipFirst is set on the gameplay scene before consent, so the first gameplay
		// interstitial request shows nothing and the next one shows from the first network.
		ConsoliAds.Instance.scenes [(int)PlaceholderName.GamePlay].interstitialAndVideoDetails.skipFirst = true;
		Play.Do ("send Consent callbackFromConsent true", "wait 0.2");
		// Two showAd(5) calls come in one frame: the first shows the first network's interstitial,
		// and the second falls over to the next network, counted at failover index 1 under level
		// selection.
		string said = Said (() => {
			ConsoliPELDERIXUtills.showAd (5);
			ConsoliPELDERIXUtills.showAd (5);
		});
		Assert.True (said.IndexOf (AdMobShown) >= 0 && said.IndexOf (AdMobShown) < said.IndexOf (FacebookShown));
		Assert.Equal (1, Count ("Imp", AdNetworkName.FACEBOOKINTERSTITIAL, PlaceholderName.LevelSelection, 1));
		Assert.DoesNotContain ("showed", Play.Do ("wait 0.1", "tap AdTest showGamePlayAd"));
		Assert.Contains (AdMobShown, Play.Do ("tap AdTest showGamePlayAd"));
	}

	[Fact]
	public void RoundRobinTakesTheNetworksInTurnAndFallsOverWhenTheTurnsNetworkHasNone ()
	{
		Play.Start ();
		// Every scene gets the second network as its failover before consent, so round robin has
		// two networks to take in turn.
		foreach (CAScene scene in ConsoliAds.Instance.scenes)
			scene.interstitialAndVideoDetails.failOver = AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL;
		ConsoliAds.Instance.showAdMechanism = ConsoliAdsShowAdMechanism.RoundRobin;
		Play.Do ("send Consent callbackFromConsent true", "wait 0.2");
		string turns = Play.Do ("tap AdTest showLevelSelectionAd", "tap AdTest showLevelSelectionAd", "tap AdTest showLevelSelectionAd");
		// Only the show lines are kept, each cut at the colon to leave the network's text, so the
		// turns must run first, second, first.
		Assert.Equal (new[] { AdMobShown, FacebookShown, AdMobShown }, turns.Split ('\n').Where (l => l.Contains ("showed")).Select (l => l.Substring (0, l.IndexOf (':'))));
		Play.Do ("wait 0.1");
		// After a 0.1 second reload, gameplay and then default are asked in one frame: the
		// gameplay call takes the first network's ad, and the default call falls over to the
		// second network at failover index 1.
		Said (() => {
			ConsoliPELDERIXUtills.showAd (2);
			ConsoliPELDERIXUtills.showAd (0);
		});
		Assert.Equal (1, Count ("Imp", AdNetworkName.ADMOBINTERSTITIAL, PlaceholderName.GamePlay));
		Assert.Equal (1, Count ("Imp", AdNetworkName.FACEBOOKINTERSTITIAL, PlaceholderName.Default, 1));
	}

	[Fact]
	public void RtbWithoutItsServerKeepsTheConfiguredListsAndShowsThrough ()
	{
		Play.Start ();
		// Destroying the NetworkLayer object leaves RTB no server to ask, so the configured lists
		// must stay as they are.
		UnityEngine.Object.Destroy (Engine.Find ("NetworkLayer"));
		ConsoliAds.Instance.showAdMechanism = ConsoliAdsShowAdMechanism.RTB;
		Play.Do ("send Consent callbackFromConsent true", "wait 0.2");
		Assert.Equal (new[] { AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL },
			ConsoliAds.Instance.scenes [(int)PlaceholderName.GamePlay].interstitialAndVideoDetails.networkList);
		Assert.Contains (AdMobShown, Play.Do ("tap AdTest showGamePlayAd"));
		Assert.Contains ("CAWrapper showed a rewarded video", Play.Do ("tap AdTest showRewardedVideo"));

		// An answer that lists no rewarded network loads none.
		RTBManager.Instance.onRequestSucceedWithScene (AdFormat.REWARDED, 4, new CAScene { rewardedVideoDetails = new CARewardedVideoMediationDetails { networkList = new AdNetworkNameRewardedVideo [0] } });
		Assert.False (ConsoliAds.Instance.IsRewardedVideoAvailable (4));
	}

	[Fact]
	public void StatsKeepRequestsImpressionsAndClicksAndAReportTakesOffOnlyWhatItSent ()
	{
		Consented ();
		// One level-selection interstitial that is shown, clicked and given 0.1 seconds adds one
		// request, one impression and one click.
		Play.Do ("tap AdTest showLevelSelectionAd", "click", "wait 0.1");
		foreach (string kind in new[] { "Req", "Imp", "Clk" })
			Assert.Equal (1, Count (kind, AdNetworkName.ADMOBINTERSTITIAL, PlaceholderName.LevelSelection));
		SimpleJSON.JSONClass report = CAAdnetworkUtils.getQueueEventStats ();
		// The first queued row must carry ad id 1, scene id 5, one each of request, impression,
		// click and scene session, and failover 0, matching the counters read through Count.
		Assert.Equal (new[] { 1, 5, 1, 1, 1, 1, 0 }, new[] { "adID", "sceneID", "request", "impression", "click", "scenesession", "failover" }
			.Select (k => report ["eventStats"] [0] [k].AsInt));
		// This second show comes after the report was built, so it adds counts the report does not
		// hold. Resetting with the old report clears the click but leaves one row for this later
		// show.
		Play.Do ("tap AdTest showLevelSelectionAd");
		CAAdnetworkUtils.resetQueueEventStats (report);
		Assert.Equal (0, Count ("Clk", AdNetworkName.ADMOBINTERSTITIAL, PlaceholderName.LevelSelection));
		Assert.Equal (1, CAAdnetworkUtils.getQueueEventStats () ["eventStats"].Count);
	}

	[Fact]
	public void AnalyticsEventsReachTheAnalyticsService ()
	{
		Play.Start ();
		string said = Play.Do ("tap AdTest logEvent", "tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap SimpleLevels/Contracts ContractsButtonUp");
		// The single logEvent tap and the three navigation taps together must produce all six
		// events.
		foreach (string e in new[] { "progression event: Complete Level:1", "progression event: Fail Level:1", "progression event: Start Level:1",
			"design event: UserOpenedStore", "progression event: Start Mode1:Level:1", "design event: Contracts button pressed" })
			Assert.Contains ("GameAnalytics " + e, said);
	}

	[Fact]
	public void AdTestPanelButtonsDoWhatTheyCall ()
	{
		Consented ();
		Assert.Contains ("AdMob showed a smart banner", Play.Do ("tap AdTest showBanner"));
		Assert.Contains ("AdMob removed the banner", Play.Do ("tap AdTest hideBanner"));
		Assert.Contains ("showExitDialog", Play.Do ("tap AdTest showExitAd"));
		Assert.Contains ("Cannot be Shown on MainMenu", Play.Do ("tap AdTest showMainMenu"));
		Play.Do ("tap AdTest showGamePlayAd", "tap AdTest showPauseAd", "tap AdTest showLevelSelectionAd");
		foreach (PlaceholderName at in new[] { PlaceholderName.Default, PlaceholderName.Pause, PlaceholderName.GamePlay, PlaceholderName.LevelSelection })
			Assert.Equal (1, Count ("Imp", at == PlaceholderName.Pause ? AdNetworkName.CONSOLIADS : AdNetworkName.ADMOBINTERSTITIAL, at));
		Assert.Contains ("User shall be reawarded Here.", Play.Do ("tap AdTest showRewardedVideo"));
		Assert.Contains ("OpenURL: mailto:" + ConsoliAds.Instance.supportEmail + "?subject=Please%20Type%20Your%20Feedback%20Below&body=Issues", Play.Do ("tap AdTest sendFeedbackEmail"));
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.rateUsURL, Play.Do ("tap AdTest rateApp"));
		Assert.Contains ("BuyProductID: FAIL", Play.Do ("tap AdTest purchaseIAppItem"));
		Play.Do ("tap AdTest showNativeAd");
		Assert.True (Play.Shown ("AdTest/NativeAd"));
		// Loading the native scene must hide the native ad within 0.1 seconds, and backToMenu must
		// show the main menu within 0.2 seconds.
		Play.Do ("tap AdTest LoadNativeScene", "wait 0.1");
		Assert.False (Play.Shown ("AdTest/NativeAd"));
		Play.Do ("tap AdTest backToMenu", "wait 0.2");
		Assert.True (Play.Shown ("MainMenu"));
	}
}
