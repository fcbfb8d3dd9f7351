/*
 * Finds where pipe baselines in the active layout meet, lets the user step through those points,
 * and places a fitting component at each one. GetIntersectPointCol fills IntersecPointsCol with
 * distinct points, both between segments of different baselines and between segments of one
 * polyline. MovePoint and RemoveRect show and hide a highlight square at a chosen point.
 * AutoDrawAccesory hands one point or all points to DrawAccesory. DrawAccesory picks the lines
 * through the point, filters them, derives material, spec and a component code, and then inserts
 * either a matching UBaseData row or a new row built from a CompTemplate. The combo boxes, the
 * text box and the DataSet must be assigned before the drawing and lookup methods run.
 */
using CFigureBase;
using CGCLDataService;
using PelteDor.Story;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarlaZa;
using MiviTro.Actions;
using MiviTro.Generics;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using static MiviTro.Render.RenderSelect;
using MiviTro.Serialize;
using DevComponents.DotNetBar;
using CProjectManage;


namespace PelteDor.DrawOperate
{
    /// <summary>
    /// Finds the points where pipe baselines cross or meet, lets the user step through them, and
    /// places a fitting component at each. The fitting is reused from an existing component with
    /// the same material, spec and type, or created from a template.
    /// </summary>
    public class CreatAccessory
    {
        //定义两条直线垂直的误差范围
        private const double mErrorScope = 0.8;
        //定义两条直线平行的误差范围
        private const double mErrorScope2 = 0.15;
        //超过距离即可生成节点
        private const double mOverDistance = 50;

        /// <summary>
        /// Set only through the DataSet property, never by the constructor. CheckGJExist,
        /// CreateNotRepeatName, AddNewGj and InitValues read it without a null check, so the
        /// DataSet must be assigned before they run.
        /// </summary>
        private GCLDataSet userData;
        /// <summary>
        /// The drawing control. Its active document supplies the entities that are scanned, the
        /// view size used to size the square and the pick window, and the named selection used for
        /// picking.
        /// </summary>
        private MiviTroBaseControl vDraw;
        /// <summary>
        /// Reads the material and spec property values of a component row. GetComAttribute,
        /// GetDrawSpec, CheckSpecSelection and CheckLineSpec use it.
        /// </summary>
        private CompProperty compProperty;
        /// <summary>
        /// Places the chosen component row at a point. Both the reuse path and the new-component
        /// path in DrawAccesory end with its InsertPoint.
        /// </summary>
        private ManualDrawEntity manualDrawEntity;
        //当前显示的方块
        vdRect curRect = null;
        //进度条
        public ProgressBar Progress;
        /// <summary>
        /// These controls are assigned by the form. The methods below read and fill them without
        /// null checks, so they must be set before use.
        /// </summary>
        public ComboBox CombMatList;
        /// <summary>
        /// Its text is the minimum spec in CheckSpecSelection. InitGJSpec fills it and FiterSpec
        /// trims it to the specs already drawn.
        /// </summary>
        public ComboBox CombSpec;
        /// <summary>
        /// Holds the distinct specs of the pipe lines already drawn, as collected by GetDrawSpec.
        /// FiterSpec uses it as the allow-list for CombSpec.
        /// </summary>
        public ComboBox CombDrawSpec;
        /// <summary>
        /// CheckSysNoSelection compares lines against this control's Tag, so whoever assigns the
        /// system number must store it in Tag.
        /// </summary>
        public TextBox TxtSysNo;
        //设置数据集
        public GCLDataSet DataSet
        {
            // The property has only a setter. Assigning it replaces the data set used by every
            // later lookup.
            set
            {
                userData = value;
            }
        }


        /// <summary>
        /// 存储交点的集合
        /// </summary>
        public ArrayList IntersecPointsCol = new ArrayList();

        /// <summary>
        /// The form is created once and reused until the user closes it; after that it is recreated
        /// on the next call.
        /// </summary>
        frmCreatAccessory frmtmp = null;
        //构造函数
        public CreatAccessory(MiviTroBaseControl Draw, CompProperty compproperty, ManualDrawEntity drawEntity)
        {
            // The control is stored as is. The document, layout and selections are read from it on
            // each call, so they always reflect the current active document.
            this.vDraw = Draw;

            this.compProperty = compproperty;
            this.manualDrawEntity = drawEntity;
        }

        //显示窗体
        public void ShowFrm()
        {
            // The form is created with the current userData. If DataSet is assigned later, an
            // existing, undisposed form keeps the data set it was created with.
            if (frmtmp == null || frmtmp.IsDisposed)
                frmtmp = new frmCreatAccessory(this, vDraw, userData);
            // Show opens the form modeless, so this call returns at once and the form calls back
            // into this object.
            frmtmp.Show();
        }

        //获取交点集合
        public void GetIntersectPointCol()
        {
            // Without clearing, a second scan would keep the old points, and CheckPointExit would
            // compare new points against stale ones.
            this.IntersecPointsCol.Clear();//清空现有的交点
            vdFigure curEntities, curEntities2;
            BaseLine curBaseLine;
            int j;
            gPoint curGPoint, curGPoint2;

            // The count is read once, only for the progress maximum. The loop below reads Count
            // again on each pass.
            int vCount = vDraw.ActiveDocument.ActiveLayOut.Entities.Count;
            // The progress maximum is the entity count, and Value is raised once per entity, so it
            // never exceeds Maximum.
            this.Progress.Value = 0;
            // Deleted entities and non-baselines still advance the bar. A break on the last entity
            // ends the loop when the bar is already full.
            this.Progress.Maximum = vCount;
            this.Progress.Visible = true;
            //循环查询每条线
            for (int i = 0; i < vDraw.ActiveDocument.ActiveLayOut.Entities.Count; i++)
            {
                //进度条赋值
                this.Progress.Value += 1;
                // The scan runs on the UI thread, so Update forces the bar to repaint while the
                // loop keeps the message loop busy.
                this.Progress.Update();
                // 等于基线的时候
                curEntities = vDraw.ActiveDocument.ActiveLayOut.Entities[i];
                // Deleted entities stay in the collection with a flag, so they are skipped here
                // and in GetPoints.
                if (curEntities.Deleted == true) { continue; }
                if (curEntities is BaseLine)
                {
                    // From here on the entity is used as a polyline through VertexList. Each
                    // consecutive vertex pair is one straight segment.
                    curBaseLine = (BaseLine)curEntities;
                    // The last entity has no later baselines to compare against, so it only needs
                    // its self-intersections. A two-vertex line cannot cross itself.
                    if (i == 0 || i != vDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1)
                    {
                        // Comparison starts at the next entity, which keeps each pair of baselines
                        // from being tested twice.
                        j = i + 1;
                        // Self-crossings are gathered once per baseline here, before its segments
                        // are compared with later baselines.
                        if (curBaseLine.VertexList.Count > 2) this.GetPoints(curBaseLine);
                        // Each segment of this baseline is tested against every segment of every
                        // later baseline. A baseline with N vertices gives N-1 segments.
                        for (int k = 0; k < curBaseLine.VertexList.Count - 1; k++)
                        {
                            curGPoint = curBaseLine.VertexList[k];
                            curGPoint2 = curBaseLine.VertexList[k + 1];
                            // The segment ends and j are passed on. GetPoints builds a temporary
                            // line from them and scans entities from j to the end.
                            this.GetPoints(curBaseLine, curGPoint, curGPoint2, j);
                            
                        }
                    }
                    else
                    {
                        // This branch runs only for the last entity when it is not also the first.
                        // Both paths break, and since it is the last entity the loop would have
                        // ended anyway.
                        if (curBaseLine.VertexList.Count == 2)
                        {
                            break;//两点的线无需判断
                        }
                        // Only self-crossings are gathered for the last baseline, because no later
                        // entity exists to compare against.
                        GetPoints(curBaseLine);
                        break;
                    }
                }
            }

            // The bar is hidden whether or not any point was found. Callers read
            // IntersecPointsCol.Count to know the result.
            this.Progress.Visible = false;
        }

