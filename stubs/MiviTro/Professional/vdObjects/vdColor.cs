// Part of the engine stand-in (stubs/MiviTro): colours and the palette.
using System;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;

namespace MiviTro.Professional.vdObjects
{
    /// <summary>
    /// A colour: by layer, by block, an index into the document palette (0-based: index 0 is red,
    /// index 6 the foreground white/black) or a true colour.
    /// </summary>
    public class vdColor : vdBaseObject
    {
        private enum Kind { ByLayer, ByBlock, Index, True }

        private Kind mKind = Kind.ByLayer;
        private short mIndex;
        private Color mColor = Color.Empty;

        public vdColor() { }
        public vdColor(Color color) { FromSystemColor(color); }

        /// <summary>How the colour is given; setting TrueColor (or its aliases) keeps the current red, green and blue.</summary>
        public enum ColorType { ByLayer = 0, ByBlock = 1, ByIndex = 2, TrueColor = 3, ByColor = TrueColor, cfCopy_Flag = TrueColor }

        public ColorType ColorFlag
        {
            get { return mKind == Kind.ByLayer ? ColorType.ByLayer : mKind == Kind.ByBlock ? ColorType.ByBlock : mKind == Kind.Index ? ColorType.ByIndex : ColorType.TrueColor; }
            set
            {
                if (value == ColorType.TrueColor) { mColor = Color.FromArgb(Red, Green, Blue); mKind = Kind.True; }
                else if (value == ColorType.ByIndex) ColorIndex = mIndex;
                else mKind = value == ColorType.ByLayer ? Kind.ByLayer : Kind.ByBlock;
            }
        }

        public Color SystemColor { get { return AsSystemColor(); } set { FromSystemColor(value); } }
        public byte Red { get { return AsSystemColor().R; } set { Color c = AsSystemColor(); FromRGB(value, c.G, c.B); } }
        public byte Green { get { return AsSystemColor().G; } set { Color c = AsSystemColor(); FromRGB(c.R, value, c.B); } }
        public byte Blue { get { return AsSystemColor().B; } set { Color c = AsSystemColor(); FromRGB(c.R, c.G, value); } }

        /// <summary>The palette that indexes refer to when the colour belongs to no document.</summary>
        public vdPalette Palette { get; set; }
        /// <summary>The foreground colour (index 6, white on black, black on white).</summary>
        public bool IsForGround { get { return mKind == Kind.Index && mIndex == 6; } set { if (value) ColorIndex = 6; } }
        /// <summary>The background colour: the stand-in's colours have no background kind.</summary>
        public bool IsBackGround { get { return false; } set { if (value) FromSystemColor(Palette != null ? Palette.Background : Color.Black); } }

        public bool ByLayer
        {
            get { return mKind == Kind.ByLayer; }
            set { if (value) mKind = Kind.ByLayer; else if (mKind == Kind.ByLayer) mKind = Kind.True; }
        }

        public bool ByBlock
        {
            get { return mKind == Kind.ByBlock; }
            set { if (value) mKind = Kind.ByBlock; else if (mKind == Kind.ByBlock) mKind = Kind.True; }
        }

        public bool IsColorIndexOrTrueColor { get { return mKind == Kind.Index || mKind == Kind.True; } }

        /// <summary>The palette index, or -1 when the colour is not an index.</summary>
        public short ColorIndex
        {
            get { return mKind == Kind.Index ? mIndex : (short)-1; }
            set { mKind = Kind.Index; mIndex = value; }
        }

        /// <summary>The colour as red | green &lt;&lt; 8 | blue &lt;&lt; 16.</summary>
        public int TrueColor
        {
            get { return RGBFromSystem(AsSystemColor()); }
            set { FromRGB((byte)value, (byte)(value >> 8), (byte)(value >> 16)); }
        }

        public vdColor(ColorType type)
        {
            if (type == ColorType.ByBlock) ByBlock = true;
            else if (type == ColorType.ByIndex) ColorIndex = 6;
            else if (type == ColorType.TrueColor) FromSystemColor(Color.White);
        }

        /// <summary>True when the colour is a palette index.</summary>
        public bool ByColorIndex { get { return mKind == Kind.Index; } }

        /// <summary>Colours compare by what they name: by layer, by block, the same index or the same true colour.</summary>
        public static bool operator ==(vdColor a, vdColor b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.ToInt32() == b.ToInt32()); }
        public static bool operator !=(vdColor a, vdColor b) { return !(a == b); }

        public void CopyFrom(vdColor other) { FromInt32(other.ToInt32()); Palette = other.Palette; AlphaBlending = other.AlphaBlending; }
        public vdColor Clone() { vdColor c = new vdColor(); c.SetUnRegisterDocument(Document); c.CopyFrom(this); return c; }

        /// <summary>The colour as red | green &lt;&lt; 8 | blue &lt;&lt; 16.</summary>
        public static int RGBFromSystem(Color c) { return c.R | (c.G << 8) | (c.B << 16); }

        /// <summary>Reads "ByLayer", "ByBlock", an index number, or "(R,G,B)"; false when the text is none of these.</summary>
        public bool FromString(string text)
        {
            text = (text ?? "").Trim();
            short index;
            if (string.Equals(text, "ByLayer", StringComparison.OrdinalIgnoreCase)) ByLayer = true;
            else if (string.Equals(text, "ByBlock", StringComparison.OrdinalIgnoreCase)) ByBlock = true;
            else if (short.TryParse(text, out index)) ColorIndex = index;
            else
            {
                string[] rgb = text.Trim('(', ')').Split(',');
                byte r, g, b;
                if (rgb.Length != 3 || !byte.TryParse(rgb[0], out r) || !byte.TryParse(rgb[1], out g) || !byte.TryParse(rgb[2], out b)) return false;
                FromRGB(r, g, b);
            }
            return true;
        }

