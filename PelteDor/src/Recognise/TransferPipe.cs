/*
 * Converts a figure picked inside an externally referenced block into BaseLine entities in the
 * active drawing, joining it first with matching pieces across short gaps. ExucateTrans keeps
 * calling TransferFigures until ActName stops being "transfer", which ClearAction does. Each pick
 * clones every entity of the reference document that shares the picked figure's type, pen width,
 * colour, layer and line type into figures. Getfigcol and Compare then join the picked figure with
 * collinear lines or nearest polyline ends, but only when the gap is within sCope and the strip
 * over it holds another line, polyline or text and no insert. The result is mapped into the active
 * drawing, and AutoDraw splits it into two-point BaseLines with bulge, Nums from the combo box and
 * z from Zvalue. MovePoint and RemoveRect manage a yellow highlight rectangle that depends on
 * BKMatrix from the last pick.
 */
using System;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Actions;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Generics;
using MiviTro.Render;
using MiviTro.Serialize;
using PelteDor.Story;
using CFigureBase;

namespace PelteDor.Recognise
{
    public class TransferPipe
    {
        MiviTroBaseControl vDraw;
        PelteDor.Story.ManualDrawEntity manualDrawEntity;
        PelteDor.Story.CadOperate cadOperate;

        /// <summary>
        /// Document of the external reference behind the last picked insert; set in TransferFigures
        /// and used by both IsValidSplitFigure overloads, which build their gap selections in it.
        /// </summary>
        private vdDocument pDoc = null;
        private vdDocument Doc = null;
        /// <summary>
        /// Highlight rectangle created lazily by MovePoint and dropped by RemoveRect; null means
        /// the next MovePoint adds a new one to the active layout.
        /// </summary>
        private vdRect curRect = null;
        private vdFigure curSelFigure = null;

        /// <summary>
        /// ECS matrix of the insert picked last in TransferFigures; MovePoint maps each bounding
        /// box through it, so it has to be set by a pick before MovePoint runs.
        /// </summary>
        public Matrix BKMatrix = null;

        /// <summary>
        /// Clones, made into the active document, of the entities in pDoc that match the picked
        /// figure's type and style; Compare removes joined pieces and adds each joined result.
        /// </summary>
        ArrayList figures = new ArrayList();
        /// <summary>
        /// Figure being grown by Getfigcol and Compare; after a pick it holds the final joined
        /// figure that TransferFigures maps and draws.
        /// </summary>
        private vdFigure curTransVdf = null;

        /// <summary>
        /// Optional; when present its text is copied into Nums of each non-group BaseLine made by
        /// InsertLine.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Numb = null;
        /// <summary>
        /// Largest gap that Compare may bridge, kept as text and parsed with double.Parse on every
        /// IsValidExtendDistance call, so it must hold a number.
        /// </summary>
        public string sCope = "500";
        /// <summary>
        /// Z written to the first and last vertex of each new BaseLine; text that doesn't parse
        /// leaves those z values as DrawBaseLine made them.
        /// </summary>
        public string Zvalue = "0";


        private frmTransferPipe frmTransferPipe = null;
        /// <summary>
        /// Keeps the drawing control, the BaseLine creator, the action state holder and the combo
        /// box that supplies Nums.
        /// </summary>
        public TransferPipe(MiviTroBaseControl vdraw, ManualDrawEntity mDraw, CadOperate cadop, DevComponents.DotNetBar.Controls.ComboBoxEx combox)
        {
            cadOperate = cadop;
            vDraw = vdraw;
            manualDrawEntity = mDraw;
            comb_Numb = combox;
        }
        /// <summary>
        /// Same as the other constructor but with no combo box, so InsertLine leaves Nums unset.
        /// </summary>
        public TransferPipe(MiviTroBaseControl vdraw, ManualDrawEntity mDraw, CadOperate cadop)
        {
            cadOperate = cadop;
            vDraw = vdraw;
            manualDrawEntity = mDraw;
        }

