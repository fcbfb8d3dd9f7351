/*
 * Defines a pipe figure drawn along a path of vertexes. In 2D each straight run is a centerline
 * with two walls mWidth apart and a cap across each end, and every inner vertex gets an elbow of
 * three concentric arcs. In 3D a rectangle or circle profile is swept along the same path. A
 * two-vertex path whose first vertex has a bulge takes the arc routines DrawArcLine and Draw3DArc
 * instead. Width, Height and Type are kept in step by Serialize, DeSerialize and MatchProperties,
 * and static command methods turn user-picked points into world-coordinate CLine entities in the
 * active layout.
 */
using System;
using System.Collections.Generic;


using System.ComponentModel;

using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.ConversionUtilities;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.Interfaces;
using MiviTro.Serialize;
using MiviTro.Generics;
using MiviTro.Actions;


namespace CFigureBase
{
    /// <summary>
    /// Pipe figure built on BaseLine. Its drawing methods draw through the given render and also
    /// add points to BoundingBox as they draw, so the box covers walls, elbows and labels.
    /// </summary>
    public class CLine : BaseLine
    {
        /// <summary>
        /// Pipe width in drawing units. It sets the wall spacing, the elbow radii, the 3D profile's
        /// width or diameter, and how far the bounding box is grown. Default 1.
        /// </summary>
        private double mWidth = 1;
        /// <summary>
        /// Profile height, read only when the 3D profile is a rectangle (Type Square). Default 60.
        /// </summary>
        private double mHeight = 60;
        /// <summary>
        /// Chooses the 3D profile: Square sweeps an mWidth by mHeight rectangle, and any other
        /// value sweeps a circle of diameter mWidth.
        /// </summary>
        private eLineType mType = eLineType.Square;
        Vertexes m_Selection = null;
        private Vertexes Section
        {
            get{return m_Selection;}
            set{m_Selection = value;}
        }

        [DisplayName("宽度")]
        [Description("管道的宽度。")]
        public double Width
        {
            get{ return mWidth; }
            // Update runs after the width is stored so that anything derived from it is refreshed;
            // the Height and Type setters only store their values.
            set{ mWidth = value; this.Update(); }
        }

        [DisplayName("高度")]
        [Description("管道的高度。")]
        public double Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        [Description("管道的类型，方形或者圆形。")]
        [DisplayName("类型")]
        public eLineType Type
        {
            get{return mType;}
            set{mType = value;}
        }

        public override Box BoundingBox
        {  
            // Returns the cached box when it holds points; otherwise it rebuilds the box from the
            // vertexes, the arc midpoints and the arc label boxes, then grows it by mWidth. An
            // empty box counts as not cached, so a box with no points is rebuilt on every read.
            get
            {
                //重写 BoundingBox属性 
                if (mBoundBox != null && !mBoundBox.IsEmpty)
                    return mBoundBox;
                // The box is created on first use and then reused, so later AddPoint calls from
                // the drawing methods grow this same instance.
                if (mBoundBox == null)
                    mBoundBox = new Box();
                for (int i = 0; i < VertexList.Count; i++)
                {
                    Vertex ver = VertexList[i];
                    mBoundBox.AddPoint(ver.VertexPoint);
                    // Only a bulged vertex that has a following vertex contributes an arc; the
                    // last vertex has no segment after it.
                    if (ver.Bulge != 0 && i != VertexList.Count - 1)
                    {
                        // This is the sagitta of the arc, half the chord times the bulge. Example:
                        // a chord of 10 with bulge 1 (a half circle) gives h = 5, which equals the
                        // radius.
                        double h = (ver.Distance3D(VertexList[i + 1]) / 2) * ver.Bulge;
                        // The arc midpoint is the chord midpoint moved perpendicular to the chord
                        // by -h, so the sign of the bulge picks the side.
                        MiviTro.Geometry.gPoint pt = MiviTro.Geometry.gPoint.MidPoint(ver, VertexList[i + 1]).Polar(ver.GetAngle(VertexList[i + 1]) + Math.PI / 2.0f, -h);
                        mBoundBox.AddPoint(pt);

                        // Label boxes are added here only for bulged segments; for straight runs,
                        // DrawTextEx adds label boxes while drawing.
                        if (ShowText || ShowLen)
                        {
                            grTextStyle ts = TextStyle.GrTextStyle;
                            // Scale from text-style units to drawing units, so that the glyph
                            // ascent becomes mTextHeight.
                            double hh = mTextHeight / ts.Ascent;
                            string txt = "";
                            // Uses the same text choice as the drawing code, but without the group
                            // prefix. The format "(#)" puts the rounded length inside literal
                            // parentheses, so 12.6 shows as (13) and 0 shows as ().
                            if (ShowText && ShowLen)
                                txt = mText + Length.ToString("(#)");
                            else if (ShowText)
                                txt = mText;
                            else
                                txt = Length.ToString("(#)");

                            // The base text box is scaled to text height, rotated to the chord
                            // angle, then moved so its center lies mTextHeight/2 beyond the arc
                            // midpoint on the chord's perpendicular.
                            Box bb = ts.GetBaseTextBox(txt, ts.Extra);
                            Matrix m = new Matrix();
                            m.ScaleMatrix(hh, hh, hh);
                            bb.TransformBy(m);

                            m = new Matrix();
                            m.RotateZMatrix(ver.GetAngle(VertexList[i + 1]));
                            bb.TransformBy(m);


                            m = new Matrix();
                            m.TranslateMatrix(pt.Polar(ver.GetAngle(VertexList[i + 1]) + Math.PI / 2.0f, mTextHeight / 2.0f) - bb.MidPoint);
                            bb.TransformBy(m);

                            mBoundBox.AddBox(bb);
                        }
                    }
                }

                // Grows the box by mWidth so that the walls, which are drawn mWidth/2 off the
                // centerline, stay inside it.
                mBoundBox.AddWidth(mWidth);
                mBoundBox.ExpandBy(mWidth);
                return mBoundBox; 
            }
        }

