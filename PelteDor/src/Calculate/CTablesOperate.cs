/*
 * Keeps the user dataset's component rows (UCompPrivateProperty) and their quantity-expression
 * rows (UCompAmount) in step with a C1FlexGrid tree. Level-0 nodes are components and level-1
 * nodes are their expressions. Adding and deleting go through CCalOperate. Copy and cut only
 * record a row in the private COperateRow, and Paste later acts on that record. Grid edits are
 * written back to the amount rows and recalculated through CCalculate. UserData must be set before
 * any method that touches the tables or calOperate, and MGrid before the methods that use vsGrid.
 */
using System;
using CGCLDataService;
using CGCLDataService.GCLDataSetTableAdapters;

namespace PelteDor.Calculate
{
    /// <summary>
    /// 表格操作类
    /// </summary>
    public class CTablesOperate
    {
        /// <summary>
        /// Null until UserData is assigned; each assignment replaces it with an instance bound to
        /// the new dataset.
        /// </summary>
        CCalOperate calOperate;
        /// <summary>
        /// Supplied by the constructor; used for initial values, quantity totals and evaluating
        /// expression cells.
        /// </summary>
        CCalculate calCulate;

        /// <summary>
        /// 用户数据库
        /// </summary>
        public GCLDataSet UserData
        {
            // Set-only; userData is stored first because the CCalOperate built on the next line is
            // handed that same dataset.
            set
            {
                userData = value;
                calOperate = new CCalOperate(userData);
            }
        }
        /// <summary>
        /// Null until UserData is set, so every Select on its tables throws before then.
        /// </summary>
        GCLDataSet userData=null;

        /// <summary>
        /// A single clipboard record: each copy or cut overwrites the previous one, and it is read
        /// only by Paste.
        /// </summary>
        COperateRow operateRow = null;   // 操作行
        /// <summary>
        /// Assigned through MGrid; GetListItem, ListItem, vsfg_CellChanged and UpdateSysNoCell use
        /// it, while the picture-view methods take their own grid parameter.
        /// </summary>
        C1.Win.C1FlexGrid.C1FlexGrid vsGrid=null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="calculate">CCalculate</param>
        public CTablesOperate(CCalculate calculate)
        {
            calCulate = calculate;
            // Both row references start null, so Paste returns false until something is copied or
            // cut.
            operateRow = new COperateRow();
        }

        #region 增删复剪粘操作

        /// <summary>
        /// 添加构件到表格
        /// </summary>
        /// <param name="baseRow">构件行</param>
        /// <param name="expStr">表达式</param>
        /// <param name="picId">图元ID</param>
        /// <param name="sysId">系统分项ID</param>
        /// <returns></returns>
        public GCLDataSet.UCompPrivatePropertyRow AddCompToTable(GCLDataSet.UBaseDataRow baseRow, string expStr, string picId,string sysId)
        {
            // Returns null and leaves the dataset untouched when baseRow is null or expStr or
            // picId is blank; both strings must be non-null, since Trim is called on them.
            if (baseRow == null) return null;
            if (expStr.Trim() == "") return null;
            if (picId.Trim() == "") return null;

            // Decides below whether the expression is stored as a count (NumbExp) or as a length
            // (LengthExp).
            int shapeType = baseRow.CompTemplateRow.shapeType;
            int sysIdInt;

            // NewRow gives a detached row, so its fields are filled before it is added to the
            // table.
            GCLDataSet.UCompPrivatePropertyRow pRow = (GCLDataSet.UCompPrivatePropertyRow)(userData.UCompPrivateProperty.NewRow());
            // Runs before the explicit assignments below, so those assignments win for the fields
            // they set.
            calCulate.InitPropertyValue(pRow);  // 给构件赋初始值
            pRow.CompID = baseRow.ID;  // 父ID置为构件速算ID
            // int.Parse throws FormatException for non-numeric text; blank text was already
            // rejected above.
            pRow.PicID = int.Parse(picId);  // 图元ID
            // GetListItem lists only Type=2 rows and GetPicListItem only Type=1 rows, so this
            // value decides which view shows the component.
            pRow.Type = 2;  // 两者为2，关联记录为1

            // Falls back to 0 instead of throwing, e.g. "12" gives 12 while "" or "abc" gives 0.
            if (int.TryParse(sysId, out sysIdInt))
                pRow.SysNoID = sysIdInt;
            else
                pRow.SysNoID = 0;

            // Only shapeType 1 takes the count expression; every other value stores it as a
            // length.
            if (shapeType == 1)
                pRow.NumbExp = expStr;
            else
                pRow.LengthExp = expStr;

            // The row is in the table before its default amount rows are created and its
            // quantities calculated.
            userData.UCompPrivateProperty.AddUCompPrivatePropertyRow(pRow);  // 进入构件私有属性表

            // 添加构件默认的空白行
            calOperate.AddAmountRows(pRow);
            calCulate.CalTableGJ(pRow);  // 计算用量

            return pRow;
        }