        /// <summary>
        /// Reuses the open form and builds a new one only when none exists or the previous one was
        /// closed and disposed.
        /// </summary>
        public void ShowTransferForm()
        {
            if (frmTransferPipe == null || frmTransferPipe.IsDisposed)
                frmTransferPipe = new frmTransferPipe(this);
            frmTransferPipe.Show();
        }
        /// <summary>
        /// True while a form built by ShowTransferForm still exists and is not disposed.
        /// </summary>
        public bool IsShowForm()
        {
            if (frmTransferPipe == null || frmTransferPipe.IsDisposed)
                return false;
            return true;
        }
        /// <summary>
        /// Runs the pick loop: each TransferFigures pass waits for one point, so the loop ends only
        /// when ActName is changed away from "transfer". The axis size is 0 while picking and the
        /// saved value is put back once the loop ends.
        /// </summary>
        public void ExucateTrans()
        {
            this.vDraw.Focus();
            int tsiz = this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;
            cadOperate.ActName = "transfer";
            while (cadOperate.ActName == "transfer")
            {
                TransferFigures();
            }
            this.vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = tsiz;
        }

        /// <summary>
        /// Clearing ActName makes the loop in ExucateTrans stop at its next check; the active
        /// document's command action is then cancelled twice.
        /// </summary>
        public void ClearAction()
        {
            cadOperate.ActName = "";
            if (vDraw.ActiveDocument != null)
            {
                vDraw.ActiveDocument.CommandAction.Cancel();
                vDraw.ActiveDocument.CommandAction.Cancel();
            }
        }
        /// <summary>
        /// Shows a yellow rectangle over curFigure's bounding box, mapped by BKMatrix, and centres
        /// the view on it. The insertion point is LowerRight moved back by the width along x, the
        /// lower-left corner: a box from (10,5) to (30,15) gives insertion (10,5), width 20, height
        /// 10.
        /// </summary>
        public void MovePoint(vdFigure curFigure)
        {
            // First call only: the rectangle is added to the active layout, given document
            // defaults and mapped once by User2WorldMatrix.
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            Box tcur = new Box(curFigure.BoundingBox);
            tcur.TransformBy(BKMatrix);
            curRect.InsertionPoint = tcur.LowerRight - (new gPoint(tcur.Width, 0, 0));
            curRect.Width = tcur.Width;
            curRect.Height = tcur.Height;
            curRect.PenColor = new vdColor(System.Drawing.Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = tcur.MidPoint;
            vDraw.Redraw();
        }
        /// <summary>
        /// Removes the highlight from the layout and forgets it, so the next MovePoint creates a
        /// fresh rectangle.
        /// </summary>
        public void RemoveRect()
        {
            if (curRect != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                curRect = null;
            }
            vDraw.Redraw();
        }
        /// <summary>
        /// Sends each figure of the selection through AutoDraw.
        /// </summary>
        private void DrawLine(vdSelection tmpsel)
        {
            vdFigure tmpfigure;
            for (int i = 0; i < tmpsel.Count; i++)
            {
                tmpfigure = tmpsel[i];
                AutoDraw(tmpfigure);
            }
        }

        /// <summary>
        /// 自动画线
        /// </summary>
        /// <param name="vdf"></param>
        private void AutoDraw(vdFigure vdf)
        {
            // Turns a line, polyline or arc into two-point BaseLines through InsertLine; any other
            // figure type draws nothing but still causes the redraw below. A straight segment gets
            // bulge 0.
            double bulge = 0.0;/////凸度
            gPoint sp, ep;
            gPoints pts;
            if (vdf is vdLine)
            {
                sp = (gPoint)((vdLine)vdf).StartPoint.Clone();
                ep = (gPoint)(((vdLine)vdf).EndPoint.Clone());
                pts = new gPoints();
                pts.Add(sp);
                pts.Add(ep);
                InsertLine(pts, bulge);

            }
            else if (vdf is vdPolyline)
            {
                vdPolyline cline = (vdPolyline)vdf;
                for (int i = 0; i < cline.VertexList.Count; i++)
                {
                    // Stops before the last vertex, so a polyline with n vertices gives n-1
                    // BaseLines, one for each pair i, i+1.
                    if (i == cline.VertexList.Count - 1)
                        break;
                    sp = (gPoint)cline.VertexList[i].Clone();
                    ep = (gPoint)cline.VertexList[i + 1].Clone();
                    bulge = 0.0;
                    double radB = 0.0, _radius = 0.0, _sangle = 0.0, _eangle = 0.0;
                    gPoint cnt;
                    // The segment keeps vertex i's bulge only when Bulge2Arc succeeds for the
                    // pair; otherwise it is drawn straight with bulge 0.
                    if (Globals.Bulge2Arc(cline.VertexList[i], cline.VertexList[i + 1], out cnt, out _radius, out _sangle, out _eangle))
                    {
                        bulge = cline.VertexList[i].Bulge;
                    }
                    pts = new gPoints();
                    pts.Add(sp);
                    pts.Add(ep);
                    InsertLine(pts, bulge);
                    pts = null;
                }
            }
            else if (vdf is vdArc)
            {
                vdArc tmp = (vdArc)vdf;
                double eradus = tmp.Radius;
                gPoint center = tmp.Center;
                double sangle = tmp.StartAngle;
                double eangle = tmp.EndAngle;
                // The arc becomes one BaseLine from its start point to its end point, with a bulge
                // computed from centre, radius and the two angles.
                bulge = Globals.Arc2Bulge(center, eradus, sangle, eangle);
                gPoint retpt = new gPoint(center.Polar(sangle, eradus));
                sp = tmp.getStartPoint();
                ep = tmp.getEndPoint();
                // When the start point differs from the point at StartAngle on the circle by more
                // than 1e-8, the bulge sign is flipped.
                if (!sp.AreEqual(center.Polar(sangle, eradus), 0.00000001)) { bulge *= -1.0; }
                pts = new gPoints();
                pts.Add(sp);
                pts.Add(ep);
                InsertLine(pts, bulge);

            }
            // One redraw after all BaseLines of the figure are added.
            vDraw.ActiveDocument.Redraw(true);

        }
        /// <summary>
        /// Creates one BaseLine with ManualDrawEntity.DrawBaseLine, then sets Nums (non-group lines
        /// only), z and bulge; a null result from DrawBaseLine means nothing more is done.
        /// </summary>
        private void InsertLine(gPoints pts, double bulge)
        {
            BaseLine aLine = null;
            aLine = manualDrawEntity.DrawBaseLine(pts);
            if (aLine == null)
                return;
            if (!aLine.IsGroup && comb_Numb != null)
            {
                aLine.Nums = comb_Numb.Text;
                aLine.Update();
            }
            double z = 0.0;
            // Only the first and last vertices get z; with the two points passed by AutoDraw that
            // covers both ends.
            if (double.TryParse(Zvalue, out z))
            {
                aLine.VertexList[0].z = z;
                aLine.VertexList.Last().z = z;
            }
            // The bulge sits on the first vertex, so it shapes the segment from the first point to
            // the second.
            aLine.VertexList[0].Bulge = bulge;
            aLine.Update();
        }
        /// <summary>
        /// Handles one pick. A point that isn't obtained returns at once. The entity list at the
        /// picked pixel is read with its first entry as the figure and its last entry required to
        /// be a vdInsert whose block has an external reference document; picks on BaseLine,
        /// PointClass or vdText, or with no such insert, do nothing.
        /// </summary>
        public void TransferFigures()
        {
            gPoint wpt;
            vdFigure curvdf;
            StatusCode cstatus = vDraw.ActiveDocument.ActionUtility.getUserPoint(out wpt);
            if (cstatus != StatusCode.Success)
            {
                return;
            }
            vdArray<vdFigure> vdfarray;
            vdArray<Matrix> matrixs;
            // PickSize sets the pick aperture around the point, which View2PixelI converts to
            // pixels.
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(wpt), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out vdfarray, out matrixs, false);

            if (vdfarray.Count == 0) { return; }
            curvdf = vdfarray[0];
            if (curvdf == null || curvdf is BaseLine || curvdf is PointClass || curvdf is vdText) return;
            vdDocument tmpdoc = null;

            if (vdfarray[vdfarray.Count - 1] is vdInsert) tmpdoc = ((vdInsert)vdfarray[vdfarray.Count - 1]).Block.ExternalReference;
            if (tmpdoc == null) return;
            pDoc = tmpdoc;
            BKMatrix = ((vdInsert)vdfarray[vdfarray.Count - 1]).ECSMatrix;
            // figures is rebuilt on each pick, so joins never carry over between picks.
            figures.Clear();
            foreach (vdFigure vdf in pDoc.ActionLayout.Entities)
            {
                // Only entities with the same type name and the same pen width, colour, layer and
                // line type as the picked figure can join with it; a line on another layer is
                // never joined.
                if (vdf._TypeName == curvdf._TypeName)
                    if (vdf.PenWidth == curvdf.PenWidth && vdf.PenColor == curvdf.PenColor && vdf.Layer == curvdf.Layer && vdf.LineType == curvdf.LineType)
                    {
                        vdFigure tmp = vdf.Clone(vDraw.ActiveDocument) as vdFigure;
                        figures.Add(tmp);
                    }
            }

            // A clone is grown rather than the picked entity, so the entities of pDoc are not
            // edited.
            vdFigure curvdfclone = (vdFigure)curvdf.Clone(vDraw.ActiveDocument);
            Getfigcol(curvdfclone);

            // The joined figure keeps the coordinates of pDoc's entities, so the matrix returned
            // with the first picked entry is applied before drawing.
            curTransVdf.Transformby(matrixs[0]);
            AutoDraw(curTransVdf);
        }

