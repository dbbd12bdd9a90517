/*
 * Rewarded video mediation settings: network order, fail-over network and a read-once first flag.
 */
using System;

[Serializable]
public class CARewardedVideoMediationDetails { 
	private int count;
	private bool isFirst = true;

	public bool skipFirst;
	public AdNetworkNameRewardedVideo[] networkList;
	public AdNetworkNameRewardedVideo failOver=AdNetworkNameRewardedVideo.EMPTY;

	/// <summary>
	/// The getter clears isFirst, so only the first read returns true.
	/// </summary>
	public  bool IsFirst { 
        get { 
			bool returnValue = isFirst;
			isFirst = false;
			return returnValue; 
		} 
	}

	public int Count { 
		get { 
		    return count; 
		} 
		set { 
			count = value; 
		} 
	}
}
