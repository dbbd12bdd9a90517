/*
 * Chooses which ad network serves a scene by walking the scene's network list from the top and
 * stopping at the first network that shows, for both interstitials and rewarded videos. Public
 * calls take a scene index into scenesArray. Show calls mark the scene's session as started and
 * hand off to a private walker that skips EMPTY entries and null table lookups, flags the last
 * list position as fail-over, and stops when showAd returns true. Rewarded loading restarts at the
 * head of the list, and onAdLoadFailed moves the shared Count cursor forward to request the next
 * network until the cursor wraps to 0.
 */
using System;
using UnityEngine;
using System.Reflection;

public class PriorityMediationManager : MediationManager
{
    public PriorityMediationManager(string gameObjectName, string uniqueDeviceID, CAScene[] scenesArray, bool isHideAds, bool isCOPPA, bool userConsent)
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
        // Interstitials are suppressed entirely while isHideAds is set. The index is only compared
        // with the array length, so callers must pass a valid non-negative scene position.
        if (!this.isHideAds && index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            if (currentScene.interstitialAndVideoDetails.networkList.Length <= 0) { return; }
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, MethodInfo.GetCurrentMethod().Name, $"called for scene {currentScene.placeholderName}", string.Empty);

            currentScene.IsSessionStart = true;
            showInterstitialWithPriority(currentScene, index);
        }
    }

    /// <summary>
    /// Example with list [A, EMPTY, B]: A is tried first; if A fails, the EMPTY slot is skipped,
    /// then B, being in the last position, gets isFailOver = true and is tried.
    /// </summary>
    void showInterstitialWithPriority(CAScene currentScene, int index)
    {
        AdNetworkName adNetworkName = AdNetworkName.EMPTY;
        int networkListCount = currentScene.interstitialAndVideoDetails.networkList.Length;

        for (int i = 0; i < networkListCount; i++)
        {
            // This check depends only on scene state, not on i, so when both flags are true the
            // loop exits on its first pass and no network is tried.
            if (currentScene.interstitialAndVideoDetails.skipFirst && currentScene.interstitialAndVideoDetails.IsFirst)
            {
                CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "showInterstitialWithPriority", "skipping Ad due to skip first is true and is first Ad", string.Empty);
                break;
            }

            adNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[i];
            if (adNetworkName.Equals(AdNetworkName.EMPTY))
                continue;
            AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[adNetworkName];
            if (adNetwork == null)
                continue;
            // Only the last list position is flagged, so in a one-entry list the first and only
            // network tried is already marked fail-over.
            if (i == (networkListCount - 1))
                adNetwork.isFailOver = true;
            if (showAd(adNetworkName, index))
                break;
        }
    }

    /// <summary>
    /// Returns true if any network listed before the first EMPTY entry reports an ad ready for this
    /// scene's placeholder. The loop does not stop at a hit, so isAdAvailable is called on each
    /// such network.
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
                for (int i = 0; i < currentScene.interstitialAndVideoDetails.networkList.Length; i++)
                {
                    AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.interstitialAndVideoDetails.networkList[i];
                    // Unlike the show walk, which skips EMPTY slots and carries on, this check
                    // stops at the first one, so networks listed after it never count as
                    // available.
                    if (currentAdNetworkName == AdNetworkName.EMPTY)
                        break;
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isInterstitialAvailable = true;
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
                for (int i = 0; i < currentScene.rewardedVideoDetails.networkList.Length; i++)
                {
                    AdNetworkNameRewardedVideo currentAdNetworkName = currentScene.rewardedVideoDetails.networkList[i];
                    if (currentAdNetworkName == AdNetworkNameRewardedVideo.EMPTY)
                        // No further cycling should be done so break
                        break;
                    // The rewarded enum is converted to AdNetworkName by its underlying number, so
                    // both enums must give a network the same value for this lookup to find the
                    // right object.
                    AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[(AdNetworkName)currentAdNetworkName];
                    if (adNetwork != null && adNetwork.isAdAvailable(currentPlaceholderName))
                    {
                        isRewardedVideoAvailable = true;
                    }
                }
            }
        }
        return isRewardedVideoAvailable;
    }

    /// <summary>
    /// Stops the failed network's profiler. For rewarded ads only, it then uses
    /// loadedForPlaceholderIndex to find the scene the request was for (-1 means none) and requests
    /// from the next network in that scene's list.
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
                // Count advances modulo the list length. With 3 entries it runs 1, 2 and then back
                // to 0, and a return to 0 means every entry after the head has had its turn.
                currentScene.rewardedVideoDetails.Count = (currentScene.rewardedVideoDetails.Count + 1) % currentScene.rewardedVideoDetails.networkList.Length;
                rewardedVideoCount = currentScene.rewardedVideoDetails.Count;
                indexOfFirstEmptyNetwork = currentScene.rewardedVideoDetails.networkList.Length - 1;

                AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[rewardedVideoCount];

                AdNetwork currentNetworkObj = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];


                if (currentNetworkObj != null && (currentAdNetworkName != AdNetworkName.EMPTY))
                {
                    // A Count of 0 after the step means the cursor wrapped past the last entry.
                    // The network at index 0 is then detached from the scene by setting its index
                    // to -1, instead of being asked again.
                    if (rewardedVideoCount > indexOfFirstEmptyNetwork || rewardedVideoCount == 0)
                    {
                        // All networks failed to load stop
                        currentNetworkObj.loadedForPlaceholderIndex = -1;
                    }
                    else if (currentNetworkObj.isAdLoaded != RequestState.Requested && currentNetworkObj.isAdLoaded != RequestState.Completed)
                    {
                        // The scene index is passed along, so if this request also fails, the next
                        // onAdLoadFailed call continues the chain for the same scene.
                        currentNetworkObj.loadedForPlaceholderIndex = sceneIndex;
                        currentNetworkObj.requestAd(placeholderName);
                    }
                }
            }
        }
    }

    #region Rewarded Video
    /// <summary>
    /// Resets Count to 0 so every load starts at the top-priority network rather than where an
    /// earlier failure chain stopped. Later failures are picked up by onAdLoadFailed, which walks
    /// on from there.
    /// </summary>
    public override void loadRewardedVideo(int index)
    {
        Debug.Log("Rewarded Video::: loadRewardedVideo in Priority Manager");
        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            PlaceholderName currentPlaceholderName = currentScene.placeholderName;

            if (currentScene.rewardedVideoDetails.networkList.Length == 0)
            {
                return;
            }
            currentScene.rewardedVideoDetails.Count = 0;
            AdNetworkName currentAdNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[currentScene.rewardedVideoDetails.Count];
            if (currentAdNetworkName.Equals(AdNetworkName.EMPTY))
            {
                return;
            }

            AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[currentAdNetworkName];
            // The scene index is recorded even when no request is sent, so a later failure
            // callback from this network still maps to this scene.
            if (adNetwork != null)
                adNetwork.loadedForPlaceholderIndex = index;
            // A request goes out only for an initialized network that is neither Requested nor
            // Completed, so a pending or finished load is not repeated.
            if (adNetwork != null && adNetwork.isInitialized && adNetwork.isAdLoaded != RequestState.Requested && adNetwork.isAdLoaded != RequestState.Completed)
            {
                adNetwork.requestAd(currentPlaceholderName);
            }
        }
    }

    public override void showRewardedVideo(int index)
    {
        if (index < this.scenesArray.Length)
        {
            CAScene currentScene = this.scenesArray[index];
            if (currentScene.rewardedVideoDetails.networkList.Length <= 0) { return; }
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, MethodInfo.GetCurrentMethod().Name, $"called for scene {currentScene.placeholderName}", string.Empty);

            currentScene.IsSessionStart = true;
            showRewardedVideoWithPriority(currentScene, index);
        }
    }

    /// <summary>
    /// Same walk as showInterstitialWithPriority, applied to the rewarded list. Rewarded shows are
    /// not gated by isHideAds.
    /// </summary>
    void showRewardedVideoWithPriority(CAScene currentScene, int index)
    {
        int networkListCount = currentScene.rewardedVideoDetails.networkList.Length;
        for (int i = 0; i < networkListCount; i++)
        {
            if (currentScene.rewardedVideoDetails.skipFirst && currentScene.rewardedVideoDetails.IsFirst)
            {
                CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "showRewardedVideoWithPriority", "skipping Ad due to skip first is true and is first Ad", string.Empty);
                break;
            }
            AdNetworkName adNetworkName = (AdNetworkName)currentScene.rewardedVideoDetails.networkList[i];
            if (adNetworkName.Equals(AdNetworkName.EMPTY))
                continue;
            AdNetwork adNetwork = (AdNetwork)adNetworksObjHashTable[adNetworkName];
            if (adNetwork == null)
                continue;
            if (i == (networkListCount - 1))
                adNetwork.isFailOver = true;
            if (showAd(adNetworkName, index))
                break;
        }

    }

    #endregion

}
