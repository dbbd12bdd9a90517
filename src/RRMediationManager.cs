/*
 * Serves each scene's ads in rotation: the scene's Count field is a cursor into its network list,
 * and each show uses the network at the cursor and then moves the cursor one step, wrapping to the
 * start. If that network does not show, the scene's single failOver network is tried instead and
 * flagged as fail-over. Availability checks look at the cursor's network and then at the fail-over
 * one. Both the availability checks and the show methods step past an EMPTY slot without doing
 * anything else. Rewarded loading requests the cursor's network, and a failed rewarded load turns
 * to the fail-over network rather than moving the cursor.
 */
using System;
using UnityEngine;
using System.Reflection;

public class RRMediationManager : MediationManager
{
    // Constructor
    public RRMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
    {

        this.listenerObjectName = gameObjectName;
        this.uniqueDeviceID = uniqueDeviceID;
        this.scenesArray = scenesArray;
        this.isHideAds = isHideAds;
        this.isCOPPA = isCOPPA;
        this.userConsent = userConsent;
    }

    // Overrides
    public override void showInterstitial(int index)
    {
        if (!this.isHideAds && index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0) { return; }
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, MethodInfo.GetCurrentMethod().Name, $"called for scene {currentScene.placeholderName}", string.Empty);

            currentScene.IsSessionStart = true;
            showInterstitialWithRoundRobin(currentScene, index);
        }
    }

    /// <summary>
    /// An EMPTY slot only advances the cursor, so that call shows nothing. Example with list [A,
    /// EMPTY, B] starting at Count 0: successive calls show A, skip the empty slot, show B, and
    /// then show A again.
    /// </summary>
    void showInterstitialWithRoundRobin(CAScene currentScene, int index)
    {
        AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];

        if (currentAdNetworkName.Equals(AdNetworkName.EMPTY))
        {
            currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
            return;
        }

        // When skip-first applies, the cursor is not moved, so the same network is picked again on
        // the next call.
        if (currentScene.interstitialAndVideoDetails.skipFirst && currentScene.interstitialAndVideoDetails.IsFirst)
        {
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "showInterstitialWithRoundRobin", "skipping Ad due to skip first is true and is first Ad", string.Empty);
        }
        else
        {
            // The cursor moves before the show attempt, so the next call goes to the following
            // network whether or not this one succeeds. With 3 entries and Count 2, Count becomes
            // 0.
            currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
            AdNetwork currentNetworkObj = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
            AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
            bool isShown = false;
            if (currentNetworkObj != null)
            {
                isShown = showAd(currentAdNetworkName, index);
            }
            // The fallback covers both a failed show and a network with no table object, since
            // isShown stays false in either case.
            if (!isShown)
            {
                currentNetworkObj = (AdNetwork)adNetworksObjHashTable[failOverNetworkName];
                if (currentNetworkObj != null && failOverNetworkName != AdNetworkName.EMPTY)
                {
                    // The flag is set before showAd is called for the fail-over network.
                    currentNetworkObj.isFailOver = true;
                    showAd(failOverNetworkName, index);
                }
            }
        }
    }

    /// <summary>
    /// Only the network at the cursor and then the fail-over network are checked; the other list
    /// entries play no part.
    /// </summary>
    public override bool isInterstitialAvailable(int index)
    {
        bool isInterstitialAvailable = false;

        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.interstitialAndVideoDetails.networkList.Length > 0)
            {
                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[currentScene.interstitialAndVideoDetails.Count];
                AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.failOver;
                // This check has a side effect: an EMPTY slot at the cursor moves the cursor on
                // and the call returns false, so polling availability can change which network the
                // next show uses.
                if (currentAdNetworkName == AdNetworkName.EMPTY)
                {
                    currentScene.interstitialAndVideoDetails.Count = (currentScene.interstitialAndVideoDetails.Count + 1) % currentScene.interstitialAndVideoDetails.networkList.Length;
                }
                else
                {
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isInterstitialAvailable = true;
                    }
                    else
                    {
                        // Reached both when the cursor's network has no table object and when it
                        // has no ad ready.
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

    /// <summary>
    /// Same logic as isInterstitialAvailable over the rewarded list, including moving the cursor
    /// past an EMPTY slot. The rewarded enum values are converted by number for the table lookup.
    /// </summary>
    public override bool isRewardedVideoAvailable(int index)
    {
        bool isRewardedVideoAvailable = false;

        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.rewardedVideoDetails.networkList.Length > 0)
            {

                AdNetworkNameRewardedVideo currentAdNetworkName = currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
                AdNetworkNameRewardedVideo failOverNetworkName = currentScene.rewardedVideoDetails.failOver;
                if (currentAdNetworkName == AdNetworkNameRewardedVideo.EMPTY)
                {
                    currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;

                }
                else
                {
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isRewardedVideoAvailable = true;
                    }
                    else
                    {
                        AdNetwork adNetworkFailOver = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)failOverNetworkName];
                        if (adNetworkFailOver != null && failOverNetworkName != AdNetworkNameRewardedVideo.EMPTY)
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
    /// For a rewarded load failure tied to a scene (loadedForPlaceholderIndex not -1), requests an
    /// ad from that scene's fail-over network. The Count cursor is left where it is.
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

                AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;


                AdNetwork failOverNetworkObj = (AdNetwork)adNetworksObjHashTable[failOverNetworkName];
                // Skips the request when the network that failed is itself the fail-over one, so a
                // failure is not answered by asking the same network again.
                if (failOverNetworkObj != null && failOverNetworkName != AdNetworkName.EMPTY && failOverNetworkObj != networkObj)
                {
                    // No new request is sent while one is pending or already completed.
                    if (failOverNetworkObj.isAdLoaded != RequestState.Requested && failOverNetworkObj.isAdLoaded != RequestState.Completed)
                    {
                        failOverNetworkObj.requestAd(placeholderName);
                    }
                }
            }
        }
    }

    #region Rewarded Video
    /// <summary>
    /// Count is not reset here, so the network loaded is whichever one the rotation currently
    /// points at, normally the one the next show will read.
    /// </summary>
    public override void loadRewardedVideo(int index)
    {
        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.rewardedVideoDetails.networkList.Length > 0)
            {
                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
                if (!currentAdNetworkName.Equals(AdNetworkName.EMPTY))
                {
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
                    // Recording the scene index lets onAdLoadFailed find this scene's fail-over
                    // network if this load fails.
                    if (adNetwork != null)
                        adNetwork.loadedForPlaceholderIndex = index;
                    if (adNetwork != null && adNetwork.isInitialized && adNetwork.isAdLoaded != RequestState.Requested && adNetwork.isAdLoaded != RequestState.Completed)
                    {
                        adNetwork.requestAd(currentPlaceholderName);

                    }
                }
                else
                {
                    // An EMPTY slot at the cursor is only logged here. The cursor does not move,
                    // so the next show or availability check is what steps past it.
                    CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, MethodInfo.GetCurrentMethod().Name, $" else senario currentAdNetworkName {currentAdNetworkName}", string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Rewarded shows are not gated by isHideAds, and an empty list returns before logging or
    /// marking the session started.
    /// </summary>
    public override void showRewardedVideo(int index)
    {
        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            if (currentScene.rewardedVideoDetails.networkList.Length <= 0) { return; }
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, MethodInfo.GetCurrentMethod().Name, $"called for scene {currentScene.placeholderName}", string.Empty);

            currentScene.IsSessionStart = true;
            showRewardedVideoWithRoundRobin(currentScene, index);
        }
    }

    /// <summary>
    /// Same rotation and fail-over pattern as showInterstitialWithRoundRobin, applied to the
    /// rewarded list.
    /// </summary>
    void showRewardedVideoWithRoundRobin(CAScene currentScene, int index)
    {
        bool isShown = false;

        AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
        if (currentAdNetworkName.Equals(AdNetworkName.EMPTY))
        {
            currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
            return;
        }

        AdNetworkName failOverNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.failOver;
        //Check if the skip first is checked if not then only show ad else skip to next ad
        if (currentScene.rewardedVideoDetails.skipFirst && currentScene.rewardedVideoDetails.IsFirst)
        {
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "showRewardedVideoWithRoundRobin", "skipping Ad due to skip first is true and is first Ad", string.Empty);
        }
        else
        {
            // Example with list [A, B] and Count 1: B is tried and Count wraps to 0. If B fails,
            // the fail-over network gets isFailOver and a show attempt.
            currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;

            AdNetwork currentNetworkObj = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
            if (currentNetworkObj != null)
            {
                isShown = showAd(currentAdNetworkName, index);
            }

            if (!isShown)
            {
                currentNetworkObj = (AdNetwork)adNetworksObjHashTable[failOverNetworkName];
                if (currentNetworkObj != null && failOverNetworkName != AdNetworkName.EMPTY)
                {
                    currentNetworkObj.isFailOver = true;
                    isShown = showAd(failOverNetworkName, index);
                }
            }
        }
    }
    #endregion
}
