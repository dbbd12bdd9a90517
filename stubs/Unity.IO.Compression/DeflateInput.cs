// Stands in for the Unity.IO.Compression library's DeflateInput: the bytes waiting to be encoded.
namespace Unity.IO.Compression {
	public class DeflateInput {
		public byte[] Buffer { get; set; }
		public int Count { get; set; }
		public int StartIndex { get; set; }

		public void ConsumeBytes (int n)
		{
			StartIndex += n;
			Count -= n;
		}
	}
}
