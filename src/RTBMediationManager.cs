/*
 * Serves scene ads with help from RTBManager.Instance.fetchAdNetworkFromAPI, which is called with
 * a scene index and an ad format. An interstitial show goes through the base showAdForRTB and then
 * triggers such a fetch, and a rewarded load is nothing but that fetch. A rewarded show walks the
 * list in order, as the priority manager does. Availability checks read the network at the scene's
 * Count cursor, then the fail-over one. A failed rewarded load moves Count forward and requests
 * the next listed network until the cursor wraps to 0.
 */
using System;
using UnityEngine;
using System.Reflection;

public class RTBMediationManager : MediationManager
{

    // Constructor
    public RTBMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
    {

        this.listenerObjectName = gameObjectName;
        this.uniqueDeviceID = uniqueDeviceID;
        this.scenesArray = scenesArray;
        this.isHideAds = isHideAds;
        this.isCOPPA = isCOPPA;
        this.userConsent = userConsent;
        // Of the three managers, only this constructor sets isRTB.
        this.isRTB = true;
    }

    // Overrides
    public override void showInterstitial(int index)
    {
        if (!this.isHideAds && index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];

            // An empty list returns before the session is marked started. No log is written on
            // this path.
            if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0) { return; }

            currentScene.IsSessionStart = true;
            // The show attempt comes first and the fetch second, so a fetch follows every show
            // call that gets this far, whatever showAdForRTB did.
            showAdForRTB(AdFormat.INTERSTITIAL, index);
            RTBManager.Instance.fetchAdNetworkFromAPI(index, AdFormat.INTERSTITIAL);
        }
    }

    public override bool isInterstitialAvailable(int index)
    {
        bool isInterstitialAvailable = false;

        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
            {
                // Checks the cursor's network and then the fail-over network, as the round-robin
                // manager does. Here an EMPTY slot at the cursor simply yields false and the
                // cursor is not moved.
                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
                AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;

                if (currentAdNetworkName != AdNetworkName.EMPTY)
                {
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isInterstitialAvailable = true;
                    }
                    else
                    {
                        AdNetwork adNetworkFailOver = (AdNetwork)adNetworksObjHashTable[failOverNetworkName];
                        if (adNetworkFailOver != null && failOverNetworkName != AdNetworkName.EMPTY)
                        {
                            isInterstitialAvailable = adNetworkFailOver.isAdAvailable(currentPlaceholderName);
                        }
                    }
                }
            }
        }
        return isInterstitialAvailable;
    }

    public override bool isRewardedVideoAvailable(int index)
    {
        bool isRewardedVideoAvailable = false;

        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.rewardedVideoDetails.networkList.Length > 0)
            {

                // Rewarded entries are converted to AdNetworkName by number, both for the cursor
                // entry and for the fail-over entry.
                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
                AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;

                if (currentAdNetworkName != AdNetworkName.EMPTY)
                {
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isRewardedVideoAvailable = true;
                    }
                    else
                    {
                        AdNetwork adNetworkFailOver = (AdNetwork)adNetworksObjHashTable[failOverNetworkName];
                        if (adNetworkFailOver != null && failOverNetworkName != AdNetworkName.EMPTY)
                        {
                            isRewardedVideoAvailable = adNetworkFailOver.isAdAvailable(currentPlaceholderName);
                        }
                    }
                }
            }

        }
        return isRewardedVideoAvailable;
    }

    /// <summary>
    /// For rewarded failures, Count steps with wrap-around and the next listed network is
    /// requested. Example with 2 entries: a failure at Count 0 moves to 1 and requests that
    /// network; a second failure wraps Count to 0, and the network at index 0 is detached by
    /// setting its index to -1.
    /// </summary>
    public override void onAdLoadFailed(AdNetworkName networkName)
    {
        AdNetwork networkObj = (AdNetwork)adNetworksObjHashTable[networkName];
        networkObj.myProfiler.Stop(GetType().Name, MethodInfo.GetCurrentMethod().Name, networkObj.networkName.ToString());
        if (networkObj.format == AdFormat.REWARDED)
        {
            int sceneIndex = networkObj.loadedForPlaceholderIndex;
            if (sceneIndex != -1)
            {
                CAScene currentScene = this.scenesArray[sceneIndex];
                PlaceholderName placeholderName = currentScene.placeholderName;

                int rewardedVideoCount;
                int indexOfFirstEmptyNetwork;

                currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
                rewardedVideoCount = currentScene.rewardedVideoDetails.Count;
                indexOfFirstEmptyNetwork = currentScene.rewardedVideoDetails.networkList.Length - 1;

                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[rewardedVideoCount];

                AdNetwork currentNetworkObj = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];


                if (currentNetworkObj != null && (currentAdNetworkName != AdNetworkName.EMPTY))
                {
                    if (rewardedVideoCount > indexOfFirstEmptyNetwork || rewardedVideoCount == 0)
                    {
                        // All networks failed to load stop
                        currentNetworkObj.loadedForPlaceholderIndex = -1;
                    }
                    else if (currentNetworkObj.isAdLoaded != RequestState.Requested && currentNetworkObj.isAdLoaded != RequestState.Completed)
                    {
                        currentNetworkObj.loadedForPlaceholderIndex = sceneIndex;
                        currentNetworkObj.requestAd(placeholderName);
                    }
                }
            }
        }
    }

    #region Rewarded Video
    /// <summary>
    /// Only hands the scene index to RTBManager. No network is requested directly here and Count is
    /// untouched.
    /// </summary>
    public override void loadRewardedVideo(int index)
    {
        if (index < this.scenesArray.Length)
        {
            RTBManager.Instance.fetchAdNetworkFromAPI(index, AdFormat.REWARDED);
        }
    }

    /// <summary>
    /// Walks the rewarded list in order, inline. It does not set IsSessionStart or write a start
    /// log, and an empty list just skips the loop.
    /// </summary>
    public override void showRewardedVideo(int index)
    {
        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];

            int networkListCount = currentScene.rewardedVideoDetails.networkList.Length;
            for (int i = 0; i < networkListCount; i++)
            {
                // This is a scene-level check, so when both flags hold the loop ends on its first
                // pass without trying any network.
                if (currentScene.rewardedVideoDetails.skipFirst && currentScene.rewardedVideoDetails.IsFirst)
                {
                    CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "showRewardedVideo", "skipping Ad due to skip first is true and is first Ad", string.Empty);
                    break;
                }
                else
                {
                    AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[i];
                    if (adNetworkName.Equals(AdNetworkName.EMPTY))
                        continue;
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[adNetworkName];
                    if (adNetwork == null)
                        continue;
                    // The last position gets isFailOver. EMPTY slots and null lookups are skipped,
                    // and the first showAd that returns true ends the walk.
                    if (i == (networkListCount - 1))
                        adNetwork.isFailOver = true;
                    if (showAd(adNetworkName, index))
                        break;
                }
            }
        }
    }
    #endregion
}
