/*
 * Code-behind for the story board's drawing canvas. It turns mouse, keyboard, command-box and menu
 * events into calls on `cadOperate`, `activeCommon` and the canvas document. Selection handlers
 * keep `vdSelectionEntities` in step with the canvas grips, and most editing commands then act on
 * that selection. The snap check boxes are folded into the `osnap` and `oMode` fields, which are
 * reapplied to the document at the start of every action. `ImportDraw` inserts an external drawing
 * as a locked reference block on the "底图" layer, saves the document and reopens it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using CGCLDataService;
using System.IO;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using MiviTro.Render;
using WelmeDex;
using MiviTro.Actions;
using MiviTro.Professional.Utilities;
using DevComponents.DotNetBar;
using PelteDor.Story;

namespace GCLControls
{
    /// <summary>
    /// 故事板
    /// </summary>
    public partial class ActiveStory : UserControl
    {
        #region 鼠标事件

        /// <summary>
        /// Left clicks only move focus. Right clicks end or keep the current command depending on
        /// `cadOperate.ActName`, and they open the context menu only when no command is running.
        /// </summary>
        private void vDraw1_vdMouseDown(MouseEventArgs e, ref bool cancel)
        {
            // Without an active document there is nothing to act on, so every mouse-down is
            // ignored.
            if (vDraw.ActiveDocument == null) return;
            if (e.Button == MouseButtons.Left)
            {
                // The canvas must own the focus so that Delete, Escape, F3 and F4 reach
                // `vDraw1_KeyDown`.
                vDraw.Focus();//引发故事板的KEYDOWN事件
            }

            else if (e.Button == MouseButtons.Right)
            {
                // Right-clicking during move, mirror or rotate does not call `DrawCancel`.
                // `ActName` is still cleared below.
                if (cadOperate.ActName == "move" || cadOperate.ActName == "mirror" || cadOperate.ActName == "rotate")
                {
                }
                else if (cadOperate.ActName == "continuecopy")
                {
                    // A continuous copy keeps its source selection, so it is emptied before the
                    // copy loop is cancelled.
                    if (vdSelectionEntities != null && vdSelectionEntities.Count > 0) vdSelectionEntities.RemoveAll();
                    DrawCancel();
                }
                else
                {
                    DrawCancel();
                }
                // The height panel and the action name are reset for every right-click branch,
                // whichever command was active.
                frmHeight.Visible = false;
                cadOperate.ActName = "";
                // `OpenLoops` is zero only when no command action is waiting for input, so the
                // popup never interrupts a running pick.
                if (vDraw.ActiveDocument.CommandAction.OpenLoops == 0)
                {
                    vdraw_Menu.Popup(Control.MousePosition);
                }
            }
        }
        /// <summary>
        /// Returns the topmost visible, unlocked figure whose drawing passes through a square pick
        /// box centred on `Pt`, or null when none does.
        /// </summary>
        public MiviTro.Professional.vdPrimaries.vdFigure GetEntityFromPoint(MiviTro.Geometry.gPoint Pt, int SelectingSize)
        {
            MiviTro.Geometry.gPoint pt = Pt;
            // The selection render copies the active render's settings, so `PixelSize` below is in
            // that view's drawing units.
            RenderSelect _render = new RenderSelect(vDraw.ActiveDocument.ActiveActionRender);
            _render.Width = SelectingSize;
            _render.Height = SelectingSize;
            _render.ViewCenter = pt;
            // The pick box size is converted from pixels to drawing units. For example,
            // `SelectingSize` 5 with `PixelSize` 0.2 gives a box 1.0 unit across.
            _render.ViewSize = _render.Height * vDraw.ActiveDocument.ActiveActionRender.PixelSize;
            _render.SelectedObjectType = typeof(vdFigure);

            vdEntities ents = vDraw.ActiveDocument.ActiveLayOut.LayoutOrViewPortEntities();
            int nCnt = ents.Count;
            vdFigure selObj = null;
            // The loop runs from the last entity to the first, so a later-drawn entity lying over
            // an earlier one is found first.
            for (int i = nCnt - 1; i >= 0; i--)
            {
                vdFigure entity = ents[i];

                if (entity.IsVisible())
                {
                    // Figures on locked layers cannot be picked, including the imported base
                    // drawing, which `ImportDraw` locks.
                    if (entity.Layer.Lock == false)
                    {
                        // A cheap bounding-box test comes first, so only nearby entities are
                        // actually drawn into the selection render.
                        if (_render.IsBoundaryClip(entity.BoundingBox))
                        {
                            // Drawing into the selection render sets `IsClipping` when any drawn
                            // part falls inside the pick box.
                            entity.Draw(_render);
                            if (_render.IsClipping)
                            {
                                selObj = entity;
                                break;
                            }
                        }
                    }
                }

            }// for()

            return selObj;
        }//func
        /// <summary>
        /// Sets a hover tooltip with the component info of the figure under the cursor, and only
        /// while no command is running and `IsShowGjInfo` is on.
        /// </summary>
        private void vDraw1_vdMouseMove(MouseEventArgs e, ref bool cancel)
        {
            if (vDraw.ActiveDocument.CommandAction.OpenLoops != 0) return;
            if (!IsShowGjInfo) return;
            // The cursor position is turned into pixels so the layout's pick routine can use the
            // global pick size.
            vdFigure selfigure = vDraw.ActiveDocument.ActiveLayOut.GetEntityFromPoint(vDraw.ActiveDocument.ActiveActionRender.View2PixelI(vDraw.ActiveDocument.CCS_CursorPos()), vDraw.ActiveDocument.ActiveLayOut.Render.GlobalProperties.PickSize, false);
            if (selfigure == null) return;
            if (!IsShowGjInfo)
                selfigure.ToolTip = "";
            else
            {
                // Point figures use the point overload, and both line kinds are passed to the
                // `BaseLine` overload. Figures of any other type keep their tooltip.
                if (selfigure is CFigureBase.PointClass)
                    selfigure.ToolTip = activeCommon.ShowGJInfo((CFigureBase.PointClass)selfigure);
                else if (selfigure is CFigureBase.CLine)
                    selfigure.ToolTip = activeCommon.ShowGJInfo((CFigureBase.BaseLine)selfigure);
                else if (selfigure is CFigureBase.BaseLine)
                    selfigure.ToolTip = activeCommon.ShowGJInfo((CFigureBase.BaseLine)selfigure);
            }
            // `Update` makes the figure take on the new tooltip text.
            selfigure.Update();
        }

        /// <summary>
        /// Lets the user type a command while the canvas has focus. Each letter goes into the
        /// command box, and focus then returns to the canvas so later keys still reach
        /// `vDraw1_KeyDown`.
        /// </summary>
        private void vDraw1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (char.IsLetter(e.KeyChar))
            {
                txt_Command.Focus();
                txt_Command.AppendText(e.KeyChar.ToString());
                vDraw.Focus();
            }
        }
        /// <summary>
        /// Keyboard shortcuts for the canvas: Delete erases the selection, Escape cancels,
        /// Space/Enter runs the typed command, F3 toggles snapping and F4 toggles ortho mode.
        /// </summary>
        private void vDraw1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                vDraw.Focus();
                DelComp();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // When no command is active, Escape is forwarded to the command box, which only
                // clears its text.
                if (vDraw.ActiveDocument.CommandAction.OpenLoops == 0)
                { //Cad区激活
                    txt_Command_KeyDown(null, e);
                }
                else
                {
                    // The axis size is restored from `GGlobal.AxisSize` before a running action is
                    // cancelled.
                    vDraw.ActiveDocument.ActionLayout.Render.GlobalProperties.AxisSize = GGlobal.AxisSize;
                    if (cadOperate.ActName == "continuecopy")
                    {
                        if (vdSelectionEntities != null && vdSelectionEntities.Count > 0) vdSelectionEntities.RemoveAll();
                        cadOperate.ActName = "";
                    }
                    DrawCancel();
                }
            }
            else if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return)
            {
                // Space and Enter behave exactly as in the command box. An empty box repeats the
                // last command stored in its `Tag`.
                txt_Command_KeyDown(null, e);
            }
            else if (e.KeyCode == Keys.F3)
            {
                // Toggling the check box raises `chk_捕捉_CheckedChanged`, which pushes the new snap
                // mode to the document.
                chk_捕捉.Checked = !chk_捕捉.Checked;
            }
            else if (e.KeyCode == Keys.F4)
            {
                chk_正交.Checked = !chk_正交.Checked;
            }

        }
        /// <summary>
        /// Copies the canvas grip selection into the "GRIPSELSET" selection held in
        /// `vdSelectionEntities`. Every edit command in this class then works on that copy.
        /// </summary>
        private void vDraw1_GripSelectionModified(object sender, vdLayout layout,
        vdSelection gripSelection)
        {
            vDraw.Focus();
            // The named selection is created on first use and reused after that, so the document
            // keeps one such set.
            if (vdSelectionEntities == null)
                vdSelectionEntities = vDraw.ActiveDocument.Selections.Add("GRIPSELSET");
            vdSelectionEntities.RemoveAll();
            vdFigure fig;
            foreach (vdFigure fig_loopVariable in gripSelection )
            {
                fig = fig_loopVariable;
                // Deleted figures can still be in the grip selection, so they are skipped and
                // editing commands never receive them.
                if (fig.Deleted) continue;
                vdSelectionEntities.AddItem(fig, true, vdSelection.AddItemCheck.Nochecking);
            }
        }
        /// <summary>
        /// Shows the cursor coordinates with three decimals, right-padded with spaces so each label
        /// keeps a steady width.
        /// </summary>
        private void vDraw1_MouseMoveAfter(MouseEventArgs e)
        {
            gPoint pt = vDraw.ActiveDocument.CCS_CursorPos();
            string strx = "X=" + pt.x.ToString("0.000");
            string stry = "Y=" + pt.y.ToString("0.000");
            int i;
            if (strx.Length < 15)
            {
                i = 1;
                // The loop adds 14 minus the current length in spaces, so a short label always
                // ends up 14 characters long. For example, "X=1.000" (7 characters) gets 7 spaces.
                // A label already 14 or longer is left unchanged.
                while ((i < 15 - strx.Length))
                {
                    strx = strx + " ";
                    i++;
                }
            }
            if (stry.Length < 15)
            {
                i = 1;
                while ((i < 15 - stry.Length))
                {
                    stry = stry + " ";
                    i++;
                }
            }
            vDrawMouseX.Text = strx;
            vDrawMouseY.Text = stry;
        }

        #endregion

        #region 前台的操作

        /// <summary>
        /// Runs a typed command when Enter or Space is pressed. Text is trimmed and lower-cased, so
        /// "M", " m " and "move" all select the same command.
        /// </summary>
        private void txt_Command_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                string str = txt_Command.Text.Trim().ToLower();
                // An empty entry falls back to the last successful command kept in `Tag`, so
                // pressing Enter again repeats it.
                if (str == "" && txt_Command.Tag != null) str = txt_Command.Tag as string;
                // The box and `actionName` are cleared and focus returns to the canvas before the
                // command starts, so the action gets the mouse picks.
                txt_Command.Text = "";
                actionName = "";
                vDraw.Focus();
                switch (str)
                {
                    case "copy":
                    case "cp":
                        cadOperate.ContinueCopy(vdSelectionEntities);
                        break;
                    case "delete":
                    case "erase":
                    case "e":
                        cadOperate.Erase(vdSelectionEntities);
                        break;
                    case "move":
                    case "m":
                        cadOperate.Move(vdSelectionEntities);
                        break;
                    case "array":
                    case "ar":
                        cadOperate.SetArray();
                        break;
                    case "mirror":
                    case "mi":
                        cadOperate.Mirror();
                        break;
                    case "pan":
                        MovePic();
                        break;
                    case "ze":
                    case "全屏缩放":
                        Zoom(0);
                        break;
                    case "zw":
                    case "窗口缩放":
                        Zoom(1);
                        break;
                    case "undo":
                    case "u":
                        UnDo();
                        break;
                    case "redo":
                    case "r":
                        ReDo();
                        break;
                    case "save":
                    case "s":
                        break;
                    case "line":
                    case "l":
                        btn_Line_Click(null, null);
                        break;
                    case "pline":
                    case "pl":
                    case "p":
                        btn_PLine_Click(null, null);
                        break;
                    case "arc":
                    case "a":
                        btn_Arc_Click(null, null);
                        break;
                    case "point":
                    case "pt":
                        btn_Point_Click(null, null);
                        break;
                    case "ptaddlength":
                    case "pal":
                        btn_PointAddLine_Click(null, null);
                        break;
                    // Unknown text is blanked, so it never replaces the remembered command in
                    // `Tag`.
                    default: str = ""; break;
                }
                if (str != "") txt_Command.Tag = str;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                txt_Command.Text = "";
            }
        }

        /// <summary>
        /// Switching between the component and component-group tabs carries the selected `Major`
        /// over, so both panels show the same one.
        /// </summary>
        private void tabControl2_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            GJTabChangedEvent();
            if (e.NewTab.Name == "tab_Comp")
            {
                cComponent1.Major = cCompGroup1.Major;
            }
            else if (e.NewTab.Name == "tab_CompGroup")
            {
                cCompGroup1.Major = cComponent1.Major;
            }
        }
        /// <summary>
        /// The statistics panel is recalculated with `CalPic` just before it is shown. Hiding it
        /// only collapses the panel.
        /// </summary>
        private void btn_ShowTable_Click(object sender, EventArgs e)
        {
            if (btn_ShowTable.Checked)
            {
                CalPic();
                splitContainer4.Panel2Collapsed = false;
            }
            else
            {
                splitContainer4.Panel2Collapsed = true;
            }
        }
        /// <summary>
        /// Each layer and picture button below calls one `activeCommon` routine, then fully redraws
        /// so the changed visibility or colour appears at once.
        /// </summary>
        private void btn_LayerManage_Click(object sender, EventArgs e)
        {
            activeCommon.LayerManage();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_PicInVisible_Click(object sender, EventArgs e)
        {
            activeCommon.HidePic();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_PicVisible_Click(object sender, EventArgs e)
        {
            activeCommon.ShowPic();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_PicFade_Click(object sender, EventArgs e)
        {
            // Argument 1 fades the base-picture colours, and 0 (the handler below) restores them.
            activeCommon.OperateDTPicColor(1);
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_PicFadeResume_Click(object sender, EventArgs e)
        {
            activeCommon.OperateDTPicColor(0);
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_ShowAll_Click(object sender, EventArgs e)
        {
            activeCommon.ShowAllLayer();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_HidLayerSelected_Click(object sender, EventArgs e)
        {
            activeCommon.SetLayerInVisible();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_ShowLayerSelected_Click(object sender, EventArgs e)
        {
            activeCommon.SetLayerVisible();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_DelPic_Click(object sender, EventArgs e)
        {
            activeCommon.DelPic();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_EditPic_Click(object sender, EventArgs e)
        {

        }
        private void btn_DTLayerManage_Click(object sender, EventArgs e)
        {
            activeCommon.DTLayerManage();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Cancels the current drawing action and hides the height input panel, in the same way as
        /// a right-click.
        /// </summary>
        private void btn_取消_Click(object sender, EventArgs e)
        {
            DrawCancel();
            frmHeight.Visible = false;

        }
        private void tab_移动_Click(object sender, EventArgs e)
        {
            MessageMoveEntity();
        }
        private void tab_复制_Click(object sender, EventArgs e)
        {
            MessageCopyEntity();
        }
        private void tab_删除_Click(object sender, EventArgs e)
        {
            MessageDeleteEntity();
        }
        private void tab_镜像_Click(object sender, EventArgs e)
        {
            MessageMirror();
        }
        private void tab_阵列_Click(object sender, EventArgs e)
        {
            MessageArray();
        }
        private void btn_旋转_Click(object sender, EventArgs e)
        {
            MessageRotate();
        }
        /// <summary>
        /// `MessageFormate` starts the formatting action, and the redraw shows its immediate
        /// effect.
        /// </summary>
        private void btn_Formate_Click(object sender, EventArgs e)
        {
            MessageFormate();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void btn_Formate_MouseDown(object sender, MouseEventArgs e)
        {

        }
        private void mbtn_Formate_Click(object sender, EventArgs e)
        {
            this.cadOperate.FormatEntity();
            vDraw.ActiveDocument.Redraw(true);



        }
        private void tab_阵列_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_选层显示_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_选层显示_Click(object sender, EventArgs e)
        {
            MessageShowLayer();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void tab_选层隐藏_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_选层隐藏_Click(object sender, EventArgs e)
        {
            MessageHidLayer();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void tab_移动_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_复制_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_删除_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void tab_镜像_MouseDown(object sender, MouseEventArgs e)
        {
        }
        private void btn_旋转_MouseDown(object sender, MouseEventArgs e)
        {
        }
        #endregion

        #region 操作

        /// <summary>
        /// These public wrappers let callers outside the control run the same edits as the command
        /// box on the current `vdSelectionEntities`, then redraw.
        /// </summary>
        public void MoveComp()
        {
            cadOperate.Move(vdSelectionEntities);
            vDraw.ActiveDocument.Redraw(true);
        }
        public void CopyComp()
        {
            cadOperate.ContinueCopy(vdSelectionEntities);
            vDraw.ActiveDocument.Redraw(true);
        }
        public void DelComp()
        {
            cadOperate.Erase(vdSelectionEntities);
            vDraw.ActiveDocument.Redraw(true);
        }
        public void MirrorComp()
        {
            cadOperate.Mirror();
            vDraw.ActiveDocument.Redraw(true);
        }
        public void RotateComp()
        {
            cadOperate.Rotate(vdSelectionEntities);
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// The array action gets no redraw here, unlike the other edits.
        /// </summary>
        public void ArrayComp()
        {
            cadOperate.SetArray();
        }
        public void MovePic()
        {
            MessageMovePic();
        }
        /// <summary>
        /// Updates the system number of the selected entities and reloads the system-number list
        /// only when `UpdateCompSysNo` reports success.
        /// </summary>
        private void mbtn_UpdateSysNo_Click(object sender, EventArgs e)
        {
            if (vdSelectionEntities == null || vdSelectionEntities.Count == 0)
            {
                MessageBox.Show("请选择实体!");
            }
            else
            {
                if(activeCommon.UpdateCompSysNo(vdSelectionEntities))
                cSystemNo1.LoadSystemNo();//刷新
            }
        }
        /// <summary>
        /// Height editing needs exactly one selected figure. Zero or several selections show a
        /// prompt in both the command box and a message box.
        /// </summary>
        private void mbtn_UpdateHeight_Click(object sender, EventArgs e)
        {
            if (vdSelectionEntities == null || vdSelectionEntities.Count == 0 || vdSelectionEntities.Count > 1)
            {
                txt_Command.Text = "请选择单个构件";
                MessageBox.Show("请选择单个构件!");
            }
            else
            {
                MiviTro.Professional.vdPrimaries.vdFigure vf = vdSelectionEntities[0];

                // Only point and line components have a height. Other figure types are left
                // unchanged with no message.
                if (vf is CFigureBase.PointClass || vf is CFigureBase.BaseLine)
                {
                    activeCommon.UpdateHeight(vf);
                }

            }
        }
        private void mbtn_取消系统编号_Click(object sender, EventArgs e)
        {
            if (vdSelectionEntities == null || vdSelectionEntities.Count == 0)
            {
                MessageBox.Show("请选择实体!");
            }
            else
            {
                // Cancelling system numbers changes data, so the user must confirm with OK first.
                if (MessageBox.Show("是否取消所选实体的系统编号,请确认?", "提示：", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    activeCommon.CancelCompSysNo(vdSelectionEntities);
            }
        }
        private void mbtn_Del_Click(object sender, EventArgs e)
        {
            cadOperate.Erase(vdSelectionEntities);
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// After the copy action starts, both selection sets are emptied so the copied source does
        /// not stay highlighted.
        /// </summary>
        private void mbtn_Copy_Click(object sender, EventArgs e)
        {
            cadOperate.ContinueCopy(vdSelectionEntities);
            ClearvdSelectionEntities();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void mbtn_HideLayer_Click(object sender, EventArgs e)
        {
            activeCommon.SetLayerInVisible();
            vDraw.ActiveDocument.Redraw(true);
        }
        private void mbtn_Find_Click(object sender, EventArgs e)
        {
            SearchComp();
        }
        /// <summary>
        /// Opens the component search form. When something is selected, the name of the first
        /// selected entity's base-data row is used as the search text.
        /// </summary>
        public void SearchComp()
        {
            try
            {
                if (vdSelectionEntities != null && vdSelectionEntities.Count > 0)
                {
                    CGCLDataService.GCLDataSet.UBaseDataRow dr = PelteDor.CommonMethod.GetUBaseRow(vdSelectionEntities[0]);
                    if (dr != null) searchComp.pSearchGJName = dr.Name.ToString();
                }
                searchComp.ShowSearchForm();
                // The search name is reset after the form is shown, so a later search without a
                // selection starts empty.
                searchComp.pSearchGJName = "";
            }
            catch { }
        }
        /// <summary>
        /// Pastes the story-level clipboard by cloning `copySelEntities` into the drawing,
        /// redrawing and saving the current picture node. With nothing copied it does nothing.
        /// </summary>
        private void mbtn_StoryPaste_Click(object sender, EventArgs e)
        {
            if (copySelEntities == null || copySelEntities.Count == 0) return;
            cadOperate.CloneEntities(this.copySelEntities);
            ReDrawAll(vDraw);
            vDraw.ActiveDocument.Redraw(true);
            SavePic(CurPicNode);
        }
        /// <summary>
        /// Replaces the story clipboard with the current selection. The entries are added without
        /// duplicate checks.
        /// </summary>
        private void mbtn_StoryCopy_Click(object sender, EventArgs e)
        {
            copySelEntities.RemoveAll();
            copySelEntities.AddRange(vdSelectionEntities, vdSelection.AddItemCheck.Nochecking);
        }
        private void mbtn_显示设置_Click(object sender, EventArgs e)
        {

        }
        private void mbtn_查看属性_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region 捕捉
        /// <summary>
        /// Flips the ortho check box. Its change handler then sets the document's `OrthoMode`.
        /// </summary>
        public void Set正交()
        {
            chk_正交.Checked = !chk_正交.Checked;
        }
        private void chk_正交_CheckedChanged(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.OrthoMode = chk_正交.Checked;
            // `btn正交` is toggled rather than set from the check box, so the two stay matched only
            // if they start in opposite states.
            btn正交.Checked = !btn正交.Checked;
        }
        /// <summary>
        /// The five snap-type boxes can only be used while snapping is on. Their checked state is
        /// kept, so turning snapping back on restores the same modes.
        /// </summary>
        private void chk_捕捉_CheckedChanged(object sender, EventArgs e)
        {
            if (!chk_捕捉.Checked)
            {
                chk_端点.Enabled = false;
                chk_交点.Enabled = false;
                chk_垂足.Enabled = false;
                chk_圆心.Enabled = false;
                chk_中心点.Enabled = false;
            }
            else
            {
                chk_端点.Enabled = true;
                chk_交点.Enabled = true;
                chk_垂足.Enabled = true;
                chk_圆心.Enabled = true;
                chk_中心点.Enabled = true;
            }
            捕捉Value();
            Set捕捉();
        }
        /// <summary>
        /// Combines the checked snap types into one `OsnapMode` flag value. For example, endpoint
        /// plus intersection gives `END | ISECT`, and nothing checked leaves `NONE`. The master
        /// switch is stored separately in `osnap`.
        /// </summary>
        private void 捕捉Value()
        {
            OsnapMode o = OsnapMode.NONE;
            if (chk_端点.Checked)
            {
                o |= OsnapMode.END;
            }
            if (chk_中心点.Checked)
            {
                o |= OsnapMode.MID;
            }
            if (chk_圆心.Checked)
            {
                o |= OsnapMode.CEN;
            }
            if (chk_垂足.Checked)
            {
                o |= OsnapMode.PER;
            }
            if (chk_交点.Checked)
            {
                o |= OsnapMode.ISECT;
            }
            osnap = chk_捕捉.Checked;
            oMode = o;
        }
        /// <summary>
        /// Applies the stored snap state to the document: the combined flags when snapping is on,
        /// `DISABLE` otherwise.
        /// </summary>
        private void Set捕捉()
        {
            if (osnap) vDraw.ActiveDocument.osnapMode = oMode;
            else vDraw.ActiveDocument.osnapMode = OsnapMode.DISABLE;
        }
        private void chk_端点_CheckedChanged(object sender, EventArgs e)
        {
            捕捉Value();
            Set捕捉();
        }
        private void chk_交点_CheckedChanged(object sender, EventArgs e)
        {
            捕捉Value();
            Set捕捉();
        }
        private void chk_垂足_CheckedChanged(object sender, EventArgs e)
        {
            捕捉Value();
            Set捕捉();
        }
        private void chk_圆心_CheckedChanged(object sender, EventArgs e)
        {
            捕捉Value();
            Set捕捉();
        }
        private void chk_中心点_CheckedChanged(object sender, EventArgs e)
        {
            捕捉Value();
            Set捕捉();
        }
        /// <summary>
        /// The snap mode is reapplied each time an action starts, so every command uses the current
        /// check-box settings.
        /// </summary>
        private void vDraw1_ActionStart(object sender, string actionName, ref bool cancel)
        {
            Set捕捉();
        }
        #endregion

        #region

        /// <summary>
        /// Importing a design drawing needs a current picture id. A blank id does nothing.
        /// </summary>
        private void btn_导入设计图_Click(object sender, EventArgs e)
        {
            if (CurPicId.Trim() == "") return;
            storyPic.ImportDraw(CurPicId);
        }

        /// <summary>
        /// 查找图层
        /// </summary>
        /// <param name="LayerName"></param>
        /// <param name="add">如果不存在则新增图层</param>
        /// <returns></returns>
        public vdLayer FindLayerByName(string LayerName, bool add)
        {
            // Looks the layer up by name, creates it when `add` is true and it is missing, and
            // always unfreezes the layer it returns.
            vdLayer layer = null;
            layer = vDraw1.ActiveDocument.Layers.FindName(LayerName);
            if (add)
            {
                if (layer == null)
                {
                    layer = vDraw1.ActiveDocument.Layers.Add(LayerName);
                }
            }
            layer.Frozen = false;
            return layer;
        }
        /// <summary>
        /// Saves the canvas document to `picname`, creating the target folder first so that
        /// `SaveAs` has a directory to write into.
        /// </summary>
        public void SaveDraw(string picname, int FloorId)
        {
            string dir = Path.GetDirectoryName(picname);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            vDraw1.ActiveDocument.SaveAs(picname);
        }

        /// <summary>
        /// 删除引用图块关联的参考图文件
        /// </summary>
        /// <param name="vb"></param>
        private void DelRefPic(vdBlock vb)
        {
            // Collects the image files used by the referenced drawing, strips the images from that
            // drawing and saves it, then deletes the image files and finally the reference file
            // itself.
            if (null == vb) return;
            string xref = vb.ExternalReferencePath;
            StringBuilder strImgList = new StringBuilder();
            vdDocument doc = vb.ExternalReference;
            if (doc == null) return;
            for (int i = 0; i < doc.Images.Count; i++)
            {
                string path = doc.Images[i].FileName;
                if (File.Exists(path))
                {
                    // Paths are joined with '*' as a separator, which cannot appear in a Windows
                    // file name.
                    strImgList.Append(path);
                    strImgList.Append("*");
                }
            }
            doc.Images.RemoveAll();
            // The referenced drawing is saved without its images before the files are deleted.
            doc.SaveAs(doc.FileName, (System.Drawing.Image)null);
            // The trailing separator leaves an empty last entry, which the `img != ""` check
            // skips.
            string[] imglist = strImgList.ToString().Split('*');
            foreach (string img in imglist)
            {
                try
                {
                    // Each file is deleted on its own and failures are ignored, so one locked
                    // image does not stop the rest.
                    if (img != "") File.Delete(img);
                }
                catch
                {

                }
            }
            // `xref` may be a relative path. It is resolved against the process current directory,
            // which `ImportDraw` sets to the picture folder.
            if (File.Exists(xref)) File.Delete(xref);
        }
        /// <summary>
        /// 导入电子图
        /// </summary>
        /// <param name="style">图纸样式</param>
        public void ImportDraw(int style)
        {
            // Imports a drawing the user picks as the only base drawing on the locked "底图" layer,
            // then saves and reopens the current picture.
            vdBlock vb = null;
            vdLayer layer = null;

            PelteDor.PicManage.frmDrawingImport frm = new PelteDor.PicManage.frmDrawingImport();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                double scale;
                // The scale is checked before anything in the document changes.
                if (!double.TryParse(frm.textBoxItem1.TextBox.Text, out scale))
                {
                    frm.Dispose();
                    return;
                }
                layer = vDraw1.ActiveDocument.Layers.FindName("底图");
                if (layer != null)
                {
                    // An existing "底图" layer means a base drawing is already present, and the user
                    // must agree before it is replaced.
                    if (MessageBox.Show("新底图将会替换原有底图，是否继续？", "系统信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        frm.Dispose();
                        return;
                    }
                }
                layer = FindLayerByName("底图", true);

                // Any earlier "myblock" is removed together with its reference files, so the new
                // block is built with the new reference path.
                if (null != vDraw1.ActiveDocument.Blocks.FindName("myblock"))
                {//引用路径可能更新 所以重新创建                    
                    vdBlock findblock = null;
                    findblock = vDraw1.ActiveDocument.Blocks.FindName("myblock");

                    DelRefPic(findblock);
                    vDraw1.ActiveDocument.Blocks.RemoveItem(findblock);
                }
                vb = vDraw1.ActiveDocument.Blocks.Add("myblock");

                string file_Path = CProjectManage.ProjectManage.ProjectNameWithPath + "\\vdrawfile\\vdrawpic\\";
                if (!Directory.Exists(file_Path))
                {
                    Directory.CreateDirectory(file_Path);
                }
                Environment.CurrentDirectory = file_Path;
                string newPath = "..\\refpic\\" + Path.GetFileName(frm.newfile);
                vb.ExternalReferencePath = newPath;
                // The inserted reference plan is scaled uniformly: the same text box value is used
                // for both X and Y scale, and rotation is always zero. A non-numeric entry ends
                // the import before anything is changed.
                vDraw1.ActiveDocument.CommandAction.CmdInsert(vb.Name, frm.LeftDownPoint, scale, scale, 0.0);

                //插入放到底图层
                vdFigure draw = vDraw1.ActiveDocument.ActiveLayOut.Entities[vDraw1.ActiveDocument.ActiveLayOut.Entities.Count - 1];
                // After the insert, the last entity in the layout is taken to be the new block
                // reference and moved onto the base-drawing layer.
                draw.Layer = layer;

                // The inserted drawing is moved to a new place in the layout's entity order.
                vDraw1.ActiveDocument.ActiveLayOut.Entities.ChangeOrder(draw, true);

                // Locking the layer keeps the base drawing out of picking in `GetEntityFromPoint`
                // and out of editing.
                layer.Lock = true;//锁定图层


                // Zoom extents makes the whole imported drawing visible.
                vDraw1.ActiveDocument.CommandAction.Zoom("E", "USER", "USER");

                string picname = CProjectManage.ProjectManage.ProjectNameWithPath + "\\vdrawfile\\vdrawpic\\" + CurPicId + ".vdcl";
                // The picture is saved as "<CurPicId>.vdcl" in the picture folder and then
                // reopened. `int.Parse` throws if `CurPicId` is not an integer.
                SaveDraw(picname, int.Parse(CurPicId));
                vDraw1.ActiveDocument.Open(picname);

                //复制引用图纸文字样式
                if (vb != null && vb.ExternalReference != null)
                {
                    // Font files and width factors of the referenced drawing's text styles are
                    // copied to same-named styles in the current document. Styles without a match
                    // are skipped.
                    foreach (vdTextstyle ts in vb.ExternalReference.TextStyles)
                    {
                        vdTextstyle curts = vDraw1.ActiveDocument.TextStyles.FindName(ts.Name);
                        if (curts != null)
                        {
                            curts.FontFile = ts.FontFile;
                            curts.BigFontFile = ts.BigFontFile;
                            curts.WidthFactor = ts.WidthFactor;
                        }
                    }
                }
            }
            // The import dialog is disposed on every path that reaches here, including cancel.
            frm.Dispose();

        }

        #endregion

        /// <summary>
        /// Opens the accessory generation form.
        /// </summary>
        private void btn_生成管件_Click(object sender, EventArgs e)
        {
            creatAccessory.ShowFrm();
        }

        /// <summary>
        /// Runs the duplicate component check on the drawing.
        /// </summary>
        private void btn_重复校验_Click(object sender, EventArgs e)
        {
            repeatCheck.DupCheck();
        }
        private void btn_绘点穿桥架_Click(object sender, EventArgs e)
        {

        }

        private void btn_画线穿桥架_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Places bridge crossing points for either the current component group or the single
        /// component given by `CompNumber`, depending on `CurOperateIsGroup`.
        /// </summary>
        private void btn_绘点穿桥架_MouseDown(object sender, MouseEventArgs e)
        {
            PelteDor.Story.ManualDrawEntity.DrawBridge drawBridge = new PelteDor.Story.ManualDrawEntity.DrawBridge(vDraw,useDataSet,manualDrawEntity);
            if (CurOperateIsGroup)
                drawBridge.PointBridge();
            else drawBridge.PointBridge(CompNumber);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Edits the shared `DrawBridge` laying settings in a dialog. Values are written back only
        /// when the dialog is not cancelled, and "do not show" is stored as the inverse flag
        /// `IsShowLayBridgeStyle`.
        /// </summary>
        public void ShowLayBridgeStyleSetting(bool isMainSet)
        {
            frmLayBridgeStyle frm = new frmLayBridgeStyle();
            //赋初值
            frm.LayOperate = PelteDor.Story.ManualDrawEntity.DrawBridge.LayOperate;
            frm.LayStyle = PelteDor.Story.ManualDrawEntity.DrawBridge.LayStyle;
            frm.IsNotShow = !PelteDor.Story.ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle;
            frm.IsMainSet = isMainSet;
            if (frm.ShowDialog() == DialogResult.Cancel)
            {
                frm.Dispose();
                return;
            }
            PelteDor.Story.ManualDrawEntity.DrawBridge.LayOperate = frm.LayOperate;
            PelteDor.Story.ManualDrawEntity.DrawBridge.LayStyle = frm.LayStyle;
            PelteDor.Story.ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle = !frm.IsNotShow;
            frm.Dispose();
        }

        private void btn_画线穿桥架_MouseDown(object sender, MouseEventArgs e)
        {
            // Drawing a bridge line needs a current base-data row. Without one the button does
            // nothing.
            if(CurBaseRow==null)return;
            //永久属性设置
            if (PelteDor.Story.ManualDrawEntity.DrawBridge.IsShowLayBridgeStyle)
            {
                // The style dialog appears before drawing only while the user has not turned it
                // off.
                this.ShowLayBridgeStyleSetting(false);
            }
            DrawContinueBridge();

            // The height panel switches to the common layout for the continuous bridge drawing.
            SetFrmHeightStyle(PelteDor.Story.frmHeight.ShowType.enCommon);
        }
        /// <summary>
        /// Breaks the selected component groups apart, then clears the selection so the broken-up
        /// groups are not still selected.
        /// </summary>
        private void btn_分解构件组_Click(object sender, EventArgs e)
        {
            cadOperate.DisassembleGJZ(vdSelectionEntities);
            ClearvdSelectionEntities();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Empties both this control's grip selection copy and the document selection at index 1.
        /// Nothing is cleared while `vdSelectionEntities` has never been created.
        /// </summary>
        private void ClearvdSelectionEntities()
        {
            if (vdSelectionEntities != null)
            {
                vdSelectionEntities.RemoveAll();
                vDraw.ActiveDocument.Selections[1].RemoveAll();
            }
        }

        /// <summary>
        /// Opens the group editor for exactly one selected line or point figure that carries
        /// attached components. Any other selection is rejected with a message.
        /// </summary>
        private void btn_编辑构件组_Click(object sender, EventArgs e)
        {
            if(vdSelectionEntities==null || vdSelectionEntities.Count==0)
            {
                MessageBox.Show("请选择构件组！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (vdSelectionEntities.Count > 1)
            {
                MessageBox.Show("请选择单个构件组，多个无效！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            vdFigure  selfig = vdSelectionEntities[0];
            MiviTro.Generics.vdArray<CFigureBase.XDItem> XDItems = null ;
            string GJItemStr = "";
            if (selfig is CFigureBase.BaseLine)
            {
                XDItems = ((CFigureBase.BaseLine)selfig).AttachedGJS;  
            }
            else if(selfig is CFigureBase.PointClass)
            {
                XDItems = ((CFigureBase.PointClass)selfig).AttachedGJS;
            }
            // A figure with no attached component list, or of another type, is not treated as a
            // group.
            if (XDItems == null || XDItems.Count == 0)
            {
                MessageBox.Show("请选择构件组！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The group's item list is built as a string from the figure and passed to the editor
            // together with the figure.
            GJItemStr = GetGroupItemList(selfig);
            EditGroups(selfig,GJItemStr);
            
        }
    }
}
