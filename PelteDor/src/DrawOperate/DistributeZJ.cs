/*
 * Places support point components along pipes the user picks in the drawing. ShowForm opens the
 * frmDistributeZJ window. That window fills its component list from GetPointComps and calls
 * Distribute with the chosen row and spacing. Distribute filters the selected figures down to
 * usable pipes. It asks GetPositions for evenly spaced points on each pipe and inserts one
 * component per point, all inside one undo group. GetPositions divides the pipe's 3D length into n
 * equal parts and puts a point at the middle of each part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using CGCLDataService;
using PelteDor.Story;

namespace PelteDor.DrawOperate
{
    /// <summary>
    /// 生成支架：沿所选管道（立管除外）按间距均匀布置支架点构件，
    /// 每根管道n = 管长/间距（向上取整，至少1个），第k个位于(k+0.5)·管长/n处，标高随管道
    /// </summary>
    public class DistributeZJ
    {
        private MiviTroBaseControl vDraw = null;
        private ManualDrawEntity manualDrawEntity = null;
        private CadOperate cadOperate = null;
        private GCLDataSet userData = null;
        /// <summary>
        /// Created by ShowForm and built again once the user has closed and disposed it.
        /// </summary>
        private frmDistributeZJ frmZJ = null;

        public DistributeZJ(MiviTroBaseControl vdraw, ManualDrawEntity mDraw, CadOperate cadOp, GCLDataSet data)
        {
            vDraw = vdraw;
            manualDrawEntity = mDraw;
            cadOperate = cadOp;
            userData = data;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            // Reuses the open window; a closed modeless form is disposed, so a new one is built in
            // that case.
            if (frmZJ == null || frmZJ.IsDisposed)
                frmZJ = new frmDistributeZJ(this);
            frmZJ.Show();
        }

        /// <summary>
        /// 可作支架的点型构件
        /// </summary>
        public GCLDataSet.UBaseDataRow[] GetPointComps()
        {
            List<GCLDataSet.UBaseDataRow> rows = new List<GCLDataSet.UBaseDataRow>();
            // DataTable.Select with an empty filter returns every row, sorted here by Name, so the
            // combo list is alphabetical.
            foreach (GCLDataSet.UBaseDataRow row in (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("", "Name"))
            {
                // Rows without a template are skipped, as are templates whose shapeType is not 1.
                if (row.CompTemplateRow != null && row.CompTemplateRow.shapeType == 1) rows.Add(row);
            }
            return rows.ToArray();
        }

        /// <summary>
        /// 选择管道并布置支架，返回布置的个数；取消选择时为-1
        /// </summary>
        public int Distribute(GCLDataSet.UBaseDataRow zjRow, double spacing)
        {
            cadOperate.ShowText("提示:请选择要布置支架的管道");
            vdSelection selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
            cadOperate.ShowText("");
            // A null selection counts as a cancel and returns -1, so the form shows no count
            // message.
            if (selEntities == null) return -1;
            int count = 0;
            // The PushEnable/Undo("begin") pair and the Undo("end")/PopEnable pair wrap every
            // insertion, so the whole batch forms one undo step.
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.CommandAction.Undo("begin");
            foreach (vdFigure vdf in selEntities)
            {
                BaseLine line = vdf as BaseLine;
                // Skips figures that are not BaseLine, lines flagged IsVecPipe, and lines with
                // fewer than two vertices, since those have no segment to walk.
                if (line == null || line.IsVecPipe || line.VertexList.Count < 2) continue;
                foreach (gPoint pt in GetPositions(line, spacing))
                {
                    PointClass zj = manualDrawEntity.InsertPoint(pt, zjRow);
                    // Each support takes the SysNo of the pipe it sits on.
                    zj.SysNo = line.SysNo;
                    count++;
                }
            }
            vDraw.ActiveDocument.CommandAction.Undo("end");
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            vDraw.Redraw();
            return count;
        }

        /// <summary>
        /// 沿管道顶点连线的布置点
        /// </summary>
        public static List<gPoint> GetPositions(BaseLine line, double spacing)
        {
            List<gPoint> pts = new List<gPoint>();
            double total = 0;
            for (int i = 0; i < line.VertexList.Count - 1; i++)
                total += line.VertexList[i].Distance3D(line.VertexList[i + 1]);
            // A zero-length pipe or a non-positive spacing yields no points, which also avoids
            // dividing by zero below.
            if (total <= 0 || spacing <= 0) return pts;
            // Rounding up keeps the real gap at or below spacing; for example, a total of 7000
            // with spacing 3000 gives 2.33, so n = 3.
            int n = Math.Max(1, (int)Math.Ceiling(total / spacing));
            for (int k = 0; k < n; k++)
            {
                // Continuing the example, the targets are 1166.7, 3500 and 5833.3 from the first
                // vertex. The inner loop subtracts each segment's length until the target falls
                // inside a segment.
                double dist = (k + 0.5) * total / n;
                for (int i = 0; i < line.VertexList.Count - 1; i++)
                {
                    gPoint a = line.VertexList[i], b = line.VertexList[i + 1];
                    double len = a.Distance3D(b);
                    // The last segment always takes the remainder, and t is clamped to 1, so
                    // rounding cannot drop a point off the end. A zero-length segment yields its
                    // start vertex.
                    if (dist <= len || i == line.VertexList.Count - 2)
                    {
                        double t = len == 0 ? 0 : Math.Min(1, dist / len);
                        // Interpolating z as well keeps the support at the pipe's elevation at
                        // that spot.
                        pts.Add(new gPoint(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t));
                        break;
                    }
                    dist -= len;
                }
            }
            return pts;
        }
    }
}
