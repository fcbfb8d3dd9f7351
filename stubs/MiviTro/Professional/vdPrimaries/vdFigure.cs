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
        public vdColor PenColor { get { return mPenColor; } }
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

        /// <summary>Draws the figure unless it is deleted, invisible or on a frozen layer.</summary>
        public virtual vdRender.DrawStatus Draw(vdRender render)
        {
            if (Deleted || visibility == VisibilityEnum.Invisible || (Layer != null && Layer.Frozen))
                return vdRender.DrawStatus.Failed;
            render.PushPenstyle(CreatePen(render));
            try
            {
                DrawShape(render);
            }
            finally
            {
                render.PopPenstyle();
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

        /// <summary>The pen of this figure: by-layer values come from the layer, by-block values from the render's current pen.</summary>
        protected vdGdiPenStyle CreatePen(vdRender render)
        {
            vdGdiPenStyle outer = render.PenStyle;
            vdGdiPenStyle pen = new vdGdiPenStyle(outer);
            pen.color = ResolveColor(PenColor, render);
            vdLineType lt = LineType;
            if ((lt == null || lt.IsByLayer) && Layer != null) lt = Layer.LineType;
            if (lt == null || lt.IsByLayer) pen.LineType = new grLineType();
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
            if (color.ByBlock) return render.PenStyle.color;
            if (color.ByLayer)
            {
                if (Layer == null || !Layer.PenColor.IsColorIndexOrTrueColor) return render.PenStyle.color;
                color = Layer.PenColor;
            }
            if (color.ColorIndex >= 0 && color.ColorIndex < render.Palette.Count)
                return render.Palette[color.ColorIndex].AsSystemColor();
            return color.AsSystemColor();
        }
    }
}
