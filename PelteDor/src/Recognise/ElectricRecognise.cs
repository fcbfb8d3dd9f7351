/*
 * Turns lines picked from an externally referenced drawing into base lines in the host drawing.
 * GetFiguresType takes the user's pick inside an insert. It sets pDoc to the insert's referenced
 * document and BKMatrix to the insert's matrix, and returns the picked line, polyline or arc.
 * GetFigures clones every entity of pDoc that matches that sample into figures and records where
 * each clone came from in sources. Getfigcol then joins collinear pieces across short gaps and
 * moves the results into host coordinates. SelectZone narrows that result to a user window through
 * ChkInZone, and the AutoDraw overloads create base lines through ManualDrawEntity, so
 * GetFiguresType must run before the others and ProgressBar must be assigned by the caller.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Render;

using PelteDor.Story;
using CFigureBase;



namespace PelteDor.Recognise
{
    public class ElectricRecognise
    {
        /// <summary>
        /// Host drawing control; its ActiveDocument receives the cloned figures, the highlight
        /// rectangle and the created base lines, and picking and window selection run through it.
        /// </summary>
        private MiviTroBaseControl vDraw = null;
        /// <summary>
        /// Referenced document behind the insert picked in GetFiguresType; GetFigures scans its
        /// layout and both gap checks select in it, so it must be set before those methods run.
        /// </summary>
        private vdDocument pDoc = null;
        /// <summary>
        /// Single recognition window, kept so ShowRecogniseForm can bring back the same form until
        /// it is disposed.
        /// </summary>
        private frmElectricRecognise frmtmp = null;

        /// <summary>
        /// Assigned by the caller; GetFigures, SelectZone and ChkInZone drive it without a null
        /// check, so it must be set before them.
        /// </summary>
        public ProgressBar ProgressBar = null;

        /// <summary>
        /// 区域识别时使用的外部参照矩阵
        /// </summary>
        public Matrix BKMatrix = null;

        /// <summary>
        /// 存放符合用户要求的线图元
        /// </summary>
        private ArrayList figures = new ArrayList();
        // For each line in figures, the entities of pDoc it was cloned or joined from; the gap
        // check knows the two pieces by them, since its selection returns pDoc's entities.
        private Hashtable sources = new Hashtable();
        //高亮图元
        private vdRect curRect = null;

        /// <summary>
        /// Longest gap, in pDoc drawing units, that two pieces may have and still be joined;
        /// IsValidExtendDistance parses it with double.Parse on every call, so it must hold a
        /// number.
        /// </summary>
        private string pExtendLength = "500";
        /// <summary>
        /// Write-only; an empty entry is stored as "0", so only pieces whose facing ends coincide
        /// would pass the distance check.
        /// </summary>
        public string PExtendlength
        {
            set
            {
                pExtendLength = value;
                if (pExtendLength == "") pExtendLength = "0";
            }
        }

        /// <summary>
        /// Mirrors manualDrawEntity.IsGroup, which decides whether created lines are grouped and
        /// therefore left unnumbered by InsertLine.
        /// </summary>
        public bool OpIsGroup
        {
            get
            {
                return manualDrawEntity.IsGroup;
            }
        }

        /// <summary>
        /// Elevation text that InsertLine applies to the first and last vertex of each created
        /// line; an empty or non-numeric value leaves z as DrawBaseLine set it.
        /// </summary>
        public string Zvalue = "2500";

        /// <summary>
        /// Creates the base lines in the host drawing; InsertLine and OpIsGroup read it without a
        /// null check.
        /// </summary>
        private ManualDrawEntity manualDrawEntity = null;
        /// <summary>
        /// Only stores the control and the drawer; no document is read until GetFiguresType runs.
        /// </summary>
        public ElectricRecognise(MiviTroBaseControl Draw, ManualDrawEntity mDraw)
        {
            vDraw = Draw;
            manualDrawEntity = mDraw;
        }

        /// <summary>
        /// 打开识别线窗口
        /// </summary>
        public frmElectricRecognise ShowRecogniseForm()
        {
            // A closed form is disposed, so a new one is built and bound to this instance and the
            // host control.
            if (frmtmp == null || frmtmp.IsDisposed)
                frmtmp = new frmElectricRecognise(this, vDraw);

            // Show is non-modal, so the method returns at once with the open form.
            frmtmp.Show();
            return frmtmp;
        }

        /// <summary>
        /// 获得一类图元
        /// </summary>
        /// <returns></returns>
        public vdFigure GetFiguresType()
        {
            gPoint curEntPickPt = null;
            // Waits for the user's pick; a cancelled or failed pick returns null and leaves pDoc
            // and BKMatrix as they were.
            if (vDraw.ActiveDocument.ActionUtility.getUserPoint(out curEntPickPt) != StatusCode.Success)
                return null;

            vdFigure curvdf;

            vdArray<vdFigure> vdFigNfo = null;
            vdArray<MiviTro.Geometry.Matrix> pECS = null;
            // Collects the entities under the pick point within the render pick size, with their
            // coordinate matrices; the code treats entry 0 as the picked primitive and the last
            // entry as the insert that contains it.
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null,
                                                   vDraw.ActiveDocument.ActiveActionRender.View2PixelI(curEntPickPt),
                                                   vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize,
                                                   out vdFigNfo,
                                                out pECS,
                                                false);

            if (vdFigNfo.Count == 0)
                return null;

            curvdf = vdFigNfo[0];
            // Only lines, polylines and arcs are accepted; the type name is upper-cased so this
            // test ignores case, whereas GetFigures compares _TypeName exactly.
            if (curvdf._TypeName.ToUpper() != "VDLINE"
                && curvdf._TypeName.ToUpper() != "VDPOLYLINE"
                && curvdf._TypeName.ToUpper() != "VDARC")
            {
                MessageBox.Show("请选择线!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            vdDocument tmpDoc = null;
            // The pick must lie inside an insert whose block is an external reference; a line
            // drawn directly in the host drawing returns null without the message shown above.
            vdInsert tmpInsert = vdFigNfo[vdFigNfo.Count - 1] as vdInsert;
            if (tmpInsert == null)
                return null;
            tmpDoc = tmpInsert.Block.ExternalReference;
            if (tmpDoc == null)
                return null;

            // pDoc is the document GetFigures scans, and BKMatrix later maps its coordinates into
            // the host drawing once joining is done.
            pDoc = tmpDoc;
            BKMatrix = ((vdInsert)vdFigNfo[vdFigNfo.Count - 1]).ECSMatrix;

            // The clone, moved by the pick's matrix, only places the highlight rectangle in host
            // coordinates; the referenced entity itself is not changed.
            vdFigure tmpfig = curvdf.Clone(vDraw.ActiveDocument) as vdFigure;
            tmpfig.Transformby(pECS[0]);
            SetHighLight(tmpfig); 

            // Returns the entity from pDoc, not the clone, because GetFigures compares Layer and
            // LineType by reference against pDoc's own entities.
            return curvdf;
        }

        /// <summary>
        /// 获得同类型图元
        /// </summary>
        /// <param name="curvdf"></param>
        /// <returns>返回符合要求的图元列表</returns>
        public ArrayList GetFigures(vdFigure curvdf)
        {
            // Both collections are rebuilt from scratch, so the results of an earlier run are
            // dropped here.
            figures.Clear();
            sources.Clear();

            // The bar counts every entity in pDoc's layout, matched or not, so it reaches its
            // maximum when the loop ends.
            ProgressBar.Maximum = pDoc.ActionLayout.Entities.Count;
            ProgressBar.Value = 0;
            foreach (vdFigure tmpvdf in pDoc.ActionLayout.Entities)
            {
                // A match needs the same type name, pen width and pen color plus the very same
                // Layer and LineType objects, so entities with equal-looking properties from
                // another document never match.
                if (tmpvdf._TypeName == curvdf._TypeName
                    && tmpvdf.PenWidth == curvdf.PenWidth
                    && tmpvdf.PenColor == curvdf.PenColor
                    && (object)tmpvdf.Layer == (object)curvdf.Layer
                    && (object)tmpvdf.LineType == (object)curvdf.LineType)
                {
                    // Matches are cloned into the active document so joining can replace them
                    // freely; each clone's source list starts with the one pDoc entity it copies,
                    // which the gap checks use to ignore the pieces themselves.
                    vdFigure tmpfig1 = tmpvdf.Clone(vDraw.ActiveDocument) as vdFigure;
                    figures.Add(tmpfig1);
                    sources[tmpfig1] = new ArrayList { tmpvdf };
                }
                ProgressBar.Value += 1;
                ProgressBar.Update();
            }
            // With no match a message is shown and null returned; figures stays empty, so a later
            // AutoDraw does nothing.
            if (figures.Count == 0)
            {
                MessageBox.Show("没有符合要求的线型!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            // Joining runs before the return, so the caller receives the merged pieces, already in
            // host coordinates.
            Getfigcol();

            return figures;
        }

        /// <summary>
        /// 识别区域线集合
        /// </summary>
        private void Getfigcol()
        {
            vdFigure tmpfig;
            bool flag = true;
            // Repeats until a full pass finds no pair to join. Compare replaces two figures with
            // one, which shifts the indices of the inner loop, so each success breaks out and the
            // scan restarts from the end. Every join lowers the count by one, so with n figures
            // the loop ends after at most n-1 joins.
            while (flag)
            {
                flag = false;
                for (int i = figures.Count - 1; i >= 0; i--)
                {
                    tmpfig = (vdFigure)figures[i];
                    flag = Compare(tmpfig);
                    if (flag)
                    {
                        break;
                    }
                }
            }

            // The transform comes after joining because IsValidSplitFigure selects in pDoc, whose
            // entities are still in the reference's coordinates; after it, ChkInZone and AutoDraw
            // work in host coordinates.
            foreach (vdFigure tmp in figures)
            {
                tmp.Transformby(BKMatrix);
            }
        }

        /// <summary>
        /// 比较两条线是否满足延伸条件
        /// </summary>
        /// <param name="curvdf"></param>
        /// <returns>满足执行删除,并返回更新true，否则返回false</returns>
        private bool Compare(vdFigure curvdf)
        {
            // Searches the other figures, from the end, for one to join with curvdf. On the first
            // join it adds the joined figure, gives it the union of both source lists, removes
            // both pieces and returns true; otherwise it returns false.
            bool flag = false;
            vdFigure tmpvdf;
            for (int i = figures.Count - 1; i >= 0; i--)
            {
                tmpvdf = (vdFigure)figures[i];
                if (tmpvdf == curvdf)
                    continue;

                // Only lines and polylines have a branch, so arcs are never joined.
                if (tmpvdf is vdLine)
                {
                    // Pieces that already touch or cross stay apart; the next test lets through
                    // only pieces with both ends of curvdf on tmpvdf's infinite line, that is
                    // collinear pieces.
                    if (IsIntersectWithNotExtend(curvdf, tmpvdf)) continue;
                    if (!IsIntersectWith(curvdf, tmpvdf)) continue;

                    vdLine chkline = (vdLine)tmpvdf;
                    vdLine curline = (vdLine)curvdf;
                    // Orders the four ends along the shared line as outer and inner end of curvdf,
                    // then inner and outer end of tmpvdf, so entries 1 and 2 bound the gap and
                    // entries 0 and 3 bound the joined line.
                    gPoints tmppts = GetSortPoints(curline, chkline);
                    if (tmppts == null) continue;
                    // Example: pieces (0,0)-(10,0) and (15,0)-(30,0) sort to x values 0, 10, 15,
                    // 30; the gap from 10 to 15 is 5, within the default 500.
                    if (!IsValidExtendDistance(tmppts[1], tmppts[2])) continue;

                    // The gap must also be crossed by some other line or polyline of pDoc, and by
                    // no insert.
                    if (!IsValidSplitFigure(tmppts[1], tmppts[2], curvdf, tmpvdf)) continue;

                    // The joined line runs between the outer ends, (0,0)-(30,0) in the example,
                    // and is a new entity rather than a clone.
                    vdLine tmpLine = new vdLine(tmppts[0], tmppts[3]);
                    figures.Add(tmpLine);
                    // A fresh list keeps the joined line from sharing curvdf's source list; it
                    // holds the pDoc entities of both pieces and keeps growing with later joins.
                    sources[tmpLine] = new ArrayList((ArrayList)sources[curvdf]);
                    ((ArrayList)sources[tmpLine]).AddRange((ArrayList)sources[tmpvdf]);
                    figures.Remove(tmpvdf);
                    figures.Remove(curvdf);
                    flag = true;
                    break;
                }
                else if (tmpvdf is vdPolyline)
                {
                    vdPolyline curPline = (vdPolyline)curvdf;
                    vdPolyline tmpPline = (vdPolyline)tmpvdf;
                    int curptIndex, tmpptIndex;
                    gPoint basePoint = null;

                    // curptIndex becomes the end of tmpPline nearer to curPline's first vertex,
                    // and tmpptIndex the end of curPline nearer to that vertex, so the two indices
                    // name the facing ends; curptIndex indexes tmpPline and tmpptIndex indexes
                    // curPline.
                    basePoint = curPline.VertexList[0];
                    curptIndex = GetMinDistancePointIndex(basePoint, tmpPline);
                    basePoint = tmpPline.VertexList[curptIndex];
                    tmpptIndex = GetMinDistancePointIndex(basePoint, curPline);
                    gPoint p1;
                    gPoint p2;
                    // p1-p2 is tmpPline's end segment at its facing end: its first two vertices
                    // when index 0 faces, otherwise its last two.
                    if (curptIndex == 0)
                    {
                        p1 = tmpPline.VertexList[curptIndex];
                        p2 = tmpPline.VertexList[curptIndex + 1];
                    }
                    else
                    {
                        p1 = tmpPline.VertexList[curptIndex - 1];
                        p2 = tmpPline.VertexList[curptIndex];
                    }

                    gPoint p3;
                    gPoint p4;
                    // p3-p4 is curPline's end segment at its facing end, chosen the same way.
                    if (tmpptIndex == 0)
                    {
                        p3 = curPline.VertexList[tmpptIndex];
                        p4 = curPline.VertexList[tmpptIndex + 1];
                    }
                    else
                    {
                        p3 = curPline.VertexList[tmpptIndex - 1];
                        p4 = curPline.VertexList[tmpptIndex];
                    }
                    // The line named curline holds tmpPline's segment and tmpline holds
                    // curPline's, so the joining tests run on the facing end segments instead of
                    // on whole polylines.
                    vdLine curline = new vdLine(p1, p2);
                    vdLine tmpline = new vdLine(p3, p4);

                    if (IsIntersectWithNotExtend(tmpline, curline)) continue;

                    // The end segments must point the same or opposite way within 0.01 radians and
                    // lie on one line before the gap is measured.
                    if (!IsParal(tmpline, curline)) continue;
                    if (!IsIntersectWith(tmpline, curline)) continue;

                    // With curPline's segment sorted first, entries 1 and 2 are the facing ends,
                    // and their distance is the gap.
                    gPoints tmppts = GetSortPoints(tmpline, curline);
                    if (tmppts == null) continue;
                    if (!IsValidExtendDistance(tmppts[1], tmppts[2])) continue;
                    // This overload receives the two polylines so it can skip their source
                    // entities in the selection.
                    if (!IsValidSplitFigure(tmppts[1], tmppts[2], tmpline, curline, curvdf, tmpvdf)) continue;

                    //点的集合
                    gPoints tmpPts = new gPoints();

                    //用于判断用哪条线延伸
                    double interptDis = 0;
                    bool firstflag = true;
                    interptDis = tmppts[1].DistanceFromLine(p3, p4);
                    if (interptDis < 0.001)
                        firstflag = true;
                    else
                        firstflag = false;

                    // Joins both vertex lists with the two facing vertices dropped, so the vertex
                    // before each facing end connects straight across the gap; the shape holds
                    // because the end segments are collinear.
                    tmpPts = CreatNewPts(tmpptIndex, curptIndex, curPline, tmpPline, firstflag);

                    vdPolyline tmpvdPline = new vdPolyline();
                    tmpvdPline.VertexList.AddRange(tmpPts);

                    // The new polyline replaces both pieces and takes their combined source lists,
                    // as in the line case.
                    figures.Add(tmpvdPline);
                    sources[tmpvdPline] = new ArrayList((ArrayList)sources[curvdf]);
                    ((ArrayList)sources[tmpvdPline]).AddRange((ArrayList)sources[tmpvdf]);
                    figures.Remove(tmpvdf);
                    figures.Remove(curvdf);
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// 判断两图元是否相交（不延伸）
        /// </summary>
        private bool IsIntersectWithNotExtend(vdFigure mainVdf, vdFigure chkVdf)
        {
            gPoints tmppts = new gPoints();

            // With VdIntOnBothOperands only points lying on both figures count, so true means the
            // pieces touch or cross without being extended.
            if (!mainVdf.IntersectWith(chkVdf, VdConstInters.VdIntOnBothOperands, tmppts))
                return false;
            return true;
        }

        public static int IntersectionLL2D(gPoint p1, gPoint p2, gPoint p3, gPoint p4, gPoint retpt)
        {
            double tmpdist = Globals.distPointFromLine(p1, p3, p4);
            if (Globals.AreEqual(tmpdist, 0, 1))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 两线是否相交
        /// </summary>
        private bool IsIntersectWith(vdFigure mainVdf, vdFigure chkVdf)
        {
            // Casts with as and reads line endpoints, so callers pass lines only; both ends of
            // mainVdf must lie on chkVdf's infinite line as judged by Globals.AreEqual, which
            // makes the pieces collinear, not merely parallel.
            vdLine tmpmainVdf = mainVdf as vdLine;
            vdLine tmpchkVdf = chkVdf as vdLine;
            double tmp1 = Globals.distPointFromLine(tmpmainVdf.StartPoint, tmpchkVdf.StartPoint, tmpchkVdf.EndPoint);
            double tmp2 = Globals.distPointFromLine(tmpmainVdf.EndPoint, tmpchkVdf.StartPoint, tmpchkVdf.EndPoint);
            return Globals.AreEqual(tmp1, 0, 10) && Globals.AreEqual(tmp2, 0, 10);
        }

        /// <summary>
        /// 或者得到相交点（无用！）
        /// </summary>
        private gPoint GetIntersectWithPoint(vdLine mainVdf, vdLine chkVdf)
        {
            gPoints tmppts = new gPoints();
            if (!mainVdf.IntersectWith(chkVdf, VdConstInters.VdIntExtendBothOperands, tmppts))
                return null;
            return tmppts[0];
        }

        /// <summary>
        /// 两线是否共线
        /// </summary>
        private bool IsParal(gPoint msp, gPoint mep, gPoint chksp, gPoint chkep)
        {
            double ang1 = 0;
            double ang2 = 0;
            ang1 = msp.GetAngle(mep);
            ang2 = chksp.GetAngle(chkep);
            return ((Math.Abs(ang1 - ang2) < 0.01) || (Math.Abs(Math.Abs(ang1 - ang2) - Math.PI) < 0.01));
        }

        /// <summary>
        /// 两线是否共线
        /// </summary>
        private bool IsParal(vdFigure mainVdf, vdFigure chkVdf)
        {
            double ang1 = 0;
            double ang2 = 0;
            // For polylines only the direction of the first segment is compared.
            if (mainVdf is vdLine)
            {
                ang1 = ((vdLine)mainVdf).StartPoint.GetAngle(((vdLine)mainVdf).EndPoint);
                ang2 = ((vdLine)chkVdf).StartPoint.GetAngle(((vdLine)chkVdf).EndPoint);
            }
            else if (mainVdf is vdPolyline)
            {
                ang1 = ((vdPolyline)mainVdf).VertexList[0].GetAngle(((vdPolyline)mainVdf).VertexList[1]);
                ang2 = ((vdPolyline)chkVdf).VertexList[0].GetAngle(((vdPolyline)chkVdf).VertexList[1]);
            }
            // Angles equal within 0.01 radians, or apart by π within 0.01, count as parallel, so
            // opposite directions match: 0 and π pass, 0 and π/2 do not.
            return ((Math.Abs(ang1 - ang2) < 0.01) || (Math.Abs(Math.Abs(ang1 - ang2) - Math.PI) < 0.01));
        }

        /// <summary>
        /// 得到一条线段按距离排序的点（两端，两插值点）
        /// </summary>
        private gPoints GetSortPoints(gPoint interPt, vdLine curLine, vdLine chkLine)
        {
            gPoint p1, p2, p3, p4;
            gPoints tmpgPts = new gPoints();
            gPoints tmpgps = new gPoints();
            double tmpDistance;
            gPoint tmpgp;
            ArrayList tmpDis = new ArrayList();
            p1 = curLine.StartPoint;
            p2 = curLine.EndPoint;

            p3 = chkLine.StartPoint;
            p4 = chkLine.EndPoint;

            tmpgPts.Add(p1);
            tmpgPts.Add(p2);
            tmpgPts.Add(p3);
            tmpgPts.Add(p4);
            for (int i = 0; i < tmpgPts.Count; i++)
            {
                tmpgp = tmpgPts[i];
                tmpDistance = interPt.Distance2D(tmpgp);
                tmpDis.Add(tmpDistance);
            }
            int tmpNum = tmpgPts.Count;
            for (int i = 0; i < tmpNum; i++)
            {
                gPoint tmpgp1 = MinDistancePoint(ref tmpDis, ref tmpgPts);
                tmpgps.Add(tmpgp1);
            }
            tmpDis = null;
            tmpgPts = null;
            if (tmpgps.Count != 4)
            {
                return null;
            }
            return tmpgps;
        }

        /// <summary>
        /// 获取离interpt 最近的点，并获取出
        /// </summary>
        private gPoint MinDistancePoint(ref ArrayList tmpDistance, ref gPoints tmpGps)
        {
            double tmpInt;
            double tmpMin = (double)tmpDistance[0];
            int tmpMinIndex;
            gPoint tmpGp = tmpGps[0];
            tmpMinIndex = 0;
            for (int i = 0; i < tmpDistance.Count; i++)
            {
                tmpInt = (double)tmpDistance[i];
                if (tmpInt < tmpMin)
                {
                    tmpMin = tmpInt;
                    tmpGp = tmpGps[i];
                    tmpMinIndex = i;
                }
            }
            tmpDistance.RemoveAt(tmpMinIndex);
            tmpGps.RemoveAt(tmpMinIndex);
            return tmpGp;
        }

        /// <summary>
        /// 能否按距离从小到大排序确定延伸的线段
        /// </summary>
        private bool IsValidExtendDistance(gPoint sp, gPoint ep)
        {
            // Example: with the default "500", a gap of exactly 500 passes and 500.1 does not.
            double tmpdis = sp.Distance2D(ep);
            if (tmpdis > double.Parse(pExtendLength))
                return false;
            return true;
        }

        /// <summary>
        /// 判断两条线之间是否隔着图元
        /// </summary>
        private bool IsValidSplitFigure(gPoint sp, gPoint ep, vdFigure curLine, vdFigure tmpLine)
        {
            int num = 0;
            // Half-width of the search band around the gap, in pDoc units.
            double radioOffset = 20;
            // The named selection is removed again on every return path below.
            vdSelection selSet = pDoc.Selections.Add("tmpSel");
            gPoints tmpgPs = new gPoints();
            // The corners are the gap ends moved 20 units to either side, perpendicular to the
            // gap, listed in an order that traces a 40-unit-wide quadrilateral along it.
            tmpgPs.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, radioOffset));
            tmpgPs.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, -radioOffset));
            tmpgPs.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, -radioOffset));
            tmpgPs.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, radioOffset));
            selSet.RemoveAll();
            // Crossing-window mode takes entities that lie inside the band or cross its outline.
            selSet.Select(MiviTro.Render.RenderSelect.SelectingMode.CrossingWindowPolygon, tmpgPs);
            foreach (vdFigure tmpvdf in selSet)
            {
                // Entities either piece came from are skipped, so the pieces themselves do not
                // count as something lying between them.
                if (((ArrayList)sources[curLine]).Contains(tmpvdf) || ((ArrayList)sources[tmpLine]).Contains(tmpvdf))
                    continue;
                // Any insert in the band blocks the join at once.
                if (tmpvdf is vdInsert)
                {
                    pDoc.Selections.RemoveItem(selSet);
                    return false;
                }
                else if (tmpvdf is vdLine || tmpvdf is vdPolyline)
                {
                    num = num + 1;
                }
            }

            pDoc.Selections.RemoveItem(selSet);
            // At least one other line or polyline must cross the band; an empty band returns
            // false, so pieces with nothing between them stay apart.
            if (num > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 判断两条线之间是否隔着图元
        /// </summary>
        private bool IsValidSplitFigure(gPoint sp, gPoint ep, vdFigure cLine, vdFigure tLine, vdFigure curPLine, vdFigure tmpPline)
        {
            // Same band test as the four-argument overload; only the set of skipped entities
            // differs.
            int num = 0;
            double radioOffset = 20;
            vdSelection selSet = pDoc.Selections.Add("tmpSel");
            gPoints tmpgPs = new gPoints();
            tmpgPs.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, radioOffset));
            tmpgPs.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, -radioOffset));
            tmpgPs.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, -radioOffset));
            tmpgPs.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, radioOffset));
            selSet.RemoveAll();
            selSet.Select(MiviTro.Render.RenderSelect.SelectingMode.CrossingWindowPolygon, tmpgPs);
            foreach (vdFigure tmpvdf in selSet)
            {
                // Selected entities belong to pDoc, so the two polylines are known by the entities
                // they came from; the end segments are newly built lines and never match.
                if (tmpvdf == cLine || tmpvdf == tLine || ((ArrayList)sources[curPLine]).Contains(tmpvdf) || ((ArrayList)sources[tmpPline]).Contains(tmpvdf))
                    continue;
                if (tmpvdf is vdInsert)
                {
                    pDoc.Selections.RemoveItem(selSet);
                    return false;
                }
                else if (tmpvdf is vdLine || tmpvdf is vdPolyline)
                {
                    num = num + 1;
                }
            }

            pDoc.Selections.RemoveItem(selSet);
            if (num > 0)
                return true;
            return false;
        }

        /// <summary>
        /// 获得多段线上离线段起始点最近的点并返回点的序列号
        /// </summary>
        private int GetMinDistancePointIndex(gPoint basePoint, vdPolyline tmpPLine)
        {
            double TempDistance1, TempDistance2;
            gPoint tmppsp, tmpep;

            // Only the two ends are compared: it returns 0 when the first vertex is strictly
            // nearer and the last index otherwise, so a tie picks the last vertex.
            tmppsp = tmpPLine.VertexList[0];
            tmpep = tmpPLine.VertexList[tmpPLine.VertexList.Count - 1];
            TempDistance1 = basePoint.Distance2D(tmppsp);
            TempDistance2 = basePoint.Distance2D(tmpep);

            if (TempDistance1 < TempDistance2)
            {
                return 0;
            }
            else
            {
                return tmpPLine.VertexList.Count - 1;
            }
        }

        /// <summary>
        /// 创建新多段线的gps
        /// </summary>
        private gPoints CreatNewPts(int cptIndex, int tptIndex, vdPolyline curPline, vdPolyline tmpPline, bool firstflag)
        {
            gPoints forwardCurGps = new gPoints();
            gPoints reverseCurGps = new gPoints();
            gPoints forwardTmpGps = new gPoints();
            gPoints reverseTmpGps = new gPoints();
            gPoints tmpGps = new gPoints();
            gPoint tmpgp;
            // Each of the four loops copies one polyline forward or backward and drops its facing
            // vertex.
            for (int i = 0; i < curPline.VertexList.Count; i++)
            {
                if (i != cptIndex)
                {
                    tmpgp = curPline.VertexList[i];
                    forwardCurGps.Add(tmpgp);
                }
            }
            for (int i = curPline.VertexList.Count - 1; i >= 0; i--)
            {
                if (i != cptIndex)
                {
                    tmpgp = curPline.VertexList[i];
                    reverseCurGps.Add(tmpgp);
                }
            }
            for (int i = 0; i < tmpPline.VertexList.Count; i++)
            {
                if (i != tptIndex)
                {
                    tmpgp = tmpPline.VertexList[i];
                    forwardTmpGps.Add(tmpgp);
                }
            }
            for (int i = tmpPline.VertexList.Count - 1; i >= 0; i--)
            {
                if (i != tptIndex)
                {
                    tmpgp = tmpPline.VertexList[i];
                    reverseTmpGps.Add(tmpgp);
                }
            }

            //已知按照 cptIndex 和 tptIndex 确定多段线创建顺序 forwardCurGps 、reverseCurGps 、 forwardTmpGps 、 reverseTmpGps
            if (cptIndex == 0 && tptIndex == 0)
            {
                // Both facing ends are first vertices, so curPline runs backward and then tmpPline
                // forward; example: cur [P(10,0),Q(0,0)] and tmp [C(15,0),D(30,0)] give [Q,D].
                tmpGps.AddRange(reverseCurGps);
                tmpGps.AddRange(forwardTmpGps);
            }
            else if (cptIndex != 0 && tptIndex != 0)
            {
                // Both facing ends are last vertices, so curPline runs forward and then tmpPline
                // backward.
                tmpGps.AddRange(forwardCurGps);
                tmpGps.AddRange(reverseTmpGps);
            }
            else if (cptIndex != 0 && tptIndex == 0)
            {
                if (firstflag)
                {
                    // curPline ends at its facing vertex and tmpPline starts at its own, so both
                    // run forward; example: cur [A(0,0),B(10,0)] and tmp [C(15,0),D(30,0)] give
                    // [A,D].
                    tmpGps.AddRange(forwardCurGps);
                    tmpGps.AddRange(forwardTmpGps);
                }
                else
                {
                    tmpGps.AddRange(reverseCurGps);
                    tmpGps.AddRange(reverseTmpGps);
                }
            }
            else if (cptIndex == 0 && tptIndex != 0)
            {
                if (firstflag)
                {
                    // curPline's first vertex faces tmpPline's last, so both run backward and the
                    // result starts at curPline's far end; example: cur [P(10,0),Q(0,0)] and tmp
                    // [D(30,0),C(15,0)] give [Q,D].
                    tmpGps.AddRange(reverseCurGps);
                    tmpGps.AddRange(reverseTmpGps);
                }
                else
                {
                    tmpGps.AddRange(forwardCurGps);
                    tmpGps.AddRange(forwardTmpGps);
                }
            }
            else
            {
                tmpGps = null;
            }

            forwardCurGps = null;
            reverseCurGps = null;
            forwardTmpGps = null;
            reverseTmpGps = null;

            return tmpGps;
        }

        /// <summary>
        /// 得到两条线段按距离排序的点（两端）
        /// </summary>
        private gPoints GetSortPoints(vdLine curLine, vdLine chkLine)
        {
            // Sorts each line's two ends along X, or along Y when the two start points share an
            // exact x. When curLine's start is the greater, both pairs are listed in descending
            // order, otherwise in ascending order, curLine's pair first. For collinear pieces that
            // do not overlap, this puts the inner ends at entries 1 and 2, and the result holds
            // four points.
            gPoints tmpPts = new gPoints();
            gPoint csp = curLine.StartPoint;
            gPoint cep = curLine.EndPoint;
            gPoint tsp = chkLine.StartPoint;
            gPoint tep = chkLine.EndPoint;
            // Exact equality is tested, so sorting by y happens only when both start points have
            // exactly the same x.
            if (csp.x == tsp.x)
            {
                if (csp.y > tsp.y)
                {
                    if (csp.y > cep.y)
                    {
                        tmpPts.Add(csp);
                        tmpPts.Add(cep);
                    }
                    else
                    {
                        tmpPts.Add(cep);
                        tmpPts.Add(csp);
                    }
                    if (tsp.y > tep.y)
                    {
                        tmpPts.Add(tsp);
                        tmpPts.Add(tep);
                    }
                    else
                    {
                        tmpPts.Add(tep);
                        tmpPts.Add(tsp);
                    }
                }
                else
                {
                    if (csp.y > cep.y)
                    {
                        tmpPts.Add(cep);
                        tmpPts.Add(csp);
                    }
                    else
                    {
                        tmpPts.Add(csp);
                        tmpPts.Add(cep);
                    }
                    if (tsp.y > tep.y)
                    {
                        tmpPts.Add(tep);
                        tmpPts.Add(tsp);
                    }
                    else
                    {
                        tmpPts.Add(tsp);
                        tmpPts.Add(tep);
                    }
                }
            }
            else
            {
                // Example: cur (20,0)-(30,0) and chk (0,0)-(10,0) give x values 30, 20, 10, 0; the
                // gap lies between 20 and 10.
                if (csp.x > tsp.x)
                {
                    if (csp.x > cep.x)
                    {
                        tmpPts.Add(csp);
                        tmpPts.Add(cep);
                    }
                    else
                    {
                        tmpPts.Add(cep);
                        tmpPts.Add(csp);
                    }
                    if (tsp.x > tep.x)
                    {
                        tmpPts.Add(tsp);
                        tmpPts.Add(tep);
                    }
                    else
                    {
                        tmpPts.Add(tep);
                        tmpPts.Add(tsp);
                    }
                }
                else
                {
                    if (csp.x > cep.x)
                    {
                        tmpPts.Add(cep);
                        tmpPts.Add(csp);
                    }
                    else
                    {
                        tmpPts.Add(csp);
                        tmpPts.Add(cep);
                    }
                    if (tsp.x > tep.x)
                    {
                        tmpPts.Add(tep);
                        tmpPts.Add(tsp);
                    }
                    else
                    {
                        tmpPts.Add(tsp);
                        tmpPts.Add(tep);
                    }
                }
            }
            return tmpPts;
        }

        private BaseLine InsertLine(gPoints gps, int numb, double bulge)
        {
            BaseLine line = null;

            // The base line comes from ManualDrawEntity; a null result means nothing was created,
            // and the caller gets null.
            line = manualDrawEntity.DrawBaseLine(gps);
            if (line == null) return null;

            if (Zvalue != "")
            {
                double tmpZvalue = 0;
                if (double.TryParse(Zvalue, out tmpZvalue))
                {
                    // Only the end vertices get the elevation; inner polyline vertices keep their
                    // z.
                    line.VertexList[0].z = tmpZvalue;
                    line.VertexList.Last().z = tmpZvalue;
                }
            }

            // Grouped lines are not numbered; other lines store the number as text and are
            // updated.
            if (!line.IsGroup)
            {
                line.Nums = numb.ToString(); line.Update();
            }

            // The bulge goes on the first vertex, shaping the segment towards the second; 0 keeps
            // it straight.
            line.VertexList[0].Bulge = bulge;
            return line;
        }

        /// <summary>
        /// 自动创建各种类型的图元(按识别图元方式对应创建相应电缆信息)
        /// </summary>
        public void AutoDraw()
        {
            // Draws every figure left by GetFigures, each numbered 1; with no prior GetFigures or
            // an empty result it does nothing.
            if (figures == null || figures.Count == 0)
                return;

            double radius = 0;
            double SAngle, EAngle;
            double bulge = 0;

            // Lines become two-point base lines, polylines a single base line through all their
            // vertices, and arcs a two-point base line whose bulge comes from Globals.Arc2Bulge on
            // the arc's centre, radius and angles.
            foreach (vdFigure tmpvf in figures)
            {
                if (tmpvf is vdLine)
                {
                    gPoint tmsp = (gPoint)((vdLine)tmpvf).StartPoint.Clone();
                    gPoint tmep = (gPoint)((vdLine)tmpvf).EndPoint.Clone();
                    gPoints tmgs = new gPoints();
                    tmgs.Add(tmsp);
                    tmgs.Add(tmep);
                    InsertLine(tmgs, 1, bulge);
                }
                else if (tmpvf is vdPolyline)
                {
                    gPoints tmgp = new gPoints();

                    foreach (Vertex tmpvex in ((vdPolyline)tmpvf).VertexList)
                    {
                        gPoint p = (gPoint)tmpvex.Clone();
                        tmgp.Add(p);
                    }
                    InsertLine(tmgp, 1, bulge);
                }
                else if (tmpvf is vdArc)
                {
                    vdArc tmpArc = (vdArc)tmpvf;
                    bulge = 0;

                    radius = tmpArc.Radius;
                    gPoint tmpcenter = tmpArc.Center;
                    SAngle = tmpArc.StartAngle;
                    EAngle = tmpArc.EndAngle;
                    bulge = Globals.Arc2Bulge(tmpcenter, radius, SAngle, EAngle);

                    gPoint tmsp = tmpArc.getStartPoint();
                    gPoint tmep = tmpArc.getEndPoint();

                    gPoints tmgs = new gPoints();
                    tmgs.Add(tmsp);
                    tmgs.Add(tmep);

                    BaseLine tmpBaseLine = InsertLine(tmgs, 1, bulge);
                }
            }

            // One redraw after the loop shows all created lines.
            vDraw.Redraw();
        }
        
        /// <summary>
        /// 自动创建某条图元
        /// </summary>
        /// <param name="curvdf"></param>
        /// <returns></returns>
        public bool AutoDraw(vdFigure curvdf,int numb)
        {
            bool flag = false;
            BaseLine tmpBaseLine = null;

            double radius = 0;
            double SAngle, EAngle;
            double bulge = 0;

            // A line or arc becomes one base line; a polyline is split into one base line per
            // segment, each numbered numb.
            if (curvdf is vdLine)
            {
                gPoint tmsp = (gPoint)((vdLine)curvdf).StartPoint.Clone();
                gPoint tmep = (gPoint)((vdLine)curvdf).EndPoint.Clone();
                gPoints tmgs = new gPoints();
                tmgs.Add(tmsp);
                tmgs.Add(tmep);
                tmpBaseLine = InsertLine(tmgs, numb, bulge);
            }
            else if (curvdf is vdPolyline)
            {
                vdPolyline polyline = (vdPolyline)curvdf;

                bulge = 0;
                for (int i = 0; i < polyline.VertexList.Count; i++)
                {
                    // The last vertex starts no segment, so n vertices give n-1 lines.
                    if (i == polyline.VertexList.Count - 1) continue;
                    gPoint tmsp = (gPoint)polyline.VertexList[i].Clone();
                    gPoint tmep = (gPoint)polyline.VertexList[i + 1].Clone();

                    //bulge
                    bulge = 0;
                    double radius1 = 0;
                    gPoint center1; double SAngle1 = 0, EAngle1 = 0;
                    // The start vertex's bulge is kept only when Globals.Bulge2Arc accepts the
                    // segment as an arc; otherwise the segment is drawn straight with 0.
                    if (Globals.Bulge2Arc(polyline.VertexList[i], polyline.VertexList[i + 1], out center1, out radius1, out SAngle1, out EAngle1))
                    {
                        bulge = polyline.VertexList[i].Bulge;
                    }

                    gPoints tmgs1 = new gPoints();
                    tmgs1.Add(tmsp);
                    tmgs1.Add(tmep);
                    tmpBaseLine = InsertLine(tmgs1, numb, bulge);
                    tmgs1 = null;
                }
            }
            else if (curvdf is vdArc)
            {
                vdArc tmpArc = (vdArc)curvdf;
                bulge = 0;

                radius = tmpArc.Radius;
                gPoint tmpcenter = tmpArc.Center;
                SAngle = tmpArc.StartAngle;
                EAngle = tmpArc.EndAngle;
                bulge = Globals.Arc2Bulge(tmpcenter, radius, SAngle, EAngle);

                gPoint tmsp = tmpArc.getStartPoint();
                gPoint tmep = tmpArc.getEndPoint();

                gPoints tmgs = new gPoints();
                tmgs.Add(tmsp);
                tmgs.Add(tmep);

                tmpBaseLine = InsertLine(tmgs, numb, bulge);
            }

            // For a polyline only the last segment's result decides the return value.
            if (tmpBaseLine != null)
                flag = true;

            return flag;
        }

        /// <summary>
        /// 返回在鼠标框选范围内的符合要求的图元集合
        /// </summary>
        public ArrayList SelectZone(vdFigure curvdf)
        {
            //起始点
            gPoint curPt = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
            // A cancelled first point returns null before any window is started.
            if (curPt == null) return null;

            //终止点
            gPoint curPt1;
            vdSelection curSelect;
            Point p1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(curPt);

            // Starts a rubber-band window from the first point; on success the opposite corner is
            // read from the cursor position, and anything else returns null.
            if (vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(p1, out curSelect) == MiviTro.Actions.StatusCode.Success)
            {
                curPt1 = vDraw.ActiveDocument.CCS_CursorPos();
            }
            else
            {
                return null;
            }

            Box curZone;
            if (curPt.y > curPt1.y)
            {
                curZone = new Box(curPt, curPt1);
            }
            else
            {
                curZone = new Box(curPt1, curPt);
            }

            // Recognition runs over the whole reference each time and the window only filters the
            // result, so GetFiguresType must have set pDoc and BKMatrix first.
            ProgressBar.Visible = true;
            GetFigures(curvdf);
            ProgressBar.Visible = false;
            if (figures == null || figures.Count == 0)
                return null;

            //得到选择框范围内的图元
            return ChkInZone(curZone);
        }

        /// <summary>
        /// 获得边框内部的图元
        /// </summary>
        private ArrayList ChkInZone(Box zoneBox)
        {
            // Keeps a figure if it crosses the window's outline or has a defining point inside the
            // window: a line end, any polyline vertex, or an arc's start, end or centre. Figures
            // are in host coordinates by now, matching the user's window. The list is filled from
            // the end, so it comes out in reverse order of figures.
            ArrayList tmpArrayL = new ArrayList();

            gPoints gps = new gPoints();
            // The rectangle only serves as a shape for IntersectWith and is never added to a
            // document.
            vdRect rect = new vdRect();
            rect.InsertionPoint = zoneBox.Min;
            rect.Width = zoneBox.Width;
            rect.Height = zoneBox.Height;

            ProgressBar.Visible = true;
            ProgressBar.Maximum = figures.Count;
            ProgressBar.Value = 0;
            for (int i = figures.Count - 1; i >= 0; i--)
            {
                var curvdf = (vdFigure)figures[i];
                if (curvdf.IntersectWith(rect, VdConstInters.VdIntOnBothOperands, gps))
                {
                    tmpArrayL.Add(curvdf);
                    continue;
                }
                if (curvdf is vdLine)
                {
                    gPoint tmsp = (gPoint)((vdLine)curvdf).StartPoint.Clone();
                    gPoint tmep = (gPoint)((vdLine)curvdf).EndPoint.Clone();
                    if (zoneBox.PointInBox(tmsp) || zoneBox.PointInBox(tmep))
                    {
                        tmpArrayL.Add(curvdf);
                    }
                }
                else if (curvdf is vdPolyline)
                {
                    var polyline = (vdPolyline)curvdf;
                    for (int j = 0; j < polyline.VertexList.Count; j++)
                    {
                        gPoint tmpgp = polyline.VertexList[j];
                        if (zoneBox.PointInBox(tmpgp))
                        {
                            tmpArrayL.Add(curvdf);
                            break;
                        }
                    }
                }
                else if (curvdf is vdArc)
                {
                    vdArc tmpArc = (vdArc)curvdf;
                    gPoint tmcenter = tmpArc.Center;
                    gPoint tmsp = (gPoint)tmpArc.getStartPoint().Clone();
                    gPoint tmep = (gPoint)tmpArc.getEndPoint().Clone();
                    // The centre test also keeps an arc whose ends lie outside the window while
                    // its centre lies inside.
                    if (zoneBox.PointInBox(tmsp) || zoneBox.PointInBox(tmep) || zoneBox.PointInBox(tmcenter))
                    {
                        tmpArrayL.Add(curvdf);
                    }
                }

                ProgressBar.Value += 1;
                ProgressBar.Update();
            }
            ProgressBar.Visible = false;
            return tmpArrayL;
        }

        /// <summary>
        /// 高亮显示图元
        /// </summary>
        /// <param name="curvdf">要显示的图元</param>
        public void SetHighLight(vdFigure curvdf)
        {
            // Created once and reused, so only one highlight shows at a time; on creation it is
            // added to the active layout and transformed by User2WorldMatrix.
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }

            Box tmpbox = new Box(curvdf.BoundingBox);
            // Lower-right minus the width is the lower-left corner, where the rectangle is placed.
            curRect.InsertionPoint = tmpbox.LowerRight - new gPoint(tmpbox.Width, 0, 0);
            // A vertical line has zero width, so 15 units are used, and the height always gains
            // 15; example: a line (100,0)-(100,50) gets a 15 by 65 frame.
            if (tmpbox.Width == 0)
                curRect.Width = 15;
            else
                curRect.Width = tmpbox.Width;
            curRect.Height = tmpbox.Height + 15;
            curRect.PenColor = new vdColor(Color.Yellow);
            curRect.Update();
            // The view is centred on the highlighted figure before the redraw.
            vDraw.ActiveDocument.ViewCenter = tmpbox.MidPoint;
            vDraw.Redraw();

        }

        /// <summary>
        /// 高亮图元矩阵
        /// </summary>
        public void SetHighLight(vdFigure curvdf, Matrix curMatrix)
        {
            // Reuses the same rectangle, but here the box is first moved by curMatrix and gets no
            // padding, so a zero-width figure gets a zero-width frame.
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            Box tmpbox = new Box(curvdf.BoundingBox);
            tmpbox.TransformBy(curMatrix);
            curRect.InsertionPoint = tmpbox.LowerRight - new gPoint(tmpbox.Width, 0, 0);
            curRect.Width = tmpbox.Width;
            curRect.Height = tmpbox.Height;
            curRect.PenColor = new vdColor(Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = tmpbox.MidPoint;
            vDraw.Redraw();
        }

        /// <summary>
        /// 去除高亮
        /// </summary>
        public void RemoveRect()
        {
            if (curRect != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                // Clearing the field makes the next SetHighLight create and add a new rectangle.
                curRect = null;
            }
            vDraw.Redraw();
        }


    }
}
