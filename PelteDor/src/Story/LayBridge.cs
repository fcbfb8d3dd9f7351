/*
 * Builds a cable route along drawn trays (Bridge figures) from a clicked point to a piece of
 * equipment (PointClass) that touches a tray. AutoCreateLineOnBridge finds the trays under the
 * click, then runs depth-first searches over chains of intersecting trays, each pass with a higher
 * index, keeping the index-th equipment hit until a pass finds none. One result is used directly;
 * several are offered in a dialog. The chosen chain becomes points by projecting the click onto
 * the first tray, walking each tray's vertices to its crossing with the next item, and reversing
 * the list.
 */
using System;
using System.Collections;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdFigures;
using MiviTro.Render;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using System.Windows.Forms;
using System.Data;



namespace PelteDor.Story
{
    public class LayBridge
    {
        /// <summary>
        /// Supplies the active document whose entities, selections and render settings every search
        /// reads.
        /// </summary>
        private MiviTroBaseControl vDraw = null;
        /// <summary>
        /// Hit counter shared by one search pass: GetVailFiguresByPoints resets it and the
        /// recursive GetVaildFigures increments it.
        /// </summary>
        private int HaveFindIndex = 0;

        public LayBridge(MiviTroBaseControl draw)
        {
            vDraw = draw;
        }

