// Stands in for the web servers the game calls by name: the subscription form (publisher-c.example), the
// cross-promotion list, icons and stats (promo-server.example) and the ad server (NetworkLayer's serverUrl + "2" and "3").
// The game reaches it through http_proxy=http://127.0.0.1:PORT, so most requests come in proxy form; an https request
// (the subscription form's) comes through https_proxy as a tunnel, which ends here in TLS with a certificate made at
// start and written beside the program as server.pem, for the client's trust setting SSL_CERT_FILE.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

static class Program
{
	static readonly string dir = AppContext.BaseDirectory;
	static readonly Dictionary<string, int[]> promoCounts = new Dictionary<string, int[]> ();
	static readonly byte[] icon = BlankPng (64);
	static readonly object gate = new object ();
	const string SecureHost = "publisher-c.example";
	static X509Certificate2 certificate;

	static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args[0]) : 8085;
		certificate = Certificate ();
		var listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		Console.WriteLine ("stand-in server on 127.0.0.1:" + port);
		while (true) {
			TcpClient client = listener.AcceptTcpClient ();
			Task.Run (() => Serve (client));
		}
	}

	static void Serve (TcpClient client)
	{
		using (client) {
			Stream stream = new BufferedStream (client.GetStream ());
			string[] request = ReadHead (stream, out Dictionary<string, string> headers);
			if (request[0] == "CONNECT") {
				stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 200 Connection established\r\n\r\n"));
				stream.Flush ();
				var tls = new SslStream (client.GetStream ());
				tls.AuthenticateAsServer (certificate);
				stream = new BufferedStream (tls);
				request = ReadHead (stream, out headers);
			}
			if (headers.ContainsKey ("Expect")) {
				stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 100 Continue\r\n\r\n"));
				stream.Flush ();
			}
			byte[] body = new byte[headers.TryGetValue ("Content-Length", out string length) ? int.Parse (length) : 0];
			stream.ReadExactly (body);
			var uri = new Uri (request[1].StartsWith ("/") ? "http://" + headers["Host"] + request[1] : request[1]);
			int status;
			string type, note;
			byte[] data;
			try {
				lock (gate)
					(status, type, data, note) = Answer (request[0], uri, Encoding.UTF8.GetString (body));
			} catch (Exception e) {
				(status, type, data, note) = (500, "text/plain", Encoding.UTF8.GetBytes (e.Message), e.Message);
			}
			stream.Write (Encoding.ASCII.GetBytes ("HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Internal Server Error") + "\r\nContent-Type: " + type
				+ "\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write (data);
			stream.Flush ();
			Console.WriteLine (request[0] + " " + uri.Host + uri.PathAndQuery + " -> " + status + " " + note);
		}
	}

	static (int, string, byte[], string) Answer (string method, Uri uri, string body)
	{
		string path = uri.AbsolutePath;
		if (method == "POST" && path == "/ads_mgmt/controllers/set_subscription.php") {
			File.AppendAllText (Path.Combine (dir, "subscriptions.txt"), body + "\n");
			return Json (new JsonObject { ["message"] = "subscription saved" }, "subscription " + body);
		}
		if (path == "/ads_mgmt/controllers/set_ads_stats.php") {
			var query = HttpUtility.ParseQueryString (uri.Query);
			string package = query["package_id"];
			if (!promoCounts.TryGetValue (package, out int[] counts))
				promoCounts[package] = counts = new int[2];
			counts[0] += int.Parse (query["impression"]);
			counts[1] += int.Parse (query["click"]);
			return Json (new JsonObject { ["package_id"] = package, ["impressions"] = counts[0], ["clicks"] = counts[1] },
				"promo " + package + ": impressions " + counts[0] + ", clicks " + counts[1]);
		}
		if (path.StartsWith ("/CrossPromotion/") && path.EndsWith ("/Settings/crossPromo.txt"))
			return (200, "text/plain", File.ReadAllBytes (Path.Combine (dir, "crossPromo.txt")), "package list");
		string name = Path.GetFileNameWithoutExtension (path);
		if (path.StartsWith ("/CrossPromotion/") && path.Contains ("/icons/") && File.ReadAllLines (Path.Combine (dir, "crossPromo.txt")).Contains (name))
			return (200, "image/png", icon, "icon " + name);
		if (method == "POST" && path == "/3") {
			JsonNode ask = JsonNode.Parse (Unzip (body));
			string adType = ask["adType"].ToString (), scene = ask["sceneID"].ToString ();
			JsonNode sequences = JsonNode.Parse (File.ReadAllText (Path.Combine (dir, "sequences.json")))[adType];
			JsonNode ids = sequences?[scene] ?? sequences?["*"];
			if (ids == null)
				return Json (new JsonObject { ["message"] = "no sequence for adType " + adType + " sceneID " + scene }, "RTB " + ask.ToJsonString () + " no sequence");
			var list = new JsonArray (ids.AsArray ().Select (id => (JsonNode)new JsonObject { ["adID"] = id.GetValue<int> () }).ToArray ());
			string token = Guid.NewGuid ().ToString ("N");
			var reply = new JsonObject { ["message"] = "RTB request completed", ["sessionToken"] = token,
				["sequences"] = new JsonArray (new JsonObject { [adType == "3" ? "rewardedVideo" : "interstitialAndVideo"] = list }) };
			return Json (reply, "RTB " + ask.ToJsonString () + " sequence " + ids.ToJsonString () + " token " + token);
		}
		if (method == "POST" && path == "/2")
			return Json (new JsonObject { ["message"] = "stats received" }, "ad stats " + Unzip (body));
		return (404, "text/plain", Encoding.UTF8.GetBytes ("not found"), "not found");
	}

	static (int, string, byte[], string) Json (JsonNode reply, string note)
	{
		return (200, "application/json", Encoding.UTF8.GetBytes (reply.ToJsonString ()), note);
	}

	static string[] ReadHead (Stream stream, out Dictionary<string, string> headers)
	{
		string[] request = ReadLine (stream).Split (' ');
		headers = new Dictionary<string, string> (StringComparer.OrdinalIgnoreCase);
		for (string line = ReadLine (stream); line != ""; line = ReadLine (stream))
			headers[line.Substring (0, line.IndexOf (':'))] = line.Substring (line.IndexOf (':') + 1).Trim ();
		return request;
	}

	/// <summary>A self-signed certificate for the https host, its PEM written beside the program.</summary>
	static X509Certificate2 Certificate ()
	{
		var request = new CertificateRequest ("CN=" + SecureHost, ECDsa.Create (ECCurve.NamedCurves.nistP256), HashAlgorithmName.SHA256);
		var names = new SubjectAlternativeNameBuilder ();
		names.AddDnsName (SecureHost);
		request.CertificateExtensions.Add (names.Build ());
		X509Certificate2 made = request.CreateSelfSigned (DateTimeOffset.Now.AddDays (-1), DateTimeOffset.Now.AddYears (1));
		File.WriteAllText (Path.Combine (dir, "server.pem"), made.ExportCertificatePem ());
		return made;
	}

	static string ReadLine (Stream stream)
	{
		var line = new StringBuilder ();
		for (int b = stream.ReadByte (); b != -1 && b != '\n'; b = stream.ReadByte ())
			if (b != '\r')
				line.Append ((char)b);
		return line.ToString ();
	}

	static string Unzip (string text)
	{
		using (var reader = new StreamReader (new GZipStream (new MemoryStream (Convert.FromBase64String (text.Trim ())), CompressionMode.Decompress)))
			return reader.ReadToEnd ();
	}

	static byte[] BlankPng (int size)
	{
		byte[] pixels = Enumerable.Range (0, size * (size + 1)).Select (i => i % (size + 1) == 0 ? (byte)0 : (byte)255).ToArray ();
		var zipped = new MemoryStream ();
		using (var zlib = new ZLibStream (zipped, CompressionLevel.Optimal, true))
			zlib.Write (pixels);
		var png = new MemoryStream ();
		png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		Chunk (png, "IHDR", BigEndian (size).Concat (BigEndian (size)).Concat (new byte[] { 8, 0, 0, 0, 0 }).ToArray ());
		Chunk (png, "IDAT", zipped.ToArray ());
		Chunk (png, "IEND", new byte[0]);
		return png.ToArray ();
	}

	static void Chunk (Stream png, string type, byte[] data)
	{
		byte[] typed = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed) {
			crc ^= b;
			for (int k = 0; k < 8; k++)
				crc = (crc >> 1) ^ ((crc & 1) * 0xEDB88320);
		}
		png.Write (BigEndian (data.Length));
		png.Write (typed);
		png.Write (BigEndian ((int)~crc));
	}

	static byte[] BigEndian (int value)
	{
		var bytes = new byte[4];
		BinaryPrimitives.WriteInt32BigEndian (bytes, value);
		return bytes;
	}
}
