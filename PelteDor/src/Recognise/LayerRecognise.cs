/*
 * Turns lines from an externally referenced drawing into pipe entities in the host drawing.
 * GetLayerCollection has the user pick one line inside the reference, records that reference
 * document and its insert matrix, and caches every line, polyline and arc on the same layer,
 * optionally limited to the same line type, in figures. GetFiguresZone narrows that cache to a
 * window the user drags, and the two Recongize overloads clone chosen figures, move them into host
 * coordinates with BKMatrix and hand them to AutoDraw. Extraction has to succeed first, because
 * Doc and BKMatrix stay null until then. A yellow rectangle, created once and reused, marks the
 * current line until RemoveRect takes it out and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 选层识别：在底图（外部参照）中拾取一条线，取同一图层上的线（或只取同一线型的线），
    /// 按当前线型构件在设定标高处生成管线。txtLayerName、txtLineType、combHeight、progressBar
    /// 由窗口frmSelLayerRecognise赋值。
    /// </summary>
    public class LayerRecognise
    {
        private MiviTroBaseControl vDraw = null;
        private PelteDor.Story.ManualDrawEntity manualDrawEntity = null;
        /// <summary>
        /// Reference document found by the last successful extraction.
        /// </summary>
        private vdDocument Doc = null;
        /// <summary>
        /// Highlight rectangle in the host layout; null until MovePoint first runs and again after
        /// RemoveRect.
        /// </summary>
        private vdRect curRect = null;
        /// <summary>
        /// Lines taken from the reference by the last extraction; GetFiguresZone only returns
        /// members of this set.
        /// </summary>
        private vdSelection figures = new vdSelection();
        private frmSelLayerRecognise frmLayerRec = null;
        /// <summary>
        /// GetLayerCollection writes into both text boxes, so the dialog has to assign them before
        /// extraction.
        /// </summary>
        public TextBox txtLayerName = null;
        public TextBox txtLineType = null;
        public ComboBox combHeight = null;
        /// <summary>
        /// Recongize(vdSelection) drives this bar, so it must be assigned before a bulk run.
        /// </summary>
        public ProgressBar progressBar = null;
        /// <summary>
        /// true 提取图层上的所有线型；false 只提取所选线型
        /// </summary>
        public bool recSelAll = true;
        /// <summary>
        /// 外部参照转主图坐标矩阵
        /// </summary>
        public Matrix BKMatrix = null;

        public LayerRecognise(MiviTroBaseControl vdraw, PelteDor.Story.ManualDrawEntity mDraw)
        {
            this.vDraw = vdraw;
            this.manualDrawEntity = mDraw;
        }

        /// <summary>
        /// 生成管线的标高
        /// </summary>
        private double PointHeight
        {
            get
            {
                double h;
                // Empty or non-numeric text gives 0, which places the pipes at elevation zero.
                return combHeight != null && double.TryParse(combHeight.Text, out h) ? h : 0;
            }
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            // The window is reused while open and rebuilt only after the user has closed it and it
            // has been disposed.
            if (frmLayerRec == null || frmLayerRec.IsDisposed)
                frmLayerRec = new frmSelLayerRecognise(this);
            frmLayerRec.Show();
        }

        /// <summary>
        /// 提取图层：拾取底图中的一条线，返回同图层（及同线型）的线
        /// </summary>
        public vdSelection GetLayerCollection()
        {
            gPoint pt;
            StatusCode sc = vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt);
            // A cancelled pick ends extraction with no result.
            if (sc != StatusCode.Success) return null;
            vdArray<vdFigure> Figures;
            vdArray<Matrix> Matrixs;
            // Lists the entities under the pick box at the picked pixel; the code treats
            // Figures[0] as the entity hit and the last entry as the top-level insert holding it.
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out Figures, out Matrixs, false);
            if (Figures.Count == 0) return null;
            vdFigure vdf = Figures[0];
            // Existing pipes and point entities are rejected silently, without the warning below.
            if (vdf == null || vdf is BaseLine || vdf is PointClass) return null;
            if (!IsLineFigure(vdf))
            {
                MessageBox.Show("操作无效，请选择底图中的线!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // Only a pick inside an insert whose block is an external reference goes on; a line
            // drawn directly in the host returns null without a message.
            vdDocument doc = null;
            //找外部参照图
            if (Figures[Figures.Count - 1] is vdInsert)
                doc = ((vdInsert)Figures[Figures.Count - 1]).Block.ExternalReference;
            if (doc == null) return null;
            Doc = doc;
            // The insert's ECS matrix maps reference coordinates into the host; the other methods
            // apply it and GetFiguresZone applies its inverse.
            BKMatrix = ((vdInsert)Figures[Figures.Count - 1]).ECSMatrix;
            txtLayerName.Text = vdf.Layer.Name.ToString();
            txtLineType.Text = vdf.LineType == null ? "" : vdf.LineType.Name.ToString();

            // The cache is replaced, not added to.
            figures.RemoveAll();
            foreach (vdFigure figure in Doc.ActionLayout.Entities)
            {
                // Layer and line type are compared as objects of the reference document, not by
                // name.
                if (figure.Layer != vdf.Layer || !IsLineFigure(figure)) continue;
                if (!recSelAll && figure.LineType != vdf.LineType) continue;
                figures.AddItem(figure, true);
            }
            // Highlights and centres the picked line.
            MovePoint(vdf);
            vdSelection result = new vdSelection();
            // The caller gets a separate selection, so changing its membership leaves the cache
            // that GetFiguresZone filters against untouched.
            foreach (vdFigure figure in figures) result.AddItem(figure, true);
            return result;
        }

        /// <summary>
        /// 选择区域：在已提取的线中取窗口内的线
        /// </summary>
        public vdSelection GetFiguresZone()
        {
            if (figures.Count == 0 || Doc == null)
            {
                MessageBox.Show("请先提取图层!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // First corner of the window; the second is read from the cursor once the rubber-band
            // window ends.
            gPoint gp1 = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
            if (gp1 == null) return null;
            vdSelection tmplst;
            Point tmpp1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(gp1);
            if (vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(tmpp1, out tmplst) != StatusCode.Success) return null;
            gPoint gp3 = vDraw.ActiveDocument.CCS_CursorPos();
            // The window's four corners in host coordinates with z set to 0, in order around the
            // rectangle.
            gPoints pts = new gPoints();
            pts.Add(new gPoint(gp1.x, gp1.y, 0));
            pts.Add(new gPoint(gp3.x, gp1.y, 0));
            pts.Add(new gPoint(gp3.x, gp3.y, 0));
            pts.Add(new gPoint(gp1.x, gp3.y, 0));
            // 窗口转到外部参照坐标后在参照图中选择
            Matrix mtx = new Matrix(BKMatrix);
            // The inverse maps the rectangle into reference coordinates, where a rotated insert
            // turns it into a rotated quadrilateral; that is why a polygon selection is used
            // rather than a window.
            mtx.Invert();
            mtx.Transform(pts);
            // A temporary named selection in the reference document, removed again once its
            // members are copied.
            vdSelection curset = Doc.Selections.Add("tmpSel");
            curset.Select(MiviTro.Render.RenderSelect.SelectingMode.Polygon, pts);
            vdSelection retlst = new vdSelection();
            foreach (vdFigure vdf in curset)
            {
                // Entities in the polygon that were not extracted, such as other layers, are
                // dropped.
                if (figures.FindItem(vdf)) retlst.AddItem(vdf, true);
            }
            Doc.Selections.RemoveItem(curset);
            return retlst;
        }

        /// <summary>
        /// 识别单条
        /// </summary>
        public void Recongize(vdFigure vdf)
        {
            vdFigure vdfrom = (vdFigure)vdf.Clone(vDraw.ActiveDocument);
            // The clone is moved into host coordinates before drawing.
            vdfrom.Transformby(BKMatrix);
            AutoDraw(vdfrom);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 识别全部：一次撤销即可去掉本次生成的全部管线
        /// </summary>
        public void Recongize(vdSelection vds)
        {
            // The bar counts figures; it advances only for figures that were handled.
            progressBar.Value = 0;
            progressBar.Maximum = vds.Count;
            progressBar.Visible = true;
            // Undo recording is enabled and the begin and end markers bracket the loop; they are
            // closed after the loop whether it finishes or breaks.
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.CommandAction.Undo("begin");
            foreach (vdFigure vdf in vds)
            {
                vdFigure vdfrom = (vdFigure)vdf.Clone(vDraw.ActiveDocument);
                vdfrom.Transformby(BKMatrix);
                // 当前构件不是线型构件时DrawBaseLine已提示，不再继续
                if (!AutoDraw(vdfrom)) break;
                progressBar.Value += 1;
            }
            vDraw.ActiveDocument.CommandAction.Undo("end");
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            vDraw.ActiveDocument.Redraw(true);
            progressBar.Visible = false;
            MessageBox.Show("完成识别！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private static bool IsLineFigure(vdFigure vdf)
        {
            // Lines, polylines and arcs are the only shapes this class extracts and draws.
            return vdf is vdLine || vdf is vdPolyline || vdf is vdArc;
        }

        /// <summary>
        /// 按当前构件生成管线：直线两点，多段线保留各段凸度，圆弧转为带凸度的一段
        /// </summary>
        private bool AutoDraw(vdFigure vdf)
        {
            gPoints pts = new gPoints();
            // The two lists run in parallel: bulges[i] belongs to the segment that starts at
            // pts[i].
            List<double> bulges = new List<double>();
            if (vdf is vdLine)
            {
                pts.Add(((vdLine)vdf).StartPoint);
                pts.Add(((vdLine)vdf).EndPoint);
                bulges.Add(0);
            }
            else if (vdf is vdPolyline)
            {
                foreach (Vertex ver in ((vdPolyline)vdf).VertexList)
                {
                    pts.Add(ver);
                    bulges.Add(ver.Bulge);
                }
            }
            else if (vdf is vdArc)
            {
                vdArc vda = (vdArc)vdf;
                // One bulge stands for the whole arc, which becomes a single two-point segment.
                double bulge = Globals.Arc2Bulge(vda.Center, vda.Radius, vda.StartAngle, vda.EndAngle);
                // 变换后起点不在起始角处时圆弧方向相反（如镜像），凸度取反
                if (!vda.getStartPoint().AreEqual(vda.Center.Polar(vda.StartAngle, vda.Radius), 0.00000001))
                    bulge *= -1;
                pts.Add(vda.getStartPoint());
                pts.Add(vda.getEndPoint());
                bulges.Add(bulge);
            }
            // A polyline with fewer than two vertices draws nothing but still returns true, so a
            // bulk run goes on.
            if (pts.Count < 2) return true;
            gPoints linePts = new gPoints();
            // Every point is put at PointHeight, dropping the source z.
            foreach (gPoint p in pts) linePts.Add(new gPoint(p.x, p.y, PointHeight));
            BaseLine line = manualDrawEntity.DrawBaseLine(linePts);
            // False here is what stops Recongize(vdSelection).
            if (line == null) return false;
            // Bulges are copied by index up to the shorter list; a line gets 0 on its first
            // vertex, and an arc gets its bulge on the first of its two vertices.
            for (int i = 0; i < bulges.Count && i < line.VertexList.Count; i++)
                line.VertexList[i].Bulge = bulges[i];
            line.Update();
            return true;
        }

        /// <summary>
        /// 亮显并居中显示当前线
        /// </summary>
        public void MovePoint(vdFigure curFigure)
        {
            // The rectangle is created and added to the host layout only once, then moved on each
            // later call.
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            // The bounding box is in reference coordinates, so it is moved by BKMatrix before
            // sizing the rectangle.
            Box curBox = new Box(curFigure.BoundingBox);
            curBox.TransformBy(BKMatrix);
            // LowerRight minus the width gives the lower-left corner; a box from (10,20) to
            // (40,50) puts the rectangle at (10,20) with width 30 and height 30.
            curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            curRect.Width = curBox.Width;
            curRect.Height = curBox.Height;
            curRect.PenColor = new vdColor(Color.Yellow);
            curRect.Update();
            // The view is centred on the line so it stays in sight while stepping through.
            vDraw.ActiveDocument.ViewCenter = curBox.MidPoint;
            vDraw.Redraw();
        }

        /// <summary>
        /// 移除亮显
        /// </summary>
        public void RemoveRect()
        {
            if (curRect != null)
            {
                // Removes the rectangle from the layout and forgets it, so the next MovePoint
                // builds a new one.
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                curRect = null;
            }
            // Emptying the cache makes GetFiguresZone ask for a new extraction.
            figures.RemoveAll();
            vDraw.Redraw();
        }

        /// <summary>
        /// 重绘
        /// </summary>
        public void ReDraw()
        {
            vDraw.Redraw();
        }
    }
}
