/*
 * Tests run the CwsTest entry point in-process on temporary files. One test writes a "CWS" header
 * followed by a zlib-compressed body, then expects that header, with 'F' as its first byte,
 * followed by the uncompressed body. The other test checks the exceptions for a missing argument
 * and for a too-short input.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Xunit;

namespace CwsTest.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Created once per class load and shared by both tests, which use distinct file names.
        /// </summary>
        private static string folder = Directory.CreateTempSubdirectory().FullName;

        private static void Run(params string[] args)
        {
            try
            {
                Assembly.Load("CwsTest").EntryPoint.Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper so Assert.Throws sees the program's own exception
                // type.
                throw e.InnerException;
            }
        }

        [Fact]
        public void ConvertsCwsToUncompressedCopy()
        {
            byte[] header = { (byte)'C', (byte)'W', (byte)'S', 10, 1, 2, 3, 4 };
            byte[] body = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            MemoryStream input = new MemoryStream();
            input.Write(header);
            // leaveOpen keeps input usable after disposal flushes the compressed data.
            using (ZLibStream zlib = new ZLibStream(input, CompressionLevel.Optimal, true))
            {
                zlib.Write(body);
            }
            string inputFile = Path.Combine(folder, "in.swf");
            string outputFile = Path.Combine(folder, "out.swf");
            File.WriteAllBytes(inputFile, input.ToArray());

            Run(inputFile, outputFile);

            header[0] = (byte)'F';
            Assert.Equal(header.Concat(body).ToArray(), File.ReadAllBytes(outputFile));
        }

        [Fact]
        public void FailsOnMissingArgumentOrShortInput()
        {
            string inputFile = Path.Combine(folder, "short.swf");
            string outputFile = Path.Combine(folder, "short-out.swf");
            File.WriteAllBytes(inputFile, new byte[] { (byte)'C', (byte)'W', (byte)'S' });

            // One argument gives IndexOutOfRangeException. A three-byte file gives
            // ArgumentException and leaves no output file.
            Assert.Throws<IndexOutOfRangeException>(() => Run(inputFile));
            Assert.Throws<ArgumentException>(() => Run(inputFile, outputFile));
            Assert.False(File.Exists(outputFile));
        }
    }
}
