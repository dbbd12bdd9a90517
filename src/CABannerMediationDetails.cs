/*
 * Holds one banner slot's settings: enabled flag, network, size and position.
 */
using System;

[System.Serializable]
public class CABannerMediationDetails
{
	public bool enabled;
	public AdNetworkNameBanner adType = AdNetworkNameBanner.NONE;
	public BannerSize size = BannerSize.SmartBanner;
	public BannerPosition position;
}
