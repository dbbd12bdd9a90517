/*
 * Native ad settings: an on/off flag, position, width, height and the network type, which defaults
 * to ADMOBNATIVEAD.
 */
using System;
using UnityEngine;

[Serializable]
public class CANativeMediationDetails { 
	
	public bool enabled;

	public NativeAdPosition position;
	public int width;
	public int height;

	public AdNetworkNameNative adType=AdNetworkNameNative.ADMOBNATIVEAD;

}
