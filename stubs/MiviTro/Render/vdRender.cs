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
        public enum Mode { Wire2d = 0, Wire3d = 1, Hide = 2, Shade = 3, ShadeOn = 4, Render = 5 }
        public enum DisplayMode { Screen = 0, Render = 1 }
        public enum PolygonType { Simple = 0, Closed = 1, Complex = 2, Polyfillet = 3 }
        public enum HighLightFilter { transparent = 0, Bright = 1, Selected = 2 }
        public enum DrawStatus { Successed = 0, Failed = 1 }
        public enum VdConstSnapStyle { }
        public enum VdConstSnapIso { }
        public enum VdConstPerspectiveMod { }

        private readonly Stack<Matrix> mMatrices = new Stack<Matrix>();
        private readonly Stack<vdGdiPenStyle> mPens = new Stack<vdGdiPenStyle>();
        private readonly ClipRegion mClipping = new ClipRegion();
        private vdGdiPenStyle mDefaultPen = new vdGdiPenStyle();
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
        public Matrix World2Pixelmatrix
        {
            get
            {
                Matrix m = new Matrix(CurrentMatrix);
                m.Multiply(View2PixelMatrix);
                return m;
            }
        }

        /// <summary>Makes <paramref name="mat"/> the transform from the new object space to the current one.</summary>
        public void PushMatrix(Matrix mat)
        {
            Matrix m = new Matrix(mat);
            m.Multiply(CurrentMatrix);
            mMatrices.Push(m);
        }

        /// <summary>Makes view space the current object space.</summary>
        public void PushToViewMatrix() { mMatrices.Push(new Matrix()); }

        public void PopMatrix() { if (mMatrices.Count > 0) mMatrices.Pop(); }
        #endregion

        #region Pens
        public vdGdiPenStyle PenStyle { get { return mPens.Count > 0 ? mPens.Peek() : mDefaultPen; } }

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
            if (mPens.Count == 0) return;
            vdGdiPenStyle previous = mPens.Pop();
            PenStyleChanged(previous);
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

        public virtual void DrawLine(object sender, gPoint sp, gPoint ep)
        {
            gPoints pts = new gPoints();
            pts.Add(sp);
            pts.Add(ep);
            DrawPLine(sender, pts);
        }

        public virtual void DrawPLine(object sender, gPoints points) { }

        public virtual void DrawSolidPolygon(object sender, gPoints points, PolygonType ptype) { }

        /// <summary>Draws <paramref name="str"/> in the text space of <paramref name="style"/>: the text box starts at the origin and y points up.</summary>
        public virtual void DrawString(object sender, grTextStyle style, grTextStyleExtra extra, string str, Box textBox) { }

        /// <summary>Draws an image over the rectangle (0,0)-(cWidth,cHeight).</summary>
        public virtual void DrawImage(object sender, ImageBind cImage, double cWidth, double cHeight) { }

        public virtual void DrawImagePolygon(object sender, ImageBind cImage, double angle, double scale, gPoints inpoints) { }

        /// <summary>Draws a line given in pixels.</summary>
        public virtual void ClipPixelLineDraw(object sender, gPoint p1, gPoint p2) { }
        #endregion
    }
}