        public override void Serialize(MiviTro.Serialize.Serializer serializer)
        {
            // Base fields are written first. The three names below must match the names
            // DeSerialize checks for.
            base.Serialize(serializer);
            serializer.Serialize(mWidth, "Width");
            serializer.Serialize(mHeight, "Height");
            serializer.Serialize(mType, "Type");
        }

        public override bool DeSerialize(MiviTro.Serialize.DeSerializer deserializer, string fieldname, object value)
        {
            // The base class gets the first chance at each field. A name it does not handle falls
            // through to the three names written by Serialize; any other name returns false so the
            // caller knows the field was not consumed.
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            // The casts expect the stored types: double for Width and Height, and eLineType for
            // Type.
            if (fieldname == "Width")
                mWidth = (double)value;
            else if (fieldname == "Height")
                mHeight = (double)value;
            else if (fieldname == "Type")
                mType = (eLineType)value;
            else
                return false;
            return true;
        }


		/// <summary>
		/// Draws nothing. Labels for straight runs are drawn by DrawTextEx, which DrawLine and
		/// Draw3DLine call for each run.
		/// </summary>
		protected override void DrawText(MiviTro.Render.vdRender render, MiviTro.Geometry.gPoint mStartPoint, MiviTro.Geometry.gPoint mEndPoint)
		{

		}

        //画弧线文字
        protected override void DrawArcText(MiviTro.Render.vdRender render, MiviTro.Geometry.Vertex mmStartPoint, MiviTro.Geometry.Vertex mmEndPoint)
        {
            // Draws the label of a bulged segment beside its arc, offset from the arc midpoint by
            // half the label height, half the pen width and half the pipe width. It returns early
            // when neither the text nor the length is shown.
            if (!ShowText && !ShowLen)
                return;
            // Skips labels that would be under four pixels tall on screen. Example: with PixelSize
            // 0.5, any mTextHeight below 2 is not drawn.
            if (render.PixelSize * 4 > mTextHeight)
                return;

            // Only these copies are swapped below, so the caller's vertexes stay unchanged; the
            // bulge and the sagitta are still read from the originals.
            Vertex mStartPoint = new Vertex(mmStartPoint);
            Vertex mEndPoint = new Vertex(mmEndPoint);

            bool change = false;
            double dAngle = mStartPoint.GetAngle(mEndPoint);

            // Brings the chord angle into the range 0 to 2π so the quadrant test below works for
            // any input angle.
            while (dAngle > 2 * Math.PI)
            {
                dAngle -= 2 * Math.PI;
            }

            while (dAngle < (0.0))
            {
                dAngle += 2 * Math.PI;
            }

            // A chord pointing leftward would give upside-down text, so its ends are swapped to
            // turn it 180°. Example: 200° becomes 20°. The change flag records the swap so the
            // side offset can be flipped back.
            if (dAngle > Math.PI / 2.0 && dAngle < 1.5 * Math.PI) // > 90 && < 270
            {
                Vertex ev = mEndPoint;
                mEndPoint = mStartPoint;
                mStartPoint = ev;

                change = true;
            }

            // Sagitta taken from the original, unswapped ends: half the chord times the bulge.
            double h = (mmStartPoint.Distance3D(mmEndPoint) / 2) * mmStartPoint.Bulge;

            grTextStyle ts = TextStyle.GrTextStyle;
            // Builds the text frame from the entity coordinate system, scaled to text height,
            // rotated to the possibly swapped chord, and moved to the chord midpoint.
            Matrix m = new Matrix();
            m.CopyFrom(ECSMatrix);
            double hh = mTextHeight / ts.Ascent;
            m.ScaleMatrix(hh, hh, hh);
            m.RotateZMatrix(mStartPoint.GetAngle(mEndPoint));
            m.TranslateMatrix((mStartPoint + mEndPoint) / 2);

            render.PushMatrix(m);
            Matrix m2 = new Matrix();
            string txt = "";
            if (ShowText && ShowLen)
                txt = mText + Length.ToString("(#)");
            else if (ShowText)
                txt = mText;
            else if (ShowLen)
                txt = Length.ToString("(#)");

            // When isGroup() returns true and there is text, a group marker is put in front of the
            // label.
            if (txt != "" && isGroup())
                txt = "[组]" + txt;

            // Perpendicular offset in scaled text units, which is why each term is divided by hh:
            // half the label height, plus half the pen width, plus half the pipe width, so the
            // label clears the wall.
            double dY = ts.GetBaseTextBox(txt, ts.Extra).Height / 2 + (PenWidth / 2 / hh) + (mWidth / 2 / hh);
            // The bulge sign chooses the side of the chord, and subtracting h/hh shifts the label
            // by the sagitta toward the arc. Example: chord 10 with bulge 1 gives h = 5, a shift
            // of 5/hh text units.
            if (mmStartPoint.Bulge > 0)
                dY = -dY;

            dY -= h / hh;

            // Reverses the side change caused by swapping the ends, so the label stays on the
            // arc's side.
            if (change)
                dY = -dY;

            // Centers the label box on the offset point by subtracting the box's own midpoint.
            m2.TranslateMatrix(new gPoint(0, dY, 0) - ts.GetBaseTextBox(txt, ts.Extra).MidPoint);

            render.PushMatrix(m2);
            render.DrawString(this, ts, ts.Extra, txt, null);

            // Both pushed matrices are popped, so later drawing is not left inside the text frame.
            render.PopMatrix();
            render.PopMatrix();
        }

