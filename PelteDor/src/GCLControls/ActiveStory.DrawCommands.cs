/*
 * Drives the drawing toolbar and the commands of the drawing control, and finishes each figure the
 * user draws. The current component type m_curCompType is shared state: -1 means none, 1 means
 * point and 2 means line. It decides which draw buttons show and which draw request
 * SetDefaultDrawOperate makes. Each draw or edit request posts a window message with a
 * command-specific constant to this control's own handle, so a message handler runs the command,
 * not the caller. When the canvas reports a new figure, VdrawAfterAddItem tags it with the current
 * component's data and the group number. It may also split off a vertical pipe and, on a bridge
 * layer, build bridge geometry. Several steps depend on CurBaseRow, CurGroupRow and
 * CurOperateIsGroup being set beforehand.
 */
namespace GCLControls
{
    using System.Windows.Forms;
    using MiviTro.Professional.Control;
    using MiviTro.Professional.vdPrimaries;
    using CGCLDataService;
    using System.Data;
    using System;
    using PelteDor.Story;
    using PelteDor.Recognise;
    using WelmeDex;
    using System.Collections.Generic;
    using MiviTro.Geometry;
    using MiviTro.Professional.vdObjects;
    using MiviTro.Professional.vdFigures;
    using DevComponents.DotNetBar;

    public partial class ActiveStory : UserControl
    {
        #region 辅助函数

