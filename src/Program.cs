/*
 * Turns a file whose bytes after the first eight are zlib-compressed into one with those bytes
 * inflated. The first eight bytes are kept as a header, the rest is inflated in 255-byte reads,
 * the header's first byte is set to 'F', and header plus inflated data are written to the output
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;

using zlib;

namespace CwsTest
{
    class Program
    {
        static void Main(string[] args)
        {
            // Both paths are required, so fewer than two arguments throws
            // IndexOutOfRangeException.
            string inputFile = args[0];
            string outputFile = args[1];

            int headerSize = 8;

            List<byte> bytes = new List<byte>(File.ReadAllBytes(inputFile));

            byte[] headerBytes = bytes.GetRange(0, headerSize).ToArray();
            // An input shorter than eight bytes makes GetRange throw ArgumentException.
            byte[] payloadBytes = bytes.GetRange(headerSize, bytes.Count - headerSize).ToArray();

            using (MemoryStream payloadStream = new MemoryStream(payloadBytes))
            {
                int bufferSize = 0xff;
                ZInputStream zInputStream = new ZInputStream(payloadStream);

                //collect the decompressed data
                List<byte> decompressedBytes = new List<byte>();
                byte[] buffer = new byte[bufferSize];
                int length = 0;

                //decompress
                while (true)
                {
                    // The loop ends only when read returns -1, and each pass copies just the first
                    // length bytes because a read may fill the buffer only partly.
                    length = zInputStream.read(buffer, 0, buffer.Length);

                    if (length == -1)
                    {
                        break;
                    }

                    for (int k = 0; k < length; ++k)
                    {
                        decompressedBytes.Add(buffer[k]);
                    }
                }

                payloadBytes = decompressedBytes.ToArray();

                //close the stream
                zInputStream.Close();
                payloadStream.Close();
            }

            List<byte> buildBytes = new List<byte>();

            // The other seven header bytes are copied unchanged, even though the payload is now a
            // different length.
            headerBytes[0] = Convert.ToByte('F');

            buildBytes.AddRange(headerBytes);
            buildBytes.AddRange(payloadBytes);

            File.WriteAllBytes(outputFile, buildBytes.ToArray());
        }
    }
}
