// Part of the engine stand-in (stubs/MiviTro): the render that figures draw themselves into.
using System;
using System.Collections.Generic;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;

namespace MiviTro.Render
{
    /// <summary>
    /// Receives the primitives of drawn figures. The host sets the paper (UpperLeft, Width,
    /// Height in pixels) and the view (ViewCenter, ViewSize, World2ViewMatrix), then calls
    /// StartDraw, lets the figures draw, and calls EndDraw. Subclasses override the drawing
    /// primitives to produce output. Coordinates given to the primitives are in the current
    /// object space: CurrentMatrix takes them to view space, World2Pixelmatrix to pixels
    /// (y down, origin at the upper left of the paper).
    /// </summary>
    public class vdRender
    {
        public enum Mode { Wire2d = 0, Wire3d = 1, Hide = 2, Shade = 3, ShadeOn = 4, Render = 5, WireFrame = Wire2d, HiddenLine = Hide, FlatShaded = Shade, FlatShadedWireFrame = ShadeOn, GouraudShaded = Render,
            FlatShadedWithWireframe = ShadeOn, GroudShaded = Render, GroudShadedWithWireframe = 6, PhongShaded = 7 }
        public enum DisplayMode { Screen = 0, Render = 1 }
        public enum PolygonType { Simple = 0, Closed = 1, Complex = 2, Polyfillet = 3 }
        public enum HighLightFilter { transparent = 0, Bright = 1, Selected = 2 }
        public enum DrawStatus { Successed = 0, Failed = 1 }
        public enum VdConstSnapStyle { }
        public enum VdConstSnapIso { }
        public enum VdConstPerspectiveMod { PerspectOFF = 0 }

        private readonly Stack<Matrix> mMatrices = new Stack<Matrix>();
        private readonly Stack<vdGdiPenStyle> mPens = new Stack<vdGdiPenStyle>();
        private readonly ClipRegion mClipping = new ClipRegion();
        private vdGdiPenStyle mDefaultPen = new vdGdiPenStyle();
        private vdGdiPenStyle mEndedPen;
        internal bool mDrawingLineTypeSegments;

        public vdRender()
        {
            UpperLeft = new Point(0, 0);
            Width = 800;
            Height = 600;
            ViewCenter = new gPoint();
            ViewSize = 600;
            World2ViewMatrix = new Matrix();
            Palette = new vdPalette();
            VportScale = 1.0;
            highLightFilter = HighLightFilter.transparent;
        }