        //移动点
        public void MovePoint(int curIndex)
        {
            //判断集合不能为空
            if (this.IntersecPointsCol == null)
                return;
            // An empty list means nothing was found or no scan has run yet. curIndex itself is not
            // checked, so the caller must pass an index from 0 to Count-1.
            if (this.IntersecPointsCol.Count == 0)
            {
                return;
            }
            // The list is an untyped ArrayList, so the item is cast back. Only gPoint values are
            // ever added to it.
            gPoint curPoint = (gPoint)this.IntersecPointsCol[curIndex];
            //绘制一个闪动的方块
            if (curRect == null)
            {
                // The square is created and added once, then reused. Later calls only move and
                // resize it until RemoveRect deletes it.
                curRect = new vdRect();
                //向当前图形中加入该图形
                this.vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(curRect);
                //注册该方块
                curRect.SetUnRegisterDocument(this.vDraw.ActiveDocument);
                //初始化对象
                curRect.InitializeProperties();
                //设置文档默认值
                curRect.setDocumentDefaults();

            }
            // The size is read on every call, so the square follows the zoom level at the moment
            // the point is shown.
            double tmpCurViewSize = vDraw.ActiveDocument.ViewSize;
            // The side is 1% of the current view size, so the square stays the same size on screen
            // at any zoom. For example, a view size of 2000 gives a side of 20. Offsetting the
            // insertion point by half the side centres the square on the point.
            double tmpsize = 1 * tmpCurViewSize / 100;
            //设置插入点
            curRect.InsertionPoint = (curPoint - new gPoint(tmpsize / 2, tmpsize / 2, 0));
            //设置宽度
            curRect.Width = tmpsize;
            //设置高度
            curRect.Height = tmpsize;
            //设置图元颜色
            curRect.PenColor = new vdColor(Color.SpringGreen);
            //更新对象
            curRect.Update();
            //设置视图中心点
            vDraw.ActiveDocument.ViewCenter = curPoint;
            // The view is centred on the point before the redraw, so the user sees the highlighted
            // point in the middle of the screen.
            vDraw.Redraw();
        }


        //移动后移除当前Rect
        public void RemoveRect()
        {
            // Calling this with no square shown does nothing and causes no redraw.
            if (curRect != null)
            {
                this.vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(curRect);
                // Clearing the field makes the next MovePoint create and add a new square instead
                // of moving one that is no longer in the layout.
                curRect = null;
                this.vDraw.Redraw();
            }
        }

        //与后续基线求交点
        private void GetPoints(BaseLine curBaseLine, gPoint curStartpoint, gPoint curEndPoint,int curIndex)
        {
            // The temporary line is used only for the intersection tests. It is never added to the
            // document.
            vdLine tmpline = new vdLine(curStartpoint, curEndPoint);
            // The loop starts at curIndex, which GetIntersectPointCol sets to the entity after the
            // current one. This keeps each pair of baselines to a single test.
            for (int j = curIndex; j < vDraw.ActiveDocument.ActiveLayOut.Entities.Count; j++)
            {
                // Holds the result for one pair of segments. It is null when they don't meet or
                // are at an angle that GetLineAcrossPoint does not test.
                gPoint tmpIntersectPoint;
                vdFigure curEntities = vDraw.ActiveDocument.ActiveLayOut.Entities[j];
                if (curEntities.Deleted == true) { continue; }
                if (curEntities is BaseLine)
                {
                    BaseLine vBaseLine = (BaseLine)curEntities;
                    for (int k = 0; k < vBaseLine.VertexList.Count - 1; k++)
                    {
                        gPoint vCurGPoint = vBaseLine.VertexList[k];
                        gPoint vCurGPoint2 = vBaseLine.VertexList[k + 1];
                        // Each segment of the later baseline becomes its own temporary line, so
                        // polylines are compared segment by segment.
                        vdLine tmpIndexLine = new vdLine(vCurGPoint, vCurGPoint2);
                        // A non-null result is the first point the library returned for this pair
                        // of segments.
                        tmpIntersectPoint = GetLineAcrossPoint(tmpline, tmpIndexLine);
                        //添加交点
                        if (tmpIntersectPoint!= null)
                        {
                            // The same joint is usually found from several pairs of segments, so
                            // only points not already in the list are added.
                            if (!CheckPointExit(tmpIntersectPoint))
                                IntersecPointsCol.Add(tmpIntersectPoint);//添加该交点
                        }
                    }
                }
            }
        }

        //处理单条多段基线自身
        private void GetPoints(BaseLine curBaseLine)
        {
            gPoint tmpstar, tmpend;
            int j;
            // Each segment i of the polyline is compared only with the segments after it. For four
            // vertices, segment 0 is tested against 1 and 2, and segment 1 against 2.
            for (int i = 0; i < curBaseLine.VertexList.Count - 1; i++)
            {
                // j = i + 1 includes the next segment, which shares a vertex with this one. That
                // shared corner can therefore be reported as a point.
                j = i + 1;
                tmpstar = curBaseLine.VertexList[i];
                tmpend = curBaseLine.VertexList[i + 1];
                vdLine curLine = new vdLine(tmpstar, tmpend);
                // The line built from segment i is compared with every later segment of the same
                // baseline.
                GetPointsSelf(curBaseLine,curLine, j);
            }
        }

        //获取本次集合比较
        private void GetPointsSelf(BaseLine curBaseLine, vdLine curLine, int curPointIndex)
        {
            
            // tmpstar and tmpend are the ends of the later segment, and tmpIntersectPoint is the
            // result for one pair.
            gPoint tmpstar, tmpend,tmpIntersectPoint;
            for (int i = curPointIndex; i < curBaseLine.VertexList.Count - 1; i++)
            {
                tmpstar = curBaseLine.VertexList[i];
                tmpend = curBaseLine.VertexList[i + 1];
                vdLine tmpline = new vdLine(tmpstar, tmpend);
                // The result is null unless the two segments are near perpendicular or near
                // parallel and actually meet.
                tmpIntersectPoint = GetLineAcrossPoint(curLine, tmpline);
                //添加交点
                if (tmpIntersectPoint != null)
                {
                    // This uses the same duplicate check as the check between different baselines,
                    // so a point found both ways is stored once.
                    if (!CheckPointExit(tmpIntersectPoint))
                        IntersecPointsCol.Add(tmpIntersectPoint);//添加该交点
                }
            }

        }


        /// <summary>
        /// 获取两直线的交点
        /// </summary>
        /// <param name="sLine"></param>
        /// <param name="eLine"></param>
        /// <returns></returns>
        private gPoint GetLineAcrossPoint(vdFigure sLine, vdFigure eLine)
        {
            // IntersectWith fills this list. Only its first entry is used.
            gPoints tmpIntersectPoints = new gPoints();
            gPoint intersectPoints = null;
            //判断两线垂直，求交点
            if (IsVertical((vdLine)sLine, (vdLine)eLine))
            {
                // VdIntOnBothOperands limits results to points on both segments, not on their
                // extensions, so segments that only meet when extended give no point.
                if (!sLine.IntersectWith(eLine, VdConstInters.VdIntOnBothOperands, tmpIntersectPoints))
                {
                    intersectPoints = null;
                }
                else
                    intersectPoints = tmpIntersectPoints[0];
            }
            //判断两线平行，求交点
            else if (IsParal((vdLine)sLine, (vdLine)eLine))
            {
                // Parallel segments only touch where they share an end or overlap. The first
                // reported point is used.
                if (!sLine.IntersectWith(eLine, VdConstInters.VdIntOnBothOperands, tmpIntersectPoints))
                {
                    intersectPoints = null;
                }
                else
                {
                    // Only one point is returned even when overlapping parallel segments give
                    // several.
                    intersectPoints = tmpIntersectPoints[0];
                }

            }
            else
            {
                
                // Pairs at an angle between the two tolerance bands are ignored.
                intersectPoints = null;
            }
            // Callers treat null as no intersection and add nothing.
            return intersectPoints;
        }

        /// <summary>
        /// 判断两条直线是否平行
        /// </summary>
        private Boolean IsParal(vdLine vdl, vdLine vdl2)
        {
            //第一条直线的角度
            double angle = vdl.StartPoint.GetAngle(vdl.EndPoint);
            //第二条直线的角度
            double angle2 = vdl2.StartPoint.GetAngle(vdl2.EndPoint);

            // The check covers both same and opposite drawing directions: a difference near 0 or
            // near π.
            return (Math.Abs(angle - angle2) < mErrorScope2) || (Math.Abs(Math.Abs(angle - angle2) - Math.PI) < mErrorScope2) ? true : false;
        }

        //判断两条线是否垂直
        private Boolean IsVertical(vdLine vdl, vdLine vdl2)
        {
            //第一条直线的角度
            double angle = vdl.StartPoint.GetAngle(vdl.EndPoint);
            //第二条直线的角度
            double angle2 = vdl2.StartPoint.GetAngle(vdl2.EndPoint);
            //两条直线角度的差
            return (Math.Abs(Math.Abs(angle - angle2) - Math.PI / 2) < mErrorScope) || (Math.Abs(Math.Abs(angle - angle2) - Math.PI / 2 * 3) < mErrorScope) ? true : false;
        }

