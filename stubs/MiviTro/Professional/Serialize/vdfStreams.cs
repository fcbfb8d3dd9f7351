// Part of the engine stand-in (stubs/MiviTro): the binary reader and writer of VDF streams.
using System;
using System.IO;
using System.Text;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Professional.Serialize
{
    /// <summary>
    /// Reads VDF streams: little-endian numbers, points as three doubles, strings as a 32-bit
    /// character count and UTF-16 characters (VDF strings), and fixed-size ANSI fields in the
    /// drawing's code page.
    /// </summary>
    public class vdfReader : BinaryReader
    {
        private Encoding mEncoding = Encoding.GetEncoding(1252);

        public vdfReader(Stream stream) : base(stream, Encoding.Unicode) { }

        /// <summary>The document being read.</summary>
        public vdDocument Document { get; set; }

        public void SetEncoding(int codepage) { mEncoding = Encoding.GetEncoding(MiviTro.Render.grTextStyle.asWinCodePage(codepage)); }

        public string ReadVDFString()
        {
            int count = ReadInt32();
            if (count < 0 || count > (BaseStream.Length - BaseStream.Position) / 2) throw new IOException("Invalid string length in VDF stream.");
            return Encoding.Unicode.GetString(ReadBytes(count * 2));
        }

        /// <summary>A field of <paramref name="count"/> bytes in the drawing's code page, up to its first zero byte.</summary>
        public string ReadASCIIChars(int count)
        {
            byte[] bytes = ReadBytes(count);
            int len = Array.IndexOf(bytes, (byte)0);
            return mEncoding.GetString(bytes, 0, len < 0 ? bytes.Length : len);
        }

        /// <summary>A 32-bit count followed by that many bytes.</summary>
        public ByteArray ReadByteArray()
        {
            int count = ReadInt32();
            if (count < 0 || count > BaseStream.Length - BaseStream.Position) throw new IOException("Invalid array length in VDF stream.");
            return new ByteArray(ReadBytes(count));
        }

        public gPoint ReadPoint() { return new gPoint(ReadDouble(), ReadDouble(), ReadDouble()); }
        public Vector ReadVector() { return new Vector(ReadDouble(), ReadDouble(), ReadDouble()); }
        public Vertex ReadVertex() { return new Vertex(ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble()); }

        public DoubleArray ReadDoubleArray(int count)
        {
            DoubleArray ret = new DoubleArray();
            for (int i = 0; i < count; i++) ret.Add(ReadDouble());
            return ret;
        }

        /// <summary>A 32-bit count followed by that many points.</summary>
        public gPoints ReadPointsInt32()
        {
            int count = ReadInt32();
            gPoints ret = new gPoints();
            for (int i = 0; i < count; i++) ret.Add(ReadPoint());
            return ret;
        }

        /// <summary>A 32-bit count followed by that many 32-bit numbers.</summary>
        public Int32Array ReadInt32Array()
        {
            int count = ReadInt32();
            Int32Array ret = new Int32Array();
            for (int i = 0; i < count; i++) ret.Add(ReadInt32());
            return ret;
        }

        /// <summary>A 16-bit count followed by that many vertices (point and bulge).</summary>
        public Vertexes ReadVertexesSHORT()
        {
            int count = ReadInt16();
            Vertexes ret = new Vertexes();
            for (int i = 0; i < count; i++) ret.Add(ReadVertex());
            return ret;
        }

        /// <summary>
        /// Rounds a structure size up to a multiple of 8 bytes, as the native structures of the
        /// format are aligned; <paramref name="added"/> gets the padding.
        /// </summary>
        public static int GetStructAddMemSize(int size, ref int added)
        {
            added = (8 - size % 8) % 8;
            return size + added;
        }

        /// <summary>Decodes the \U+XXXX escapes of text read from files into the characters they stand for.</summary>
        public static string ConvertString(string str)
        {
            if (string.IsNullOrEmpty(str) || str.IndexOf("\\U+", StringComparison.OrdinalIgnoreCase) < 0) return str;
            return System.Text.RegularExpressions.Regex.Replace(str, @"\\[Uu]\+([0-9A-Fa-f]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }

    /// <summary>Writes VDF streams in the layout <see cref="vdfReader"/> reads.</summary>
    public class vdfWriter : BinaryWriter
    {
        private Encoding mEncoding = Encoding.GetEncoding(1252);

        public vdfWriter(Stream stream) : base(stream, Encoding.Unicode) { }

        /// <summary>The document being written.</summary>
        public vdDocument Document { get; set; }

        /// <summary>Write dimensions as the simpler figures they are made of.</summary>
        public bool ExplodeDimensions { get; set; }

        public void SetEncoding(int codepage) { mEncoding = Encoding.GetEncoding(MiviTro.Render.grTextStyle.asWinCodePage(codepage)); }

        /// <summary>Writes a VDF string; null is written as an empty one.</summary>
        public void WriteUNICODEString(string value)
        {
            value = value ?? "";
            Write(value.Length);
            base.Write(Encoding.Unicode.GetBytes(value));
        }

        /// <summary>Strings are VDF strings.</summary>
        public override void Write(string value) { WriteUNICODEString(value); }

        /// <summary>A field of exactly <paramref name="size"/> bytes: the string in the drawing's code page, cut or padded with zeros.</summary>
        public void WriteAnsiString(string value, int size)
        {
            byte[] bytes = mEncoding.GetBytes(value ?? "");
            byte[] field = new byte[size];
            Array.Copy(bytes, field, Math.Min(size, bytes.Length));
            base.Write(field);
        }

        public void WriteZeroBytes(int count) { base.Write(new byte[count]); }

        public ByteArray StringToANSIByteArray(string value) { return new ByteArray(mEncoding.GetBytes(value ?? "")); }

        public void Write(gPoint point)
        {
            Write(point.x);
            Write(point.y);
            Write(point.z);
        }

        /// <summary>A 32-bit count followed by the bytes.</summary>
        public void Write(ByteArray bytes)
        {
            Write(bytes.Count);
            base.Write(bytes.ToArray());
        }

        /// <summary>The first <paramref name="count"/> bytes, without a count.</summary>
        public void Write(ByteArray bytes, int count) { base.Write(bytes.ToArray(), 0, Math.Min(count, bytes.Count)); }

        /// <summary>The first <paramref name="count"/> numbers, without a count.</summary>
        public void Write(DoubleArray values, int count)
        {
            for (int i = 0; i < count; i++) Write(i < values.Count ? values[i] : 0.0);
        }

        /// <summary>A 32-bit count followed by the points.</summary>
        public void Write(gPoints points)
        {
            Write(points.Count);
            foreach (gPoint p in points) Write(p);
        }

        /// <summary>A 32-bit count followed by the numbers.</summary>
        public void Write(Int32Array values)
        {
            Write(values.Count);
            foreach (int v in values) Write(v);
        }

        /// <summary>A 16-bit count followed by the vertices (point and bulge).</summary>
        public void Write(Vertexes vertexes)
        {
            Write((short)vertexes.Count);
            foreach (Vertex v in vertexes)
            {
                Write((gPoint)v);
                Write(v.Bulge);
            }
        }
    }
}