        /// <summary>
        /// 自动绘制回路
        /// </summary>
        public gPoints AutoCreateLineOnBridge(gPoint point, ref string compID)
        {
            int startTime = Environment.TickCount;
            // Starts at 1 because the counter is compared with index only after it is incremented,
            // so pass 1 returns the first hit.
            int index = 1;
            ArrayList PXDSelList = new ArrayList();
            vdSelection tmpPXDSel = null;
            do
            {
                tmpPXDSel = GetVailFiguresByPoints(point, index);
                index++;
                if (tmpPXDSel != null)
                    PXDSelList.Add(tmpPXDSel);
                // TickCount is in milliseconds, so the limit is five minutes; it is checked only
                // between passes, so a single pass runs to its end.
                if (Environment.TickCount - startTime > 300000)
                {
                    MessageBox.Show("配电箱过多或存在过多交叉回路，搜索自动终止！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            while (tmpPXDSel != null);
            switch (PXDSelList.Count)
            {
                case 0:
                    return null;
                case 1:
                    // The search appends the equipment last, so the final item's TypeID becomes
                    // compID and the earlier items are trays.
                    compID = ((PointClass)((vdSelection)PXDSelList[0])[((vdSelection)PXDSelList[0]).Count - 1]).TypeID.ToString();
                    return GetPointsBySelection(point, (vdSelection)PXDSelList[0]);
                default:
                    // With several candidates the user picks one; curPDX is read before the form
                    // is disposed.
                    frmSelPdx frm = new frmSelPdx(PXDSelList);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        tmpPXDSel = frm.curPDX;
                        compID = ((PointClass)tmpPXDSel[tmpPXDSel.Count - 1]).TypeID.ToString();
                        frm.Dispose();
                        return GetPointsBySelection(point, tmpPXDSel);
                    }
                    else
                    {
                        frm.Dispose();
                        return null;
                    }
            }
        }

        private vdSelection GetVailFiguresByPoints(gPoint point, int index)
        {
            vdSelection vailFigures = new vdSelection();
            Bridge[] brides = GetBridgesByPoint(point);
            // The hit counter runs on across the start trays, so the index-th hit is counted over
            // all of them and a later tray's equipment follows the earlier trays'.
            HaveFindIndex = 0;
            foreach (Bridge b in brides)
            {
                // Each start tray is tried as the chain root and removed again when no index-th
                // hit lies under it, so a returned selection has one root.
                vailFigures.AddItem(b);
                if (GetVaildFigures(vailFigures, index))
                {
                    return vailFigures;
                }
                vailFigures.RemoveItem(b);
            }
            return null;
        }

        /// <summary>
        /// 查找与指定点相交的桥
        /// </summary>
        private Bridge[] GetBridgesByPoint(gPoint point)
        {
            // Temporary named selection, removed again before returning.
            vdSelection tmpSel = vDraw.ActiveDocument.Selections.Add("tmpSel");
            // r is the pick box size in drawing units; the four points are the corners of an
            // r-by-r square centred on the click.
            double r = vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize * vDraw.ActiveDocument.ActiveLayOut.Render.PixelSize;
            gPoints points = new gPoints();
            points.Add(point - new gPoint(r / 2, r / 2, 0));
            points.Add(point - new gPoint(r / 2, -r / 2, 0));
            points.Add(point - new gPoint(-r / 2, -r / 2, 0));
            points.Add(point - new gPoint(-r / 2, r / 2, 0));
            tmpSel.Select(MiviTro.Render.RenderSelect.SelectingMode.WindowScan, points);
            // Walks backwards so removing an item does not shift the ones still to be checked.
            for (int i = tmpSel.Count - 1; i >= 0; i--)
            {
                vdFigure fig = tmpSel[i];
                if (!(fig is Bridge))
                    tmpSel.RemoveItem(fig);
            }
            // Also accepts any tray whose centreline segment passes within half its Distance of
            // the point. This covers clicks inside the tray's width that the window scan misses. A
            // tray found both ways is added once.
            foreach (vdFigure fig in vDraw.ActiveDocument.ActionLayout.Entities)
            {
                if (fig.Deleted)
                    continue;
                if (fig is Bridge)
                {
                    for (int j = 1; j < ((Bridge)fig).VertexList.Count; j++)
                    {
                        if (point.DistanceFromLine(((Bridge)fig).VertexList[j].AsgPoint(), ((Bridge)fig).VertexList[j - 1].AsgPoint()) <= ((Bridge)fig).Distance / 2)
                        {
                            tmpSel.AddItem(fig, true);
                            break;
                        }
                    }
                }
            }
            Bridge[] result = new Bridge[tmpSel.Count];
            for (int i = 0; i < tmpSel.Count; i++)
            {
                result[i] = (Bridge)tmpSel[i];
            }
            vDraw.ActiveDocument.Selections.RemoveItem(tmpSel);
            return result;
        }

        /// <summary>
        /// 查找回路
        /// </summary>
        private bool GetVaildFigures(vdSelection bridges, int index)
        {
            // Guards the lastBridge lookup below when no start tray was given.
            if (bridges.Count == 0)
                return false;
            // Depth-first search in entity order: the chain in bridges is the current path and its
            // last tray is the one being extended.
            foreach (vdFigure fig in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (fig.Deleted)
                    continue;
                if (fig is Bridge)
                {
                    // Trays already in the chain are skipped, which keeps the search from looping
                    // around crossing trays.
                    if (!bridges.FindItem(fig))
                    {
                        Bridge lastBridge = (Bridge)bridges[bridges.Count - 1];
                        gPoints points = new gPoints();

                        if (lastBridge.IntersectWith(fig, VdConstInters.VdIntOnBothOperands, points))
                        {
                            bridges.AddItem(fig);
                            // The tray stays in the chain only if the deeper search found the
                            // index-th hit; otherwise it is popped so the next entity is tried
                            // from the same last tray.
                            if (GetVaildFigures(bridges, index))
                            {
                                return true;
                            }
                            bridges.RemoveItem(fig);
                        }
                    }
                }
                if (fig is PointClass)
                {
                    string compID = ((PointClass)fig).TypeID.ToString();
                    // CheckComp accepts every id, so each PointClass touching the last tray counts
                    // as a hit.
                    if (CheckComp(compID))
                    {
                        Bridge lastBridge = (Bridge)bridges[bridges.Count - 1];
                        gPoints points = new gPoints();
                        if (lastBridge.IntersectWith(fig, VdConstInters.VdIntOnBothOperands, points))
                        {
                            // Every path that reaches equipment counts, so one item reached
                            // through two different chains takes two indices.
                            HaveFindIndex++;
                            if (HaveFindIndex == index)
                            {
                                bridges.AddItem(fig);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 根据查找得到的桥生成路径点
        /// </summary>
        private gPoints GetPointsBySelection(gPoint point, vdSelection figures)
        {
            gPoints points = new gPoints();
            // Item 0 is the start tray found under the click.
            Bridge firstBridge = (Bridge)figures[0];
            gPoint fistPoint = GetMidPoint(point, firstBridge);
            if (fistPoint == null)
                return null;
            points.Add(fistPoint);
            points.AddRange(GetNextPoints(fistPoint, 0, figures));
            // Points were gathered from the click outwards, so reversing makes the route start at
            // the equipment and end on the clicked tray.
            points.Reverse();
            return points;
        }

        /// <summary>
        /// 求桥中线上的与指定点相交的第一个点
        /// </summary>
        private gPoint GetMidPoint(gPoint point, Bridge bridge)
        {
            // Candidates are each segment's perpendicular foot plus all vertices; the nearest to
            // the click wins. Example: vertices (0,0),(10,0),(10,10) and click (3,2) give feet
            // (3,0) and (10,2); (3,0) at distance 2 is nearest.
            gPoints pnts = new gPoints();
            for (int i = 1; i < bridge.VertexList.Count; i++)
            {
                gPoint p = GetVertPoint(point, bridge.VertexList[i - 1], bridge.VertexList[i]);

                if (p != null)
                {
                    pnts.Add(p);
                }
                pnts.Add(bridge.VertexList[i]);
            }
            // Empty only when the tray has fewer than two vertices.
            if (pnts.Count == 0)
                return null;
            pnts.Add(bridge.VertexList[0]);
            gPoint result = pnts[0];
            foreach (gPoint pn in pnts)
            {
                // Strict comparison keeps the earliest candidate on a tie.
                if (point.Distance2D(result) > point.Distance2D(pn))
                    result = pn;
            }
            return result;
        }

        /// <summary>
        /// 查找指定点到指定线段的垂点,若垂点不在线段上则返回NULL
        /// </summary>
        private gPoint GetVertPoint(gPoint p, gPoint p1, gPoint p2)
        {
            // p3 lies 2 units from p at right angles to the segment, so p-p3 is a perpendicular
            // whose meeting point with the segment is the foot.
            gPoint p3 = p.Polar(p1.GetAngle(p2) + Math.PI / 2, 2);
            vdLine ln = new vdLine(p, p3);
            vdLine ln2 = new vdLine(p1, p2);
            gPoints verts = new gPoints();
            if (!ln2.IntersectWith(ln, VdConstInters.VdIntExtendArg, verts))
                return null;
            else
                return verts[0];
        }

        /// <summary>
        /// 求与指定点相交的桥上点集（到相交点结束）
        /// </summary>
        private gPoints GetNextPoints(gPoint point, int curIndex, vdSelection AllBridge)
        {
            gPoints points = new gPoints();
            Bridge curBridge = (Bridge)AllBridge[curIndex];
            gPoints intersections = new gPoints();

            // At the last step the next item is the equipment, so the route ends where the last
            // tray meets it.
            vdFigure nextBridge = AllBridge[curIndex + 1];
            curBridge.IntersectWith(nextBridge, VdConstInters.VdIntOnBothOperands, intersections);
            // Segment index i means the span from vertex i-1 to vertex i.
            int iStart = GetLineIndexByPoint(point, curBridge);
            if (intersections.Count == 1)
            {
                gPoint p = intersections[0];
                int iEnd = GetLineIndexByPoint(p, curBridge);
                if (iStart == iEnd)
                    points.Add(p);
                else if (iStart < iEnd)
                {
                    for (int i = iStart; i < iEnd; i++)
                    {
                        points.Add(curBridge.VertexList[i]);
                    }
                    points.Add(p);
                }
                else
                {
                    for (int i = iStart - 1; i >= iEnd; i--)
                    {
                        points.Add(curBridge.VertexList[i]);
                    }
                    points.Add(p);
                }
            }
            else
            {
                // With several crossings each candidate walk is measured from the start point and
                // the shortest is kept.
                gPoints[] PointGroups = new gPoints[intersections.Count];
                for (int p = 0; p < intersections.Count; p++)
                {
                    PointGroups[p] = new gPoints();
                    PointGroups[p].Add(point);
                    gPoint p1 = intersections[p];
                    int iEnd = GetLineIndexByPoint(p1, curBridge);
                    if (iStart == iEnd)
                        PointGroups[p].Add(p1);
                    else if (iStart < iEnd)
                    {
                        for (int i = iStart; i < iEnd; i++)
                        {
                            PointGroups[p].Add(curBridge.VertexList[i]);
                        }
                        PointGroups[p].Add(p1);
                    }
                    else
                    {
                        for (int i = iStart - 1; i >= iEnd; i--)
                        {
                            PointGroups[p].Add(curBridge.VertexList[i]);
                        }
                        PointGroups[p].Add(p1);
                    }
                }
                gPoints minPoints = PointGroups[0];
                double minLength = GetPointsLength(minPoints);
                foreach (gPoints pnts in PointGroups)
                {
                    double length = GetPointsLength(pnts);
                    if (length < minLength)
                    {
                        minLength = length;
                        minPoints = pnts;
                    }
                }
                // The start point was added only to measure the first leg; it is already in the
                // caller's list.
                minPoints.RemoveItem(point);
                points.AddRange(minPoints);
            }
            // Recurses until the pair (Count-2, Count-1), each step starting from where the
            // previous walk ended.
            if (curIndex != AllBridge.Count - 2)
            {
                gPoints points2 = GetNextPoints(points.Last(), curIndex + 1, AllBridge);
                points.AddRange(points2);
            }
            return points;
        }

        /// <summary>
        /// 计算点集长度
        /// </summary>
        private double GetPointsLength(gPoints points)
        {
            // Sums 2D distances between neighbours; fewer than two points give 0.
            double result = 0;
            if (points.Count > 1)
            {
                for (int i = 0; i < points.Count - 1; i++)
                {
                    result += points[i].Distance2D(points[i + 1]);
                }
            }
            return result;
        }

        /// <summary>
        /// 查找点所在的线
        /// </summary>
        private int GetLineIndexByPoint(gPoint point, Bridge bridge)
        {
            // Returns the first i where the point equals vertex i within 0.01, or where the
            // direction from the point to vertex i matches the segment direction within 1e-5
            // radians. Example: vertices (0,0),(10,0),(10,10) and point (10,4) fail at i=1 and
            // match at i=2.
            for (int i = 1; i < bridge.VertexList.Count; i++)
            {
                if (point.AreEqual(bridge.VertexList[i], 0.01))
                    return i;
                double ang1 = point.GetAngle(bridge.VertexList[i]);
                double ang2 = bridge.VertexList[i - 1].GetAngle(bridge.VertexList[i]);
                if (Math.Abs(ang1 - ang2) < 0.00001)
                    return i;
            }
            // Falls back to the first segment when no span matches.
            return 1;
        }

        /// <summary>
        /// Returns true for every id, so no equipment type is filtered out.
        /// </summary>
        private bool CheckComp(string compID)
        {
            return true;
        }

    }
}