        //校验交点是否存在
        private Boolean CheckPointExit(gPoint tmpPt)
        {
            // This is a linear scan, so the whole scan grows with the square of the point count.
            // Equality is gPoint's == operator, as used throughout this class.
            foreach (object o in this.IntersecPointsCol)
            {
                if ((gPoint)o == tmpPt)
                {
                    return true;
                }
            }
            return false;
        }

        //自动搜索符合绘制条件的点并且布置构件
        public void AutoDrawAccesory(bool chksysno,bool chkspec)
        {
            // The same guard as in MovePoint. No scan or an empty result leaves nothing to place.
            if (this.IntersecPointsCol==null)
                return;
            if (this.IntersecPointsCol.Count==0)
            {
                return;
            }
            // rcount only sizes the bar. The loop reads Count directly.
            int rcount = this.IntersecPointsCol.Count;
            // The bar counts points, not entities as in the scan.
            this.Progress.Value = 0;
            this.Progress.Maximum = rcount;
            this.Progress.Visible = true;
            gPoint tmp;
            for (int i=0;i<this.IntersecPointsCol.Count;i++)
            {
                // The bar is raised before each point is processed. It is not repainted here,
                // unlike in the scan.
                this.Progress.Value += 1;
                tmp = (gPoint)IntersecPointsCol[i];
                // Each point is processed on its own. A point that fails a filter or has no
                // template is skipped, and the loop goes on with the next point.
                DrawAccesory(tmp, chksysno,chkspec);
            }
            this.Progress.Visible = false;
            // A single redraw after all insertions shows every new fitting at once.
            vDraw.Redraw();
        }

        //手工布置构件
        public void AutoDrawAccesory(int curIndex,bool chksysno,bool chkspec)
        {
            //判断集合不能为空
            if (this.IntersecPointsCol == null)
                return;
            // The same guard as in MovePoint. The caller must still pass a valid index.
            if (this.IntersecPointsCol.Count == 0)
            {
                return;
            }
            // The point is read by index, so the index should come from the same scan that
            // MovePoint uses to highlight it.
            gPoint curPoint = (gPoint)this.IntersecPointsCol[curIndex];
            // The user filters are passed on unchanged. Unlike the overload for all points, this
            // path does not redraw the control here.
            DrawAccesory(curPoint, chksysno, chkspec);
        }

        /// <summary>
        /// Decides which fitting to place at curPoint and places it. Lines near the point are
        /// collected, filtered by elevation, system, spec family and the user filters, and then
        /// classified. Any failed filter places nothing.
        /// </summary>
        private void DrawAccesory(gPoint curPoint, bool chksysno, bool chkspec)
        {
            //判断当前节点是否符合布局条件
            /* 1 首先判断四邻域范围内是否存在线*/
            gPoints tmpspoints = new gPoints();
            // The named selection "Attribute" is shared, so it is emptied before each window pick.
            vdSelection vdMySelection1 = vDraw.ActiveDocument.Selections.Add("Attribute");
            int vsize = vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize;
            // The size is taken from the active layout. MovePoint reads the document's view size
            // for the highlight square instead.
            double tmpCurViewSize = vDraw.ActiveDocument.ActiveLayOut.ViewSize;
            // The pick window is a square of ±1% of the view size around the point. For example, a
            // view size of 5000 gives a 100×100 window. It takes the lines that cross it, as those
            // through the point are kept below.
            double tmpsize = 1 * tmpCurViewSize / 100;
            // The four corners go around the point: lower-left (x-s, y-s), upper-left (x-s, y+s),
            // upper-right (x+s, y+s), lower-right (x+s, y-s).
            tmpspoints.Add(curPoint - new gPoint(tmpsize, tmpsize, 0));
            tmpspoints.Add(curPoint - new gPoint(tmpsize, -tmpsize, 0));
            tmpspoints.Add(curPoint - new gPoint(-tmpsize, -tmpsize, 0));
            tmpspoints.Add(curPoint - new gPoint(-tmpsize, tmpsize, 0));

            vdMySelection1.RemoveAll();
            // Crossing mode also picks entities that only pass through the window. The next loop
            // keeps just the baselines that run through the point.
            vdMySelection1.Select(SelectingMode.Crossing, tmpspoints);
            // Only the selection uses the corner list after this, so the reference is dropped.
            tmpspoints = null;
            //筛选只留下线
            vdFigure tmpfigure;
            // The loop runs backwards because items are removed from the selection while
            // iterating.
            for (int i= vdMySelection1.Count-1;i>-1;i--)
            {
                // Items are read by index on each pass, because RemoveItem shifts later entries.
                tmpfigure = vdMySelection1[i];
                if ((tmpfigure is BaseLine) == false)
                {
                    // Anything but a baseline is dropped, including the highlight square if it
                    // lies in the window and any fittings already placed.
                    vdMySelection1.RemoveItem(tmpfigure);
                }
                else
                {
                    //是基线判断是否位于线段上
                    BaseLine tmpBaseLine = (BaseLine)tmpfigure;
                    // Every segment of the baseline is tested, and only an exact distance of 0
                    // keeps the line.
                    double dis = Enumerable.Range(0, tmpBaseLine.VertexList.Count - 1).Min(k => curPoint.DistanceFromLine(tmpBaseLine.VertexList[k], tmpBaseLine.VertexList[k + 1]));
                    if (dis == 0)
                    {
                          
                    }
                    else
                    {
                        // The baseline passes through the window but misses the point, so it
                        // cannot take part in this joint.
                        vdMySelection1.RemoveItem(tmpfigure);
                    }
                }
            }

            //筛选高度一致
            if (CheckLineHeight(vdMySelection1) == false)
            {
                // CheckLineHeight returns false for fewer than two lines, so a point with only one
                // line through it ends here.
                return;
            }
            //筛选管线编号一致
            if (CheckLineSysNo(vdMySelection1)==false)
            {
                // Lines that carry different SysID properties are not joined by a fitting.
                return;
            }

            //筛选管线规格一致
            if(CheckLineSpec(vdMySelection1)==false)
            {
                // Lines of different spec families, such as DN and De, are not joined.
                return;
            }
            // The system-number filter only narrows the selection. An empty result still reaches
            // the Count check below and places nothing.
            if (chksysno == true)
            {
                // The selection is filtered in place. Lines with another system number drop out of
                // the count that SelGJTypes uses to pick the fitting.
                CheckSysNoSelection(ref vdMySelection1);
            }

            if (chkspec == true)
            {
                // Lines of another spec family are removed, and the point is skipped unless some
                // line is at least the selected size.
                if (CheckSpecSelection(ref vdMySelection1) == false)//规格筛选
                    return;
            }

            string spectype ;
            // The count here is taken after all filters, and SelGJTypes reads the same count.
            int featurecount = vdMySelection1.Count;//特征线数量
            bool typehead;//异径标识
            string loopspec,loopmat;//取出节点规格与材质

            // This stays null unless CheckGJExist finds a match. Null sends the point to AddNewGj.
            GCLDataSet.UBaseDataRow ubaserow = null;
            // A selection emptied by the system-number filter skips all placement.
            if (vdMySelection1.Count != 0)
            {
                // Material and spec come from the lines' component rows. typehead is true when two
                // different specs meet at the point.
                typehead = GetComAttribute(vdMySelection1,out loopmat,out loopspec);//获取节点材质与规格属性
                if (typehead == true)//异径节点
                {
                    // This label becomes the type part of the lookup key, unless the fitting is a
                    // straight joint or the 90 code below.
                    spectype = "异径";
                }
                else
                {
                    spectype = "同径";
                }
                // The material read from the lines is replaced by the material chosen in the combo
                // box, so fittings always use the user's choice.
                loopmat = CombMatList.Text.ToString();

                // The fitting code depends on how many lines remain and how they meet the point.
                // An empty string means no fitting fits the geometry.
                string tmpgjtype = SelGJTypes(vdMySelection1, curPoint);//选择节点类型

                // An unrecognised arrangement places nothing and does not create a component.
                if (tmpgjtype == "")
                {
                    return;
                }
                // A straight joint gets a fitting only when the sizes differ, and it is looked up
                // with an empty type.
                if (tmpgjtype == "A01009009")//直线
                {
                    // Two same-size lines running straight need no fitting.
                    if (typehead == false)
                        return;
                    spectype = "";
                    // Straight joints are looked up with an empty type, so their key is material
                    // plus spec only.
                    ubaserow = CheckGJExist(tmpgjtype, loopmat, loopspec, spectype);
                }
                else
                {
                    // For the 90 code the type is always "90°", whatever the size mix. Other codes
                    // keep the size label.
                    if (tmpgjtype == "A01009007")//90
                        spectype = "90°";
                    // The lookup uses the code, material, spec and type built above. The first row
                    // that matches all four is reused.
                    ubaserow = CheckGJExist(tmpgjtype, loopmat, loopspec, spectype);
                }
                // When no existing component matches, one is created from the template. A missing
                // template leaves the point without a fitting.
                if (ubaserow == null)
                {
                    // AddNewGj receives the type before the material and the spec, which is its
                    // parameter order.
                    bool addflag = AddNewGj(tmpgjtype, spectype, loopmat, loopspec, curPoint);
                    if (addflag == false)
                        return;
                }
                else
                {
                    #region 布置图元
                    // An existing component row is reused. Only a new insertion is drawn, and no
                    // new data rows are added.
                    PointClass addpoint = manualDrawEntity.InsertPoint(curPoint, ubaserow);
                    #endregion
                }

            }
        }