        /// <summary>
        /// Draws the label of a straight run centered on the run and set off to one side. It uses
        /// the same text rules and four-pixel size cutoff as DrawArcText.
        /// </summary>
        void DrawTextEx(vdRender render, gPoint mStartPoint, gPoint mEndPoint)
        {
            if (!ShowText && !ShowLen)
                return;
            if (render.PixelSize * 4 > mTextHeight)
                return;
            gPoint ptEnd = new gPoint( mEndPoint);
            gPoint ptStart = new gPoint(mStartPoint);
            double dAngle = ptStart.GetAngle(ptEnd);
            while (dAngle > 2 * Math.PI)
            {
                dAngle -= 2 * Math.PI;
            }

            while (dAngle < (0.0))
            {
                dAngle += 2 * Math.PI;
            }

            // Leftward runs are reversed so the text reads left to right. There is no flag here,
            // so after a swap the positive offset falls on the other side of the run.
            if (dAngle > Math.PI / 2.0 && dAngle < 1.5 * Math.PI) // > 90 && < 270
            {
                gPoint ev = ptEnd;
                ptEnd = ptStart;
                ptStart = ev;
            }
            grTextStyle ts = TextStyle.GrTextStyle;
            Matrix m = new Matrix();
            m.CopyFrom(ECSMatrix);
            double h = mTextHeight / ts.Ascent;
            m.ScaleMatrix(h, h, h);
            m.RotateZMatrix(ptStart.GetAngle(ptEnd));
            m.TranslateMatrix((ptStart + ptEnd) / 2);
            render.PushMatrix(m);
            Matrix m2 = new Matrix();
            string txt = "";
            if (ShowText && ShowLen)
                txt = mText + Length.ToString("(#)");
            else if (ShowText)
                txt = mText;
            else if (ShowLen)
                txt = Length.ToString("(#)");

            if (txt != "" && isGroup())
                txt = "[组]" + txt;

            // Offsets the label by half its height plus half the pipe width (both in text units)
            // and half the pen width, then centers it by subtracting its own midpoint.
            m2.TranslateMatrix(new gPoint(0, ts.GetBaseTextBox(txt, ts.Extra).Height / 2 + mWidth / 2 / h + PenWidth / 2, 0) - ts.GetBaseTextBox(txt, ts.Extra).MidPoint);

            render.PushMatrix(m2);
            render.DrawString(this, ts, ts.Extra, txt, null);

            render.PopMatrix();
            render.PopMatrix();

            // In the normal view mode, the label's base text box, still in text-style units, is
            // also added to BoundingBox.
            if (ViewModal == ViewModal.NormalModal)
            {
                BoundingBox.AddBox(ts.GetBaseTextBox(txt, ts.Extra));
            }
        }

