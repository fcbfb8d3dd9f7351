/*
 * Handles the story control's commands for editing groups of components attached to drawing
 * figures, editing single quantities, working on the two tree grids (cGrid_TableList for table
 * items, cGrid_List for quantities), running and saving calculations, stepping through found
 * components, zooming, measuring, undo/redo and opening the recognition tools. Group editing runs
 * from EditGroups through GetEditGroupSelection, which picks the source figure alone, user-drawn
 * windows (GetZoneEditGroupSelection) or the whole layout. CheckVaildGroups then keeps candidates
 * whose GetGroupItemList signature equals the source's. Table handlers resolve the selected grid
 * row with GetTableRow, GetTableParentRow or GetTableNodePropRow and pass its "DataRow" value to
 * tableOp: level-0 nodes are read as component property rows and level-1 nodes as amount rows.
 * Several tools are created on first click and kept in fields for later clicks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdCollections;
using DevComponents.DotNetBar;
using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Actions;
using System.IO;
using WelmeDex;
using CGCLDataService;
using MiviTro.Serialize;
using MiviTro.Generics;
using CFigureBase;
using MiviTro.Professional.ActionUtilities;
namespace GCLControls
{
    public partial class ActiveStory : UserControl
    {
        #region 编辑构件组

        /// <summary>
        /// 获取构件属性链表
        /// </summary>
        /// <param name="vdf"></param>
        /// <returns></returns>
        private string GetGroupItemList(vdFigure vdf)
        {
            // Builds a comma-joined signature from the figure's own TypeID followed by each
            // attached item's TypeID in list order; for example, TypeID 12 with attached items
            // typed 3 and 5 gives "12,3,5". A figure that is neither BaseLine nor PointClass
            // yields an empty string.
            MiviTro.Generics.vdArray<XDItem> items = null;
            string fir = "";
            if (vdf is BaseLine)
            {
                BaseLine bl = vdf as BaseLine;
                items = bl.AttachedGJS;
                fir = bl.TypeID.ToString();
            }
            else if (vdf is PointClass)
            {
                PointClass pointCls = vdf as PointClass;
                items = pointCls.AttachedGJS;
                fir = pointCls.TypeID.ToString();
            }
            // With no attached list the signature is just the figure's TypeID, with no comma.
            if (items == null) return fir;
            // List order is kept, so two groups holding the same members in a different order
            // produce different signatures and will not match in CheckVaildGroups.
            foreach (LineItem item in items)
            {
                fir += "," + item.TypeID.ToString();
            }

            return fir;
        }
        /// <summary>
        /// 编辑构件组
        /// </summary>
        /// <param name="sourceVdf"></param>
        /// <param name="groupList"></param>
        private void EditGroups(vdFigure sourceVdf, string groupList)
        {
            // The first dialog picks the edit scope as a style code ("A", "B" or "C", resolved in
            // GetEditGroupSelection); cancelling ends before anything is selected or changed.
            PelteDor.EditGroup.frmEditGroupStyle fe = new PelteDor.EditGroup.frmEditGroupStyle();
            if (fe.ShowDialog() == DialogResult.Cancel)
            {
                fe.Dispose();
                return;
            }

            string editStyle = fe.EditStyle;
            // In scopes B and C only figures whose signature equals groupList exactly are edited;
            // scope A takes the source figure without that check.
            vdSelection editGroupSel = GetEditGroupSelection(sourceVdf, groupList,editStyle);
            // Empty covers a window pick the user aborted straight away and a layout with no
            // matching group.
            if (editGroupSel == null || editGroupSel.Count == 0)
            {
                MessageBox.Show("没有匹配的构件组！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
             
            // The second dialog is seeded from the source figure; its new base row, MainNum and
            // VDArray are then applied to every figure in the chosen selection.
            PelteDor.EditGroup.FrmEditGroup fr = new PelteDor.EditGroup.FrmEditGroup();
            fr.InitData(sourceVdf);
            if (fr.ShowDialog() == DialogResult.OK)
            {
                GCLDataSet.UBaseDataRow newRow = null;
                newRow = fr.NewBaseRow;
                // When the dialog yields no new base row, only the attached component array is
                // replaced; type, name, layer, colour and counts keep their old values.
                foreach (vdFigure vdf in editGroupSel)
                {
                    if (newRow != null)
                    {
                        //构件图层，颜色赋值
                        compProperty.SetLayerColor(vdf, newRow);
                        // Lines take their name and pen width from the row; points instead get a
                        // block file path made of m_blockPath, the template's block name and
                        // ".vdf".
                        if (vdf is BaseLine)
                        {
                            (vdf as BaseLine).TypeID = newRow.ID.ToString();
                            (vdf as BaseLine).Text = newRow.Name.ToString();

                            // The width is read from the row's "ppLineWidth" property through
                            // compProperty.
                            vdf.PenWidth = compProperty.GetUCompPenWidth(newRow, "ppLineWidth");
                            (vdf as BaseLine).Nums = fr.MainNum;
                        }
                        else if (vdf is PointClass)
                        {
                            (vdf as PointClass).TypeID = newRow.ID.ToString();
                            (vdf as PointClass).BlockPath = m_blockPath + newRow.CompTemplateRow.BlockName + ".vdf";
                            (vdf as PointClass).TextString = newRow.Name.ToString();
                            (vdf as PointClass).Nums = fr.MainNum;
                        }
                    }
                    // Runs for each figure whether or not a new base row was chosen, so the
                    // attached list is always overwritten from the dialog.
                    if (vdf is BaseLine)
                        (vdf as BaseLine).AttachedGJS = fr.VDArray;
                    else if (vdf is PointClass)
                        (vdf as PointClass).AttachedGJS = fr.VDArray;
                }

                // A single redraw after all figures are updated shows every changed colour and
                // width at once.
                vDraw.ActiveDocument.Redraw(true);
            }
            fr.Dispose();
        }
        /// <summary>
        /// 获取编辑构件组的选择集
        /// </summary>
        /// <param name="vdf"></param>
        /// <param name="groupList"></param>
        /// <param name="editStyle"></param>
        /// <returns></returns>
        private vdSelection GetEditGroupSelection(vdFigure vdf, string groupList,string editStyle)
        {
            vdDocument tmpDoc = vDraw.ActiveDocument;
            vdSelection editGroupSel = new vdSelection();
            // Style "A" edits only the source figure, "B" lets the user draw windows and "C" scans
            // every entity of the active layout. Any other code returns the empty selection
            // created above.
            switch (editStyle)
            {
                case "A":
                    editGroupSel.AddItem(vdf, true);
                    break;
                case "B":
                    editGroupSel = GetZoneEditGroupSelection(tmpDoc, groupList);
                    break;
                case "C":
                    vdSelection tmpSel = new vdSelection();
                    // Layout entities are copied into a temporary selection so that the same
                    // filter used for window picks can be applied to them.
                    foreach (vdFigure tmpVdf in tmpDoc.ActiveLayOut.Entities)
                    {
                        tmpSel.AddItem(tmpVdf, true);
                    }
                    editGroupSel = CheckVaildGroups(tmpSel, groupList);
                    break;
            }
            return editGroupSel;
        }

        /// <summary>
        /// 获取区域选择
        /// </summary>
        /// <param name="tmpDoc"></param>
        /// <param name="groupList"></param>
        /// <returns></returns>
        private vdSelection GetZoneEditGroupSelection(vdDocument tmpDoc, string groupList)
        {
            // A named document selection serves as scratch space; RemoveAll clears anything left
            // in it before picking starts.
            vdSelection tmpSelection = tmpDoc.Selections.Add("editGrouptmpSel");
            //清除选择集
            tmpSelection.RemoveAll();

            vdSelection validSelection = new vdSelection();
            try
            {
                // Loops until the user cancels either the first point or the window drag. Each
                // window that catches entities replaces validSelection, so the result reflects the
                // last such window drawn before cancelling.
                while (true)
                {
                    //获取起始点
                    gPoint startPt = (gPoint)tmpDoc.ActionUtility.getUserPoint();
                    // A null point means the pick was cancelled; the scratch selection is taken
                    // out of the document before returning.
                    if (startPt == (gPoint)null)
                    {
                        tmpDoc.Selections.RemoveItem(tmpSelection);
                        return validSelection;
                    }
                    gPoint endPt;
                    //获取终点 
                    vdSelection tmpSelhilight;
                    // Once the window drag succeeds, the second corner is taken from
                    // CCS_CursorPos; any other status ends the loop like a cancel.
                    if (tmpDoc.ActionUtility.getUserStartWindowSelection(startPt, out tmpSelhilight) == StatusCode.Succeeded)
                    {
                        endPt = tmpDoc.CCS_CursorPos();
                    }
                    else
                    {
                        tmpDoc.Selections.RemoveItem(tmpSelection);
                        return validSelection;
                    }
                    //绘制矩形区域框
                    gPoints tmpPts = new gPoints();
                    tmpPts.RemoveAll();
                    // Corners are added in the order start, (start.x, end.y), end, (end.x,
                    // start.y); for example, start (0,0) and end (10,5) give (0,0), (0,5), (10,5),
                    // (10,0).
                    tmpPts.Add(startPt);
                    tmpPts.Add(new gPoint(startPt.x, endPt.y));
                    tmpPts.Add(endPt);
                    tmpPts.Add(new gPoint(endPt.x, startPt.y));
                    //获取选择集
                    if (startPt.x < endPt.x)
                    {
                        // Dragging with start.x < end.x selects with InBox; otherwise CloseBox is
                        // used, including when both x values are equal.
                        tmpSelection.Select(RenderSelect.SelectingMode.InBox, tmpPts);
                    }
                    else
                    {
                        tmpSelection.Select(RenderSelect.SelectingMode.CloseBox, tmpPts);
                    }
                    //判断构件是否符合要求
                    if (tmpSelection.Count > 0)
                    {
                        validSelection = CheckVaildGroups(tmpSelection, groupList);
                    }
                    //清除选择集
                    tmpDoc.Selections.RemoveItem(tmpSelection);
                }
            }
            catch { }
            // An exception thrown while picking is swallowed, and whatever matched before it is
            // returned.
            return validSelection;
        }

        /// <summary>
        /// 检查合法构件
        /// </summary>
        /// <param name="checkedSelection"></param>
        /// <param name="groupList"></param>
        /// <returns></returns>
        private vdSelection CheckVaildGroups(vdSelection checkedSelection, string groupList)
        {
            // Keeps only BaseLine or PointClass figures flagged IsGroup whose signature equals
            // groupList exactly; other figure types and ungrouped figures are skipped. Matches go
            // into a new selection, and the input selection is not modified.
            vdSelection tmpSelection = new vdSelection();
            foreach (vdFigure tmpVdf in checkedSelection)
            {
                if (tmpVdf is BaseLine)
                {
                    if (!(tmpVdf as BaseLine).IsGroup)
                    {
                        continue;
                    }
                }
                else if (tmpVdf is PointClass)
                {
                    if (!(tmpVdf as PointClass).IsGroup)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
                string tmpGroupList = GetGroupItemList(tmpVdf);
                if (tmpGroupList == groupList)
                {
                    tmpSelection.AddItem(tmpVdf, true);
                }
            }
            return tmpSelection;
        }

        #endregion
        #region 修改构件数量

        private void mbtn_编辑构件数量_Click(object sender, EventArgs e)
        {
            if (vdSelectionEntities == null || vdSelectionEntities.Count == 0)
            {
                MessageBox.Show("请选择构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Only the first selected entity is edited; any others in the selection are ignored.
            vdFigure vdf = vdSelectionEntities[0];
            vdArray<XDItem> vda = null;
            if (vdf is BaseLine)
                vda = (vdf as BaseLine).AttachedGJS;
            else if (vdf is PointClass)
                vda = (vdf as PointClass).AttachedGJS;
            // A figure with a non-empty attached list is a group, so the user is sent to the group
            // editor, which sets Nums through its own dialog.
            if (vda != null && vda.Count > 0)
            {
                MessageBox.Show("构件组请选择[编辑构件组]修改！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // These defaults remain when the figure is neither type: the dialog opens with "1" and
            // an empty name, and its result is written nowhere.
            string pNums = "1";
            string compname = "";
            if (vdf is BaseLine)
            {
                pNums = (vdf as BaseLine).Nums;
                compname = (vdf as BaseLine).Text;
            }
            else if (vdf is PointClass)
            {
                pNums = (vdf as PointClass).Nums;
                compname = (vdf as PointClass).TextString;
            }
            PelteDor.Story.frmEditNumb fe = new PelteDor.Story.frmEditNumb();
            fe.PNumb = pNums;
            fe.CompName = compname;
            if (fe.ShowDialog() == DialogResult.OK)
            {
                if (vdf is BaseLine)
                    (vdf as BaseLine).Nums = fe.PNumb;
                else if (vdf is PointClass)
                    (vdf as PointClass).Nums = fe.PNumb;
            }
        }

        #endregion

        #region 生成支架
        private void btn_生成支架_Click(object sender, EventArgs e)
        {
            // Created on the first click and reused afterwards, so later clicks show the same
            // instance.
            if (distributeZJ == null)
                distributeZJ = new PelteDor.DrawOperate.DistributeZJ(vDraw,manualDrawEntity,cadOperate,useDataSet);
            distributeZJ.ShowForm();
        }
        #endregion
        #region 表格操作
        private void btn_AddComp_Click(object sender, EventArgs e)
        {
            // Requires a current component row that is not a group.
            if (CurOperateIsGroup || CurBaseRow == null)
            {
                MessageBox.Show("请选择构件!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            PelteDor.Table.frmCompNum frm = new PelteDor.Table.frmCompNum();
            // Template shape type 1 asks for a count ("数量"); every other shape type asks for a
            // length ("长度").
            if (CurBaseRow.CompTemplateRow.shapeType == 1)
                frm.Desc = "数量";
            else
                frm.Desc = "长度";
            if(frm.ShowDialog(this) == DialogResult.OK)
            {
                // The expression is stored for the current drawing and system number, then the
                // table list is reloaded for that drawing. CurPicId must parse as an integer, or
                // int.Parse throws.
                tableOp.AddCompToTable(CurBaseRow, frm.NumExp, CurPicId,CurSysNoId);

                tableOp.GetListItem(int.Parse(CurPicId));
            }
            frm.Dispose();
        }

        private void btn_AddCompExpress_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = null;
            // A selected child expression row resolves to its level-0 component row, so the new
            // expression is attached to that component.
            GCLDataSet.UCompPrivatePropertyRow tableNodeRow = GetTableNodePropRow(ref row);
            if (tableNodeRow == null)
            {
                MessageBox.Show("请先添加构件!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (row == null) return;
            tableOp.AddCompExpressToTable(tableNodeRow);
            tableOp.GetListItem(int.Parse(CurPicId));
            cGrid_TableList.Refresh();
        }

        private void btn_DeleteTableItem_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = GetTableRow();
            if (row == null) return;
            // At level 0 the data row is read as a component property row and at level 1 as an
            // amount expression row. The data is deleted before the grid row is removed.
            if (row.Node.Level == 0)
            {
                tableOp.DeleteTableComp(row["DataRow"] as GCLDataSet.UCompPrivatePropertyRow);
            }
            else if (row.Node.Level == 1)
            {
                tableOp.DeleteTableExpress(row["DataRow"] as GCLDataSet.UCompAmountRow);
            }
            // Node rows go through the node's RemoveNode; other rows are removed from the Rows
            // collection.
            if (row.IsNode)
            {
                row.Node.RemoveNode();
            }
            else
            {
                cGrid_TableList.Rows.Remove(row);
            }
            cGrid_TableList.Refresh();
            // Order numbers are rebuilt from the grid after the removal, so this call has to come
            // after the row is gone.
            tableOp.CreOrderNo(cGrid_TableList);
        }

        private void btn_CopyTableItem_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = GetTableRow();
            if (row == null) return;
            // Hands the data row that matches the selected row's level to tableOp; the grid is not
            // refreshed here.
            if (row.Node.Level == 0)
            {
                tableOp.CopyTableComp(row["DataRow"] as GCLDataSet.UCompPrivatePropertyRow);
            }
            else if (row.Node.Level == 1)
            {
                tableOp.CopyTableExpress(row["DataRow"] as GCLDataSet.UCompAmountRow);
            }
        }

        private void btn_CutTableItem_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = GetTableRow();
            if (row == null) return;
            if (row.Node.Level == 0)
            {
                tableOp.CutTableComp(row["DataRow"] as GCLDataSet.UCompPrivatePropertyRow);
            }
            else if (row.Node.Level == 1)
            {
                tableOp.CutTableExpress(row["DataRow"] as GCLDataSet.UCompAmountRow);
            }
        }

        private void btn_PasteTableItem_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = null;
            // Paste targets the component of the current selection, which is null when nothing at
            // row 1 or below is selected. The list is then reloaded for the drawing.
            GCLDataSet.UCompPrivatePropertyRow tableNodeRow = GetTableNodePropRow(ref row);
            tableOp.Paste(tableNodeRow, int.Parse(CurPicId));
            tableOp.GetListItem(int.Parse(CurPicId));
        }

        private void btn_FoldItem_Click(object sender, EventArgs e)
        {
            // GetTableParentRow lifts a selected child row to its parent, so folding works
            // whichever level is selected.
            C1.Win.C1FlexGrid.Row row = GetTableParentRow(cGrid_TableList);
            if (row != null) row.Node.Collapsed = true;
        }

        private void btn_FoldAll_Click(object sender, EventArgs e)
        {
            GridFoldAll(cGrid_TableList);
        }

        private void btn_ExpandItem_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = GetTableParentRow(cGrid_TableList);
            if (row != null) row.Node.Expanded = true;
        }

        private void btn_ExpandAll_Click(object sender, EventArgs e)
        {
            GridExpandAll(cGrid_TableList);
        }

        private void GridFoldAll(CGridBase grid)
        {
            foreach (C1.Win.C1FlexGrid.Row row in grid.Rows)
            {
                // Row 0 is skipped, consistent with the RowSel < 1 checks that never treat it as a
                // selectable item.
                if (row.Index != 0)
                {
                    row.Node.Collapsed = true;
                }
            }
        }

        private void GridExpandAll(CGridBase grid)
        {
            foreach (C1.Win.C1FlexGrid.Row row in grid.Rows)
            {
                if (row.Index != 0)
                {
                    row.Node.Expanded = true;
                }
            }
        }
        private void btn_gcl折叠本节点_Click(object sender, EventArgs e)
        {
            // The same fold and expand helpers applied to the quantity list grid instead of the
            // table grid.
            C1.Win.C1FlexGrid.Row row = GetTableParentRow(cGrid_List);
            if (row != null) row.Node.Collapsed = true;
        }

        private void btn_gcl折叠所有节点_Click(object sender, EventArgs e)
        {
            GridFoldAll(cGrid_List);
        }

        private void btn_gcl展开本节点_Click(object sender, EventArgs e)
        {
            C1.Win.C1FlexGrid.Row row = GetTableParentRow(cGrid_List);
            if (row != null) row.Node.Expanded = true;
        }

        private void btn_gcl展开所有节点_Click(object sender, EventArgs e)
        {
            GridExpandAll(cGrid_List);
        }

        private void btn_更新系统编号TableItem_Click(object sender, EventArgs e)
        {
            // The system number list is reloaded only when the dialog reports changes, even if no
            // number was assigned to the row.
            if (UpdateTableItemSysNo()) cSystemNo1.LoadSystemNo();
        }

        private bool UpdateTableItemSysNo()
        {
            // The return value is the dialog's IsUpdate flag, not whether the row changed. The
            // row's cell is updated only when the dialog closes with OK and a non-empty id.
            bool result = false;
            C1.Win.C1FlexGrid.Row row = GetTableParentRow(cGrid_TableList);
            if (row == null)
            {
                MessageBox.Show("请选择表格中构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return result;
            }
            CGCLDataService.GCLDataSet.UCompPrivatePropertyRow propertyRow = row["DataRow"] as GCLDataSet.UCompPrivatePropertyRow;
            if (propertyRow == null) return result;

            PelteDor.SystemNo.frmSystemNo fs = new PelteDor.SystemNo.frmSystemNo(useDataSet);
            string curSysNoId = "";
            if (fs.ShowDialog() == DialogResult.OK)
            {
                curSysNoId = fs.CurSysnoId;
            }
            result = fs.IsUpdate;
            fs.Dispose();
            if (curSysNoId == "") return result;
            tableOp.UpdateSysNoCell(row, curSysNoId);
            
            return result;
        }

        private GCLDataSet.UCompPrivatePropertyRow GetTableNodePropRow(ref C1.Win.C1FlexGrid.Row insertRow)
        {
            // Sets insertRow to the selected grid row and returns the component row behind it; a
            // level-1 selection maps to its parent. For example, selecting row 7 under the node at
            // row 5 returns row 5's data. Deeper levels leave index at 0.
            if (cGrid_TableList.RowSel < 1) return null;
            C1.Win.C1FlexGrid.Row row = cGrid_TableList.Rows[cGrid_TableList.RowSel];
            int index = 0;
            if (row == null) return null;
            insertRow = row;
            if (row.Node.Level == 0)
                index = row.Index;
            else if(row.Node.Level==1)
                index = cGrid_TableList.GetParentRow(row.Index);
            return cGrid_TableList.Rows[index]["DataRow"] as GCLDataSet.UCompPrivatePropertyRow;
        }

        private C1.Win.C1FlexGrid.Row GetTableRow()
        {
            if (cGrid_TableList.RowSel < 1) return null;
            C1.Win.C1FlexGrid.Row row = cGrid_TableList.Rows[cGrid_TableList.RowSel];
            return row;
        }

        private C1.Win.C1FlexGrid.Row GetTableParentRow(CGridBase grid)
        {
            int selRow = grid.RowSel;
            if (selRow < 1) return null;
            C1.Win.C1FlexGrid.Row row = grid.Rows[selRow];
            C1.Win.C1FlexGrid.Row parentRow = null;
            // Levels other than 0 and 1 yield null.
            if (row.Node.Level == 0)
                parentRow = row;
            else if (row.Node.Level == 1)
                parentRow = grid.Rows[grid.GetParentRow(row.Index)];
            return parentRow;
        }

        private void cGrid_TableList_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click opens the table context menu at the screen cursor position.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                menu_TableComp.Popup(Control.MousePosition);
            }
        }

        private void cGrid_TableList_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Cell edits are forwarded to tableOp with the original sender and arguments.
            tableOp.vsfg_CellChanged(sender, e);
        }
        #endregion

        #region 计算
        private void CalPic() //图计算
        {
            // The progress form shows fixed steps (50, 80, 90) rather than measured progress, and
            // it is disposed before the cursor is restored.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            PelteDor.Calculate.frmProcess fp = new PelteDor.Calculate.frmProcess();

            fp.progressBar.Value = 50;
            fp.Show();
            
            // Calculate receives the drawing id and drawing control before CalDrawing runs, so
            // these assignments must come first.
            Calculate.PicId = int.Parse(CurPicId);
            Calculate.Vdbc = vDraw;
            Calculate.CalDrawing();

            fp.progressBar.Value = 80;
            // Results are reloaded into the quantity list grid for the current drawing.
            tableOp.GetPicListItem(int.Parse(CurPicId), cGrid_List);
            fp.progressBar.Value = 90;
            fp.Dispose();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void btn_CalAll_Click(object sender, EventArgs e)
        {
            SavePic(); //为了把图形的set写入dataset
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            PelteDor.Calculate.CCalculateDraw ccd = new PelteDor.Calculate.CCalculateDraw(useDataSet, Calculate);
            ccd.CalAllDraw();
            MessageBox.Show("计算完成！");
            // The database is written only after the user dismisses the completion message.
            SaveToAccess();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void CalSelDraw()
        {
            SavePic(); //为了把图形的set写入dataset
            PelteDor.Calculate.CCalculateDraw ccd = new PelteDor.Calculate.CCalculateDraw(useDataSet, Calculate);
            // The database is written only when the selective calculation returns true.
            if (ccd.CalSelDraw())
            {
                SaveToAccess();
            }
        }

        public void SaveToReport()
        {
            // Report output reuses the database save unchanged.
            SaveToAccess();
        }


        private void btn_ReCal_Click(object sender, EventArgs e)
        {
            CalPic();
        }

        private void SaveToAccess()
        {
            // Saving happens only when the project folder already has its LANTALIN.mdb file (copied
            // from the template when the project loads). Otherwise it silently does nothing.
            if (File.Exists(CProjectManage.ProjectManage.ProjectNameWithPath + "\\LANTALIN.mdb"))
            {
                // The dataset receives the project folder path, not the path of the database file.
                string accPath = CProjectManage.ProjectManage.ProjectNameWithPath;
                useDataSet.SaveToAccess(accPath);
            }
        }
        #endregion

        #region 构件管理查找
        private void btn_FindComp_Click(object sender, EventArgs e)
        {
            string compid = "";
            // Does nothing when no row, or only row 0, is selected.
            if (cGrid_List.RowSel <= 0)
            {
                return;
            }
            try
            {

                // A child row takes compid from its parent node row, so a component can be found
                // from either level. An empty id or any exception ends the search silently.
                if (cGrid_List.Rows[cGrid_List.RowSel].Node.Level == 0)
                    compid = cGrid_List.GetDataString(cGrid_List.RowSel, "compid");
                else
                    compid = cGrid_List.GetDataString(cGrid_List.Rows[cGrid_List.RowSel].Node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent).Row.Index, "compid");
                if (compid == "") return;
                searchComp.GetGridEntitySelection(compid);
            }
            catch { }
        }

        private void btn_FindCancel_Click(object sender, EventArgs e)
        {
            searchComp.CancelFind();
        }

        private void btn_LastComp_Click(object sender, EventArgs e)
        {
            searchComp.ShowLast();
        }

        private void btn_NextComp_Click(object sender, EventArgs e)
        {
            searchComp.ShowNext();
        }

        private void btn_Hidden_Click(object sender, EventArgs e)
        {
            // The search is cleared before the panel collapses, and the toggle button is unchecked
            // to match the hidden table.
            searchComp.CancelFind();

            splitContainer4.Panel2Collapsed = true;
            btn_ShowTable.Checked = false;
        }
        #endregion
        #region 视图操作
        public void RegenAll()
        {
            vDraw.ActiveDocument.CommandAction.RegenAll();
        }
        public void Zoom(int style)
        {
            // Styles 0, 1 and 2 pass command letters "A", "W" and "E"; style 3 scales by 1.25 and
            // style 4 by 1/1.25 = 0.8. Styles 0, 1 and 3 do nothing when ViewSize is below 0.1 or
            // at or above the fixed upper bound; 2 and 4 run unchecked, and other values do
            // nothing.
            if (style == 0)
            {
                if (vDraw.ActiveDocument.ViewSize < 0.1 || vDraw.ActiveDocument.ViewSize >= 7.114427415e+09)
                {
                    return;
                }
                vDraw.ActiveDocument.CommandAction.Zoom(StringInput: "A");
            }
            else if (style == 1)
            {
                if (vDraw.ActiveDocument.ViewSize < 0.1 || vDraw.ActiveDocument.ViewSize >= 7.114427415e+09)
                {
                    return;
                }
                vDraw.ActiveDocument.CommandAction.Zoom(StringInput: "W");
            }
            else if (style == 2)
            {
                vDraw.ActiveDocument.CommandAction.Zoom(StringInput: "E");
            }
            else if (style == 3)
            {
                if (vDraw.ActiveDocument.ViewSize < 0.1 || vDraw.ActiveDocument.ViewSize >= 7.114427415e+09)
                {
                    return;
                }
                vDraw.ActiveDocument.CommandAction.Zoom(StringInput: "S", DblInput: 1.25);
            }
            else if (style == 4)
            {
                vDraw.ActiveDocument.CommandAction.Zoom(StringInput: "S", DblInput: 1 / 1.25);
            }
        }
        #endregion

        #region 构件导入导出
        public void ExportComp() //构件导入导出
        {
            PelteDor.Component.frmImExport impEx = new PelteDor.Component.frmImExport(useDataSet);
            impEx.ShowDialog(this);
            // After the dialog closes, the component tree is rebound to the dataset with filtering
            // on and nodes expanded.
            cComponent1.Filter = true;
            cComponent1.DataSet = useDataSet;
            cComponent1.NodesExpand = true;
        }
        #endregion

        #region 测量长度
        public void MeasureLength()
        {

            frmLength frmLen = new frmLength();
            frmLen.Text = "长度";
            double length = 0.0;
            
            // Any running command is cancelled and the view redrawn before the user is prompted
            // for points.
            vDraw.ActiveDocument.CommandAction.Cancel();
            vDraw.ActiveDocument.Redraw(true);

            try
            {
                gPoint startPt;
                if (vDraw.ActiveDocument.ActionUtility.getUserPoint(out startPt) == StatusCode.Succeeded)
                {
                    // The distance is parsed from its string form. A null result ends without
                    // showing the form; an unparsable one shows the form with its starting length.
                    object oRes = vDraw.ActiveDocument.ActionUtility.getUserDist(startPt);
                    if (oRes == null) return;
                    if (double.TryParse(oRes.ToString(), out length))
                    {
                        frmLen.Length = length;
                    }
                    frmLen.ShowDialog();
                }
                // Reached whether or not a first point was picked, but skipped by the null-result
                // return.
                vDraw.ActiveDocument.OrthoMode = false;
            }
            catch { }
            frmLen.Dispose();
        }
        #endregion

        #region 打印预览
        public void PrintPic()
        {
            printPreview.PrintPreviwShow.Show(vDraw.ActiveDocument);
        }
        #endregion

        #region 撤销、恢复操作
        public void ReDo() //重复上一步
        {
            // The Tag records the action on the command box. The redo runs inside a
            // PushEnable(true)/PopEnable pair, so undo history is enabled just for this call.
            txt_Command.Tag = "redo";
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.UndoHistory.Redo();
            vDraw.ActiveDocument.UndoHistory.PopEnable();
        }


        public void UnDo() //撤销上一步
        {
            txt_Command.Tag = "undo";
            vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            vDraw.ActiveDocument.UndoHistory.Undo();
            vDraw.ActiveDocument.UndoHistory.PopEnable();
        }
        #endregion
        #region 识别
        private void btn_点识别_Click(object sender, EventArgs e)
        {
            // Point and shape recognition share one instance, created on first use.
            if (pointRec == null)
                pointRec = new PelteDor.Recognise.PointRecognise(vDraw, manualDrawEntity);
            pointRec.Recognise();
        }

        private void btn_形识别_Click(object sender, EventArgs e)
        {
            if (pointRec == null)
                pointRec = new PelteDor.Recognise.PointRecognise(vDraw, manualDrawEntity);
            pointRec.SharpRecognise();
        }
        /// <summary>
        /// 线识别 --  电识别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_管线识别_Click(object sender, EventArgs e)
        {
            // Created on first use and kept for later clicks, like the point recogniser.
            if (electricRec == null)
                electricRec = new PelteDor.Recognise.ElectricRecognise(vDraw,manualDrawEntity);
            electricRec.ShowRecogniseForm();
        }
        /// <summary>
        /// 线识别 -- 管线识别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_管道识别_Click(object sender, EventArgs e)
        {
            if (lineRec == null)
                lineRec = new PelteDor.Recognise.LineRecognise(vDraw, useDataSet,manualDrawEntity);
            lineRec.Recognise();
        }
        
        private void btn_点识别_MouseDown(object sender, MouseEventArgs e)
        {
        }

        #endregion

        private void btn_Extend_Click(object sender, EventArgs e)
        {
            // A disposed form is replaced, because a closed WinForms form cannot be shown again.
            if (frmExtendline == null || frmExtendline.IsDisposed)
                frmExtendline = new PelteDor.DrawOperate.frmExpandLine(vDraw);
            frmExtendline.Show();
        }

        private void btn_Transfer_Click(object sender, EventArgs e)
        {
            transferPipe.ShowTransferForm();
        }

        private void btn_选层识别_Click(object sender, EventArgs e)
        {
            layerRecognise.ShowForm();
        }

        private void btn_喷淋管识别_Click(object sender, EventArgs e)
        {
            if (plgdRecongise == null)
                plgdRecongise = new PelteDor.Recognise.PLGDRecognise(vDraw, manualDrawEntity, cadOperate, useDataSet);
            plgdRecongise.ShowForm();
        }

        /// <summary>
        /// 风管识别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_风管识别_Click(object sender, EventArgs e)
        {
            // A new recogniser is built on every click, unlike the cached ones above.
            PelteDor.Recognise.FGRecognise fgRecognise = new PelteDor.Recognise.FGRecognise(vDraw, manualDrawSquaPipe, useDataSet);
            fgRecognise.ShowForm();
        }

        private void btn_设备识别_Click(object sender, EventArgs e)
        {
            // Also created fresh on each click, with the drawing and dataset.
            PelteDor.Story.CTuLiToBaseComp ctu = new PelteDor.Story.CTuLiToBaseComp(vDraw, useDataSet);
            ctu.ShowForm();
        }

        private void btn_墙体识别_Click(object sender, EventArgs e)
        {
            wallRecognise.ShowForm();
        }

        private void btn_清除墙体_Click(object sender, EventArgs e)
        {
            // Warns and stops when no recognised walls exist; otherwise the view is redrawn even
            // if the user answers No.
            if (!HasWallEntitys(vDraw))
            {
                MessageBox.Show("没有已识别的墙体！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show("是否清除已识别的墙体？", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                DelWallEntitys(vDraw);
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// 参数设置完数据重新加载图形并刷新
        /// </summary>
        public void AfterSetShowParame()
        {
            // Entities are rebuilt from the new parameters first, and only then is the view
            // redrawn.
            ReDrawAll(vDraw);
            vDraw.ActiveDocument.Redraw(true);
        }
    }
}
