// Part of the engine stand-in (stubs/MiviTro): the base of all drawable figures.
using System;
using System.Drawing;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;

namespace MiviTro.Professional.vdPrimaries
{
    /// <summary>
    /// A figure of a layout or a block. It draws itself by pushing its pen on the render and
    /// sending its primitives (DrawShape of each kind of figure).
    /// </summary>
    public class vdFigure : vdPrimary
    {
        public enum VisibilityEnum { Visible = 0, Invisible = 1, VISIBLE = Visible }

        private readonly vdColor mPenColor = new vdColor();

        public vdLayer Layer { get; set; }
        /// <summary>The pen colour; setting it copies the value of the given colour.</summary>
        public vdColor PenColor { get { return mPenColor; } set { mPenColor.FromInt32(value.ToInt32()); } }
        /// <summary>The line type; null is drawn as the layer's.</summary>
        public vdLineType LineType { get; set; }
        public VdConstLineWeight LineWeight { get; set; } = VdConstLineWeight.LW_BYLAYER;
        public double LineTypeScale { get; set; } = 1.0;
        /// <summary>Pen width in drawing units; 0 for the thinnest line.</summary>
        public double PenWidth { get; set; }
        public Vector ExtrusionVector { get; set; } = new Vector(0, 0, 1);
        public VisibilityEnum visibility { get; set; } = VisibilityEnum.Visible;
        public string URL { get; set; } = "";
        public string ToolTip { get; set; } = "";
        public double Thickness { get; set; }

        /// <summary>The cached extents, emptied by Update and Transformby.</summary>
        protected Box mBoundBox = new Box();
        /// <summary>From the figure's own coordinates to world coordinates.</summary>
        protected Matrix mEcsMatrix = new Matrix();
        public virtual Matrix ECSMatrix { get { return mEcsMatrix; } }

        /// <summary>Sets the figure's own values to their defaults.</summary>
        public virtual void InitializeProperties() { }

        /// <summary>Rebuilds what the figure caches after a change.</summary>
        public override void Update() { mBoundBox.Empty(); }

        /// <summary>Asks for the figure's area to be drawn again; the layout's control repaints it.</summary>
        public virtual void Invalidate() { if (Document != null) Document.Redraw(false); }

        /// <summary>Moves, turns or scales the figure by <paramref name="mat"/>.</summary>
        public virtual void Transformby(Matrix mat) { Update(); }

        /// <summary>The points a user can drag; none by default.</summary>
        public virtual gPoints GetGripPoints()
        {
            gPoints points = new gPoints();
            RaiseOnGetGripPoints(points);
            return points;
        }

        /// <summary>Drags the grips <paramref name="Indexes"/>; by default any grip moves the whole figure.</summary>
        public virtual void MoveGripPointsAt(Int32Array Indexes, double dx, double dy, double dz)
        {
            if (Indexes == null || Indexes.Count == 0 || RaiseOnMoveGripPointsAt(Indexes, dx, dy, dz)) return;
            Matrix m = new Matrix();
            m.TranslateMatrix(dx, dy, dz);
            Transformby(m);
        }

        /// <summary>True when a handler of the document supplied the grips.</summary>
        protected bool RaiseOnGetGripPoints(gPoints points) { return Document != null && Document.RaiseGetGripPoints(this, points); }
        /// <summary>True when a handler of the document moved the grips itself.</summary>
        protected bool RaiseOnMoveGripPointsAt(Int32Array indexes, double dx, double dy, double dz) { return Document != null && Document.RaiseMoveGripPointsAt(this, indexes, dx, dy, dz); }

        /// <summary>Adds to <paramref name="osnaps"/> the snap points of the figure; the stand-in does not snap.</summary>
        public virtual bool getOsnapPoints(Matrix object2viewcs, OsnapMode mode, gPoint pickPoi, gPoint LastPoi, int SegCount, OsnapPoints osnaps) { return false; }

