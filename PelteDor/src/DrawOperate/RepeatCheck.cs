/*
 * Finds and removes duplicate point and line figures on the active layout of the drawing control.
 * CheckAll scans every entity and probes a small polygon around each point or two-vertex line.
 * Other figures on the same layer that coincide with it are collected in PDupCol and coloured.
 * ClearAll re-probes each collected figure and deletes it only if a matching partner still exists,
 * while ClearAllFigure deletes them all without re-checking. MovePosition and CloseRepeatCheck
 * handle highlighting and view centring while the user steps through the results, and the shared
 * PDupCol list must be filled by CheckAll before any of the deleting or colouring methods have
 * anything to act on.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Geometry;
using static CGCLDataService.GCLDataSet;
using MiviTro.Render;
using CFigureBase;

namespace PelteDor.DrawOperate
{
	/// <summary>
	/// Holds the duplicate-check state for one drawing control; the current component row, group
	/// row and group flag are read live from the CommonControl on each access.
	/// </summary>
	public class RepeatCheck
	{
		
		/// <summary>
		/// Must be assigned by the caller before CheckAll, ClearAll or ClearAllFigure run, because
		/// each sets its Value, Maximum and Visible without a null test.
		/// </summary>
		public ProgressBar Progress=null;

		private CommonControl commonControl;
		private MiviTroBaseControl vDraw=null;

		//格构数据行和格构组数据行
		private UBaseDataRow CurRow { get { return commonControl.CurBaseRow; } }
		private UCompGroupRow CurGroupRow { get { return commonControl.CurGroupRow; } }
		private bool IsGroup { get { return commonControl.CurOperateIsGroup; } }

		/// <summary>
		/// Figures found to duplicate an earlier figure; filled by CheckAll and drained by ClearAll
		/// and ClearAllFigure as figures are deleted.
		/// </summary>
		public ArrayList PDupCol=new ArrayList();
		/// <summary>
		/// Each figure that CheckAll actually probed, cleared at the start of every check.
		/// </summary>
		ArrayList PRepDupCol=new ArrayList();
		/// <summary>
		/// Reused while the window is alive; DupCheck recreates it after it has been closed and
		/// disposed.
		/// </summary>
		frmDupCheck frmtmp=null;
		/// <summary>
		/// Layer name used by a single-layer check, taken from the current component row's ID.
		/// </summary>
		private string PLayerName="";
		
		public RepeatCheck(MiviTroBaseControl draw,CommonControl ccontrol)
		{
            vDraw = draw;
            commonControl = ccontrol;
		}

        #region 查重功能
        /// <summary>
        /// Opens the duplicate-check window, handing it this checker so the window can drive the
        /// check and clear methods.
        /// </summary>
        public void DupCheck()
        {
            if (frmtmp == null || frmtmp.IsDisposed)
                frmtmp = new frmDupCheck(this,vDraw);
            frmtmp.Show();
        }
        //CheckAllLayer为否，只检查本层，为真检查所有
        public bool CheckAll(bool CheckAllLayer)
        {
            // In single-layer mode a component row must be selected, because its ID names the
            // layer to scan; returns false without scanning otherwise.
            if (!CheckAllLayer)
            {
                if (CurRow == null)
                {
                    MessageBox.Show("请选择构件", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                else
                    PLayerName = CurRow.ID.ToString();
            }

            vdFigure curFigure;
            vdSelection ss;
            vdLayer pLayer;
            vdFigure tmpF;
            gPoints points;
            vdFigure All;
            points = new gPoints();
            int k, a;
            bool Allow;
            double d, d1, d2;

            try
            {
                // A named selection set is reused as the probe for every figure and removed again
                // once the scan ends.
                ss = vDraw.ActiveDocument.Selections.Add("CheckUp");
                PDupCol.Clear();
                PRepDupCol.Clear();
                a = vDraw.ActiveDocument.ActiveLayOut.Entities.Count;
                Progress.Value = 0;
                Progress.Maximum = a;
                Progress.Visible = true;
                // Entities are walked by index up to the count read before the loop, with the
                // progress bar advancing one step per entity.
                for (int i = 0; i < a; i++)
                {
                    curFigure = vDraw.ActiveDocument.ActiveLayOut.Entities[i];
                    Progress.Value += 1;
                    Progress.Update();
                    if (curFigure.Deleted)
                        continue;

                    // A figure already flagged as a duplicate is not probed itself. With two
                    // identical lines A then B, A's probe flags B, and B is then skipped, so A
                    // stays unflagged and survives deletion.
                    if (PDupCol.Contains(curFigure))
                        continue;
                    if (curFigure is PointClass || curFigure is BaseLine)
                    {
                        if (CheckAllLayer)
                            Allow = true;
                        else
                        {
                            // When no layer carries the name from the component row, Allow is
                            // false and the figure is not probed.
                            pLayer = vDraw.ActiveDocument.Layers.FindName(PLayerName);
                            if (pLayer == null)
                                Allow = false;
                            else
                            {
                                if (pLayer.Name == curFigure.Layer.Name)
                                    Allow = true;
                                else
                                    Allow = false;
                            }
                        }
                        // A fresh point list is built for each figure because the previous one is
                        // dropped after each probe.
                        points = new gPoints();
                        
                        if (Allow && curFigure is BaseLine)
                        {
                            BaseLine hdLine = (BaseLine)curFigure;
                            BaseLine tmpLine = (BaseLine)curFigure;
                            if (tmpLine.VertexList.Count < 2)
                                continue;                            
                            // The probe area is a rectangle 20 units wide around the segment from
                            // vertex 0 to vertex 1: each end is moved 10 units either way along
                            // the perpendicular. For vertices (0,0) and (100,0) the corners are
                            // (0,10), (0,-10), (100,-10), (100,10). Only the first two vertices
                            // are used, so a line with fewer than two vertices is skipped above.
                            points.Add(tmpLine.VertexList[0].Polar(tmpLine.VertexList[0].GetAngle(tmpLine.VertexList[1]) + Math.PI / 2, 10));
                            points.Add(tmpLine.VertexList[0].Polar(tmpLine.VertexList[0].GetAngle(tmpLine.VertexList[1]) + Math.PI / 2, -10));
                            points.Add(tmpLine.VertexList[1].Polar(tmpLine.VertexList[0].GetAngle(tmpLine.VertexList[1]) + Math.PI / 2, -10));
                            points.Add(tmpLine.VertexList[1].Polar(tmpLine.VertexList[0].GetAngle(tmpLine.VertexList[1]) + Math.PI / 2, 10));
                            ss.RemoveAll();
                            ss.Select(RenderSelect.SelectingMode.Poligonal, points);
                            points = null;
                            // Walks the selection backwards so that removing an item does not
                            // shift the ones still to be visited.
                            for (k = ss.Count - 1; k > -1; k--)
                            {
                                tmpF = ss[k];
                                if (tmpF.Handle == curFigure.Handle)
                                    ss.RemoveItem(tmpF);
                                else if (!(tmpF is BaseLine) || ((BaseLine)tmpF).VertexList.Count < 2)
                                    ss.RemoveItem(tmpF);
                                else if (tmpF.Layer.Name != curFigure.Layer.Name)
                                    ss.RemoveItem(tmpF);
                                else
                                {
                                    All = ss[k];
                                    BaseLine LL = (BaseLine)All;
                                    // A candidate line is kept only when its first two vertices
                                    // equal this line's first two vertices, either in the same
                                    // order or reversed; any other line is dropped from the probe
                                    // result.
                                    if ((!hdLine.VertexList[0].Equals(LL.VertexList[0]) || !hdLine.VertexList[1].Equals(LL.VertexList[1])) &&
                                          (!LL.VertexList[1].Equals(hdLine.VertexList[0]) || !LL.VertexList[0].Equals(hdLine.VertexList[1])))
                                    {
                                        ss.RemoveItem(tmpF);
                                    }
                                    // The z values of the two end vertices must also match, in
                                    // either order, or the candidate is dropped.
                                    if (!hdLine.VertexList[0].z.Equals(LL.VertexList[0].z) || !hdLine.VertexList[1].z.Equals(LL.VertexList[1].z))
                                        if (!LL.VertexList[1].z.Equals(hdLine.VertexList[0].z) || !LL.VertexList[0].z.Equals(hdLine.VertexList[1].z))
                                        {
                                            ss.RemoveItem(tmpF);
                                        }
                                }
                            }
                        }
                        else if (Allow && curFigure is PointClass)
                        {
                            PointClass p = (PointClass)curFigure;
                            PointClass tmpP = (PointClass)curFigure;
                            // The probe polygon for a point is built from its bounding box. With
                            // LowerRight (5,-3) and UpperLeft (-5,3), d = 6 and d1 = 6, giving the
                            // corners (5,3), (5,-3), (-5,9) and (-5,3).
                            Box box = p.BoundingBox;
                            d = box.LowerRight.y;
                            d = Math.Abs(d) * 2;
                            d1 = box.UpperLeft.y;
                            d1 = Math.Abs(d1) * 2;
                            points.Add(box.LowerRight + new gPoint(0, d, 0));
                            points.Add(box.LowerRight);
                            points.Add(box.UpperLeft + new gPoint(0, d1, 0));
                            points.Add(box.UpperLeft);
                            ss.RemoveAll();
                            ss.Select(RenderSelect.SelectingMode.Poligonal, points);
                            points = null;
                            for (k = ss.Count - 1; k > -1; k--)
                            {
                                tmpF = ss[k];
                                if (tmpF.Handle == curFigure.Handle)
                                    ss.RemoveItem(tmpF);
                                else if (!(tmpF is PointClass))
                                    ss.RemoveItem(tmpF);
                                else if (tmpF.Layer.Name != curFigure.Layer.Name)
                                    ss.RemoveItem(tmpF);
                                else
                                {
                                    All = ss[k];
                                    PointClass LL = (PointClass)All;
                                    // Points must share the same BlockPath and lie within 50 units
                                    // of each other in plan; for example, origins (0,0) and
                                    // (30,40) are 50 apart and still count as duplicates.
                                    if (tmpP.BlockPath != LL.BlockPath)
                                        ss.RemoveItem(tmpF);
                                    else
                                    {
                                        d2 = p.Origin.Distance2D(LL.Origin);
                                        if (d2 > 50)
                                            ss.RemoveItem(tmpF);
                                    }
                                    // Points at different heights are not duplicates, even when
                                    // they match in plan.
                                    if (!LL.Origin.z.Equals(p.Origin.z))
                                        ss.RemoveItem(tmpF);
                                }
                            }
                        }
                        // Whatever is left in the probe selection at this point is treated as a
                        // duplicate of the current figure and added once to PDupCol.
                        PRepDupCol.Add(curFigure);
                        for (k = ss.Count - 1; k > -1; k--)
                        {
                            tmpF = ss[k];
                            if (!PDupCol.Contains(tmpF))
                                PDupCol.Add(tmpF);
                        }
                    }
                }
                // Colour index 1 marks every flagged duplicate so the user can see it before
                // deciding whether to delete.
                SetColor(1);
                Progress.Visible = false;
                vDraw.ActiveDocument.Selections.RemoveItem(ss);
            }
            finally { }
            return true;
        }

        /// <summary>
        /// Recolours only the flagged figures; index 0 restores the colour to ByBlock, and any
        /// other index is written as a palette index.
        /// </summary>
        void SetColor(short colIndex)
        {
            if (PDupCol.Count == 0)
                return;
            foreach (vdFigure fc in PDupCol)
            {
                if (colIndex == 0)
                    fc.PenColor = new vdColor(vdColor.ColorType.ByBlock);
                else
                    fc.PenColor.ColorIndex = colIndex;
                fc.Invalidate();
                fc.Update();
            }
        }
        /// <summary>
        /// Deletes a flagged figure only if a probe around it still finds a matching partner on the
        /// same layer, so at least one copy of each group is kept.
        /// </summary>
        public void ClearAll()
        {
            int c;
            vdSelection ss;
            vdFigure f, f1;
            try
            {
                c = 0;
                if (PDupCol == null)
                    return;
                if (PDupCol.Count == 0)
                    return;
                ss = vDraw.ActiveDocument.Selections.Add("ClearCheckUp");
                Progress.Value = 0;
                Progress.Maximum = PDupCol.Count;
                Progress.Visible = true;
                // The list is walked from its end, so that removing the current item does not
                // disturb the indices still to be visited.
                for (int i = PDupCol.Count - 1; i > -1; i--)
                {
                    Progress.Value += 1;
                    Progress.Update();
                    bool IsDel = false;
                    f = (vdFigure)PDupCol[i];
                    // The probe polygons are built the same way as in CheckAll: the bounding-box
                    // shape for points, and the 20-unit band along the first segment for lines.
                    gPoints points = new gPoints();
                    if (f is PointClass)
                    {
                        PointClass p = (PointClass)f;
                        Box box = p.BoundingBox;
                        double d = box.LowerRight.y;
                        d = Math.Abs(d) * 2;
                        double d1 = box.UpperLeft.y;
                        d1 = Math.Abs(d1) * 2;
                        points.Add(box.LowerRight + new gPoint(0, d, 0));
                        points.Add(box.LowerRight);
                        points.Add(box.UpperLeft + new gPoint(0, d1, 0));
                        points.Add(box.UpperLeft);
                    }
                    else if (f is BaseLine)
                    {
                        BaseLine hdLine = (BaseLine)f;
                        points.Add(hdLine.VertexList[0].Polar(hdLine.VertexList[0].GetAngle(hdLine.VertexList[1]) + Math.PI / 2, 10));
                        points.Add(hdLine.VertexList[0].Polar(hdLine.VertexList[0].GetAngle(hdLine.VertexList[1]) + Math.PI / 2, -10));
                        points.Add(hdLine.VertexList[1].Polar(hdLine.VertexList[0].GetAngle(hdLine.VertexList[1]) + Math.PI / 2, -10));
                        points.Add(hdLine.VertexList[1].Polar(hdLine.VertexList[0].GetAngle(hdLine.VertexList[1]) + Math.PI / 2, 10));
                    }
                    ss.RemoveAll();
                    ss.Select(RenderSelect.SelectingMode.Poligonal, points);
                    points = null;
                    // The probe normally also catches the figure itself, so a count of one means
                    // no partner was found.
                    if (ss.Count > 1)
                    {
                        for (int k1 = ss.Count - 1; k1 > -1; k1--)
                        {
                            f1 = ss[k1];
                            if (f1.Layer.Name == f.Layer.Name)
                            {
                                if (f1.Handle != f.Handle)
                                {
                                    if (f is BaseLine && f1 is BaseLine && ((BaseLine)f1).VertexList.Count > 1)
                                    {
                                        BaseLine hdLine = (BaseLine)f;
                                        BaseLine hLine = (BaseLine)f1;

                                        // Lines match on their first two vertices in either order;
                                        // unlike CheckAll, z values are not compared here.
                                        if ((hdLine.VertexList[0].Equals(hLine.VertexList[0]) && hdLine.VertexList[1].Equals(hLine.VertexList[1])) ||
                                        (hLine.VertexList[1].Equals(hdLine.VertexList[0]) && hLine.VertexList[0].Equals(hdLine.VertexList[1])))
                                        {
                                            IsDel = true;
                                            break;
                                        }
                                    }
                                    else if (f is PointClass && f1 is PointClass)
                                    {
                                        PointClass p = (PointClass)f;
                                        PointClass p1 = (PointClass)f1;
                                        // Points match on a plan distance of at most 50 units
                                        // alone; BlockPath and z are not compared here.
                                        double d = p.Origin.Distance2D(p1.Origin);
                                        if (d <= 50)
                                        {
                                            IsDel = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Only a figure with a live partner is removed from both PDupCol and the
                        // layout; figures without one stay flagged.
                        if (IsDel)
                        {
                            PDupCol.Remove(f);
                            if (f is PointClass || f is BaseLine || f is Bridge)
                            {
                                c++;
                            }
                            vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(f);
                        }
                    }
                    vDraw.ActiveDocument.Selections.RemoveItem(ss);
                }
                Progress.Visible = false;
                // Reports how many entities were deleted in this pass.
                MessageBox.Show("共清除" + c.ToString() + "个实体", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Any figures still flagged after deletion get their colour reset to ByBlock.
                SetColor(0);
            }
            finally { }
        }
        /// <summary>
        /// Highlights the current result in blue, recolours the previously shown one yellow and
        /// centres the view on the current one.
        /// </summary>
        public void MovePosition(vdFigure curFigure, vdFigure LastFigure)
        {
            gPoint vPoint;

            Box b = curFigure.BoundingBox;

            // A line is centred on the midpoint of its first segment; any other figure is centred
            // on the midpoint of its bounding box.
            if (curFigure is PointClass)
                vPoint = b.MidPoint;
            else if (curFigure is BaseLine)
            {
                BaseLine bLine = (BaseLine)curFigure;
                vPoint = gPoint.MidPoint(bLine.VertexList[0], bLine.VertexList[1]);
            }
            else
                vPoint = b.MidPoint;
            curFigure.PenColor = new vdColor(System.Drawing.Color.Blue);
            curFigure.Invalidate();
            curFigure.Update();
            vDraw.ActiveDocument.ViewCenter = vPoint;
            // LastFigure is recoloured without a null test, so callers must pass a figure even on
            // the first step.
            SetLastFigureColor(LastFigure);

            vDraw.Redraw();
        }
        /// <summary>
        /// Resets the colour of every point and line on the layout, not just the flagged ones, and
        /// then redraws.
        /// </summary>
        public void CloseRepeatCheck()
        {
            SetAllColor(0);
            vDraw.Redraw();
        }
        /// <summary>
        /// Yellow marks the figure that was shown in the previous step.
        /// </summary>
        private void SetLastFigureColor(vdFigure vdf)
        {
            vdf.PenColor = new vdColor(System.Drawing.Color.Yellow);
            vdf.Invalidate();
            vdf.Update();
        }
        /// <summary>
        /// The colIndex argument is not read; matching figures are always set to ByBlock.
        /// </summary>
        private void SetAllColor(short colIndex)
        {
            vdFigure tmpF;
            for (int i = 0; i < vDraw.ActiveDocument.ActiveLayOut.Entities.Count; i++)
            {
                tmpF = vDraw.ActiveDocument.ActiveLayOut.Entities[i];
                if (tmpF is PointClass || tmpF is BaseLine)
                {
                    tmpF.PenColor = new vdColor(vdColor.ColorType.ByBlock);
                    tmpF.Invalidate();
                    tmpF.Update();
                }
            }
        }
        /// <summary>
        /// Deletes every flagged point, line or bridge without re-checking for a partner, so both
        /// members of a duplicate pair are removed if both were flagged.
        /// </summary>
        public void ClearAllFigure()
        {
            try
            {
                int c = 0;
                if (PDupCol == null)
                {
                    return;
                }
                if (PDupCol.Count == 0)
                {
                    return;
                }
                Progress.Value = 0;
                Progress.Maximum = PDupCol.Count;
                Progress.Visible = true;
                vdFigure f;
                for (int i = PDupCol.Count - 1; i > -1; i--)
                {
                    Progress.Value += 1;
                    Progress.Update();
                    f = (vdFigure)PDupCol[i];
                    // A flagged figure of any other type stays in PDupCol and on the layout.
                    if (f is PointClass || f is BaseLine || f is Bridge)
                    {
                        PDupCol.Remove(f);
                        c++;

                        vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(f);
                    }
                }
                Progress.Visible = false;
                MessageBox.Show("共清除" + c.ToString() + "个实体", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Whatever remains in PDupCol is reset to ByBlock colour.
                SetColor(0);
            }
            finally { }
        }
        #endregion
	}
}
