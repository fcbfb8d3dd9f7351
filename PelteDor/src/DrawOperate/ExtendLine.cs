/*
 * Lets the user pick drawing figures with clicks or windows, then runs one of two batch edits on
 * them. RectifyLinePoints moves each vertex of straight BaseLine figures onto the nearest
 * PointClass figure at or beyond that end of the line. It can then push the vertex onto walls
 * labelled "otheraddWall", and it sets z by Heightstyle. JustDraw scales every vertex and point
 * origin by the Xscale of the first block insert in the layout. All settings are shared static
 * fields; the numeric ones are strings parsed with Double.Parse when used. Each search uses a
 * named temporary selection that is removed after the query.
 */
using System;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Actions;
using MiviTro.Render;

namespace PelteDor.DrawOperate
{
    public class ExtendLine
    {
        /// <summary>
        /// Must be assigned before RectifyLinePoints runs, since that method uses it without a null
        /// check.
        /// </summary>
        public static System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// How far past a vertex the corridor search reaches when nothing lies right at the vertex;
        /// non-numeric text makes Double.Parse throw.
        /// </summary>
        public static string pExtendLength = "200";
        public static string pZValue = "300";
        /// <summary>
        /// Holds the ShowText value of the last PointClass figure seen by ShowText.
        /// RectifyLinePoints restores every point to this one value.
        /// </summary>
        static bool pShowText = false;
        /// <summary>
        /// "A" keeps the vertex's original z when a target is found, and "C" always sets z to
        /// pZValue. "B", or any other value, keeps the z of the chosen point.
        /// </summary>
        public static string Heightstyle = "A";
        public static bool IsExtendToWall = false;
        /// <summary>
        /// "A" aims at the midpoint between two walls; any other value goes ExtendToWallLenth past
        /// the first wall hit.
        /// </summary>
        public static string ExtendToWallstyle = "A";
        public static string ExtendToWallLenth = "100";
        /// <summary>
        /// Factor that JustPoint multiplies every coordinate by. JustDraw overwrites it from an
        /// insert's Xscale, and it keeps its last value when no insert exists.
        /// </summary>
        static double tmpscale = 1000;

        /// <summary>
        /// 得到自动延伸操作的集合
        /// </summary>
        public static vdSelection GetExtendLineSel(MiviTro.Professional.vdObjects.vdDocument curDoc)
        {
            //工作集合
            gPoint gpv;
            vdSelection first;
            gPoint second;
            // The named "CurSelect" selection is reused across calls, so it is emptied first to
            // drop earlier picks.
            vdSelection vs = curDoc.Selections.Add("CurSelect");
            vs.RemoveAll();
            try
            {
                // Loops until the point prompt returns null or a window selection does not return
                // Ok. Picks add up in vs.
                while (true)
                {
                    //取得当前点
                    gpv = (gPoint)curDoc.ActionUtility.getUserPoint();
                    // Returning here still runs the finally block, which clears highlights.
                    if (gpv == null)
                        return vs;
                    //改成用临时集合.防止点击点选出多个内存冗余的图元
                    vdSelection tmpSel = curDoc.Selections.Add("tmpSel");
                    //构造方形选择窗口测度 CURRENTRENDERLAYOUT.RENDER.PIXELSIZE/2
                    double pixel = curDoc.ActionLayout.Render.GlobalProperties.PickSize * curDoc.ActionLayout.Render.PixelSize / 2;
                    gPoints gps = new gPoints();
                    gps.Add(gpv - new gPoint(pixel, pixel, 0));
                    gps.Add(gpv - new gPoint(pixel, -pixel, 0));
                    gps.Add(gpv - new gPoint(-pixel, -pixel, 0));
                    gps.Add(gpv - new gPoint(-pixel, pixel, 0));
                    tmpSel.Select(RenderSelect.SelectingMode.Crossing, gps);
                    if (tmpSel.Count > 0)
                    {
                        //记录找到的图元到当前集合
                        vs.AddRange(tmpSel, vdSelection.AddItemCheck.RemoveInVisibleEntities);
                        // Highlights each picked figure so the user sees the growing selection;
                        // the finally block turns it off.
                        foreach (vdFigure vdf in tmpSel)
                        {
                            vdf.HighLight = true;
                            vdf.Update();
                        }
                        curDoc.Redraw(true);
                    }
                    else
                    {
                        // Nothing under the click starts a window selection from the clicked
                        // point. tmpSel is removed before the break, because the break skips the
                        // removal at the end of the loop.
                        if (curDoc.ActionUtility.getUserStartWindowSelection(gpv, out first) != StatusCode.Ok)
                        {
                            curDoc.Selections.RemoveItem(tmpSel);
                            break;
                        }
                        else
                            second = curDoc.CCS_CursorPos();
                        //确定方框选择窗口
                        gps.RemoveAll();
                        // Rectangle from the click to the cursor. Dragging to the right (gpv.x <
                        // second.x) uses Window mode, and dragging to the left uses WindowContent.
                        gps.Add(gpv);
                        gps.Add(new gPoint(gpv.x, second.y, 0));
                        gps.Add(second);
                        gps.Add(new gPoint(second.x, gpv.y, 0));
                        //方框选择窗口 内部和交叉选择策略 
                        if (gpv.x < second.x)
                            tmpSel.Select(RenderSelect.SelectingMode.Window, gps);
                        else
                            tmpSel.Select(RenderSelect.SelectingMode.WindowContent, gps);

                        if (tmpSel.Count > 0)
                        {
                            //记录找到的图元到当前选择集合
                            vs.AddRange(tmpSel, vdSelection.AddItemCheck.RemoveInVisibleEntities);
                            foreach (vdFigure vdf in tmpSel)
                            {
                                vdf.HighLight = true;
                                vdf.Update();
                            }
                            curDoc.Redraw(true);
                        }
                    }
                    //释放资源
                    curDoc.Selections.RemoveItem(tmpSel);
                }
            }
            finally
            {
                // Runs on every exit, exceptions included, so no figure stays highlighted.
                foreach (vdFigure vdf in vs)
                {
                    vdf.HighLight = false;
                    vdf.Update();
                }
                curDoc.Redraw(true);
            }
            return vs;
        }