        /// <summary>
        /// 添加构件工程量表达式到表格
        /// </summary>
        /// <param name="pRow">构件私有属性行</param>
        /// <returns>预算用量行</returns>
        public GCLDataSet.UCompAmountRow AddCompExpressToTable(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Returns whatever new amount row CCalOperate creates for pRow.
            GCLDataSet.UCompAmountRow amountRow = calOperate.AddAmountRow(pRow);
            return amountRow;
        }

        /// <summary>
        /// 删除表格中的构件
        /// </summary>
        /// <param name="pRow">构件行ataRow</param>
        /// <returns>是否成功</returns>
        public bool DeleteTableComp(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Returns true unconditionally; a failure inside CCalOperate can only surface as an
            // exception.
            calOperate.DeletePrivatePropertyRow(pRow);
            return true;
        }

        /// <summary>
        /// 删除表格中的工程量表达式
        /// </summary>
        /// <param name="amountRow">预算用量行</param>
        /// <returns>是否成功</returns>
        public bool DeleteTableExpress(GCLDataSet.UCompAmountRow amountRow)
        {
            // As with DeleteTableComp, the true result carries no information beyond the call
            // having returned.
            calOperate.DeleteAmountRow(amountRow);
            return true;
        }

        /// <summary>
        ///复制私有属性行
        /// </summary>
        /// <param name="pRow"></param>
        /// <returns></returns>
        public bool CopyTableComp(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // Only the reference is stored, and nothing is duplicated until Paste. hasCuted is
            // left as it was, but Paste ignores it for copies.
            operateRow.operateType = 1;
            operateRow.dataType = 1;   // 构件
            operateRow.pRow = pRow;
            operateRow.amountRow = null;
            return true;
        }

        /// <summary>
        /// 复制预算计算式
        /// </summary>
        /// <param name="amountRow"></param>
        /// <returns></returns>
        public bool CopyTableExpress(GCLDataSet.UCompAmountRow amountRow)
        {
            // pRow is cleared so that the record holds exactly one of the two row kinds.
            operateRow.operateType = 1;
            operateRow.dataType = 2;  // 计算式
            operateRow.pRow = null;
            operateRow.amountRow = amountRow;
            return true;
        }

        /// <summary>
        /// 剪切构件
        /// </summary>
        /// <param name="pRow"></param>
        /// <returns></returns>
        public bool CutTableComp(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            // hasCuted lets this cut be pasted once; Paste clears it after moving the row.
            operateRow.operateType = 2;
            operateRow.dataType = 1;
            operateRow.hasCuted = true;
            operateRow.pRow = pRow;
            operateRow.amountRow = null;
            return true;
        }

