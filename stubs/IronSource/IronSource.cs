// Stands in for the IronSource (Supersonic) SDK's agent and config: each call prints what it was asked.
using UnityEngine;

public class IronSource
{
	public static readonly IronSource Agent = new IronSource ();

	public void reportAppStarted () { Debug.Log ("IronSource: app started"); }

	public void validateIntegration () { Debug.Log ("IronSource: integration validated"); }

	public void init (string appKey) { Debug.Log ("IronSource initialized: " + appKey); }

	public void setConsent (bool consent) { Debug.Log ("IronSource consent: " + consent); }
}

public class IronSourceConfig
{
	public static readonly IronSourceConfig Instance = new IronSourceConfig ();

	public void setClientSideCallbacks (bool status) { Debug.Log ("IronSource client-side callbacks: " + status); }
}
