/*
 * Wraps a drawing control with interactive editing commands: replacing one custom figure with a
 * rebuilt copy of another, copying in place, erasing, mirroring, moving, rotating, repeated
 * copying, panning, splitting grouped figures into their attached items, and building a
 * rectangular array driven by a form. Most commands save the render axis size, set it to zero
 * while they run and restore it afterwards, and they write prompts to txt_Command through
 * ShowText. The format and continuecopy loops spin while m_actName holds their own name, so they
 * end only when that name is changed through ActName or an exception leaves the loop. Rebuilt
 * figures come from ManualDraw insert calls and are filled from source fields, with widths, pen
 * widths and colours looked up through CompProperty and CommonMethod.GetUBaseRow.
 */
using CGCLDataService;
using CFigureBase;
using System;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Generics;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdCommandLine;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Actions;
using MiviTro.Professional.vdObjects;
using DevComponents.DotNetBar;

namespace PelteDor.Story
{
    public class CadOperate
    {
        /// <summary>
        /// Host control; every command works on its ActiveDocument.
        /// </summary>
        private MiviTroBaseControl vDraw;
        /// <summary>
        /// Creates the new figures that CloneEntity and SplitGJZ fill in.
        /// </summary>
        private ManualDraw manualDraw;
        /// <summary>
        /// Supplies layer lookup, colours, widths and pen widths for figures from their base data
        /// rows.
        /// </summary>
        private CompProperty compProperty;
        private GCLDataSet userDataSet;
        /// <summary>
        /// Name of the running command ("format", "mirror", "move", "rotate" or "continuecopy"),
        /// empty when idle; the format and continuecopy loops keep running only while it holds
        /// their value.
        /// </summary>
        private string m_actName = "";

        /// <summary>
        /// Both helpers are built on the same control, so the figures they create belong to the
        /// document these commands edit.
        /// </summary>
        public CadOperate(MiviTroBaseControl vdraw)
        {
            vDraw = vdraw;
            manualDraw = new ManualDraw(vdraw);
            compProperty = new CompProperty(vdraw);
        }
        /// <summary>
        /// Setting any other value while FormatEntity or ContinueCopy is looping makes that loop
        /// exit at its next check.
        /// </summary>
        public string ActName
        {
            set { m_actName = value; }
            get { return m_actName; }
        }
        public GCLDataSet DataSet
        {
            set { userDataSet = value; }
        }