        #region Paper and view (set by the host)
        public Point UpperLeft { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        /// <summary>The view point shown at the middle of the paper, in view coordinates.</summary>
        public gPoint ViewCenter { get; set; }
        /// <summary>The view height shown on the paper, in drawing units.</summary>
        public double ViewSize { get; set; }
        public Matrix World2ViewMatrix { get; set; }
        public vdPalette Palette { get; set; }
        /// <summary>The background colour: the palette's.</summary>
        public Color BkColor { get { return Palette != null ? Palette.Background : Color.Black; } }
        /// <summary>Multiplies the pen widths.</summary>
        public double VportScale { get; set; }
        public HighLightFilter highLightFilter { get; set; }
        #endregion

        #region Properties that subclasses may change
        public virtual int CurveResolution { get { return 100; } }
        public virtual DisplayMode Display { get { return DisplayMode.Screen; } }
        /// <summary>Pixels per inch, used to turn line weights into pixels.</summary>
        public virtual float DpiY { get { return 96f; } }
        #endregion

        public bool Started { get; private set; }
        public static bool PenCapsSquare { get; set; }
        public static bool IsColorEmpty(Color color) { return color.IsEmpty; }

        /// <summary>View units per pixel.</summary>
        public double PixelSize { get { return ViewSize / Math.Max(1, Height); } }
        public bool IsWire2d { get { return World2ViewMatrix.IsUnitMatrix(); } }

        #region Matrices
        public Matrix View2PixelMatrix
        {
            get
            {
                Matrix m = new Matrix();
                m.TranslateMatrix(-ViewCenter.x, -ViewCenter.y, 0.0);
                m.ScaleMatrix(1.0 / PixelSize, -1.0 / PixelSize, 1.0 / PixelSize);
                m.TranslateMatrix(UpperLeft.X + Width / 2.0, UpperLeft.Y + Height / 2.0, 0.0);
                return m;
            }
        }
        public Matrix Pixel2ViewMatrix { get { return View2PixelMatrix.GetInvertion(); } }

        /// <summary>From the current object space to view space.</summary>
        public Matrix CurrentMatrix { get { return mMatrices.Count > 0 ? mMatrices.Peek() : World2ViewMatrix; } }

        /// <summary>From the current object space to pixels.</summary>
        public Matrix World2Pixelmatrix { get { return CurrentMatrix * View2PixelMatrix; } }

        /// <summary>Makes <paramref name="mat"/> the transform from the new object space to the current one.</summary>
        public void PushMatrix(Matrix mat)
        {
            mMatrices.Push(mat * CurrentMatrix);
        }

        /// <summary>Makes view space the current object space.</summary>
        public void PushToViewMatrix() { mMatrices.Push(new Matrix()); }

        public void PopMatrix() { if (mMatrices.Count > 0) mMatrices.Pop(); }
        #endregion

        #region Pens
        public vdGdiPenStyle PenStyle { get { return mPens.Count > 0 ? mPens.Peek() : mDefaultPen; } }
        internal int PenDepth { get { return mPens.Count; } }

        /// <summary>The pen colour as drawn: a pen of the background colour is drawn in the contrasting one.</summary>
        public Color SystemPenColor
        {
            get
            {
                Color c = PenStyle.color;
                Color bk = Palette.Background;
                if (c.R == bk.R && c.G == bk.G && c.B == bk.B)
                    return (bk.R + bk.G + bk.B > 382) ? Color.Black : Color.White;
                return c;
            }
        }

        public void PushPenstyle(vdGdiPenStyle pen)
        {
            vdGdiPenStyle previous = PenStyle;
            mPens.Push(pen);
            PenStyleChanged(previous);
        }

        public void PopPenstyle()
        {
            EndFigurePen(null);
            if (mPens.Count == 0) return;
            vdGdiPenStyle previous = mPens.Pop();
            PenStyleChanged(previous);
        }

        /// <summary>
        /// Pops the pen of a figure that has drawn if it is still on top, then leaves <paramref name="pen"/> (the pen of
        /// the figure now ending) on: a figure that overrides Draw goes on drawing with its pen after the base Draw,
        /// until the next figure begins or a pen pushed before it is popped.
        /// </summary>
        internal void EndFigurePen(vdGdiPenStyle pen)
        {
            if (mEndedPen != null && mPens.Count > 0 && mPens.Peek() == mEndedPen) PenStyleChanged(mPens.Pop());
            if (pen != null) mEndedPen = pen;
        }

        /// <summary>Called after the pen changed; <paramref name="previousPen"/> is null for the first pen of a drawing.</summary>
        public virtual void PenStyleChanged(vdGdiPenStyle previousPen) { }
        #endregion

        #region Clipping
        public ClipRegion ClippingRegion { get { return mClipping; } }

        /// <summary>Clips the following drawing to <paramref name="polygon"/>, given in the space that <paramref name="toView"/> takes to view space.</summary>
        public void PushClipPerigram(Matrix toView, gPoints polygon, GpcWrapper.ClippingOperation operation)
        {
            mClipping.Push(toView.Transform(polygon, true), operation);
            OnUpdateClipping(false);
        }

        public void PushClipPerigram(Matrix toView, gPoints polygon) { PushClipPerigram(toView, polygon ?? new gPoints(), GpcWrapper.ClippingOperation.AND); }

        public void PopClipPerigram()
        {
            if (!mClipping.Pop()) return;
            OnUpdateClipping(true);
        }

        /// <summary>Called after the clipping region changed; <paramref name="ispop"/> tells that the previous one is back.</summary>
        public virtual void OnUpdateClipping(bool ispop) { }
        #endregion

        #region Drawing
        public virtual void StartDraw(bool updateproperties)
        {
            mMatrices.Clear();
            mMatrices.Push(new Matrix(World2ViewMatrix));
            mPens.Clear();
            mDefaultPen = new vdGdiPenStyle();
            mClipping.Clear();
            Started = true;
            PenStyleChanged(null);
        }

        public virtual void EndDraw()
        {
            Started = false;
            mMatrices.Clear();
            mPens.Clear();
        }

        public virtual void Clear(Color color, bool applyGradient) { }

        /// <summary>Called as a figure begins (<paramref name="begin"/>) and ends drawing itself.</summary>
        internal virtual void FigureDraw(object figure, bool begin) { }

        public virtual void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            gPoints pts = new gPoints();
            pts.Add(sp);
            pts.Add(ep);
            DrawPLine(sender, pts);
        }