        /// <summary>
        /// Starts from curvdf and calls Compare until a pass finds no partner, so curTransVdf ends
        /// as the figure after every possible join; each successful pass replaces curTransVdf with
        /// the joined figure.
        /// </summary>
        private void Getfigcol(vdFigure curvdf)
        {
            vdFigure tmpfigure;
            bool flag = true;
            curTransVdf = curvdf;
            while (flag)
            {
                flag = false;
                tmpfigure = curTransVdf;
                flag = Compare(tmpfigure);
            }
        }

        /// <summary>
        /// Scans figures from the end and joins curvdf with the first partner that passes all
        /// tests, then stops. Lines join when collinear, not touching or overlapping, the gap
        /// between their near ends is within sCope and the strip over the gap passes
        /// IsValidSplitFigure; polylines join at their nearest ends using the same tests on their
        /// end segments. Returns true when a join was made.
        /// </summary>
        private bool Compare(vdFigure curvdf)
        {
            bool bflag = false;
            vdFigure vdtmp;
            for (int i = figures.Count - 1; i >= 0; i--)
            {
                vdtmp = (vdFigure)figures[i];
                // Skips curTransVdf itself once an earlier join has put it into figures.
                if (vdtmp == curvdf)
                {
                    continue;
                }
                if (vdtmp is vdLine)
                {
                    // Lines that meet within their own extents, by crossing, touching or
                    // overlapping, are not joined.
                    if (IsIntersectWithNotExtend(curvdf, vdtmp))        ///////是否相交
                    {
                        continue;
                    }
                    // Both ends of curvdf must lie on the infinite line through vdtmp, so only
                    // collinear lines go on.
                    if (!IsIntersectWith(curvdf, vdtmp))
                    {
                        continue;
                    }
                    vdLine tmpline = (vdLine)vdtmp;
                    vdLine curline = (vdLine)curvdf;
                    // Sorted as outer end of curline, near end of curline, near end of tmpline,
                    // outer end of tmpline, so _Pts[1] to _Pts[2] is the gap.
                    gPoints _Pts = GetSortPoints(curline, tmpline);
                    if (_Pts == null)
                    {
                        continue;
                    }
                    if (!IsValidExtendDistance(_Pts[1], _Pts[2]))
                    {
                        continue;
                    }
                    if (!IsValidSplitFigure(_Pts[1], _Pts[2], curvdf, vdtmp))
                    {
                        continue;
                    }
                    // The joined line spans the two outer ends, e.g. (20,0) to (0,0) for pieces
                    // (10,0)-(20,0) and (0,0)-(5,0).
                    vdLine tmpnewline = new vdLine(_Pts[0], _Pts[3]);
                    figures.Add(tmpnewline);
                    // Both pieces leave figures so neither is matched again; removing curvdf has
                    // no effect while it is the first clone, which was never added to figures.
                    figures.Remove(vdtmp);
                    figures.Remove(curvdf);
                    curTransVdf = tmpnewline;
                    bflag = true;
                    break;                                                          /////跳出

                }
                else if (vdtmp is vdPolyline)
                {
                    // curvdf is also cast to a polyline, because figures only holds entities of
                    // the picked figure's type and each join in this branch yields a polyline.
                    vdPolyline curpline = (vdPolyline)curvdf;
                    vdPolyline tmppline = (vdPolyline)vdtmp;
                    int indexofcurpln, indexoftmppln;
                    gPoint basegPoint = null;
                    // Finds which end of tmppline is nearer curpline's first vertex, then which
                    // end of curpline is nearer that end; these two ends are the ones joined.
                    basegPoint = curpline.VertexList[0];
                    indexoftmppln = GetMinDistancePointIndex(basegPoint, tmppline);
                    basegPoint = tmppline.VertexList[indexoftmppln];
                    indexofcurpln = GetMinDistancePointIndex(basegPoint, curpline);
                    gPoint sp1, sp2;
                    // End segment at the chosen end: vertices 0 and 1 for index 0, otherwise the
                    // last two vertices.
                    if (indexoftmppln == 0)
                    {
                        sp1 = tmppline.VertexList[indexoftmppln];
                        sp2 = tmppline.VertexList[indexoftmppln + 1];
                    }
                    else
                    {
                        sp1 = tmppline.VertexList[indexoftmppln - 1];
                        sp2 = tmppline.VertexList[indexoftmppln];
                    }
                    gPoint ep1, ep2;
                    if (indexofcurpln == 0)
                    {
                        ep1 = curpline.VertexList[indexofcurpln];
                        ep2 = curpline.VertexList[indexofcurpln + 1];

                    }
                    else
                    {
                        ep1 = curpline.VertexList[indexofcurpln - 1];
                        ep2 = curpline.VertexList[indexofcurpln];
                    }
                    vdLine cline = new vdLine(sp1, sp2);
                    vdLine endLine = new vdLine(ep1, ep2);
                    // The end segments go through the same touch, collinear, gap length and strip
                    // tests as two lines.
                    if (IsIntersectWithNotExtend(endLine, cline))        ///////是否相交
                    {
                        continue;
                    }
                    if (!IsIntersectWith(endLine, cline))
                    {
                        continue;
                    }
                    gPoints _Pts = GetSortPoints(endLine, cline);
                    if (_Pts == null)
                    {
                        continue;
                    }
                    if (!IsValidExtendDistance(_Pts[1], _Pts[2]))
                    {
                        continue;
                    }
                    if (!IsValidSplitFigure(_Pts[1], _Pts[2], endLine, cline, curvdf, vdtmp))
                    {
                        continue;
                    }
                    gPoints newpts = new gPoints();
                    double tmpdstance = 0.0;
                    bool firstflag = true;
                    // firstflag is true when _Pts[1] is within 0.001 of the line through
                    // curpline's end segment; CreatNewPts uses it to choose the vertex order when
                    // one end is index 0 and the other is not.
                    tmpdstance = _Pts[1].DistanceFromLine(ep1, ep2);
                    if (tmpdstance < 0.001) firstflag = true; else firstflag = false;
                    newpts = CreatNewPts(indexofcurpln, indexoftmppln, curpline, tmppline, firstflag);
                    vdPolyline tmpnewline = new vdPolyline();
                    tmpnewline.VertexList.AddRange(newpts);
                    figures.Add(tmpnewline);
                    figures.Remove(vdtmp);
                    figures.Remove(curvdf);
                    curTransVdf = tmpnewline;
                    bflag = true;
                    break;
                }
            }
            return bflag;
        }



