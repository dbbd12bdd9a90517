/*
 * Keeps per-device counters of ad requests, impressions and clicks in Unity PlayerPrefs, one
 * integer for each combination of network, placeholder, scene-session flag and failover flag, and
 * packs them into a SimpleJSON object for reporting. The three save methods build a key from those
 * four values and add one to it. getQueueEventStats rebuilds the same keys for every pair of enum
 * values and lists the nonzero ones. resetQueueEventStats subtracts a previously returned
 * snapshot, so counts added since then are kept. Every key builder must produce identical strings,
 * or counts are written under one key and read under another. The class also gzips and
 * base64-encodes text, decodes it back, and reports which ad network classes exist in the build by
 * looking up their type names at runtime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using Unity.IO.Compression;
using System.IO;

public class CAAdnetworkUtils
{
	/// <summary>
	/// Pieces of the PlayerPrefs counter keys, joined in this order: Req/Imp/Clk, AdNetworkType,
	/// network int, SceneType, placeholder int, SS, 0 or 1, FO, 0 or 1. A key therefore looks like
	/// Req_AdNetworkType_3_SceneType_2_SS_1_FO_0.
	/// </summary>
	private const string TAG_SEPARATOR = "_";
	private const string TAG_REQUEST = "Req";
	private const string TAG_IMPRESSION = "Imp";
	private const string TAG_CLICK = "Clk";
	private const string TAG_NETWORK_TYPE = "AdNetworkType";
	private const string TAG_SCENE_ID = "SceneType";
	private const string TAG_ISFAILOVER = "FO";
	private const string TAG_SCENE_SESSION = "SS";
	/// <summary>
	/// Property names of each entry in the eventStats array. getQueueEventStats writes them and
	/// resetQueueEventStats reads them back; JSON_ADID is also the id field of the appAdnetwork
	/// list.
	/// </summary>
	private const string JSON_ADID = "adID";
	private const string JSON_SCENE_ID = "sceneID";
	private const string JSON_REQUEST = "request";
	private const string JSON_IMPRESSION = "impression";
	private const string JSON_CLICK = "click";
	private const string JSON_FAILOVER = "failover";
	private const string JSON_SCENE_SESSION = "scenesession";

	/// <summary>
	/// Adds one to the request counter for this network, placeholder, session flag and failover
	/// flag. The enums are stored as their integer values, so reordering AdNetworkName or
	/// PlaceholderName would make old counters belong to different entries.
	/// </summary>
	public static void saveAdNetworkRequest (AdNetwork adNetwork, bool isSceneSession)
	{
		string networkKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR
		                    + TAG_SCENE_ID + TAG_SEPARATOR + (int)adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + (isSceneSession?1:0) +
							TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver?1:0);
		// A key that was never written reads as 0, so the first call stores 1.
		int count = PlayerPrefs.GetInt(networkKey, 0);
		PlayerPrefs.SetInt(networkKey, count + 1);

	}

	/// <summary>
	/// Same key layout as saveAdNetworkRequest but prefixed Imp, counting impressions.
	/// </summary>
	public static void saveAdNetworkImpression (AdNetwork adNetwork, bool isSceneSession)
	{
		string networkKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR
		                    + TAG_SCENE_ID + TAG_SEPARATOR + (int)adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + (isSceneSession?1:0) +
							TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver?1:0);
		int count = PlayerPrefs.GetInt(networkKey, 0);
		PlayerPrefs.SetInt(networkKey, count + 1);
	}

	/// <summary>
	/// Same key layout prefixed Clk, counting clicks.
	/// </summary>
	public static void saveAdNetworkClick (AdNetwork adNetwork, bool isSceneSession)
	{
		string networkKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adNetwork.networkName + TAG_SEPARATOR
		                    + TAG_SCENE_ID + TAG_SEPARATOR + (int)adNetwork.shownForPlaceholder + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + (isSceneSession?1:0) +
							TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + (adNetwork.isFailOver?1:0);
		int count = PlayerPrefs.GetInt(networkKey, 0);
		PlayerPrefs.SetInt(networkKey, count + 1);
	}

	/// <summary>
	/// Builds {"eventStats": [...]} with one entry for each network, placeholder and flag
	/// combination that has any nonzero counter. Combinations whose three counters are all zero are
	/// left out, so looping over every enum pair still yields a short array.
	/// </summary>
	public static SimpleJSON.JSONClass getQueueEventStats ()
	{
		SimpleJSON.JSONClass eventStats = new SimpleJSON.JSONClass ();
		// Next free index in the eventStats array; it advances only when an entry is written,
		// which keeps the array dense.
		int count = 0;
		foreach (var adName in Enum.GetValues(typeof(AdNetworkName))) {
			foreach (var place in Enum.GetValues(typeof(PlaceholderName))) {
				// Key prefixes that end just before the session flag; the flag and the FO part are
				// appended below for each of the four combinations.
				string reqKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName 
								+ TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string impKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName
								+ TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string clickKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName 
								+ TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;

				// First combination: session 0, failover 0. The next three blocks follow the order
				// (1,0), (0,1), (1,1). Each entry records its own flags so resetQueueEventStats
				// can rebuild the exact key.
				int req = PlayerPrefs.GetInt (reqKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				int imp = PlayerPrefs.GetInt (impKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				int click = PlayerPrefs.GetInt (clickKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);

				// Example: req 4, imp 2, click 0 is written as one entry, while 0, 0, 0 is
				// skipped.
				if (imp > 0 || req > 0 || click > 0) {
					eventStats ["eventStats"] [count] [JSON_ADID].AsInt = (int)adName;
					eventStats ["eventStats"] [count] [JSON_SCENE_ID].AsInt = (int)place;
					eventStats ["eventStats"] [count] [JSON_REQUEST].AsInt = req;
					eventStats ["eventStats"] [count] [JSON_IMPRESSION].AsInt = imp;
					eventStats ["eventStats"] [count] [JSON_CLICK].AsInt = click;
					eventStats ["eventStats"] [count] [JSON_SCENE_SESSION].AsInt = 0;
					eventStats ["eventStats"] [count] [JSON_FAILOVER].AsInt = 0;
					count++;
				}
				req = PlayerPrefs.GetInt (reqKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				imp = PlayerPrefs.GetInt (impKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				click = PlayerPrefs.GetInt (clickKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);

				if (imp > 0 || req > 0 || click > 0) {
					eventStats ["eventStats"] [count] [JSON_ADID].AsInt = (int)adName;
					eventStats ["eventStats"] [count] [JSON_SCENE_ID].AsInt = (int)place;
					eventStats ["eventStats"] [count] [JSON_REQUEST].AsInt = req;
					eventStats ["eventStats"] [count] [JSON_IMPRESSION].AsInt = imp;
					eventStats ["eventStats"] [count] [JSON_CLICK].AsInt = click;
					eventStats ["eventStats"] [count] [JSON_SCENE_SESSION].AsInt = 1;
					eventStats ["eventStats"] [count] [JSON_FAILOVER].AsInt = 0;
					count++;
				}
				req = PlayerPrefs.GetInt (reqKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				imp = PlayerPrefs.GetInt (impKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				click = PlayerPrefs.GetInt (clickKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);

				if (imp > 0 || req > 0 || click > 0) {
					eventStats ["eventStats"] [count] [JSON_ADID].AsInt = (int)adName;
					eventStats ["eventStats"] [count] [JSON_SCENE_ID].AsInt = (int)place;
					eventStats ["eventStats"] [count] [JSON_REQUEST].AsInt = req;
					eventStats ["eventStats"] [count] [JSON_IMPRESSION].AsInt = imp;
					eventStats ["eventStats"] [count] [JSON_CLICK].AsInt = click;
					eventStats ["eventStats"] [count] [JSON_SCENE_SESSION].AsInt = 0;
					eventStats ["eventStats"] [count] [JSON_FAILOVER].AsInt = 1;
					count++;
				}
				req = PlayerPrefs.GetInt (reqKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				imp = PlayerPrefs.GetInt (impKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				click = PlayerPrefs.GetInt (clickKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);

				if (imp > 0 || req > 0 || click > 0) {
					eventStats ["eventStats"] [count] [JSON_ADID].AsInt = (int)adName;
					eventStats ["eventStats"] [count] [JSON_SCENE_ID].AsInt = (int)place;
					eventStats ["eventStats"] [count] [JSON_REQUEST].AsInt = req;
					eventStats ["eventStats"] [count] [JSON_IMPRESSION].AsInt = imp;
					eventStats ["eventStats"] [count] [JSON_CLICK].AsInt = click;
					eventStats ["eventStats"] [count] [JSON_SCENE_SESSION].AsInt = 1;
					eventStats ["eventStats"] [count] [JSON_FAILOVER].AsInt = 1;
					count++;
				}
			}
		}
		return eventStats;
	}

	/// <summary>
	/// Sets all twelve counters (three event kinds times four flag combinations) to zero for every
	/// network and placeholder pair. This discards everything counted, unlike resetQueueEventStats,
	/// which only removes a reported snapshot.
	/// </summary>
	public static void resetAllQueueEventStats ()
	{
		foreach (var adName in Enum.GetValues(typeof(AdNetworkName))) {
			foreach (var place in Enum.GetValues(typeof(PlaceholderName))) {
				string reqKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName 
				                + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string impKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName
				                + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string clickKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (int)adName 
				                  + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + (int)place + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;


				PlayerPrefs.SetInt (reqKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt (impKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt (clickKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);

				PlayerPrefs.SetInt (reqKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt (impKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt (clickKey + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);

				PlayerPrefs.SetInt (reqKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt (impKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt (clickKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);

				PlayerPrefs.SetInt (reqKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt (impKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt (clickKey + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
			}
		}
	}


	/// <summary>
	/// Subtracts the counts in a JSON object shaped like getQueueEventStats' result from the stored
	/// counters. Passing back the object that call returned leaves only events recorded after it.
	/// Example: 7 stored requests minus 5 reported leaves 2.
	/// </summary>
	public static void resetQueueEventStats (SimpleJSON.JSONClass strJson)
	{
		for (int i = 0; i < strJson["eventStats"].Count; i++) 
		{
			// The key is rebuilt from the entry's own fields. adID is read in string form, which
			// for an integer written through AsInt gives the same digits the save methods used.
			string reqKey = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID] 
			                + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR 
							+ TAG_SCENE_SESSION + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR
							+ TAG_ISFAILOVER + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;

			string impKey = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID]
			                + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR 
							+ TAG_SCENE_SESSION + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR 
							+ TAG_ISFAILOVER + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;
			
			string clickKey = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson ["eventStats"] [i] [JSON_ADID]
			                  + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_ID].AsInt + TAG_SEPARATOR 
							+ TAG_SCENE_SESSION + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR
							+ TAG_ISFAILOVER + TAG_SEPARATOR + strJson ["eventStats"] [i] [JSON_FAILOVER].AsInt;
			
			
			// Missing keys read as 0.
			int req = PlayerPrefs.GetInt (reqKey, 0);
			int imp = PlayerPrefs.GetInt (impKey, 0);
			int click = PlayerPrefs.GetInt (clickKey, 0);
			
			// A counter is changed only when it holds more than zero; at zero the reported count
			// is not subtracted.
			if (req > 0) {
				PlayerPrefs.SetInt (reqKey,req - strJson ["eventStats"] [i] [JSON_REQUEST].AsInt);
			}
			if (imp > 0) {
				PlayerPrefs.SetInt (impKey,imp - strJson ["eventStats"] [i] [JSON_IMPRESSION].AsInt);
			}
			if (click > 0) {
				PlayerPrefs.SetInt (clickKey,click - strJson ["eventStats"] [i] [JSON_CLICK].AsInt);
			}

		}
	}

	/// <summary>
	/// Encodes the text as UTF-8, gzip-compresses it in memory and returns the compressed bytes as
	/// base64.
	/// </summary>
	public static string CompressJson (string text)
	{
		//Converting to Bytes
		byte[] buffer = System.Text.Encoding.UTF8.GetBytes (text);
		
		using (var memoryStream = new MemoryStream()) {
			// leaveOpen is true so the memory stream survives when the gzip stream is disposed.
			// Disposing the gzip stream writes its remaining compressed data, so the read below
			// must come after this block.
			using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Compress, true)) {
				gZipStream.Write(buffer, 0, buffer.Length);
			}
			// Rewind before reading, because writing left the position at the end.
			memoryStream.Position = 0;
			
			var compressedData = new byte[memoryStream.Length];
			memoryStream.Read(compressedData, 0, compressedData.Length);
			return System.Convert.ToBase64String(compressedData);
		}
	}

	/// <summary>
	/// Base64-decodes the trimmed text, puts the fixed bytes of gzipHeader in front of it, and
	/// gunzips the result into a string through a StreamReader.
	/// </summary>
	public static string UnZip(string compressedText)
	{
		byte[] gZipBuffer = Convert.FromBase64String(compressedText.Trim());
		
		string json = string.Empty;
		
		byte[] gzipHeader = new byte[] { 0x1f, 0x8b, 0x08, 0x00, 0, 0, 0, 0 };
		using (var memStream = new MemoryStream())
		{
			// The header bytes go first, then the decoded data; the position is then reset so
			// decompression starts at the header.
			memStream.Write(gzipHeader, 0, gzipHeader.Length);
			memStream.Write(gZipBuffer,0,gZipBuffer.Length);

			memStream.Position = 0;
			
			using (var gZipStream = new GZipStream(memStream, CompressionMode.Decompress))
			{
				using (StreamReader reader = new StreamReader(gZipStream)) {
					json = reader.ReadToEnd();
				}
			}
		}
		return json;
		
	}

	/// <summary>
	/// Decodes base64 and turns the bytes into text with the ASCII encoding, one byte per
	/// character.
	/// </summary>
	public static string DecodeFrom64(string encodedData) 
	{
		byte[] decodedBytes = System.Convert.FromBase64String(encodedData); 
		string originalText = System.Text.Encoding.ASCII.GetString(decodedBytes);
		
		return originalText;
	}

	/// <summary>
	/// Checks, for each AdNetworkName value, whether its wrapper class can be found by name at
	/// runtime. Returns a two-item ArrayList: index 0 holds a List&lt;int&gt; of exiled networks
	/// whose class is missing, and index 1 holds a SimpleJSON object whose appAdnetwork array lists
	/// every network whose class was found, with isAdavailable set to 1.
	/// </summary>
	public static ArrayList getIntegratedAdNetworksList(List <int> exileAdNetworkList)
	{
		// Duplicates are dropped so each network is checked once; for example, input 5, 5, 9
		// becomes 5, 9.
		int [] distinctExileAdNetworkList = exileAdNetworkList.Distinct().ToArray();
		List <int> remainingAdnetworksList = new List<int>();
		SimpleJSON.JSONClass exileArray = new SimpleJSON.JSONClass();
		// Next free index in the appAdnetwork array.
		int acc = 0;

		foreach (AdNetworkName adNetwork in Enum.GetValues(typeof(AdNetworkName))) 
		{
			// Stays false for enum values that have no case below, so those are treated as
			// missing.
			bool isClassInitiated = false;

			switch (adNetwork)
			{
			case AdNetworkName.ADMOBINTERSTITIAL:
			{
				// Type.GetType with a bare type name searches only the calling assembly and
				// mscorlib, so the class must be compiled into the same assembly as this one to be
				// found.
				Type myType = Type.GetType("CAAdmobInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.ADMOBREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAAdmobRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.ADMOBBANNER:
			{
				Type myType = Type.GetType("CAAdmobBannerAd");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.ADMOBNATIVEAD:
			{
				Type myType = Type.GetType("CAAdmobNative");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.CONSOLIADS:
			{
				Type myType = Type.GetType("CAInterstitial");
				if(myType != null)
					isClassInitiated = true;

				
				break;
			}
			case AdNetworkName.CONSOLIADSREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CARewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.UNITYADS:
			{
				Type myType = Type.GetType("CAUnityAds");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.UNITYADSREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAUnityAdsRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.SUPERSONICINTERSTITIAL:
			{
				Type myType = Type.GetType("CASupersonicInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.SUPERSONICOFFERWALL:
			{
				Type myType = Type.GetType("CASupersonicOfferwall");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.SUPERSONICREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CASupersonicRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.APPLOVININTERSTITIAL:
			{
				Type myType = Type.GetType("CAApplovinInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.APPLOVINREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAApplovinRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.APPLOVINBANNER:
			{
				Type myType = Type.GetType("CAApplovinBannerAd");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.CHARTBOOST:
			{
				Type myType = Type.GetType("CAChartBoost");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.CHARTBOOSTREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAChartBoostRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.CHARTBOOSTMOREAPPS:
			{
				Type myType = Type.GetType("CAChartBoostMoreApps");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.REVMOBFULLSCREEN:
			{
				Type myType = Type.GetType("CARevmobFullScreen");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.REVMOBVIDEO:
			{
				Type myType = Type.GetType("CARevmobVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.REVMOBREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CARevmobRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.ADCOLONY:
			{
				Type myType = Type.GetType("CAAdColonyInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.ADCOLONYREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAAdColonyRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.TAPJOYADS:
			{
				Type myType = Type.GetType("CATapJoyAds");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.LEADBOLTINTERSTITIAL:
			{
				Type myType = Type.GetType("CALeadboltInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.LEADBOLTREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CALeadboltRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.HEYZAPINTERSTITIAL:
			{
				Type myType = Type.GetType("CAHeyzapInterstitial");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.HEYZAPVIDEO:
			{
				Type myType = Type.GetType("CAHeyzapVideo");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.VUNGLEADS:
			{
				Type myType = Type.GetType("CAVungleAds");
				if(myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.MOBVISTAINTERSTITIAL:
			{
				Type myType = Type.GetType("CAMVInterstitial");
				if (myType != null)
					isClassInitiated = true;
				
				break;
			}
			case AdNetworkName.MOBVISTAREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAMVRewardedVideo");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.FACEBOOKINTERSTITIAL:
			{
				Type myType = Type.GetType("CAFacebookInterstitial");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.FACEBOOKREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAFacebookRewardedVideo");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.FACEBOOKBANNER:
			{
				Type myType = Type.GetType("CAFacebookBannerAd");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.FACEBOOKNATIVE:
			{
				Type myType = Type.GetType("CAFacebookNative");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.STARTAPPINTERSTITIAL:
			{
				Type myType = Type.GetType("CAStartAppInterstitial");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.STARTAPPREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAStartAppRewardedVideo");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.KIDOZINTERSTITIAL:
			{
				Type myType = Type.GetType("CAKidozInterstitial");
				if(myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.KIDOZREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAKidozRewardedVideo");
				if(myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.MOPUBINTERSTITIAL:
			{
				Type myType = Type.GetType("CAMopubInterstitial");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			case AdNetworkName.MOPUBREWARDEDVIDEO:
			{
				Type myType = Type.GetType("CAMopubRewardedVideo");
				if (myType != null)
					isClassInitiated = true;
				break;
			}
			}

			// A found network goes into the JSON list whether or not it is exiled; the exile list
			// is consulted only for networks whose class is missing.
			if(isClassInitiated)
			{
				exileArray["appAdnetwork"][acc][CAAdnetworkUtils.JSON_ADID].AsInt = (int)adNetwork;
				exileArray["appAdnetwork"][acc]["isAdavailable"].AsInt = 1;
				acc++;
			}
			else
			{
				if(distinctExileAdNetworkList.Contains((int)adNetwork))
					remainingAdnetworksList.Add((int)adNetwork);
			}
		}

		// Callers must cast the items by position: the remaining list at 0 and the JSON object at
		// 1.
		ArrayList returnList = new ArrayList();
		returnList.Add(remainingAdnetworksList);
		returnList.Add(exileArray);
		return returnList;
		
	}
}