        // 获取当前的属性
        private bool GetComAttribute(vdSelection curFigures, out string gjMat, out string gjSpec)
        {
            // Walks the lines once. minSpec ends as the largest spec seen and minMat as that
            // line's material. secSpec records another spec seen along the way.
            BaseLine curBaseLine;
            string currMat;
            string currSpec;
            // Example: DN80 then DN100. DN80 seeds minSpec. DN100 is longer, so it takes minSpec
            // and DN80 moves to secSpec. The result is "DN100/DN80" with typehead true.
            string minSpec = "";
            string minMat = "";
            string secSpec = "";
            currSpec = "";
            string tmpcurspec;
            bool typehead = false;//默认为同径
            for (int i = 0; i < curFigures.Count; i++)
            {
                // After the filters in DrawAccesory every item is a baseline, so the cast holds.
                curBaseLine = (BaseLine)curFigures[i];
                tmpcurspec = curBaseLine.TypeID;
                // 获取材质和类型
                GCLDataSet.UBaseDataRow tmpUBaseDataRow = CommonMethod.GetUBaseRow(tmpcurspec.ToString());
                currMat = compProperty.GetUCompMat(tmpUBaseDataRow,"ppMat");
                currSpec = compProperty.GetUCompSpec(tmpUBaseDataRow,"ppSpec");
                // The first line seeds the running maximum and its material.
                if (minSpec == "")
                {
                    minSpec = currSpec;
                    minMat = currMat;
                }
                else
                {
                    // A longer string ranks as larger, so "DN100" beats "DN80" even though "8"
                    // sorts after "1".
                    if (currSpec.Length > minSpec.Length)
                    {
                        secSpec = minSpec;
                        minSpec = currSpec;
                        minMat = currMat;
                    }
                    else if (currSpec.Length == minSpec.Length)
                    {
                        // Specs of the same length compare as strings, so DN80 outranks DN65. The
                        // old maximum becomes the second spec.
                        if (currSpec.CompareTo(minSpec) > 0)
                        {
                            secSpec = minSpec;
                            minSpec = currSpec;
                            minMat = currMat;
                        }
                        else
                        {
                            // An equal or smaller spec of the same length is kept only when no
                            // second spec exists yet. For two DN100 lines, secSpec becomes DN100
                            // and the result stays a single size.
                            if (secSpec == "")
                                secSpec = currSpec;
                        }
                    }
                    else
                    {
                        // A shorter spec always marks the point as mixed size, even if no second
                        // spec is recorded later.
                        secSpec = currSpec;
                        typehead = true;
                    }
                }
            }

            // The material is that of the line with the largest spec.
            gjMat = minMat;
            // Only two specs appear in the result. With three lines, secSpec holds whichever
            // smaller spec was recorded last.
            if (minSpec != secSpec && secSpec != "")
            {
                gjSpec = minSpec + "/" + secSpec;
                typehead = true;
            }
            else
            {
                gjSpec = minSpec;
            }
            return typehead;
        }

        //判断是何种构件类型
        private string SelGJTypes(vdSelection curFigures, gPoint curPoint)
        {
            // A count other than 1 to 4 leaves the empty string, which DrawAccesory treats as no
            // fitting.
            string minresGJTypes = "";
            switch (curFigures.Count)
            {
                // Four lines at one point get the same code that GetGJTypes2 gives for four
                // distant endpoints, with no geometry check.
                case 4:
                    minresGJTypes = "A01009010";
                    break;
                case 3:
                    //// 需要看他是在哪边条线上刷新 GJ类型
                    minresGJTypes = this.GetGJTypes1(curFigures, curPoint);
                    break;
                case 2:
                    // Two lines are classified from the segment of each line that passes through
                    // the point and the positions of its ends.
                    minresGJTypes = this.GetGJTypes2(curFigures, curPoint);
                    break;
                case 1:
                    //// 需要看他是在哪边条线上刷新 GJ类型
                    minresGJTypes = this.GetGJTypesSelf(curFigures, curPoint);
                    break;
            }
            return minresGJTypes;
        }

        /// <summary>
        /// Three lines: the result is the first code when the point sits on an interior vertex of
        /// any line, and the second code otherwise. The segment endpoints are read but not used in
        /// the decision.
        /// </summary>
        private string GetGJTypes1(vdSelection curFingures, gPoint curPoint)
        {
            // Each line's index comes from GetIndexBelongLine, which also reports whether the
            // point is an interior vertex of that line.
            string minresGJTypes = "";
            BaseLine curLine = (BaseLine)curFingures[0];
            BaseLine curLine1 = (BaseLine)curFingures[1];
            BaseLine curLine2 = (BaseLine)curFingures[2];
            gPoint tmpGPoint1, tmpGPoint2, tmpGPoint3, tmpGPoint4, tmpGPoint5, tmpGPoint6;
            int iIndexofbelongLine;
            bool mid1, mid2, mid3;//跟踪当前点是否为中点

            // 看起始点落在了哪边直线上 并且获取两端的坐标
            iIndexofbelongLine = this.GetIndexBelongLine(curLine, curPoint, out mid1);
            // When mid is set, GetIndexBelongLine has returned the index after the vertex, so
            // index-2 is the vertex before the point.
            if (mid1)
                tmpGPoint1 = curLine.VertexList[iIndexofbelongLine - 2];
            else
                tmpGPoint1 = curLine.VertexList[iIndexofbelongLine - 1];
            tmpGPoint2 = curLine.VertexList[iIndexofbelongLine];

            iIndexofbelongLine = this.GetIndexBelongLine(curLine1, curPoint, out mid2);
            if (mid2)
                tmpGPoint3 = curLine1.VertexList[iIndexofbelongLine - 2];
            else
                tmpGPoint3 = curLine1.VertexList[iIndexofbelongLine - 1];
            tmpGPoint4 = curLine1.VertexList[iIndexofbelongLine];

            iIndexofbelongLine = this.GetIndexBelongLine(curLine2, curPoint, out mid3);
            if (mid3)
                tmpGPoint5 = curLine2.VertexList[iIndexofbelongLine - 2];
            else
                tmpGPoint5 = curLine2.VertexList[iIndexofbelongLine - 1];
            tmpGPoint6 = curLine2.VertexList[iIndexofbelongLine];



            //返回构件结果
            if (mid1 || mid2 || mid3)
            {
                minresGJTypes = "A01009010";
            }
            else
            {
                minresGJTypes = "A01009008";
            }
            return minresGJTypes;
        }



