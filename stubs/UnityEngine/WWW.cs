// Stand-in for the Unity engine's WWW: a real HTTP request through System.Net.Http, so the http_proxy setting applies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (30) };
		readonly Task task;
		bool counted = true;
		byte[] body = new byte[0];

		public string url { get; private set; }
		public string error { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string> ();

		public WWW (string url) : this (url, null, null) { }
		public WWW (string url, byte[] postData) : this (url, postData, null) { }

		public WWW (string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			var request = new HttpRequestMessage (postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
				request.Content = new ByteArrayContent (postData);
			foreach (var h in headers ?? new Dictionary<string, string> ())
				if (!request.Headers.TryAddWithoutValidation (h.Key, h.Value))
					request.Content?.Headers.TryAddWithoutValidation (h.Key, h.Value);
			Engine.pendingRequests++;
			task = Send (request);
		}

		async Task Send (HttpRequestMessage request)
		{
			try {
				HttpResponseMessage response = await client.SendAsync (request);
				body = await response.Content.ReadAsByteArrayAsync ();
				foreach (var h in response.Headers.Concat (response.Content.Headers))
					responseHeaders [h.Key] = string.Join (", ", h.Value);
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone
		{
			get
			{
				if (task.IsCompleted && counted) {
					counted = false;
					Engine.pendingRequests--;
				}
				return task.IsCompleted;
			}
		}

		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString (bytes); } }

		/// <summary>Takes the PNG's size from its header.</summary>
		public void LoadImageIntoTexture (Texture2D tex)
		{
			byte[] b = bytes;
			tex.data = b;
			if (b.Length >= 24) {
				// Only the size is read, as big-endian width and height from the PNG header; Unity
				// decodes the pixels. A body under 24 bytes leaves the texture's size as it was.
				tex.width = b [16] << 24 | b [17] << 16 | b [18] << 8 | b [19];
				tex.height = b [20] << 24 | b [21] << 16 | b [22] << 8 | b [23];
			}
		}

		/// <summary>Percent-encodes as Unity does: a space becomes '+'.</summary>
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s).Replace ("%20", "+"); }

		/// <summary>
		/// Does nothing; Unity's Dispose aborts a request still running.
		/// </summary>
		public void Dispose () { }
	}
}

namespace UnityEngine.Networking { internal class Marker { } }