        //画直线
        protected override void DrawLine(vdRender render)
        {
            // Draws the 2D pipe. The variables ptStart, ptStart1 and ptStart2 carry the centerline
            // start and the two wall starts of the current run from one vertex to the next, so
            // each run begins where the previous elbow ended.
            gPoint ptStart = null, ptEnd = null, ptStart1 = null, ptEnd1 = null, ptStart2 = null, ptEnd2 = null;
            // A path needs at least two vertexes.
            if (mVertexes.Count < 2)
                return;
            // A single bulged segment is handed to DrawArcLine. Paths with more vertexes are drawn
            // as straight runs by the loop below.
            if (Math.Abs(mVertexes[0].Bulge) > 0.0001 && mVertexes.Count == 2) //弧线并且，vertex个数只有两个，绘制弧线。
            {
                DrawArcLine(render);
                return;
            }
            for (int i = 0; i < mVertexes.Count; i++)
            {
                if (i == 0)
                {
                    ptStart = mVertexes[0].VertexPoint;

                    // The wall starts lie mWidth/2 to the left and right of the first vertex,
                    // perpendicular to the first segment; the line drawn between them is the start
                    // cap.
                    ptStart1 = ptStart.Polar(Math.PI / 2.0f + ptStart.GetAngle(mVertexes[1].VertexPoint), mWidth / 2);
                    ptStart2 = ptStart.Polar(Math.PI / 2.0f + ptStart.GetAngle(mVertexes[1].VertexPoint), -mWidth / 2);
                    render.DrawLine(this, ptStart1, ptStart2);
                    BoundingBox.AddPoint(ptStart1);
                    BoundingBox.AddPoint(ptStart2);
                }
                else if (i == mVertexes.Count - 1)
                {
                    ptEnd = mVertexes[i].VertexPoint;

                    // The direction of the last run is taken from ptStart, which after an elbow is
                    // the point where the run leaves that elbow.
                    ptEnd1 = ptEnd.Polar(Math.PI / 2.0f + ptStart.GetAngle(ptEnd), mWidth / 2);
                    ptEnd2 = ptEnd.Polar(Math.PI / 2.0f + ptStart.GetAngle(ptEnd), -mWidth / 2);

                    render.DrawLine(this, ptStart, ptEnd);
                    render.DrawLine(this, ptStart1, ptEnd1);
                    render.DrawLine(this, ptStart2, ptEnd2);

                    render.DrawLine(this, ptEnd1, ptEnd2);

                    DrawTextEx(render, ptStart, ptEnd);

                    BoundingBox.AddPoint(ptEnd1);
                    BoundingBox.AddPoint(ptEnd2);
                }
                else
                {
                    ptEnd = mVertexes[i].VertexPoint;

                    // dStart is the incoming direction at the corner and dEnd is the outgoing
                    // direction.
                    double dStart = ptStart.GetAngle(ptEnd);
                    double dEnd = mVertexes[i].VertexPoint.GetAngle(mVertexes[i + 1].VertexPoint);

                    // The run stops short of the corner by |tan(turn/2)| × mWidth, the tangent
                    // length of an elbow whose centerline radius is mWidth. Example: a 90° turn
                    // gives tan 45° = 1, so the run ends mWidth before the corner.
                    ptEnd = ptEnd.Polar(dStart, -Math.Abs(Math.Tan((dEnd - dStart) / 2)) * mWidth);
                    // The trimmed end takes the corner vertex's z.
                    ptEnd.z = mVertexes[i].VertexPoint.z;

                    ptEnd1 = ptEnd.Polar(Math.PI / 2.0f + dStart, mWidth / 2);
                    ptEnd2 = ptEnd.Polar(Math.PI / 2.0f + dStart, -mWidth / 2);

                    render.DrawLine(this, ptStart, ptEnd);
                    render.DrawLine(this, ptStart1, ptEnd1);
                    render.DrawLine(this, ptStart2, ptEnd2);

                    render.DrawLine(this, ptEnd1, ptEnd2);

                    DrawTextEx(render, ptStart, ptEnd);

                    BoundingBox.AddPoint(ptEnd1);
                    BoundingBox.AddPoint(ptEnd2);

                    //画弯头--------------------------------------------------------------------

                    MiviTro.Professional.vdFigures.vdArc arc = new MiviTro.Professional.vdFigures.vdArc();

                    Matrix m = new Matrix();

                    // The elbow center lies mWidth from the trimmed end, perpendicular to the
                    // incoming run. The sign of the area of the triangle formed by the trimmed
                    // end, the corner and the next vertex follows the turn direction and picks the
                    // side and the angle pair.
                    gPoint cc = ptEnd.Polar(Math.PI / 2.0f + dStart, -mWidth);
                    gPoints pp = new gPoints();

                    pp.Add(ptEnd);
                    pp.Add(mVertexes[i].VertexPoint);
                    pp.Add(mVertexes[i + 1].VertexPoint);
                    if (pp.Area() > 0)
                    {
                        arc.Center = cc;
                        m.TranslateMatrix(cc);
                        arc.StartAngle = (dEnd + Math.PI / 2.0f);
                        arc.EndAngle = (dStart + Math.PI / 2.0f);
                    }
                    else
                    {
                        cc = ptEnd.Polar(Math.PI / 2.0f + dStart, mWidth);
                        arc.Center = cc;
                        m.TranslateMatrix(cc);
                        arc.StartAngle = (dStart - Math.PI / 2.0f);
                        arc.EndAngle = (dEnd - Math.PI / 2);
                    }

                    // Three arcs share the same center. Radii mWidth/2 and 3·mWidth/2 are the
                    // walls (mWidth ∓ mWidth/2) and radius mWidth is the centerline. Example:
                    // mWidth 2 gives radii 1, 2 and 3.
                    arc.Radius = mWidth / 2;
                    // The sampling tolerance is the pixel size converted by the current y scale,
                    // so the arc is sampled more finely as the view zooms in.
                    MiviTro.Geometry.gPoints pts = arc.GetSamplePoints(render.CurveResolution, render.PixelSize / Math.Abs(render.CurrentMatrix.Properties.Scales.y));
                    m.Transform(pts);
                    render.DrawPLine(this, pts);
                    BoundingBox.AddPoints(pts);

                    // The centerline arc is drawn but not added to BoundingBox, because it lies
                    // between the two wall arcs.
                    arc.Radius = mWidth;
                    pts = arc.GetSamplePoints(render.CurveResolution, render.PixelSize / Math.Abs(render.CurrentMatrix.Properties.Scales.y));
                    m.Transform(pts);
                    render.DrawPLine(this, pts);

                    arc.Radius = mWidth*3/ 2;
                    pts = arc.GetSamplePoints(render.CurveResolution, render.PixelSize / Math.Abs(render.CurrentMatrix.Properties.Scales.y));
                    m.Transform(pts);
                    render.DrawPLine(this, pts);
                    BoundingBox.AddPoints(pts);

                    // The next run starts the same tangent length past the corner along the
                    // outgoing direction, and its start cap is drawn across that point.
                    ptStart = mVertexes[i].VertexPoint.Polar(dEnd, Math.Abs(Math.Tan((dEnd - dStart) / 2)) * mWidth);
                    ptStart.z = mVertexes[i].z;

                    ptStart1 = ptStart.Polar(Math.PI / 2.0f + dEnd, mWidth / 2);
                    ptStart2 = ptStart.Polar(Math.PI / 2.0f + dEnd, -mWidth / 2);

                    render.DrawLine(this, ptStart1, ptStart2);
                    BoundingBox.AddPoint(ptStart1);
                    BoundingBox.AddPoint(ptStart2);

                }
            }
        }

