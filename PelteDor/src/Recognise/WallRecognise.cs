/*
 * Turns lines and polylines picked in an externally referenced drawing into wall base lines in the
 * active document. GetLayerCollection asks for a point and reads the picked figure and the insert
 * that contains it. It keeps the insert's external document in pDoc and its ECSMatrix in BKMatrix,
 * then gathers every entity in pDoc's layout that matches the picked figure's type, pen width,
 * colour, layer and line type. The Recongize overloads clone one figure or the gathered set into
 * the active document, move each clone by BKMatrix and pass it to AutoDraw, which splits it into
 * two-point segments and adds one BaseLine per segment through InsertLine. GetLayerCollection must
 * succeed before Recongize, and the caller must assign txtLayerName and progressBar before either
 * method uses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Geometry;
using MiviTro.Professional.vdObjects;
using CFigureBase;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCommandLine;
using Microsoft.Win32;
using MiviTro.Generics;
using MiviTro.Actions;

namespace PelteDor.Recognise
{
    public class WallRecognise
    {
        private MiviTroBaseControl vDraw=null;
        private PelteDor.Story.ManualDrawEntity manualDrawEntity = null;
        private vdDocument pDoc = null;
        private vdDocument Doc = null;
        /// <summary>
        /// Yellow highlight rectangle in the active layout. SetHighLight creates it when it is
        /// missing and resizes it otherwise; RemoveRect deletes it and sets it back to null.
        /// </summary>
        private vdRect curRect = null;
        private vdFigure curSelFigure = null;
        /// <summary>
        /// figures and recognisefigures are filled together by GetLayerCollection, but RemoveRect
        /// clears only figures, so recognisefigures keeps the last extracted set.
        /// </summary>
        private vdSelection figures = new vdSelection();
        private vdSelection recognisefigures = new vdSelection();
        private frmWallRecognise frmWallRec = null;
        public TextBox txtLayerName = null;
        public ProgressBar progressBar = null;
        /// <summary>
        /// ECS matrix of the external-reference insert, which maps figures from the referenced
        /// drawing into the active drawing. It stays null until GetLayerCollection succeeds.
        /// </summary>
        public Matrix BKMatrix=null;
        string layerName = "";
        private vdLayer layer = null;

        public WallRecognise(MiviTroBaseControl vdraw, PelteDor.Story.ManualDrawEntity mDraw)
        {
            this.vDraw = vdraw;
            this.manualDrawEntity = mDraw;
        }

        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowForm()
        {
            // Reuses the open form, and builds a new one only when none exists or the previous one
            // was closed and disposed.
            if (frmWallRec == null || frmWallRec.IsDisposed)
                frmWallRec = new frmWallRecognise(this);
            frmWallRec.Show();
        }
        /// <summary>
        /// 窗口是否正在显示
        /// </summary>
        public bool IsShowFrom()
        {
            if (frmWallRec == null || frmWallRec.IsDisposed)
                return false;
            return true;
        }
        /// <summary>
        /// 提取墙体
        /// </summary>
        public vdSelection GetLayerCollection()
        {
            gPoint pt;
            // Any status other than Success, such as a cancelled pick, ends the extraction with
            // null before any state changes.
            StatusCode sc = vDraw.ActiveDocument.ActionUtility.getUserPoint(out pt);
            if (sc != StatusCode.Success) return null;
            ArrayList arr = new ArrayList();
            vdArray<vdFigure> Figures;
            vdArray<Matrix> Matrixs;
            // Figures[0] is later used as the picked source figure, and the last item is used as
            // the insert that references the external drawing.
            vDraw.ActiveDocument.ActiveLayOut.GetInnerEntitiesListFromPoint(null, vDraw.ActiveDocument.ActiveActionRender.View2PixelI(pt), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, out Figures, out Matrixs, false);
            if (Figures.Count == 0) return null;
            //获得符号的类型
            vdFigure vdf = Figures[0];
            if (vdf == null) return null;
            // Base lines, point symbols and text are ignored silently, while every other type
            // except lines and polylines gets a message.
            if (vdf is BaseLine || vdf is PointClass || vdf is vdText)
                return null;
            if (!(vdf is vdPolyline || vdf is vdLine))
            {
                MessageBox.Show("操作无效，请重新提取墙体!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            if (vdf.LineType.Name.ToLower() == "byblock")
            {
                MessageBox.Show("操作无效，请重新提取墙体!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            vdDocument doc = null;
            //找外部参照图名
            if (Figures[Figures.Count - 1] is vdInsert)
                doc = ((vdInsert)Figures[Figures.Count - 1]).Block.ExternalReference;
            if (doc == null) return null;
            pDoc = doc;
            BKMatrix = ((vdInsert)Figures[Figures.Count - 1]).ECSMatrix;
            layerName = vdf.Layer.Name.ToString();
            txtLayerName.Text = layerName;//设置图层文本框的显示
            layer = vdf.Layer;
            //提取以选择为准
            figures.RemoveAll();
            recognisefigures.RemoveAll();
            foreach (vdFigure figure in pDoc.ActionLayout.Entities)
            {
                // An entity matches only when all five properties equal those of the picked
                // figure, so the picked figure matches too when it is one of these entities.
                if (figure._TypeName == vdf._TypeName && figure.PenWidth == vdf.PenWidth && figure.PenColor == vdf.PenColor && figure.Layer == vdf.Layer && figure.LineType == vdf.LineType)
                {
                    figures.AddItem(figure, true);
                    recognisefigures.AddItem(figure, true);
                }
            }
            SetHighLight(vdf);
            return recognisefigures;
        }
        /// <summary>
        /// 识别单条
        /// </summary>
        /// <param name="vdf"></param>
        public void Recongize(vdFigure vdf)
        {
            // Transforms a clone held by the active document rather than vdf, so the drawn wall
            // appears where the referenced drawing is placed.
            vdFigure vdfrom = (vdFigure)vdf.Clone(vDraw.ActiveDocument);
            vdfrom.Transformby(BKMatrix);
            AutoDraw(vdfrom);
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// 识别全部
        /// </summary>
        /// <param name="vds"></param>
        public void Recongize(vdSelection vds)
        {
            // The bar runs from 0 to Count - 1. The loop stops at the first figure AutoDraw
            // reports as failed, and the completion message is shown in either case.
            progressBar.Maximum = vds.Count;
            progressBar.Visible = true;
            for (int i = 0; i < vds.Count; i++)
            {
                progressBar.Value = i;
                // Reads recognisefigures by index, the set GetLayerCollection returned; vds
                // supplies only the count.
                vdFigure vdfrom = (vdFigure)recognisefigures[i].Clone(vDraw.ActiveDocument);
                vdfrom.Transformby(BKMatrix);
                if (!AutoDraw(vdfrom))
                {
                    break;
                }
            }
            vDraw.ActiveDocument.Redraw(true);
            progressBar.Visible = false;
            MessageBox.Show("完成识别！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// 自动绘制绘图对象
        /// </summary>
        /// <param name="vdf">当前实体</param>
        /// <returns>自动绘制是否成功</returns>
        private bool AutoDraw(vdFigure vdf)
        {
            // flag stays false for any type other than line, polyline or arc, and that false is
            // the result.
            bool flag = false;
            double ptgb = 0;
            gPoint csPt, ceNPt, cCenter;
            gPoints csNPts;
            //自动画线
            if (vdf is vdLine)
            {
                vdLine vdln = vdf as vdLine;
                csPt = (gPoint)vdln.StartPoint.Clone();
                ceNPt = (gPoint)vdln.EndPoint.Clone();
                csNPts = new gPoints();
                csNPts.Add(csPt);
                csNPts.Add(ceNPt);

                flag = InsertLine(csNPts, ptgb, vdf);
            }
                //自动画多段线
            else if (vdf is vdPolyline)
            {
                vdPolyline vdpl = vdf as vdPolyline;
                // Each pair of consecutive vertices becomes one segment, so vertices A, B and C
                // give two BaseLines, A-B and B-C. The last vertex only ends the previous segment.
                for (int i = 0; i < vdpl.VertexList.Count; i++)
                {
                    if (i != vdpl.VertexList.Count - 1)
                    {
                        csPt = (gPoint)vdpl.VertexList[i].Clone();
                        ceNPt = (gPoint)vdpl.VertexList[i + 1].Clone();
                        ptgb = 0;
                        double Radius = 0, startangle = 0, endangle = 0;
                        // When Bulge2Arc succeeds, the start vertex's bulge is carried over to the
                        // new segment; otherwise ptgb stays 0 and the segment is drawn straight.
                        if (Globals.Bulge2Arc(vdpl.VertexList[i], vdpl.VertexList[i + 1], out cCenter, out Radius, out startangle, out endangle))
                        {
                            ptgb = vdpl.VertexList[i].Bulge;
                        }
                        csNPts = new gPoints();
                        csNPts.Add(csPt);
                        csNPts.Add(ceNPt);
                        flag = InsertLine(csNPts, ptgb, vdf);
                        csNPts = null;
                    }
                    if (!flag)
                        break;
                }
            }
                //自动画圆弧
            else if (vdf is vdArc)
            {
                vdArc vda = vdf as vdArc;
                double Radius = vda.Radius;
                cCenter = vda.Center;
                double startangle = vda.StartAngle;
                double endangle = vda.EndAngle;
                // The whole arc becomes a single segment from its start point to its end point,
                // carrying the computed bulge.
                ptgb = Globals.Arc2Bulge(cCenter, Radius, startangle, endangle);
                gPoint p1 = new gPoint(cCenter.Polar(startangle, Radius));
                csPt = vda.getStartPoint();
                ceNPt = vda.getEndPoint();
                // If the start point does not lie at StartAngle on the circle within 1e-8, the
                // bulge is negated.
                if (!csPt.AreEqual(cCenter.Polar(startangle, Radius), 0.00000001))
                {
                    ptgb *= -1;
                }
                csNPts = new gPoints();
                csNPts.Add(csPt);
                csNPts.Add(ceNPt);

                flag = InsertLine(csNPts, ptgb, vdf);
            }
            return flag;
        }
        /// <summary>
        /// 插入一条等宽多段线实体
        /// </summary>
        /// <param name="pts">多段线顶点坐标</param>
        /// <param name="bulge">线条的凹凸度</param>
        /// <param name="svdf">源实体</param>
        /// <returns>插入是否成功</returns>
        private bool InsertLine(gPoints pts, double bulge, vdFigure svdf)
        {
            // Adds a BaseLine labelled otheraddWall to the active layout and applies the document
            // defaults. It then sets the two points, a dark grey colour and the source pen width.
            // The bulge goes on the first vertex, so it shapes the segment toward the second
            // vertex. The method returns true in every case.
            BaseLine FLine = new BaseLine();
            FLine.Label = "otheraddWall";//使用label值标记识别
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(FLine);

            FLine.SetUnRegisterDocument(vDraw.ActiveDocument);
            FLine.InitializeProperties();
            FLine.setDocumentDefaults();

            FLine.Label = "otheraddWall";//使用label值标记识别
            FLine.VertexList.AddRange(pts);
            FLine.PenColor = new vdColor(Color.DarkGray);
            FLine.PenWidth = svdf.PenWidth;
            FLine.VertexList[0].Bulge = bulge;
            FLine.Update();
            return true;
        }
        /// <summary>
        /// 设置高亮矩形
        /// </summary>
        private void SetHighLight( vdFigure curFigure)
        {
            // A null figure removes the highlight instead of drawing it.
            if (curFigure != null)
            {
                if (curRect == null)  //如果无高亮矩形则创建，否则重置参数
                {
                    curRect = new vdRect();
                    vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                    curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                    curRect.InitializeProperties();
                    curRect.setDocumentDefaults();
                    // The User2WorldMatrix transform is applied only once, when the rectangle is
                    // first created.
                    curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
                }
                // The bounding box is in the referenced drawing's coordinates, and BKMatrix moves
                // it into the active drawing. LowerRight shifted left by the width is the
                // lower-left corner: a lower right of (10,2) and a width of 4 give (6,2).
                Box box = new Box(curFigure.BoundingBox);
                box.TransformBy(BKMatrix);
                curRect.InsertionPoint = box.LowerRight - new gPoint(box.Width, 0, 0);
                curRect.Width = box.Width;
                curRect.Height = box.Height;
                curRect.PenColor = new vdColor(Color.Yellow);
                curRect.Update();
                //使矩形居中
                vDraw.ActiveDocument.ViewCenter = box.MidPoint;
                vDraw.Redraw();
            }
            else
            {
                if (curRect != null)
                {
                    vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                    curRect = null;
                    vDraw.Redraw();
                }
            }
        }
        /// <summary>
        /// 移除高亮
        /// </summary>
        public void RemoveRect()
        {
            // Clears the highlight and the figures selection; recognisefigures is kept for later
            // use.
            if (curRect != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                curRect = null;
            }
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
