// Part of the engine stand-in (stubs/MiviTro): dash patterns of line types.
using System;
using System.Collections.Generic;
using MiviTro.Geometry;

namespace MiviTro.Render
{
    /// <summary>One element of a dash pattern: a dash (length above 0), a gap (below 0) or a dot (0).</summary>
    public class LineTypeSegment
    {
        public enum LineTypeElementType { Simple = 0, Shape = 1, Text = 2, vdSHAPE = Shape, vdTEXT = Text }

        public LineTypeSegment() { }
        public LineTypeSegment(double dashLen) { DashLen = dashLen; }

        public double DashLen { get; set; }
        public LineTypeElementType Flag { get; set; }
        public int Shapenumber { get; set; }
        public double ShapeScale { get; set; }
        public double ShapeRotation { get; set; }
        public double ShapeOffsetX { get; set; }
        public double ShapeOffsetY { get; set; }
        public string shapefontfilename { get; set; } = "";
        public string ShapeText { get; set; } = "";
        /// <summary>The text style of a text or shape segment.</summary>
        public grTextStyle ShapeStyle { get; set; }
    }

    public class LineTypeSegments : List<LineTypeSegment>
    {
        public void AddItem(LineTypeSegment segment) { Add(segment); }

        /// <summary>The length of one repeat of the pattern.</summary>
        public double OverAllLength
        {
            get
            {
                double len = 0.0;
                foreach (LineTypeSegment s in this) len += Math.Abs(s.DashLen);
                return len;
            }
        }

        /// <summary>Updates the pattern after its segments changed; OverAllLength is always computed from them.</summary>
        public void UpdateLength() { }
    }

    /// <summary>A line type as a render draws it: breaks lines into the dashes of its pattern.</summary>
    public class grLineType
    {
        private int mSegment;
        private double mOffset;

        public grLineType() : this(new LineTypeSegments()) { }
        public grLineType(LineTypeSegments segments) { Segments = segments; }

        public LineTypeSegments Segments { get; private set; }

        public bool IsSolid()
        {
            if (Segments.OverAllLength <= 0.0) return true;
            foreach (LineTypeSegment s in Segments) if (s.DashLen < 0.0) return false;
            return true;
        }

        /// <summary>
        /// True when lines are drawn without dashes: a solid pattern, dashes being drawn already,
        /// or a pattern shorter than two pixels.
        /// </summary>
        public bool IsDrawSolid(vdRender render)
        {
            if (IsSolid() || render.mDrawingLineTypeSegments) return true;
            double pattern = Segments.OverAllLength * render.PenStyle.LineTypeScale * render.CurrentMatrix.Properties.Scales.x;
            return pattern < 2.0 * render.PixelSize;
        }

        /// <summary>
        /// Draws the dashes of the segment sp-ep through render.DrawLine. The pattern starts at
        /// <paramref name="patternStart"/> when <paramref name="restart"/> is set, else it goes on
        /// from where the previous segment ended.
        /// </summary>
        public void DrawLine(object sender, vdRender render, gPoint sp, gPoint ep, double patternStart = 0.0, bool restart = true)
        {
            double scale = render.PenStyle.LineTypeScale;
            double len = sp.Distance3D(ep);
            bool old = render.mDrawingLineTypeSegments;
            render.mDrawingLineTypeSegments = true;
            try
            {
                if (Segments.OverAllLength * scale <= 0.0 || len == 0.0)
                {
                    render.DrawLine(sender, sp, ep);
                    return;
                }
                if (restart)
                {
                    mSegment = 0;
                    mOffset = patternStart % (Segments.OverAllLength * scale);
                    while (mOffset >= Math.Abs(Segments[mSegment].DashLen) * scale && mOffset > 0.0)
                    {
                        mOffset -= Math.Abs(Segments[mSegment].DashLen) * scale;
                        mSegment = (mSegment + 1) % Segments.Count;
                    }
                }
                double pos = 0.0;
                while (pos < len)
                {
                    LineTypeSegment s = Segments[mSegment];
                    double seg = Math.Abs(s.DashLen) * scale;
                    double end = Math.Min(len, pos + seg - mOffset);
                    if (s.DashLen >= 0.0) render.DrawLine(sender, PointAt(sp, ep, len, pos), PointAt(sp, ep, len, end));
                    mOffset += end - pos;
                    pos = end;
                    if (mOffset >= seg - 1e-12)
                    {
                        mSegment = (mSegment + 1) % Segments.Count;
                        mOffset = 0.0;
                    }
                }
            }
            finally
            {
                render.mDrawingLineTypeSegments = old;
            }
        }

        public void DrawPLine(object sender, vdRender render, gPoints points, double patternStart = 0.0)
        {
            for (int i = 1; i < points.Count; i++)
                DrawLine(sender, render, points[i - 1], points[i], patternStart, i == 1);
        }

        private static gPoint PointAt(gPoint sp, gPoint ep, double len, double at)
        {
            double t = at / len;
            return new gPoint(sp.x + (ep.x - sp.x) * t, sp.y + (ep.y - sp.y) * t, sp.z + (ep.z - sp.z) * t);
        }
    }
}