        /// <summary>
        /// Draws a bulged path as a centerline polyline, sampling each bulged segment as an arc,
        /// then draws the two walls as curves offset by ±mWidth/2. Each sampled arc also gets
        /// radial caps at both ends, spanning r - mWidth/2 to r + mWidth/2.
        /// </summary>
        protected virtual void DrawArcLine(vdRender render)
        {
            gPoints pp = new gPoints();
            // SegmentPoints records, for each arc sample, the index of the vertex whose segment
            // that sample belongs to.
            pp.SegmentPoints = new Int32Array();
            for (int i = 0; i < VertexList.Count; i++)
            {
                MiviTro.Geometry.Vertex ver = VertexList[i];

                if (i == VertexList.Count - 1)
                {
                    // The last vertex ends the polyline and the loop.
                    pp.Add(ver);
                    render.DrawPLine(this, pp);
                    break;
                }

                if (Math.Abs(ver.Bulge) < 0.0001)
                {
                    pp.Add(ver);
                    render.DrawPLine(this, pp);
                }
                else
                {
                    gPoint cc = new gPoint();
                    double r = 0.0f;
                    double d1 = 0.0f;
                    double d2 = 0.0f;
                    // bulge2Arc gives the arc's center, radius and start and end angles. If it
                    // fails, the vertex is added as a plain straight point.
                    if (MiviTro.DrawElements.grBulgePline.bulge2Arc(ver, VertexList[i + 1], ref cc, ref r, ref d1, ref d2))
                    {
                        {
                            int res = render.CurveResolution;
                            double e = render.PixelSize / Math.Abs(render.CurrentMatrix.Properties.Scales.y);
                            int res1 = res;
                            double e1 = e;
                            // Without a screen resolution or pixel size, the code falls back to
                            // 500 and 1, or to the active layout's values when a document is
                            // attached.
                            if (res == 0 || e == 0)
                            {
                                res1 = 500;
                                e1 = 1;
                                if (Document != null)
                                {
                                    res1 = Document.ActiveLayOut.CurveResolution;
                                    e1 = Document.ActiveLayOut.PixelSize;
                                }
                            }

                            int res2 = 8;

                            // A set resolution with a zero pixel size is used directly as the
                            // segment count. Otherwise the count comes from the resolution, the
                            // tolerance, the radius and the sweep d2 - d1.
                            if (res > 0 && e == 0.0)
                            {
                                res2 = res;
                            }
                            else
                            {
                                res2 = Globals.getArcNumSegments(res1, e1, r, d2 - d1);
                            }


                            gPoints pp1 = Globals.GetArcSamplePoints(res2, r, d1, d2);
                            // The exact end point at angle d2 is appended to the samples. For a
                            // negative (clockwise) bulge, the whole list is reversed.
                            pp1.Add(gPoint.Polar(new gPoint(), d2, r));
                            if (ver.Bulge < 0.0)
                            {
                                pp1.Reverse();
                            }
                            Matrix m = new Matrix();
                            m.IdentityMatrix();
                            // The samples are built around the origin, so only a translation to
                            // the arc center is needed.
                            m.TranslateMatrix(cc.x, cc.y, cc.z);
                            // The last sample is left out; the next vertex supplies that point
                            // when it is added.
                            for (int u = 0; u < pp1.Count - 1; u++)
                            {
                                pp.SegmentPoints.AddItem(i);
                                pp.Add(m.Transform(pp1[u]));
                            }

                            render.DrawPLine(this, pp);

                            // These two radial lines cap the pipe at the arc's start and end
                            // angles.
                            render.DrawLine(this, cc.Polar(d1, r - mWidth / 2), cc.Polar(d1, r + mWidth / 2));
                            render.DrawLine(this, cc.Polar(d2, r - mWidth / 2), cc.Polar(d2, r + mWidth / 2));
                        }
                    }
                    else
                    {
                        pp.Add(ver);
                        render.DrawPLine(this, pp);
                    }
                }
            }

            

            // The walls are the path offset by half the width on each side. A null result draws no
            // wall on that side.
            vdCurves curs =  getOffsetCurve(mWidth / 2);
            if (curs != null)
            {
                foreach (vdCurve cur in curs)
                {
                    gPoints pts = cur.GetSamplePoints(0, 0);
                    if (pts.Count > 0)
                    {
                        render.DrawPLine(this, pts);
                    }
                }
            }

            curs = getOffsetCurve(-mWidth / 2);
            if (curs != null)
            {
                foreach (vdCurve cur in curs)
                {
                    gPoints pts = cur.GetSamplePoints(0, 0);
                    if (pts.Count > 0)
                    {
                        render.DrawPLine(this, pts);
                    }
                }
            }

           
        }

