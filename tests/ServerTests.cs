// The three jobs that call the stand-in web server, which must be running on 127.0.0.1:8085 (.ci/run starts it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class ServerTests
{
	/// <summary>Runs before any test: WWW's and the form's HTTP clients read http_proxy and https_proxy once, at their
	/// first request. The server's certificate is trusted through SSL_CERT_FILE, which .ci/run sets.</summary>
	[ModuleInitializer]
	internal static void UseStandInServer ()
	{
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:8085");
		Environment.SetEnvironmentVariable ("https_proxy", "http://127.0.0.1:8085");
	}

	[Fact]
	public void SubscribingSendsTheFormOnlyWhenEveryFieldIsRight ()
	{
		Play.Start ();
		Play.Do ("wait 1", "tap Subscribe/Register Register", "tap Subscribe/Window/Terms TermsAndConditions",
			"tap Subscribe/Window/Name text Ann", "tap Subscribe/Window/Age value 1", "tap Subscribe/Window/Gender value 2");
		string refused = Play.Do ("tap Subscribe/Window/Email text ann@example", "tap Subscribe/Window/Submit Submit");
		Assert.DoesNotContain ("set_subscription", refused);
		Assert.Equal ("Please Fill all Require fields for subscription.", Engine.Find ("Subscribe/Window/ErrorMessage").GetComponent<UnityEngine.UI.Text> ().text);
		// With the server out of reach, the form says so and stays open for another try.
		System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
		System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy ("http://127.0.0.1:1");
		Play.Do ("tap Subscribe/Window/Email text ann@example.info", "tap Subscribe/Window/Submit Submit");
		System.Net.WebRequest.DefaultWebProxy = proxy;
		Assert.Equal ("Connection Timeout! Try again.", Engine.Find ("Subscribe/Window/ErrorMessage").GetComponent<UnityEngine.UI.Text> ().text);
		Assert.True (Play.Shown ("Subscribe/Window/ErrorMessage"));
		Assert.False (Play.Shown ("Subscribe/Window/Working"));
		string sent = Play.Do ("tap Subscribe/Window/Submit Submit");
		Assert.Contains ("https://publisher-c.example/", sent);
		Assert.Contains ("subscription saved", sent);
		Assert.Equal (1, Play.Int ("Subscription"));
		Assert.False (Play.Shown ("Subscribe/Window"));
		Assert.False (Play.Shown ("Subscribe/Register"));
	}

	[Fact]
	public void CrossPromotionRotatesTheOtherPackagesCountingImpressionsAndClicks ()
	{
		string[] others = { "com.example.city.bus.driver", "com.example.sky.boat.race", "com.example.tow.truck.parking" };
		int[][] before = others.Select (Counts).ToArray ();
		Play.Start ();
		for (int i = 0; i < 20 && !Play.Do ("wait 0.5").Contains ("Promotions"); i++)
			;
		Play.Do ("wait 1.5");
		var opened = new List<string> ();
		for (int i = 0; i < 4; i++)
			opened.Add (Play.Do ("wait 3", "tap CrossPromo onClick").Split ("details?id=") [1].Trim ());
		Play.Do ("wait 0.5");
		Assert.Equal (others, opened.Take (3).OrderBy (p => p));
		Assert.Equal (opened [0], opened [3]);
		for (int i = 0; i < 3; i++)
			Assert.Equal (new[] { 1, opened [0] == others [i] ? 2 : 1 }, Counts (others [i]).Zip (before [i], (a, b) => a - b));
	}

	/// <summary>The server's impressions and clicks of a package, asked with a stats call that adds nothing.</summary>
	static int[] Counts (string package)
	{
		using var client = new HttpClient ();
		JsonNode n = JsonNode.Parse (client.GetStringAsync ("http://promo-server.example/ads_mgmt/controllers/set_ads_stats.php?package_id=" + package + "&click=0&impression=0").Result);
		return new[] { (int)n ["impressions"], (int)n ["clicks"] };
	}

	[Fact]
	public void RtbTakesEachPlaceholdersSequenceFromTheServerAndStatsAreSent ()
	{
		Play.Start ();
		ConsoliAds.Instance.showAdMechanism = ConsoliAdsShowAdMechanism.RTB;
		// Up to the ad layer's 3 s request timeout, so a slow first answer from the server still counts.
		Play.Do ("send Consent callbackFromConsent true", "wait 3");
		Assert.Matches ("^[0-9a-f]{32}$", PlayerPrefs.GetString ("sessionToken", ""));
		CAScene[] scenes = ConsoliAds.Instance.scenes;
		Assert.Equal (new[] { AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL, AdNetworkNameInterstitial.CONSOLIADS },
			scenes [(int)PlaceholderName.MainMenu].interstitialAndVideoDetails.networkList);
		Assert.Equal (new[] { AdNetworkNameInterstitial.FACEBOOKINTERSTITIAL, AdNetworkNameInterstitial.ADMOBINTERSTITIAL, AdNetworkNameInterstitial.CONSOLIADS },
			scenes [(int)PlaceholderName.GamePlay].interstitialAndVideoDetails.networkList);
		Assert.Equal (new[] { AdNetworkNameRewardedVideo.ADMOBREWARDEDVIDEO, AdNetworkNameRewardedVideo.FACEBOOKREWARDEDVIDEO, AdNetworkNameRewardedVideo.CONSOLIADSREWARDEDVIDEO },
			scenes [(int)PlaceholderName.RewardedVideo].rewardedVideoDetails.networkList);

		ConsoliPELDERIXUtills.showAd ((int)PlaceholderName.GamePlay);
		Assert.True (CAAdnetworkUtils.getQueueEventStats () ["eventStats"].Count > 0);
		ConsoliAds.Instance.StartCoroutine (ServerConfig.Instance.sendMediationStats (2));
		Play.Do ("wait 0.5");
		Assert.Equal (0, CAAdnetworkUtils.getQueueEventStats () ["eventStats"].Count);
	}
}
