/*
 * Shared constants: load result strings, SDK identifiers, a load threshold, and the keys used to
 * look up app and ad unit IDs in configuration.
 */
using UnityEngine;

public static class CAConstants 
{
	public const string REQUEST_LOADED    							= "loaded";
	public const string REQUEST_FAILED    							= "failed";
	public const string ConsoliAdsVersion								= "3.3.20";
	public const string sdkVersionID									= "90";
	public const float LOAD_THRESHOLD 								= 5f;
	public const string ADAPP_KEY										= "appKey";
	public const string ADAPP_ID										= "appID";
	public const string ADUNIT_ID										= "adUnitID";
	public const string EXTRA_ID_1										= "extraID_1";
	/// <summary>
	/// Declared static rather than const, so this message can be replaced at runtime.
	/// </summary>
	public static string networkErrorMsg 								= "Sorry! There was a Network Error";
}