        /// <summary>
        /// Two lines: decides between straight, elbow, tee and cross. When the point lies inside
        /// both segments, the result comes from how many segment endpoints lie more than
        /// mOverDistance away. For example, all four endpoints far away gives 4, which is a
        /// crossing.
        /// </summary>
        private string GetGJTypes2(vdSelection curFigures, gPoint curPoint)
        {
            BaseLine curLine, curLine2;
            gPoint tmpGPoint1, tmpGPoint2, tmpGPoint3, tmpGPoint4;
            int iIndexofbelongLine;
            bool mid1, mid2;//跟踪当前点是否为中点
            string minresGJTypes = "";

            //判断是平行还是垂直
            int minflag = 0;
            curLine = (BaseLine)curFigures[0];
            curLine2 = (BaseLine)curFigures[1];

            // 看起始点落在了哪边直线上 并且获取两端的坐标
            iIndexofbelongLine = this.GetIndexBelongLine(curLine, curPoint, out mid1);
            if (mid1)
                tmpGPoint1 = curLine.VertexList[iIndexofbelongLine - 2];
            else
                tmpGPoint1 = curLine.VertexList[iIndexofbelongLine - 1];
            tmpGPoint2 = curLine.VertexList[iIndexofbelongLine];

            iIndexofbelongLine = this.GetIndexBelongLine(curLine2, curPoint, out mid2);
            if (mid2)
                tmpGPoint3 = curLine2.VertexList[iIndexofbelongLine - 2];
            else
                tmpGPoint3 = curLine2.VertexList[iIndexofbelongLine - 1];
            tmpGPoint4 = curLine2.VertexList[iIndexofbelongLine];

            // Temporary lines over the two chosen segments, used only for the parallel test.
            vdLine vdl = new vdLine(tmpGPoint1, tmpGPoint2);
            vdLine vdl2 = new vdLine(tmpGPoint3, tmpGPoint4);
            //判断两根直线是否平行
            if (IsParal(vdl, vdl2) && curLine.VertexList.Count == 2 && curLine2.VertexList.Count == 2)
            {
                minresGJTypes = "A01009009";
            }
            else
            {
                // The point lies away from every endpoint of both segments, so it is counted as a
                // crossing of segment interiors.
                if (tmpGPoint1 != curPoint && tmpGPoint3 != curPoint && tmpGPoint2 != curPoint && tmpGPoint4 != curPoint)//当不在交点时
                {
                    // ValidDistance uses 2D distance. Example: far-endpoint distances of 60, 60,
                    // 30 and 70 give minflag 3 and the tee code. If all four exceed 50, the count
                    // is 4 and the crossing code.
                    if (ValidDistance(curPoint, tmpGPoint1)) minflag = minflag + 1;
                    if (ValidDistance(curPoint, tmpGPoint3)) minflag = minflag + 1;
                    if (ValidDistance(curPoint, tmpGPoint2)) minflag = minflag + 1;
                    if (ValidDistance(curPoint, tmpGPoint4)) minflag = minflag + 1;
                }
                else//当在节点上时
                {
                    //需要是交点才行
                    if ((tmpGPoint1 == tmpGPoint3 && tmpGPoint1 == curPoint) || (tmpGPoint2 == tmpGPoint4 && tmpGPoint2 == curPoint) || (tmpGPoint1 == tmpGPoint4 && tmpGPoint1 == curPoint) || (tmpGPoint3 == tmpGPoint2 && tmpGPoint3 == curPoint))
                    {
                        // Two lines that meet end to end and are near parallel keep minflag 0, so
                        // no fitting is placed.
                        if (IsParal(vdl, vdl2) == false)//当不平行时为90°弯头
                        {
                            minflag = 2;
                        }

                    }
                    else////三通
                    {
                        // One line ends at the point and the other passes through it, which gives
                        // a tee.
                        if (curPoint == tmpGPoint1 && tmpGPoint1 != tmpGPoint3 && tmpGPoint1 != tmpGPoint4 || curPoint == tmpGPoint2 && tmpGPoint2 != tmpGPoint4 && tmpGPoint2 != tmpGPoint3 || curPoint == tmpGPoint3 && tmpGPoint3 != tmpGPoint1 && tmpGPoint3 != tmpGPoint2 || curPoint == tmpGPoint4 && tmpGPoint4 != tmpGPoint2 && tmpGPoint4 != tmpGPoint1)
                        {
                            // If neither pattern holds, minflag stays 0 and the switch gives no
                            // fitting.
                            minflag = 3;
                        }
                        else
                            minflag = 0;
                    }
                }
                // Counts of 0 or 1 mean the crossing is too close to the segment ends, or the
                // lines only meet end to end in parallel, and give no fitting.
                switch (minflag)
                {
                    case 0:
                    case 1:
                        minresGJTypes = "";
                        break;
                    case 2:
                        minresGJTypes = "A01009007";
                        break;
                    case 3:
                        minresGJTypes = "A01009008";
                        break;
                    case 4:
                        minresGJTypes = "A01009010";
                        break;
                    default:
                        minresGJTypes = "";
                        break;
                }
            }
            return minresGJTypes;
        }

        /// <summary>
        /// One polyline meeting itself. Segments whose line passes exactly through the point are
        /// counted. An endpoint hit sets curstarflag, and an interior hit sets curendflag. An elbow
        /// also needs some consecutive pair of segments to be near perpendicular.
        /// </summary>
        private string GetGJTypesSelf(vdSelection curFigures, gPoint curPoint)
        {
            string minresGJTypes = "";
            BaseLine curLine;
            gPoint curGPoint, curGPoint2, curGPoint3;
            int minflag = 0;
            double mindistance, angle, angle2;
            bool curstarflag = false, curendflag = false, curdescflag = false;//判断方向
            // Only one line is present, so the point has to be where this polyline meets itself.
            curLine = (BaseLine)curFigures[0];
            for (int i = 0; i < curLine.VertexList.Count - 1; i++)
            {
                curGPoint = curLine.VertexList[i];
                curGPoint2 = curLine.VertexList[i + 1];
                //判断90°
                if (i != curLine.VertexList.Count - 2)
                {
                    curGPoint3 = curLine.VertexList[i + 2];
                    angle = curGPoint.GetAngle(curGPoint2);
                    // The first angle runs from vertex i toward vertex i+1, the second from vertex
                    // i+2 back toward vertex i+1.
                    angle2 = curGPoint3.GetAngle(curGPoint2);

                    // The same tolerance bands as IsVertical: within mErrorScope of π/2 or 3π/2.
                    if (Math.Abs(Math.Abs(angle - angle2) - Math.PI / 2) < mErrorScope || Math.Abs(Math.Abs(angle - angle2) - Math.PI / 2 * 3) < mErrorScope)
                        curdescflag = true;
                }
                //判断该点区域
                mindistance = curPoint.DistanceFromLine(curGPoint, curGPoint2);
                // Only an exact distance of 0 counts a segment. The point comes from the
                // intersection tests on these same vertices.
                if (mindistance == 0)
                {
                    minflag = minflag + 1;
                    // An interior vertex touches two segments, so a simple corner gives a count of
                    // 2 with only curstarflag set.
                    if (curPoint == curGPoint2 || curPoint == curGPoint)
                    {
                        // The point equals one of this segment's ends.
                        curstarflag = true;
                    }
                    else
                    {
                        // The point lies inside this segment, away from both of its ends.
                        curendflag = true;
                    }
                }
            }
            // Example: a polyline that crosses itself away from its vertices touches two segments
            // at interior points, so minflag is 2 with only curendflag set, which gives the
            // four-way code.
            switch (minflag)
            {
                // Two segments at a shared vertex give the elbow code only if a turn is near 90
                // degrees. Otherwise the result stays empty.
                case 2:
                    if (curstarflag == true && curendflag == false)
                    {
                        if (curdescflag == true) minresGJTypes = "A01009007";
                    }
                    else if (curstarflag == true && curendflag == true)

                        minresGJTypes = "A01009008";
                    else
                        minresGJTypes = "A01009010";
                    break;
                // Three touching segments give the tee code when every hit is at an end. Mixed end
                // and interior hits give the four-way code.
                case 3:
                    if (curstarflag == true && curendflag == false)
                        minresGJTypes = "A01009008";
                    else if (curstarflag == true && curendflag == true)
                        minresGJTypes = "A01009010";
                    else
                        minresGJTypes = "";
                    break;
                // Four touching segments always give the four-way code. Any other count returns
                // empty.
                case 4:
                    minresGJTypes = "A01009010";
                    break;
            }
            return minresGJTypes;

        }


        //检查构件是否已经存在
        private GCLDataSet.UBaseDataRow CheckGJExist(string sortcode, string gjmat, string gjspec,string gjtype)
        {
            // These hold the values read from the current row's properties. They are compared as
            // one concatenated string.
            string ppMat = "";
            string ppSpec = "";
            string ppType = "";

            // Example key: material "M", spec "DN100/DN80" and an empty type give "MDN100/DN80".
            string tmpgjflag = gjmat + gjspec + gjtype;
            string tmpscrflag ="";
            // The code is built into a DataTable filter expression. All codes passed in this class
            // are fixed literals without quotes.
            GCLDataSet.UBaseDataRow[] ubaserowcol = (GCLDataSet.UBaseDataRow[])this.userData.UBaseData.Select("Code='" + sortcode.ToString() + "'");
            foreach (GCLDataSet.UBaseDataRow tmpurow in ubaserowcol)
            {
                // Property rows reached through the data set relation from this component row.
                // Only the ppMat, ppSpec and ppType names matter here.
                GCLDataSet.UCompPropertyRow[] ucomprows = tmpurow.GetUCompPropertyRows();
                foreach (GCLDataSet.UCompPropertyRow tmpucomprow in ucomprows)
                {
                    switch (tmpucomprow.Name)
                    {
                        case "ppMat":
                            ppMat = tmpucomprow.Value.ToString();
                            break;
                        case "ppSpec":
                            ppSpec = tmpucomprow.Value.ToString();
                            break;
                        case "ppType":
                            ppType = tmpucomprow.Value.ToString();
                            break;
                    }

                }
                // A property missing on this row keeps its value from the previous row, since the
                // three variables are not reset per row.
                tmpscrflag = ppMat + ppSpec + ppType;
                // The first row whose key matches is returned. Later rows with the same key are
                // never reached.
                if (tmpscrflag == tmpgjflag)
                    return tmpurow;
            }

            // Null makes DrawAccesory create a new component through AddNewGj.
            return null;
        }