        /// <summary>
        /// 剪切计算式
        /// </summary>
        /// <param name="amountRow"></param>
        /// <returns></returns>
        public bool CutTableExpress(GCLDataSet.UCompAmountRow amountRow)
        {
            // Same pattern as CutTableComp, but for an expression row.
            operateRow.operateType = 2;
            operateRow.dataType = 2;
            operateRow.hasCuted = true;
            operateRow.pRow = null;
            operateRow.amountRow = amountRow;
            return true;
        }

        /// <summary>
        /// 粘贴到表格
        /// </summary>
        /// <param name="rootPRow"> 跟构件私有行</param>
        /// <param name="picId">图元ID</param>
        /// <returns></returns>
        public bool Paste(GCLDataSet.UCompPrivatePropertyRow rootPRow, int picId)
        {
            // Returns false for an empty clipboard.
            if (operateRow.amountRow == null && operateRow.pRow == null) return false;

            // A copy record is never cleared here, so the same row can be pasted again and again.
            if (operateRow.operateType == 1)   // 复制
            {
                if (operateRow.dataType == 1)  // 构件
                {
                    calOperate.CopyToPastePrivatePropertyRow(operateRow.pRow, picId);
                }
                else if(operateRow.dataType==2)  // 计算式
                {
                    // An expression needs a target component; when there is none, this returns
                    // false and keeps the clipboard.
                    if (rootPRow == null) return false;
                    calOperate.CopyToPasteAmountRow(operateRow.amountRow, rootPRow.ID,picId);
                }
            }
            else if (operateRow.operateType == 2 && operateRow.hasCuted)  // 剪切
            {
                // Runs only while hasCuted is true. A second Paste of the same cut finds it false,
                // does nothing and still returns true.
                if (operateRow.dataType == 1)  // 构件
                {
                    calOperate.CutToPastePrivatePropertyRow(operateRow.pRow, picId);
                    // Cleared only after the paste call returns; if that call throws, the cut can
                    // be retried.
                    operateRow.hasCuted = false;
                }
                else if (operateRow.dataType == 2)  // 计算式
                {
                    if (rootPRow == null) return false;
                    calOperate.CutToPasteAmountRow(operateRow.amountRow, rootPRow.ID, picId);
                    operateRow.hasCuted = false;
                }
            }
            // Also reached when no branch matched, so true does not guarantee that anything was
            // pasted.
            return true;
        }

        #endregion

        #region 设置或获取变量

        /// <summary>
        /// Set-only; it must be set before GetListItem or any edit handler runs.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid MGrid
        {
            set
            {
                vsGrid = value; 
            }
        }

        /// <summary>
        /// Rebuilds the grid from the Type=2 components of picture picId, listing each component
        /// followed by its expression rows.
        /// </summary>
        public void GetListItem(int picId)
        {
            // Repainting is suspended while rows are added and restored at the end of the method.
            vsGrid.Redraw = false;
            // Keeps only the first row, the header, and drops all data rows from the previous
            // list.
            vsGrid.Rows.Count = 1;
            GCLDataSet.UCompPrivatePropertyRow[] pRows =
                (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + picId.ToString() + "and Type=2");

            // Numbering and colouring are skipped when the picture has no components, leaving a
            // header-only grid.
            if (pRows.Length > 0)
            {
                // 显示所有构件
                foreach (GCLDataSet.UCompPrivatePropertyRow pRow in pRows)
                {
                    ListItem(pRow);
                }

                // Runs after all rows exist, because it numbers the whole grid in a single pass.
                CreOrderNo(vsGrid);
                SetGridColor(vsGrid);
            }
            vsGrid.Redraw = true;
        }

