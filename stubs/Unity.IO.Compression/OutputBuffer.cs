// Stands in for the Unity.IO.Compression library's OutputBuffer: writes deflate bits (low bit first) and bytes into a buffer.
namespace Unity.IO.Compression {
	/// <summary>
	/// Full bytes of bits leave at once; WriteUInt16 and WriteBytes write ahead of pending bits, so
	/// call FlushBits first.
	/// </summary>
	public class OutputBuffer {
		byte[] buffer;
		int pos;
		uint bitBuf;
		int bitCount;

		public OutputBuffer (byte[] output) { buffer = output; }

		public int BytesWritten { get { return pos; } }
		public int FreeBytes { get { return buffer.Length - pos; } }
		public int BitsInBuffer { get { return (bitCount + 7) / 8; } }

		public void WriteBits (int n, uint bits)
		{
			bitBuf |= bits << bitCount;
			bitCount += n;
			while (bitCount >= 8) {
				buffer [pos++] = (byte)bitBuf;
				bitBuf >>= 8;
				bitCount -= 8;
			}
		}

		public void FlushBits ()
		{
			if (bitCount > 0)
				buffer [pos++] = (byte)bitBuf;
			bitBuf = 0;
			bitCount = 0;
		}

		public void WriteUInt16 (ushort value)
		{
			buffer [pos++] = (byte)value;
			buffer [pos++] = (byte)(value >> 8);
		}

		public void WriteBytes (byte[] bytes, int offset, int count)
		{
			System.Array.Copy (bytes, offset, buffer, pos, count);
			pos += count;
		}
	}
}