        //画3D直线
        protected override void Draw3DLine(vdRender render)
        {
            // Sweeps the profile along each straight run and along an elbow arc at each inner
            // vertex. It uses the same trimming and elbow center as DrawLine, and labels each run
            // with DrawTextEx.
            gPoint ptStart = null, ptEnd = null;
            if (mVertexes.Count < 2)
                return;
            if (Math.Abs(mVertexes[0].Bulge) > 0.0001 && mVertexes.Count == 2) //弧线并且，vertex个数只有两个，绘制弧线。
            {
                Draw3DArc(render);
                return;
            }

            gPoint ptCenter;
            vdFigure fig;
            // Square uses an mWidth by mHeight rectangle, with ptCenter at its middle so the path
            // runs through its center. Any other type uses a circle of diameter mWidth centered on
            // the path.
            if (mType == eLineType.Square)
            {
                ptCenter = new gPoint(mWidth / 2, mHeight / 2, 0);
                fig = new vdRect();
                (fig as vdRect).Width = mWidth;
                (fig as vdRect).Height = mHeight;
                fig.MatchProperties(this, Document);
            }
            else
            {
                ptCenter = new gPoint(0, 0, 0);
                fig = new vdCircle();
                (fig as vdCircle).Radius = mWidth / 2;
                fig.MatchProperties(this, Document);
            }
         

            for(int i = 0; i < mVertexes.Count; i ++)
            {
                if(i == 0)
                {
                    ptStart = mVertexes[0].VertexPoint;
                }
                else if(i == mVertexes.Count - 1)
                {
                    ptEnd = mVertexes[i].VertexPoint;

                    vdLine line = new vdLine(ptStart, ptEnd);
                    line.ExtrusionVector = new Vector(0, 0, 1);
                    // Each swept run is drawn as a polyface, and its vertexes are then added to
                    // BoundingBox.
                    vdPolyface ppf = Generate3dPathSection(line, fig, ptCenter, 0, 0);
                    render.DrawPolyface(this, ppf.FaceList, ppf.VertexList);

                    DrawTextEx(render, ptStart, ptEnd);

                    BoundingBox.AddPoints(ppf.VertexList);
                }
                else
                {
                    ptEnd = mVertexes[i].VertexPoint;

                    double dStart = ptStart.GetAngle(ptEnd);
                    double dEnd = mVertexes[i].VertexPoint.GetAngle(mVertexes[i + 1].VertexPoint);

                    ptEnd = ptEnd.Polar(dStart, -Math.Abs(Math.Tan((dEnd - dStart) / 2)) * mWidth);
                    ptEnd.z = mVertexes[i].VertexPoint.z;

                    vdLine line = new vdLine(ptStart, ptEnd);
                    line.ExtrusionVector = new Vector(0, 0, 1);
                    vdPolyface ppf = Generate3dPathSection(line, fig, ptCenter, 0, 0);
                    render.DrawPolyface(this, ppf.FaceList, ppf.VertexList);

                    DrawTextEx(render, ptStart, ptEnd);

                    BoundingBox.AddPoints(ppf.VertexList);

                    //画弯头--------------------------------------------------------------------

                    vdArc arc = new vdArc();

                    Matrix m = new Matrix();

                    gPoint cc = ptEnd.Polar(Math.PI / 2.0f + dStart, -mWidth);
                    gPoints pp = new gPoints();

                    pp.Add(ptEnd);
                    pp.Add(mVertexes[i].VertexPoint);
                    pp.Add(mVertexes[i + 1].VertexPoint);
                    if (pp.Area() > 0)
                    {
                        arc.Center = cc;
                        m.TranslateMatrix(cc);
                        arc.StartAngle = (dEnd + Math.PI / 2.0f);
                        arc.EndAngle = (dStart + Math.PI / 2.0f);
                    }
                    else
                    {
                        cc = ptEnd.Polar(Math.PI / 2.0f + dStart, mWidth);
                        arc.Center = cc;
                        m.TranslateMatrix(cc);
                        arc.StartAngle = (dStart - Math.PI / 2.0f);
                        arc.EndAngle = (dEnd - Math.PI / 2);
                    }

                    // Only the centerline radius mWidth is needed here, because the swept profile
                    // provides the walls.
                    arc.Radius = mWidth;

                    arc.ExtrusionVector = new Vector(0, 0, 1);
                    vdPolyface ppf2 = Generate3dPathSection(arc, fig, ptCenter, 10, 0);
                    render.DrawPolyface(this, ppf2.FaceList, ppf2.VertexList);


                    // As in DrawLine, the next run starts the tangent length past the corner along
                    // the outgoing direction.
                    ptStart = mVertexes[i].VertexPoint.Polar(dEnd, Math.Abs(Math.Tan((dEnd - dStart) / 2)) * mWidth);
                    ptStart.z = mVertexes[i].z;

                    BoundingBox.AddPoints(ppf2.VertexList);
                }
            }
        }

        /// <summary>
        /// Sweeps the profile along the whole bulged path as one polyline and labels the first
        /// segment with DrawArcText.
        /// </summary>
        protected virtual void Draw3DArc(vdRender render)
        {
            if (mVertexes.Count < 2)
                return;

            gPoint ptCenter;
            vdFigure fig;
            if (mType == eLineType.Square)
            {
                ptCenter = new gPoint(mWidth / 2, mHeight / 2, 0);
                fig = new vdRect();
                (fig as vdRect).Width = mWidth;
                (fig as vdRect).Height = mHeight;
                fig.MatchProperties(this, Document);
            }
            else
            {
                ptCenter = new gPoint(0, 0, 0);
                fig = new vdCircle();
                (fig as vdCircle).Radius = mWidth / 2;
                fig.MatchProperties(this, Document);
            }

            vdPolyline curve = new vdPolyline();
            curve.VertexList.AddRange(mVertexes);
            curve.ExtrusionVector = new Vector(0, 0, 1);
            // The fourth argument is round(|bulge × 20|). Example: bulge 0.5 gives 10, and bulge
            // 0.02 gives 0.
            vdPolyface ppf = Generate3dPathSection(curve, fig, ptCenter, (int)Math.Round(Math.Abs(VertexList[0].Bulge * 20)), 0);
            render.DrawPolyface(this, ppf.FaceList, ppf.VertexList);

            DrawArcText(render, VertexList[0], VertexList[1]);
            BoundingBox.AddPoints(ppf.VertexList);
        }

        /// <summary>
        /// Copies the base properties first. Only when the source is a CLine does it also copy
        /// width, height, type and attached items.
        /// </summary>
        public override void MatchProperties(vdPrimary _from, vdDocument thisdocument)
        {
            base.MatchProperties(_from, thisdocument);
            CLine m = _from as CLine;
            if (m == null)
                return;
            mWidth = m.Width;
            mHeight = m.Height;
            mType = m.Type;
            // A new array is filled with the source's items, so later adds or removes on one list
            // do not change the other.
            this.AttachedGJS = new vdArray<XDItem>();
            foreach (XDItem item in m.AttachedGJS)
            {
                this.AttachedGJS.AddItem(item);
            }
        }

