/*
 * Lets the user build a table that pairs a count (1 to 100, unique per row) with a pipe component
 * taken from base data, then has the shared PLGDRecognise object create the pipes. On construction
 * the grid is filled with one of two preset tables, chosen by whichever of two radio buttons is
 * checked, and the pipe-type box is filled from template rows whose codes start with a fixed
 * prefix. comb_PipeCode and comb_compID sit outside the 210-pixel client area and act as parallel
 * lists: each keeps codes or IDs at the same positions as the visible names. Clicking a component
 * cell loads names into that row's drop-down and IDs into comb_compID; after an edit, the chosen
 * name's position selects the ID, which is written to the hidden CompID column. Grid and
 * CombHeight expose the table and the elevation box to callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;

using CGCLDataService;
using WelmeDex;
namespace PelteDor.Recognise
{
    public partial class frmPLGDRec : FormBase
     {
        /// <summary>
        /// Recogniser supplied by the caller; the arrange button calls its CreatPLGD and closing
        /// the form calls its ClearAideLine.
        /// </summary>
        private PLGDRecognise plgdRecognise = null;
        /// <summary>
        /// Data set read for pipe templates (CompTemplate) and component rows (UBaseData).
        /// </summary>
        private GCLDataSet userData = null;
        public CGridBase Grid
        {
            get { return cGridBase_List; }
        }
        public ComboBox CombHeight
        {
            get { return comb_Height; }
        }
        /// <summary>
        /// The fields are set before Init runs because InitPipeType reads userData, and
        /// InitializeComponent must come first because Init fills the controls it creates.
        /// </summary>
        public frmPLGDRec(PLGDRecognise plgd, GCLDataSet data)
        {
            plgdRecognise = plgd;
            userData = data;

            InitializeComponent();

            Init();
            this.Owner = System.Windows.Forms.Application.OpenForms[0];
            
            WelmeDex.clsIme.SetIme(this);
            // These coordinates take effect because the designer sets StartPosition to Manual.
            this.Left = 280;
            this.Top = 130;

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            InitGrid();
            InitPipeType();
            // Selecting index 0 raises comb_PipeType_SelectedIndexChanged, so comb_PipeCode is
            // synchronised before the user touches anything; if no templates matched, both boxes
            // stay empty.
            if (comb_PipeType.Items.Count > 0) comb_PipeType.SelectedIndex = 0;

        }
        /// <summary>
        /// 构建表格Grid
        /// </summary>
        private void InitGrid()
        {
            // Setting the count to 1 leaves only the header row, so a second call (from the radio
            // button) replaces the table rather than appending to it.
            cGridBase_List.Rows.Count = 1;
            cGridBase_List.Cols.Count = 6;

            cGridBase_List.Cols[0].Width = 15;
            cGridBase_List.Cols[1].Name = "Sequence";
            cGridBase_List.Cols[1].Caption = "序号";
            cGridBase_List.Cols[1].Width = 30;

            cGridBase_List.Cols[2].Name = "Numb";
            cGridBase_List.Cols[2].Caption = "数量";
            cGridBase_List.Cols[2].Width = 36;

            cGridBase_List.Cols[3].Name = "Comp";
            cGridBase_List.Cols[3].Caption = "喷淋管";
            cGridBase_List.Cols[3].Width = 125;

            cGridBase_List.Cols[4].Name = "CompID";
            cGridBase_List.Cols[4].Caption = "CompID";
            cGridBase_List.Cols[4].Width = 50;
            // Hidden; cGridBase_List_AfterEdit writes the component ID here and CheckGridComps
            // reads it.
            cGridBase_List.Cols[4].Visible = false;

            cGridBase_List.Cols[5].Name = "Context";
            cGridBase_List.Cols[5].Caption = "参考";
            cGridBase_List.Cols[5].Width = 42;

            InitGridData();
            SetSequenceNo();
        }
        private void InitGridData()
        {
            // Picks the preset that matches the hazard level radio button currently checked.
            if (radio_LevelOne.Checked)
                InitData();
            else
                InitData2();
        }
        /// <summary>
        /// Adds nine rows pairing a count with a reference size, e.g. count 10 gets DN50 and count
        /// 100 gets DN150; the Comp cell is left blank for the user.
        /// </summary>
        private void InitData()
        {


            Row row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 1);
            cGridBase_List.SetData(row.Index, "Context", "DN25");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 3);
            cGridBase_List.SetData(row.Index, "Context", "DN32");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 5);
            cGridBase_List.SetData(row.Index, "Context", "DN40");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 10);
            cGridBase_List.SetData(row.Index, "Context", "DN50");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 18);
            cGridBase_List.SetData(row.Index, "Context", "DN65");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 48);
            cGridBase_List.SetData(row.Index, "Context", "DN80");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 64);
            cGridBase_List.SetData(row.Index, "Context", "DN100");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 80);
            cGridBase_List.SetData(row.Index, "Context", "DN125");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 100);
            cGridBase_List.SetData(row.Index, "Context", "DN150");
        }

        /// <summary>
        /// Same nine reference sizes as InitData, but the middle counts are 4, 8, 12 and 32 instead
        /// of 5, 10, 18 and 48.
        /// </summary>
        private void InitData2()
        {
            Row row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 1);
            cGridBase_List.SetData(row.Index, "Context", "DN25");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 3);
            cGridBase_List.SetData(row.Index, "Context", "DN32");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 4);
            cGridBase_List.SetData(row.Index, "Context", "DN40");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 8);
            cGridBase_List.SetData(row.Index, "Context", "DN50");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 12);
            cGridBase_List.SetData(row.Index, "Context", "DN65");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 32);
            cGridBase_List.SetData(row.Index, "Context", "DN80");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 64);
            cGridBase_List.SetData(row.Index, "Context", "DN100");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 80);
            cGridBase_List.SetData(row.Index, "Context", "DN125");

            row = cGridBase_List.Rows.Add();
            cGridBase_List.SetData(row.Index, "Numb", 100);
            cGridBase_List.SetData(row.Index, "Context", "DN150");
        }

        private void InitPipeType()
        {
             string code = "A01004";
            // LIKE with a trailing % matches every template whose code starts with the prefix,
            // sorted by code; the row whose code equals the prefix is listed as 全部管道.
            GCLDataSet.CompTemplateRow[] rows = (GCLDataSet.CompTemplateRow[])userData.CompTemplate.Select("Code like '" + code + "%'", "Code");
            if (rows.Length == 0) return;
             foreach(GCLDataSet.CompTemplateRow row in rows)
             {
                 if(row.Code != "A01004")
                   comb_PipeType.Items.Add(row.Name.ToString());
                 else
                     comb_PipeType.Items.Add("全部管道");
                 // One code is added per row, right after one name, so an index in comb_PipeType
                 // is the same index in comb_PipeCode.
                 comb_PipeCode.Items.Add(row.Code.ToString());              
             }
        }
        #region Event
        /// <summary>
        /// 响应comb_PipeType_SelectedIndexChanged事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comb_PipeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Relies on the parallel order built in InitPipeType.
            comb_PipeCode.SelectedIndex = comb_PipeType.SelectedIndex;
        }
        /// <summary>
        /// 响应更改事件，显示喷淋图索引
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cGridBase_List_AfterEdit(object sender, RowColEventArgs e)
        {
            ///喷淋管索引赋值
            if (e.Col == 3)
            {
                // comb_compID is empty when the last mouse-down found no components, so no ID can
                // be assigned.
                if (comb_compID.Items.Count == 0) return;
                comb_compID.Text = "";
                ComboBox compNames = new ComboBox();
                string compName = cGridBase_List.GetDataString(e.Row, e.Col);

                // The list starts with "| ", which gives a blank choice. Blank items are skipped
                // here, so each position in compNames matches the same position in comb_compID.
                string[] comboItem = cGridBase_List.Rows[e.Row].ComboList.ToString().Split('|');
                foreach (string sPipeMat in comboItem)
                {
                    if (sPipeMat.Trim() != "")
                        compNames.Items.Add(sPipeMat);
                }
                // IndexOf gives the first match, or -1 when the name is not in the list; -1 clears
                // the selection, so CompID is stored as an empty string. Example: list "| |A|B",
                // name B gives index 1, and item 1 of comb_compID is B's ID.
                int index = compNames.Items.IndexOf(compName);
                comb_compID.SelectedIndex = index;
                cGridBase_List.SetData(e.Row, "CompID", comb_compID.Text.Trim());              
            }
        }

        private void cGridBase_List_MouseDown(object sender, MouseEventArgs e)
        {
            // Every click clears the selected row's drop-down and the ID list, so only a cell in
            // the Comp column ends up with choices.
            int rowIndex = cGridBase_List.RowSel;
            int colIndex = cGridBase_List.ColSel;
            if (rowIndex < 0) return;
            Row row = cGridBase_List.Rows[rowIndex];
            row.ComboList = "";
            comb_compID.Items.Clear();
            Column col = cGridBase_List.Cols[colIndex];
            if (col.Name != "Comp") return;
            GetCompRows(row);        
        }
        /// <summary>
        /// 获取喷淋图
        /// </summary>
        /// <param name="curRow"></param>
        private void GetCompRows(Row curRow)
        {
            // Prefix match, so a shorter code also matches every row below it; rows are sorted by
            // Name, and names and IDs are appended in that same order.
            string pipeCode = comb_PipeCode.Text;
            if (pipeCode == "") return;
            GCLDataSet.UBaseDataRow[] rows = (GCLDataSet.UBaseDataRow[])userData.UBaseData.Select("Code like '" + pipeCode + "%'", "Name");
            if (rows.Length == 0) return;
            string comp = "| ";
            foreach (GCLDataSet.UBaseDataRow row in rows)
            {
                // Example: rows named X and Y give "| |X|Y", whose first choice is blank.
                comp = comp + "|" + row.Name.ToString();
                comb_compID.Items.Add(row.ID.ToString());
            }
            curRow.ComboList = comp;                  
        }
        private void cGridBase_List_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // A null editor text becomes "", which then fails the numeric check.
            string value = cGridBase_List.Editor.Text == null ? "" : cGridBase_List.Editor.Text.ToString();
            int colIndex = e.Col;
            Column col = cGridBase_List.Cols[colIndex];
            if (col.Name == "Numb")///数量，1-100之间
            {
                // Bounds are inclusive: "1" and "100" pass, while "0", "101" and "abc" fail;
                // setting e.Cancel keeps the editor open.
                if (!IsVaildNumeric(value,100,1))
                {
                    MessageBox.Show("数量无效，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
                else if (!IsValidCompNumb(value, e.Row))
                {
                    MessageBox.Show("不能有相同的数量，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns false when the text is not an integer or lies outside minValue to maxValue.
        /// </summary>
        private bool IsVaildNumeric(string numericStr, int maxValue, int minValue)
        {
            bool result = true;
            int aa;
            if (int.TryParse(numericStr, out aa))
            {
                if (aa > maxValue || aa < minValue) result = false;
            }
            else result = false;
            return result;
        }
        /// <summary>
        /// 是否有相同的numb
        /// </summary>
        /// <param name="value"></param>
        /// <param name="crIndex"></param>
        /// <returns></returns>
        private bool IsValidCompNumb(string value, int crIndex)
        {
            bool result = true;
            // With only the header row present there is nothing to compare against.
            if (this.cGridBase_List.Rows.Count == 1) return true;
            foreach (Row row in cGridBase_List.Rows)
            {
                // The edited row is skipped so re-entering its own value is allowed; values are
                // compared as strings.
                if (row.Index == crIndex) continue;
                else
                {
                    if (cGridBase_List.GetDataString(row.Index, "Numb") == value) { result = false; break; }
                }
            }
            return result;
        }
        /// <summary>
        /// 设置序号
        /// </summary>
        private void SetSequenceNo()
        {
            // Starts at 1 to skip the header row, so data rows are numbered 1, 2, 3 in grid order.
            for (int i = 1; i < cGridBase_List.Rows.Count; i++)
            {
                cGridBase_List.SetData(i, "Sequence", i);
            }
        }

        /// <summary>
        /// 添加条目事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_AddItem_Click(object sender, EventArgs e)
        {
            Row row_MaterialData = this.cGridBase_List.Rows.Add();
            // A new row starts with count 1 and no component, then all rows are renumbered.
            cGridBase_List.SetData(row_MaterialData.Index, "Numb", "1");
            SetSequenceNo();
        }
        /// <summary>
        /// 删除条目事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DelItem_Click(object sender, EventArgs e)
        {
            int rowIndex = cGridBase_List.RowSel;
            // An index of 0 is the header and a negative index means nothing is selected; neither
            // is removed.
            if (rowIndex <= 0) return;
            cGridBase_List.Rows.Remove(rowIndex);

            SetSequenceNo();
        }
        /// <summary>
        /// 检查喷淋管是否已配置
        /// </summary>
        /// <returns></returns>
        private bool CheckGridComps(ref int rIndex)
        {
            // Scans rows in order and stops at the first whose CompID is empty, reporting its
            // index through rIndex; when none is empty, rIndex is left as passed in.
            bool result = true;
            foreach (Row row in cGridBase_List.Rows)
            {
                if (cGridBase_List.GetDataString(row.Index, "CompID") == "")
                {
                    result = false;
                    rIndex = row.Index;
                    break;
                }
            }
            return result;
        }

        #region Button事件
        private void btn_Replace_MouseDown(object sender, MouseEventArgs e)
        {
            // A count of 1 means only the header row exists, so no pipes are created.
            if (cGridBase_List.Rows.Count == 1)
            {
                MessageBox.Show("请先配喷淋管再操作！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            plgdRecognise.CreatPLGD();
            
        }
        private void frmPLGDRec_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the form closes, including through btn_Cancle_Click.
            plgdRecognise.ClearAideLine();
        }

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }

      

        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            // Empty text becomes "0"; that assignment raises this handler again, and "0" then
            // parses cleanly. Text that is not a number, or a negative value such as "-5", is
            // reset to "2500" with a message.
            string value = comb_Height.Text;
            if (value == "") { comb_Height.Text = "0"; return; }
            double aa;
            if (!double.TryParse(value, out aa))
            {
                comb_Height.Text = "2500";
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (double.Parse(value) < 0.00)
                {
                    comb_Height.Text = "2500";
                    MessageBox.Show("必须大于或等于０！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void radio_LevelOne_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when this button becomes checked and when it becomes
            // unchecked, so switching either way rebuilds the grid from the matching preset and
            // discards any edits.
            InitGrid();
        }
        #endregion
       

    }
}