        /// <summary>
        /// 杆件布置自动延伸
        /// </summary>
        public static void RectifyLinePoints(vdSelection vds, vdDocument curDoc)
        {
            // Point labels are hidden while lines are edited, and their state is saved in
            // pShowText for the restore after the loop.
            ShowText(curDoc, false);
            progressBar.Value = 0;
            progressBar.Maximum = vds.Count;
            progressBar.Visible = true;
            foreach (vdFigure vdf in vds)
            {
                if (vdf is CFigureBase.BaseLine)
                {
                    //得到目标集合
                    gPoints gps = new gPoints();
                    CFigureBase.BaseLine bl = (CFigureBase.BaseLine)vdf;
                    // Only the first vertex's bulge is checked. A nonzero bulge, or an IsVecPipe
                    // line, skips the whole figure unchanged.
                    if (bl.VertexList[0].Bulge != 0)
                    {
                        continue;
                    }
                    if(bl.IsVecPipe)
                    {
                        continue;
                    }
                    // Each vertex is paired with a neighbour that gives the line's direction at
                    // that end. The next vertex is used, or the previous one for the last vertex.
                    for (int i = 0; i < bl.VertexList.Count; i++)
                    {
                        gPoint rectified = new gPoint();
                        // Neighbours are cloned from the unchanged VertexList, and the list is
                        // only replaced after the loop. Every vertex is therefore corrected
                        // against original positions, not against already-moved ones.
                        gPoint curPoint = (gPoint)bl.VertexList[i].Clone();
                        gPoint aidancePoint;
                        if (i == bl.VertexList.Count - 1)
                            aidancePoint = (gPoint)bl.VertexList[i - 1].Clone();
                        else
                            aidancePoint = (gPoint)bl.VertexList[i + 1].Clone();
                        rectified = GetRectifiedPoint(curPoint, aidancePoint, curDoc);
                        gps.Add(rectified);
                        rectified = null;
                    }
                    bl.VertexList.RemoveAll();
                    bl.VertexList.AddRange(gps);
                    bl.Update();
                    gps = null;
                }
                progressBar.Value += 1;
                progressBar.Update();
            }
            progressBar.Visible = false;
            ShowText(curDoc, pShowText);
            curDoc.Redraw(true);
        }