        //创建新的构件类型
        private GCLDataSet.UBaseDataRow CreatNewComponent(GCLDataSet.CompTemplateRow modalRow, string gjmat, string gjspec,string gjtype)
        {
            // 获取数据集
            GCLDataSet conpgcds = modalRow.Table.DataSet as GCLDataSet;
            // 新建一行构件
            GCLDataSet.UBaseDataRow conpgcds_CompRow = conpgcds.UBaseData.NewUBaseDataRow();
            // The row is added before the child rows below read its ID for their CompID.
            conpgcds.UBaseData.Rows.Add(conpgcds_CompRow);
            conpgcds_CompRow.Type = 1;
            // RefID ties the new component to the template it came from.
            conpgcds_CompRow.RefID = modalRow.ID;
            //设置名称不能一样
            string tmpname = CreateNotRepeatName(modalRow.Name);
            conpgcds_CompRow.Name = tmpname;
            // Copying the code lets a later CheckGJExist with the same code find this row and
            // reuse it.
            conpgcds_CompRow.Code = modalRow.Code;
            // 获取模式的所有属性
            GCLDataSet.CompPropertyRow[] mrps = modalRow.GetCompPropertyRows();
            // One property row is created for each template property, carrying the template
            // property's name.
            foreach (GCLDataSet.CompPropertyRow mrp in mrps)
            {
                GCLDataSet.UCompPropertyRow tmpucomrow = conpgcds.UCompProperty.NewUCompPropertyRow();
                // The row is added before its fields are set, matching the parent row above.
                conpgcds.UCompProperty.Rows.Add(tmpucomrow);
                tmpucomrow.CompID = conpgcds_CompRow.ID;
                tmpucomrow.Name = mrp.Name;
                // ppName gets the unique name and ppColor a value derived from the code. ppMat,
                // ppSpec and ppType get the arguments, and other properties get the template
                // default or "" when there is none.
                if (tmpucomrow.Name != "ppName" && tmpucomrow.Name != "ppColor")
                {
                    // 赋予新构件的默认属性值
                    if (tmpucomrow.Name == "ppMat")
                        tmpucomrow.Value = gjmat;
                    else if (tmpucomrow.Name == "ppSpec")
                        tmpucomrow.Value = gjspec;
                    else if (tmpucomrow.Name == "ppType")
                        tmpucomrow.Value = gjtype;
                    else
                        tmpucomrow.Value = mrp.IsDefaultValueNull() ? "" : mrp.DefaultValue;
                }
                else if (tmpucomrow.Name == "ppColor")
                {
                    // The colour is derived from the new row's code, which was copied from the
                    // template.
                    tmpucomrow.Value = GetCompDefaultColor(conpgcds_CompRow.Code);
                }
                else
                {
                    tmpucomrow.Value = tmpname;
                }


                // ModalID links each property back to the template property it came from.
                tmpucomrow.ModalID = mrp.ID;
            }
            // 获取模式的所有表达式 
            // 同时新建新构件的表达式对象，并且赋默认值
            GCLDataSet.CompExpressionRow[] expRows = modalRow.GetCompExpressionRows();
            // Each template expression is copied to the new component with the same name, text,
            // unit and variables.
            foreach (GCLDataSet.CompExpressionRow expRow in expRows)
            {
                GCLDataSet.UCompExpressionRow uce = conpgcds.UCompExpression.NewUCompExpressionRow();
                conpgcds.UCompExpression.Rows.Add(uce);
                uce.CompID = conpgcds_CompRow.ID;
                uce.Name = expRow.Name;
                uce.Expression = expRow.Expression;
                uce.Unit = expRow.Unit;
                uce.ExpressionVar = expRow.ExpressionVar;
                uce.ModalID = expRow.ID;
                // Every copied expression starts selected.
                uce.Selected = true;
            }
            return conpgcds_CompRow;
        }

        //创建的构件名称不能重复
        public string CreateNotRepeatName(string bName)
        {
            // The first candidate is the base name itself. Suffixes are added only on a clash.
            string oldname = bName;
            int index = 0;
            // Single quotes are doubled to fit the filter expression syntax, and a null name is
            // searched as "".
            DataRow[] tmpdr = this.userData.UCompProperty.Select("Name='ppName' and Value='" + (oldname ?? "").Replace("'", "''") + "'");
            // Example: if "X" and "X-1" are both used as ppName, the loop tries "X-1" and then
            // "X-2" and returns "X-2".
            while (tmpdr.Length!=0)
            {
                index++;
                oldname = bName + "-" + index.ToString();
                tmpdr = this.userData.UCompProperty.Select("Name='ppName' and Value='" + oldname.Replace("'", "''") + "'");
            }
            return oldname;
        }


        //获取构件默认颜色
        private string GetCompDefaultColor(string ppCode)
        {
            // Uses the fourth character from the end of the code, so the code needs at least 4
            // characters. For example, "A01009010" has '9' there, which gives "33023".
            switch(ppCode[ppCode.Length-4])
            {
                // Digits that differ by five share a value. Any other character, letters included,
                // gives the default.
                case '1':
                case '6':
                    return "65408";
                case '2':
                case '7':
                    return "16776960";
                
                case '3':
                case '8':
                    return "16711935";
                case '4':
                case '9':
                    return "33023";
                default:
                    return "255";
            }
        }

        /// <summary>
        /// Creates a component from the first template with the given code and places it. It
        /// returns false only when no template exists. Note that gjtype and gjmat are passed on in
        /// argument order to CreatNewComponent's gjmat and gjspec slots as given by the caller.
        /// </summary>
        private bool AddNewGj(string sortcode, string gjtype, string gjmat, string gjspec, gPoint curPoint)
        {
            GCLDataSet.CompTemplateRow tmpbaserow = null;
            //通过Code键检索记录

            GCLDataSet.CompTemplateRow[] tmpbasecol;
            // The code becomes a DataTable filter. Templates are matched by code only.
            tmpbasecol = (GCLDataSet.CompTemplateRow[])this.userData.CompTemplate.Select("Code='" + sortcode.ToString() + "'");
            // No template for this code: the caller returns and the point gets no fitting.
            if (tmpbasecol.Length == 0)
                return false;
            // If several templates share the code, the first one returned by Select is used.
            tmpbaserow = tmpbasecol[0];
            if (tmpbaserow == null)
                return false;
            // The arguments go to gjmat, gjspec and gjtype in the order given here, which decides
            // which value lands in each property.
            GCLDataSet.UBaseDataRow addrow = this.CreatNewComponent(tmpbaserow,gjmat,gjspec,gjtype);
            // The new component is placed at the point right away. A second point with the same
            // key will then reuse it through CheckGJExist.
            if (addrow != null)
                this.manualDrawEntity.InsertPoint(curPoint, addrow);
            // True means a template was found and a component created. It does not report the
            // outcome of the insertion.
            return true;
        }


        //获取当前点落在哪条直线
        /// <summary>
        /// 获取当前点所在的直线索引
        /// </summary>
        /// <param name="curLine"></param>
        /// <param name="curPoint"></param>
        /// <returns></returns>
        private int GetIndexBelongLine(BaseLine curLine, gPoint curPoint, out bool midFlag)
        {
            midFlag = false;
            // When no segment has distance 0, index 1 is returned and the first segment is used.
            int minresIndex = 1;
            gPoint tmpGPoint1, tmpGPoint2;
            double minDistance;
            //进入循环取直线
            for (int i = 0; i < curLine.VertexList.Count - 1; i++)
            {
                tmpGPoint1 = curLine.VertexList[i];
                tmpGPoint2 = curLine.VertexList[i + 1];
                //求点到直线的距离
                minDistance = curPoint.DistanceFromLine(tmpGPoint1, tmpGPoint2);
                if (minDistance == 0)
                {
                    // Example: vertices v0, v1, v2 with the point at v1. Segment 0 matches with
                    // its end at v1, i = 0 < 1 and Count = 3 > 2, so the index is 2 and mid is
                    // true. The caller then uses v0 and v2.
                    if (tmpGPoint2 == curPoint && i < curLine.VertexList.Count - 2 && curLine.VertexList.Count > 2)
                    {
                        minresIndex = i + 2;//设置索引
                        midFlag = true;
                        break;
                    }

                    // Otherwise the index is the end vertex of the segment that contains the
                    // point, and the caller uses index-1 and index.
                    minresIndex = i + 1;//设置索引
                    midFlag = false;
                    break;
                }

            }


            return minresIndex;
        }

