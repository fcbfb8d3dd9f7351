// Part of the engine stand-in (stubs/MiviTro): fonts as a render draws them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using MiviTro.Generics;
using MiviTro.Geometry;

namespace MiviTro.Render
{
    public class grTextStyleExtra
    {
        [Flags]
        public enum TextLineFlags { UnderLine = 1, Overline = 2, StrikeThrough = 4 }

        public const double DefaultObliquingAngle = 0.2617993877991494;

        public bool Bold { get; set; }
        /// <summary>Slant of the characters in radians.</summary>
        public double ObliquingAngle { get; set; }
        public TextLineFlags TextLine { get; set; }
        /// <summary>Draw the characters as filled outlines instead of font text.</summary>
        public bool DrawOutline { get; set; }

        public bool IsUnderLine { get { return (TextLine & TextLineFlags.UnderLine) != 0; } set { TextLine = value ? TextLine | TextLineFlags.UnderLine : TextLine & ~TextLineFlags.UnderLine; } }
        public bool IsOverLine { get { return (TextLine & TextLineFlags.Overline) != 0; } }
        public bool IsStrikeOut { get { return (TextLine & TextLineFlags.StrikeThrough) != 0; } set { TextLine = value ? TextLine | TextLineFlags.StrikeThrough : TextLine & ~TextLineFlags.StrikeThrough; } }
        public bool IsItalic { get; set; }
    }

    /// <summary>
    /// A font in text space: the font size (EmHeight) is 100 units, y points up, the text box
    /// starts at the origin and grows to the right, the baseline lies at
    /// y = -(TopLeftOffsetY + Ascent). Shape (SHX) fonts are not available; every font is drawn
    /// as a TrueType font.
    /// </summary>
    public class grTextStyle
    {
        public enum VdConstCodePage { ANSI_1252 = 1252, vdCPChinese = 936, VdCodeSimplifiedChinese = vdCPChinese, CHINESEBIG5_CHARSET = 950, vdCPUTF8 = 65001 }

        private readonly FontFamily mFamily;

        public grTextStyle(string fontFile, grTextStyleExtra extra)
        {
            FontFile = fontFile ?? "";
            Extra = extra ?? new grTextStyleExtra();
            BigShxDrawingCodePage = VdConstCodePage.ANSI_1252;
            mFamily = FindFamily(Path.GetFileNameWithoutExtension(FontFile));
            FontStyle fs = FontStyle;
            double em = mFamily.GetEmHeight(fs);
            EmHeight = 100f;
            Ascent = mFamily.GetCellAscent(fs) / em * EmHeight;
            Descent = mFamily.GetCellDescent(fs) / em * EmHeight;
            double space = MeasureWidth(" ");
            SpaceWidth = space > 0.0 ? space : EmHeight / 4;
            SpaceToNextChar = SpaceWidth;
        }

        private static FontFamily FindFamily(string name)
        {
            try
            {
                if (!string.IsNullOrEmpty(name)) return new FontFamily(name);
            }
            catch (ArgumentException)
            {
            }
            return FontFamily.GenericSansSerif;
        }

        public string FontFile { get; private set; }
        public FontFamily FontFamily { get { return mFamily; } }
        public grTextStyleExtra Extra { get; private set; }
        public bool IsSHX { get { return false; } }
        public VdConstCodePage BigShxDrawingCodePage { get; set; }

        /// <summary>The font size (em height) in text units.</summary>
        public float EmHeight { get; private set; }
        public double Ascent { get; private set; }
        public double Descent { get; private set; }
        public double TopLeftOffsetX { get { return 0.0; } }
        public double TopLeftOffsetY { get { return 0.0; } }
        public double SpaceWidth { get; private set; }
        public double SpaceToNextChar { get; private set; }

        private FontStyle FontStyle
        {
            get { return Extra.Bold && mFamily.IsStyleAvailable(FontStyle.Bold) ? FontStyle.Bold : FontStyle.Regular; }
        }

        private double MeasureWidth(string str)
        {
            if (string.IsNullOrEmpty(str)) return 0.0;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(mFamily, EmHeight, FontStyle, GraphicsUnit.Pixel))
            using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                return g.MeasureString(str, font, new PointF(0, 0), format).Width;
            }
        }

        /// <summary>The box of <paramref name="str"/> from the baseline to the top of the text.</summary>
        public Box GetBaseTextBox(string str, grTextStyleExtra extra)
        {
            double top = -TopLeftOffsetY;
            return new Box(new gPoint(TopLeftOffsetX, top - Ascent), new gPoint(TopLeftOffsetX + MeasureWidth(str), top));
        }

        /// <summary>The strokes of a shape font character; none, as shape fonts are not available.</summary>
        public vdArray<gPoints> ShxShapeDesc(char chr, out double advanceX, out double advanceY)
        {
            advanceX = 0.0;
            advanceY = 0.0;
            return null;
        }

        /// <summary>Draws the string with a shape font; returns false as there is none.</summary>
        public bool DrawSHXString(object sender, vdRender render, grTextStyleExtra extra, string str) { return false; }

        /// <summary>Leaves TrueType strings to the render's own text output and returns false.</summary>
        public bool DrawTTFString(object sender, vdRender render, grTextStyleExtra extra, string str) { return false; }

        /// <summary>The Windows code page of a drawing code page value.</summary>
        public static int asWinCodePage(int codepage) { return codepage > 0 ? codepage : 1252; }
    }
}
