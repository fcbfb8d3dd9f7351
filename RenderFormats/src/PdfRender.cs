/*
 * Writes a drawing as a PDF document, emitting PDF operators and objects as its draw overrides are
 * called. Rendering takes two passes: without a stream (scan mode) the overrides only collect
 * images, glyph outlines for embedded Type3 fonts and an alpha flag. With a stream, StartDraw
 * writes the catalog, shared resources, image and font objects from that collected state. Each
 * StartPage writes a page object and diverts drawing into a memory buffer that EndPage stores as
 * that page's content stream. EndDraw appends the info object, xref table and trailer from the
 * byte offsets kept in objdict.
 */
namespace RenderFormats
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using MiviTro.Render;
    using MiviTro.Geometry;
    using MiviTro.Serialize;
    using MiviTro.Generics;

    /// <summary>
    /// Provides a way to render dwg or dxf file to Pdf file format using PdfRender class.
    /// </summary>
    public class PdfRender : RenderFormat
    {
        /// <summary>
        /// Holds one glyph of a font embedded as a Type3 font: its outline figures in descPts, its
        /// ink box in BBox, and ABox, which also takes in the advance point so that ABox.Width
        /// serves as the glyph's width. Each instance gets its own PDF object number from a static
        /// counter, and WriteCharDesriptor writes the glyph procedure under that number.
        /// </summary>
        class CharDesriptor
        {
            /// <summary>
            /// Static counter shared by all instances and all renders. The constructor increments
            /// it before assigning, so the first descriptor gets 4001, and numbers keep rising for
            /// as long as the process runs.
            /// </summary>
            static int sval = 4000;
            int mid;
            static Dictionary<string, MiviTro.DrawElements.grFont> mgrFonts = new Dictionary<string, MiviTro.DrawElements.grFont>();
            public int id
            {
                get { return mid; }
            }
            public CharDesriptor()
            {
                sval++;
                mid = sval;
            }

            private void AppendPointsToPath(vdArray<gPoints> path, gPoints pts)
            {
                gPoint start = pts[0];
                gPoint end = pts.Last();

                foreach (gPoints pt in path)
                {
                    gPoint currentstart = pt[0];
                    gPoint currentend = pt.Last();

                    if (currentend.AreEqual(start, 0.0001))
                    {
                        pt.AddRange(pts);
                        return;
                    }

                    if (currentend.AreEqual(end, 0.0001))
                    {
                        pts.Reverse();
                        pt.AddRange(pts);
                        return;
                    }

                    if (currentstart.AreEqual(start, 0.0001))
                    {                        
                        pt.Reverse();
                        pt.AddRange(pts);
                        return;
                    }

                    if (currentstart.AreEqual(end, 0.0001))
                    {
                        pts.Reverse();
                        pt.Reverse();
                        pt.AddRange(pts);
                        return;
                    }
                }
                path.AddItem(pts);
            }
            public char mchr;
            public vdArray<gPoints> descPts = null;
            /// <summary>
            /// BBox collects only outline points, so it is the ink extent. ABox is built from BBox
            /// plus the advance point, and for SHX shapes also the origin, so its width covers the
            /// whole distance the pen moves.
            /// </summary>
            public Box BBox = new Box(), ABox = new Box();
            MiviTro.Render.grTextStyle mstyle;
            public MiviTro.Render.grTextStyle Style
            {
                get { return mstyle; }
            }
            /// <summary>
            /// Fills the descriptor for one character, sending non-SHX styles to FullPropertiesTTF
            /// and building SHX shapes here. A repeat call for the same character returns at once,
            /// so the outline is built only on the first call. The boxes are only ever added to,
            /// never reset.
            /// </summary>
            public void FillProperties(MiviTro.Render.grTextStyle style, char chr, MiviTro.Render.vdRender render)
            {
                if (!style.IsSHX)
                {
                    this.FullPropertiesTTF(style, chr, render);
                    return;
                }
                if (mchr == chr)
                    return;
                mchr = chr;
                mstyle = style;
                double x = 0.0;
                double y = 0.0;
                // ShxShapeDesc returns the shape as polylines and gives the pen advance in x and
                // y. A null result leaves both boxes empty, so isEmpty stays true and the font
                // writer leaves this character out.
                descPts = style.ShxShapeDesc(chr, out x, out y);
                if (descPts != null)
                {
                    this.ABox.AddPoint(new gPoint());
                    foreach (gPoints var in this.descPts)
                        BBox.AddPoints(var);
                    // A shape with no strokes, such as a space, would leave BBox empty. Adding the
                    // advance point makes the box non-empty, so the character still gets a width
                    // and a glyph procedure.
                    if (this.descPts.Count == 0)
                        this.BBox.AddPoint(new gPoint(x, y));
                    this.ABox.AddBox(this.BBox);
                    this.ABox.AddPoint(new gPoint(x, y));
                }
            }
            /// <summary>
            /// Builds a TrueType glyph by laying the character out with GDI+ at EmHeight, measuring
            /// its advance, flattening the curves into line points and splitting those points into
            /// figures.
            /// </summary>
            void FullPropertiesTTF(MiviTro.Render.grTextStyle style, char chr, MiviTro.Render.vdRender render)
            {
                if (mchr == chr)
                    return;
                mchr = chr;
                mstyle = style;
                double distancetonextx = 0;
                GraphicsPath bs = new GraphicsPath();
                bs.AddString("" + chr, style.FontFamily, style.Extra.Bold ? (int)FontStyle.Bold : (int)FontStyle.Regular, style.EmHeight, new Point(0, 0), new StringFormat());
                byte[] types = null;
                PointF[] pts = null;
                if (bs.PointCount > 0)
                {
                    types = bs.PathTypes;
                    pts = bs.PathPoints;
                    RectangleF tt = bs.GetBounds();
                    PointF ptstart = pts[0];
                    PointF ptend = pts[pts.Length - 1];
                    GraphicsPath bs2 = new GraphicsPath();
                    // The advance is measured by laying the character out twice. In the doubled
                    // path, the point at index pts.Length is the first point of the second copy,
                    // so its X minus the X of the very first point is the distance from one glyph
                    // to the next. If the second copy starts 0.55 units to the right, the advance
                    // is 0.55.
                    bs2.AddString("" + chr + chr, style.FontFamily, style.Extra.Bold ? (int)FontStyle.Bold : (int)FontStyle.Regular, style.EmHeight, new Point(0, 0), new StringFormat());
                    PointF pts1 = bs2.PathPoints[0];
                    PointF pts2 = bs2.PathPoints[pts.Length];

                    distancetonextx = pts2.X  -pts1.X;
                    float max = pts2.Y;
                    float min = pts1.Y;
                    bs2.Dispose();
                    // Flatness is PixelSize divided by the current y scale, times 0.06, with a
                    // floor of 0.25. For a PixelSize of 10 at scale 1 this gives 0.6. When zoomed
                    // in far enough that the value drops to 0.03, the 0.25 floor applies instead.
                    float flatness = (float)(render.PixelSize / render.CurrentMatrix.Properties.Scales.y) * 0.06f;
                    flatness = Math.Max(0.25f, flatness);
                    bs.Flatten(new System.Drawing.Drawing2D.Matrix(), flatness);
                    types = bs.PathTypes;
                    pts = bs.PathPoints;
                }
                this.descPts = new vdArray<gPoints>();
                gPoints cdesc = new gPoints();
                // A character with no outline, such as a space, gets a single point at SpaceWidth
                // and a box from the origin up to SpaceWidth by Ascent. Its ABox is stretched to
                // BBox.Right plus SpaceToNextChar, so its font width is the space plus the gap to
                // the next character.
                if (bs.PointCount == 0)
                {
                    bs.Dispose();
                    distancetonextx=style.SpaceToNextChar;
                    cdesc.Add(new gPoint(style.SpaceWidth, 0));
                    descPts.AddItem(cdesc);
                    BBox.AddPoint(new gPoint());
                    BBox.AddPoint(new gPoint(style.SpaceWidth, style.Ascent));                    
                    ABox.AddBox(BBox);
                    ABox.AddPoint(new gPoint(BBox.Right+distancetonextx, BBox.Top));
                }
                else
                {
                    // Walks the flattened path types. Type 0 stores the figure being gathered and
                    // starts a new one at this point. Any odd type, meaning a line point including
                    // those that carry marker or close flags, extends the current figure. Other
                    // values add no point.
                    for (int i = 0; i != types.Length; i++)
                    {
                        byte ch = types[i];
                        if (ch == 0)
                        {
                            if (cdesc.Count > 0)
                                descPts.AddItem(cdesc);
                            cdesc = new gPoints();
                            cdesc.Add(new gPoint(pts[i].X, pts[i].Y));
                            continue;
                        }
                        if((ch & 1) == 1)
                        {
                            cdesc.Add(new gPoint(pts[i].X, pts[i].Y));
                            continue;
                        }
                        if((ch & 2) == 2) { ch = 3; continue;}
                        if((ch & 3) == 3) {ch =2;continue;}
                        //Complex property. 
                        ch = (byte)2;
                    }
                    bs.Dispose();
                    if(cdesc.Count > 0)
                        descPts.AddItem(cdesc);
                    
                    foreach (gPoints var in this.descPts)
                        this.BBox.AddPoints(var);
                    this.ABox.AddBox(this.BBox);
                    // ABox spans from BBox.Left to the larger of BBox.Right and BBox.Left plus the
                    // advance. A glyph narrower than its advance therefore takes the advance as
                    // its width: ink from 0.1 to 0.5 with an advance of 0.6 gives a width of 0.6.
                    this.ABox.AddPoint(new gPoint(this.BBox.Left + distancetonextx, this.BBox.Top));
                }
            }
            string getFontFile(string fontname)
            {
                string windir = Environment.SystemDirectory + "\\\\..\\\\Fonts\\\\";
                if (Directory.Exists(windir))
                {
                    string[] name = Directory.GetFiles(windir, "*.ttf");
                    if (name == null || name.Length == 0)
                        return null;
                    string[] fnames = new String[name.Length];
                    int idx = 0;
                    foreach (string fn in name)
                    {
                        fnames[idx++] = MiviTro.Fonts.ttf.TTFFamilyName(fn);
                    }
                }
                return null;
            }
            MiviTro.DrawElements.grFont getgrFont(string fontname)
            {
                if (mgrFonts.ContainsKey(fontname))
                    return mgrFonts[fontname];
                string file = getFontFile(fontname);
                MiviTro.DrawElements.grFont newf = null;
                if (file != null)
                    newf = new MiviTro.DrawElements.grFont(file);
                mgrFonts.Add(fontname, newf);
                return newf;
            }
            /// <summary>
            /// True while no point has been added to BBox. Such descriptors get no width, no glyph
            /// procedure and no encoding entry when the fonts are written.
            /// </summary>
            public bool isEmpty
            {
                get
                {
                    return BBox.IsEmpty;
                }
            }
        }
        /// <summary>
        /// Holds one 65535-slot glyph table per font, keyed by the first style seen for each font
        /// file name (see GetShape). The tables are filled in the scan pass and written out as
        /// Type3 fonts by writedefsAndFonts at StartDraw.
        /// </summary>
        Dictionary<grTextStyle, CharDesriptor[]> mShapes = new Dictionary<grTextStyle, CharDesriptor[]>();
        /// <summary>
        /// Images met in the scan pass, each mapped to a resource name (Im0, Im1, and so on) in
        /// order of first use. The same enumeration order numbers the image objects as 200 followed
        /// by 1, 2, and so on.
        /// </summary>
        Dictionary<ImageBind, string> mImages = new Dictionary<ImageBind, string>();
        /// <summary>
        /// Maps each written PDF object number to its byte offset in the output, recorded just
        /// before the object's header line. EndDraw turns this map into the cross-reference table.
        /// </summary>
        Dictionary<int, long> objdict = new Dictionary<int, long>();

        public PdfRender()
        { }
        /// <summary>
        /// Gets dpiY
        /// </summary>
        public override float DpiY
        {
            // PDF user space has 72 units per inch.
            get { return 72; }
        }

        /// <summary>
        /// With no stream attached, the renderer only gathers resources. Every drawing override
        /// checks this flag, and mcanwrite, before writing anything.
        /// </summary>
        public override bool IsScanMode
        {
            get { return mStream == null; }
        }
        string mFullPath = "";
        /// <summary>
        /// Gets or sets a FullPath filename.
        /// </summary>
        public override String PathFileName
        {
            get { return mFullPath; }
            set { mFullPath = value; }
        }
        /// <summary>
        /// mStream is where operators are written. Between pages it is the file writer; during a
        /// page it is the in-memory mTempStream, while mRealStream holds the file writer until
        /// EndPage swaps them back.
        /// </summary>
        StreamWriter mStream, mRealStream, mTempStream = null;
        /// <summary>
        /// Set by StartDraw and cleared by EndDraw, so drawing calls outside a StartDraw/EndDraw
        /// pair write nothing.
        /// </summary>
        bool mcanwrite = false;
        /// <summary>
        /// Raised by any semi-transparent solid polygon in either pass. When it is set before
        /// StartDraw, the shared resources declare the GSA graphics states.
        /// </summary>
        bool mUseAlphaBlending = false;

        /// <summary>
        /// Adds each image only once. The name comes from the count at the time of adding, so the
        /// first image is Im0.
        /// </summary>
        void AddImage(ImageBind bind)
        {
            if (!mImages.ContainsKey(bind))
            {
                string name = "Im" + mImages.Count;
                mImages.Add(bind, name);
            }
        }

        /// <summary>
        /// Clear window with a specific color.
        /// </summary>
        /// <param name="color"> The color that used to clear window. </param>
        /// <param name="applyGradient">Apply gradient background color to the image . If false a uniform brush with color
        /// specified will be used.
        /// </param>
        /// <remarks>
        /// <code language="VB">
        /// Me.MiviTroBaseControl1.SystemPalette.Background = Color.Yellow
        /// </code>
        ///  <code language="CS">
        /// this.miviTroBaseControl1.SystemPalette.Background = Color.Yellow;
        /// </code>
        ///  <code language="C++">
        /// this->miviTroBaseControl1->SystemPalette->Background = ::Color::Yellow;
        /// </code>
        /// </remarks>
        public override void Clear(Color color, bool applyGradient)
        {
            // Fills the page rectangle, from UpperLeft with size Width by Height, in the clear
            // colour as a non-stroking fill. Page coordinates are used directly, not passed
            // through the world matrix.
            base.Clear(color, applyGradient);
            if (IsScanMode || !mcanwrite)
                return;
            mStream.WriteLine(SystemColorToString(color, true));
            mStream.WriteLine(UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " m");
            mStream.WriteLine((UpperLeft.X + Width).ToString() + " " + (UpperLeft.Y).ToString() + " l");
            mStream.WriteLine((UpperLeft.X + Width).ToString() + " " + (UpperLeft.Y + Height).ToString() + " l");
            mStream.WriteLine((UpperLeft.X).ToString() + " " + (UpperLeft.Y + Height).ToString() + " l");
            mStream.WriteLine("h");
            mStream.WriteLine("f");
        }

        static char[] cHexa = new char[] { 'A', 'B', 'C', 'D', 'E', 'F' };
        static int[] iHexaIndices = new int[] { 0, 1, 2, 3, 4, 5 };
        static int[] iHexaNumeric = new int[] { 10, 11, 12, 13, 14, 15 };
        static int asciiDiff = 48;
        static int base10 = 10;
        static byte[] rDigits = new byte[] {0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37,
																0x38, 0x39, 0x41, 0x42, 0x43, 0x44, 0x45, 0x46};
        /// <summary>
        /// clip a line and draw the result
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="p1">first point</param>
        /// <param name="p2">second point</param>
        public override void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2)
        {
            // The points are already pixel coordinates, so they are written as one stroked segment
            // with no transform.
            if (IsScanMode || !mcanwrite)
                return;
            mStream.WriteLine(Serializer.DoubleToString(p1.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p1.y, 
                DoublePrecisionFormat) + " m");
            mStream.WriteLine(Serializer.DoubleToString(p2.x, 
                DoublePrecisionFormat) + " " + Serializer.DoubleToString(p2.y, DoublePrecisionFormat) + " l");
            mStream.WriteLine("S");
        }
        /// <summary>
        /// Converts a positive integer to digits of numbase. It fills a 32-slot array from the end,
        /// turns every slot into a digit (A to F for 10 to 15), then trims leading zeros. For 233
        /// in base 8 the remainders are 1, 5, 3, giving 351. Zero input yields an empty string;
        /// StringOctal only passes bytes above 127.
        /// </summary>
        private static string DecimalToBase(int iDec, int numbase)
        {
            string strBin = "";
            int[] result = new int[32];
            int MaxBits = 32;
            while (iDec > 0)
            {
                int rem = iDec % numbase;
                result.SetValue(rem, --MaxBits);
                iDec = iDec / numbase;
            }
            for (int i = 0; i < result.Length; i++)
                if ((int)result.GetValue(i) >= base10)
                    strBin += cHexa[(int)result.GetValue(i) % base10];
                else
                    strBin += result.GetValue(i);
            return strBin.TrimStart((char)0x30);
        }
        private static int BaseToDecimal(string sBase, int numbase)
        {
            int dec = 0;
            int product = 1;
            string strHexa = "";
            if (numbase > base10)
            {
                for (int i = 0; i < cHexa.Length; i++)
                    strHexa += cHexa.GetValue(i).ToString();
            }
            for (int i = sBase.Length - 1; i >= 0; i--)
            {
                int digit;
                if (sBase[i].ToString().IndexOfAny(cHexa) >= 0)
                    digit = iHexaNumeric[strHexa.IndexOf(sBase[i])];
                else
                    digit = sBase[i] - asciiDiff;
                dec += digit * product;
                product *= numbase;
            }
            return dec;
        }
        private vdArray<string> Ascii85BytesToStringArray(MemoryStream instream, int linelength)
        {
            instream.Seek(0, SeekOrigin.Begin);
            MemoryStream outstream = new MemoryStream();
            ulong pow3 = 16777216;
            ulong pow2 = 65536;
            ulong pow1 = 256;
            ulong tuple = 0;
            ulong base85 = 85;
            int count = 0;
            byte[] inbytes = new byte[4];
            byte[] outbytes = new byte[5];
            do
            {
                tuple = 0;
                count = instream.Read(inbytes, 0, 4);
                if (count == 0)
                    break;
                switch (count)
                {
                    case 1:
                        tuple = inbytes[0];
                        break;
                    case 2:
                        tuple = inbytes[0] * pow1 + inbytes[1];
                        break;
                    case 3:
                        tuple = inbytes[0] * pow2 + inbytes[1] * pow1 + inbytes[2];
                        break;
                    case 4:
                        tuple = inbytes[0] * pow3 + inbytes[1] * pow2 + inbytes[2] * pow1 + inbytes[3];
                        break;
                }
                if (tuple == 0)
                    outstream.WriteByte((byte)'z');
                else
                {
                    outbytes[0] = outbytes[1] = outbytes[2] = outbytes[3] = outbytes[4] = 0;
                    for (int i = count; i >= 0; i--)
                    {
                        if (tuple == 0)
                            break;
                        outbytes[i] = (byte)(tuple % base85 + 33);
                        tuple /= base85;
                    }
                    outstream.Write(outbytes, 0, 5);
                }
            } while (count > 0);
            outstream.WriteByte((byte)'~');
            outstream.WriteByte((byte)'>');
            outstream.Seek(0, SeekOrigin.Begin);
            if (linelength < 2)
                linelength = (int)outstream.Length;
            byte[] line = new byte[linelength];
            vdArray<string> lines = new vdArray<string>();
            int read = 0;
            do
            {
                read = outstream.Read(line, 0, linelength);
                if (read == 0)
                    break;
                lines.AddItem(Encoding.ASCII.GetString(line, 0, read));
            } while (read > 0);
            outstream.Close();
            return lines;
        }
        private vdArray<string> AsciiHEXBytesToStringArray(MemoryStream instream, int linelength)
        {
            instream.Seek(0, SeekOrigin.Begin);
            vdArray<string> lines = new vdArray<string>();
            int b = 0;
            string line;
            do
            {
                line = "";
                while ((b = instream.ReadByte()) != -1 && line.Length < linelength)
                    line += string.Format("{0:x2} ", b);
                if (b == -1)
                    line += ">";
                lines.AddItem(line);
            } while (b != -1);
            return lines;
        }
        /// <summary>
        /// draw an image to location (0,0) to (with, height) Width is the width and Height the height of the image.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="cImage">the image</param>
        /// <param name="cWidth">the width of the image</param>
        /// <param name="cHeight">the height of the image</param>
        public override void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight)
        {
            // In the scan pass the image is only registered, so that writeImageDefs can emit it.
            // In the write pass, an image never registered has no name and is skipped.
            if (cImage == null || !cImage.IsValid())
                return;
            if (IsScanMode || !mcanwrite)
            {
                AddImage(cImage);
            }
            else
            {
                string oid = getImageName(cImage);
                if (oid == null)
                    return;
                // Maps the image's unit square to cWidth by cHeight, shifted by -cHeight, and then
                // through World2Pixelmatrix. A degenerate matrix makes Matrix2dString return null,
                // and nothing is drawn.
                MiviTro.Geometry.Matrix mm = new MiviTro.Geometry.Matrix();
                mm.ScaleMatrix(cWidth, cHeight, 1.0);
                mm.TranslateMatrix(0, -cHeight);

                mm.Multiply(World2Pixelmatrix);
                string mmat = Matrix2dString(mm, true, 1.0, DoublePrecisionFormat8);
                if (mmat == null)
                    return;
                // q and Q confine the cm change to this one image placement.
                mStream.WriteLine("q ");
                mStream.WriteLine(mmat + " cm");
                mStream.WriteLine("/" + oid + " Do");
                mStream.WriteLine("Q");
            }
        }
        /// <summary>
        /// Draw an Image along the perimeter of a polygon.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="cImage">the image</param>
        /// <param name="angle">the angle</param>
        /// <param name="scale">Gets or sets the scale factor</param>
        /// <param name="inpoints">Lis of points</param>
        public override void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints)
        {
            if (cImage == null || !cImage.IsValid())
                return;
            if (IsScanMode || !mcanwrite)
            {
               AddImage(cImage);
            }
            else
            {
                double cWidth = scale * cImage.Width;
                double cHeight = scale * cImage.Height;

                // Clips to the polygon first, so the tiles below can overrun its edges. The
                // matching PopClipPerigram comes after the last tile.
                PushClipPerigram(CurrentMatrix, inpoints, MiviTro.Geometry.GpcWrapper.ClippingOperation.AND);

                Box box = inpoints.GetBox();
                double imgx = cWidth;
                double imgy = cHeight;
                // For a rotated fill, the half-extent is half the box diagonal in both directions,
                // which covers the box at any angle. An angle of zero uses half the box width and
                // half its height instead.
                double ww = gPoint.Distance2D(box.Min, box.Max) / 2.0;
                double wh = ww;

                if (Globals.AreEqual(angle, 0))
                {
                    ww = box.Width / 2.0;
                    wh = box.Height / 2.0;
                }
                // start is the corner of the tiled area: the box midpoint moved back ww along the
                // angle, then wh along the direction a quarter turn from it.
                gPoint start = gPoint.Polar(gPoint.Polar(box.MidPoint, angle, -ww), angle + 1.5707963267948, -wh);
                MiviTro.Geometry.Matrix mm = new MiviTro.Geometry.Matrix();
                mm.RotateZMatrix(angle);
                mm.TranslateMatrix(start);
                PushMatrix(mm);
                // Tiles begin one image before the area and continue until one image past it, so
                // partial tiles cover the edges. For ww = 50 and a tile width of 20, j runs -20,
                // 0, 20 … 100, giving seven columns. Each tile pushes its own translation on top
                // of the rotation.
                for (double j = -imgx; j < ww * 2.0 + imgx; j += imgx)
                {
                    for (double i = -imgy; i < wh * 2.0 + imgy; i += imgy)
                    {
                        mm.IdentityMatrix();
                        mm.TranslateMatrix(new gPoint(j, i));
                        PushMatrix(mm);
                        DrawImage(sender, cImage, cWidth, cHeight);
                        PopMatrix();
                    }
                }

                PopMatrix();
                PopClipPerigram();
            }
        }

        /// <summary>
        /// Draw a line. sp start point ep end point
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="sp">start point</param>
        /// <param name="ep">end point</param>
        public override void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            if (IsScanMode || !mcanwrite)
                return;
            // Non-solid line types hand the line to the line type, which draws it in pieces
            // through this renderer. Selected entities skip this and draw solid, taking the dash
            // that PenStyleChanged set.
            if (!PenStyle.LineType.IsDrawSolid(this) && (this.highLightFilter != HighLightFilter.Selected))
            {
                PenStyle.LineType.DrawLine(sender, this, sp, ep);
                return;
            }
            gPoints lp = new gPoints();
            lp.Add(sp);
            lp.Add(ep);
            DrawPLine(sender, lp);
        }
        /// <summary>
        /// Draw a list of points as 2d polyline (no width).
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="points">the list of points</param>
        public override void DrawPLine(object sender, gPoints points)
        {
            if (IsScanMode || !mcanwrite)
                return;
            if (!PenStyle.LineType.IsDrawSolid(this) && (this.highLightFilter != HighLightFilter.Selected))
            {
                PenStyle.LineType.DrawPLine(sender, this, points);
                return;
            }

            // The points are transformed to pixel coordinates in the list lp. The first becomes a
            // move (m) and the rest become lines (l).
            gPoints lp = new gPoints();
            lp.AddRange(points);
            World2Pixelmatrix.Transform(lp);
            bool isfirst = true;
            foreach (gPoint p in lp)
            {
                mStream.WriteLine(Serializer.DoubleToString(p.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p.y, DoublePrecisionFormat) + (isfirst ? " m" : " l"));
                isfirst = false;
            }
            // Closure is tested on the input list: s closes the path and then strokes it, while S
            // strokes it open.
            if (points.IsClosed())
                mStream.WriteLine("s");
            else
                mStream.WriteLine("S");
        }
        /// <summary>
        /// Draw a proper list of 3D points.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="inpoints">the list of points</param>
        /// <param name="ptype">the type of the polygon</param>
        public override void DrawSolidPolygon(object sender, gPoints inpoints, PolygonType ptype)
        {
            // The alpha flag is set before the scan-mode check, so the scan pass already knows to
            // emit the GSA graphics states at StartDraw.
            if (PenStyle.AlphaBlending < 255)
                mUseAlphaBlending = true;
            if (IsScanMode || !mcanwrite)
                return;
            gPoints  points = World2Pixelmatrix.Transform(inpoints, ptype == PolygonType.Polyfillet);

            mStream.WriteLine(SystemColorToString(SystemPenColor, true));

            bool f = true;
            mStream.WriteLine("q");
            if (PenStyle.AlphaBlending < 255)
            {
                // Alpha is rounded down to a multiple of 16 to pick one of the sixteen GSA states
                // in the resources. An AlphaBlending of 200 gives 12.5, truncated to 12, so
                // /GSA192 is used. q and Q limit the state to this polygon.
                string alphstr = "/GSA" + ((int)(PenStyle.AlphaBlending / 16.0) * 16).ToString() + " gs";
                mStream.WriteLine(alphstr);
            }
            foreach (gPoint p in points)
            {
                mStream.WriteLine(Serializer.DoubleToString(p.x, DoublePrecisionFormat) + " " + Serializer.DoubleToString(p.y, DoublePrecisionFormat) + (f ? " m" : " l"));
                f = false;
            }
            mStream.WriteLine("h");

            mStream.WriteLine("f");
            mStream.WriteLine("Q");
        }

        /// <summary>
        /// Registers, in the scan pass, the glyphs a Type3 font will need for str. Non-SHX styles
        /// whose font name starts with Arial, Courier or Times are skipped, because they are drawn
        /// with the built-in Type1 fonts.
        /// </summary>
        void Addshape(grTextStyle style, string str) 
        {
            if (!style.IsSHX && IsStyleStandardFont(style))
                return;
            // GetShape may return another style with the same font file name, so equivalent styles
            // share one glyph table.
            grTextStyle desc = this.GetShape(style);
            CharDesriptor[] var = this.mShapes[desc];
            string str2 = str;
            str2 = "";
            // The text is converted to bytes in the style's code page, and each byte becomes a
            // char of the same value. Glyph slots therefore stay below 256 and match the byte
            // codes that StringOctal later writes.
            byte[] bytes = Encoding.GetEncoding(grTextStyle.asWinCodePage(style.BigShxDrawingCodePage.GetHashCode())).GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
                str2 += new string((char)bytes[i], 1);
            char[] cap = str2.ToCharArray();
            foreach (char index in cap)
            {
                if (var[index] == null)
                    var[index] = new CharDesriptor();
                var[index].FillProperties(style, index, this);
            }
        }

        /// <summary>
        /// Draw a text using a style.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="style">the style</param>
        /// <param name="extra">the extra</param>
        /// <param name="str">the string</param>
        /// <param name="textBox">a custom boundary box if not null else a estimated boundary box of the text will be used</param>
        public override void DrawString(object sender, MiviTro.Render.grTextStyle style, grTextStyleExtra extra, string str, Box textBox)
        {
            MiviTro.Render.grTextStyleExtra ex = extra;
            if (ex == null)
                ex = style.Extra;
            bool drawoutline = ex.DrawOutline || this.DrawOutlineText;
            // In the scan pass only glyphs for Type3 fonts are collected; outline text is drawn as
            // paths and needs no font.
            if (IsScanMode || !mcanwrite)
            {
                if(!drawoutline)
                    Addshape(style, str);
                return;
            }
            // Decorations are drawn in text space before the text. Underline sits at -(1.2 Ascent
            // + TopLeftOffsetY), overline at 0.2 Ascent - TopLeftOffsetY, and strike-out through
            // the middle of the box. With Ascent 10 and offset 0, that puts the underline at y =
            // -12 and the overline at y = 2.
            Box box = new Box((textBox != null ? textBox : style.GetBaseTextBox(str, ex)));
            if (ex.IsUnderLine)
                DrawLine(this, new gPoint(box.Left, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, -style.Ascent * 0.2 - style.Ascent - style.TopLeftOffsetY));
            if (ex.IsStrikeOut)
                DrawLine(this, new gPoint(box.Left, (box.Top + box.Bottom) / 2), new gPoint(box.Right, (box.Top + box.Bottom) / 2));
            if (ex.IsOverLine)
                DrawLine(this, new gPoint(box.Left, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY), new gPoint(box.Right, style.Ascent * 1.2 - style.Ascent - style.TopLeftOffsetY));

            MiviTro.Geometry.Matrix mm = new MiviTro.Geometry.Matrix();

            string mmat = null;
            if (drawoutline)
            {
                // Outline text is first offered to the style's own SHX and TTF string drawing.
                // When either reports that it drew the string, nothing more is written.
                if (style.DrawSHXString(sender, this, extra, str) || style.DrawTTFString(sender, this, extra, str))
                    return;
                // Otherwise the string is laid out with GDI+ at EmHeight and written as one filled
                // path under the world-to-pixel matrix. Flatness here is PixelSize over the y
                // scale times 72 × 0.025 / 25.4, with the same 0.25 floor used for glyphs.
                mm.Multiply(World2Pixelmatrix);
                mmat = Matrix2dString(mm, false, 1.0, DoublePrecisionFormat8);
                if (mmat == null)
                    return;

                mStream.WriteLine(SystemColorToString(SystemPenColor, true));
                GraphicsPath gs = new GraphicsPath();
                gs.AddString(str, style.FontFamily, ex.Bold ? (int)FontStyle.Bold : (int)FontStyle.Regular, style.EmHeight, new Point(0, 0), new StringFormat());
                float flatness = (float)(PixelSize / this.CurrentMatrix.Properties.Scales.y) * DpiY * 0.025F/25.4F ;
                flatness = Math.Max(0.25f, flatness);
                gs.Flatten(new System.Drawing.Drawing2D.Matrix(), flatness);
                byte[] types = null;
                PointF[] pts = null;
                if (gs.PointCount == 0)
                {
                    gs.Dispose();
                    return;
                }

                mStream.WriteLine("q");
                mStream.WriteLine(mmat + " cm");
                types = gs.PathTypes;
                pts = gs.PathPoints;
                // Uses the same walk over path types as FullPropertiesTTF, but writes each point
                // straight out: type 0 moves, odd types draw lines. The whole path is closed and
                // filled once at the end.
                for (int i = 0; i < types.Length; i++)
                {
                    byte ch = types[i];
                    if (ch == 0)
                    {
                        mStream.WriteLine(Serializer.DoubleToString((double)pts[i].X, DoublePrecisionFormat) + " " +
                            Serializer.DoubleToString((double)pts[i].Y, DoublePrecisionFormat) + " m");
                        continue;
                    }
                    if ((ch & 1) == 1)
                    {                        
                        mStream.WriteLine(Serializer.DoubleToString((double)pts[i].X, DoublePrecisionFormat) + " " +
                            Serializer.DoubleToString((double)pts[i].Y, DoublePrecisionFormat) + " l");
                        continue;
                    }
                    if ((ch & 2) == 2) { ch = 3; continue; }
                    if ((ch & 3) == 3) { ch = 2; continue; }
                    //Complex property. 
                    ch = (byte)2;
                }
                gs.Dispose();
                mStream.WriteLine("h");
                mStream.WriteLine("f");
                mStream.WriteLine("Q");
            }
            else
            {
                // Standard fonts use the built-in Type1 fonts at size 1, so Tm carries the
                // EmHeight scale. It also carries the shift that places the baseline Ascent below
                // the top-left offset.
                if (IsStyleStandardFont(style))
                {
                    mm.TranslateMatrix(style.TopLeftOffsetX, -(style.TopLeftOffsetY + style.Ascent));
                    mm.Multiply(World2Pixelmatrix);
                    mmat = Matrix2dString(mm, true, style.EmHeight, DoublePrecisionFormat8);
                }
                else
                {
                    // Embedded TrueType glyphs were built at EmHeight in GDI+ layout, where y
                    // grows downwards. Only the world-to-pixel matrix is used, with reverse false,
                    // so the y axis runs opposite to the SHX case.
                    if (!style.IsSHX)
                    {
                        mm.Multiply(World2Pixelmatrix);
                        mmat = Matrix2dString(mm, false, 1.0, DoublePrecisionFormat8);
                        if (mmat == null)
                            return;

                    }
                    else
                    {
                        // SHX text is moved down by half the descent and keeps its y direction.
                        mm.TranslateMatrix(0.0, -style.Descent/2);
                        mm.Multiply(World2Pixelmatrix);
                        mmat = Matrix2dString(mm, true, 1.0, DoublePrecisionFormat8);
                    }
                }
                if (mmat == null)
                    return;
                // The name must match a key in the /Font resource dictionary written at StartDraw.
                // That is one of the six built-in names, or the font file name under which the
                // Type3 font was declared; Arial is the fallback.
                string fontName = GetFontName(style,ex);
                if (fontName == null)
                    fontName = "Arial";
                mStream.WriteLine("q");
                mStream.WriteLine(SystemColorToString(SystemPenColor, true));
                mStream.WriteLine("BT");
                mStream.WriteLine("/" + fontName + " 1.0 Tf");
                mStream.WriteLine(mmat + " Tm");
                mStream.WriteLine("0 0 Td");
                // Backslash is escaped first, so the escapes added for parentheses are not
                // doubled. StringOctal then writes bytes above 127 as octal escapes, so byte 233
                // becomes \351.
                string lstring = str.Replace("\\", "\\\\").Replace(")", "\\)").Replace("(", "\\(");
                mStream.WriteLine("(" + StringOctal(lstring, style) + ") Tj");
                mStream.WriteLine("ET");
                mStream.WriteLine("Q");
            }
        }


        /// <summary>
        /// Finishes the document. It pops the matrix pushed in StartDraw, then in write mode
        /// appends the info object, the cross-reference table and the trailer, and turns writing
        /// off.
        /// </summary>
        public override void EndDraw()
        {
            PopMatrix();
            base.EndDraw();
            mCurrentPage = -1;

            if (!IsScanMode)
            {
                // The info object takes the number after the highest one already written, so it
                // cannot collide with the scattered numbers used for pages, images, fonts and
                // glyphs.
                int start = 0;
                foreach (KeyValuePair<int, long> var in this.objdict)
                    start = Math.Max(var.Key, start);
                start++;
                objdict.Add(start, mStream.BaseStream.Position);
                mStream.WriteLine("" + start + " 0 obj");
                DateTime ct = DateTime.Now;
                TimeSpan loct = TimeZoneInfo.Local.GetUtcOffset(ct);
                TimeSpan res = loct.Duration();
                // Builds the PDF date form YYYYMMDDHHmmSS followed by the signed UTC offset
                // written as HH'mm'. A local offset of minus 5 hours 30 gives -05'30'.
                string strDateTime = ct.ToString("yyyyMMddHHmmss") + ((loct >= TimeSpan.Zero) ? "+" : "-") + res.Hours.ToString("00") + "'" +
                    res.Minutes.ToString("00") + "'";
                mStream.WriteLine("<<");
                mStream.WriteLine("/CreationDate(D:" + strDateTime + ")");
                mStream.WriteLine("/ModDate(D:" + strDateTime + ")");
                mStream.WriteLine("/Producer(MiviTro Developer Framework 6.1.6016.0 -- www.fenberel.com)");
                mStream.WriteLine("/Title(" + Title + ")");
                mStream.WriteLine("/Subject(" + Subject + ")");
                mStream.WriteLine("/Author(" + Author + ")");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                long data = mStream.BaseStream.Position;
                // The table has one entry for every number from 0 to start. Numbers found in
                // objdict are written as a ten-digit zero-padded offset with generation 0. Entry 0
                // and every gap are written as free with generation 65535.
                mStream.WriteLine("xref");
                mStream.WriteLine("0 " + (start + 1).ToString());
                mStream.WriteLine("0000000000 65535 f");
                for (int i = 1; i <= start; i++)
                {
                    if (objdict.ContainsKey(i))
                    {
                        long off = objdict[i];
                        mStream.WriteLine(off.ToString().PadLeft(10, '0') + " 00000" + " n");
                    }
                    else
                    {
                        mStream.WriteLine("0000000000 65535 f");
                    }
                }
                // The trailer points at the catalog (object 1) and the info object. startxref
                // gives the byte offset where the xref keyword was written.
                mStream.WriteLine("trailer");
                mStream.WriteLine("<< /Size " + (start + 1).ToString());
                mStream.WriteLine("/Root 1 0 R");
                mStream.WriteLine("/Info " + start.ToString() + " 0 R");
                mStream.WriteLine(">>");
                mStream.WriteLine("startxref");
                mStream.WriteLine(data.ToString());
                mStream.WriteLine("%%EOF");
                // Clearing objdict and mcanwrite leaves the renderer ready for another StartDraw.
                objdict.Clear();
                mcanwrite = false;
            }
        }


        /// <summary>
        /// Closes the page opened by StartPage. It pops that page's matrix, compresses the page
        /// buffer, restores the file writer, and writes the buffer as the page's content object.
        /// </summary>
        public override void EndPage()
        {
            PopMatrix();
            base.EndPage();
            if (IsScanMode)
                return;
            long datasize = 0;
            byte[] data = null;
            // PDFCompressStream gets the whole page buffer. A null result means the raw bytes are
            // copied instead and the Filter entry is left out; Length matches whichever is
            // written.
            data =  MiviTro.Serialize.zipUtil.PDFCompressStream((MemoryStream)mTempStream.BaseStream);

            if (data != null)
                datasize = data.Length;
            else
                datasize = mTempStream.BaseStream.Length;

            // From here on mStream is the file writer again, so the content object goes into the
            // document rather than into the page buffer.
            mStream = mRealStream;
            mRealStream = null;
            //writing the commands as an internal file for this page
            int id = 7 + NumPages + CurrentPage;
            // The number must equal the /Contents number StartPage wrote into the page object.
            // Content objects follow the NumPages page objects that start at 7.
            objdict.Add(id, mStream.BaseStream.Position);

            mStream.WriteLine(id + " 0 obj");
            mStream.WriteLine("<</Type /ObjStm ");
            mStream.WriteLine("/Length " + datasize);
            if (data != null)
                mStream.WriteLine("/Filter /FlateDecode");
            mStream.WriteLine(">>");
            mStream.WriteLine("stream");

            try
            {
                if (data != null)
                {
                    mStream.BaseStream.Write(data, 0, data.Length);
                    mStream.WriteLine("");
                }
                else
                {
                    mTempStream.BaseStream.Seek(0, SeekOrigin.Begin);
                    while (true)
                    {
                        int c = mTempStream.BaseStream.ReadByte();
                        if (c == -1)
                            break;
                        mStream.BaseStream.WriteByte((byte)c);
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures are wrapped in a new exception. The finally block still closes
                // the page buffer and ends the stream object.
                throw new Exception("Error saving pdf", ex);
            }
            finally
            {
                if (mTempStream != null)
                {
                    mTempStream.Close();
                    mTempStream = null;
                }
                mStream.WriteLine("endstream");
                mStream.WriteLine("endobj");
            }
        }
        /// <summary>
        /// Gives the name used for a font in PDF: the family name for non-SHX styles, or the file
        /// name without folder or extension for SHX styles. Spaces become underscores so the result
        /// can be written as a PDF name; Times New Roman becomes Times_New_Roman.
        /// </summary>
        String getFontFileName(MiviTro.Render.grTextStyle style)
        {
            string fontfile = style.FontFile;
            if (!style.IsSHX)
                fontfile = style.FontFamily.Name;
            else
                if (fontfile != null && fontfile != "")
                    fontfile = Path.GetFileNameWithoutExtension(fontfile);
            return fontfile.Replace(' ', '_');
        }
        /// <summary>
        /// SHX and non-standard fonts use the Type3 font declared under their file name. Standard
        /// fonts map by prefix to the six built-in names declared in writedefsAndFonts, picking the
        /// bold variant from the extra's Bold flag.
        /// </summary>
        string GetFontName(MiviTro.Render.grTextStyle style, MiviTro.Render.grTextStyleExtra extra)
        {
            string fontname = getFontFileName(style);
            if (style.IsSHX || !IsStyleStandardFont(style))
            {
                return fontname;
            }
            if (fontname.StartsWith("Arial", StringComparison.InvariantCultureIgnoreCase))
            {
                if (extra.Bold)
                    return "Arial_Bold";
                return "Arial";
            }
            if (fontname.StartsWith("Courier", StringComparison.InvariantCultureIgnoreCase))
            {
                if (extra.Bold)
                    return "Courier_Bold";
                return "Courier";
            }
            if (fontname.StartsWith("Times", StringComparison.InvariantCultureIgnoreCase))
            {
                if (extra.Bold)
                    return "Times_Bold";
                return "Times";
            }
            return null;
        }
        /// <summary>
        /// Null means the image was never seen in the scan pass.
        /// </summary>
        String getImageName(ImageBind bind)
        {
            if (!mImages.ContainsKey(bind))
                return null;
            return mImages[bind];
        }
        /// <summary>
        /// Returns the key whose glyph table serves style. That is the style itself if it is
        /// already a key; otherwise the first key with the same font file name, ignoring case;
        /// otherwise style, after adding a new empty 65535-slot table for it.
        /// </summary>
        MiviTro.Render.grTextStyle GetShape(MiviTro.Render.grTextStyle style)
        {
            if (!mShapes.ContainsKey(style))
            {
                foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
                {
                    if (string.Compare(getFontFileName(var.Key), getFontFileName(style), true) == 0)
                        return (var.Key);
                }
                mShapes.Add(style, new CharDesriptor[65535]);
            }
            return (style);
        }
        /// <summary>
        /// A null stream selects scan mode and clears the glyph tables, so the next scan pass
        /// starts afresh. Any other stream gets an ASCII writer.
        /// </summary>
        public override void InitializeStream(Stream stream)
        {
            mStream = null;
            if (stream == null)
            {
                mShapes.Clear();
                return;
            }
            // AutoFlush keeps BaseStream.Position equal to the bytes written, which every offset
            // stored in objdict depends on. It also keeps raw byte writes to BaseStream in order
            // with the text lines.
            mStream = new StreamWriter(stream, Encoding.ASCII, 4096);
            mStream.AutoFlush = true;
        }
        /// <summary>
        /// Tests the font file name for an Arial, Courier or Times prefix, ignoring case, so any
        /// name that begins with those letters counts, such as Times_New_Roman.
        /// </summary>
        bool IsStyleStandardFont(MiviTro.Render.grTextStyle style)
        {
            string fontfile = getFontFileName(style);
            return (fontfile.StartsWith("Arial", StringComparison.InvariantCultureIgnoreCase) ||
                    fontfile.StartsWith("Courier", StringComparison.InvariantCultureIgnoreCase) ||
                    fontfile.StartsWith("Times", StringComparison.InvariantCultureIgnoreCase));
        }
        /// <summary>
        /// Turns mat into the six PDF matrix numbers a b c d e f. The translation is the image of
        /// (0,1); the x axis is the image of (1,1) minus that; the y axis is the image of (0,0)
        /// minus it, negated when reverse_vy is set. multiplay scales only the four axis numbers.
        /// For the identity, the result is 1 0 0 -1 0 1, or 1 0 0 1 0 1 with reverse_vy. Null means
        /// an axis has zero length.
        /// </summary>
        string Matrix2dString(MiviTro.Geometry.Matrix mat, bool reverse_vy, double multiplay, string format)
        { 
          //  Transformation defined in PDF: https://www.adobe.com/content/dam/Adobe/en/devnet/pdf/pdfs/PDF32000_2008.pdf, page 229
         //   [a b 0; c d 0; e f 1]  .First this is how is forma in mivitro
         //ax+cy+e    bx + dy +f 
            //transformation in afine cordinates in a point
            // p.x = p.x * a + p.y * c + e;
           // p.y = p.x * b + p.y * d + f;
            //So in order to be compatibel with pdf transformation 
            //  [ax + cy+ e]             [a c e]
            //  [bx + dy+ f] = A * B===> [b d f]
            //  Thats why we my convert the vector into the matrix to Pdf transformation matrix
            gPoint oo = mat.Transform(new gPoint(0, 1));
            gPoint oo2 = mat.Transform(new gPoint(0, 0));
            gPoint x = mat.Transform(new gPoint(1, 1)) - oo;
            gPoint y;
            y = reverse_vy ? oo - oo2 : oo2 - oo;
            if ((Globals.AreEqual(x.x, 0.0, 0.000001) && Globals.AreEqual(x.y, 0.0, 0.000001)) || (Globals.AreEqual(y.x, 0.0, 0.000001) && Globals.AreEqual(y.y, 0.0, 0.000001)))
                return null;
            double[] arr;
            arr = new double[] { x.x, x.y, y.x, y.y, oo.x, oo.y };

            if (arr == null)
                return null;
            return (Serializer.DoubleToString(multiplay*arr[0],format) +" "+ Serializer.DoubleToString(multiplay*arr[1],format)+
                " "+Serializer.DoubleToString(multiplay*arr[2],format) +" "+Serializer.DoubleToString(multiplay*arr[3],format)+" "
                +Serializer.DoubleToString(arr[4],format) +" "+ Serializer.DoubleToString(arr[5],format));
        }

        /// <summary>
        /// Do clipping on the current view.This pseudocode is called when the clipping region is changed..
        /// </summary>
        /// <param name="ispop">if true then the previous clipping is restored</param>
        public override void OnUpdateClipping(bool ispop)
        {
            // Each clip change replaces the last one. A pending q from an earlier clip is closed
            // with Q before a new q, because in PDF a clip can only be widened by restoring the
            // graphics state.
            if (IsScanMode || !mcanwrite)
                return;
            if (!ispop)
            {
                if (needrestore)
                    mStream.WriteLine("Q");
                mStream.WriteLine("q");
                needrestore = true;
                vdArray<gPoints> reg = ClippingRegion.GetPolygons();
                if (reg != null)
                {
                    bool allwrote = false;
                    foreach (gPoints pps in reg)
                    {
                        // Polygons are mapped to pixels with the view matrix, and their
                        // coordinates are written rounded to whole units. Polygons of near-zero
                        // area are left out.
                        gPoints pp = View2PixelMatrix.Transform(pps, false);
                        pp.RemoveEqualPoints();
                        double area = pp.Area();

                        if (!Globals.AreEqual(area, 0.0, Globals.DefaultAreaEquality))
                        {
                            // Positive-area polygons are reversed so that all clip outlines share
                            // one winding. Under the nonzero rule of W they then add together
                            // instead of cancelling.
                            if (area > 0)
                                pp.Reverse();
                            pp.makeClosed();
                            allwrote = true;
                            bool first = true;
                            foreach (gPoint p in pp)
                            {
                                mStream.WriteLine(Serializer.DoubleToString(p.x, "0") + " " + Serializer.DoubleToString(p.y, "0") + (first ? " m" : " l"));
                                first = false;
                            }
                        }
                    }
                    // W n installs the clip without painting. If every polygon was skipped, no
                    // clip is set and only the q remains.
                    if (allwrote)
                        mStream.WriteLine("W n");
                }
            }
            else
            {
                // Popping restores the state saved by the last q, and clearing needrestore
                // prevents a second Q.
                if (needrestore)
                    mStream.WriteLine("Q");
                needrestore = false;
            }
        }

        /// <summary>
        /// Writes stroke colour, width and dash only when the colour or pixel width differs from
        /// the previous pen. Selected entities get a dash of 3 units on and 3 off; all others are
        /// drawn solid.
        /// </summary>
        public override void PenStyleChanged(MiviTro.Render.vdGdiPenStyle previousPen)
        {
            base.PenStyleChanged(previousPen);
            if (IsScanMode || !mcanwrite)
                return;
            double width = PenStyle.GetPixelWidth(this);
            if (previousPen != null)
            {
                double prwidth = previousPen.GetPixelWidth(this);
                if (previousPen.color.Equals(PenStyle.color) && width == prwidth)
                    return;
            }
            mStream.WriteLine(SystemColorToString(SystemPenColor, false));
            mStream.WriteLine(Serializer.DoubleToString(width, DoublePrecisionFormat) + " w");
            if (this.highLightFilter == HighLightFilter.Selected)
                mStream.WriteLine("[3] 0 d");
            else
                mStream.WriteLine("[] 0 d");
        }
        /// <summary>
        /// Starts the document in write mode. It writes the header, the catalog (1) and outlines
        /// (2), then the shared resource, image and font objects, then the page tree (3), which
        /// lists objects 7 to 6 + NumPages as kids. Everything shared is written before the first
        /// page, so NumPages and the scan-pass collections must already be final.
        /// </summary>
        public override void StartDraw(bool updateproperties)
        {
            base.StartDraw(updateproperties);
            // mCurrentPage starts at -1, so the first StartPage raises it to 0.
            mCurrentPage = -1;
            PushMatrix(new MiviTro.Geometry.Matrix());
            
            if (!IsScanMode)
            {
                // objdict is reset so that offsets from an earlier document do not end up in this
                // xref.
                objdict.Clear();
                mcanwrite = true;
                mStream.WriteLine("%PDF-1.4");
                objdict.Add(1, mStream.BaseStream.Position);
                mStream.WriteLine("1 0 obj");
                mStream.WriteLine("<< /Type /Catalog");
                mStream.WriteLine("/Outlines 2 0 R");
                mStream.WriteLine("/Pages 3 0 R");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                objdict.Add(2, mStream.BaseStream.Position);
                mStream.WriteLine("2 0 obj");
                mStream.WriteLine("<< /Type /Outlines");
                mStream.WriteLine("/Count 0");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                writedefsAndFonts();
                objdict.Add(3, mStream.BaseStream.Position);
                mStream.WriteLine("3 0 obj");
                mStream.WriteLine("<< /Type /Pages");
                mStream.WriteLine("/Kids [");
                for (int i = 0; i < NumPages; i++)
                    mStream.WriteLine((7 + i).ToString() + " 0 R");
                mStream.WriteLine("]");
                mStream.WriteLine("/Count " + NumPages.ToString());
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
            }
        }
        /// <summary>
        /// Sixteen opacity levels. Entry ii becomes the graphics state /GSA followed by ii × 16,
        /// which DrawSolidPolygon selects by rounding alpha down to a multiple of 16.
        /// </summary>
        private double[] transparentValues = new double[] {0.0000, 0.06274, 0.1255, 0.1882, 0.2510, 
            0.3137, 0.3765, 0.4392, 0.5020, 0.5647, 0.6274, 0.6902, 0.7529, 0.8157, 0.8784, 0.9412};

        /// <summary>
        /// Writes the resource dictionary (object 6) shared by every page, followed by the objects
        /// it refers to. The reference loops and the object loops walk mImages and mShapes in the
        /// same order with the same running index, so a reference such as 1400 or 2001 lands on the
        /// matching object.
        /// </summary>
        private void writedefsAndFonts()
        {
            writeImageDefs();
            int i = 0;
            objdict.Add(6, mStream.BaseStream.Position);
            mStream.WriteLine("6 0 obj");
            mStream.WriteLine("<< /ProcSet [/PDF /ImageC ]");
            mStream.WriteLine("/XObject << ");
            i = 1;

            foreach (KeyValuePair<ImageBind, string> var in mImages)
            {
                mStream.WriteLine("/" + var.Value + " " + "200" + i + " 0 R ");
                i++;
            }
            mStream.WriteLine (">> "); 
            mStream.WriteLine("/ExtGState << ");
            if (mUseAlphaBlending) {
                for (int ii = 0; ii < transparentValues.Length; ii++)
                {
                    string[] xx = new string[] {"/GSA"
                         ,(ii*16).ToString(), " <</Type /ExtGState /CA ",Serializer.DoubleToString(transparentValues[ii],DoublePrecisionFormat4)," /ca ", 
                            Serializer.DoubleToString(transparentValues[ii],DoublePrecisionFormat4),
                            " >>"
                     };
                    string gs1 = string.Concat(xx);
                    mStream.WriteLine(gs1);
                }
            }
            mStream.WriteLine (">>");
            mStream.WriteLine ("/Font <<  ");
            // The six built-in Type1 fonts are always declared, under exactly the names
            // GetFontName returns, whether or not any text uses them.
            mStream.WriteLine("/Arial <</Name /Arial    /BaseFont /Helvetica /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Courier <</Name /Courier  /BaseFont /Courier   /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Times <</Name /Times    /BaseFont /Times-Roman     /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Arial_Bold <</Name /Arial_Bold    /BaseFont /Helvetica-Bold /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Courier_Bold <</Name /Courier_Bold  /BaseFont /Courier-Bold   /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            mStream.WriteLine("/Times_Bold <</Name /Times_Bold    /BaseFont /Times-Bold     /Type /Font /Subtype /Type1 /Encoding /WinAnsiEncoding >> ");
            i = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
            {
                // Each glyph table is declared as a Type3 font under its font file name, pointing
                // at object 140 followed by the table's index.
                mStream.WriteLine ("/" + getFontFileName(var.Key) + " 140" + i + " 0 R");
                i++;
            }
            mStream.WriteLine (" >>"); 
            mStream.WriteLine(">>"); 
            mStream.WriteLine("endobj"); 

            // fontscale is 1, so glyph coordinates are written in their own units and the
            // FontMatrix is the identity in x and y.
            double fontscale = 1.0;
            i = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
            {
                objdict.Add(int.Parse("140" + i), mStream.BaseStream.Position);
                mStream.WriteLine("140" + i + " 0 obj");
                mStream.WriteLine("<< /Type /Font");
                mStream.WriteLine("/Subtype /Type3");
                mStream.WriteLine("/CharProcs 150" + i + " 0 R");
                mStream.WriteLine("/Encoding 160" + i + " 0 R");
                string str ="";
                int first = 0,last=0;
                Box b = new Box ();
                // FirstChar is the code of the first filled slot and LastChar the index of the
                // last. Widths gets one entry per code between them, with 0 where there is no
                // drawable glyph. With glyphs only at 65 and 67, Widths has three entries and the
                // middle one is 0.
                for (int idx = 0; idx < var.Value.Length; idx++)
                {
                    CharDesriptor cd = var.Value[idx];
                    if (cd != null)
                    {
                        first = cd.mchr;
                        break;
                    }
                }
                for (int idx = var.Value.Length - 1; idx >= 0 ; idx--)
                {
                    if (var.Value[idx] != null)
                    {
                        last = idx;
                        break;
                    }
                }
                for (int j = first; j <= last; j++)
                {
                    CharDesriptor desc = var.Value[j];
                    if (desc == null || desc.mchr == 0 || desc.isEmpty)
                        str += "0";
                    else
                    {
                        str += Serializer.DoubleToString(desc.ABox.Width*fontscale, DoublePrecisionFormat4);
                        // FontBBox is the union of the ink boxes of all drawable glyphs in the
                        // range.
                        b.AddBox(desc.BBox);
                    }
                    str += " ";

                }
                mStream.WriteLine ("/Widths [" + str + "]"); 
                mStream.WriteLine("/FontBBox [" + Serializer.DoubleToString(b.Left * fontscale, DoublePrecisionFormat4) + " " +
                     Serializer.DoubleToString(b.Bottom * fontscale, DoublePrecisionFormat4)
                    + " " + Serializer.DoubleToString(b.Right * fontscale, DoublePrecisionFormat4) + " " +
                     Serializer.DoubleToString(b.Top * fontscale, DoublePrecisionFormat4) + "]");
                mStream.WriteLine("/FontMatrix [" + Serializer.DoubleToString(1.0 / fontscale, DoublePrecisionFormat8) + " 0 0 " +
                    Serializer.DoubleToString(1.0 / fontscale, DoublePrecisionFormat8) +" 0 0]"); // item 112 pdf refrence
                mStream.WriteLine("/Name /" + getFontFileName(var.Key));
                mStream.WriteLine("/FirstChar " + first);
                mStream.WriteLine("/LastChar " + last);
                mStream.WriteLine(">>"); 
                mStream.WriteLine("endobj"); 
                i++;
            }
            i = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
            {
                // CharProcs maps each glyph name /cN, where N is the character code, to the
                // descriptor's own object number.
                objdict.Add(int.Parse("150" + i), mStream.BaseStream.Position);
                mStream.WriteLine("150" + i + " 0 obj");
                mStream.WriteLine("<<");
                foreach (CharDesriptor desc in var.Value)
                {
                    if (desc == null || desc.mchr == 0 || desc.isEmpty)
                        continue;
                    mStream.WriteLine(" /c" + (int)desc.mchr + " " + desc.id + " 0 R");
                }
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                i++;
            }
            i = 0;
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
            {
                // Differences gives each code N the name /cN, linking the codes written by
                // StringOctal to their glyph procedures.
                objdict.Add(int.Parse("160" + i), mStream.BaseStream.Position);
                mStream.WriteLine("160" + i + " 0 obj");
                mStream.WriteLine("<< /Type /Encoding");
                string str="";
                foreach( CharDesriptor desc in var.Value )
                {
                    if (desc == null || desc.mchr == 0 || desc.isEmpty)
                        continue;
                    str += (int)desc.mchr + " /c"+(int)desc.mchr+" ";
                }
                mStream.WriteLine("/Differences [" +  str +  "]");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                i++;
            }
            // Glyph procedure objects are written last. WriteCharDesriptor skips empty slots and
            // any descriptor already present in objdict.
            foreach (KeyValuePair<grTextStyle, CharDesriptor[]> var in mShapes)
            {
                if (var.Value == null)
                    continue;
                foreach (CharDesriptor desc in var.Value)
                {
                    try
                    {
                        WriteCharDesriptor(desc, fontscale);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error saving pdf", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each collected image as a JPEG image XObject, saved against the palette
        /// background colour. If Save throws, Export to 24-bit RGB is tried. If that also throws,
        /// or the image is not valid, the object is still written with an empty stream and zero
        /// size, so its resource reference still points at an object.
        /// </summary>
        void writeImageDefs()
        {
            int i = 1;
            foreach (KeyValuePair<ImageBind, String> var in mImages)
            {
                int width = 0, height = 0;
                MemoryStream ms = new MemoryStream();
                if (var.Key.IsValid()) {
                    width = var.Key.Width;
                    height = var.Key.Height;
                    try {
                         var.Key.Save(ms, ImageFormat.Jpeg, this.Palette.Background);
                    }
                    catch ( Exception ex) {

                        try {                        
                             var.Key.Export(ms, ImageFormat.Jpeg, PixelFormat.Format24bppRgb, this.Palette.Background);
                        }
                        catch ( Exception ex1 ) {
                        }
                    }
                }
                ms.Flush();
                byte[] dta = ms.ToArray();// this is the image data
                int dataLength = dta.Length;// this is the length of the data data is the stream
                // The number matches the /XObject entry in object 6, which uses the same running
                // index starting at 1.
                objdict.Add(int.Parse("200" + i), mStream.BaseStream.Position);
                mStream.WriteLine("200" + i + " 0 obj");
                mStream.WriteLine("<< /Type /XObject");
                mStream.WriteLine("/Subtype /Image");
                mStream.WriteLine("/Name /" + var.Value);
                mStream.WriteLine("/Width " + width);
                mStream.WriteLine("/Height " + height);
                mStream.WriteLine("/ColorSpace /DeviceRGB");
                mStream.WriteLine("/BitsPerComponent 8");
                mStream.WriteLine("/Length " + dataLength);
                mStream.WriteLine("/Filter  /DCTDecode");
                mStream.WriteLine(">>");
                mStream.WriteLine("stream");
                // The JPEG bytes go straight to BaseStream. AutoFlush has already pushed out the
                // header text, so the bytes land in the right order.
                mStream.BaseStream.Write(dta, 0, dataLength);
                mStream.Write('\n');
                mStream.WriteLine("endstream");
                mStream.WriteLine("endobj");
                i++;
            }
        }
        /// <summary>
        /// Pushes an identity matrix that EndPage pops, writes the page object, then sends all
        /// drawing for the page to a fresh memory buffer until EndPage.
        /// </summary>
        public override void StartPage()
        {
            base.StartPage();
            mCurrentPage++;
            PushMatrix(new MiviTro.Geometry.Matrix());
            
            
            if (!IsScanMode)
            {
                // Page object numbers start at 7; numbers 4 and 5 are never written and appear as
                // free in the xref. The content object number, 7 + NumPages + CurrentPage, must
                // equal the one EndPage writes.
                int obid = 7+CurrentPage;
                objdict.Add(obid , mStream.BaseStream.Position);
                mStream.WriteLine(obid + " 0 obj");
                mStream.WriteLine("<< /Type /Page");
                mStream.WriteLine("/Parent 3 0 R");
                mStream.WriteLine("/MediaBox [" + UpperLeft.X.ToString() + " " + UpperLeft.Y.ToString() + " " + this.Width.ToString() + " " + this.Height.ToString() + "]");
                mStream.WriteLine("/Contents " + (7 + NumPages  + CurrentPage) + " 0 R");
                mStream.WriteLine("/Resources 6 0 R");
                mStream.WriteLine(">>");
                mStream.WriteLine("endobj");
                mTempStream = new StreamWriter(new MemoryStream(), Encoding.ASCII, 4096);
                mTempStream.AutoFlush = true;
                mRealStream = mStream;
                mStream = mTempStream;
                // Sets line join and cap style: 0 gives miter joins and butt caps, 1 gives round
                // joins and round caps.
                if (vdRender.PenCapsSquare)
                {
                    mStream.WriteLine("0 j");
                    mStream.WriteLine("0 J");
                }
                else
                {
                    mStream.WriteLine("1 j");
                    mStream.WriteLine("1 J");
                }

                // The second cm shifts y by minus the page height and the first flips it, so a
                // point at y maps to height minus y. Drawing coordinates thus have their origin at
                // the top left, with y growing downwards.
                mStream.WriteLine("1 0 0 -1 0 0 cm");
                mStream.WriteLine("1 0 0 1 0 -" + this.Height.ToString() + " cm");
            }
        }
        public override bool StreamToFile(System.IO.MemoryStream stream, string filename)
        {
            return base.StreamToFile(stream, filename);
        }
        /// <summary>
        /// Writes each encoded byte up to 127 as itself and each higher byte as a backslash
        /// followed by its octal value. It uses the same code page as Addshape, so the codes match
        /// the glyph slots.
        /// </summary>
        private string StringOctal(string str, MiviTro.Render.grTextStyle style)
        {
            string outs = "";
            byte[] bytes = Encoding.GetEncoding(grTextStyle.asWinCodePage(style.BigShxDrawingCodePage.GetHashCode())).GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] <= 127)
                    outs = outs + new string((char)bytes[i], 1);
                else
                    outs = outs + "\\" + DecimalToBase((int)bytes[i], 8);
            }
            return (outs);
        }
        /// <summary>
        /// Colour channels are scaled to 0..1; isfill chooses rg (fill) or RG (stroke). Red 255,
        /// green 128, blue 0 gives values near 1, 0.5 and 0.
        /// </summary>
        private string SystemColorToString(Color color, bool isfill)
        {
            return Serializer.DoubleToString(color.R / 255.0, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(color.G / 255.0, DoublePrecisionFormat2) + " " + Serializer.DoubleToString(color.B / 255.0, DoublePrecisionFormat2) + (isfill ? " rg" : " RG");
        }
        /// <summary>
        /// Writes one glyph procedure as its own stream object, numbered by the descriptor id. d1
        /// declares the advance width and the ink box; each figure is then moved to and lined
        /// through. SHX glyphs are stroked and TrueType glyphs filled. Empty descriptors and ids
        /// already in objdict are skipped, so each glyph is written once.
        /// </summary>
        void WriteCharDesriptor(CharDesriptor var, double fontscale)
        {

            if (var == null || var.mchr == 0 || var.isEmpty || objdict.ContainsKey(var.id))
                return;
            StreamWriter temp = new StreamWriter(new MemoryStream(), Encoding.ASCII, 4096);
            temp.AutoFlush = true;
            temp.WriteLine(Serializer.DoubleToString(var.ABox.Width*fontscale , DoublePrecisionFormat4) + " " + "0" + " " +
                Serializer.DoubleToString(var.BBox.Left * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(var.BBox.Bottom * fontscale, DoublePrecisionFormat4) + " " +
                Serializer.DoubleToString(var.BBox.Right * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(var.BBox.Top * fontscale, DoublePrecisionFormat4) + " d1");
            foreach (gPoints pts in var.descPts)
            {
                bool first = true;
                foreach (gPoint p in pts)
                {
                    string str = "";
                    str += Serializer.DoubleToString(p.x * fontscale, DoublePrecisionFormat4) + " " + Serializer.DoubleToString(p.y * fontscale, DoublePrecisionFormat4);
                    if (first)
                        str += " m";
                    else
                        str += " l";
                    first = false;
                    temp.WriteLine(str);
                }
            }
            if (var.Style.IsSHX)
                temp.WriteLine("S");
            else
                temp.WriteLine("f");
            bool compresstream = true;
            long datasize = 0;
            byte[] data = null;
            // Falls back to the raw buffer when PDFCompressStream returns null, and the Filter
            // entry follows that choice.
            data =  MiviTro.Serialize.zipUtil.PDFCompressStream((MemoryStream)temp.BaseStream);
            if (data == null)
            {
                data = ((MemoryStream)temp.BaseStream).ToArray();
                compresstream = false;
            }
            temp.Close();
            temp.Dispose();
            temp = null;
            datasize = data.Length;
            objdict.Add(var.id, mStream.BaseStream.Position);
            mStream.WriteLine(var.id + " 0 obj");
            mStream.WriteLine("<</Type /ObjStm ");
            mStream.WriteLine("/Length " + datasize);
            if (compresstream)
                mStream.WriteLine("/Filter /FlateDecode");
            mStream.WriteLine(">>");
            mStream.WriteLine("stream");
            mStream.BaseStream.Write(data, 0, data.Length);
            if (compresstream)
                mStream.WriteLine("");
            mStream.WriteLine("endstream");
            mStream.WriteLine("endobj");

        }
        /// <summary>
        /// True while a q written by OnUpdateClipping is still waiting for its matching Q.
        /// </summary>
        private bool needrestore;
    }
}