        /// <summary>
        /// Adds one level-0 row for pRow and one level-1 row for each amount row whose PPID equals
        /// pRow.ID. Any exception is swallowed, which can leave a partly filled block.
        /// </summary>
        private void ListItem(GCLDataSet.UCompPrivatePropertyRow pRow)
        {
            GCLDataSet.UCompAmountRow[] amountRows = null;
            C1.Win.C1FlexGrid.Row cr = null;

            // Comes from an int, so it is never empty and the lookup below always runs; an ID with
            // no SysCode row yields "".
            string sysNoId = pRow.SysNoID.ToString();
            string sysNostr = "";

            string tmpCompPropertyValueStr="";


            int index=0;
            try
            {
                // 构件
                cr = vsGrid.Rows.Add();
                cr.IsNode = true;   // 设置父节点 
                cr.Node.Level = 0;

                vsGrid.SetData(cr.Index, "name", pRow.UBaseDataRow.Name.ToString());
                vsGrid.SetData(cr.Index, "unit", "");
                vsGrid.SetData(cr.Index, "remark", "");
                // The component row object is stored in the cell; UpdateSysNoCell reads it back to
                // find the row to change.
                vsGrid.SetData(cr.Index, "DataRow", pRow);

                // 系统分项
                if (sysNoId != "")
                    sysNostr = GetSysNoStr(sysNoId.ToString(), "");
              
                vsGrid.SetData(cr.Index, "SysNo", sysNostr);
                // Remembered so that the parent's property cell can be filled after its children
                // are listed.
                index = cr.Index;
                cr = null;

                // 计算式
                amountRows = (GCLDataSet.UCompAmountRow[])
                    userData.UCompAmount.Select("PPID=" + pRow.ID.ToString());

                // The children are written directly beneath their parent, which vsfg_CellChanged
                // relies on when it walks a parent's children by index.
                foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
                {
                    cr = vsGrid.Rows.Add();
                    cr.IsNode = true;   // 设置父节点 
                    cr.Node.Level = 1;
                    vsGrid.SetData(cr.Index, "Name", amountRow.Name.ToString());
                    vsGrid.SetData(cr.Index, "Unit", amountRow.Unit.ToString());
                    vsGrid.SetData(cr.Index, "Property", amountRow.Property.ToString());
                    vsGrid.SetData(cr.Index, "Express", amountRow.ResultExp.ToString());
                    vsGrid.SetData(cr.Index, "Numb", amountRow.Numb.ToString());
                    vsGrid.SetData(cr.Index, "Amount", amountRow.Result.ToString());
                    vsGrid.SetData(cr.Index, "Remark", amountRow.Remark.ToString());
                    vsGrid.SetData(cr.Index, "SysNo", sysNostr);
                    // vsfg_CellChanged reads this back to know which amount row an edit belongs
                    // to.
                    vsGrid.SetData(cr.Index, "DataRow", amountRow);

                    cr = null;
                    // Overwritten on each pass, so the last child's Property is the one that wins.
                    tmpCompPropertyValueStr = amountRow.Property.ToString();
                }
                // For children with Property "A" then "B", the parent shows "B"; with no children
                // it shows "".
                vsGrid.SetData(index, "property", tmpCompPropertyValueStr);
            }
                
            catch
            { }
            finally
            { }
        }

        /// <summary>
        /// Skips the header row and numbers parents 1, 2, 3…, restarting child numbers under each
        /// parent. For example, parent, child, child, parent, child gives 1, 1.1, 1.2, 2, 2.1.
        /// </summary>
        public void CreOrderNo(C1.Win.C1FlexGrid.C1FlexGrid vsGrid)
        {
            int l1num = 0;
            int l2num = 0;
            for (int i = 1; i < vsGrid.Rows.Count; i++)
            {
                // Assumes that every data row is a node, which holds for the rows the list methods
                // add.
                if (vsGrid.Rows[i].Node.Level == 0)
                {
                    l1num++;
                    l2num = 0;
                    vsGrid.SetData(i, "Sequence", l1num.ToString());

                }
                else
                {
                    l2num++;
                    vsGrid.SetData(i, "Sequence", l1num.ToString() + "." + l2num.ToString());
                }
            }
        }