        /// <summary>
        /// 判断单线与总图线是否相交（范围必须在图线范围内）
        /// </summary>
        /// <param name="mainVdf">单线</param>
        /// <param name="chkVdf">总体图线</param>
        /// <returns></returns>
        private bool IsIntersectWithNotExtend(vdFigure mainVdf, vdFigure chkVdf)
        {
            // True when IntersectWith finds an intersection lying on both figures within their own
            // extents, not on extensions; the points found are discarded.
            bool rtnVal = false;
            gPoints _Pts = new gPoints();
            if (!mainVdf.IntersectWith(chkVdf, VdConstInters.VdIntOnBothOperands, _Pts))
                rtnVal = false;
            else
                rtnVal = true;
            return rtnVal;
        }

        /// <summary>
        /// 判断两线是否重合
        /// </summary>
        /// <param name="mainVdf"></param>
        /// <param name="chkVdf"></param>
        /// <returns></returns>
        private bool IsIntersectWith(vdFigure mainVdf, vdFigure chkVdf)
        {
            // Expects both figures to be vdLine; true only when both ends of the first lie on the
            // infinite line through the second within the tolerance passed to AreEqual.
            vdLine Line = mainVdf as vdLine;
            vdLine line = chkVdf as vdLine;
            double dis1 = Globals.distPointFromLine(Line.StartPoint, line.StartPoint, line.EndPoint);
            double dis2 = Globals.distPointFromLine(Line.EndPoint, line.StartPoint, line.EndPoint);
            if (Globals.AreEqual(dis1, 0.0, 10) && Globals.AreEqual(dis2, 0.0, 10))
                return true;
            return false;
        }