        //测试用户选择
        public void TestUserSel()
        {
            // A diagnostic that reads ActionLayout rather than ActiveLayOut and reports its
            // findings with message boxes.
            vdFigure tmpfigure;
            BaseLine curbae = null, curbae2 = null;
            gPoints curGPoints = new gPoints();
            vdFigure cursecedFigure = null, cursecedFigure2 = null;
            // The baseline at index 0 becomes the first line. Each later baseline overwrites the
            // second, so the last one wins.
            for (int i = 0; i < vDraw.ActiveDocument.ActionLayout.Entities.Count; ++i)
            {
                tmpfigure  = vDraw.ActiveDocument.ActionLayout.Entities[i];
                if (tmpfigure is BaseLine)
                {
                    if (i == 0)
                    {
                        curbae = (BaseLine)tmpfigure;
                        cursecedFigure = tmpfigure;
                    }
                    else
                    {
                        curbae2 = (BaseLine)tmpfigure;
                        cursecedFigure2 = tmpfigure;
                    }
                }
            }
            //获取交点
            gPoint mpoint;
            // Intersections are computed in both directions to compare the results.
            if (cursecedFigure.IntersectWith(cursecedFigure2, VdConstInters.VdIntOnBothOperands, curGPoints) == false)
                mpoint = null;
            else
                mpoint = curGPoints[0];
            //再获取另一个看看
            gPoints curGPoints2 = new gPoints();
            gPoint mpoint2;
             if (cursecedFigure2.IntersectWith(cursecedFigure, VdConstInters.VdIntOnBothOperands, curGPoints2) == false)
                mpoint2 = null;
             else
                mpoint2 = curGPoints2[0];
            // Both directions are compared with gPoint's == operator, and the message shows
            // whether they agree.
            if (mpoint == mpoint2)
                MessageBox.Show("交点相同");
            else
                MessageBox.Show("交点不同");
            //获取两根线的两端点
            gPoint curstartpoint = curbae.VertexList[0];
            gPoint curendpoint = curbae.VertexList[1];
            gPoint curstartpoint2 = curbae2.VertexList[0];
            gPoint curendpoint2 = curbae2.VertexList[1];
            //测试哪个端点
            if (mpoint == curstartpoint || mpoint == curendpoint)
                MessageBox.Show("line");
            else if (mpoint == curstartpoint2 || mpoint == curendpoint2)
                MessageBox.Show("line2");
            // The second result is checked against the second line first, so the messages show
            // which endpoint each direction landed on.
            if (mpoint2 == curstartpoint2 || mpoint2 == curendpoint2)
                MessageBox.Show("line2");
            else if (mpoint2 == curstartpoint || mpoint2 == curendpoint)
                MessageBox.Show("line1");
            double angle = curstartpoint.GetAngle(curendpoint);
            double angle2 = curstartpoint2.GetAngle(curendpoint2);
        }

        //初始化材质列表
        public void InitMatList()
        {
            // Clearing first keeps a repeated call from listing the materials twice.
            CombMatList.Items.Clear();
            // The material choices come from the drop-list of the ppMat property of the template
            // with this code. Every fitting then uses the selected material.
            InitValues("A01009010", "ppMat", CombMatList);
            // The first entry is selected when one exists. Otherwise the text stays empty and the
            // fittings get an empty material.
            if (CombMatList.Items.Count > 0)
                CombMatList.SelectedIndex = 0;
        }

        //按构件编码取属性下拉值填入下拉框
        private void InitValues(string code, string valueName, ComboBox comb)
        {
            // Any exception ends the fill silently, so the combo box may be left with only part of
            // the list.
            try
            {
                int tmpcompid;
                GCLDataSet.CompPropertyRow tmppropertyrow;
                // The first template with this code supplies the property list.
                GCLDataSet.CompTemplateRow[] tmptemplatecol = (GCLDataSet.CompTemplateRow[])this.userData.CompTemplate.Select("Code='" + code.ToString() + "'");
                if (tmptemplatecol.Length == 0)
                    return;
                // Template properties are linked by CompID, so the template's ID selects its
                // properties.
                tmpcompid = tmptemplatecol[0].ID;
                // Only the first property with the given name is used.
                GCLDataSet.CompPropertyRow[] tmppropertycol = (GCLDataSet.CompPropertyRow[])this.userData.CompProperty.Select("CompID='" + tmpcompid.ToString() + "' and Name='" + valueName + "'");
                if (tmppropertycol.Length == 0)
                    return;
                tmppropertyrow = tmppropertycol[0];
                // The drop-list rows of that property are the choices. Their Name values are added
                // in the order returned.
                GCLDataSet.CompPropertyDropListContentRow[] tmpcontentrows = tmppropertyrow.GetCompPropertyDropListContentRows();
                foreach (GCLDataSet.CompPropertyDropListContentRow tmpcontentrow in tmpcontentrows)
                {
                    // Items are appended without clearing, so callers clear the combo box first
                    // when needed.
                    comb.Items.Add(tmpcontentrow.Name.ToString());
                }
            }
            catch
            {
            }
        }

        //初始化规格
        public void InitSpec()
        {
            InitGJSpec();
        }

        //初始化管线规格列表
        private void InitGJSpec()
        {
            // Specs from these three templates are merged into one list, which may contain
            // duplicates.
            string[] tmpcodes = new string[] { "A01004005", "A01004011", "A01004003" };
            string tmpcode;
            // Cleared once before the three templates add to it, so the list holds the specs of
            // all three together.
            CombSpec.Items.Clear();
            try
            {
                for (int i = 0; i < tmpcodes.Length; i++)
                {
                    tmpcode = tmpcodes[i].ToString();
                    InitValues(tmpcode, "ppSpec", CombSpec);
                }
            }
            catch
            {
            }
            // The first spec is selected when one exists, and CheckSpecSelection reads it as the
            // default minimum.
            if (CombSpec.Items.Count > 0)
                CombSpec.SelectedIndex = 0;
        }

        //获取图中已绘制管线的规格
        public void GetDrawSpec()
        {
            // The list is rebuilt from scratch on each call.
            CombDrawSpec.Items.Clear();
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            string tmptypeid, tmpcode, tmpspec;
            for (int i = 0; i < vDraw.ActiveDocument.ActiveLayOut.Entities.Count; i++)
            {
                tmpfigure = vDraw.ActiveDocument.ActiveLayOut.Entities[i];
                // Each entity has its own try, so a baseline whose component row cannot be read is
                // skipped and the rest are still collected.
                try
                {
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        tmptypeid = tmpBaseLine.TypeID;
                        GCLDataSet.UBaseDataRow tmpUBaseDataRow = CommonMethod.GetUBaseRow(tmptypeid.ToString());
                        tmpcode = tmpUBaseDataRow.Code;
                        // Only lines whose component code starts with this prefix count as pipes
                        // here. The three spec templates in InitGJSpec share the prefix.
                        if (tmpcode.StartsWith("A01004"))
                        {
                            tmpspec = compProperty.GetUCompSpec(tmpUBaseDataRow, "ppSpec");
                            // Duplicates are skipped, so each drawn spec appears once.
                            if (CombDrawSpec.Items.IndexOf(tmpspec) < 0)
                                CombDrawSpec.Items.Add(tmpspec);
                        }
                    }
                }
                catch
                {
                }
            }
            // Sorted orders the items as text, so DN100 comes before DN80.
            CombDrawSpec.Sorted = true;
        }

        //只保留图中已绘制的规格
        public void FiterSpec()
        {
            string tmpspec;
            // The loop runs backwards because items are removed. Remove(string) drops the first
            // equal entry, so duplicates are removed one per pass.
            for (int i = CombSpec.Items.Count - 1; i >= 0; i--)
            {
                // Read by index before any removal at this position, so the backward loop still
                // visits each original item once.
                tmpspec = CombSpec.Items[i].ToString();
                if (CombDrawSpec.Items.IndexOf(tmpspec) < 0)
                {
                    // A spec not found among the drawn lines is removed, which keeps the spec
                    // choice to sizes already in the drawing.
                    CombSpec.Items.Remove(tmpspec);
                }
            }
            // After filtering, the first remaining spec is selected. An empty list leaves the
            // earlier text in place.
            if (CombSpec.Items.Count > 0)
                CombSpec.SelectedIndex = 0;
        }

