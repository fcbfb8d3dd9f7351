// Part of the engine stand-in (stubs/MiviTro): object handles.
using System;
using System.Globalization;

namespace MiviTro.Professional.vdObjects
{
    public class vdHandle
    {
        public vdHandle() { }
        public vdHandle(ulong value) { Value = value; }
        public vdHandle(string value) { SetValueFromString(value); }
        public vdHandle(vdHandle other) { Value = other != null ? other.Value : 0; }

        public ulong Value { get; set; }

        /// <summary>The value as upper-case hexadecimal digits.</summary>
        public string ToStringValue() { return Value.ToString("X"); }

        /// <summary>Takes the value of <paramref name="other"/> without registering it anywhere.</summary>
        public void InternalSetValue(vdHandle other) { Value = other != null ? other.Value : 0; }

        public void SetValueFromString(string value)
        {
            ulong v;
            Value = ulong.TryParse((value ?? "").Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>The value as 8 little-endian bytes.</summary>
        public byte[] ToByteArray() { return BitConverter.GetBytes(Value); }

        public static ulong ValueFrom8Bytes(byte[] bytes) { return BitConverter.ToUInt64(bytes, 0); }

        public override string ToString() { return ToStringValue(); }
    }
}
