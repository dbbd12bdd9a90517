/*
 * Performs the network lookup for one placement and ad format. SendPostRequest starts a coroutine
 * that builds a JSON body from the app, SDK, region, store, scene and ad type, compresses it and
 * sends it through a NetworkLayer found in the scene. It then waits about three seconds of frame
 * time, decodes the body and parses it. A response whose message contains "completed" is turned
 * into a CAScene that lists network IDs, and the result goes back to RTBManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine.Networking;
using System;
using System.Reflection;

public class RTBNetworkManager {

	private static RTBNetworkManager _instance;

	public static RTBNetworkManager Instance {
		get {
			if (_instance == null) {
				_instance = new RTBNetworkManager();
			}
			return _instance;
		}
	}		

	/// <summary>
	/// The coroutine runs on the ConsoliAds behaviour, so it stops if that object is deactivated or
	/// destroyed.
	/// </summary>
	public void SendPostRequest(AdFormat requestedAdType, int sceneIndex, PlaceholderName sceneID) {
        // The coroutine is started on ConsoliAds because this class is a plain object and cannot
        // run coroutines itself.
        ConsoliAds.Instance.StartCoroutine (getAdNetworksListFromAPI (requestedAdType ,sceneIndex, sceneID));
	}

    /// <summary>
    /// Uses the first NetworkLayer in the scene, passing url through unchanged; if none exists it
    /// returns null, which the caller reports as a failed request.
    /// </summary>
    private WWW NetworkCall(int url, string strJson){
        NetworkLayer layer = UnityEngine.Object.FindObjectOfType<NetworkLayer>();
        if(layer!=null){
            return layer.syncWithServer(url, strJson);
        }
        return null;
    }

	private IEnumerator getAdNetworksListFromAPI(AdFormat requestedAdType ,int sceneIndex, PlaceholderName sceneID) {
		var strJson = new JSONClass();
        strJson.Add("package", ConsoliAds.Instance.bundleIdentifier);
        strJson.Add("sdkVersion", CAConstants.sdkVersionID);		
        // The region is empty when the PlayerPrefs key has never been set.
        strJson["region"] = PlayerPrefs.GetString("ObveRia_Region", string.Empty);
		// Enum values are sent as their integer codes.
		strJson["store"].AsInt = (int)ConsoliAds.Instance.platform;
		strJson["sceneID"].AsInt = (int)sceneID;
		strJson["adType"].AsInt = (int)requestedAdType;	
		string compressedJson = CAAdnetworkUtils.CompressJson (strJson.ToString ());
        WWW www = NetworkCall (3, compressedJson);
        // With no NetworkLayer there is no request, so the failure is reported at once.
        if (www == null) {
            RTBManager.Instance.onRequestFailed(requestedAdType, sceneIndex);
            yield break;
        }
		// The timer adds Time.deltaTime once per frame, so at 60 fps the limit is reached after
		// about 180 frames; with a time scale of zero, deltaTime is zero and only isDone ends the
		// loop.
		float timer = 0.0f;
        float timeOut = 3.0f;
        bool failed = false;

		while (!www.isDone) {
			if(timer > timeOut) {
                failed = true;
                break;
            }
			timer += Time.deltaTime;
			yield return null;
		}
        // A timeout and a transport error take the same path: both are logged, reported as
        // failures, and the WWW is disposed.
        if(failed || ! string.IsNullOrEmpty(www.error)) {
            CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "RTB API Response Timed Out...", www.error, string.Empty);
            RTBManager.Instance.onRequestFailed(requestedAdType, sceneIndex);
            www.Dispose();
            yield break;
        }
		// The body is read before Dispose, because the text cannot be read afterwards.
		string response = getResponseString (www);
		www.Dispose();
		JSONNode node = JSONNode.Parse (response);

		// Success requires a "message" field whose text contains "completed"; any other reply,
		// including one that cannot be parsed, is reported as a failure.
		if (node != null && node ["message"] != null && node ["message"].ToString ().Contains ("completed")) {
			if (node ["sessionToken"] != null) {
				// A returned session token overwrites the stored one.
				PlayerPrefs.SetString ("sessionToken", node ["sessionToken"]);
			}
			RTBManager.Instance.onRequestSucceedWithScene (requestedAdType, sceneIndex, convertResponseToScene (node, requestedAdType));
		} else {
			RTBManager.Instance.onRequestFailed (requestedAdType, sceneIndex);
		}
	}

	/// <summary>
	/// Returns the body text, unzipped when the Content-Encoding header says gzip or "binary/octet
	/// stream"; if unzipping fails, it returns an empty string.
	/// </summary>
	private string getResponseString (WWW www) {

		string contentEncodingHeader = null; 

		Dictionary<string, string> headersDictionary = www.responseHeaders;
		// The header dictionary is searched under only two exact spellings of the key.
		if (headersDictionary.ContainsKey ("Content-Encoding")) {
			contentEncodingHeader = headersDictionary ["Content-Encoding"];
		} else if (headersDictionary.ContainsKey ("CONTENT-ENCODING")) {
			contentEncodingHeader = headersDictionary ["CONTENT-ENCODING"];
		}

		// A missing header becomes an empty string, so the comparisons below fall through and
		// return the raw text.
		contentEncodingHeader = (contentEncodingHeader ?? string.Empty).ToLower ();
		string uncompressdString = string.Empty;

		if (contentEncodingHeader.Equals ("gzip") || contentEncodingHeader.Equals ("binary/octet stream")) {

			try {
				uncompressdString = CAAdnetworkUtils.UnZip (www.text);
			} catch (System.Exception e) { 
				uncompressdString = string.Empty;
				CALogManager.Instance.Log (CALogManager.LogType.INFO, this.GetType().Name, MethodBase.GetCurrentMethod().Name, "Uncompression gave error..." + e.Message, string.Empty);
			}

			return uncompressdString;
		} 
		return www.text;
	}


    /// <summary>
    /// Only the first entry of "sequences" is read, and only the list for the requested format is
    /// filled; for example, interstitialAndVideo entries with adID 5 and 2 give networkList {5, 2},
    /// in order, cast to the interstitial enum.
    /// </summary>
    private CAScene convertResponseToScene(JSONNode response, AdFormat requestedAdType)
    {
		CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "convertResponseToScene", "Response  : " + response.ToString(), string.Empty);

        CAScene caScene = null;
		// The message is checked again here, so the method returns null when the check fails.
		if (response["message"] != null && response["message"].ToString().Contains("completed"))
        {
            caScene = new CAScene();
			if(requestedAdType == AdFormat.INTERSTITIAL) { 
				caScene.interstitialAndVideoDetails = new CAInterstitialMediationDetails();
				caScene.interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[response["sequences"][0]["interstitialAndVideo"].Count];
				for (int i = 0; i < response["sequences"][0]["interstitialAndVideo"].Count; i++)
	            {
	                caScene.interstitialAndVideoDetails.networkList[i] = (AdNetworkNameInterstitial)response["sequences"][0]["interstitialAndVideo"][i]["adID"].AsInt;
	            }
			} else if(requestedAdType == AdFormat.REWARDED) {
				caScene.rewardedVideoDetails = new CARewardedVideoMediationDetails();
				caScene.rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[response["sequences"][0]["rewardedVideo"].Count];
				for (int i = 0; i < response["sequences"][0]["rewardedVideo"].Count; i++) {
					caScene.rewardedVideoDetails.networkList[i] = (AdNetworkNameRewardedVideo)response["sequences"][0]["rewardedVideo"][i]["adID"].AsInt;
				}
            }
        }
        return caScene;
    }
}
