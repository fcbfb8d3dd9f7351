using System;
using System.Collections;
using System.Collections.Generic;
using MiviTro.Geometry;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using MiviTro.Actions;
using MiviTro.Render;
using System.Drawing;
using CFigureBase;
using MiviTro.Professional.Control;
using static MiviTro.Render.RenderSelect;
using MiviTro.Professional.Constants;
using WelmeDex;
using System.Windows.Forms;
using CGCLDataService;
using PelteDor.Story;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 根据线型自动生成管线
    /// </summary>
    public class LineRecognise
    {
        /// <summary>
        /// 平面图CAD控件
        /// </summary>
        MiviTroBaseControl vDraw;
        /// <summary>
        /// 管线符号grid
        /// </summary>
        public CGridBase VsfGrid = null;
        /// <summary>
        /// Supplies the elevation typed by the user; it is read each time a pipe end is placed.
        /// </summary>
        public ComboBox CombHeight = null;
        /// <summary>
        /// An empty box gives elevation 0, and any other text goes through double.Parse, so
        /// non-numeric text raises a FormatException at the point of drawing.
        /// </summary>
        private double PointHeight
        {
            get
            {
                if (CombHeight.Text == "") return 0;
                else return double.Parse(CombHeight.Text.ToString());
            }
        }

        /// <summary>
        /// A zero or negative stored scale reads back as 1. A mirrored insert with Xscale -2
        /// therefore divides distances by 1, not by -2.
        /// </summary>
        private double PicScale
        {
            get
            {
                
                if(pScale == 0 || pScale <0)return 1;
                else
                {
                    return pScale;
                }
                
                
            }
            set
            {
                pScale = value;
            }
        }
        /// <summary>
        /// 管线绘制vsf类
        /// </summary>
        private ManualDrawEntity manualDrawEntity = null;
        /// <summary>
        /// 用户数据dataset
        /// </summary>
        private GCLDataSet userData = null;
        /// <summary>
        /// 线型文档
        /// </summary>
        private vdDocument Doc = null;
        /// <summary>
        /// 操作界面
        /// </summary>
        private frmLRecognise frmp = null;
        /// <summary>
        /// 当前选中线型
        /// </summary>
        private MiviTro.Professional.vdPrimaries.vdFigure curSelFigure = null;
        /// <summary>
        /// 当前选中线型的定位框
        /// </summary>
        private MiviTro.Professional.vdFigures.vdRect curRect = null;
        /// <summary>
        /// 所选择线型方向的所有线型
        /// </summary>
        public vdSelection figures = new vdSelection();
        /// <summary>
        /// 规律文本识别获取的文本记录
        /// </summary>
        public ArrayList pHeads = new ArrayList();
        /// <summary>
        /// Holds the vdText and vdMText objects that qualify for the current segment; GetCZPointCol
        /// reads them and each drawing pass clears them first.
        /// </summary>
        private ArrayList pTxtCol = new ArrayList();
        /// <summary>
        /// 垂直于当前线段的线段
        /// </summary>
        private ArrayList PCZPointCol = new ArrayList();
        /// <summary>
        /// 垂直点处文本记录
        /// </summary>
        private ArrayList PCZSpecCol = new ArrayList();
        /// <summary>
        /// 垂直点处符号距离记录
        /// </summary>
        private ArrayList PCZDistanceCol = new ArrayList();
        /// <summary>
        /// 考虑文本中心条件下的管线分割点(出符号修订区)
        /// </summary>
        private ArrayList newPCZPointCol = new ArrayList();
        /// <summary>
        /// 考虑文本中心条件下的符号记录(出符号修订区)
        /// </summary>
        private ArrayList newPCZSpecCol = new ArrayList();
        /// <summary>
        /// 未归纳到管线的线段
        /// </summary>
        private ArrayList PNoRegRectCol = new ArrayList();
        /// <summary>
        /// 图形比例缩放
        /// </summary>
        private double pScale = 1;
        /// <summary>
        /// 外部参照转主图坐标矩阵
        /// </summary>
        public Matrix BKMatrix = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Draw"></param>
        /// <param name="data"></param>
        /// <param name="manualDraw"></param>
        public LineRecognise(MiviTroBaseControl Draw, GCLDataSet data, ManualDrawEntity manualDraw)
        {
            // Doc and BKMatrix stay null here and are only set by GetFiguresFromVDraw, so the
            // drawing and zone methods depend on that call having succeeded first.
            vDraw = Draw;
            userData = data;
            manualDrawEntity = manualDraw;
        }
        /// <summary>
        /// 线型定位
        /// </summary>
        public void Recognise()
        {
            // The same form is shown again while it is alive; a new one is created only when none
            // exists or the old one has been closed and disposed.
            if (frmp == null || frmp.IsDisposed)
                frmp = new frmLRecognise(this, vDraw, userData);
            frmp.Show();
        }
        /// <summary>
        /// 根据当前选中线型确定线型相关类型
        /// </summary>
        /// <param name="Head"></param>
        /// <param name="tdist"></param>
        /// <param name="curIndex"></param>
        public void GetFiguresFromVDraw(string Head, double tdist, ref int curIndex)
        {
            vdFigure vdf = null;
            gPoint gp;
            bool isNull = false;
            try
            {
                // Asks the user to pick an entity; gp is the picked point in main-drawing
                // coordinates. A cancelled or failed pick leaves every field unchanged.
                StatusCode sta = vDraw.ActiveDocument.ActionUtility.getUserEntity(out vdf, out gp);
                if (sta != StatusCode.Success) return;
                if (!(vdf is vdInsert))
                {
                    return;
                }
                // Only block inserts are accepted. The insert's block supplies the external
                // document that all later selections and scans run against.
                Doc = (vdf as vdInsert).Block.ExternalReference;
                //生成外部参照的矩阵(外部参照图坐标->主图坐标)
                BKMatrix = vdf.ECSMatrix;
                if (Doc == null) return;
                double Xscale = (vdf as vdInsert).Xscale;
                // An Xscale of 0 is treated as 1, so that the scaled search distances never divide
                // by zero.
                if (Xscale == 0) Xscale = 1;
                PicScale = Xscale;
                //计算外部参照缩放
                double tmpdist = SetDisTransByScale(tdist);
                vdSelection tsel = Doc.Selections.Add("tmpSel");
                //计算外部参照相关距离
                double PickSize = vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize * vDraw.ActiveDocument.ActiveLayOut.Render.PixelSize;
                gPoints pts = new gPoints();
                pts.Add(gp - new gPoint(PickSize / 2, PickSize / 2, 0));
                pts.Add(gp - new gPoint(PickSize / 2, -PickSize / 2, 0));
                pts.Add(gp - new gPoint(-PickSize / 2, -PickSize / 2, 0));
                pts.Add(gp - new gPoint(-PickSize / 2, PickSize / 2, 0));
                // The insert's matrix maps reference coordinates to the main drawing, so its
                // inverse brings the pick square into the reference document's coordinates before
                // selecting there.
                Matrix curmt = new Matrix(BKMatrix);
                curmt.Invert();
                curmt.Transform(pts);
                tsel.Select(SelectingMode.Crossing, pts);   // the lines that cross the pick box
                // Nothing crossed, or only non-line entities crossed, leaves tmpSelFigures empty,
                // and in both cases isNull ends true. The warning below is therefore shown
                // whenever no line or polyline was found.
                if (tsel.Count == 0) isNull = true;
                vdSelection tmpSelFigures = new vdSelection();
                foreach (vdFigure tmpvdf in tsel)
                {
                    // The type name is compared in upper case, so only plain lines and polylines
                    // are candidates; arcs, texts and other entities are skipped.
                    if (tmpvdf._TypeName.ToUpper() == "VDLINE" || tmpvdf._TypeName.ToUpper() == "VDPOLYLINE")
                    {
                        tmpSelFigures.AddItem(tmpvdf, true);
                        isNull = false;
                    }
                    else
                    {
                        isNull = true;
                    }
                }
                Doc.Selections.RemoveItem(tsel);
                //计算管线相关记录
                if (tmpSelFigures.Count == 0)
                {
                    if (isNull) MessageBox.Show("请选择直线或多义线!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A single candidate is taken directly. Several overlapping candidates open a
                // chooser placed just above and to the left of the cursor.
                if (tmpSelFigures.Count == 1)
                {
                    curSelFigure = tmpSelFigures[0];
                }
                else
                {
                    frmSelLineFigure fmSel = new frmSelLineFigure(this);
                    fmSel.Top = System.Windows.Forms.Cursor.Position.Y - fmSel.Height;
                    fmSel.Left = System.Windows.Forms.Cursor.Position.X - fmSel.Width;
                    fmSel.InitFrm(tmpSelFigures);
                    if (fmSel.ShowDialog() == DialogResult.OK)
                    {
                        curSelFigure = fmSel.SelectedFigure;
                        fmSel.Dispose();
                        // Confirming the chooser without a selection leaves curSelFigure null and
                        // ends the pick here, after the highlight has already been left as it was.
                        if (curSelFigure == null) return;
                    }
                    else
                    {
                        fmSel.Dispose();
                        return;
                    }
                }
                //高亮选中管线
                SetHighLight(curSelFigure);
                // Rebuilt on every pick, so figures only ever holds entities that match the latest
                // choice.
                figures.RemoveAll();
                //绘制该航向所有线型记录集
                foreach (vdFigure objvdf in Doc.ActiveLayOut.Entities)
                {
                    // An entity joins the set only when its type name, layer, pen width, pen
                    // colour and line type all equal those of the chosen line.
                    if (objvdf._TypeName == curSelFigure._TypeName && objvdf.Layer == curSelFigure.Layer &&
                        objvdf.PenWidth == curSelFigure.PenWidth && objvdf.PenColor == curSelFigure.PenColor && objvdf.LineType == curSelFigure.LineType)
                    {
                        figures.AddItem(objvdf, true);
                    }
                }
                //进行类型测量
                GetLineText(Doc, Head);
                // The chosen line's position in figures is returned through curIndex. The search
                // starts at position 1, and when no match is found the caller's value is left as
                // it was.
                for (int i = 1; i < figures.Count; i++)
                {
                    vdFigure tmpvdf = figures[i];
                    if (tmpvdf == curSelFigure)
                    {
                        curIndex = i;
                        break;
                    }

                }
            }
            finally
            {
            }
        }
        /// <summary>
        /// 获取直线选择周围文本
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Head"></param>
        private void GetLineText(vdDocument Doc, string Head,double dist)
        {
            // Collects labels in a band around each segment of every figure, and keeps only labels
            // whose rotation runs along that segment, unlike the overload below that scans the
            // whole layout.
            vdSelection tsel = Doc.Selections.Add("tmpSel");
            vdText vdt;
            vdMText vdmt;
            int Hlength = Head.Length;
            pHeads.Clear();
            foreach (vdFigure tmpvdf in figures)
            {
                if (tmpvdf is vdLine)
                {
                    gPoints pts = new gPoints();
                    vdLine template = tmpvdf as vdLine;
                    // The band is a rectangle offset dist to each side of the segment. For a line
                    // from (0,0) to (100,0) with dist 5, the corners are (0,5), (0,-5), (100,-5)
                    // and (100,5).
                    pts.Add(template.StartPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, dist));
                    pts.Add(template.StartPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, -dist));
                    pts.Add(template.EndPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, -dist));
                    pts.Add(template.EndPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, dist));
                    tsel.RemoveAll();
                    tsel.Select(SelectingMode.Polygon, pts);
                    foreach (vdFigure tmpvdt in tsel)
                    {
                        if (tmpvdt is vdText)
                        {
                            vdt = tmpvdt as vdText;
                            string tmpText = vdt.TextString;
                            // A single-line text qualifies when it is strictly longer than the
                            // prefix and starts with it, ignoring case; the whole text string is
                            // stored.
                            if (tmpText.Length > Hlength && tmpText.Substring(0, Hlength).ToUpper() == Head.ToUpper())
                            {
                                //如果不平行，排除
                                if (IsParal(template, vdt))
                                {
                                    if (!CheckTxtExit(tmpText))
                                    {
                                        pHeads.Add(tmpText);
                                    }
                                }
                            }
                        }
                        else if (tmpvdt is vdMText)
                        {
                            vdmt = tmpvdt as vdMText;
                            string srcText = vdmt.TextString;
                            string tmpText = "";
                            tmpText = GetTextFromVdMTxt(srcText, Head, Hlength);
                            if (tmpText != "")
                            {
                                //如果不平行，排除
                                if (IsParal(template, vdmt))
                                {
                                    if (!CheckTxtExit(tmpText))
                                    {
                                        pHeads.Add(tmpText);
                                    }
                                }
                            }
                        }
                    }
                }
                // Each pair of consecutive vertices is treated as its own straight segment, so a
                // polyline with n vertices is checked as n-1 bands.
                if (tmpvdf is vdPolyline)
                {
                    vdPolyline vdpl = tmpvdf as vdPolyline;
                    for (int i = 0; i < vdpl.VertexList.Count - 1; i++)
                    {
                        gPoint t1 = vdpl.VertexList[i];
                        gPoint t2 = vdpl.VertexList[i + 1];
                        gPoints pts = new gPoints();
                        pts.Add(t1.Polar(t1.GetAngle(t2) + Math.PI / 2, dist));
                        pts.Add(t1.Polar(t1.GetAngle(t2) + Math.PI / 2, -dist));
                        pts.Add(t2.Polar(t1.GetAngle(t2) + Math.PI / 2, -dist));
                        pts.Add(t2.Polar(t1.GetAngle(t2) + Math.PI / 2, dist));
                        tsel.RemoveAll();
                        tsel.Select(SelectingMode.Polygon, pts);
                        foreach (vdFigure tmpvdt in tsel)
                        {
                            if (tmpvdt is vdText)
                            {
                                vdt = tmpvdt as vdText;
                                string tmpText = vdt.TextString;
                                if (tmpText.Length > Hlength && tmpText.Substring(0, Hlength).ToUpper() == Head.ToUpper())
                                {
                                    //如果不平行，排除
                                    if (IsParal(t1, t2, vdt))
                                    {
                                        if (!CheckTxtExit(tmpText))
                                        {
                                            pHeads.Add(tmpText);
                                        }
                                    }
                                }
                            }
                            else if (tmpvdt is vdMText)
                            {
                                vdmt = tmpvdt as vdMText;
                                string srcText = vdmt.TextString;
                                string tmpText = "";
                                tmpText = GetTextFromVdMTxt(srcText, Head, Hlength);
                                if (tmpText != "")
                                {
                                    //如果不平行，排除
                                    if (IsParal(t1, t2, vdmt))
                                    {
                                        if (!CheckTxtExit(tmpText))
                                        {
                                            pHeads.Add(tmpText);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            Doc.Selections.RemoveItem(tsel);
        }
        /// <summary>
        /// 获取直线选择图形中包含Head的文本
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Head"></param>
        private void GetLineText(vdDocument Doc, string Head)
        {
            // Scans every entity in the reference document's active layout, with no distance or
            // direction test, and fills pHeads with the distinct labels that start with Head.
            vdSelection tsel = Doc.Selections.Add("tmpSel");
            vdText vdt;
            vdMText vdmt;
            int Hlength = Head.Length;
            pHeads.Clear();
            foreach (vdFigure tmpvdf in Doc.ActiveLayOut.Entities)
            {
                if (tmpvdf is vdText)
                {
                    vdt = tmpvdf as vdText;
                    string tmpText = vdt.TextString;
                    if (tmpText.Length > Hlength && tmpText.Substring(0, Hlength).ToUpper() == Head.ToUpper())
                    {
                        if (!CheckTxtExit(tmpText))
                        {
                            pHeads.Add(tmpText);
                        }
                    }
                }
                else if (tmpvdf is vdMText)
                {
                    vdmt = tmpvdf as vdMText;
                    string srcText = vdmt.TextString;
                    string tmpText = "";
                    tmpText = GetTextFromVdMTxt(srcText, Head, Hlength);
                    // Multiline text only counts when the prefix is found followed by at least one
                    // digit; the extracted upper-case label is stored instead of the whole text.
                    if (tmpText != "")
                    {
                        if (!CheckTxtExit(tmpText))
                        {
                            pHeads.Add(tmpText);
                        }
                    }
                }
            }
            Doc.Selections.RemoveItem(tsel);
        }
        /// <summary>
        /// 判断注释与当前选择线方向是否一致
        /// </summary>
        /// <param name="vdl"></param>
        /// <param name="vdt"></param>
        /// <returns></returns>
        private bool IsParal(vdLine vdl, vdText vdt)
        {
            // The line's angle runs from its start point to its end point, and the text's rotation
            // is used as stored. Both are compared as radians.
            double iang = vdl.StartPoint.GetAngle(vdl.EndPoint);
            double jang = vdt.Rotation;
            // Angles within 0.1 radian, or within 0.1 of being opposite, count as parallel, so
            // text that reads in either direction along the line is accepted. Angles that differ
            // by nearly 2π, such as 0.05 and 6.25, are matched as well.
            if (Math.Abs(iang - jang) % Math.PI < 1e-1 || Math.PI - Math.Abs(iang - jang) % Math.PI < 1e-1) return true;
            return false;
        }
        /// <summary>
        /// Same direction test as above, for a polyline segment given by its two vertices.
        /// </summary>
        private bool IsParal(gPoint startPoint,gPoint endPoint, vdText vdt)
        {
            double iang = startPoint.GetAngle(endPoint);
            double jang = vdt.Rotation;
            if (Math.Abs(iang - jang) % Math.PI < 1e-1 || Math.PI - Math.Abs(iang - jang) % Math.PI < 1e-1) return true;
            return false;
        }
        private bool IsParal(vdLine vdl, vdMText vdmt)
        {
            double iang = vdl.StartPoint.GetAngle(vdl.EndPoint);
            double jang = vdmt.Rotation;
            if (Math.Abs(iang - jang) % Math.PI < 1e-1 || Math.PI - Math.Abs(iang - jang) % Math.PI < 1e-1) return true;
            return false;
        }
        private bool IsParal(gPoint startPoint, gPoint endPoint, vdMText vdmt)
        {
            double iang = startPoint.GetAngle(endPoint);
            double jang = vdmt.Rotation;
            if (Math.Abs(iang - jang) % Math.PI < 1e-1 || Math.PI - Math.Abs(iang - jang) % Math.PI < 1e-1) return true;
            return false;
        }
        /// <summary>
        /// 检验文本是否已被包含进
        /// </summary>
        /// <param name="tmpTxt"></param>
        /// <returns></returns>
        private bool CheckTxtExit(string tmpTxt)
        {
            // Compares the labels trimmed and in upper case, so " ss12" and "SS12" count as the
            // same label and only the first one seen is kept.
            foreach (string tmpstr in pHeads)
            {
                //一旦已经被包含了，退出
                if (tmpstr.ToUpper().Trim() == tmpTxt.ToUpper().Trim())
                {
                    return true;
                }
            }
            return false;
        }
        private void SetHighLight(vdFigure curFigure)
        {
            if (curFigure != null)
            {
                // A single highlight rectangle is created in the main drawing and then reused for
                // every later highlight until it is removed.
                if (curRect == null)
                {
                    curRect = new vdRect();
                    vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                    curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                    curRect.InitializeProperties();
                    curRect.setDocumentDefaults();
                    curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
                }
                // The figure's bounding box is in reference coordinates, so it is moved into the
                // main drawing with BKMatrix before it sizes the rectangle.
                Box curBox = new Box(curFigure.BoundingBox);
                //管线生成包络线（生成时坐标系转换）
                curBox.TransformBy(BKMatrix);
                // Subtracting the width from the lower-right corner gives the lower-left corner,
                // which is used as the rectangle's insertion point. The view is then centred on
                // the box.
                curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
                curRect.Width = curBox.Width;
                curRect.Height = curBox.Height;
                curRect.PenColor = new vdColor(Color.Yellow);
                curRect.Update();
                vDraw.ActiveDocument.ViewCenter = curBox.MidPoint;
                vDraw.Redraw();
            }
            else
            {
                // Passing null removes the highlight rectangle if one exists; later highlights
                // create a new one.
                if (curRect != null)
                {
                    vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                    curRect = null;
                    vDraw.Redraw();
                }
            }
        }

        /// <summary>
        /// Moves the shared highlight rectangle onto the given figure and centres the view there.
        /// This is the same work as SetHighLight, but without its null handling.
        /// </summary>
        public void MovePoint(vdFigure curFigure)
        {
            if (curRect == null)
            {
                curRect = new vdRect();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                curRect.SetUnRegisterDocument(vDraw.ActiveDocument);
                curRect.InitializeProperties();
                curRect.setDocumentDefaults();
                curRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            }
            Box curBox = new Box(curFigure.BoundingBox);
            //管线生成包络线（生成时坐标系转换）
            curBox.TransformBy(BKMatrix);
            curRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            curRect.Width = curBox.Width;
            curRect.Height = curBox.Height;
            curRect.PenColor = new vdColor(Color.Yellow);
            curRect.Update();
            vDraw.ActiveDocument.ViewCenter = curBox.MidPoint;
            vDraw.Redraw();

        }
        /// <summary>
        /// Clears the highlight, removes the entities recorded in PNoRegRectCol and empties
        /// figures, so a zone selection needs a new pick afterwards.
        /// </summary>
        public void RemoveRect()
        {
            if (curRect != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                curRect = null;
            }
            DelRectFig();
            figures.RemoveAll();
            vDraw.Redraw();
        }
        /// <summary>
        /// 针对不同类型线型进行不同的测量
        /// </summary>
        /// <param name="vdf"></param>
        public void DrawbyRef(vdFigure vdf, string head, double dist)
        {
            // Chooses the processing by the upper-cased type name. Only lines and polylines
            // produce pipes; any other type does nothing.
            switch (vdf._TypeName.ToUpper())
            {
                case "VDLINE":
                    DrawLine((vdLine)vdf, head, dist, vdf);
                    break;
                case "VDPOLYLINE":
                    DrawPLine((vdPolyline)vdf, head, dist, vdf);
                    break;
                case "弧线":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 如果是直线，根据类型测量
        /// </summary>
        /// <param name="vdl"></param>
        private void DrawLine(vdLine vdl, string head, double tdist, vdFigure curvdf)
        {
            // All per-segment lists are cleared before the pipeline runs, so results from an
            // earlier call cannot mix into this line.
            PCZDistanceCol.Clear();
            PCZPointCol.Clear();
            PCZSpecCol.Clear();
            pTxtCol.Clear();
            // The user's search distance is divided by the insert scale to turn it into
            // reference-drawing units.
            double dist = SetDisTransByScale(tdist);
            // A temporary copy of the line is added to the main layout so that its points can
            // carry the chosen elevation. It is removed again once the pipes have been drawn.
            vdLine dLine = new vdLine();
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(dLine);
            dLine.InitializeProperties();
            dLine.setDocumentDefaults();
            dLine.SetUnRegisterDocument(vDraw.ActiveDocument);
            dLine.StartPoint = vdl.StartPoint;
            dLine.EndPoint = vdl.EndPoint;
            dLine.PenColor.SystemColor = Color.YellowGreen;
            dLine.StartPoint.z = PointHeight;
            dLine.EndPoint.z = PointHeight;
            dLine.Update();
            // The order matters: the labels are collected, then projected to points, then sorted
            // by distance from the start, then turned into midpoints, and only then drawn. Each
            // step reads the lists filled by the one before.
            GetVdtCol(Doc, dLine, head, dist);
            GetCZPointCol(dLine, head);
            SortCZPointCol();
            SetCZMidPointCol();
            AutoDrawLine(dLine);
            vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(dLine);
        }

        /// <summary>
        /// 如果是多义线，根据类型测量
        /// </summary>
        /// <param name="vdpl"></param>
        private void DrawPLine(vdPolyline vdpl, string head, double tdist, vdFigure curvdf)
        {
            // Runs the same pipeline as DrawLine once for each pair of consecutive vertices, so
            // every polyline segment is split and drawn on its own.
            bool isMid = true;
            double dist = SetDisTransByScale(tdist);
            for (int i = 0; i < vdpl.VertexList.Count - 1; i++)
            {
                // The lists are cleared inside the loop, so labels found near one segment never
                // split another segment.
                PCZDistanceCol.Clear();
                PCZPointCol.Clear();
                PCZSpecCol.Clear();
                pTxtCol.Clear();
                gPoint gp1 = vdpl.VertexList[i];
                gPoint gp2 = vdpl.VertexList[i + 1];
                vdLine dLine = new vdLine();
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(dLine);
                dLine.InitializeProperties();
                dLine.setDocumentDefaults();
                dLine.SetUnRegisterDocument(vDraw.ActiveDocument);
                dLine.StartPoint = gp1;
                dLine.EndPoint = gp2;
                dLine.PenColor.SystemColor = Color.YellowGreen;
                dLine.StartPoint.z = PointHeight;
                dLine.EndPoint.z = PointHeight;
                dLine.Update();
                GetVdtCol(Doc, dLine, head, dist);
                GetCZPointCol(dLine, head);
                SortCZPointCol();
                SetCZMidPointCol();
                AutoDrawLine(dLine);
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(dLine);
            }
        }
        /// <summary>
        /// 获取SSx直线文本集
        /// </summary>
        /// <param name="tmpvdl"></param>
        /// <param name="head"></param>
        /// <param name="dist"></param>
        private void GetVdtCol(vdDocument Doc, vdLine tmpvdl, string head, double dist)
        {
            // Fills pTxtCol with label entities lying inside a band of half-width dist around the
            // segment whose rotation runs along it. The selection is made in the reference
            // document.
            int Hlength = head.Length;
            vdSelection tsel = Doc.Selections.Add("tmpSel");
            Box bBox = tmpvdl.BoundingBox;
            gPoint MaxT = bBox.Max;
            gPoint MinT = bBox.Min;
            gPoints pts = new gPoints();
            vdLine template = tmpvdl;
            pts.Add(template.StartPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, dist));
            pts.Add(template.StartPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, -dist));
            pts.Add(template.EndPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, -dist));
            pts.Add(template.EndPoint.Polar(template.StartPoint.GetAngle(template.EndPoint) + Math.PI / 2, dist));
            tsel.Select(SelectingMode.Polygon, pts);
            tsel.RemoveAll();
            tsel.Select(SelectingMode.Polygon, pts);
            foreach (vdFigure tmpvdf in tsel)
            {
                if (tmpvdf is vdText)
                {
                    vdText vdt = tmpvdf as vdText;
                    //测量相关文本范围
                    string tmpText = vdt.TextString;
                    // Single-line texts must be longer than the prefix and start with it, ignoring
                    // case; multiline texts must contain the prefix followed by digits.
                    if (tmpText.Length > Hlength && tmpText.Substring(0, Hlength).ToUpper() == head.ToUpper())
                    {
                        //如果不平行，排除
                        if (IsParal(template, vdt))
                            pTxtCol.Add(vdt);
                    }
                }
                else if (tmpvdf is vdMText)
                {
                    vdMText vdmt = tmpvdf as vdMText;
                    //测量相关文本范围
                    string srcText = vdmt.TextString;
                    string tmpText = "";
                    tmpText = GetTextFromVdMTxt(srcText, head, Hlength);
                    if (tmpText != "")
                    {
                        //如果不平行，排除
                        if (IsParal(template, vdmt))
                        pTxtCol.Add(vdmt);
                    }
                }
            }
            Doc.Selections.RemoveItem(tsel);
        }
        /// <summary>
        /// 测量相关文本的中心垂直点集
        /// </summary>
        /// <param name="tmpvdl"></param>
        /// <param name="head"></param>
        private void GetCZPointCol(vdLine tmpvdl, string head)
        {
            // Projects the centre of each collected label onto the segment. The foot point, the
            // label and the foot's distance from the segment start are appended at the same index
            // of the three PCZ lists, and that shared index is what keeps them together.
            int Hlength = head.Length;
            gPoint Sp = tmpvdl.StartPoint;
            for (int i = 0; i < pTxtCol.Count; i++)
            {
                string tmpText = "";
                gPoint gp = null;
                Box bBox = null;
                if (pTxtCol[i] is vdText)
                {
                    // For single-line text the whole string becomes the label, while multiline
                    // text contributes only the extracted prefix-and-digits part, in upper case.
                    vdText vdt = (vdText)pTxtCol[i];
                    tmpText = vdt.TextString;
                    gp = vdt.InsertionPoint;
                    bBox = vdt.BoundingBox;
                }
                else if (pTxtCol[i] is vdMText)
                {
                    vdMText vdmt = (vdMText)pTxtCol[i];
                    tmpText = GetTextFromVdMTxt(vdmt.TextString, head, Hlength);
                    if (tmpText=="")
                        continue;
                    gp = vdmt.InsertionPoint;
                    bBox = vdmt.BoundingBox;
                }
                else
                {
                    continue;
                }
                //测量垂直点
                gPoint tmpgp = bBox.MidPoint;
                double tdist = tmpgp.DistanceFromLine(tmpvdl.StartPoint, tmpvdl.EndPoint);
                gPoint gpt = GetVertPoint(tmpgp, tmpvdl);
                if (gpt == null) continue;
                // The distance is measured in 2D from the segment's start point and is used only
                // to order the labels along the segment. For a segment from (0,0) to (100,0) and a
                // label centred at (30,4), the foot is (30,0) and the distance is 30.
                double zdist = Sp.Distance2D(gpt);
                //判断是否在线范围之内
                double xdist = gpt.DistanceFromLine(tmpvdl.StartPoint, tmpvdl.EndPoint);
                // Only a foot lying within 1e-5 of the segment's line is recorded; other labels
                // are dropped.
                if (xdist < 1e-5)
                {
                    PCZPointCol.Add(gpt);
                    PCZSpecCol.Add(tmpText);
                    PCZDistanceCol.Add(zdist);
                }
            }
        }
        /// <summary>
        /// Builds a short perpendicular through p at the line's elevation and intersects both lines
        /// extended, which gives the foot of the perpendicular. When no intersection is found, null
        /// is returned and the label is skipped.
        /// </summary>
        private gPoint GetVertPoint(gPoint p, vdLine l)
        {
            gPoint gp1 = new gPoint(p.x, p.y, l.StartPoint.z);
            gPoint gp2 = gp1.Polar(l.StartPoint.GetAngle(l.EndPoint) + Math.PI / 2, 2);
            vdLine lt1 = new vdLine(gp1, gp2);
            gPoints intepts = new gPoints();
            if (!l.IntersectWith(lt1, VdConstInters.VdIntExtendBoth, intepts)) return null;
            return intepts[0];
        }
        /// <summary>
        /// 排序垂直点集
        /// </summary>
        private void SortCZPointCol()
        {
            // Moves the projected points into newPCZPointCol and newPCZSpecCol, ordered by
            // increasing distance from the segment start; with no points both lists stay empty.
            newPCZPointCol.Clear();
            newPCZSpecCol.Clear();
            if (PCZPointCol == null) return;
            int Num;
            int Index;
            // A single point is copied as it is, and the PCZ lists keep their entry.
            if (PCZPointCol.Count == 1)
            {
                for (int i = 0; i < PCZPointCol.Count; i++)
                {
                    newPCZPointCol.Add((gPoint)PCZPointCol[i]);
                    newPCZSpecCol.Add((string)PCZSpecCol[i]);
                }
            }
            else
            {
                // With several points GetMinDistance runs once per point, each time moving the
                // nearest remaining entry, so the PCZ lists end empty and the new lists end
                // sorted.
                Num = PCZPointCol.Count;
                for (int i = 0; i < Num; i++)
                {
                    Index = GetMinDistance();
                }
            }
        }
        /// <summary>
        /// A selection-sort step that needs non-empty PCZ lists of equal length. For distances [5,
        /// 2, 9] it appends the entry at index 1, then the one at 5, then the one at 9.
        /// </summary>
        private int GetMinDistance()
        {
            int i;
            double mdist = (double)PCZDistanceCol[0];
            double ndist;
            int OrderNo;
            gPoint gp = (gPoint)PCZPointCol[0];
            string spec = (string)PCZSpecCol[0];
            OrderNo = 0;
            for (i = 0; i < PCZDistanceCol.Count; i++)
            {
                ndist = (double)PCZDistanceCol[i];
                // The strict less-than keeps the earliest entry when two labels lie at the same
                // distance, so ties follow their collection order.
                if (ndist < mdist)
                {
                    mdist = ndist;
                    gp = (gPoint)PCZPointCol[i];
                    spec = (string)PCZSpecCol[i];
                    OrderNo = i;
                }
            }
            newPCZPointCol.Add(gp);
            newPCZSpecCol.Add(spec);
            PCZDistanceCol.RemoveAt(OrderNo);
            PCZPointCol.RemoveAt(OrderNo);
            PCZSpecCol.RemoveAt(OrderNo);
            return OrderNo;
        }
        /// <summary>
        /// Replaces every sorted point except the last with the midpoint between it and the next
        /// point, and keeps the last point as it is, each with its own label. Points at x=20, 50
        /// and 90 become 35, 70 and 90.
        /// </summary>
        private void SetCZMidPointCol()
        {
            int i;
            ArrayList newPtCol = new ArrayList();
            ArrayList newSpecCol = new ArrayList();
            if (newPCZPointCol.Count == 0) return;
            if (newPCZPointCol.Count == 0) return;
            string tmpSpec;
            gPoint tmpGp;
            gPoint fgp = (gPoint)newPCZPointCol[0];
            gPoint sgp = null;
            for (i = 0; i < newPCZPointCol.Count; i++)
            {
                tmpSpec = (string)newPCZSpecCol[i];
                if (i == newPCZPointCol.Count - 1)
                    tmpGp = (gPoint)newPCZPointCol[i];
                else
                {
                    sgp = (gPoint)newPCZPointCol[i + 1];
                    tmpGp = gPoint.MidPoint(fgp, sgp);
                }
                newPtCol.Add(tmpGp);
                newSpecCol.Add(tmpSpec);
                // sgp carries the next point forward as the left end of the following midpoint.
                fgp = sgp;
            }
            newPCZPointCol.Clear();
            newPCZSpecCol.Clear();
            newPCZPointCol = newPtCol;
            newPCZSpecCol = newSpecCol;
        }
        /// <summary>
        /// 每一段直线生成
        /// </summary>
        /// <param name="tmpvdl"></param>
        private void AutoDrawLine(vdLine tmpvdl)
        {
            // Splits the segment at the midpoints and draws each piece with the component matching
            // the label that lies in it. Coordinates are converted to the main drawing before
            // insertion.
            int i;
            gPoint tmpgp;
            string spec;
            gPoint sp;
            gPoint ep;
            int index;
            string compid = "";
            GCLDataSet.UBaseDataRow row = null;
            sp = tmpvdl.StartPoint;
            // Without any labels the whole segment is passed to the fallback drawing.
            if (newPCZPointCol.Count == 0)
            {
                gPoints tep = new gPoints();
                tep.Add((gPoint)tmpvdl.StartPoint.Clone());
                tep.Add((gPoint)tmpvdl.EndPoint.Clone());
                BKMatrix.Transform(tep);
                DrawNoMarkLine(tep);
            }
            else
            {
                for (i = 0; i < newPCZPointCol.Count; i++)
                {
                    tmpgp = (gPoint)newPCZPointCol[i];
                    spec = (string)newPCZSpecCol[i];
                    // Each piece runs from the previous split point to this one, and the last
                    // piece always runs to the segment's end. On a segment from 0 to 100 with
                    // split points 35, 70 and 90, the pieces are 0–35, 35–70 and 70–100, labelled
                    // by the labels at 20, 50 and 90.
                    if (i == newPCZPointCol.Count - 1) ep = tmpvdl.EndPoint;
                    else ep = tmpgp;
                    // The label is looked up in the grid's Spec column, then that row's compID,
                    // then the matching data row. A failure at any step sends the piece to the
                    // fallback drawing and still moves sp forward.
                    index = GetSpecIndex(VsfGrid, spec);
                    if (index == -1)
                    {
                        gPoints tep = new gPoints();
                        tep.Add((gPoint)sp.Clone());
                        tep.Add((gPoint)ep.Clone());
                        BKMatrix.Transform(tep);
                        DrawNoMarkLine(tep);
                        sp = tmpgp;
                        continue;
                    }
                    compid = VsfGrid.GetDataString(index, "compID");
                    if (compid == "")
                    {
                        gPoints tep = new gPoints();
                        tep.Add((gPoint)sp.Clone());
                        tep.Add((gPoint)ep.Clone());
                        BKMatrix.Transform(tep);
                        DrawNoMarkLine(tep);
                        sp = tmpgp;
                        continue;
                    }
                    row = GetBaseRow(compid);
                    if (row == null)
                    {
                        gPoints tep = new gPoints();
                        tep.Add((gPoint)sp.Clone());
                        tep.Add((gPoint)ep.Clone());
                        BKMatrix.Transform(tep);
                        DrawNoMarkLine(tep);
                        sp = tmpgp;
                        continue;
                    }
                    gPoints pts = new gPoints();
                    pts.Add((gPoint)sp.Clone());
                    pts.Add((gPoint)ep.Clone());
                    // The clones are transformed, so the reference points themselves are not moved
                    // into main-drawing coordinates.
                    BKMatrix.Transform(pts);
                    // The inserted pipe gets the chosen elevation at its first and last vertices
                    // only.
                    BaseLine newline = manualDrawEntity.InsertBaseLine(pts, row);
                    newline.VertexList[0].z = PointHeight;
                    newline.VertexList.Last().z = PointHeight;
                    newline.Update();
                    sp = tmpgp;
                }
            }
        }
        /// <summary>
        /// Returns the first item whose first column text equals spec exactly, case included, or -1
        /// when there is none.
        /// </summary>
        private int GetSpecIndex(ListView lv, string spec)
        {
            int i, count;
            int OrderNo = -1;
            count = lv.Items.Count;
            for (i = 0; i < count; i++)
            {
                string tmpspec = lv.Items[i].SubItems[0].Text;
                if (tmpspec == spec)
                {
                    OrderNo = i;
                    break;
                }
            }
            return OrderNo;
        }
        /// <summary>
        /// Returns the first grid row whose Spec cell equals spec exactly, case included, or -1
        /// when none matches.
        /// </summary>
        private int GetSpecIndex(CGridBase grid, string spec)
        {
            int i, count;
            int OrderNo = -1;
            count = grid.Rows.Count;
            for (i = 0; i < count; i++)
            {
                string tmpspec = grid.GetDataString(i, "Spec");
                if (tmpspec == spec)
                {
                    OrderNo = i;
                    break;
                }
            }
            return OrderNo;
        }
        /// <summary>
        /// Draws a highlighted yellow rectangle around the figure's box in main-drawing coordinates
        /// and records it in PNoRegRectCol.
        /// </summary>
        private void SetNoRegFig(vdFigure curfig)
        {
            vdRect newRect = new vdRect();
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newRect);
            newRect.SetUnRegisterDocument(vDraw.ActiveDocument);
            newRect.InitializeProperties();
            newRect.setDocumentDefaults();
            newRect.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
            Box curBox = new Box(curfig.BoundingBox);
            curBox.TransformBy(BKMatrix);
            newRect.InsertionPoint = curBox.LowerRight - new gPoint(curBox.Width, 0, 0);
            newRect.Width = curBox.Width;
            newRect.Height = curBox.Height;
            newRect.PenColor = new vdColor(Color.Yellow);
            newRect.HighLight = true;
            newRect.Update();
            PNoRegRectCol.Add(newRect);
        }
        /// <summary>
        /// Walks the recorded entities from the end, removes each one from the main layout and then
        /// redraws the document.
        /// </summary>
        private void DelRectFig()
        {
            for (int i = PNoRegRectCol.Count - 1; i >= 0; i--)
            {
                BaseLine curfig = (BaseLine)PNoRegRectCol[i];
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curfig);
                curfig = null;
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// Adds a yellow, highlighted, wide line tagged "otheradd" through the given points, and
        /// records it in PNoRegRectCol.
        /// </summary>
        private void InsertBaseLine(gPoints gps)
        {
            BaseLine newline = new BaseLine();
            newline.Label = "otheradd";
            vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(newline);
            newline.SetUnRegisterDocument(vDraw.ActiveDocument);
            newline.InitializeProperties();
            newline.setDocumentDefaults();
            newline.VertexList.AddRange(gps);
            newline.PenColor = new vdColor(Color.Yellow);
            newline.PenWidth = 30;
            newline.HighLight = true;
            newline.Update();
            PNoRegRectCol.Add(newline);
        }
        /// <summary>
        /// Draws an unmatched piece only when the form's option is checked, a fallback component ID
        /// is set and that ID has a data row. It returns whether a pipe was inserted, and it needs
        /// the form created by Recognise.
        /// </summary>
        private bool DrawNoMarkLine(gPoints pts)
        {
            if (!frmp.MRChk) return false;
            string compID = frmp.MRCompID;
            if (compID == "") return false;
            GCLDataSet.UBaseDataRow row = null;
            row = GetBaseRow(compID);
            if (row==null) return false;
            BaseLine newline = manualDrawEntity.InsertBaseLine(pts, row);
            newline.VertexList[0].z = this.PointHeight;
            newline.VertexList.Last().z = this.PointHeight;
            newline.Update();
            return true;
        }
        /// <summary>
        /// 获取指定范围内的管线set
        /// </summary>
        /// <returns></returns>
        public vdSelection GetFiguresZone()
        {
            // Lets the user drag a window and returns the entities of figures that fall inside it,
            // or null when nothing was picked or matched. It requires figures to be filled by an
            // earlier pick.
            vdFigure vdf;
            gPoint gp1;
            gPoint gp3;
            vdSelection tmplst;
            vdSelection retlst = new vdSelection();
            if (figures.Count == 0)
            {
                MessageBox.Show("请先确定线型!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // The first corner is a clicked point; the window selection then runs from that
            // point's pixel position, and the cursor position afterwards gives the opposite
            // corner.
            gp1 = (gPoint)vDraw.ActiveDocument.ActionUtility.getUserPoint();
            if (gp1 == null) return null;
            Point tmpp1 = vDraw.ActiveDocument.ActiveActionRender.View2PixelI(gp1);
            StatusCode sta = vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(tmpp1, out tmplst);
            if (sta != StatusCode.Success)
            {
                return null;
            }
            else
            {
                gp3 = vDraw.ActiveDocument.CCS_CursorPos();
            }
            gPoints pts = new gPoints();
            // Both branches list the four rectangle corners in order around the rectangle, built
            // from the two picked corners. The extra corners are built at elevation 0.
            if (gp1.y > gp3.y)
            {
                pts.Add(new gPoint(gp3.x, gp1.y, 0));
                pts.Add(gp3);
                pts.Add(new gPoint(gp1.x, gp3.y, 0));
                pts.Add(gp1);
            }
            else
            {
                pts.Add(new gPoint(gp1.x, gp3.y, 0));
                pts.Add(gp1);
                pts.Add(new gPoint(gp3.x, gp1.y, 0));
                pts.Add(gp3);
            }
            // The corners are moved into reference coordinates so that the polygon selection runs
            // in the external document.
            Matrix mtx = new Matrix(BKMatrix);
            mtx.Invert();
            mtx.Transform(pts);
            if (Doc == null) return null;
            vdSelection curset = Doc.Selections.Add("tmpSel");
            curset.Select(SelectingMode.Polygon, pts);
            if (curset.Count == 0) return null;
            if (figures.Count == 0) return null;
            // Runs from the end because non-matching items are removed from curset while it is
            // being walked; the result therefore comes back in reverse selection order.
            for (int i = curset.Count - 1; i >= 0; i--)
            {
                vdf = curset[i];
                if (!figures.FindItem(vdf)) curset.RemoveItem(vdf);
                else retlst.AddItem(vdf,true);
            }
            Doc.Selections.RemoveItem(curset);
            return retlst;
        }
        /// <summary>
        /// 从mult文本中提取出文本
        /// </summary>
        /// <param name="sourcetxt"></param>
        /// <returns></returns>
        private string GetTextFromVdMTxt(string sourcetxt, string head, int headlength)
        {
            // Finds the first occurrence of the prefix, ignoring case, and keeps the run of digits
            // right after it. "PIPE ss12a" with head "SS" gives "SS12". A prefix with no digit
            // after it, or no prefix at all, gives "".
            sourcetxt = sourcetxt.ToUpper();
            int length = sourcetxt.Length;
            int Index = sourcetxt.IndexOf(head.ToUpper());
            int tmpindex = 0;
            string curtxt = "";
            try
            {
                if (Index != -1)
                {
                    // Each character is tested on its own with double.TryParse, so the run stops
                    // at the first character that cannot be read as a number.
                    for (int i = Index + headlength; i < length; i++)
                    {
                        string tmpchar = sourcetxt.Substring(i, 1);
                        double result;
                        if (double.TryParse(tmpchar, out result))
                        {
                            tmpindex++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The prefix length is added back so that the returned substring starts at the
                    // prefix and includes it.
                    if (tmpindex != 0)
                    {
                        tmpindex = tmpindex + headlength;
                        curtxt = sourcetxt.Substring(Index, tmpindex);
                    }
                }
            }
            catch
            {
            }
            return curtxt;
        }
        /// <summary>
        /// 根据图形比例缩放设置管线查找距离范围，图形缩小--》查找范围缩小
        /// </summary>
        /// <param name="dist"></param>
        /// <returns></returns>
        private double SetDisTransByScale(double dist)
        {
            // Divides by the insert scale and rounds to six decimals through a string round trip
            // in the current culture. With a distance of 10 and a scale of 0.5 the result is 20;
            // with a scale of 3 it is 3.333333.
            double scale = PicScale;
            double tmpDist = dist / scale;
            string tmpStr = tmpDist.ToString("0.000000");
            tmpDist = double.Parse(tmpStr);
            return tmpDist;
        }
        private GCLDataSet.UBaseDataRow GetBaseRow(string compid)
        {
            // The component ID is written into the filter expression as it is, and only the first
            // matching data row is returned; when no row has that ID the result is null.
            GCLDataSet.UBaseDataRow[] rows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("ID=" + compid);
            if (rows.Length == 0) return null;
            else return rows[0];
        }
    }
}