        /// <summary>
        /// Changes the grid's shared Subtotal0 style itself, so any other row using that style
        /// changes too, and then applies it to the level-0 rows.
        /// </summary>
        public void SetGridColor(C1.Win.C1FlexGrid.C1FlexGrid vsGrid)
        {
            // 设置行颜色
            C1.Win.C1FlexGrid.CellStyle RowStyle = vsGrid.Styles[C1.Win.C1FlexGrid.CellStyleEnum.Subtotal0];
            RowStyle.BackColor = System.Windows.Forms.ProfessionalColors.ToolStripGradientBegin;
            RowStyle.ForeColor = System.Drawing.Color.Black;
            for (int i = 1; i < vsGrid.Rows.Count; i++)
            {
                // Rows without a node are left with their current style.
                if (vsGrid.Rows[i].Node != null)
                {
                    if (vsGrid.Rows[i].Node.Level == 0)
                    {
                        vsGrid.Rows[i].Style = RowStyle;
                    }
                }
            }
        }

        /// <summary>
        /// 获取系统分类字符串
        /// </summary>
        /// <param name="cursysid"></param>
        /// <param name="sysnostr"></param>
        /// <returns></returns>
        private string GetSysNoStr(string cursysid, string sysnostr)
        {
            // Builds the path recursively by prepending each ancestor's name. For example, ID 7
            // "C" with PID 3, ID 3 "B" with PID 1 and ID 1 "A" with PID 0 give "A/B/C".
            string retsysnostr = sysnostr;

            try
            {

                string nostr;
                int index;

                // The ID is placed straight into the filter text, so it must be numeric for the
                // expression to match.
                GCLDataSet.SysCodeRow[] r = (GCLDataSet.SysCodeRow[])userData.SysCode.Select("ID=" + cursysid);
                // An unknown ID returns the path built so far, unchanged.
                if (r.Length == 0) return retsysnostr;
                GCLDataSet.SysCodeRow sysCodeRow = r[0];


                if (sysCodeRow != null)
                {
                    nostr = sysCodeRow.Name.ToString();
                    index = sysCodeRow.PID;
                    // The first call starts with "", so the leaf name stands alone and no leading
                    // slash appears.
                    if (retsysnostr == "")
                    {
                        retsysnostr = nostr;
                    }
                    else
                    {
                        retsysnostr = nostr + "/" + retsysnostr;
                    }
                    // PID 0 marks the root and ends the recursion.
                    if (index != 0)
                        retsysnostr = GetSysNoStr(index.ToString(), retsysnostr);
                }
            }
            catch
            {
            }
            // When an exception is caught, this returns the path as it stood before the failing
            // step.
            return retsysnostr;
        }

        #endregion

        #region 结构图版

        /// <summary>
        /// 应用于 单图构件显示工程量表达式，显示当前图构件
        /// </summary>
        /// <param name="picId">图元Id</param>
        public void GetPicListItem(int picId,C1.Win.C1FlexGrid.C1FlexGrid vsGrid)
        {
            // Works like GetListItem, but lists Type=1 components and fills the grid passed in
            // rather than vsGrid.
            vsGrid.Redraw = false;
            vsGrid.Rows.Count = 1;
            GCLDataSet.UCompPrivatePropertyRow[] pRows =
                (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + picId.ToString() + "and Type=1");

            if (pRows.Length > 0)
            {
                // 显示所有构件
                foreach (GCLDataSet.UCompPrivatePropertyRow pRow in pRows)
                {
                    ListPicItem(pRow,vsGrid);
                }

                CreOrderNo(vsGrid);
                SetGridColor(vsGrid);
            }
            vsGrid.Redraw = true;
        }

