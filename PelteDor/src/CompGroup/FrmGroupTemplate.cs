/*
 * Lets the user pick a component-group template, shows the template's items in a grid, and binds
 * each item to a row of the UBaseData table in the supplied GCLDataSet. Callers set ZYType and
 * DataSet before showing the form: ZYType filters the template list on Load, and DataSet is
 * queried when a Comp cell is clicked or a component is picked. Clicking a template fills the grid
 * and records NewGroupName. MouseDown on the Comp column builds a name drop-down and fills the
 * hidden comb_compID with the matching IDs in the same order, and AfterEdit maps the chosen name
 * back to its ID. OK checks that a main item has a CompID, then collects every checked row's
 * CompID into CompIDList, which callers read after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using WelmeDex;
using CGCLDataService;



namespace PelteDor.CompGroup
{
    public partial class FrmGroupTemplate : FormBase
    {
        /// <summary>
        /// Default 0 loads templates with ZY='0' and leaves enMajor at DQDL, the same result as the
        /// setter's default branch.
        /// </summary>
        private int zyType = 0;
        #region 属性
        /// <summary>
        /// Write-only. Setting it also sets enMajor: 1 gives TXDL, 2 gives TXTX, and any other
        /// value gives DQDL. It must be set before Load, which reads zyType only once.
        /// </summary>
        public int ZYType
        {
            set { 
                zyType = value;
                switch (zyType)
                {
                    case 1:
                        enMajor = enumMajor.TXDL;
                        break;
                    case 2:
                        enMajor = enumMajor.TXTX;
                        break;
                    default:
                        enMajor = enumMajor.DQDL;
                        break;
                }
            }
        }
        /// <summary>
        /// Passed as Major to frmComponentSelect in btn_SelComp_Click.
        /// </summary>
        WelmeDex.enumMajor enMajor = WelmeDex.enumMajor.DQDL; //专业
        private GroupList groupList;
        /// <summary>
        /// Stays null until DataSet is set. GetUCompList and btn_SelComp_Click use it without a
        /// null check.
        /// </summary>
        GCLDataSet userData = null;

        public GCLDataSet DataSet
        {
            set { userData = value; }
        }

        /// <summary>
        /// 组合构件compdID
        /// </summary>
        List<string> compIDList = new List<string>();
        /// <summary>
        /// Filled only by SetCompIDList when OK is accepted, in grid row order.
        /// </summary>
        public List<string> CompIDList
        {
            get { return compIDList; }
        }

        string newgroupName = "";

        /// <summary>
        /// Falls back to "构件组" when no template has been clicked.
        /// </summary>
        public string NewGroupName
        {

            get {
                if (newgroupName == "")
                    return "构件组";
                else return newgroupName; 
            }
        }
        #endregion

        public FrmGroupTemplate()
        {
            InitializeComponent();
            // The template list is loaded once per form instance, before Load runs.
            groupList = CommonMethod.GetGroupList();
        }

        private void FrmGroupTemplate_Load(object sender, EventArgs e)
        {
            InitGrid();
            this.GroupList(zyType);
        }

        /// <summary>
        /// Column 2 holds both the item type name and its check box (see SetCellCheck in column 2).
        /// The named columns Name, Comp, CompID and Code are read and written by name elsewhere.
        /// Resetting to one row keeps only the header row.
        /// </summary>
        private void InitGrid()
        {
            cGridBase_Items.Rows.Count = 1;
            cGridBase_Items.Cols.Count = 6;
           
            cGridBase_Items.Cols[1].Visible = false;

            cGridBase_Items.Cols[2].Name = "Name";
            cGridBase_Items.Cols[2].Caption = "构件类型";
            cGridBase_Items.Cols[2].Width = 120;

            cGridBase_Items.Cols[3].Name = "Comp";
            cGridBase_Items.Cols[3].Caption = "构件";
            cGridBase_Items.Cols[3].Width = 170;


            cGridBase_Items.Cols[4].Name = "CompID";
            cGridBase_Items.Cols[4].Caption = "CompID";
            cGridBase_Items.Cols[4].Width = 50;
            cGridBase_Items.Cols[4].Visible = false;

            cGridBase_Items.Cols[5].Name = "Code";
            cGridBase_Items.Cols[5].Caption = "Code";
            cGridBase_Items.Cols[5].Width = 50;
            cGridBase_Items.Cols[5].Visible = false;

            
        }

        //绑定构建组
        private void GroupList(int zyType)
        {
            list＿GroupItems.Items.Clear();
            // ZY is compared as a string. For example, zyType 2 gives the filter "ZY='2'".
            var q = groupList.group.Select("ZY='" + zyType + "'");
            foreach (GroupList.groupRow groupRow in q)
            {
                ListViewItem newlist = list＿GroupItems.Items.Add(groupRow.Name.ToString());
                // The row is kept in Tag so the selection handler can refill the grid without
                // another lookup.
                newlist.Tag = groupRow;
            }
        }

        private void list＿GroupItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FocusedItem can be null when no item has focus. Returning then leaves both the grid
            // and newgroupName unchanged.
            ListViewItem listitem = list＿GroupItems.FocusedItem;
            if (listitem == null) return;

            GroupList.groupRow groupRow = listitem.Tag as GroupList.groupRow;
            RecListItems(groupRow);
            // Set after the grid is filled. The "管配线" value switches AfterEdit and IsSelected to
            // their three-row rules.
            newgroupName = listitem.Text.ToString();
        }

        private void RecListItems(GroupList.groupRow groupRow)
        {
            // Truncating to the header row clears the previous template's items, even when
            // groupRow is null.
            cGridBase_Items.Rows.Count = 1;
            if (groupRow == null) return;
            var grouprows = groupRow.GetgroupItemsRows();
            foreach (GroupList.groupItemsRow itemRow in grouprows)
            {
                // Rows are appended one at a time. Each row gets its Name and Code and starts
                // checked, while Comp and CompID stay empty until a component is chosen.
                cGridBase_Items.Rows.Count = cGridBase_Items.Rows.Count + 1;
                cGridBase_Items.SetData(cGridBase_Items.Rows.Count - 1, "Name", itemRow.Name.ToString());
                cGridBase_Items.SetData(cGridBase_Items.Rows.Count - 1, "Code", itemRow.Code.ToString());
                cGridBase_Items.SetCellCheck(cGridBase_Items.Rows.Count - 1, 2, CheckEnum.Checked);
            }
        }

        private void cGridBase_Items_AfterEdit(object sender, RowColEventArgs e)
        {
            // For "管配线", rows 1 to 3 are linked. Checking row 1 clears rows 2 and 3, and
            // unchecking it checks both. Checking row 2 or 3 clears row 1, and if both end up
            // unchecked, row 1 is checked again. Example: row 1 is checked and the user checks row
            // 2, so row 1 clears. If the user then unchecks row 2 while row 3 is off, row 1 is
            // re-checked.
            if (newgroupName == "管配线")
            {
                if (e.Row == 1)
                {
                    if (cGridBase_Items.GetCellCheck(1, 2) == CheckEnum.Checked)
                    {
                        cGridBase_Items.SetCellCheck(2, 2, CheckEnum.Unchecked);
                        cGridBase_Items.SetCellCheck(3, 2, CheckEnum.Unchecked);
                    }
                    else
                    {
                        cGridBase_Items.SetCellCheck(2, 2, CheckEnum.Checked);
                        cGridBase_Items.SetCellCheck(3, 2, CheckEnum.Checked);
                    }
                }
                else if (e.Row == 2 || e.Row == 3)
                {
                    if (cGridBase_Items.GetCellCheck(2, 2) == CheckEnum.Checked)
                        cGridBase_Items.SetCellCheck(1, 2, CheckEnum.Unchecked);
                    else if (cGridBase_Items.GetCellCheck(3, 2) == CheckEnum.Checked)
                        cGridBase_Items.SetCellCheck(1, 2, CheckEnum.Unchecked);

                    if (cGridBase_Items.GetCellCheck(2, 2) == CheckEnum.Unchecked &&
                      cGridBase_Items.GetCellCheck(3, 2) == CheckEnum.Unchecked)
                        cGridBase_Items.SetCellCheck(1, 2, CheckEnum.Checked);
                }
            }
            else 
            {
            // For other templates, the first item's check box is forced back on, so it cannot be
            // deselected.
            if (e.Row == 1 && e.Col == 2)
                cGridBase_Items.SetCellCheck(1, 2, CheckEnum.Checked);
            }

            // The ID mapping below runs only for Comp-column edits, and only after MouseDown has
            // loaded IDs into comb_compID.
            if (e.Col != 3) return;
            if (comb_compID.Items.Count == 0)
              return;
            comb_compID.Text = "";
            //将comboList转换为cbo
            ComboBox c = new ComboBox();
            // A throwaway ComboBox rebuilds the drop-down names so their index matches
            // comb_compID. Example: the ComboList "| |A|B" splits into "", " ", "A", "B". The
            // blank entries are dropped, so "B" gets index 1, the second ID added in MouseDown.
            // Choosing the blank entry gives -1 and leaves the text empty.
            string curValue = cGridBase_Items.GetDataString(e.Row, e.Col);
            string strComboList = cGridBase_Items.Rows[e.Row].ComboList.ToString();
            foreach (string strItem in strComboList.Split('|'))
            {
                if (strItem.Trim() != "")
                    c.Items.Add(strItem);
            }
            int index = c.Items.IndexOf(curValue);
            comb_compID.SelectedIndex = index;
            //将cbo赋回给comboList
            cGridBase_Items.SetData(e.Row, "compID", comb_compID.Text.Trim());
        }


        /// <summary>
        /// Every click clears the clicked row's ComboList and the ID list first, so a drop-down
        /// exists only while a Comp cell is selected.
        /// </summary>
        private void cGridBase_Items_MouseDown(object sender, MouseEventArgs e)
        {
            int rSel = cGridBase_Items.RowSel;
            int cSel = cGridBase_Items.ColSel;
            if (rSel < 0) return;
            C1.Win.C1FlexGrid.Row tmpRow = cGridBase_Items.Rows[rSel];
            tmpRow.ComboList = "";
            comb_compID.Items.Clear();
            C1.Win.C1FlexGrid.Column tmpCol = cGridBase_Items.Cols[cSel];
            if (tmpCol.Name != "Comp") return;
            //根据构件code查找对应的构件
            string cCode = cGridBase_Items.GetDataString(rSel, "Code");
            string cName = cGridBase_Items.GetDataString(rSel, "Name");
            GCLDataSet.UBaseDataRow[] ubaseDataRows = GetUCompList(cName, cCode);
            if (ubaseDataRows == null || ubaseDataRows.Length == 0) return;
            //根据构件显示构件可用选项
            string cbolist = "| ";
            foreach (GCLDataSet.UBaseDataRow ubaseDataRow in ubaseDataRows)
            {
                cbolist += "|" + ubaseDataRow.Name.ToString();
                comb_compID.Items.Add(ubaseDataRow.ID.ToString());
            }
            tmpRow.ComboList = cbolist;
        }
        /// <summary>
        /// 根据构件名、构件编码获取对应构件列表
        /// </summary>
        /// <param name="cName"></param>
        /// <param name="cCode"></param>
        /// <returns></returns>
        private GCLDataSet.UBaseDataRow[] GetUCompList(string cName, string cCode)
        {
            GCLDataSet.UBaseDataRow[] ubaseDataRows = null;
            switch (cName)
            { 
                case "电缆":
                case "电缆1":
                case "电缆2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code='A02002001' or Code='A02002002'");
                    break;
                case "线缆":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code='A02002001' or Code='A02002002'");
                    break;
                case "线、缆1":
                case "线、缆2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code>='A02002001' and Code<='A02002005'");
                    break;
                case "电缆头":
                case "电缆头1":
                case "电缆头2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code='A02002007' or Code='A02002008'");
                    break;
                case "铜端子、电缆头1":
                case "铜端子、电缆头2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code='A02002007' or Code='A02002008' or Code='A02002006'");
                    break;
                case "配电箱柜":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A02001%'");
                    break;
                case "桥架、线槽":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A02003%'");
                    break;
                case "电气配管":
                case "电气配管1":
                case "电气配管2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A02004%'");
                    break;
                case "手动报警按钮":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code = 'A02009011'or Code = 'A02009004'");
                    break;
                case "灯具":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code >= 'A02006001' and Code <= 'A02006010'");
                    break;
                case "开关":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code >= 'A02007001' and Code <= 'A02007008'");
                    break;
                case "管道":
                case "短立管":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code >= 'A01004001' and Code <= 'A01004012'");
                    break;
                case "插座":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code >= 'A02007009' and Code <= 'A02007015'");
                    break;
                case "卫生器具":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A01006%'");
                    break;
                case "阀门":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A01005%'");
                    break;
                case "送风箱":
                case "回风箱":
                case "短立风管":
                case "通风管道1":
                case "通风管道2":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A03002%'");
                    break;
                case "送风口":
                case "回风口":
                case "风口":
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like 'A03004%'");
                    break;
                default:
                    ubaseDataRows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like '" + (cCode ?? "").Replace("'", "''") + "%'", "Code");
                    break;
            }
            return ubaseDataRows;
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// IsSelected must pass before SetCompIDList runs. Setting DialogResult then closes the
        /// modal form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //检查是否定义了主构件
            if (!IsSelected())
            {
                MessageBox.Show("请选择主构件!", "提示:", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //提取确定构件compdid
            SetCompIDList();
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 检查是否定义了主构件
        /// </summary>
        /// <returns></returns>
        private Boolean IsSelected()
        {
            string curValue = "";
            if (newgroupName == "管配线")
            {
                if (cGridBase_Items.GetCellCheck(1, 2) == CheckEnum.Checked)
                    curValue = cGridBase_Items.GetDataString(1, "CompID");
                else if (cGridBase_Items.GetCellCheck(2, 2) == CheckEnum.Checked)
                    curValue = cGridBase_Items.GetDataString(2, "CompID");
                else if (cGridBase_Items.GetCellCheck(3, 2) == CheckEnum.Checked)
                    curValue = cGridBase_Items.GetDataString(3, "CompID");
            }
            else
            {
                curValue = cGridBase_Items.GetDataString(1, "CompID");
            }
            if (curValue == "")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 提取确定构件compdid
        /// </summary>
        private void SetCompIDList()
        {
            // Every checked row adds its CompID. A checked row with no chosen component adds an
            // empty string.
            foreach (Row dr in cGridBase_Items.Rows)
            {
                if (cGridBase_Items.GetCellCheck(dr.Index, 2) == CheckEnum.Checked)
                {
                    compIDList.Add(cGridBase_Items.GetDataString(dr.Index, "CompID"));
                }
            }
        }
        //批量选择构建
        private void btn_SelComp_Click(object sender, EventArgs e)
        {
            // RowSel 0 is the header row and -1 means no selection, so both are rejected. Rows
            // without a Code are also skipped.
            int rSel = cGridBase_Items.RowSel;
            if (rSel <= 0) return;
            //根据构件编码过滤对应显示构件列表
            string strCode = cGridBase_Items.GetDataString(rSel, "Code");
            if (strCode == "") return;
            frmComponentSelect frm = new frmComponentSelect();
            // The major, data set, add mode and the row's Code configure the selector. On OK its
            // chosen row fills Comp and CompID directly, bypassing the drop-down.
            frm.Major = enMajor;  //专业
            frm.DataSet = userData;
            frm.FrmShowMode = frmComponentSelect.CompenntSelShowMode.enumAddMode;
            frm.SourceCode = strCode;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                GCLDataSet.UBaseDataRow ubaseDataRow = frm.SelectedComp;
                cGridBase_Items.SetData(rSel, "Comp", ubaseDataRow.Name.ToString());
                cGridBase_Items.SetData(rSel, "CompID", ubaseDataRow.ID.ToString());
            }
        }
    }
}
