/*
 * Writes deflate stored (uncompressed) blocks: each call copies as many input bytes as fit into
 * the output after a block header and a length/complement pair, then consumes them from the input.
 */
namespace Unity.IO.Compression {
    internal class CopyEncoder {
        const int PaddingSize = 5;
        const int MaxUncompressedBlockSize = 65536;
        public CopyEncoder (){}

        public void GetBlock (DeflateInput input, OutputBuffer output, bool isFinal) {
            int length = 0;
            if (input != null) {
                // Reserves PaddingSize bytes plus the pending bit count, e.g. FreeBytes 100 and
                // BitsInBuffer 3 allow at most 92 bytes.
                length = System.Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
                if (length > (MaxUncompressedBlockSize - PaddingSize)) {
                    length = MaxUncompressedBlockSize - PaddingSize;
                }
            }
            // Low bit is the final-block flag, type bits 00 mark a stored block; FlushBits then
            // byte-aligns the lengths.
            if (isFinal) {
                // write final block
                output.WriteBits(3, 0x1); 
            } else {
                // write uncompressed block
                output.WriteBits(3, 0x0);
            }
            output.FlushBits();
            // Length never exceeds 65531, so the ushort cast keeps it intact; null input writes an
            // empty block.
            WriteLenNLen((ushort)length, output);
            if (input != null && length > 0) {
                output.WriteBytes(input.Buffer, input.StartIndex, length);
                input.ConsumeBytes (length);
            }
        }


        void WriteLenNLen(ushort len, OutputBuffer output) {
            // Write len and NOT(len)
            output.WriteUInt16(len);
            // NLEN is the one's complement of LEN, e.g. 5 gives 0xFFFA.
            ushort notLen = (ushort)~len;
            output.WriteUInt16(notLen);
        }
    }
}
