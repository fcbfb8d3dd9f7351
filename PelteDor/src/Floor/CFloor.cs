/*
 * A user control that edits a building's list of floors in a grid and keeps it in step with the
 * Floor and PicInfo tables of a dataset. The DataSet setter must run before LoadFloors, SaveFloors
 * or DelFloorRow, since each of them reads mUserData. Loading fills the grid from Floor rows
 * ordered by SortId, and the buttons then reorder, add, copy or remove grid rows. Removals only
 * queue the floor's ID in FloorIdList; the parameterless SaveFloors first deletes the queued
 * floors, then writes every grid row back. Only row 1's ground height is entered by hand; every
 * later row's value is derived by ReSetGroundHeight after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace PelteDor.Floor
{
    /// <summary>
    /// 楼层表
    /// </summary>
    public partial class CFloor : UserControl
    {
        /// <summary>
        ///  楼层数据表
        /// </summary>
        public WelmeDex.CGridBase FloorGrid { get { return cGridBase1; } }
        /// <summary>
        /// 楼层数据表是否有数据
        /// </summary>
        public bool HasFloorRows { get { if (cGridBase1.Rows.Count == 1) return false; return true; } }
         
        /// <summary>
        /// Filled by DelRow with the FloorId of each removed grid row and read by the parameterless
        /// SaveFloors. Rows that were never saved add an empty string here, which DelFloors skips.
        /// </summary>
        private List<string> FloorIdList = new List<string>();//用于存放删除楼层的楼层ID集合
        /// <summary>
        /// Read once, when the control is built; InitPicInfo appends it to the new picture's
        /// numeric ID to form its file name.
        /// </summary>
        private string m_fileType = WelmeDex.GGlobal.m_FileType;
        /// <summary>
        /// Stays null until the DataSet setter is called.
        /// </summary>
        private CGCLDataService.GCLDataSet mUserData = null;
        public CFloor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public bool LoadFloors()
        {
            // Uses this control's own grid; the result is false when the dataset has no floors.
            return LoadFloors(cGridBase1);
        }
        /// <summary>
        /// 初始化显示数据
        /// </summary>
        public void InitFloorsData()
        {
            // Builds the default eight-floor layout in the grid only; the dataset is not touched.
            InitFloorGrid();
        }
        #region 楼层
        /// <summary>
        /// 初始化楼层数据表
        /// </summary>
        private void InitFloorGrid()
        {
            // Row 0 is the header row, so a count of 1 clears every data row. The column names set
            // below are the keys that every SetData and GetData call in this control uses.
            cGridBase1.Rows.Count = 1;
            cGridBase1.Cols.Count = 8;
            cGridBase1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            cGridBase1.Cols.Frozen = 1;
            cGridBase1.Cols[0].Width = 15;
            cGridBase1.Cols[1].Name = "SequenceNo";
            cGridBase1.Cols[1].Caption = "序号";
            cGridBase1.Cols[1].Width = 50;
            // Never typed by the user: ReSetSequenceNo rewrites it, and SaveFloors stores it as
            // the floor's SortId.
            cGridBase1.Cols[1].AllowEditing = false;

            cGridBase1.Cols[2].Name = "Desc";
            cGridBase1.Cols[2].Caption = "楼层名称";
            cGridBase1.Cols[2].Width = 190;

            cGridBase1.Cols[3].Name = "GroundHeight";
            cGridBase1.Cols[3].Caption = "地面标高";
            cGridBase1.Cols[3].Width = 100;

            cGridBase1.Cols[4].Name = "FloorHeight";
            cGridBase1.Cols[4].Caption = "层高";
            cGridBase1.Cols[4].Width = 90;

            cGridBase1.Cols[5].Name = "Numb";
            cGridBase1.Cols[5].Caption = "层数";
            cGridBase1.Cols[5].Width = 50;

            // Holds the dataset ID of a saved floor; an empty cell marks a floor that SaveFloors
            // will create.
            cGridBase1.Cols[6].Name = "FloorId";
            cGridBase1.Cols[6].Caption = "FloorId";
            cGridBase1.Cols[6].Width = 30;

            // Filled only by LoadFloors; SaveFloors takes the sort order from SequenceNo instead.
            cGridBase1.Cols[7].Name = "SortId";
            cGridBase1.Cols[7].Caption = "SortId";
            cGridBase1.Cols[7].Width = 30;
            // The GroundHeight values seeded by InitGridValue for rows 2 to 8 are overwritten
            // here. Starting from row 1 at -8000 with 4000×1, the rows become -4000, 0, 4000,
            // 7000, 10000, then 10000+2700×5 = 23500 for the row after the five-storey block, and
            // 26500.
            InitGridValue();
            ReSetGroundHeight();
        }
        /// <summary>
        /// 初始化表数据
        /// </summary>
        private void InitGridValue()
        {
            // Header plus eight floors; FloorId is left empty, so each row counts as new when
            // saved.
            cGridBase1.Rows.Count = 9;
            cGridBase1.SetData(1, "SequenceNo", "1");
            cGridBase1.SetData(1, "Desc", "地下二层");
            cGridBase1.SetData(1, "GroundHeight", "-8000");
            cGridBase1.SetData(1, "FloorHeight", "4000");
            cGridBase1.SetData(1, "Numb", "1");

            cGridBase1.SetData(2, "SequenceNo", "2");
            cGridBase1.SetData(2, "Desc", "地下一层");
            cGridBase1.SetData(2, "GroundHeight", "-4000");
            cGridBase1.SetData(2, "FloorHeight", "4000");
            cGridBase1.SetData(2, "Numb", "1");

            cGridBase1.SetData(3, "SequenceNo", "3");
            cGridBase1.SetData(3, "Desc", "首层");
            cGridBase1.SetData(3, "GroundHeight", "0");
            cGridBase1.SetData(3, "FloorHeight", "4000");
            cGridBase1.SetData(3, "Numb", "1");

            cGridBase1.SetData(4, "SequenceNo", "4");
            cGridBase1.SetData(4, "Desc", "二层");
            cGridBase1.SetData(4, "GroundHeight", "3000");
            cGridBase1.SetData(4, "FloorHeight", "3000");
            cGridBase1.SetData(4, "Numb", "1");
            cGridBase1.SetData(5, "SequenceNo", "5");
            cGridBase1.SetData(5, "Desc", "三层");
            cGridBase1.SetData(5, "GroundHeight", "3000");
            cGridBase1.SetData(5, "FloorHeight", "3000");
            cGridBase1.SetData(5, "Numb", "1");

            cGridBase1.SetData(6, "SequenceNo", "6");
            cGridBase1.SetData(6, "Desc", "标准层");
            cGridBase1.SetData(6, "GroundHeight", "2700");
            cGridBase1.SetData(6, "FloorHeight", "2700");
            cGridBase1.SetData(6, "Numb", "5");

            cGridBase1.SetData(7, "SequenceNo", "7");
            cGridBase1.SetData(7, "Desc", "顶层");
            cGridBase1.SetData(7, "GroundHeight", "3000");
            cGridBase1.SetData(7, "FloorHeight", "3000");
            cGridBase1.SetData(7, "Numb", "1");

            cGridBase1.SetData(8, "SequenceNo", "8");
            cGridBase1.SetData(8, "Desc", "机房层");
            cGridBase1.SetData(8, "GroundHeight", "2500");
            cGridBase1.SetData(8, "FloorHeight", "2500");
            cGridBase1.SetData(8, "Numb", "1");
        }
        /// <summary>
        /// 重新设置地面标高数据
        /// </summary>
        private void ReSetGroundHeight()
        {
            // Needs at least one data row to act as the anchor.
            if (cGridBase1.Rows.Count < 2) return;

            // Row 1 is the anchor. Each later row starts where the one above ends: the previous
            // ground height plus the previous floor height times its number of storeys.
            double dbHeight = cGridBase1.GetDataDValue(1, "GroundHeight");
            double dbFloorHeight = cGridBase1.GetDataDValue(1, "FloorHeight");
            double dbNumb = cGridBase1.GetDataDValue(1, "Numb");
            double curHeight = dbHeight + dbFloorHeight * dbNumb;
            for (int i = 2; i < cGridBase1.Rows.Count ; i++)
            {
                // The current row's start is written before its own height and count are read,
                // because those only decide where the next row begins.
                cGridBase1.SetData(i, "GroundHeight", curHeight.ToString());
                double floorHeight = cGridBase1.GetDataDValue(i, "FloorHeight");
                double numb = cGridBase1.GetDataDValue(i, "Numb");
                curHeight += floorHeight * numb;
            }
        }
        /// <summary>
        /// 重新设置
        /// </summary>
        private void ReSetSequenceNo()
        {
            // Numbers the data rows 1, 2, 3 in grid order, so the numbering follows any Move, Add
            // or Remove.
            for (int i = 1; i < cGridBase1.Rows.Count; i++)
            {
                cGridBase1.SetData(i, "SequenceNo", i.ToString());
            }
        }
        /// <summary>
        /// 非效验单元格的大小值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cGridBase1_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Runs after an edit has been committed. Only the three columns that feed the height
            // sum trigger a recompute; a name edit does not.
            int colIndex = e.Col;
            C1.Win.C1FlexGrid.Column col = cGridBase1.Cols[colIndex];
            string colName = col.Name;
            switch (colName)
            {
                case "GroundHeight":
                case "FloorHeight":
                case "Numb":
                    ReSetGroundHeight();
                    break;
            }
        }
        /// <summary>
        /// 单元格大小效验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cGridBase1_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            // Validation reads the text in the active editor rather than the cell, treating null
            // as an empty string.
            string text = cGridBase1.Editor.Text == null ? "" : cGridBase1.Editor.Text.ToString();

            int colIndex = e.Col;
            C1.Win.C1FlexGrid.Column col = cGridBase1.Cols[colIndex];
            string colName = col.Name;
            switch (colName)
            {
                case "GroundHeight":
                    // The lower bound is exclusive and the upper one inclusive, so whole numbers
                    // from -999999 to 1000000 pass. Setting Cancel keeps the bad value out of the
                    // cell.
                    if (!IsVailNumeric(text, 1000000, -1000000))
                    {
                        MessageBox.Show("地面标高无效，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
                case "FloorHeight":
                    // Zero is rejected because the minimum is exclusive, so floor height must be 1
                    // to 100000.
                    if (!IsVailNumeric(text, 100000, 0))
                    {
                        MessageBox.Show("层高无效，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
                case "Numb":
                    // Number of storeys must be a whole number from 1 to 100.
                    if (!IsVailNumeric(text, 100, 0))
                    {
                        MessageBox.Show("层数无效，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
                // A blank or all-space name is refused first; IsVaildName then checks reserved
                // characters and duplicates, skipping the row being edited so that re-entering the
                // same name passes.
                case "Desc":
                    if (text.Trim() == "")
                    {
                        MessageBox.Show("楼层名称不能为空，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    else if (!IsVaildName(text, e.Row))
                    {
                        MessageBox.Show("楼层名称无效，请重新输入!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Cancel = true;
                    }
                    break;
            }
        }
        /// <summary>
        /// 设置单元格编辑模式
        /// </summary>
        private void SetCellEdit()
        {
            // Called on a left mouse press. It switches AllowEditing for the whole GroundHeight
            // column, since FlexGrid holds that setting per column: on only when row 1 is
            // selected, because all other ground heights are recomputed.
            int rowSel = cGridBase1.RowSel;
            int colSel = cGridBase1.ColSel;
            // A negative row means nothing is selected; column 0 is the narrow leading column and
            // is ignored.
            if (rowSel < 0 || colSel < 1) return;
            C1.Win.C1FlexGrid.Row curRow = cGridBase1.Rows[rowSel];
            C1.Win.C1FlexGrid.Column curCol = cGridBase1.Cols[colSel];
            string colName = curCol.Name;
            if (colName == "GroundHeight")
            {
                if (rowSel == 1)
                    curCol.AllowEditing = true;
                else
                    curCol.AllowEditing = false;
            }
        }
        /// <summary>
        /// 上移
        /// </summary>
        private void MoveUp()
        {
            // Row 1 cannot move up, since row 0 is the header. Only the row moves here; the click
            // handler renumbers and recomputes heights.
            int curRowIndex = cGridBase1.RowSel;
            if (curRowIndex <= 1) return;
            int swapRowIndex = curRowIndex - 1;
            cGridBase1.Rows.Move(curRowIndex, swapRowIndex);
        }
        /// <summary>
        /// 下移
        /// </summary>
        private void MoveDown()
        {
            int curRowIndex = cGridBase1.RowSel;
            // The last data row cannot move down.
            if (curRowIndex < 0 || curRowIndex == cGridBase1.Rows.Count - 1) return;
            int swapRowIndex = curRowIndex + 1;
            cGridBase1.Rows.Move(curRowIndex, swapRowIndex);
        }
        /// <summary>
        /// 复制当前层
        /// </summary>
        private void CopyRow()
        {
            // Copies the name, floor height and storey count into a new row appended at the end.
            // Its FloorId stays empty, so the copy is saved as a new floor, and its ground height
            // comes from the recompute below.
            int rowSel = cGridBase1.RowSel;
            if (rowSel < 0) return;
            string floorName = cGridBase1.GetDataString(rowSel, "Desc");
            double floorHeight = cGridBase1.GetDataDValue(rowSel, "FloorHeight");
            double numb = cGridBase1.GetDataDValue(rowSel, "Numb");
            string newFloorName = CreatName(floorName);

            C1.Win.C1FlexGrid.Row newRow = cGridBase1.Rows.Add();
            cGridBase1.SetData(newRow.Index, "Desc", newFloorName);
            cGridBase1.SetData(newRow.Index, "FloorHeight", floorHeight.ToString());
            cGridBase1.SetData(newRow.Index, "Numb", numb.ToString());
            ReSetSequenceNo();
            ReSetGroundHeight();
        }
        /// <summary>
        /// 创建不重复的楼层名
        /// </summary>
        /// <param name="curName">当前楼层名称</param>
        /// <returns>不重复的楼层名称</returns>
        private string CreatName(string curName)
        {
            // Counts every row whose name starts with the given name, the source row included, and
            // appends that count. With rows "二层" and "二层-1", copying "二层" finds 2 and gives
            // "二层-2".
            int num = 0;
            for (int i = 1; i < cGridBase1.Rows.Count; i++)
            {
                string floorName = cGridBase1.GetDataString(i, "Desc");
                if (floorName.StartsWith(curName))
                    num++;
            }

            return curName + "-" + num.ToString();
        }
        /// <summary>
        /// 判断楼层名称是否重复
        /// </summary>
        /// <param name="curName">当且楼层名称</param>
        /// <param name="curIndex">是否是指定行</param>
        /// <returns>是：没有重复</returns>
        private bool IsVaildName(string curName, int curIndex)
        {
            // Rejects * ? < > : / | " and \, the characters Windows reserves in file names, before
            // checking for duplicates.
            bool isValid = true;
            if (curName.Contains("*") || curName.Contains("?") || curName.Contains("<") || curName.Contains(">") || curName.Contains(":") || curName.Contains("/") || curName.Contains("|") || curName.Contains("\"")||curName.Contains("\\"))
            {
                return false;
            }
            // Compares with exact, case-sensitive equality, skipping curIndex so a row never
            // clashes with itself.
            for (int i = 1; i < cGridBase1.Rows.Count; i++)
            {
                string floorName = cGridBase1.GetDataString(i, "Desc");
                if (i == curIndex) continue;
                if (floorName.Equals(curName))
                {
                    isValid = false;
                    break;
                }
            }
            return isValid;
        }
        /// <summary>
        /// 增加
        /// </summary>
        private void AddRow()
        {
            // The new row is appended last, with a default name built from its row index, a 3000
            // floor height and one storey. Its "0" ground height only stays if it is row 1;
            // otherwise the click handler's recompute replaces it.
            C1.Win.C1FlexGrid.Row curRow = cGridBase1.Rows.Add();
            if (curRow.Index == cGridBase1.Rows.Count - 1)
            cGridBase1.SetData(curRow.Index, "GroundHeight", "0");
            cGridBase1.SetData(curRow.Index, "Desc", "楼层" + curRow.Index.ToString());
            cGridBase1.SetData(curRow.Index, "FloorHeight", "3000");
            cGridBase1.SetData(curRow.Index, "Numb", "1");
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void DelRow()
        {
            int rowSel = cGridBase1.RowSel;
            // Values below 1 cover no selection and the header row.
            if (rowSel < 1) return;
            string floorName = cGridBase1.GetDataString(rowSel, "Desc");
            // The confirmation box only appears when ShowDelInfo has been set to true; by default
            // the row is removed without asking.
            if (showDelInfo)
            {
                if (MessageBox.Show("是否删除：" + floorName + "?\n\n删除后此层图形文件将不可恢复！", "提示：",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            // The dataset row is not touched here; its ID is queued and the floor is only deleted
            // by the parameterless SaveFloors.
            string floorIdStr = cGridBase1.GetDataString(rowSel, "FloorId");
            FloorIdList.Add(floorIdStr);//保存楼层ID到内存中
            cGridBase1.Rows.Remove(rowSel);
            ReSetSequenceNo();
            ReSetGroundHeight();
        }
        #endregion
        #region NEW

        /// <summary>
        /// 设置或获取管理器数据集
        /// </summary>
        public CGCLDataService.GCLDataSet DataSet
        {
            set { mUserData = value; }
        }

        #region 加载楼层数据

        /// <summary>
        /// 把楼层数据显示在表格中
        /// </summary>
        /// <param name="floorGrid">显示楼层的表格</param>
        /// <returns>数据是否为空：是-true,否-false</returns>
        public bool LoadFloors(WelmeDex.CGridBase floorGrid)
        {
            // An empty filter selects every Floor row, sorted by SortId. When none exist, the grid
            // is left with just its header and false is returned.
            floorGrid.Rows.Count = 1;
            CGCLDataService.GCLDataSet.FloorRow[] floors = (CGCLDataService.GCLDataSet.FloorRow[])
                                        mUserData.Floor.Select("", "SortId");
            if (floors.Length == 0) return false;
            floorGrid.Rows.Count += floors.Length;
            int i = 1;
            foreach (CGCLDataService.GCLDataSet.FloorRow floorRow in floors)
            {
                floorGrid.SetData(i, "Desc", floorRow.Name.ToString());
                floorGrid.SetData(i, "FloorHeight", floorRow.FloorHeight.ToString());
                floorGrid.SetData(i, "GroundHeight", floorRow.Height.ToString());
                floorGrid.SetData(i, "Numb", floorRow.Numb.ToString());
                floorGrid.SetData(i, "SortId", floorRow.SortId.ToString());
                // The sequence number is taken from the stored SortId rather than the row index,
                // so gaps in stored SortIds show until something calls ReSetSequenceNo.
                floorGrid.SetData(i, "SequenceNo", floorRow.SortId.ToString());
                floorGrid.SetData(i, "FloorId", floorRow.ID.ToString());
                i++;
            }
            return true;
        }

        #endregion
        #region 保存楼层数据

        /// <summary>
        /// 保存楼层信息
        /// </summary>
        /// <param name="floorGrid">含有楼层数据的表格</param>
        /// <returns>表示操作是否成功，true：成功；false：失败</returns>
        public bool SaveFloors(WelmeDex.CGridBase floorGrid)
        {
            // Grid row i maps to one Floor row. A row with no FloorId gets a new Floor row, which
            // is added to the table before its ID is read and passed to InitPicInfo, so every new
            // floor receives one picture entry.
            CGCLDataService.GCLDataSet.FloorRow floorRow;
            for (int i = 1; i < floorGrid.Rows.Count; i++)
            {
                # region 读取UI界面数据
                string name = floorGrid.GetDataString(i, "Desc");
                string height = floorGrid.GetDataString(i, "GroundHeight");
                string numb = floorGrid.GetDataString(i, "Numb");
                string floorHeight = floorGrid.GetDataString(i, "FloorHeight");
                string sortId = floorGrid.GetDataString(i, "SequenceNo");
                string id = floorGrid.GetDataString(i, "FloorId");
                #endregion
                //如果没有楼层ID则是新建楼层
                if (id == "")
                {
                    floorRow = mUserData.Floor.NewFloorRow();
                    mUserData.Floor.Rows.Add(floorRow);
                    InitPicInfo(floorRow.ID);
                }
                else
                {
                    // The grid keeps IDs as text, so the filter is built by joining "ID=" and that
                    // text.
                    DataRow[] drs = mUserData.Floor.Select("ID=" + id);
                    floorRow = drs[0] as CGCLDataService.GCLDataSet.FloorRow;
                    // Returning here leaves the rows before this one already written into the
                    // dataset.
                    if (floorRow == null) return false;
                }
                // The five assignments are grouped into one edit, so the row's change events see
                // them together.
                floorRow.BeginEdit();
                #region 楼层数据赋值
                floorRow.Name = name;
                floorRow.Height = int.Parse(height);
                floorRow.Numb = int.Parse(numb);
                floorRow.FloorHeight = int.Parse(floorHeight);
                // The saved order comes from SequenceNo, which is the grid order; LoadFloors later
                // sorts by this value.
                floorRow.SortId = int.Parse(sortId);
                #endregion
                floorRow.EndEdit();
            }
            return true;
        }

        /// <summary>
        /// 楼层新建时初始化楼层图形数据
        /// </summary>
        /// <param name="floorId">楼层ID</param>
        /// <returns>操作是否成功</returns>
        private bool InitPicInfo(int floorId)
        {
            // The picture row is added first, then its SortId and its file name, ID plus
            // m_fileType, are taken from the ID it holds after being added.
            CGCLDataService.GCLDataSet.PicInfoRow picInfoRow = mUserData.PicInfo.NewPicInfoRow();
            mUserData.PicInfo.Rows.Add(picInfoRow);
            picInfoRow.FloorId = floorId;
            picInfoRow.Name = "图形-1";
            picInfoRow.Type = 1;
            picInfoRow.SortId = picInfoRow.ID;
            picInfoRow.FileName = picInfoRow.ID.ToString() + m_fileType;
            return true;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除指定ID序列的楼层信息
        /// </summary>
        /// <param name="floorIdList">楼层ID序列</param>
        public bool DelFloors(List<string> floorIdList)
        {

            // Empty IDs belong to rows that were never saved and are skipped. The result is true
            // whatever each DelFloorRow returns.
            foreach (string id in floorIdList)
            {
                if (id != "")
                    DelFloorRow(id);
            }
            return true;
        }

        /// <summary>
        /// 删除楼层信息
        /// </summary>
        /// <param name="floorId">楼层ID</param>
        public bool DelFloorRow(string floorId)
        {
            CGCLDataService.GCLDataSet.FloorRow floorRow;
            // A floor that is no longer in the table counts as already deleted and returns true.
            DataRow[] drs = mUserData.Floor.Select("ID=" + floorId);
            if (drs.Length == 0) return true;
            floorRow = drs[0] as CGCLDataService.GCLDataSet.FloorRow;
            if (floorRow == null) return false;
            // Pictures are removed first, while the floor row is still current and its related
            // PicInfo rows can still be reached.
            DelPics(floorRow);                         //删除楼层下的图形
            floorRow.Delete();
            return true;
        }

        /// <summary>
        /// 删除楼层下的图形
        /// </summary>
        /// <param name="floorRow">楼层信息</param>
        private void DelPics(CGCLDataService.GCLDataSet.FloorRow floorRow)
        {
            CGCLDataService.GCLDataSet.PicInfoRow[] picInfoRows =
               floorRow.GetPicInfoRows();
            foreach (CGCLDataService.GCLDataSet.PicInfoRow picInfoRow in picInfoRows)
            {
                // The picture ID is copied to the global list before Delete, since a deleted row's
                // current values can no longer be read.
                WelmeDex.GGlobal.DelPicCols.Add(picInfoRow.ID.ToString());
                picInfoRow.Delete();
            }
        }
        #endregion
        #endregion

        //用于记录是否需要显示删除信息提示框
		private bool showDelInfo = false;
        /// <summary>
        /// 设置或获取是否需要显示删除信息提示框
        /// </summary>
        public bool ShowDelInfo
        {
            // Write-only; DelRow reads the field to decide whether to ask before removing.
            set { showDelInfo = value; }
        }

        /// <summary>
        /// 保存队列中存在的楼层信息
        /// </summary>
        public void SaveFloors()
        {
            //删除楼层数据
            DelFloors(FloorIdList);
            //保存楼层数据
            SaveFloors(cGridBase1);
        }

        /// <summary>
        /// Moving a row changes both its number and where the heights below it start, so both are
        /// redone after the move.
        /// </summary>
        private void btn_MoveUp_Click(object sender, EventArgs e)
        {
            MoveUp();
            ReSetSequenceNo();
            ReSetGroundHeight();
        }

        private void btn_MoveDown_Click(object sender, EventArgs e)
        {
            MoveDown();
            ReSetSequenceNo();
            ReSetGroundHeight();
        }

        /// <summary>
        /// CopyRow renumbers and recomputes on its own.
        /// </summary>
        private void btn_Copy_Click(object sender, EventArgs e)
        {
            CopyRow();
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            // AddRow leaves numbering and heights to this handler.
            AddRow();
            ReSetSequenceNo();
            ReSetGroundHeight();
        }

        /// <summary>
        /// DelRow renumbers and recomputes on its own.
        /// </summary>
        private void btn_Del_Click(object sender, EventArgs e)
        {
            DelRow();
        }

        /// <summary>
        /// 判断某个数值型字符串是否在指定的最大值到最小值的范围内
        /// </summary>
        /// <param name="numericStr">字符串，为空也返回false</param>
        /// <param name="maxValue">指定的最大值</param>
        /// <param name="minValue">指定的最小值</param>
        /// <returns>存在-true</returns>
        private bool IsVailNumeric(string numericStr, int maxValue, int minValue)
        {
            // Only whole numbers parse, so "3000.5" or an empty string fail. A value passes when
            // minValue < value <= maxValue; for example with (100, 0), "0" fails and "100" passes.
            int value;
            bool result = true;
            if (int.TryParse(numericStr, out value))
            {
                if (value > maxValue || value <= minValue) result = false;
            }
            else
                result = false;

            return result;
        }

        private void cGridBase1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press changes whether the ground-height column can be edited.
            if (e.Button == MouseButtons.Left)
            {
                SetCellEdit();
            }
        }
    }
}