        /// <summary>
        /// Unlike ListItem, it stores no DataRow, so vsfg_CellChanged and UpdateSysNoCell find
        /// nothing to update on these rows. The parent's property comes from the base data, and no
        /// Numb column is filled.
        /// </summary>
        private void ListPicItem(GCLDataSet.UCompPrivatePropertyRow pRow,C1.Win.C1FlexGrid.C1FlexGrid vsGrid)
        {
            GCLDataSet.UCompAmountRow[] amountRows = null;
            C1.Win.C1FlexGrid.Row cr = null;

            string sysNoId = pRow.SysNoID.ToString();
            string sysNostr = "";
            string compId = pRow.CompID.ToString();

            try
            {
                // 构件
                cr = vsGrid.Rows.Add();
                cr.IsNode = true;   // 设置父节点 
                cr.Node.Level = 0;

                vsGrid.SetData(cr.Index, "name", pRow.UBaseDataRow.Name.ToString());
                vsGrid.SetData(cr.Index, "unit", "");
                vsGrid.SetData(cr.Index, "remark", "");
                // 属性
                vsGrid.SetData(cr.Index, "property", calOperate.GetCompPropertyValueStr(pRow.UBaseDataRow));
                // Written on the parent and on every child, so any row leads back to its component
                // ID.
                vsGrid.SetData(cr.Index, "compid", compId);
                // 系统分项
                if (sysNoId != "")
                    sysNostr = GetSysNoStr(sysNoId.ToString(), "");

                vsGrid.SetData(cr.Index, "SysNo", sysNostr);

                cr = null;

                // 计算式
                amountRows = (GCLDataSet.UCompAmountRow[])
                    userData.UCompAmount.Select("PPID=" + pRow.ID.ToString());

                foreach (GCLDataSet.UCompAmountRow amountRow in amountRows)
                {
                    cr = vsGrid.Rows.Add();
                    cr.IsNode = true;   // 设置父节点 
                    cr.Node.Level = 1;
                    vsGrid.SetData(cr.Index, "Name", amountRow.Name.ToString());
                    vsGrid.SetData(cr.Index, "Unit", amountRow.Unit.ToString());
                    vsGrid.SetData(cr.Index, "Property", amountRow.Property.ToString());
                    vsGrid.SetData(cr.Index, "Express", amountRow.ResultExp.ToString());
                    vsGrid.SetData(cr.Index, "Amount", amountRow.Result.ToString());
                    vsGrid.SetData(cr.Index, "Remark", amountRow.Remark.ToString());
                    vsGrid.SetData(cr.Index, "SysNo", sysNostr);
                    vsGrid.SetData(cr.Index, "compid", compId);
                    cr = null;
                }
            }

            catch
            { }
            finally
            { }
        }
        #endregion

        #region 事件

        /// <summary>
        /// 修改单元格内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void vsfg_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Handles a grid cell edit. On a parent row, only a Numb change is acted on, and it is
            // copied to the children. On a child row, the edited value is written into its amount
            // row, and the amount is recalculated when Express or Numb changes.
            int index;
            int cindex;
            GCLDataSet.UCompAmountRow amountRow=null;

            index = e.Row;
            cindex = e.Col;
            // 为父节点时编辑，所有子节点一起编辑
            if (vsGrid.Rows[index].Node.Level == 0)
            {
                if (vsGrid.Cols[cindex].Name == "Numb")
                {
                    string str = vsGrid.GetData(index, cindex).ToString();
                    // Assumes that the parent's Children count of direct children sit immediately
                    // below it, as ListItem lays them out.
                    for (int i = index + 1; i <= index + vsGrid.Rows[index].Node.Children; i++)
                    {
                        vsGrid.SetData(vsGrid.Rows[i].Index, "Numb", str);
                    }
                }
                // Edits to any other parent column are not saved.
                return;
            }

            amountRow = vsGrid.GetData(index, "DataRow") as GCLDataSet.UCompAmountRow;

            // Rows without an amount row, such as those from ListPicItem, are ignored.
            if (amountRow == null) return;

