// Stands in for the ad SDK's network layer: posts the ad layer's json to its server.
using System.Text;
using UnityEngine;

public class NetworkLayer : MonoBehaviour
{
	public string serverUrl;

	public WWW syncWithServer (int url, string json)
	{
		return new WWW (serverUrl + url, Encoding.UTF8.GetBytes (json));
	}
}