        /// <summary>Adds to <paramref name="points"/> where the sample lines of the two curves cross in the XY plane, the lines extended as <paramref name="option"/> says.</summary>
        public virtual bool IntersectWith(vdFigure other, VdConstInters option, gPoints points)
        {
            vdFigures.vdCurve a = this as vdFigures.vdCurve, b = other as vdFigures.vdCurve;
            // A curve and a figure of another kind meet where the figure's own IntersectWith says they do.
            if (a != null && b == null && other != null && other.GetType().GetMethod("IntersectWith", new[] { typeof(vdFigure), typeof(VdConstInters), typeof(gPoints) }).DeclaringType != typeof(vdFigure))
                return other.IntersectWith(this, option == VdConstInters.VdIntExtendThis ? VdConstInters.VdIntExtendArg : option == VdConstInters.VdIntExtendArg ? VdConstInters.VdIntExtendThis : option, points);
            if (a == null || b == null) return false;
            gPoints pa = a.GetSamplePoints(64, 0.0), pb = b.GetSamplePoints(64, 0.0);
            int before = points.Count;
            for (int i = 0; i + 1 < pa.Count; i++)
                for (int j = 0; j + 1 < pb.Count; j++)
                {
                    gPoint p = new gPoint();
                    if (Globals.IntersectionLL3D(pa[i], pa[i + 1], pb[j], pb[j + 1], p) == 0)
                    {
                        // Parallel segments meet where an end of one lies on the other (collinear pieces touching).
                        foreach (gPoint e in new[] { pb[j], pb[j + 1] }) if (Globals.PointOnLine3d(pa[i], pa[i + 1], e)) points.Add(new gPoint(e));
                        continue;
                    }
                    bool onThis = Globals.PointOnLine3d(pa[i], pa[i + 1], p), onOther = Globals.PointOnLine3d(pb[j], pb[j + 1], p);
                    if ((onThis || option == VdConstInters.VdIntExtendThis || option == VdConstInters.VdIntExtendBoth)
                        && (onOther || option == VdConstInters.VdIntExtendArg || option == VdConstInters.VdIntExtendBoth)) points.Add(p);
                }
            return points.Count > before;
        }

        /// <summary>Called by setDocumentDefaults once the document's current values are set.</summary>
        protected virtual void OnDocumentDefaults() { }

        /// <summary>Called by a figure that draws itself once it has drawn.</summary>
        protected void AfterDraw(vdRender render) { }

        public override void SetUnRegisterDocument(vdDocument document)
        {
            base.SetUnRegisterDocument(document);
            mPenColor.SetUnRegisterDocument(document);
        }

        public override void setDocumentDefaults()
        {
            if (Document == null) return;
            Layer = Document.ActiveLayer;
            PenColor.FromInt32(Document.ActivePenColor.ToInt32());
            LineType = Document.ActiveLineType;
            LineWeight = VdConstLineWeight.LW_BYLAYER;
            LineTypeScale = 1.0;
            OnDocumentDefaults();
        }

        public override void MatchProperties(vdPrimary from, vdDocument thisdocument)
        {
            base.MatchProperties(from, thisdocument);
            vdFigure f = from as vdFigure;
            if (f == null) return;
            Layer = f.Layer;
            PenColor.FromInt32(f.PenColor.ToInt32());
            LineType = f.LineType;
            LineWeight = f.LineWeight;
            LineTypeScale = f.LineTypeScale;
            PenWidth = f.PenWidth;
            visibility = f.visibility;
        }

        /// <summary>Simpler figures that together look like this one, or null when it cannot be split.</summary>
        public virtual vdEntities Explode() { return null; }

        /// <summary>The extents of the figure in world coordinates.</summary>
        public virtual Box BoundingBox { get { return new Box(); } }

        /// <summary>Draws the figure unless it is deleted, invisible or on a frozen layer; its pen stays on for an override until the next figure begins.</summary>
        public virtual vdRender.DrawStatus Draw(vdRender render)
        {
            if (!IsVisible()) return vdRender.DrawStatus.Failed;
            render.EndFigurePen(null);
            vdGdiPenStyle pen = CreatePen(render);
            render.PushPenstyle(pen);
            render.FigureDraw(this, true);
            try
            {
                DrawShape(render);
            }
            finally
            {
                render.FigureDraw(this, false);
                render.EndFigurePen(pen);
            }
            return vdRender.DrawStatus.Successed;
        }

        /// <summary>Sends the primitives of the figure, with its pen already on the render.</summary>
        protected virtual void DrawShape(vdRender render) { }