        /// <summary>
        /// 设置构建工具栏按钮可见
        /// </summary>
        private void SetDrawButtonVisible()
        {
            // Other type values, such as 0, match no case, so every button keeps its previous
            // visibility.
            switch (m_curCompType)
            {
                case -1:            //构建空
                    btn_Point.Visible = false;
                    btn_Line.Visible = false;
                    btn_PLine.Visible = false;
                    btn_Arc.Visible = false;
                    btn_PointAddLine.Visible = false;
                    btn_P2Line.Visible = false;
                    btn_VerticalLine.Visible = false;
                    btn_穿桥架.Visible = false;
                    break;
                case 1:             //构建点
                    btn_Point.Visible = true;
                    btn_Line.Visible = false;
                    btn_PLine.Visible = false;
                    btn_Arc.Visible = false;
                    btn_PointAddLine.Visible = false;
                    btn_P2Line.Visible = false;
                    btn_VerticalLine.Visible = false;
                    btn_穿桥架.Visible = false;
                    break;
                case 2:             //构建线
                    btn_Point.Visible = false;
                    btn_Line.Visible = true;
                    btn_PLine.Visible = true;
                    btn_Arc.Visible = true;
                    btn_PointAddLine.Visible = true;
                    btn_P2Line.Visible = true;
                    btn_VerticalLine.Visible = true;
                    // The cross-bridge button appears only for line components, and only when the
                    // current major or the current group's major is 桥架.
                    if (this.CurMajor == enumMajor.桥架 || this.CurGroupMajor == enumMajor.桥架)
                        btn_穿桥架.Visible = true;
                    else
                        btn_穿桥架.Visible = false;
                    break;
                default:
                    break;
            }
            // RecalcLayout makes the bar re-arrange itself after buttons are shown or hidden;
            // without it, gaps or overlaps can remain.
            this.bar1.RecalcLayout();
        }
        /// <summary>
        /// 选中命令激活
        /// </summary>
        /// <param name="tag"></param>
        private void SetDrawButtonChecked(string tag)
        {
            // Every item on bar1 must be a ButtonItem with a non-null Tag, because each item is
            // cast and its Tag read. Afterwards only the buttons whose Tag equals tag are checked.
            foreach (ButtonItem b in this.bar1.Items)
            {
                // The quantity-display button is skipped, so its checked state stays independent
                // of which draw command is active.
                if (b.Tag.ToString() == "显示工程量")
                    continue;
                else if (b.Tag.ToString() == tag)
                    b.Checked = true;
                else
                    b.Checked = false;
            }
            this.bar1.RecalcLayout();
        }
        /// <summary>
        /// 激活构建工具栏按钮是否可用
        /// </summary>
        private void SetButtonEnable()
        {
            switch (this.m_curCompType)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }
        }
        /// <summary>
        /// 设置当前操作模式
        /// </summary>
        /// <returns>是否继续执行</returns>
        private bool SetDefaultDrawOperate()
        {
            // With no base row nothing can be drawn, so any running command is cancelled and false
            // tells the caller to stop.
            if (this.m_baseRow == null)      //如果构建不存在，就空指令
            {
                DrawCancel();
                return false;
            }
            bool result = true;
            string compCode = this.m_baseRow.CompTemplateRow.Code;
            // Type -1 cancels and returns false. Types 1 and 2 post a draw request. Any other type
            // posts nothing but still returns true.
            switch (this.m_curCompType)
            {
                case -1:     //空
                    this.DrawCancel();
                    result = false;
                    break;
                case 1:          //点
                    this.DrawPoint();
                    break;
                case 2:          //线
                    // For line components the line type picks the command: CirclePige gets the
                    // closed-figure command, SquarePige gets the continuous square line, and every
                    // other type gets the continuous circle line.
                    ActiveStory.DrawLineType type = this.GetLineType();
                    if (type == DrawLineType.CirclePige)
                    {
                        // The closed-figure command is posted only when OpenLoops is zero, so it
                        // is not stacked on a command loop that is still open.
                        if (vDraw.ActiveDocument.CommandAction.OpenLoops == 0)
                            this.DrawContinueFG();
                    }
                    else if (type == DrawLineType.SquarePige)
                    {
                        // Unlike the other branches, the square-line request is posted whatever
                        // OpenLoops is.
                        this.DrawContinueSquareLine();
                    }
                    else
                    {
                        // If the component type did not change, the circle-line command is started
                        // only when no command loop is open. After a type change it is always
                        // posted, so drawing restarts with the new type.
                        if (this.m_perCompType == this.m_curCompType)
                        {
                            if (vDraw.ActiveDocument.CommandAction.OpenLoops == 0)
                                this.DrawContinueCircleLine();
                        }
                        else
                            this.DrawContinueCircleLine();
                    }
                    break;
            }
            return result;
        }
        /// <summary>
        /// 优先设置窗口显示
        /// </summary>
        /// <param name="b">是否优先显示标高设置窗口</param>
        public void SetShowFrmHeight(bool b)
        {
            // A disposed form cannot be shown again, so a fresh frmHeight replaces it. The
            // vertical style is chosen while the vertical-line button is checked, and the common
            // style otherwise.
            if (b)
            {
                if (frmHeight.IsDisposed)
                    frmHeight = new frmHeight();
                if (this.btn_VerticalLine.Checked)
                    this.SetFrmHeightStyle(PelteDor.Story.frmHeight.ShowType.enVertical);
                else
                    this.SetFrmHeightStyle(PelteDor.Story.frmHeight.ShowType.enCommon);
            }
            else
                this.frmHeight.Visible = false;
        }
        /// <summary>
        /// 显示工程量设置窗口
        /// </summary>
        private void ShowFrmHeight()
        {
            // Nothing is shown when no picture node is active. For an empty component type the
            // form is hidden instead.
            if (this.CurPicNode == null) return;
            if (frmHeight.IsDisposed)
                frmHeight = new frmHeight();
            if (this.m_curCompType == -1)     //空类型
            {
                this.frmHeight.Visible = false;
                return;
            }
            this.SetFrmHeightStyle(PelteDor.Story.frmHeight.ShowType.enCommon);
        }
        /// <summary>
        /// 工程量设置窗口显示模式
        /// </summary>
        /// <param name="type"></param>
        private void SetFrmHeightStyle(PelteDor.Story.frmHeight.ShowType type)
        {
            // While the transferPipe form is showing, the height form is never opened.
            if (this.transferPipe.IsShowForm()) return;
            // With IsShowSetHeight off, only the vertical style is still shown. The vertical-line
            // tool therefore always gets its height form, while the common style is suppressed.
            if (!this.IsShowSetHeight && type != PelteDor.Story.frmHeight.ShowType.enVertical)
            {
                return;
            }
            // The style is set before Show, so a form that is already visible switches layout
            // without being shown a second time.
            this.frmHeight.FormStyle = type;
            if (!this.frmHeight.Visible)
                this.frmHeight.Show(this);
        }
        /// <summary>
        /// 添加构件属性
        /// </summary>
        /// <param name="obj"></param>
        private void AddCompProperty(object obj)
        {
            // A figure added while no component is selected is removed from the active layout
            // again, so no figure stays without component data.
            MiviTro.Professional.vdPrimaries.vdFigure vdf = null;
            if (obj == null) return;
            if (CurBaseRow == null)
            {
                this.vDraw1.ActiveDocument.ActiveLayOut.Entities.RemoveItem(obj);
                return;
            }
            // Only BaseLine and PointClass objects are cast here. Any other object leaves vdf null
            // before it is passed on.
            if (obj is CFigureBase.BaseLine) vdf = (CFigureBase.BaseLine)obj;
            else if (obj is CFigureBase.PointClass) vdf = (CFigureBase.PointClass)obj;
            this.SetVdfProperty(vdf);
            this.SetVdfGroupMark(vdf);
        }
        /// <summary>
        /// 添加固定数据属性
        /// </summary>
        /// <param name="vdf"></param>
        private void AddPropertys(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            // CompID is written first. Then only user properties whose CompPropertyRow.Type is 0
            // are copied, each as a name/value string pair.
            AddPropertyItem(vdf, "CompID", CurBaseRow.ID.ToString());
            foreach (GCLDataSet.UCompPropertyRow p in CurBaseRow.GetUCompPropertyRows())
            {
                if (p.CompPropertyRow.Type != 0)     //系统属性
                    continue;
                AddPropertyItem(vdf, p.Name.ToString(), p.Value.ToString());
            }
        }
        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="vdf">图元</param>
        /// <param name="name">属性名</param>
        /// <param name="value">属性值</param>
        private void AddPropertyItem(MiviTro.Professional.vdPrimaries.vdFigure vdf, string name, string value)
        {
            MiviTro.Professional.vdObjects.vdXProperty xp = null;
            // Find-or-add means that calling this again for the same name overwrites the value
            // instead of adding a second entry.
            xp = vdf.XProperties.FindName(name);
            if (xp == null)
                xp = vdf.XProperties.Add(name);
            xp.PropValue = value;
        }
        /// <summary>
        /// 添加私有属性
        /// </summary>
        /// <param name="vdf"></param>
        private void AddPrivatePropertys(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            // These are fixed default strings. They do not come from the current StartHeight and
            // EndHeight fields.
            AddPropertyItem(vdf, "startHeight", "100");
            AddPropertyItem(vdf, "endtHeight", "200");
            AddPropertyItem(vdf, "Numb", "1");
            AddPropertyItem(vdf, "NumbExp", "1");
            AddPropertyItem(vdf, "SysNoID", CurSysNoId);

        }
        /// <summary>
        /// 设置构件属性
        /// </summary>
        /// <param name="vdf"></param>
        private void SetVdfProperty(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            //重新从组中获取构件
            if (vdf is CFigureBase.BaseLine || vdf is CFigureBase.CLine || vdf is CFigureBase.Bridge)
                if (!ReGetCurBaseRow()) return;

            // For lines and bridges, ReGetCurBaseRow has just re-read CurBaseRow from the group,
            // and a failure has already returned. So the layer colour and every field below come
            // from the component that is current after that re-read.
            compProperty.SetLayerColor(vdf, CurBaseRow);
            // The type checks run in order CLine, PointClass, Bridge, BaseLine, and the first
            // match wins. Only one branch ever runs for a figure.
            if (vdf is CFigureBase.CLine)             //曲线
            {
                CFigureBase.CLine line = (CFigureBase.CLine)vdf;
                line.TypeID = CurBaseRow.ID.ToString();
                line.Nums = this.CompNumber;                                  //给定图元数量
                line.SysNo = this.CurSysNoId.ToString();    //设置管路编号
                line.Text = this.CurBaseRow.Name.ToString();
                line.TextHeight = this.TextHeight;
            }
            else if (vdf is CFigureBase.PointClass)
            {
                CFigureBase.PointClass point = (CFigureBase.PointClass)vdf;
                point.TypeID = CurBaseRow.ID.ToString();
                point.Nums = this.CompNumber;                                  //给定图元数量
                point.SysNo = this.CurSysNoId.ToString();    //设置管路编号
                // A point is placed at the current StartHeight on z, whatever z it was clicked at.
                point.Origin.z = this.StartHeight;
                //当操作为工艺管段时,修正工程量
                if (this.CurOperateIsGroup)
                {
                    // This local array hides the compProperty field inside this block. Group rows
                    // are sorted by ordID, and the first row's AMount replaces Nums, or "1" when
                    // AMount is null. Example: rows with ordID 1 and AMount "3" and with ordID 2
                    // and AMount "5" give Nums "3".
                    GCLDataSet.UCompGroupPropertyRow[] compProperty = (GCLDataSet.UCompGroupPropertyRow[])(CurGroupRow.Table.DataSet as GCLDataSet).UCompGroupProperty.Select("GroupID=" + CurGroupRow.ID.ToString(), "ordID");
                    if (compProperty.Length > 0)
                    {
                        GCLDataSet.UCompGroupPropertyRow p = compProperty[0];
                        //获取组分量
                        if (p != null) point.Nums = p.IsAMountNull() ? "1" : p.AMount;
                    }
                }
            }
            else if (vdf is CFigureBase.Bridge)
            {
                //设置桥架宽度
                CFigureBase.Bridge line = (CFigureBase.Bridge)vdf;
                line.TypeID = CurBaseRow.ID.ToString();
                line.Nums = this.CompNumber;                                  //给定图元数量
                line.SysNo = this.CurSysNoId.ToString();    //设置管路编号
                line.Text = this.CurBaseRow.Name.ToString();
                line.TextHeight = this.TextHeight;
                // The bridge width is taken from the global WireDuctWidth at the moment the figure
                // is stamped. Later changes to that setting do not touch existing bridges.
                line.Distance = WelmeDex.GGlobal.WireDuctWidth;
            }
            else if (vdf is CFigureBase.BaseLine)
            {
                CFigureBase.BaseLine line = (CFigureBase.BaseLine)vdf;
                line.TypeID = CurBaseRow.ID.ToString();
                line.Nums = this.CompNumber;                                  //给定图元数量
                line.SysNo = this.CurSysNoId.ToString();    //设置管路编号
                line.Text = this.CurBaseRow.Name.ToString();
                line.TextHeight = this.TextHeight;
                // The pen width is read from the component's "ppLineWidth" property.
                line.PenWidth = compProperty.GetUCompPenWidth(this.CurBaseRow, "ppLineWidth");
                //立管时设置高度
                if (line.IsVecPipe)
                {
                    // For a vertical pipe the first vertex gets StartHeight and the last vertex
                    // gets EndHeight. Update then recomputes the figure from the changed vertices.
                    line.VertexList[0].z = this.StartHeight;
                    line.VertexList.Last().z = this.EndHeight;
                    line.Update();
                }
                //当操作为工艺管段时,修正工程量
                if (this.CurOperateIsGroup)
                {
                    // As with points, in group mode the first group row by ordID overrides the
                    // count set a few lines above.
                    GCLDataSet.UCompGroupPropertyRow[] compProperty = (GCLDataSet.UCompGroupPropertyRow[])(CurGroupRow.Table.DataSet as GCLDataSet).UCompGroupProperty.Select("GroupID=" + CurGroupRow.ID.ToString(), "ordID");
                    if (compProperty.Length > 0)
                    {
                        GCLDataSet.UCompGroupPropertyRow p = compProperty[0];
                        //获取组分量
                        if (p != null) line.Nums = p.IsAMountNull() ? "1" : p.AMount;

                    }
                }
            }
        }
        /// <summary>
        /// 添加组分组号
        /// </summary>
        /// <param name="vdf"></param>
        private void SetVdfGroupMark(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            // Outside group mode nothing is written. Figures of other types also keep their
            // GroupID unchanged.
            if (this.CurOperateIsGroup)         //组操作
            {
                if (vdf is CFigureBase.PointClass)
                {
                    CFigureBase.PointClass p = (CFigureBase.PointClass)vdf;
                    p.GroupID = CurGroupRow.ID.ToString();
                }
                else if (vdf is CFigureBase.CLine)
                {
                    CFigureBase.CLine line = (CFigureBase.CLine)vdf;
                    line.GroupID = CurGroupRow.ID.ToString();
                }
                else if (vdf is CFigureBase.Bridge)
                {
                    CFigureBase.Bridge line = (CFigureBase.Bridge)vdf;
                    line.GroupID = CurGroupRow.ID.ToString();
                }
                else if (vdf is CFigureBase.BaseLine)
                {
                    CFigureBase.BaseLine line = (CFigureBase.BaseLine)vdf;
                    line.GroupID = CurGroupRow.ID.ToString();
                }
            }
        }
        /// <summary>
        /// 重新获取构件
        /// </summary>
        /// <returns>是否有效构件</returns>
        private bool ReGetCurBaseRow()
        {
            // Outside group mode this returns true and changes nothing. In group mode CurBaseRow
            // becomes the base row of the group's first property row, ordered by ordID.
            if (CurOperateIsGroup)
            {
                if (CurGroupRow != null)
                {
                    GCLDataSet.UCompGroupPropertyRow[] uRows = (GCLDataSet.UCompGroupPropertyRow[])this.useDataSet.UCompGroupProperty.Select("GroupID=" + CurGroupRow.ID.ToString(), "ordID");
                    // An empty group clears CurBaseRow. That leads below to type -1, a null
                    // template and false.
                    if (uRows.Length == 0)
                        CurBaseRow = null;
                    else
                        CurBaseRow = uRows[0].UBaseDataRow;
                }
                else
                    return false;
                // A null CurGroupRow returns false earlier and leaves CurBaseRow, CurCompType and
                // CurCompTemplateRow untouched.
                if (CurBaseRow == null)
                {
                    CurCompType = -1;
                    CurCompTemplateRow = null;
                    return false;
                }
                // The component type follows the template's shapeType, so the toolbar logic that
                // reads the type sees the group member's shape.
                CurCompType = CurBaseRow.CompTemplateRow.shapeType;
                CurCompTemplateRow = CurBaseRow.CompTemplateRow;
                return true;
            }
            return true;
        }
        #endregion