        /// <summary>
        /// 获取数组存储中对齐点 //// return  pts[0] 未碰墙前的线;pts[1]  --pts[2] 碰墙对齐线;pts[3] 另外一个终点
        /// </summary>
        /// <param name="curLine"></param>
        /// <param name="chkLine"></param>
        /// <returns></returns>
        private gPoints GetSortPoints(vdLine curLine, vdLine chkLine)
        {
            // Orders the four end points along the shared line. The axis is x unless both start
            // points share an x value, then y; each line adds its end farther from the other line
            // first. E.g. cur (10,0)-(20,0) and chk (0,0)-(5,0): 10 > 0, so the order is (20,0),
            // (10,0), (5,0), (0,0).
            gPoints rtnPts = new gPoints();
            gPoint cSPoint = curLine.StartPoint;
            gPoint cEPoint = curLine.EndPoint;
            gPoint tSPoint = chkLine.StartPoint;
            gPoint tEPoint = chkLine.EndPoint;

            // Exact equality: only lines whose start points have identical x are sorted by y.
            if (cSPoint.x == tSPoint.x)
            {
                if (cSPoint.y > tSPoint.y)
                {
                    if (cSPoint.y > cEPoint.y)
                    {
                        rtnPts.Add(cSPoint);
                        rtnPts.Add(cEPoint);
                    }
                    else
                    {
                        rtnPts.Add(cEPoint);
                        rtnPts.Add(cSPoint);
                    }
                    if (tSPoint.y > tEPoint.y)
                    {
                        rtnPts.Add(tSPoint);
                        rtnPts.Add(tEPoint);
                    }
                    else
                    {
                        rtnPts.Add(tEPoint);
                        rtnPts.Add(tSPoint);
                    }
                }
                else
                {

                    if (cSPoint.y > cEPoint.y)
                    {
                        rtnPts.Add(cEPoint);
                        rtnPts.Add(cSPoint);
                    }
                    else
                    {
                        rtnPts.Add(cSPoint);
                        rtnPts.Add(cEPoint);
                    }
                    if (tSPoint.y > tEPoint.y)
                    {
                        rtnPts.Add(tEPoint);
                        rtnPts.Add(tSPoint);
                    }
                    else
                    {
                        rtnPts.Add(tSPoint);
                        rtnPts.Add(tEPoint);
                    }
                }
            }
            else
            {
                if (cSPoint.x > tSPoint.x)
                {
                    if (cSPoint.x > cEPoint.x)
                    {
                        rtnPts.Add(cSPoint);
                        rtnPts.Add(cEPoint);
                    }
                    else
                    {
                        rtnPts.Add(cEPoint);
                        rtnPts.Add(cSPoint);
                    }
                    if (tSPoint.x > tEPoint.x)
                    {
                        rtnPts.Add(tSPoint);
                        rtnPts.Add(tEPoint);
                    }
                    else
                    {
                        rtnPts.Add(tEPoint);
                        rtnPts.Add(tSPoint);
                    }
                }
                else
                {

                    if (cSPoint.x > cEPoint.x)
                    {
                        rtnPts.Add(cEPoint);
                        rtnPts.Add(cSPoint);
                    }
                    else
                    {
                        rtnPts.Add(cSPoint);
                        rtnPts.Add(cEPoint);
                    }
                    if (tSPoint.x > tEPoint.x)
                    {
                        rtnPts.Add(tEPoint);
                        rtnPts.Add(tSPoint);
                    }
                    else
                    {
                        rtnPts.Add(tSPoint);
                        rtnPts.Add(tEPoint);
                    }
                }
            }
            return rtnPts;
        }