            switch (vsGrid.Cols[cindex].Name)
            {
                case "Express":
                    // 表达式
                    string exp = vsGrid.GetData(index, cindex) == null ?"0": vsGrid.GetData(index, cindex).ToString();
                    string num = vsGrid.GetData(index, "Numb")==null?"0":vsGrid.GetData(index, "Numb").ToString();
                    try
                    {
                        // If any step from here throws, the message is shown. Fields already
                        // written stay written: for example, a non-numeric amount leaves ResultExp
                        // and the Amount cell updated while Result and Numb keep their old values.
                        string amount = calCulate.CalExpress(exp, num);
                        vsGrid.SetData(index, "Amount", amount);
                        amountRow.ResultExp = exp;
                        amountRow.Result = double.Parse(amount);
                        amountRow.Numb = double.Parse(num);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("表达式错误！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    break;

                case "Name":
                    // 名称

                    amountRow.Name = vsGrid.GetData(index, cindex).ToString(); ;
                    break;

                case "Unit":
                    // 单位
                    amountRow.Unit = vsGrid.GetData(index, cindex).ToString(); ;
                    break;

                case "Property":
                    // 特征
                    amountRow.Property = vsGrid.GetData(index, cindex).ToString();
                    break;

                case "Remark":
                    // 备注
                    amountRow.Remark = vsGrid.GetData(index, cindex).ToString();

                    break;

                // Mirrors the Express case with the roles swapped: the stored expression is
                // re-evaluated with the new count.
                case "Numb":
                    // 构件个数
                    string exp1 = vsGrid.GetData(index, "Express")==null?"0":vsGrid.GetData(index, "Express").ToString();
                    string num1 = vsGrid.GetData(index, cindex) == null ? "0" : vsGrid.GetData(index, cindex).ToString();
                    try
                    {
                        string amount = calCulate.CalExpress(exp1, num1);
                        vsGrid.SetData(index, "Amount", amount);
                        amountRow.ResultExp = exp1;
                        amountRow.Result = double.Parse(amount);
                        amountRow.Numb = double.Parse(num1);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("表达式错误！", "提示:", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    break;
            }


        }

        /// <summary>
        /// 简要系统分项节点
        /// </summary>
        /// <param name="cr"></param>
        /// <param name="sysNoID"></param>
        public void UpdateSysNoCell(C1.Win.C1FlexGrid.Row cr, string sysNoID)
        {
            // Acts only on a parent row listed by ListItem, which holds the component row; other
            // rows leave everything unchanged.
            GCLDataSet.UCompPrivatePropertyRow pRow = cr["DataRow"] as GCLDataSet.UCompPrivatePropertyRow;
            if (pRow == null) return;

            // int.Parse throws for non-numeric text before anything is changed.
            pRow.SysNoID = int.Parse(sysNoID);
            string sysnostr = GetSysNoStr(sysNoID, "");

            // Writes the path to the parent and to each following row until the next level-0 row.
            // For example, a parent at 3 with children at 4 and 5 and the next parent at 6 updates
            // rows 3–5.
            for (int i = cr.Index; i < vsGrid.Rows.Count; i++)
            {
                if (i != cr.Index && vsGrid.Rows[i].Node.Level == 0)
                {
                    return;
                }
                vsGrid.SetData(i, "SysNo", sysnostr);
            }
        }
        #endregion

        /// <summary>
        /// 复制剪切操作记录
        /// </summary>
        private class COperateRow
        {
            /// <summary>
            /// Paste compares this against 1 and 2, and any other value pastes nothing.
            /// </summary>
            public int operateType;   // 1 复制, 2 剪切
            public int dataType;      // 1 构件, 2 计算式
            public GCLDataSet.UCompPrivatePropertyRow pRow;
            public GCLDataSet.UCompAmountRow amountRow;
            /// <summary>
            /// Set only by the cut methods and cleared by Paste; for copies it has no effect.
            /// </summary>
            public bool hasCuted = false;

            public COperateRow()
            {
            }
        }
    }
}
