/*
 * Dialog for editing the group of components attached to one drawing figure, shown in a two-level
 * tree grid. InitData loads the figure's main component and its attached items. Each component is
 * a level-0 row that keeps its data row under "Comp" and its item under "Object", followed by
 * level-1 rows whose UserData tag ("Num", "YLLength", "Height", "EndHeight") names the item field
 * that its "Value" cell maps to. After InitData, row 1 is the main component, which has no item
 * and which DelComp refuses to remove. Toolbar buttons add, replace and delete components through
 * a picker dialog, cell edits are checked and then copied into the items, and OK collects the
 * level-0 items into VDArray for the caller to read along with NewBaseRow and MainNum.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.EditGroup
{
    public partial class FrmEditGroup : FormBase
    {
        /// <summary>
        /// Filled only by CreatAttachedGJS when OK is clicked, so it stays empty if the dialog is
        /// cancelled.
        /// </summary>
        private MiviTro.Generics.vdArray<CFigureBase.XDItem> m_vdArray = new MiviTro.Generics.vdArray<CFigureBase.XDItem>();
        /// <summary>
        /// The main figure's component row, set by InitData and swapped by btn_Replace_Click when
        /// row 1 is replaced.
        /// </summary>
        private CGCLDataService.GCLDataSet.UBaseDataRow m_newBaseRow = null;

        /// <summary>
        /// Main quantity as text; it keeps "1" until InitData reads the figure's Nums, and
        /// AfterEdit updates it when row 1's child is edited.
        /// </summary>
        private string m_mainNum = "1";

        public MiviTro.Generics.vdArray<CFigureBase.XDItem> VDArray
        {
            get { return m_vdArray; }
        }

        public CGCLDataService.GCLDataSet.UBaseDataRow NewBaseRow
        {
            get { return m_newBaseRow; }
        }

        public string MainNum
        {
            get { return m_mainNum; }
        }

        /// <summary>
        /// Shape type of the main component, -1 until InitData runs; 2 reads Nums from a BaseLine,
        /// and 1 makes AddItem add start and end height rows.
        /// </summary>
        private int m_shapeType = -1;
        public FrmEditGroup()
        {
            InitializeComponent();
          
            InitGrid();
        }

        private void InitGrid()
        {
            // Keeps only the header row, so data rows start at index 1.
            cGridBase_List.Rows.Count = 1;
            cGridBase_List.Cols[1].Width = 100;
            cGridBase_List.Cols[2].Width = 80;
            cGridBase_List.Cols[3].Visible = false;
            cGridBase_List.Cols[4].Visible=false;
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="vdf"></param>
        public void InitData(MiviTro.Professional.vdPrimaries.vdFigure vdf)
        {
            // The handler is detached while rows are rebuilt so that selection changes made during
            // the fill do not toggle the buttons; it is attached again and applied once at the
            // end.
            cGridBase_List.AfterRowColChange -= cGridBase_List_AfterRowColChange;
            CGCLDataService.GCLDataSet.UBaseDataRow ubaseRow = null;
            ubaseRow = CommonMethod.GetUBaseRow(vdf);
            m_newBaseRow = ubaseRow;
            m_shapeType = ubaseRow.CompTemplateRow.shapeType;
            // Clears rows left by an earlier call, so the main component always lands at row 1,
            // which other methods hard-code.
            cGridBase_List.Rows.Count = 1;
            C1.Win.C1FlexGrid.Row dRow;
            dRow = cGridBase_List.Rows.Add();
            dRow.IsNode = true;
            dRow.Node.Level = 0;
            cGridBase_List.SetData(dRow.Index, "Name", "[主]" + ubaseRow.Name.ToString());
            // A null Object marks the main row, so CreatAttachedGJS skips it and Replace leaves no
            // TypeID to update.
            cGridBase_List.SetData(dRow.Index, "Object", null);
            cGridBase_List.SetData(dRow.Index, "Comp", ubaseRow);

            dRow = cGridBase_List.Rows.Add(); //数量
            dRow.IsNode = true;
            dRow.Node.Level = 1;
            cGridBase_List.SetData(dRow.Index, "Name", "数量");
            dRow.UserData = "Num";
            // The shape type picks which figure class the quantity is read from, so the cast must
            // match the figure passed in.
            if (m_shapeType == 2)
            {
                m_mainNum = (vdf as CFigureBase.BaseLine).Nums;
                cGridBase_List.SetData(dRow.Index, "Value", (vdf as CFigureBase.BaseLine).Nums);
            }
            else
            {
                m_mainNum = (vdf as CFigureBase.PointClass).Nums;
                cGridBase_List.SetData(dRow.Index, "Value", (vdf as CFigureBase.PointClass).Nums);
            }
            MiviTro.Generics.vdArray<CFigureBase.XDItem> vdArray=null ;
            if (vdf is CFigureBase.BaseLine)
                vdArray = (vdf as CFigureBase.BaseLine).AttachedGJS;
            else if (vdf is CFigureBase.PointClass)
                vdArray = (vdf as CFigureBase.PointClass).AttachedGJS;
            // Each attached item becomes one level-0 row plus its child rows, appended below the
            // main component's two rows.
            ListItem(vdArray);
            SetGridColor(cGridBase_List);
            cGridBase_List.AfterRowColChange += cGridBase_List_AfterRowColChange;
            // Sets the buttons for the current selection; the main row leaves Delete disabled.
            SetButtonEnable(cGridBase_List.RowSel);
        }

        private void ListItem(MiviTro.Generics.vdArray<CFigureBase.XDItem> vdArray)
        {
            CGCLDataService.GCLDataSet.UBaseDataRow ubaseRow = null;
            foreach (CFigureBase.LineItem xdItem in vdArray)
            {
                // Looks the item's component up by its type ID.
                ubaseRow = CommonMethod.GetUBaseRow(xdItem.TypeID);
                if (ubaseRow==null)
                {
                    continue;//现在有一种情况，gjs附着在图元上时增加类型没有，或是编辑时增加一个类型被删除了，所以要判断一下。
                }
                AddItem(ubaseRow, xdItem);
            }
        }

        /// <summary>
        /// Adds one component block at the end of the grid: a level-0 name row, a quantity row, an
        /// optional reserve row and, for shape type 1, two height rows. The UserData tags set here
        /// are what ValidateEdit and AfterEdit switch on.
        /// </summary>
        private void AddItem(CGCLDataService.GCLDataSet.UBaseDataRow baseRow, CFigureBase.LineItem xdItem)
        {
            C1.Win.C1FlexGrid.Row dRow=null;
            dRow = cGridBase_List.Rows.Add();
            dRow.IsNode = true;
            dRow.Node.Level = 0;
            cGridBase_List.SetData(dRow.Index, "Name", baseRow.Name.ToString());
            cGridBase_List.SetData(dRow.Index, "Object", xdItem);
            cGridBase_List.SetData(dRow.Index, "Comp", baseRow); //这块是绑定每一行中的构件对象

            dRow = cGridBase_List.Rows.Add();
            dRow.IsNode = true;
            dRow.Node.Level = 1;
            cGridBase_List.SetData(dRow.Index, "Name", "数量");
            cGridBase_List.SetData(dRow.Index, "Value", xdItem.Num);
            dRow.UserData = "Num";
          
            // Only codes starting with "A02002" get a reserve row; for example "A02002010" gets
            // one and "A02003" does not.
            if (IsAddYL(baseRow.Code.ToString()))
            {
                dRow = cGridBase_List.Rows.Add();
                dRow.IsNode = true;
                dRow.Node.Level = 1;
                cGridBase_List.SetData(dRow.Index, "Name", "预留量");
                cGridBase_List.SetData(dRow.Index, "Value", xdItem.m_YLLength);
                dRow.UserData = "YLLength";
            }

            if (m_shapeType == 1)
            {
                dRow = cGridBase_List.Rows.Add();
                dRow.IsNode = true;
                dRow.Node.Level = 1;
                cGridBase_List.SetData(dRow.Index, "Name", "起点标高");
                cGridBase_List.SetData(dRow.Index, "Value", xdItem.Z_StartPT);
                dRow.UserData = "Height";

                dRow = cGridBase_List.Rows.Add();
                dRow.IsNode = true;
                dRow.Node.Level = 1;
                cGridBase_List.SetData(dRow.Index, "Name", "终点标高");
                cGridBase_List.SetData(dRow.Index, "Value", xdItem.Z_EndPT);
                dRow.UserData = "EndHeight";
            }
        }

        /// <summary>
        ///  确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Items must be collected before the dialog closes, because the caller reads VDArray
            // once DialogResult is OK.
            CreatAttachedGJS();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }



        /// <summary>
        /// 设置按钮是否可操作
        /// </summary>
        /// <param name="crIndex"></param>
        private void SetButtonEnable(int crIndex)
        {
            // A child row is mapped to its level-0 parent, so the buttons reflect the component
            // block that the selected cell belongs to.
            int rowID = crIndex;
            Row dRow = cGridBase_List.Rows[crIndex];
            // Rows without a node keep the state they already have; in AfterRowColChange that
            // means all three stay disabled.
            if (dRow.Node == null) return;
            if (dRow.Node.Level != 0) rowID = cGridBase_List.GetParentRow(crIndex);
            switch (rowID)
            {
                // Parent row 1 is the main component, which cannot be deleted.
                case 1:
                    {
                        btn_Add.Enabled = true;
                        btn_Replace.Enabled = true;
                        btn_Del.Enabled = false;
                        break;
                    }
                default:
                    {
                        btn_Add.Enabled = true;
                        btn_Replace.Enabled = true;
                        btn_Del.Enabled = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// 增加构件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Row 1's component is used only to reach the shared DataSet for the picker, so
            // InitData must have run first.
            CGCLDataService.GCLDataSet.UBaseDataRow fdRow = this.cGridBase_List.GetData(1, "Comp") as CGCLDataService.GCLDataSet.UBaseDataRow;
            PelteDor.frmCompList frm = new frmCompList();
            frm.DataSet = fdRow.Table.DataSet as CGCLDataService.GCLDataSet;
            // Puts the picker above the cursor if it fits, otherwise at the cursor. For example,
            // with cursor Y 150 and picker height 300, 150-300 is below 0, so Top becomes 150.
            frm.Top = Cursor.Position.Y - frm.Height > 0 ? Cursor.Position.Y - frm.Height : Cursor.Position.Y;
            frm.Left = Cursor.Position.X - frm.Width > 0 ? Cursor.Position.X - frm.Width : Cursor.Position.X;
            CFigureBase.LineItem xdItem;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                fdRow = frm.UbaseRow;
                // A new item starts with quantity "1" and zero heights and reserve, as built by
                // CreatLineItem.
                xdItem = CreatLineItem(fdRow.ID.ToString());
                AddItem(fdRow, xdItem);
            }
            frm.Dispose();
            // Recolours so the new level-0 row gets the header style.
            SetGridColor(cGridBase_List);
        }

        /// <summary>
        /// 删除构件按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Del_Click(object sender, EventArgs e)
        {
            // Uses the current row; DelComp climbs to its level-0 parent and ignores the main
            // block.
            DelComp(cGridBase_List.Row);
            SetOrderID();
            SetGridColor(cGridBase_List);
        }

        /// <summary>
        /// 设置行排序
        /// </summary>
        private void SetOrderID()
        {
            if (cGridBase_List.Rows.Count < 2) return;
            int i = 1;
            C1.Win.C1FlexGrid.Node node = cGridBase_List.Rows[1].Node;
            while (node != null)
            {
                node = node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.NextSibling);
                i++;
            }
        }
        /// <summary>
        /// 保存格式
        /// </summary>
        /// <param name="compid"></param>
        /// <returns></returns>
        private CFigureBase.LineItem CreatLineItem(string compid)
        {
            // All fields are text; these defaults are what a freshly added component shows until
            // it is edited.
            CFigureBase.LineItem item = new CFigureBase.LineItem();
            item.TypeID = compid;
            item.Z_StartPT = "0";
            item.Z_EndPT = "0";
            item.Num = "1";
            item.m_YLLength = "0";
            return item;
        }
        /// <summary>
        /// 设置网格颜色
        /// </summary>
        /// <param name="vsGrid"></param>
        private void SetGridColor(C1.Win.C1FlexGrid.C1FlexGrid vsGrid)
        {

            // The grid's GrandTotal style is changed and reused as the look of every level-0 row.
            CellStyle fixedStyle = vsGrid.Styles[CellStyleEnum.GrandTotal];
            fixedStyle.BackColor = System.Windows.Forms.ProfessionalColors.ToolStripGradientBegin;
            fixedStyle.ForeColor = Color.Black;
            // 设置第行的颜色
            for (int i = 1; i < vsGrid.Rows.Count; i++)
            {
                if (vsGrid.Rows[i].Node != null && vsGrid.Rows[i].Node.Level == 0)
                {
                    vsGrid.Rows[i].Style = fixedStyle;
                }
            }
        }

        /// <summary>
        /// 替换构件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Replace_Click(object sender, EventArgs e)
        {
            // Whichever cell is selected, the component at its level-0 parent is the one replaced.
            int rowClick = cGridBase_List.RowSel;
            Row row = cGridBase_List.Rows[rowClick];
            if (row.Node.Level != 0)
                rowClick = cGridBase_List.GetParentRow(rowClick);
            CGCLDataService.GCLDataSet.UBaseDataRow fdRow = this.cGridBase_List.GetData(rowClick, "Comp") as CGCLDataService.GCLDataSet.UBaseDataRow;
            CFigureBase.LineItem item = this.cGridBase_List.GetData(rowClick, "Object") as CFigureBase.LineItem;
            PelteDor.frmCompList frm = new frmCompList();
            // Preselects the current component in the picker.
            frm.UbaseRow = fdRow;
            frm.DataSet = fdRow.Table.DataSet as CGCLDataService.GCLDataSet;
            frm.Top = Cursor.Position.Y - frm.Height > 0 ? Cursor.Position.Y - frm.Height : Cursor.Position.Y;
            frm.Left = Cursor.Position.X - frm.Width > 0 ? Cursor.Position.X - frm.Width : Cursor.Position.X;
            if (frm.ShowDialog() == DialogResult.OK)
            {

                cGridBase_List.SetData(rowClick, "Comp", frm.UbaseRow);
                // The main row keeps its "[主]" prefix so it stays marked after replacement.
                if (rowClick == 1)
                    cGridBase_List.SetData(rowClick, "Name", "[主]" + frm.UbaseRow.Name.ToString());
                else
                    cGridBase_List.SetData(rowClick, "Name", frm.UbaseRow.Name.ToString());
                // Only attached items have an item object; for the main row the change is carried
                // by m_newBaseRow.
                if (item != null)
                    item.TypeID = frm.UbaseRow.ID.ToString();
                if (rowClick == 1)
                    m_newBaseRow = frm.UbaseRow;
            }
            frm.Dispose();
            SetGridColor(cGridBase_List);
        }

        /// <summary>
        /// Checks only child rows in column 2, the Value column, using the row's UserData tag.
        /// Quantity must parse as an int and the other fields as a double. For example, "2.5" is
        /// rejected for "num" but accepted for "height". On rejection the edit is cancelled and the
        /// editor text is put back to the old cell value.
        /// </summary>
        private void cGridBase_List_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            int i;
            double d;
            Row dRow = cGridBase_List.Rows[e.Row];
            if (dRow.Node.Level == 0)
                return;
            // Lower-cased so the tags set in AddItem ("Num", "YLLength", and so on) match the case
            // labels.
            string strValue = dRow.UserData as string;
            strValue = strValue.ToLower();
            if (e.Col == 2)
            {
                string oldValue = cGridBase_List.GetDataString(e.Row, e.Col);
                string newValue = cGridBase_List.Editor.Text;
                switch (strValue)
                {
                    case "num":
                        if (!int.TryParse(newValue, out i))
                        {
                            e.Cancel = true;
                            cGridBase_List.Editor.Text = oldValue;
                            return;
                        }
                        break;
                    case "yllength":
                    case "height":
                    case "endheight":
                        {
                            if (!double.TryParse(newValue, out d))
                            {
                                e.Cancel = true;
                                cGridBase_List.Editor.Text = oldValue;
                                return;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 删除组
        /// </summary>
        /// <param name="rowIndex"></param>
        private void DelComp(int rowIndex)
        {
            // Rows 0 and 1 are the header and the main component, so nothing is removed for them.
            if (rowIndex > 1)
            {
                C1.Win.C1FlexGrid.Node node = cGridBase_List.Rows[rowIndex].Node;
                if (node.Level != 0) node = node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
                // A child of the main block resolves to row 1 and is also protected.
                if (node.Row.Index == 1) return;
                // Removing the level-0 node also removes its child rows. Because its item lives
                // only in that row, CreatAttachedGJS will no longer collect it.
                node.RemoveNode();
            }
        }

        /// <summary>
        /// Runs after ValidateEdit has accepted the text, so the value written here has already
        /// parsed as a number.
        /// </summary>
        private void cGridBase_List_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            int i = e.Row;
            if (i > 1)
            {
                C1.Win.C1FlexGrid.Node node = cGridBase_List.Rows[i].Node;
                if (node.Level == 0) return;
                node = node.GetNode(C1.Win.C1FlexGrid.NodeTypeEnum.Parent);
                // Edits under the main component update MainNum rather than an item, because the
                // main row has no item object.
                if (node.Row.Index == 1)
                {
                    m_mainNum = cGridBase_List.GetDataString(e.Row, e.Col);
                    return;
                }
                else
                {
                    CFigureBase.LineItem item = this.cGridBase_List.GetData(node.Row.Index, "Object") as CFigureBase.LineItem;
                    C1.Win.C1FlexGrid.Row dRow = cGridBase_List.Rows[i];
                    string strValue = dRow.UserData as string;
                    strValue = strValue.ToLower();
                    if (e.Col == 2)
                    {
                        // Values are stored as the cell's text, matching the string fields of the
                        // item.
                        string newValue = cGridBase_List.GetDataString(e.Row, e.Col);
                        switch (strValue)
                        {
                            case "num":
                                item.Num = newValue;
                                break;
                            case "yllength":
                                item.m_YLLength = newValue;
                                break;
                            case "height":
                                item.Z_StartPT = newValue;
                                break;
                            case "endheight":
                                item.Z_EndPT = newValue;
                                break;
                        }
                    }
                }
            }
        }

        private void CreatAttachedGJS()
        {
            CFigureBase.LineItem xdItem = null;
            // Only level-0 rows carry items, and the main row's null Object skips it, so the
            // result holds the attached items in grid order.
            foreach (C1.Win.C1FlexGrid.Row dRow in cGridBase_List.Rows)
            {
                if (dRow.Node == null) continue;
                if (dRow.Node.Level != 0) continue;  //从一级接点构件开始，遍历所有构件
                xdItem = cGridBase_List.GetData(dRow.Index, "Object") as CFigureBase.LineItem;
                if (xdItem == null) continue;
                m_vdArray.AddItem(xdItem);
            }
        }

        private void cGridBase_List_AfterRowColChange(object sender, RangeEventArgs e)
        {
            // Everything is disabled first, so a selection that SetButtonEnable cannot resolve to
            // a node leaves no button active.
            btn_Add.Enabled = false;
            btn_Replace.Enabled = false;
            btn_Del.Enabled = false;
            if (cGridBase_List.RowSel >= 0)
            {
                SetButtonEnable(cGridBase_List.RowSel);
            }
        }

        //判断项目当中是否有预留量的方法项目
        private bool IsAddYL(string code)
        {
            // Only the code prefix decides whether AddItem shows a reserve row for a component.
            if (code.StartsWith("A02002")) //检查井、检查室，水表箱，闸门井这里预留量是要进位的。
                return true;
            else
                return false;
        }
    }
}