        /// <summary>The colour number of the old format: 0 by block, 256 by layer, 1-255 the palette index plus one.</summary>
        public short OldColorIndex
        {
            get
            {
                switch (mKind)
                {
                    case Kind.ByBlock: return 0;
                    case Kind.ByLayer: return 256;
                    case Kind.Index: return (short)(mIndex + 1);
                    default: return (short)(NearestIndex(mColor) + 1);
                }
            }
            set
            {
                if (value <= 0) ByBlock = true;
                else if (value >= 256) ByLayer = true;
                else ColorIndex = (short)(value - 1);
            }
        }

        public vdImageDef MaterialImage { get; set; }
        public Matrix MaterialMatrix { get; set; }
        public byte AlphaBlending { get; set; } = 255;

        public double GetMaterialScale() { return MaterialMatrix == null ? 1.0 : MaterialMatrix.Properties.Scales.x; }

        public void SetMaterialScale(double scale)
        {
            MaterialMatrix = new Matrix();
            MaterialMatrix.ScaleMatrix(scale, scale, scale);
        }

        public void FromRGB(byte r, byte g, byte b) { FromSystemColor(Color.FromArgb(r, g, b)); }

        public void FromSystemColor(Color color)
        {
            mKind = Kind.True;
            mColor = Color.FromArgb(color.R, color.G, color.B);
        }

        /// <summary>The colour shown; by layer and by block colours have none and give Color.Empty.</summary>
        public Color AsSystemColor()
        {
            switch (mKind)
            {
                case Kind.True: return mColor;
                case Kind.Index:
                    vdPalette palette = Document != null ? Document.Palette : Palette ?? vdPalette.Default;
                    if (mIndex >= 0 && mIndex < palette.Count) return palette[mIndex].AsSystemColor();
                    return vdPalette.Default[Math.Max(0, Math.Min((int)mIndex, 254))].AsSystemColor();
                default: return Color.Empty;
            }
        }

        /// <summary>The value stored in files: -1 by layer, -2 by block, 0-255 an index, 0x01000000 | rgb a true colour.</summary>
        public int ToInt32()
        {
            switch (mKind)
            {
                case Kind.ByLayer: return -1;
                case Kind.ByBlock: return -2;
                case Kind.Index: return mIndex;
                default: return 0x01000000 | RGBFromSystem(mColor);
            }
        }

        public void FromInt32(int value)
        {
            if (value == -1) ByLayer = true;
            else if (value == -2) ByBlock = true;
            else if ((value & 0x01000000) != 0) FromRGB((byte)value, (byte)(value >> 8), (byte)(value >> 16));
            else ColorIndex = (short)value;
        }

        private static int NearestIndex(Color c)
        {
            int best = 6, bestd = int.MaxValue;
            for (int i = 0; i < vdPalette.Default.Count; i++)
            {
                Color p = vdPalette.Default[i].AsSystemColor();
                int d = (p.R - c.R) * (p.R - c.R) + (p.G - c.G) * (p.G - c.G) + (p.B - c.B) * (p.B - c.B);
                if (d < bestd) { bestd = d; best = i; }
            }
            return best;
        }
    }

    /// <summary>The 255 indexed colours of a document and its background colour.</summary>
    public class vdPalette : vdBaseObject
    {
        private readonly List<vdColor> mColors = new List<vdColor>();

        public vdPalette() { Reset(); }

        internal static readonly vdPalette Default = new vdPalette();

        public Color Background { get; set; }
        public int Count { get { return mColors.Count; } }
        public vdColor this[int index] { get { return mColors[index]; } }

        public void AddItem(vdColor color) { mColors.Add(color); }
        public IEnumerator<vdColor> GetEnumerator() { return mColors.GetEnumerator(); }
        /// <summary>Back to the standard colours.</summary>
        public void SetDefault() { Reset(); }
        public void RemoveAll() { mColors.Clear(); }

        /// <summary>The standard colours: 1 red ... 7 white, grey steps and 24 hues in five shades.</summary>
        internal void Reset()
        {
            mColors.Clear();
            Background = Color.Black;
            Color[] first = { Color.FromArgb(255, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 255, 255),
                Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(255, 255, 255), Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            double[] shade = { 1.0, 0.8, 0.6, 0.5, 0.3 };
            for (int aci = 1; aci <= 255; aci++)
            {
                Color c;
                if (aci <= 9) c = first[aci - 1];
                else if (aci >= 250) { int g = 51 + (aci - 250) * 204 / 5; c = Color.FromArgb(g, g, g); }
                else c = Hue((aci / 10 - 1) * 15.0, (aci % 10) % 2 == 0 ? 1.0 : 0.5, shade[(aci % 10) / 2]);
                vdColor color = new vdColor();
                color.FromSystemColor(c);
                mColors.Add(color);
            }
        }

        private static Color Hue(double h, double s, double v)
        {
            double c = v * s, x = c * (1 - Math.Abs((h / 60.0) % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            if (h < 60) { r = c; g = x; } else if (h < 120) { r = x; g = c; } else if (h < 180) { g = c; b = x; }
            else if (h < 240) { g = x; b = c; } else if (h < 300) { r = x; b = c; } else { r = c; b = x; }
            return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }
    }
}
