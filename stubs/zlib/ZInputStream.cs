// Stand-in for zlib.net's ZInputStream, which is not served here; inflates through ZLibStream.
using System.IO;
using System.IO.Compression;

namespace zlib
{
    public class ZInputStream
    {
        private ZLibStream stream;

        public ZInputStream(Stream input)
        {
            stream = new ZLibStream(input, CompressionMode.Decompress);
        }

        public int read(byte[] buffer, int offset, int count)
        {
            int length = stream.Read(buffer, offset, count);
            return length == 0 ? -1 : length;
        }

        public void Close()
        {
            stream.Close();
        }
    }
}