        //得到理想的点
        static gPoint GetRectifiedPoint(gPoint curPoint, gPoint aidancePoint, vdDocument curDoc)
        {
            // tmpPoint starts as the same object as curPoint. When no target is found, the caller
            // gets that object back, and style "C" changes its z in place.
            gPoint tmpPoint = curPoint;
            // First looks for point figures in a small square around the vertex. Only when none
            // are found does it search a corridor stretching pExtendLength beyond the vertex.
            vdSelection vs = GetFigureCols(curPoint, curDoc);
            if (vs == null || vs.Count == 0)
            {
                gPoint extendPoint = GetExtendPoint(curPoint, aidancePoint);
                vs = GetFigureCols(curPoint, extendPoint, curDoc);
            }
            if (vs != null && vs.Count > 0)
            {
                vdFigure vdf = null;
                // The candidate nearest to the neighbour vertex is chosen, and its figure is kept
                // for the wall search.
                gPoint minPoint = GetMinDisPoint(vs, aidancePoint, out vdf);
                double olddis = aidancePoint.Distance2D(minPoint);
                double curdis = aidancePoint.Distance2D(curPoint);
                gPoint rectifiedPoint = null;
                //锁定杆件延伸时点.
                if (olddis > curdis)
                {
                    rectifiedPoint = (gPoint)minPoint.Clone();
                }
                else
                {
                    rectifiedPoint = (gPoint)curPoint.Clone();
                }
                //延伸到墙上
                bool isold = true;
                gPoint tmpgPoint = rectifiedPoint;

                if (IsExtendToWall == true)
                {
                    tmpgPoint = ExtendToWall(vdf, rectifiedPoint, aidancePoint, curDoc, ref isold);
                }

                // isold false means walls were found near the chosen point, so the wall-based
                // position replaces the snapped one.
                if (isold == false) tmpPoint = tmpgPoint;
                else tmpPoint = (gPoint)rectifiedPoint.Clone();
                switch (Heightstyle)
                {
                    case "A":
                        tmpPoint.z = curPoint.z;
                        break;
                    case "B":
                        break;
                    case "C":
                        break;
                }
            }
            // Style "C" applies whether or not a target was found, and it parses pZValue each
            // time.
            switch (Heightstyle)
            {
                case "A":
                    break;
                case "B":
                    break;
                case "C":
                    tmpPoint.z = Double.Parse(pZValue);
                    break;
            }
            return tmpPoint;
        }

        //得到一定区域内的点图元,（根据目标点处一定区域内有没有对象,来判断）
        static vdSelection GetFigureCols(gPoint curPoint, vdDocument curDoc)
        {
            // Searches a fixed square of ±10 drawing units around the vertex with crossing mode.
            // Only PointClass figures are kept.
            gPoints gps = new gPoints();
            vdSelection vs = new vdSelection();
            vdSelection sel = curDoc.Selections.Add("Extend");
            int pickSize = curDoc.ActiveLayOut.Render.GlobalProperties.PickSize;
            double aidSize = curDoc.ActiveLayOut.ViewSize;
            double selSize = 10;
            gps.Add(curPoint - new gPoint(selSize, selSize, 0));
            gps.Add(curPoint - new gPoint(selSize, -selSize, 0));
            gps.Add(curPoint - new gPoint(-selSize, -selSize, 0));
            gps.Add(curPoint - new gPoint(-selSize, selSize, 0));
            sel.RemoveAll();
            sel.Select(RenderSelect.SelectingMode.Crossing, gps);
            gps = null;
            foreach (vdFigure vdf in sel)
            {
                if (vdf is CFigureBase.PointClass)
                    vs.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
            }
            curDoc.Selections.RemoveItem(sel);
            return vs;
        }

        //得到一定区域内的点图元,（根据线段的外延，来判断）
        static vdSelection GetFigureCols(gPoint curPoint, gPoint extendPoint, vdDocument curDoc)
        {
            gPoints gps = new gPoints();
            double selSize = 20;
            vdSelection vs = new vdSelection();
            vdSelection sel = curDoc.Selections.Add("Extend");
            // Corridor from the vertex to extendPoint, 20 units on each side of that direction, so
            // 40 units wide.
            gps.Add(curPoint.Polar(curPoint.GetAngle(extendPoint) + Math.PI / 2, selSize));
            gps.Add(curPoint.Polar(curPoint.GetAngle(extendPoint) + Math.PI / 2, -selSize));
            gps.Add(extendPoint.Polar(curPoint.GetAngle(extendPoint) + Math.PI / 2, -selSize));
            gps.Add(extendPoint.Polar(curPoint.GetAngle(extendPoint) + Math.PI / 2, selSize));
            sel.RemoveAll();
            sel.Select(RenderSelect.SelectingMode.Crossing, gps);
            gps = null;
            foreach (vdFigure vdf in sel)
            {
                if (vdf is CFigureBase.PointClass)
                    vs.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
            }
            curDoc.Selections.RemoveItem(sel);
            return vs;
        }