        public virtual void DrawPLine(object sender, gPoints points) { }

        /// <summary>Draws the visible edges of a mesh (faces as vdPolyface keeps them: four 1-based vertex numbers, negative for a hidden edge, and a colour).</summary>
        public virtual void DrawPolyface(object sender, Int32Array faces, gPoints vertices)
        {
            for (int f = 0; f + 4 < faces.Count; f += 5)
            {
                int count = 0;
                while (count < 4 && faces[f + count] != 0 && Math.Abs(faces[f + count]) <= vertices.Count) count++;
                for (int i = 0; i < count; i++)
                    if (faces[f + i] > 0) DrawLine(sender, vertices[faces[f + i] - 1], vertices[Math.Abs(faces[f + (i + 1) % count]) - 1]);
            }
        }

        public virtual void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype) { }

        /// <summary>Draws <paramref name="str"/> in the text space of <paramref name="style"/>: the text box starts at the origin and y points up.</summary>
        public virtual void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox) { }

        public void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str) { DrawString(sender, style, extra, str, style.GetBaseTextBox(str, extra)); }

        /// <summary>Draws an image over the rectangle (0,0)-(cWidth,cHeight).</summary>
        public virtual void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight) { }

        public virtual void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints) { }

        /// <summary>Draws a line given in pixels.</summary>
        public virtual void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2) { }
        #endregion

        #region Automation calls
        public GlobalRenderProperties GlobalProperties { get; } = new GlobalRenderProperties();
        public bool IsBlackAndWhite { get; set; }
        private GDIDraw.drawingMode mMixMode = GDIDraw.drawingMode.COPYPEN;
        /// <summary>Sets how pixels combine (the stand-in draws copying) and returns the mode before.</summary>
        public GDIDraw.drawingMode SetMixMode(GDIDraw.drawingMode mode) { GDIDraw.drawingMode old = mMixMode; mMixMode = mode; return old; }
        /// <summary>Shows what was drawn; the stand-in draws straight to its target.</summary>
        public void Refresh() { }
        /// <summary>Whether the render hides what section clips cut away.</summary>
        public virtual bool SupportSectionClips { get { return true; } }
        /// <summary>The visible part of the view, in view coordinates.</summary>
        public Box ClipBounds { get { return new Box(new gPoint(ViewCenter.x - ViewSize * Width / Math.Max(1, Height) / 2, ViewCenter.y - ViewSize / 2), new gPoint(ViewCenter.x + ViewSize * Width / Math.Max(1, Height) / 2, ViewCenter.y + ViewSize / 2)); } }
        /// <summary>True when <paramref name="box"/> (view) lies at least partly in the view.</summary>
        public bool IsBoundaryClip(Box box)
        {
            Box b = ClipBounds;
            return !(box == null || box.IsEmpty || box.Right < b.Left || box.Left > b.Right || box.Top < b.Bottom || box.Bottom > b.Top);
        }
        /// <summary>The pixel of a view point.</summary>
        public Point View2PixelI(gPoint p) { return View2PixelMatrix.Transform2GDIPoint(p); }
        /// <summary>From view (pixel) coordinates to world coordinates.</summary>
        public gPoint ViewToRealWorldPoint(gPoint p) { return World2Pixelmatrix.GetInvertion().Transform(p); }
        /// <summary>The size of <paramref name="size"/> cut to the proportions of <paramref name="box"/>.</summary>
        public static Size MapExtendsToRect(Box box, Size size)
        {
            if (box == null || box.IsEmpty || box.Width <= 0 || box.Height <= 0) return size;
            double ratio = box.Width / box.Height;
            return size.Width / (double)Math.Max(1, size.Height) > ratio ? new Size((int)(size.Height * ratio), size.Height) : new Size(size.Width, (int)(size.Width / ratio));
        }
        #endregion
    }
}
