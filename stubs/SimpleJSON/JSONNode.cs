// Stands in for the SimpleJSON library: JSON nodes (object, array, value) that read and write JSON text.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON {
	/// <summary>
	/// Parse maps System.Text.Json's tree onto JSONClass, JSONArray and JSONData nodes, keeping
	/// numbers and booleans as bare text and JSON null as a null reference, and ToString writes the
	/// tree back; malformed text parses to null. Reading a missing key or index gives a
	/// JSONLazyCreator, which equals null and, once assigned, adds a new node to its parent, so
	/// node["a"]["b"] = "x" on an empty object builds {"a":{"b":"x"}}.
	/// </summary>
	public class JSONNode {
		public virtual JSONNode this [string key] { get { return null; } set { } }
		public virtual JSONNode this [int index] { get { return null; } set { } }
		public virtual int Count { get { return 0; } }
		internal virtual string Value { get { return ""; } }

		public virtual int AsInt {
			get {
				double d;
				double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
				return (int)d;
			}
			set { }
		}

		public virtual void Add (string key, JSONNode item) { }
		internal virtual void Add (JSONNode item) { }

		public static implicit operator JSONNode (string s) { return new JSONData (s); }
		public static implicit operator string (JSONNode d) { return d == null ? null : d.Value; }

		public static bool operator == (JSONNode a, object b)
		{
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (JSONNode a, object b) { return !(a == b); }
		public override bool Equals (object o) { return this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		internal static string Write (JSONNode n) { return ReferenceEquals (n, null) ? "null" : n.ToString (); }

		public static JSONNode Parse (string aJSON)
		{
			try {
				using (JsonDocument doc = JsonDocument.Parse (aJSON))
					return From (doc.RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static JSONNode From (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				JSONClass c = new JSONClass ();
				foreach (JsonProperty p in e.EnumerateObject ())
					c [p.Name] = From (p.Value);
				return c;
			case JsonValueKind.Array:
				JSONArray a = new JSONArray ();
				foreach (JsonElement i in e.EnumerateArray ())
					a.Add (From (i));
				return a;
			case JsonValueKind.String:
				return new JSONData (e.GetString ());
			case JsonValueKind.Null:
				return null;
			default:
				return new JSONData (e.GetRawText (), true);
			}
		}
	}

	public class JSONClass : JSONNode {
		Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode> ();

		public override JSONNode this [string key] {
			get { JSONNode n; return items.TryGetValue (key, out n) ? n : new JSONLazyCreator (this, key); }
			set { items [key] = value; }
		}
		public override int Count { get { return items.Count; } }
		public override void Add (string key, JSONNode item) { items [key] = item; }

		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ("{");
			foreach (KeyValuePair<string, JSONNode> p in items) {
				if (sb.Length > 1)
					sb.Append (',');
				sb.Append (JsonSerializer.Serialize (p.Key)).Append (':').Append (Write (p.Value));
			}
			return sb.Append ('}').ToString ();
		}
	}

	public class JSONArray : JSONNode {
		List<JSONNode> items = new List<JSONNode> ();

		public override JSONNode this [int index] {
			get { return index >= 0 && index < items.Count ? items [index] : new JSONLazyCreator (this, null); }
			set {
				if (index >= 0 && index < items.Count)
					items [index] = value;
				else
					items.Add (value);
			}
		}
		public override int Count { get { return items.Count; } }
		public override void Add (string key, JSONNode item) { items.Add (item); }
		internal override void Add (JSONNode item) { items.Add (item); }

		public override string ToString ()
		{
			List<string> parts = items.ConvertAll (Write);
			return "[" + string.Join (",", parts) + "]";
		}
	}

	public class JSONData : JSONNode {
		string data;
		bool bare;

		public JSONData (string aData) { data = aData; }
		internal JSONData (string aData, bool isBare) { data = aData; bare = isBare; }

		internal override string Value { get { return data; } }
		public override int AsInt {
			get { return base.AsInt; }
			set { data = value.ToString (CultureInfo.InvariantCulture); bare = true; }
		}

		public override string ToString () { return bare ? data : JsonSerializer.Serialize (data); }
	}

	// A missing key or index: compares equal to null, and becomes a real node in its parent once assigned.
	class JSONLazyCreator : JSONNode {
		JSONNode parent;
		string key;

		public JSONLazyCreator (JSONNode aParent, string aKey) { parent = aParent; key = aKey; }

		void Set (JSONNode node)
		{
			if (key == null)
				parent.Add (node);
			else
				parent [key] = node;
		}

		public override JSONNode this [string aKey] {
			get { return new JSONLazyCreator (this, aKey); }
			set { JSONClass c = new JSONClass (); c [aKey] = value; Set (c); }
		}
		public override JSONNode this [int index] {
			get { return new JSONLazyCreator (this, null); }
			set { Add (value); }
		}
		public override void Add (string aKey, JSONNode item) { this [aKey] = item; }
		internal override void Add (JSONNode item) { JSONArray a = new JSONArray (); a.Add (item); Set (a); }
		public override int AsInt {
			get { return 0; }
			set { Set (new JSONData (value.ToString (CultureInfo.InvariantCulture), true)); }
		}

		public override string ToString () { return ""; }
	}
}