        //计算当前点的延伸点
        static gPoint GetExtendPoint(gPoint curPoint, gPoint aidancePoint)
        {
            gPoint retulPoint = null;
            gPoint newPoint = null;
            gPoint oldPoint = null;
            
            double newdis;
            double olddis;
            double extendDis = Double.Parse(pExtendLength);
            // Builds candidates extendDis forward and backward along the vertex-to-neighbour
            // direction and keeps the one farther from the neighbour. For the vertex (100,0),
            // neighbour (0,0) and 200, this gives (300,0) rather than (-100,0).
            newPoint = curPoint.Polar(curPoint.GetAngle(aidancePoint),extendDis);
            oldPoint = curPoint.Polar(curPoint.GetAngle(aidancePoint),-extendDis);
            newdis = aidancePoint.Distance2D(newPoint);
            olddis = aidancePoint.Distance2D(oldPoint);
            if (newdis > olddis)
                retulPoint = (gPoint)newPoint.Clone();
            else
                retulPoint = (gPoint)oldPoint.Clone();
            return retulPoint;
        }

        //选择集合中到一定点最近的一个点
        static gPoint GetMinDisPoint(vdSelection vs, gPoint aidPoint)
        {
            // Returns the origin nearest aidPoint, keeping the first on ties. With a single
            // figure, the origin object itself is returned rather than a clone.
            double curDis = 0;
            double minDis = 0;
            gPoint minPoint = null;
            gPoint curPoint = null;
            int curIndex = 0;
            if (vs.Count == 1)
                minPoint = ((CFigureBase.PointClass)vs[0]).Origin;
            else
            {
                foreach (vdFigure vdf in vs)
                {
                    curIndex++;
                    CFigureBase.PointClass pc = (CFigureBase.PointClass)vdf;
                    curPoint = pc.Origin;
                    curDis = aidPoint.Distance2D(curPoint);
                    if (curIndex == 1)
                    {
                        minPoint = (gPoint)curPoint.Clone();
                        minDis = curDis;
                    }
                    else
                    {
                        if (curDis < minDis)
                        {
                            minDis = curDis;
                            minPoint = (gPoint)curPoint.Clone();
                        }
                    }
                }
            }
            return minPoint;
        }

        //选择集合中到一定点最近的一个点
        static gPoint GetMinDisPoint(vdSelection vs, gPoint aidPoint, out vdFigure minVdf)
        {
            double curDis = 0;
            double minDis = 0;
            gPoint minPoint = null;
            gPoint curPoint = null;
            int curIndex = 0;
            // Reads vs[0] before the loop, so vs must be non-empty; GetRectifiedPoint only calls
            // this after checking Count > 0.
            minVdf = vs[0];
            if (vs.Count == 1)
            {
                minPoint = ((CFigureBase.PointClass)vs[0]).Origin;
                minVdf = vs[0];
            }
            else
            {
                foreach (vdFigure vdf in vs)
                {
                    curIndex++;
                    CFigureBase.PointClass pc = (CFigureBase.PointClass)vdf;
                    curPoint = pc.Origin;
                    curDis = aidPoint.Distance2D(curPoint);
                    if (curIndex == 1)
                    {
                        minPoint = (gPoint)curPoint.Clone();
                        minDis = curDis;
                        minVdf = vdf;
                    }
                    else
                    {
                        if (curDis < minDis)
                        {
                            minDis = curDis;
                            minPoint = (gPoint)curPoint.Clone();
                            minVdf = vdf;
                        }
                    }
                }
            }
            return minPoint;
        }

        //延伸到墙上
        static gPoint ExtendToWall(vdFigure crVdf, gPoint crpoint, gPoint aidpoint, vdDocument curDoc, ref bool isold)
        {
            // Walls are searched around the bounding box of the snapped point figure, not around
            // the line.
            vdSelection vs = GetWallCols(crVdf, crpoint, curDoc);
            if (vs.Count == 0)
            {
                isold = true;
                return crpoint;
            }
            else
            {
                isold = false;
                // When walls exist, a 600-unit segment is run from the point outward, away from
                // the neighbour, and the final position is resolved along it.
                double extDis = 600;
                gPoint sp = GetCurPointExtend(crpoint, aidpoint, extDis);
                return GetWallMidPoint(crpoint, sp, aidpoint, curDoc);
            }
        }