        /// <summary>
        /// 格式化构件
        /// </summary>
        public void FormatEntity()
        {
            #region 格式化
            // The axis display stays hidden for the whole command and is put back at the end from
            // this saved size.
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            // Marks the command as running; the target loop below repeats while this stays
            // "format".
            m_actName = "format";
            vdFigure sourcevdf = null;
            vdFigure targetvdf = null;
            gPoint pt = null;
            gPoint tmppt = null;
            ShowText("提示:请选择源构件");
            Redraw();

            #region 得到源构件
            // Blocks until the user picks a PointClass or BaseLine figure, or right-clicks, which
            // yields null and skips straight to the cleanup.
            sourcevdf = GetSelCustomVdf();//得到源构件
            if (sourcevdf != null)//如果得到的构件不为空
            {
                //亮显源构件
                sourcevdf.HighLight = true;
                Redraw();

                ShowText("提示:请选择目标构件");
                #region 得到目标构件
                // Each pass handles one target; a right-click returns null and the loop simply
                // asks again, so only a change of m_actName or an exception ends it.
                while (m_actName == "format")
                {
                    try
                    {
                        targetvdf = GetSelCustomVdf();//得到目标构件
                        if (targetvdf != null)//如果得到的构件不为空
                        {
                            // Both must be BaseLine with equal IsVecPipe, or both PointClass; a
                            // mismatch shows a message and waits for another target.
                            if (ChkIsSameGJType(sourcevdf, targetvdf) == false)
                            {
                                MessageBox.Show("请选择相同的构件类型！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                continue;
                            }
                            // The names are read only to build the confirmation message.
                            string SourceName = "";
                            string TargetName = "";
                            string typeID = "0";
                            if (sourcevdf is BaseLine)
                            {
                                SourceName = ((BaseLine)sourcevdf).Text;
                                typeID = ((BaseLine)sourcevdf).TypeID.ToString();
                            }
                            else if (sourcevdf is PointClass)
                            {
                                SourceName = ((PointClass)sourcevdf).TextString;
                                typeID = ((PointClass)sourcevdf).TypeID.ToString();
                            }
                            if (targetvdf is BaseLine)
                                TargetName = ((BaseLine)targetvdf).Text;
                            else if (targetvdf is PointClass)
                                TargetName = ((PointClass)targetvdf).TextString;

                            // Picking the source itself as the target would remove the source
                            // after cloning, so equal HandleIds are rejected.
                            if ((sourcevdf).HandleId == (targetvdf).HandleId)//如果源构件与目标构件是一样的
                            {
                                MessageBox.Show("源构件和目标构件是同一构件,不能替换！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                continue;
                            }
                            // Only OK replaces; Cancel leaves both figures untouched and the loop
                            // waits for the next target.
                            if (MessageBox.Show("确定将构件：[" + TargetName + "]\n替换成：[" + SourceName + "]吗？", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                // The new figure takes the source's type and properties but the
                                // target's vertices or origin; removing the target afterwards
                                // makes the new figure take its place.
                                CloneEntity(sourcevdf, targetvdf);
                                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(targetvdf);
                                Redraw();
                            }
                        }
                    }
                    catch
                    { break; }
                }
                #endregion
                #region 恢复源构件
                // Reached on every exit from the loop, so the source is not left highlighted.
                sourcevdf.HighLight = false;
                sourcevdf.Update();
                #endregion
            }
            #endregion

            // Clears the prompt; the axis size is put back only if a document is still active.
            ShowText("");
            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            #endregion
        }

        /// <summary>
        /// 格式化构件
        /// </summary>
        /// <param name="vSoure"></param>
        /// <param name="vTarget"></param>
        /// <returns></returns>
        private vdFigure CloneEntity(vdFigure vSoure, vdFigure vTarget)
        {
            #region 克隆
            // Result figure, created by a ManualDraw insert call in one of the two branches below.
            vdFigure retvdf = null;
            gPoints vList = new gPoints();//顶点集合

            // A null target means copy in place: geometry is then taken from the source itself, as
            // CloneEntities relies on.
            if (vTarget == null) vTarget = vSoure;

            if (vSoure is CFigureBase.BaseLine)//盘管
            {
                #region 盘管
                // Only the first vertex's bulge is kept; it is applied to the new line after every
                // other property is set.
                double Bulge = 0;
                Bulge = ((CFigureBase.BaseLine)vTarget).VertexList[0].Bulge;
                // Vertices come from the target, so the clone follows the target's path while
                // carrying the source's type and properties.
                foreach (gPoint pt in ((CFigureBase.BaseLine)vTarget).VertexList)
                    vList.Add(pt);

                // A pipe source always gives InsertLg; otherwise Bridge and CLine have their own
                // insert calls and any other BaseLine gets the plain one.
                if (((CFigureBase.BaseLine)vSoure).IsVecPipe)//如果是线管
                    retvdf = manualDraw.InsertLg();
                else //盘管
                {
                    if (vSoure is CFigureBase.Bridge)//桥架
                    {
                        retvdf = manualDraw.InsertBridge();
                    }
                    else if (vSoure is CFigureBase.CLine)
                    {
                        retvdf = manualDraw.InsertCLine();
                    }
                    else
                        retvdf = manualDraw.InsertBaseLine();
                }

                ((CFigureBase.BaseLine)retvdf).VertexList.AddRange(vList);
                // A CLine's width is looked up from the base data row of the source TypeID; a
                // Bridge gets WireDuctWidth as its distance and two lines.
                if (vSoure is CFigureBase.CLine)
                    ((CFigureBase.CLine)retvdf).Width = compProperty.GetFGWidth(this.GetUBaseRow(((CFigureBase.CLine)vSoure).TypeID));
                else if (vSoure is CFigureBase.Bridge)
                {
                    ((CFigureBase.Bridge)retvdf).Distance = WelmeDex.GGlobal.WireDuctWidth;
                    ((CFigureBase.Bridge)retvdf).LineAmount = 2;
                }

                ((CFigureBase.BaseLine)retvdf).TypeID = ((CFigureBase.BaseLine)vSoure).TypeID;
                ((CFigureBase.BaseLine)retvdf).GroupID = ((CFigureBase.BaseLine)vSoure).GroupID;
                ((CFigureBase.BaseLine)retvdf).Nums = "1";
                ((CFigureBase.BaseLine)retvdf).SysNo = ((CFigureBase.BaseLine)vSoure).SysNo;
                ((CFigureBase.BaseLine)retvdf).Text = ((CFigureBase.BaseLine)vSoure).Text;
                ((CFigureBase.BaseLine)retvdf).TextHeight = ((CFigureBase.BaseLine)vSoure).TextHeight;
                ((CFigureBase.BaseLine)retvdf).PenWidth = ((CFigureBase.BaseLine)vSoure).PenWidth;
                ((CFigureBase.BaseLine)retvdf).Layer = (vSoure).Layer;
                ((CFigureBase.BaseLine)retvdf).AttachedGJS = ((CFigureBase.BaseLine)vSoure).AttachedGJS;
                // Bulge is set last, once the vertices are in place.
                CommonMethod.SetBaseLineBulge((CFigureBase.BaseLine)retvdf, Bulge);
                #endregion
            }
            else if (vSoure is CFigureBase.PointClass)//图块
            {
                #region 图块
                // Block branch: position comes from the target's Origin and every other field from
                // the source; Nums is reset to "1" as in the line branch.
                retvdf = manualDraw.InsertPoint();
                ((CFigureBase.PointClass)retvdf).Origin = ((CFigureBase.PointClass)vTarget).Origin;
                ((CFigureBase.PointClass)retvdf).Layer = ((CFigureBase.PointClass)vSoure).Layer;
                ((CFigureBase.PointClass)retvdf).XDRadius = ((CFigureBase.PointClass)vSoure).XDRadius;
                ((CFigureBase.PointClass)retvdf).Radius = ((CFigureBase.PointClass)vSoure).Radius;
                ((CFigureBase.PointClass)retvdf).BlockPath = ((CFigureBase.PointClass)vSoure).BlockPath;
                ((CFigureBase.PointClass)retvdf).TextString = ((CFigureBase.PointClass)vSoure).TextString;
                ((CFigureBase.PointClass)retvdf).TextHeight = ((CFigureBase.PointClass)vSoure).TextHeight;
                ((CFigureBase.PointClass)retvdf).TypeID = ((CFigureBase.PointClass)vSoure).TypeID;
                ((CFigureBase.PointClass)retvdf).GroupID = ((CFigureBase.PointClass)vSoure).GroupID;
                ((CFigureBase.PointClass)retvdf).Nums = "1";
                ((CFigureBase.PointClass)retvdf).SysNo = ((CFigureBase.PointClass)vSoure).SysNo;
                ((CFigureBase.PointClass)retvdf).AttachedGJS = ((CFigureBase.PointClass)vSoure).AttachedGJS;
                #endregion
            }
            // Update is called once, after all properties are set.
            retvdf.Update();
            return retvdf;
            #endregion
        }
        /// <summary>
        /// 复制构件
        /// </summary>
        /// <param name="vdsEntities">要复制的构件集合</param>
        public void CloneEntities(vdSelection vdsEntities)
        {
            #region 复制
            vdFigure vSoure;
            // Each selected figure is cloned with a null target, so its copy sits on top of it
            // with the same geometry; the originals stay in the drawing.
            foreach (vdFigure vSoure2 in vdsEntities)
            {
                vSoure = vSoure2;
                compProperty.FindLayerByName(vSoure.Layer.Name);
                // Colour is set on the source from its base data row before cloning.
                compProperty.SetLayerColor(vSoure, CommonMethod.GetUBaseRow(vSoure));//设置颜色
                CloneEntity(vSoure, null);
            }
            #endregion
        }
        /// <summary>
        /// 判断是不是自定义构件
        /// </summary>
        /// <param name="curvdf">构件</param>
        /// <returns></returns>
        private bool ChkFigureIsCustom(vdFigure curvdf)
        {
            // Only PointClass and BaseLine, including BaseLine subclasses such as CLine and
            // Bridge, count as custom; GetSelCustomVdf rejects anything else.
            if (curvdf is CFigureBase.PointClass || curvdf is CFigureBase.BaseLine)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 判断是不是同一构件类型
        /// </summary>
        /// <param name="sourcevdf"></param>
        /// <param name="targvdf"></param>
        /// <returns></returns>
        private bool ChkIsSameGJType(vdFigure sourcevdf, vdFigure targvdf)
        {
            // Two lines match only on IsVecPipe; the subtype (Bridge, CLine or plain) is not
            // compared, so for example a Bridge can replace a CLine.
            if (sourcevdf is CFigureBase.BaseLine && targvdf is CFigureBase.BaseLine)//都为基线类构件
            {
                if (((CFigureBase.BaseLine)sourcevdf).IsVecPipe == ((CFigureBase.BaseLine)targvdf).IsVecPipe)//如果都是线管
                    return true;
                else
                    return false;
            }
            else if (sourcevdf is CFigureBase.PointClass && targvdf is CFigureBase.PointClass)//都为图块类构件
                return true;
            else
                return false;
        }
        /// <summary>
        /// 得到选中的自定义构件
        /// </summary>
        /// <returns></returns>
        private vdFigure GetSelCustomVdf()
        {
            gPoint pt = null;
            vdFigure selvdf = null;
            // Repeats the pick until a custom figure is chosen; a non-custom pick is cleared and
            // asked for again.
            while (selvdf == null)
            {
                // A null figure with a null point is taken as a right-click and ends the loop with
                // null, while a null figure with a point (a click on empty space) asks again.
                vDraw.ActiveDocument.ActionUtility.getUserEntity(out selvdf, out pt);
                if (selvdf != null)
                {
                    try
                    {
                        if (ChkFigureIsCustom(selvdf) == false)
                            selvdf = null;
                        else
                            break;
                    }
                    catch
                    {
                        // On an exception the picked figure is returned without the custom check.
                        break;
                    }
                }
                else if (pt == null) //如果点击右键
                    break;
            }
            return selvdf;
        }
        /// <summary>
        /// 重绘
        /// </summary>
        private void Redraw()
        {
            // The document is redrawn and then the control, so highlight and entity changes show
            // at once.
            vDraw.ActiveDocument.Redraw(true);
            vDraw.Redraw();
        }

        /// <summary>
        /// 判断构件集合是否为空
        /// </summary>
        /// <param name="selEntities"></param>
        /// <returns></returns>
        private bool HasFiguers(vdSelection selEntities)
        {
            // Null and an empty set both return false, which makes callers prompt for a new
            // selection; in the null case a GRIPSELSET selection is added to the document first.
            if (selEntities == null)
            {
                selEntities = vDraw.ActiveDocument.Selections.Add("GRIPSELSET");
                return false;
            }
            if (selEntities.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// 删除构件
        /// </summary>
        /// <param name="selEntities">要删除的构件集合</param>
        public void Erase(vdSelection selEntities)
        {
            #region 删除
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            // With nothing preselected the user is asked for a selection; a cancelled pick leaves
            // null or an empty set and nothing is erased.
            if (HasFiguers(selEntities) == false)
            {
                ShowText("请先选择要删除的构件");
                selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
            }

            if (selEntities != null && selEntities.Count > 0)
            {
                // Undo recording is enabled just around the erase so the deletion can be undone,
                // and PopEnable then restores the earlier setting.
                vDraw.ActiveDocument.UndoHistory.PushEnable(true);
                vDraw.ActiveDocument.CommandAction.CmdErase(selEntities);
                vDraw.ActiveDocument.UndoHistory.PopEnable();
            }
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;

            ShowText("");
            #endregion
        }

        /// <summary>
        /// 构件镜向
        /// </summary>
        public void Mirror()
        {
            #region 镜向
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;
            // The whole mirror interaction runs inside CmdMirror; m_actName is "mirror" only for
            // its duration.
            m_actName = "mirror";

            vDraw.ActiveDocument.CommandAction.CmdMirror(null, null, null, "yes");

            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            m_actName = "";
            #endregion
        }

        /// <summary>
        /// 世界移动
        /// </summary>
        /// <param name="selEntities"></param>
        public void Move(vdSelection selEntities)
        {
            #region 移动
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            m_actName = "move";
            // The catch swallows any failure, so the axis size, prompt and m_actName are always
            // restored below.
            try
            {
                vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

                // Same fallback as the other commands: without a usable preselection the user
                // picks the figures to move.
                if (HasFiguers(selEntities) == false)
                {
                    ShowText("请先选择要移动的构件");
                    if (selEntities != null)
                        selEntities.RemoveAll();
                    selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
                }

                if (selEntities != null && selEntities.Count > 0)
                    vDraw.ActiveDocument.CommandAction.CmdMove(selEntities, null, null);
            }
            catch
            { }

            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            ShowText("");
            m_actName = "";
            #endregion
        }

        /// <summary>
        /// 构件旋转
        /// </summary>
        /// <param name="selEntities"></param>
        public void Rotate(vdSelection selEntities)
        {
            #region 旋转
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            // m_actName is "rotate" only while the selection and CmdRotate run, and is cleared at
            // the end.
            m_actName = "rotate";
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            if (HasFiguers(selEntities) == false)
            {
                ShowText("请先选择要旋转的构件");
                if (selEntities != null)
                    selEntities.RemoveAll();
                selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
            }

            if (selEntities != null && selEntities.Count > 0)
                vDraw.ActiveDocument.CommandAction.CmdRotate(selEntities, null, null);

            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            ShowText("");
            m_actName = "";
            #endregion
        }

        /// <summary>
        /// 多重复制
        /// </summary>
        /// <param name="selEntities"></param>
        public void ContinueCopy(vdSelection selEntities)
        {
            #region 多重复制
            int oldShowAxis = 0;
            oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;

            if (HasFiguers(selEntities) == false)
            {
                ShowText("请先选择要复制的构件");
                if (selEntities != null)
                    selEntities.RemoveAll();
                selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
            }


            if (selEntities != null)
            {
                if (selEntities.Count > 0)
                {
                    object basePT = null;
                    // Set only once a non-empty selection exists; the copy loop below runs until
                    // m_actName is changed from outside.
                    m_actName = "continuecopy";
                    // Grips are hidden and the whole set highlighted so the user sees what is
                    // copied at each placement.
                    selEntities.ShowGrips(false);
                    selEntities.HighLight = true;

                    ShowText("请选择基点");
                    // One base point serves every copy; each CmdCopy call below reuses it with a
                    // null second point.
                    basePT = vDraw.ActiveDocument.ActionUtility.getUserPoint();
                    while (m_actName == "continuecopy")
                    {
                        ShowText("请选择下一点");
                        // The result is not checked; a failed or cancelled copy just shows the
                        // next-point prompt again.
                        bool isOk = vDraw.ActiveDocument.CommandAction.CmdCopy(selEntities, basePT, null);
                    }
                }
            }

            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            Redraw();
            ShowText("");

            // Cancels any command action still pending from the last CmdCopy.
            vDraw.ActiveDocument.CommandAction.Cancel();

            #endregion
        }

        /// <summary>
        /// 窗口平移
        /// </summary>
        public void Pan()
        {
            // Panning runs entirely inside the library command; the axis size and prompt are not
            // touched here.
            vDraw.ActiveDocument.CommandAction.Pan();
        }
        /// <summary>
        /// 炸开构件组
        /// </summary>
        /// <param name="selEntities"></param>
        public void DisassembleGJZ(vdSelection selEntities)
        {
            #region 拆除
            bool retVal = false;
            int oldShowAxis = vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize;

            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = 0;
            // SplitSelection does the work; whatever it returns, the axis is restored and the
            // document redrawn.
            retVal = SplitSelection(selEntities);
            vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = oldShowAxis;
            vDraw.ActiveDocument.Redraw(true);
            #endregion
        }

        /// <summary>
        /// 拆分某一选择集
        /// </summary>
        /// <param name="selEntities"></param>
        /// <returns></returns>
        private bool SplitSelection(vdSelection selEntities)
        {
            #region 拆分选择集processSplitSelection
            //如果构件集合为空，则命令行提示选择要炸开的构件组
            if (HasFiguers(selEntities) == false)
            {
                // A null or empty set leads to a fresh user selection; a cancelled pick then
                // returns false.
                if (selEntities != null)
                    selEntities.RemoveAll();
                selEntities = vDraw.ActiveDocument.ActionUtility.getUserSelection();
            }

            if (selEntities == null)
                return false;
            if (selEntities.Count == 0)
                return false;

            vdFigure tmpvdf = null;
            // Each selected figure whose IsGroup flag is set gets new lines for its attached items
            // and then loses its GroupID and attached list; other figures are left as they are.
            for (int i = 0; i < selEntities.Count; i++)
            {
                tmpvdf = null;
                tmpvdf = selEntities[i];
                //组名不为空说明是构件组
                if (ChkVdfIsGJZ(tmpvdf))
                {
                    //拆分定义构件组
                    SplitGJZ(tmpvdf);

                    //将分散的附属构件在组集合中的组删除,并清除它自己的组ID
                    MoveAwayFsgj(tmpvdf);
                }
            }

            // The selection is emptied after splitting, so the processed figures are no longer
            // selected.
            if (selEntities != null)
                selEntities.RemoveAll();
            vDraw.ActiveDocument.Redraw(true);
            return true;
            #endregion
        }

        /// <summary>
        /// 拆分构件组
        /// </summary>
        /// <param name="curvdf"></param>
        private void SplitGJZ(vdFigure curvdf)
        {
            #region 拆分gjz
            // 0 remains only for other figure types, which leave AttachedArray null and return
            // early below.
            int figType = 0;//构件类型 1 图块 2 基线 3 线管
            string sysNO = "";
            string Length = "";
            // Default text height, replaced by either branch.
            double textHeight = 300;
            double Bulge = 0;
            vdArray<CFigureBase.XDItem> AttachedArray = null;//附属构件列表
            gPoints gArray = new gPoints();
            gPoint curgpt = new gPoint();
            if (curvdf is CFigureBase.BaseLine)
            {
                CFigureBase.BaseLine tmpBaseLine = (CFigureBase.BaseLine)curvdf;
                foreach (gPoint pt in tmpBaseLine.VertexList)
                {
                    // Only the first vertex's bulge is kept, even though it is read again on each
                    // pass.
                    Bulge = tmpBaseLine.VertexList[0].Bulge;
                    gArray.Add(pt);
                }
                AttachedArray = tmpBaseLine.AttachedGJS;
                sysNO = tmpBaseLine.SysNo;
                textHeight = tmpBaseLine.TextHeight;
                if (tmpBaseLine.IsVecPipe)  //如果是线管
                    figType = 3;
                else
                    figType = 2;
            }
            #region 如果是图块类
            else if (curvdf is CFigureBase.PointClass)
            {
                CFigureBase.PointClass tmpPointClass = (CFigureBase.PointClass)curvdf;
                curgpt = tmpPointClass.Origin;
                // A block adds its origin twice, giving a two-vertex path at the block position
                // whose start and end z values are set per attached item below.
                gArray.Add(curgpt);
                gArray.Add(curgpt);
                AttachedArray = tmpPointClass.AttachedGJS;
                sysNO = tmpPointClass.SysNo;
                textHeight = tmpPointClass.TextHeight;
                figType = 1;
            }
            #endregion
            CFigureBase.BaseLine newLine = null;

            // Figures without attached items produce nothing.
            if (AttachedArray == null || AttachedArray.Count <= 0)
                return;

            // Every entry is expected to be a LineItem; the foreach casts each one to that type.
            foreach (CFigureBase.LineItem BasicCJ in AttachedArray)
            {
                string typeID = BasicCJ.TypeID;
                string StartPT = BasicCJ.Z_StartPT;
                string EndPT = BasicCJ.Z_EndPT;
                string num = BasicCJ.Num;
                Length = BasicCJ.m_YLLength;
                CGCLDataService.GCLDataSet.UBaseDataRow cBaseRow = null;
                // Items whose TypeID has no base data row are skipped.
                cBaseRow = GetUBaseRow(typeID);
                if (cBaseRow == null)
                    continue;
                #region 线管
                // Blocks and pipes both become pipe lines: the first vertex's z is parsed from
                // Z_StartPT and the last vertex's z from Z_EndPT, so text that is not a number
                // throws.
                if (figType == 1 || figType == 3)
                {
                    newLine = manualDraw.InsertLg();
                    newLine.VertexList.AddRange(gArray);
                    newLine.VertexList[0].z = double.Parse(StartPT);
                    newLine.VertexList.Last().z = double.Parse(EndPT);
                }
                #endregion
                else //盘管
                {
                    // Plain lines take the item's type and a pen width from its base data row
                    // under the "ppLineWidth" key.
                    newLine = manualDraw.InsertBaseLine();

                    newLine.TypeID = typeID;
                    newLine.VertexList.AddRange(gArray);
                    newLine.PenWidth = compProperty.GetUCompPenWidth(cBaseRow, "ppLineWidth");
                }

                // Colour, text, type, system number, text height and count are set for both kinds;
                // YLLength only when the item length is neither empty nor "0".
                compProperty.SetLayerColor(newLine, cBaseRow);
                newLine.Text = cBaseRow.Name.ToString();
                newLine.TypeID = typeID;
                newLine.SysNo = sysNO;
                newLine.TextHeight = textHeight;
                newLine.Nums = num;
                if (Length != "" && Length != "0")
                    newLine.YLLength = Length;

                // Update runs before the bulge step, and the kept first-vertex bulge is then
                // applied only to non-pipe lines.
                newLine.Update();

                //有圆弧才进行设置，无圆弧不用设置
                if (newLine.IsVecPipe == false)
                    CommonMethod.SetBaseLineBulge(newLine, Bulge);
            }
            #endregion
        }
        /// <summary>
        /// 将分散的附属构件在组集合中的组删除
        /// </summary>
        /// <param name="vdf"></param>
        private void MoveAwayFsgj(vdFigure vdf)
        {
            #region 分散附属构件
            // Clearing the attached list after SplitGJZ means a second split of the same figure
            // finds no items and creates nothing.
            if (vdf is CFigureBase.BaseLine)
            {
                ((CFigureBase.BaseLine)vdf).GroupID = "";
                ((CFigureBase.BaseLine)vdf).AttachedGJS.RemoveAll();
            }
            else if (vdf is CFigureBase.PointClass)
            {
                ((CFigureBase.PointClass)vdf).GroupID = "";
                ((CFigureBase.PointClass)vdf).AttachedGJS.RemoveAll();
            }
            #endregion
        }
        /// <summary>
        /// 检查是否构件组
        /// </summary>
        /// <param name="tmpvdf"></param>
        /// <returns></returns>
        private bool ChkVdfIsGJZ(vdFigure tmpvdf)
        {
            #region 检查构件组
            // Only BaseLine and PointClass carry IsGroup; any other figure returns false.
            if (tmpvdf is CFigureBase.BaseLine)
            {
                if (((CFigureBase.BaseLine)tmpvdf).IsGroup)
                    return true;
                else
                    return false;
            }
            else if (tmpvdf is CFigureBase.PointClass)
            {
                if (((CFigureBase.PointClass)tmpvdf).IsGroup)
                    return true;
                else
                    return false;
            }
            return false;
            #endregion
        }
        /// <summary>
        /// 以自定义构件编码为条件读取非线条件记录
        /// </summary>
        private CGCLDataService.GCLDataSet.UBaseDataRow GetUBaseRow(string compID)
        {
            // Shared lookup for CloneEntity and SplitGJZ; SplitGJZ treats a null result as a
            // reason to skip the item.
            return CommonMethod.GetUBaseRow(compID);
        }

        /// <summary>
        /// Kept between calls and recreated only when missing or disposed, so a form that is still
        /// open keeps its row, column and spacing values.
        /// </summary>
        frmArray frmArray = null;
        /// <summary>
        /// 阵列工具集
        /// </summary>
        public void SetArray()
        {
            #region 操作
            if (frmArray == null || frmArray.IsDisposed)//构件阵列窗体
                frmArray = new frmArray();

            ShowText("请选择基准图形");
            //选择构件
            vdFigure vdf;
            gPoint pt;
            // Only a successful pick of a BaseLine or PointClass starts the array; any other
            // figure returns at once, and a failed pick just clears the prompt.
            MiviTro.Actions.StatusCode pSt = vDraw.ActiveDocument.ActionUtility.getUserEntity(out vdf, out pt);

            if (pSt == StatusCode.Success)
            {
                if (!(vdf is CFigureBase.BaseLine) && !(vdf is CFigureBase.PointClass))//非自定义构件
                    return;

                try
                {
                    // The form is shown modeless; the loop keeps making arrays while it is
                    // visible, so closing it ends the command after the current rectangle.
                    frmArray.Show();

                    while (frmArray.Visible)
                    {
                        int rowcount;
                        int colcount;
                        double xdis;
                        double ydis;
                        vdFigure vdfClone = null;
                        Box srcBox = new Box();

                        vdRect rect = new vdRect();
                        // A new SelectionArray set is added on each pass and removed again on each
                        // path that follows a drawn rectangle.
                        vdSelection pSet = vDraw.ActiveDocument.Selections.Add("SelectionArray");
                        vdFigure ent = vdf;

                        ShowText("请选择一个矩形区域");
                        // After a successful rectangle command the new vdRect is read back as the
                        // last entity in the layout.
                        if (DrawRectangle() == true)
                        {
                            // If the form was closed while the rectangle was being drawn, the
                            // rectangle and selection are removed and no array is made.
                            if (frmArray.Visible == false)
                            {
                                rect = (vdRect)vDraw.ActiveDocument.ActiveLayOut.Entities[vDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];

                                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(rect);
                                vDraw.ActiveDocument.Selections.RemoveItem(pSet);
                            }
                            else
                            {
                                try
                                {
                                    rect = (vdRect)vDraw.ActiveDocument.ActiveLayOut.Entities[vDraw.ActiveDocument.ActiveLayOut.Entities.Count - 1];

                                    // The base figure is cloned, added to the layout and moved so
                                    // its grip box centre sits on the rectangle's insertion point;
                                    // the array is built from this clone and the original stays
                                    // where it was.
                                    vdfClone = (vdFigure)ent.Clone(vDraw.ActiveDocument);
                                    srcBox = vdfClone.GetGripPoints().GetBox();

                                    //添加对象到vdSelection selSet中
                                    pSet.AddItem(vdfClone, true, vdSelection.AddItemCheck.Nochecking);
                                    vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(vdfClone);
                                    vDraw.ActiveDocument.CommandAction.CmdMove(pSet, srcBox.MidPoint, rect.InsertionPoint);

                                    // int.Parse throws on text that is not a whole number, which
                                    // the catch below turns into cleanup and a message.
                                    rowcount = int.Parse(frmArray.txt_Row.Text);				//行数
                                    colcount = int.Parse(frmArray.txt_Col.Text);				//列数

                                    // Unchecked: spacing is derived from the rectangle so the
                                    // copies span it edge to edge. Example: width 1000 with 5
                                    // columns gives 1000 / (5 - 1) = 250; with 1 column the
                                    // divisor is 1 instead of 0, giving 1000.
                                    if (frmArray.chk_间距.Checked == false)				//行间距列间距参数
                                    {
                                        if (colcount == 1)
                                            xdis = rect.Width / colcount;
                                        else
                                            xdis = rect.Width / (colcount - 1);
                                        if (rowcount == 1)
                                            ydis = rect.Height / rowcount;
                                        else
                                            ydis = rect.Height / (rowcount - 1);
                                    }
                                    else
                                    {
                                        // Checked: spacing comes from the form, truncated to whole
                                        // units; the row value goes to xdis and the column value,
                                        // negated, to ydis.
                                        xdis = (int)frmArray.txt_RowDistance.Value;
                                        ydis = -(int)frmArray.txt_ColDistance.Value;
                                    }

                                    // ydis is passed before xdis, after the row and column counts.
                                    vDraw.ActiveDocument.CommandAction.CmdArrayRectangular(pSet, rowcount, colcount, ydis, xdis);

                                    //删除事件
                                    vDraw.ActiveDocument.Selections.RemoveItem(pSet);
                                    // The temporary rectangle and selection are removed so only
                                    // the arrayed figures remain.
                                    vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(rect);
                                    vDraw.ActiveDocument.Redraw(true);

                                    srcBox = null;
                                }
                                catch
                                {
                                    // On any failure every temporary object from this pass,
                                    // including the moved clone, is removed before the message,
                                    // and the loop goes on while the form is visible.
                                    vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(rect);
                                    vDraw.ActiveDocument.Selections.RemoveItem(pSet);
                                    if (vdfClone != null)
                                        vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(vdfClone);
                                    vDraw.ActiveDocument.Redraw(true);
                                    MessageBox.Show("阵列失败，请检查行数和列数！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                    srcBox = null;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    if (vDraw.ActiveDocument != null)
                    {
                        // Runs on every exit from the loop, exceptions included, to cancel any
                        // pending command action.
                        vDraw.ActiveDocument.CommandAction.Cancel();
                        vDraw.ActiveDocument.Redraw(true);
                    }
                }
            }

            ShowText("");
            #endregion
        }

        /// <summary>
        /// Returns what CmdRect reports; SetArray treats true as a rectangle having been added as
        /// the last layout entity.
        /// </summary>
        private bool DrawRectangle()
        {
            return vDraw.ActiveDocument.CommandAction.CmdRect(null, null);
        }

        /// <summary>
        /// Prompt box; it must be assigned before any command runs, since ShowText writes to it
        /// directly.
        /// </summary>
        public DevComponents.DotNetBar.Controls.TextBoxDropDown txt_Command = null;
        /// <summary>
        /// Every prompt in this class goes through here; an empty string clears the box.
        /// </summary>
        public void ShowText(string str)
        {
            txt_Command.Text = str;
        }
    }
}