        /// <summary>
        /// Draws a closed outline, first filled when <paramref name="hatch"/> asks for a solid
        /// fill, and its boundary unless the fill hides it.
        /// </summary>
        protected void DrawOutline(vdRender render, gPoints outline, vdHatchProperties hatch)
        {
            if (hatch != null && hatch.FillMode == VdConstFill.vdFillModeSolid && outline.Count > 2)
            {
                vdGdiPenStyle fill = new vdGdiPenStyle(render.PenStyle);
                if (!hatch.FillColor.ByLayer) fill.color = ResolveColor(hatch.FillColor, render);
                fill.AlphaBlending = hatch.Solid2dTransparency;
                render.PushPenstyle(fill);
                render.DrawSolidPolygon(this, outline, vdRender.PolygonType.Simple);
                render.PopPenstyle();
                if (!hatch.DrawBoundary) return;
            }
            render.DrawPLine(this, outline);
        }

        /// <summary>
        /// How far curves may stray from their samples, in the current object space: half a pixel
        /// on screen, a fiftieth of a pixel in files (which may be zoomed).
        /// </summary>
        protected static double PixelDeviation(vdRender render)
        {
            gPoint s = render.CurrentMatrix.Properties.Scales;
            double pixels = render.Display == vdRender.DisplayMode.Render ? 0.02 : 0.5;
            return pixels * render.PixelSize / Math.Max(1e-12, Math.Max(s.x, s.y));
        }

        /// <summary>The pen of this figure: by-layer values come from the layer, by-block values from the pen of the enclosing figure.</summary>
        protected vdGdiPenStyle CreatePen(vdRender render)
        {
            vdGdiPenStyle outer = render.PenStyle;
            vdGdiPenStyle pen = new vdGdiPenStyle(outer);
            pen.color = ResolveColor(PenColor, render);
            vdLineType lt = LineType;
            if ((lt == null || lt.IsByLayer()) && Layer != null) lt = Layer.LineType;
            if (lt == null || lt.IsByLayer()) pen.LineType = new grLineType();
            else if (!lt.IsByBlock) pen.LineType = lt.GetgrLineType();
            pen.LineTypeScale = LineTypeScale * (Document != null ? Document.LineTypeScale : 1.0);
            pen.PenWidth = PenWidth;
            VdConstLineWeight lw = LineWeight;
            if (lw == VdConstLineWeight.LW_BYLAYER) lw = Layer != null ? Layer.LineWeight : VdConstLineWeight.LW_DEFAULT;
            if (lw != VdConstLineWeight.LW_BYBLOCK)
                pen.LineWeight = lw >= 0 && Document != null && Document.LineWeightDisplay ? (int)lw : 0;
            pen.AlphaBlending = 255;
            return pen;
        }

        /// <summary>The colour drawn for <paramref name="color"/>, indexes looked up in the render's palette.</summary>
        protected Color ResolveColor(vdColor color, vdRender render)
        {
            if (color.ByBlock && render.PenDepth > 0) return render.PenStyle.color;
            if (color.ByLayer || color.ByBlock)   // by block outside any block (no enclosing figure's pen on) draws by layer
            {
                if (Layer == null || !Layer.PenColor.IsColorIndexOrTrueColor) return render.PenStyle.color;
                color = Layer.PenColor;
            }
            if (color.ColorIndex >= 0 && color.ColorIndex < render.Palette.Count)
                return render.Palette[color.ColorIndex].AsSystemColor();
            return color.AsSystemColor();
        }

        #region Automation calls
        public bool HighLight { get; set; }
        public bool ShowGrips { get; set; }
        /// <summary>The name of the figure's class.</summary>
        public string _TypeName { get { return GetType().Name; } }

        public bool IsVisible() { return !Deleted && visibility == VisibilityEnum.Visible && (Layer == null || !Layer.Frozen); }
        public bool Is3dSectionVisible(Matrix matrix) { return true; }

        /// <summary>Marks each grip point with a dot.</summary>
        public void DrawGrips(vdRender render)
        {
            foreach (gPoint p in GetGripPoints()) render.DrawLine(this, p, p);
        }
        #endregion
    }
}