        //求得延长后的点，通过设置距离的选项
        static gPoint GetCurPointExtend(gPoint curPoint, gPoint aidancePoint, double dist)
        {
            gPoint retulPoint = null;
            gPoint newPoint = null;
            gPoint oldPoint = null;
            // Same rule as GetExtendPoint but with an explicit distance. It moves dist units from
            // curPoint, on the side away from aidancePoint.
            newPoint = curPoint.Polar(curPoint.GetAngle(aidancePoint), dist);
            oldPoint = curPoint.Polar(curPoint.GetAngle(aidancePoint), -dist);
            double newdis = aidancePoint.Distance2D(newPoint);
            double olddis = aidancePoint.Distance2D(oldPoint);
            if (newdis > olddis)
                retulPoint = (gPoint)newPoint.Clone();
            else
                retulPoint = (gPoint)oldPoint.Clone();
            return retulPoint;
        }

        //求得两图元中点
        static gPoint GetWallMidPoint(gPoint sp, gPoint ep, gPoint aidpoint, vdDocument curDoc)
        {
            vdSelection vs = new vdSelection();
            // The test line is flattened to z = 0 before intersecting with walls.
            vdLine cptline = new vdLine(new gPoint(sp.x, sp.y, 0), new gPoint(ep.x, ep.y, 0));
            double sdt = 10;
            //用延伸线方向判断
            vdSelection Vdsel = curDoc.Selections.Add("tmpSelLine");
            gPoints gps = new gPoints();
            // Collects walls fully inside a strip ±10 units around the 600-unit segment; only
            // BaseLines labelled "otheraddWall" count.
            gps.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, sdt));
            gps.Add(sp.Polar(sp.GetAngle(ep) + Math.PI / 2, -sdt));
            gps.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, -sdt));
            gps.Add(ep.Polar(sp.GetAngle(ep) + Math.PI / 2, sdt));
            Vdsel.RemoveAll();
            Vdsel.Select(RenderSelect.SelectingMode.WindowContent, gps);
            foreach (vdFigure vdf in Vdsel)
            {
                if (vdf is CFigureBase.BaseLine)
                {
                    if (vdf.Label == "otheraddWall")
                    {
                        vs.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                    }
                }
            }
            curDoc.Selections.RemoveItem(Vdsel);
            if (ExtendToWallstyle == "A")
            {
                //根据方向隔符中点的方向,进行延伸中点
                if (vs.Count < 2)
                {
                    if (vs.Count == 1)
                    {
                        return (gPoint)ep.Clone();
                    }
                    else return (gPoint)sp.Clone();
                }
                else
                {
                    gPoint pt1 = GetIntersectWithPoint(cptline, vs[0]);
                    gPoint pt2 = GetIntersectWithPoint(cptline, vs[1]);
                    if (pt1 == null || pt2 == null)
                    {
                        return (gPoint)sp.Clone();
                    }
                    else
                    {
                        // The midpoint takes z from the first intersection, so the caller's
                        // Heightstyle handling decides the final z.
                        return new gPoint((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, pt1.z);
                    }
                }
            }
            else
            {
                //固定延伸
                if (vs.Count < 1)
                {
                    return (gPoint)sp.Clone();
                }
                else
                {
                    // Fixed style goes ExtendToWallLenth past the first wall's crossing, away from
                    // the neighbour. A crossing at (700,0) with the neighbour at (0,0) and length
                    // 100 gives (800,0).
                    double pt = double.Parse(ExtendToWallLenth);
                    gPoint pt1 = GetIntersectWithPoint(cptline, vs[0]);
                    if (pt1 == null) return (gPoint)sp.Clone();
                    else return GetCurPointExtend(pt1, aidpoint, pt);
                }
            }
        }

        //得到交点
        static gPoint GetIntersectWithPoint(vdFigure l, vdFigure vdf)
        {
            gPoints gptss = new gPoints();
            // vdf is cast to BaseLine, so a figure of any other type throws InvalidCastException
            // here.
            CFigureBase.BaseLine bl1 = (CFigureBase.BaseLine)vdf;
            gPoint pt = bl1.VertexList[0];
            gPoint pte = bl1.VertexList[1];
            // Both figures are treated as extended, so walls that stop short of the segment still
            // give a crossing. The first crossing found is used, and null means none.
            if (l.IntersectWith(vdf, MiviTro.Professional.Constants.VdConstInters.VdIntExtendBoth, gptss) == false) return null;
            else return gptss[0];
        }

        //得到指定范围的墙集合
        static vdSelection GetWallCols(vdFigure crvdf, gPoint curPoint, vdDocument curDoc)
        {
            gPoints gps = new gPoints();
            vdSelection vs = new vdSelection();
            vdSelection sel = curDoc.Selections.Add("wallCols");
            MiviTro.Geometry.Box b = crvdf.BoundingBox;
            // Each bounding-box corner is pushed 10 units outward along its diagonal, away from
            // the opposite corner, so walls touching the box edge are caught.
            gPoint pt1 = GetCurPointExtend(b.UpperLeft, b.LowerRight, 10);
            gPoint pt2 = GetCurPointExtend(b.Max, b.Min, 10);
            gPoint pt3 = GetCurPointExtend(b.LowerRight, b.UpperLeft, 10);
            gPoint pt4 = GetCurPointExtend(b.Min, b.Max, 10);
            gps.Add(pt1);
            gps.Add(pt2);
            gps.Add(pt3);
            gps.Add(pt4);
            sel.RemoveAll();
            sel.Select(RenderSelect.SelectingMode.Crossing, gps);
            gps = null;
            foreach (vdFigure vdf in sel)
            {
                if (vdf is CFigureBase.BaseLine)
                {
                    if (vdf.Label == "otheraddWall")
                    {
                        vs.AddItem(vdf, true, vdSelection.AddItemCheck.Nochecking);
                    }
                }
            }
            curDoc.Selections.RemoveItem(sel);
            return vs;
        }

        static void ShowText(vdDocument curDoc, bool b)
        {
            // Sets every PointClass in the active layout to b and records each old value in
            // pShowText, so the last one wins.
            for (int i = 0; i < curDoc.ActiveLayOut.Entities.Count; i++)
            {
                vdFigure vdf = curDoc.ActiveLayOut.Entities[i];
                if (vdf is CFigureBase.PointClass)
                {
                    pShowText = ((CFigureBase.PointClass)vdf).ShowText;
                    ((CFigureBase.PointClass)vdf).ShowText = b;
                }
            }
        }

        /// <summary>
        /// 自动校正到轴线上
        /// </summary>
        public static void JustDraw(vdDocument curDoc)
        {
            // The first vdInsert in the active layout supplies the scale. Without one, tmpscale
            // keeps its previous value, 1000 at first.
            foreach (vdFigure vdDoc in curDoc.ActiveLayOut.Entities)
            {
                if (vdDoc is MiviTro.Professional.vdFigures.vdInsert)
                {
                    tmpscale = ((MiviTro.Professional.vdFigures.vdInsert)vdDoc).Xscale;
                    break;
                }
            }
            vdSelection vs = GetExtendLineSel(curDoc);
            JustLocation(vs, curDoc);
        }

        ///指定为集合进行轴线校正
        static void JustLocation(vdSelection vds, vdDocument curDoc)
        {
            foreach (vdFigure vdf in vds)
            {
                if (vdf is CFigureBase.BaseLine)
                {
                    gPoints gps = new gPoints();
                    CFigureBase.BaseLine bl = (CFigureBase.BaseLine)vdf;
                    // Every vertex and point origin is scaled about (0,0,0), z included.
                    for (int i = 0; i < bl.VertexList.Count; i++)
                    {
                        gPoint pt = new gPoint();
                        gPoint curPoint = (gPoint)bl.VertexList[i].Clone();
                        pt = JustPoint(curPoint);
                        gps.Add(pt);
                        pt = null;
                    }
                    bl.VertexList.RemoveAll();
                    bl.VertexList.AddRange(gps);
                    bl.Update();
                    gps = null;
                }
                else if (vdf is CFigureBase.PointClass)
                {
                    CFigureBase.PointClass pc = (CFigureBase.PointClass)vdf;
                    gPoint pt = (gPoint)pc.Origin.Clone();
                    gPoint npt = new gPoint();
                    npt = JustPoint(pt);
                    pc.Origin = npt;
                    pc.Update();
                    npt = null;
                }
            }
            curDoc.Redraw(true);
        }

        //校正某点
        static gPoint JustPoint(gPoint pt)
        {
            // Multiplies each coordinate by tmpscale; with 0.001, (1200, 3400, 0) becomes (1.2,
            // 3.4, 0).
            double pt1 = pt.x;
            double pt2 = pt.y;
            double pt3 = pt.z;
            gPoint pt4 = new gPoint(pt1 * tmpscale, pt2 * tmpscale, pt3 * tmpscale);
            return pt4;
        }
    }
}
