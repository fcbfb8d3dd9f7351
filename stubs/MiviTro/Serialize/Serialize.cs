// Part of the engine stand-in (stubs/MiviTro): number formatting, compression and the engine's location.
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace MiviTro.Serialize
{
    public static class Activator
    {
        /// <summary>The number format of files: invariant, with a dot for decimals.</summary>
        public static NumberFormatInfo GetNumberFormat() { return NumberFormatInfo.InvariantInfo; }

        /// <summary>The folder of the engine assembly, ending with a directory separator.</summary>
        public static string GetAssemplyPath()
        {
            string dir = Path.GetDirectoryName(typeof(Activator).Assembly.Location);
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>A figure that stands for an object of another program, drawn by its proxy graphics.</summary>
    public interface IvdProxyFigure
    {
    }

    public partial class Serializer
    {
        /// <summary>Formats a number with the invariant culture.</summary>
        public static string DoubleToString(double value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    public static class zipUtil
    {
        /// <summary>
        /// Compresses the whole stream in the zlib format that a PDF FlateDecode filter reads,
        /// or returns null when it cannot.
        /// </summary>
        public static byte[] PDFCompressStream(MemoryStream stream)
        {
            try
            {
                byte[] data = stream.ToArray();
                MemoryStream outs = new MemoryStream();
                outs.WriteByte(0x78);
                outs.WriteByte(0x9C);
                using (DeflateStream deflate = new DeflateStream(outs, CompressionMode.Compress, true))
                    deflate.Write(data, 0, data.Length);
                uint a = 1, b = 0;
                foreach (byte v in data)
                {
                    a = (a + v) % 65521;
                    b = (b + a) % 65521;
                }
                uint adler = (b << 16) | a;
                outs.WriteByte((byte)(adler >> 24));
                outs.WriteByte((byte)(adler >> 16));
                outs.WriteByte((byte)(adler >> 8));
                outs.WriteByte((byte)adler);
                return outs.ToArray();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