        #region 事件
        //构件添加后
        private void VdrawAfterAddItem(object obj)
        {
            // Any exception stops the remaining steps without a message. The figure keeps whatever
            // was applied before the failing step.
            try
            {
                // The text and length display flags are set before the label check, so even
                // figures that return early get them.
                if (obj is CFigureBase.PointClass)
                {
                    (obj as CFigureBase.PointClass).ShowText = this.IsShowText;
                }
                if (obj is CFigureBase.BaseLine)
                {
                    (obj as CFigureBase.BaseLine).ShowText = this.IsShowText;
                    (obj as CFigureBase.BaseLine).ShowLen = this.IsShowLen;
                }

                // Figures labelled "otheradd" or "otheraddWall" skip component stamping, grouping
                // and bridge handling.
                if (obj is vdFigure && (obj as vdFigure).Label == "otheradd" || (obj as vdFigure).Label == "otheraddWall") return;  //其他添加构件不作处理

                (obj as vdFigure).setDocumentDefaults();
                // After document defaults are applied, an unlabelled figure is marked "otheradd".
                // Any later pass of the same figure through this handler then returns at the label
                // check above.
                if (obj is vdFigure && (obj as vdFigure).Label == "") (obj as vdFigure).Label = "otheradd";            //特殊构件

                // Only points, CLine and BaseLine objects get component data here. Bridge figures
                // are not stamped in this handler.
                if (obj is CFigureBase.PointClass || obj is CFigureBase.CLine || obj is CFigureBase.BaseLine)
                {
                    this.AddCompProperty(obj);
                    (obj as vdFigure).Update();     //更新数据
                }

                // A sloped horizontal line is added to the group first. The optional vertical pipe
                // is added after it, so the group receives the pair in drawing order.
                if(obj is CFigureBase.BaseLine)
                {
                    if(!(obj as CFigureBase.BaseLine).IsVecPipe)
                    {
                        if (CurOperateIsGroup)
                            manualDrawEntity.AddGroupItem(obj, CurGroupRow);
                        //自动创建垂直管线
                        CFigureBase.BaseLine vLine = this.AutoCreatVerticalPipe((CFigureBase.BaseLine)obj);
                        if (vLine != null)
                        {
                            // The new vertical pipe copies the component's colour, text and pen
                            // width. It uses a fixed count of "1" and takes the system number of
                            // the line it was split from.
                            compProperty.SetLayerColor(vLine, this.CurBaseRow);
                            vLine.TypeID = CurBaseRow.ID.ToString();
                            vLine.Nums = "1";                                  //给定图元数量
                            vLine.Text = CurBaseRow.Name.ToString();
                            vLine.TextHeight = TextHeight;
                            vLine.PenWidth = compProperty.GetUCompPenWidth(this.CurBaseRow, "ppLineWidth");
                            vLine.SysNo = (obj as CFigureBase.BaseLine).SysNo;
                            vLine.Update();
                            if (CurOperateIsGroup)
                                manualDrawEntity.AddGroupItem(vLine, CurGroupRow);
                        }
                    }
                    else
                    {
                        if (CurOperateIsGroup)
                            manualDrawEntity.AddGroupItem(obj, CurGroupRow);
                    }
                }
                else if(CurOperateIsGroup)
                    manualDrawEntity.AddGroupItem(obj, CurGroupRow);
                //是桥架层
                if (this.IsBridgeLayer)
                {
                    // On a bridge layer, points and bridges are left as they are. A BaseLine is
                    // used to create bridge geometry, and then the document is redrawn.
                    if (obj is CFigureBase.PointClass || obj is CFigureBase.Bridge) return;
                    else if (obj is CFigureBase.BaseLine)
                    {
                        PelteDor.Story.ManualDrawEntity.DrawBridge bridge = new PelteDor.Story.ManualDrawEntity.DrawBridge(this.vDraw, useDataSet, manualDrawEntity);
                        bridge.CreatLineByBridge((CFigureBase.BaseLine)obj, null);
                        bridge = null;
                        vDraw.ActiveDocument.Redraw(true);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 创建垂直管道
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private CFigureBase.BaseLine AutoCreatVerticalPipe(CFigureBase.BaseLine line)
        {
            CFigureBase.BaseLine l = null;
            // The dialog opens only for two-vertex lines whose ends differ in z. Longer lines and
            // level lines return null without a prompt.
            if (line.VertexList.Count == 2 && line.VertexList[0].z != line.VertexList[1].z)
            {
                AutoStand autoClass = new AutoStand();
                if (autoClass.ShowDialog() == DialogResult.OK)
                {
                    gPoints pts = new gPoints();
                    switch (autoClass.SelKind)
                    {
                        // Example: start (0,0,100) and end (10,0,300). A riser is created from
                        // (0,0,100) to (0,0,300), and the line becomes level at z 300, so the
                        // riser stands at the start point.
                        case 1:   //终点自动创建
                            l = manualDraw.InsertLg();
                            pts.Add(new gPoint(line.VertexList[0]));
                            pts.Add(new gPoint(line.VertexList[0]));
                            l.VertexList.AddRange(pts);
                            l.VertexList.Last().z = line.VertexList[1].z;
                            l.Update();
                            line.VertexList[0].z = line.VertexList[1].z;
                            break;
                        case 2:   //起点自动创建
                            // Example: start (0,0,100) and end (10,0,300). A riser is created from
                            // (10,0,100) to (10,0,300), and the line becomes level at z 100, so
                            // the riser stands at the end point.
                            l = manualDraw.InsertLg();
                            pts.Add(new gPoint(line.VertexList[1]));
                            pts.Add(new gPoint(line.VertexList[1]));
                            l.VertexList.AddRange(pts);
                            l.VertexList[0].z = line.VertexList[0].z;
                            l.Update();
                            line.VertexList[1].z = line.VertexList[0].z;
                            break;
                        case 3:   //起终点自动创建
                            // Choice 3 changes nothing and creates no riser.
                            break;
                        case 4:   //调整终点垂直连接
                            // Choices 4 and 5 only level the line, to the start z or to the end z,
                            // and create no riser. So only choices 1 and 2 return a non-null line.
                            line.VertexList[1].z = line.VertexList[0].z;
                            break;
                        case 5:   //调整起点垂直
                            line.VertexList[0].z = line.VertexList[1].z;
                            break;
                    }
                }
                // The dialog is disposed whether the user accepted or cancelled.
                autoClass.Dispose();
            }
            return l;
        }
        /// <summary>
        /// 设置命令矩阵
        /// </summary>
        /// <param name="value"></param>
        private void UpdateVdrawMatrix(string value)
        {
            double z = 0;
            // Text that is not a number leaves the UCS unchanged. Example: "300" moves the UCS
            // origin by (0,0,-300).
            if (!double.TryParse(value, out z)) return;
            MiviTro.Geometry.Matrix m = new MiviTro.Geometry.Matrix();
            m.TranslateMatrix(new gPoint(0, 0, -double.Parse(value)));
            vDraw.ActiveDocument.UCS(m);
            // Focus returns to the canvas so the next input goes to the drawing and not to the
            // text box that supplied the value.
            vDraw.Focus();
        }
        #endregion

        //申请绘制命令
        #region 申请绘制
        /// <summary>
        /// 绘制取消
        /// </summary>
        private void DrawCancel()
        {
            // Cancelling goes through the same message path as the draw commands, so it is handled
            // in order with any request already posted.
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawCancel, 0, 0);
        }

        /// <summary>
        /// 绘制个点
        /// </summary>
        private void DrawPoint()
        {
            // The Tag on txt_Command records the kind of the active command. Requests that do not
            // set it leave the previous kind in place.
            this.txt_Command.Tag = "point";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinuePoint, 0, 0);
        }
        /// <summary>
        /// 绘圆形管线
        /// </summary>
        private void DrawCircleLine()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawCircleLine, 0, 0);
        }
        /// <summary>
        /// 绘制方形管线
        /// </summary>
        private void DrawSquareLine()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawSquareLine, 0, 0);
        }
        /// <summary>
        /// 绘制连续圆线
        /// </summary>
        private void DrawContinueCircleLine()
        {
            // Continuous circle lines and continuous square lines share the "pline" tag, so the
            // tag alone does not tell them apart.
            this.txt_Command.Tag = "pline";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueCircleLine, 0, 0);
        }
        /// <summary>
        /// 绘制连续方线
        /// </summary>
        private void DrawContinueSquareLine()
        {
            this.txt_Command.Tag = "pline";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueSquareLine, 0, 0);
        }
        /// <summary>
        /// 绘制连续桥架
        /// </summary>
        private void DrawContinueLg()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueLg, 0, 0);
        }
        //绘制连续圆弧
        private void DrawContinueArc()
        {
            // "arc" is set only here. The square and group arc requests leave the Tag unchanged.
            this.txt_Command.Tag = "arc";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueArc, 0, 0);
        }
        /// <summary>
        /// Posts the continuous square-arc request. It sets no command Tag.
        /// </summary>
        private void DrawContinueSquareArc()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueSquareArc, 0, 0);
        }
        /// <summary>
        /// 点寻址圆线
        /// </summary>
        private void DrawPointCircleLine()
        {
            // Both point-addressed line requests set "pal". Their group variants below set no Tag.
            this.txt_Command.Tag = "pal";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawPointCircleLine, 0, 0);
        }
        /// <summary>
        /// 点寻址方线
        /// </summary>
        private void DrawPointSquareLine()
        {
            this.txt_Command.Tag = "pal";
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawPointSquareLine, 0, 0);
        }
        /// <summary>
        /// P2+圆线
        /// </summary>
        private void DrawP2CircleLine()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawP2CircleLine, 0, 0);
        }
        /// <summary>
        /// P2+方线
        /// </summary>
        private void DrawP2SquareLine()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawP2SquareLine, 0, 0);
        }
        /// <summary>
        /// 绘制连续折弯桥架
        /// </summary>
        private void DrawContinueBridge()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueBridge, 0, 0);
        }
        /// <summary>
        /// 绘制封闭图形
        /// </summary>
        private void DrawContinueFG()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueFG, 0, 0);
        }
        /// <summary>
        /// 绘制单个封闭图线
        /// </summary>
        private void DrawSingleFG()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawSingleFG, 0, 0);
        }
        /// <summary>
        /// 绘制连续圆封闭图线
        /// </summary>
        private void DrawContinueArcFG()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueArcFG, 0, 0);
        }
        /// <summary>
        /// 绘制圆形管线（组）
        /// </summary>
        private void DrawCircleLineGroup()
        {
            // The group variants below only post their message and set no command Tag. Any
            // group-specific behaviour belongs to the message handler.
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawCircleLineGroup, 0, 0);
        }
        /// <summary>
        /// 绘制方形管线（组）
        /// </summary>
        private void DrawSquareLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawSquareLineGroup, 0, 0);
        }
        /// <summary>
        /// 绘制连续点（组）
        /// </summary>
        private void DrawContinuePointGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinuePointGroup, 0, 0);
        }
        /// <summary>
        /// 绘制连续圆线（组）
        /// </summary>
        private void DrawContinueCircleLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueCircleLineGroup, 0, 0);
        }
        /// <summary>
        /// 绘制连续方线（组）
        /// </summary>
        private void DrawContinueSquareLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueSquareLineGroup, 0, 0);
        }
        /// <summary>
        /// 绘制连续桥架（组）
        /// </summary>
        private void DrawContinueLgGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueLgGroup, 0, 0);
        }
        //绘制连续圆弧（组）
        private void DrawContinueArcGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueArcGroup, 0, 0);
        }
        /// <summary>
        /// Posts the continuous square-arc request for groups.
        /// </summary>
        private void DrawContinueSquareArcGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawContinueSquareArcGroup, 0, 0);
        }
        /// <summary>
        /// 点选址圆线（组）
        /// </summary>
        private void DrawPointCircleLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawPointCircleLineGroup, 0, 0);
        }
        /// <summary>
        /// 点选址方线（组）
        /// </summary>
        private void DrawPointSquareLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawPointSquareLineGroup, 0, 0);
        }
        /// <summary>
        /// P2+圆线（组）
        /// </summary>
        private void DrawP2CircleLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawP2CircleLineGroup, 0, 0);
        }
        /// <summary>
        /// P2+方线（组）
        /// </summary>
        private void DrawP2SquareLineGroup()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawP2SquareLineGroup, 0, 0);
        }

        //图片操作
        private void MessageFormate()
        {
            // Picture and editing requests use the same self-posted message path as the draw
            // requests.
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DrawFormate, 0, 0);
        }
        //绘图框操作命令
        /// <summary>
        /// 显示选择的图层
        /// </summary>
        private void MessageShowLayer()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_ShowSelLayer, 0, 0);
        }
        /// <summary>
        /// 隐藏选择的图层
        /// </summary>
        private void MessageHidLayer()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_HidLayer, 0, 0);
        }
        /// <summary>
        /// 移动图元
        /// </summary>
        private void MessageMoveEntity()
        {
            // Move, copy, delete, mirror, array and rotate each post their own message constant
            // and pass no arguments, so the handler works on the current selection state.
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_MoveEntity, 0, 0);
        }
        /// <summary>
        /// 复制图元
        /// </summary>
        private void MessageCopyEntity()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_CopyEntity, 0, 0);
        }
        /// <summary>
        /// 删除图元
        /// </summary>
        private void MessageDeleteEntity()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_DeleteEntity, 0, 0);
        }
        /// <summary>
        /// 镜像
        /// </summary>
        private void MessageMirror()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_Mirror, 0, 0);
        }
        /// <summary>
        /// 阵列复制
        /// </summary>
        private void MessageArray()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_Array, 0, 0);
        }
        /// <summary>
        /// 旋转
        /// </summary>
        private void MessageRotate()
        {
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_Rotate, 0, 0);
        }
        /// <summary>
        /// 移动图片
        /// </summary>
        private void MessageMovePic()
        {
            // Moving the picture is posted separately from moving figures.
            ActiveStory.PostMessage(this.Handle.ToInt32(), WM_MovePic, 0, 0);
        }

        #endregion
    }
}