        //连续画地沟
        public static CLine CmdSquaPipe(vdDocument document)
        {
            // Builds a pipe from a first point plus any number of further points. It stops when
            // the point prompt returns anything other than Normal, and returns the new CLine, or
            // null when cancelled or when fewer than two vertexes were given.
            document.Prompt("请选择第一个点:");
            object value = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (value == null || !(value is gPoint))
                return null;
            gPoint ptEnd;
            gPoint ptStart = value as gPoint;

            CLine mDirLine = new CLine();
            mDirLine.SetUnRegisterDocument(document);
            // The figure enters the layout before any further point is picked, so it shows while
            // points are added.
            document.ActiveLayOut.Entities.AddItem(mDirLine);
            mDirLine.InitializeProperties();
            mDirLine.setDocumentDefaults();
            // Picked points come in user coordinates and are stored in world coordinates.
            ptStart = document.User2WorldMatrix.Transform(ptStart);
            mDirLine.VertexList.Add(ptStart);

            StatusCode scode = StatusCode.Normal;

            while (scode == StatusCode.Normal)
            {
                document.Prompt("下一点:");
                scode = document.ActionUtility.getUserRefPoint(ptStart, out ptEnd);
                document.Prompt(null);
                if (scode == StatusCode.Normal)
                {
                    if (mDirLine.VertexList.Count > 1)
                        mDirLine.Invalidate();
                    ptEnd = document.User2WorldMatrix.Transform(ptEnd);
                    mDirLine.VertexList.Add(ptEnd);
                    ptStart.CopyFrom(ptEnd);
                    mDirLine.Update();
                    mDirLine.Invalidate();
                    document.Redraw(true);
                }
            }
            // A line holding only its start point is removed from the layout again.
            if (mDirLine.VertexList.Count > 1)
            {
                mDirLine.Update();
                mDirLine.Invalidate();
                document.Redraw(true);
                return mDirLine;
            }
            else
            {
                document.ActiveLayOut.Entities.RemoveItem(mDirLine);
                return null;
            }
        }

        //画一段地沟
        public static CLine CmdSquaPipeSimple(vdDocument document)
        {
            // Builds one straight pipe from two picked points. It returns null if the first point
            // is not given, and otherwise removes the figure it already added.
            document.Prompt("请选择第一个点:");
            object value = document.ActionUtility.getUserPoint();
            document.Prompt(null);
            if (value == null || !(value is gPoint))
                return null;
            gPoint ptEnd;
            gPoint ptStart = value as gPoint;

            CLine mDirLine = new CLine();
            mDirLine.SetUnRegisterDocument(document);
            document.ActiveLayOut.Entities.AddItem(mDirLine);
            mDirLine.InitializeProperties();
            mDirLine.setDocumentDefaults();
            ptStart = document.User2WorldMatrix.Transform(ptStart);
            mDirLine.VertexList.Add(ptStart);

            document.Prompt("请选择终点:");

            // Escape returns null and removes the figure already added; any other non-point result
            // leaves ptEnd null and also removes it.
            value = document.ActionUtility.getUserRefPointLine(ptStart);

            if (value == null)
            {
                document.ActiveLayOut.Entities.RemoveItem(mDirLine);
                return null;
            }

            ptEnd = null;
            if(value is gPoint)
            {
                ptEnd = (gPoint)value;
            }                
            document.Prompt(null);

            if (ptEnd == null)
            {
                document.ActiveLayOut.Entities.RemoveItem(mDirLine);
                return null;
            }

            // The end point is stored in world coordinates, like the start point.
            ptEnd = document.User2WorldMatrix.Transform(ptEnd);

            mDirLine.VertexList.Add(ptEnd);
            mDirLine.Update();
            mDirLine.Invalidate();
            document.Redraw(true);
            return mDirLine;
        }

        //连续画地沟
        public static bool CmdContinueSquaPipe(vdDocument document, string Text, double TextHeight, double dis)
        {
            // Builds one pipe with the given label text, text height and width from points picked
            // through a rubber-band ActionLine anchored at the last point. It returns false only
            // when the first point is not given.
            document.Prompt("请输入起始点:");
            gPoint ptStart;
            StatusCode code = document.ActionUtility.getUserPoint(out ptStart);
            document.Prompt(null);
            if (code != StatusCode.Normal)
            {
                document.Prompt(null);
                return false;
            }

            // Points are flattened to z = 0. ptList keeps them in user coordinates, and its top
            // point anchors the next rubber band.
            ptStart.z = 0;
            gPoint ptStart0 = ptStart;

            Stack<gPoint> ptList = new Stack<gPoint>();
            ptList.Push(new gPoint(ptStart));

            CLine line = new CLine();
            line.InitializeProperties();
            line.Text = Text;
            line.TextHeight = TextHeight;
            line.Width = dis;

            line.VertexList.Add(document.User2WorldMatrix.Transform(new gPoint(ptStart)));

            while (code == StatusCode.Normal)
            {
                MiviTro.Professional.CommandActions.ActionLine aline = new MiviTro.Professional.CommandActions.ActionLine(ptList.Peek(), document.ActiveLayOut);

                document.Prompt("下一个点:");
                document.ActionAdd(aline);
                code = aline.WaitToFinish();
                if (code == StatusCode.Normal)
                {
                    ptStart = aline.Value as gPoint;
                    if (ptStart != null)
                        ptStart.z = 0;
                    // "Close" adds a copy of the first point and ends the loop after it. An empty
                    // string ends the loop without adding a point.
                    if (aline.Value is String && string.Compare(aline.Value as String, "Close") == 0)
                    {
                        ptStart = (gPoint)ptStart0.Clone();
                        code = StatusCode.NotFinished;
                    }

                    if (aline.Value is String && string.Compare(aline.Value as String, "") == 0)
                    {
                        code = StatusCode.NotFinished;
                    }
                    else
                    {
                        // Only the new vertex is turned into world coordinates as it is added.
                        line.VertexList.Add(document.User2WorldMatrix.Transform(new gPoint(ptStart)));
                        ptList.Push(new gPoint(ptStart));
                        line.Update();
                        // The line enters the layout once it has its second vertex, that is, when
                        // the stack first holds two points.
                        if (ptList.Count == 2)
                            document.ActionLayout.Entities.AddItem(line);
                        line.Invalidate();
                        document.ActionDrawFigure(line);
                    }
                }
            }

            document.Prompt(null);
            return true;
        }

