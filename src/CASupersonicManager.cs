/*
 * Lazily created singleton that starts the IronSource agent once with an app key and passes
 * consent changes straight to it.
 */
using UnityEngine;
using System.Security.Cryptography;

internal class CASupersonicManager
{
	private static CASupersonicManager _instance = null;
	#region Singleton
	private CASupersonicManager()
	{

	}

	public static CASupersonicManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CASupersonicManager();
			}
			return _instance;
		}
	}
	#endregion
	private bool IsStarted;
	private bool isInitialized;
	public void startSupersonic(string appKey)
	{
		// IsStarted is set before the agent calls, so every later call returns at once, even with
		// a different key.
		if (!IsStarted)
		{
			IsStarted = true;

			IronSource.Agent.reportAppStarted();

			IronSourceConfig.Instance.setClientSideCallbacks(true);

			IronSource.Agent.validateIntegration();
			
			IronSource.Agent.init(appKey);
		}

	}

    public void setUserConsent(bool consent)
    {
		IronSource.Agent.setConsent(consent);
    }
}
