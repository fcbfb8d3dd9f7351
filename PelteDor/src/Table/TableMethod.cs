/*
 * Fills a ListView with one row per table-input component. It walks floors in SortId order, then
 * each floor's pictures, then the UCompPrivateProperty rows of that picture with Type 2. The list
 * is rebuilt from the whole data set each time DataSet is assigned and each time the control
 * becomes visible, so edits made elsewhere show on the next display.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CGCLDataService;

namespace PelteDor.Table
{
    /// <summary>
    /// 表格输入汇总：工程中所有以表格方式输入（UCompPrivateProperty.Type=2）的构件，
    /// 按楼层、图形列出表达式和工程量；页面显示时刷新
    /// </summary>
    public class TableMethod : UserControl
    {
        private ListView listView_Table;
        private ColumnHeader col_Floor;
        private ColumnHeader col_Pic;
        private ColumnHeader col_Comp;
        private ColumnHeader col_Exp;
        private ColumnHeader col_Amount;
        /// <summary>
        /// Stays null until DataSet is assigned; LoadItems then leaves the list empty.
        /// </summary>
        private GCLDataSet userData = null;

        public TableMethod()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This property is write-only, and assigning it reloads the list at once, even while the
        /// control is hidden.
        /// </summary>
        public GCLDataSet DataSet
        {
            set
            {
                userData = value;
                LoadItems();
            }
        }

        /// <summary>
        /// 列出表格输入的构件：点型构件取数量，线型构件取长度
        /// </summary>
        private void LoadItems()
        {
            // BeginUpdate holds repainting while the list is cleared and refilled, so the user
            // never sees a half-built list.
            listView_Table.BeginUpdate();
            listView_Table.Items.Clear();
            if (userData != null)
            {
                // An empty filter returns every floor, sorted by SortId; the cast relies on the
                // typed table building arrays of its own row type.
                foreach (GCLDataSet.FloorRow floor in (GCLDataSet.FloorRow[])userData.Floor.Select("", "SortId"))
                {
                    foreach (GCLDataSet.PicInfoRow pic in floor.GetPicInfoRows())
                    {
                        // The filter is built from the picture's ID: picture 7 gives "PicID=7 and
                        // Type=2", and each matching row becomes one list row.
                        foreach (GCLDataSet.UCompPrivatePropertyRow pRow in (GCLDataSet.UCompPrivatePropertyRow[])userData.UCompPrivateProperty.Select("PicID=" + pic.ID.ToString() + " and Type=2"))
                        {
                            // Property rows without a component row are skipped, because the name
                            // and the shape both come from that row.
                            if (pRow.UBaseDataRow == null) continue;
                            // A missing template counts as not a point, so such a component falls
                            // through to the length columns.
                            bool isPoint = pRow.UBaseDataRow.CompTemplateRow != null && pRow.UBaseDataRow.CompTemplateRow.shapeType == 1;
                            ListViewItem item = listView_Table.Items.Add(floor.Name);
                            item.SubItems.Add(pic.Name);
                            item.SubItems.Add(pRow.UBaseDataRow.Name);
                            if (isPoint)
                            {
                                // Null columns show as blank instead of throwing on the typed
                                // accessors; point components fill the expression and quantity
                                // columns from NumbExp and Numb.
                                item.SubItems.Add(pRow.IsNumbExpNull() ? "" : pRow.NumbExp);
                                item.SubItems.Add(pRow.IsNumbNull() ? "" : pRow.Numb.ToString());
                            }
                            else
                            {
                                // Every shape other than 1 uses LengthExp and Length.
                                item.SubItems.Add(pRow.IsLengthExpNull() ? "" : pRow.LengthExp);
                                item.SubItems.Add(pRow.IsLengthNull() ? "" : pRow.Length.ToString());
                            }
                        }
                    }
                }
            }
            listView_Table.EndUpdate();
        }

        private void TableMethod_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the control fires the same event, so the list reloads only when the control
            // becomes visible.
            if (Visible) LoadItems();
        }

        private void InitializeComponent()
        {
            this.listView_Table = new System.Windows.Forms.ListView();
            this.col_Floor = new System.Windows.Forms.ColumnHeader();
            this.col_Pic = new System.Windows.Forms.ColumnHeader();
            this.col_Comp = new System.Windows.Forms.ColumnHeader();
            this.col_Exp = new System.Windows.Forms.ColumnHeader();
            this.col_Amount = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listView_Table
            // 
            this.listView_Table.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_Floor,
            this.col_Pic,
            this.col_Comp,
            this.col_Exp,
            this.col_Amount});
            this.listView_Table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Table.FullRowSelect = true;
            this.listView_Table.GridLines = true;
            this.listView_Table.Name = "listView_Table";
            this.listView_Table.View = System.Windows.Forms.View.Details;
            this.col_Floor.Text = "楼层";
            this.col_Floor.Width = 80;
            this.col_Pic.Text = "图形";
            this.col_Pic.Width = 80;
            this.col_Comp.Text = "构件名称";
            this.col_Comp.Width = 160;
            this.col_Exp.Text = "表达式";
            this.col_Exp.Width = 160;
            this.col_Amount.Text = "工程量";
            this.col_Amount.Width = 80;
            // 
            // TableMethod
            // 
            this.Controls.Add(this.listView_Table);
            this.Name = "TableMethod";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.TableMethod_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