        //画一连串地沟
        public static bool CmdBreakSquaPipe(vdDocument document, string Text, double TextHeight, double dis)
        {
            // Repeats two steps: pick a start point, then one end point, and add a separate
            // two-vertex pipe for that pair. It returns false when a start point is not given, and
            // true when the end prompt ends without a point.
            while (true)
            {
                document.Prompt("请输入起始点:");
                gPoint ptStart;
                StatusCode code = document.ActionUtility.getUserPoint(out ptStart);
                document.Prompt(null);
                if (code != StatusCode.Normal)
                {
                    document.Prompt(null);
                    return false;
                }

                ptStart.z = 0;
                // Here each point is turned into world coordinates as soon as it is picked, so
                // ptList holds world points.
                ptStart = document.User2WorldMatrix.Transform(ptStart);
                gPoint ptStart0 = ptStart;

                Stack<gPoint> ptList = new Stack<gPoint>();
                ptList.Push(new gPoint(ptStart));


                if (code == StatusCode.Normal)
                {
                    MiviTro.Professional.CommandActions.ActionLine aline = new MiviTro.Professional.CommandActions.ActionLine(ptList.Peek(), document.ActiveLayOut);

                    document.Prompt("下一个点:");
                    document.ActionAdd(aline);
                    code = aline.WaitToFinish();
                    if (code == StatusCode.Normal)
                    {
                        ptStart = aline.Value as gPoint;
                        if (ptStart != null)
                        {
                            ptStart.z = 0;
                            ptStart = document.User2WorldMatrix.Transform(ptStart);
                        }

                        if (aline.Value is String && string.Compare(aline.Value as String, "Close") == 0)
                        {
                            ptStart = (gPoint)ptStart0.Clone();
                            code = StatusCode.NotFinished;
                        }

                        if (aline.Value is String && string.Compare(aline.Value as String, "") == 0)
                        {
                            code = StatusCode.NotFinished;
                        }
                        else
                        {
                            CLine line = new CLine();
                            line.InitializeProperties();
                            line.Text = Text;
                            line.TextHeight = TextHeight;
                            line.Width = dis;

                            line.VertexList.Add(ptList.Peek());
                            line.VertexList.Add(ptStart);
                            ptList.Clear();
                            document.ActionLayout.Entities.AddItem(line);
                            line.Invalidate();
                            document.ActionDrawFigure(line);
                            // Goes back to the start-point prompt for the next, separate segment.
                            continue;
                        }
                    }
                }

                document.Prompt(null);
                return true;
            }
        }

        //连续画地沟
        public static bool CmdContinueArc(vdDocument document, string Text, double TextHeight, double dis)
        {
            // Repeats three picks: a start point, a reference point and an end point, then adds a
            // two-vertex pipe whose first vertex carries the bulge of the arc through them. It
            // returns false when a start point is not given, and true when the reference or end
            // step is cancelled.
            while (true)
            {
                document.Prompt("请选择起始点:");
                gPoint ptEnd;
                object value = document.ActionUtility.getUserPoint();
                document.Prompt(null);
                if (value == null || !(value is gPoint))
                {
                    document.Prompt(null);
                    return false;
                }
                gPoint ptStart = value as gPoint;

                CLine mDirLine = new CLine();
                mDirLine.SetUnRegisterDocument(document);

                mDirLine.InitializeProperties();

                mDirLine.Text = Text;
                mDirLine.TextHeight = TextHeight;
                mDirLine.Width = dis;

                ptStart.z = 0;
                ptStart = document.User2WorldMatrix.Transform(ptStart);
                mDirLine.VertexList.Add(ptStart);

                StatusCode scode;

                document.Prompt("请选择中间参考点:");
                scode = document.ActionUtility.getUserRefPoint(ptStart, out ptEnd);
                document.Prompt(null);
                // Leaving here drops the half-built figure, which has not yet been added to the
                // layout.
                if (scode != StatusCode.Normal)
                    break;

                // The arc action works in user coordinates, so a copy of the stored world vertexes
                // is turned back into user coordinates.
                Vertexes ver = new Vertexes(mDirLine.VertexList);
                document.World2UserMatrix.Transform(ver);

                MiviTro.Professional.CommandActions.ActionPolyLineSecondArcPt arc
                    = new MiviTro.Professional.CommandActions.ActionPolyLineSecondArcPt(ptStart, ptEnd, ver, document.ActiveLayOut);
                document.Prompt("请选择终点:");
                document.ActionAdd(arc);
                scode = arc.WaitToFinish();
                document.Prompt(null);
                if (scode != StatusCode.Normal)
                    break;

                Vertex ver1 = (Vertex)arc.Value;
                // The arc's bulge is stored on the start vertex. This makes the result a
                // two-vertex bulged path, which DrawArcLine and Draw3DArc handle.
                mDirLine.VertexList.Last().Bulge = ver1.Bulge;

                ptStart = new gPoint(ver1);
                ptStart.z = 0;
                ptStart = document.User2WorldMatrix.Transform(ptStart);
                mDirLine.VertexList.Add(ptStart);

                // The figure is added to the layout only after both of its points are set.
                document.ActiveLayOut.Entities.AddItem(mDirLine);
                mDirLine.Update();
                mDirLine.Invalidate();
                document.Prompt(null);

            }
            document.Prompt(null);
            return true;
        }

    }

}