        /// <summary>
        ///  判断延伸距离是否在限制距离内 （false 超出限制距离 ）
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <returns></returns>
        private bool IsValidExtendDistance(gPoint sp, gPoint ep)
        {
            // True when the 2D gap length is at most sCope; with "500", a gap of 500 passes and
            // 500.1 fails.
            double tmpDistance = sp.Distance2D(ep);
            if (tmpDistance > double.Parse(sCope))
                return false;
            return true;
        }
        /// <summary>
        /// 判断面板是否存在构件 （ture 进行裁剪）
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="ep"></param>
        /// <param name="cLine"></param>
        /// <param name="tLine"></param>
        /// <returns></returns>
        private bool IsValidSplitFigure(gPoint sp, gPoint ep, vdFigure cLine, vdFigure tLine)
        {
            // Selects, in pDoc, a window polygon 40 wide, 20 to each side, along the gap sp-ep.
            // The gap may be bridged only when the strip holds no insert and at least one line,
            // polyline or text other than cLine and tLine. The temporary selection is removed on
            // both return paths.
            int figCount = 0;
            double chgWidth = 20;
            vdSelection tsel = pDoc.Selections.Add("tmpSel");
            gPoints _pts = new gPoints();
            // The four corners are both gap ends moved 20 to either side, perpendicular to sp-ep.
            _pts.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, chgWidth));
            _pts.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, -chgWidth));
            _pts.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, -chgWidth));
            _pts.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, chgWidth));
            tsel.RemoveAll();
            tsel.Select(RenderSelect.SelectingMode.WindowPolygon, _pts);
            foreach (vdFigure item in tsel)
            {
                if (item == cLine || item == tLine)
                {
                    continue;
                }
                // Any insert in the strip rejects the join at once.
                if (item is vdInsert)
                {
                    pDoc.Selections.RemoveItem(tsel);
                    return false;
                }

                else if (item is vdLine || item is vdPolyline || item is vdText)
                {
                    figCount++;
                }
            }
            pDoc.Selections.RemoveItem(tsel);
            if (figCount > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 判断面板是否存在构件
        /// </summary>
        /// <param name="sp">线的起始位置</param>
        /// <param name="ep">线的终止位置</param>
        /// <param name="cLine"></param>
        /// <param name="tLine"></param>
        /// <param name="curPLine">多线段1</param>
        /// <param name="tmpPline">多线段2</param>
        /// <returns></returns>
        private bool IsValidSplitFigure(gPoint sp, gPoint ep, vdFigure cLine, vdFigure tLine, vdFigure curPLine, vdFigure tmpPline)
        {
            // Same strip test as the four-argument overload, with further figures left out of the
            // count.
            int figCount = 0;
            double chgWidth = 20;
            vdSelection tsel = pDoc.Selections.Add("tmpSel");
            gPoints _pts = new gPoints();
            _pts.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, chgWidth));
            _pts.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, -chgWidth));
            _pts.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, -chgWidth));
            _pts.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, chgWidth));
            tsel.RemoveAll();
            tsel.Select(RenderSelect.SelectingMode.WindowPolygon, _pts);
            foreach (vdFigure item in tsel)
            {
                if (item == cLine || item == tLine || item == curPLine || item == curPLine)
                {
                    continue;
                }
                if (item is vdInsert)
                {
                    pDoc.Selections.RemoveItem(tsel);
                    return false;
                }

                else if (item is vdLine || item is vdPolyline || item is vdText)
                {
                    figCount++;
                }
            }
            pDoc.Selections.RemoveItem(tsel);
            if (figCount > 0)
                return true;
            return false;
        }


        /// <summary>
        /// 用基础点BasePoint，判断点在多段线哪个方向（头或者尾）
        /// </summary>
        /// <param name="basePoint"></param>
        /// <param name="tmpPLine"></param>
        /// <returns></returns>
        private int GetMinDistancePointIndex(gPoint basePoint, vdPolyline tmpPLine)
        {
            // Returns 0 when the first vertex is strictly nearer basePoint, otherwise the last
            // index, so a tie picks the last vertex.
            double startDis = 0.0, endDis = 0.0;
            gPoint curletSPoint = tmpPLine.VertexList[0];
            gPoint curletEPoint = tmpPLine.VertexList[tmpPLine.VertexList.Count - 1];
            startDis = basePoint.Distance2D(curletSPoint);
            endDis = basePoint.Distance2D(curletEPoint);
            if (startDis < endDis)
                return 0;
            return tmpPLine.VertexList.Count - 1;
        }

        /// <summary>
        ///  判断线1起点是否在线2上
        /// </summary>
        /// <param name="p1">线1起点</param>
        /// <param name="p2">线1终点</param>
        /// <param name="p3">线2起点</param>
        /// <param name="p4">线2终点</param>
        /// <param name="retpt">相交点</param>
        /// <returns></returns>
        public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint retpt)
        {
            // Returns 1 when p1 lies on the infinite line through p3 and p4 within the AreEqual
            // tolerance, else 0.
            double dis = Globals.distPointFromLine(p1, p3, p4);

            if (Globals.AreEqual(dis, 0.0, 1))
                return 1;

            return 0;
        }


        /// <summary>
        /// 创建新图线
        /// </summary>
        /// <param name="cptIndex">当前图线索引</param>
        /// <param name="tptIndex">墙图线索引</param>
        /// <param name="curPline">当前图线</param>
        /// <param name="tmpPline">墙图线</param>
        /// <returns></returns>
        private gPoints CreatNewPts(int cptIndex, int tptIndex, vdPolyline curPline, vdPolyline tmpPline, bool firstflag)
        {
            // Builds the joined vertex list from four lists: curPline forward and backward,
            // tmpPline forward and backward, each without its joining-end vertex. Dropping those
            // two vertices lets the result run straight from the last kept vertex of one polyline
            // to the first kept vertex of the other.
            gPoints _pts1 = new gPoints();
            gPoints _pts2 = new gPoints();
            gPoints _pts3 = new gPoints();
            gPoints _pts4 = new gPoints();
            gPoints _pts5 = new gPoints();
            for (int i = 0; i < curPline.VertexList.Count; i++)
            {
                if (i == cptIndex)
                    continue;
                gPoint p = curPline.VertexList[i];
                _pts1.Add(p);
            }
            for (int i = curPline.VertexList.Count - 1; i >= 0; i--)
            {
                if (i == cptIndex)
                    continue;
                gPoint p = curPline.VertexList[i];
                _pts2.Add(p);
            }
            for (int i = 0; i < tmpPline.VertexList.Count; i++)
            {
                if (i == tptIndex)
                    continue;
                gPoint p = tmpPline.VertexList[i];
                _pts3.Add(p);
            }
            for (int i = tmpPline.VertexList.Count - 1; i >= 0; i--)
            {
                if (i == tptIndex)
                    continue;
                gPoint p = tmpPline.VertexList[i];
                _pts4.Add(p);
            }
            // Both joined at index 0: e.g. cur (0,0),(10,0),(10,10) and tmp (-5,0),(-15,0) give
            // (10,10),(10,0),(-15,0).
            if (cptIndex == 0 && tptIndex == 0)
            {
                _pts5.AddRange(_pts2); _pts5.AddRange(_pts3);
            }
            else if (cptIndex != 0 && tptIndex != 0)
            {
                // Both joined at their last vertices: curPline forward, then tmpPline backward.
                _pts5.AddRange(_pts1); _pts5.AddRange(_pts4);
            }
            else if (cptIndex != 0 && tptIndex == 0)
            {
                // curPline joined at its last vertex, tmpPline at its first; firstflag chooses
                // between forward order for both and backward order for both.
                if (firstflag)
                {
                    _pts5.AddRange(_pts1); _pts5.AddRange(_pts3);
                }
                else
                {
                    _pts5.AddRange(_pts2); _pts5.AddRange(_pts4);
                }
            }
            else if (cptIndex == 0 && tptIndex != 0)
            {
                // curPline joined at its first vertex, tmpPline at its last; firstflag again
                // chooses the direction pairing.
                if (firstflag)
                {
                    _pts5.AddRange(_pts2); _pts5.AddRange(_pts4);
                }
                else
                {
                    _pts5.AddRange(_pts1); _pts5.AddRange(_pts3);
                }
            }
            else
            {
                _pts5 = null;
            }
            _pts1 = null;
            _pts2 = null;
            _pts3 = null;
            _pts4 = null;
            return _pts5;
        }

    }

}
