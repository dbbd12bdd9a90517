using System.Collections;
using UnityEngine;

public class ServerConfig {

	private static ServerConfig _instance;

	public static ServerConfig Instance {
		get {
			if (_instance == null) {
				_instance = new ServerConfig ();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Sends the queued ad stats; only once the server answers without error are the sent amounts
	/// taken off, so stats counted meanwhile stay for the next send.
	/// </summary>
	public IEnumerator sendMediationStats (int url) {
		NetworkLayer layer = UnityEngine.Object.FindObjectOfType<NetworkLayer> ();
		if (layer == null) {
			yield break;
		}
		SimpleJSON.JSONClass stats = CAAdnetworkUtils.getQueueEventStats ();
		WWW www = layer.syncWithServer (url, CAAdnetworkUtils.CompressJson (stats.ToString ()));
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			CAAdnetworkUtils.resetQueueEventStats (stats);
		}
	}
}