        //按管线编号筛选
        private void CheckSysNoSelection(ref vdSelection tmpselection)
        {
            // The system number is read from the text box Tag, not its Text. A null Tag matches
            // only lines whose SysNo is null.
            string tmpsysno = (string)TxtSysNo.Tag;
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            string tmplinesysno;
            // The loop runs backwards because RemoveItem shifts later entries.
            for (int i = tmpselection.Count - 1; i >= 0; i--)
            {
                // A failure on one item leaves that item in the selection and moves on.
                try
                {
                    tmpfigure = tmpselection[i];
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        tmplinesysno = tmpBaseLine.SysNo;
                        // This compares strings, so a line is kept only when its SysNo equals the
                        // tag exactly, including case.
                        if (tmplinesysno != tmpsysno)
                            tmpselection.RemoveItem(tmpfigure);
                    }
                }
                catch
                {
                }
            }
        }

        //按规格筛选，存在不小于所选规格的管线时返回真
        private bool CheckSpecSelection(ref vdSelection tmpselection)
        {
            // The selected spec is both the family reference and the minimum size.
            string tmpselspec = CombSpec.Text.ToString();
            // Its family decides which lines may stay: lines of another family are removed below.
            int tmpseltype = GetSpecStype(tmpselspec);
            int validcount = 0;
            bool result = false;
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            string tmptypeid, tmpspec;
            // Backwards, because lines of another family are removed during the loop.
            for (int i = tmpselection.Count - 1; i >= 0; i--)
            {
                try
                {
                    tmpfigure = tmpselection[i];
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        tmptypeid = tmpBaseLine.TypeID;
                        GCLDataSet.UBaseDataRow tmpUBaseDataRow = CommonMethod.GetUBaseRow(tmptypeid.ToString());
                        tmpspec = compProperty.GetUCompSpec(tmpUBaseDataRow, "ppSpec");
                        int tmptype = GetSpecStype(tmpspec);
                        if (tmptype != tmpseltype)
                        {
                            tmpselection.RemoveItem(tmpfigure);
                            continue;
                        }
                        // Lines smaller than the selected size stay in the selection but do not
                        // count. Example: the selection is DN50 and a line is DN80, so 80 >= 50
                        // and the count rises.
                        if (InvideSpec(tmpselspec, tmpspec, tmpseltype))
                            validcount++;
                    }
                }
                catch
                {
                }
            }
            // Only one line at or above the selected size is needed to keep the point.
            if (validcount > 0)
                result = true;
            else
                result = false;
            return result;
        }

        //获取规格的类别
        private int GetSpecStype(string tmpspec)
        {
            // Prefixes are matched case-sensitively. Anything else, including an empty string, is
            // family 4.
            if (tmpspec.StartsWith("DN"))
            {
                return 1;
            }
            else if (tmpspec.StartsWith("De"))
            {
                return 2;
            }
            else if (tmpspec.StartsWith("φ"))
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        //判断目标规格是否不小于源规格
        private bool InvideSpec(string sourspec, string destspec, int spectype)
        {
            bool result = false;
            try
            {
                // Family 4 always gives false, so when the selected spec has no known prefix,
                // CheckSpecSelection rejects every point.
                switch (spectype)
                {
                    case 1:
                        sourspec = sourspec.Replace("DN", "");
                        sourspec = sourspec.Trim();
                        destspec = destspec.Replace("DN", "");
                        destspec = destspec.Trim();
                        // After the prefix is stripped and trimmed, both sides must parse as
                        // numbers. A joined spec such as "DN100/DN80" throws and ends in false
                        // through the catch.
                        if (double.Parse(destspec) >= double.Parse(sourspec))
                            result = true;
                        else
                            result = false;
                        break;
                    case 2:
                        sourspec = sourspec.Replace("De", "");
                        sourspec = sourspec.Trim();
                        destspec = destspec.Replace("De", "");
                        destspec = destspec.Trim();
                        // The same comparison for the De family. Example: De63 against a selected
                        // De50 gives true.
                        if (double.Parse(destspec) >= double.Parse(sourspec))
                            result = true;
                        else
                            result = false;
                        break;
                    case 3:
                        sourspec = sourspec.Replace("φ", "");
                        sourspec = sourspec.Trim();
                        destspec = destspec.Replace("φ", "");
                        destspec = destspec.Trim();
                        // The same comparison for the φ family.
                        if (double.Parse(destspec) >= double.Parse(sourspec))
                            result = true;
                        else
                            result = false;
                        break;
                    default:
                        result = false;
                        break;
                }
            }
            catch
            {
            }
            return result;
        }

        //检查所选线段标高是否一致
        private bool CheckLineHeight(vdSelection tmpselection)
        {
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            // Only the z of each line's first vertex is compared, so the lines count as level by
            // where they start.
            double firstheight = 0;
            double curheight = 0;
            bool result = true;
            // Fewer than two lines returns false, and the caller then places nothing at the point.
            if (tmpselection.Count < 2)
            {
                return false;
            }
            for (int i = 0; i < tmpselection.Count; i++)
            {
                try
                {
                    tmpfigure = tmpselection[i];
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        if (i == 0)
                        {
                            // Rounding to two decimals makes 3.004 and 3.001 both 3.00, so tiny
                            // differences do not block the fitting.
                            firstheight = tmpBaseLine.VertexList[0].z;
                            firstheight = Math.Round(firstheight, 2);
                        }
                        else
                        {
                            curheight = tmpBaseLine.VertexList[0].z;
                            curheight = Math.Round(curheight, 2);
                        }
                        if (i > 0)
                        {
                            // Every later line is compared with the first one. The first mismatch
                            // ends the check with false.
                            if (curheight != firstheight)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        //检查所选线段管线编号是否一致
        private bool CheckLineSysNo(vdSelection tmpselection)
        {
            string firstsysno = "";
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            string cursysno = "";
            bool result = true;
            // The same rule as the height check: fewer than two lines returns false.
            if (tmpselection.Count < 2)
            {
                return false;
            }
            for (int i = 0; i < tmpselection.Count; i++)
            {
                try
                {
                    tmpfigure = tmpselection[i];
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        // This check reads the SysID extended property. CheckSysNoSelection reads
                        // the SysNo member.
                        vdXProperty tmpproperty = tmpBaseLine.XProperties.FindName("SysID");
                        if (tmpproperty != null)
                        {
                            if (i == 0)
                                firstsysno = tmpproperty.PropValue.ToString();
                            else
                                cursysno = tmpproperty.PropValue.ToString();
                        }
                        else
                        {
                            // A missing property counts as "", so two lines that both lack it
                            // still match.
                            if (i == 0)
                                firstsysno = "";
                            else
                                cursysno = "";
                        }
                        if (i > 0)
                        {
                            // Each line is compared with the first line's value, so all lines must
                            // share it.
                            if (cursysno != firstsysno)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        //检查所选线段规格类别是否一致
        private bool CheckLineSpec(vdSelection tmpselection)
        {
            // Both families start at 1. The first line's family replaces firsttype, and each later
            // line's family is compared with it.
            int firsttype = 1;
            int curtype = 1;
            bool result = true;
            if (tmpselection.Count < 2)
            {
                return false;
            }
            vdFigure tmpfigure;
            BaseLine tmpBaseLine;
            string tmptypeid, tmpspec;
            for (int i = 0; i < tmpselection.Count; i++)
            {
                try
                {
                    tmpfigure = tmpselection[i];
                    if (tmpfigure is BaseLine)
                    {
                        tmpBaseLine = (BaseLine)tmpfigure;
                        tmptypeid = tmpBaseLine.TypeID;
                        GCLDataSet.UBaseDataRow tmpUBaseDataRow = CommonMethod.GetUBaseRow(tmptypeid.ToString());
                        // The spec text is read from the line's component row and reduced to a
                        // family by prefix.
                        tmpspec = compProperty.GetUCompSpec(tmpUBaseDataRow, "ppSpec");
                        if (i == 0)
                        {
                            firsttype = GetSpecStype(tmpspec);
                        }
                        else
                        {
                            curtype = GetSpecStype(tmpspec);
                        }
                        if (i > 0)
                        {
                            // Any line from another family ends the check with false, and
                            // DrawAccesory then places nothing.
                            if (curtype != firsttype)
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            return result;
        }

        //判断两点距离是否超过生成节点的距离
        private bool ValidDistance(gPoint sp, gPoint ep)
        {
            // Distance2D ignores z. Example: from (0,0) to (30,40) the distance is exactly 50,
            // which is not above mOverDistance, so the result is false.
            double dis = sp.Distance2D(ep);
            if (dis > mOverDistance)
                return true;
            else
                return false;
        }
    }
}
