/*
 * A tool window that finds drawing entities by name or by system number through a shared
 * SearchComp, which fills the list view and name combo box handed to it in the constructor. Search
 * clears highlighting and resets the selection state before asking SearchComp for the list. The
 * pSearchSysid setter and the pick and search buttons all lead to Search, and the button paths
 * clear the system number first so that a name search follows. Choosing a list row fetches that
 * row's figures, highlights them and moves to the first one; Next cycles through them. Closing the
 * form removes highlighting and calls SetFiguresProp.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using WelmeDex;

namespace GCLControls.Search
{
    /// <summary>
    /// 查找构件：按构件名称（或系统编号）列出当前图中的构件及数量，选中后高亮，可逐个定位
    /// </summary>
    public class FrmSearchEntity : FormBase
    {
        private SearchComp searchComp = null;
        /// <summary>
        /// Empty means search by name; a non-empty value switches both the list query and the row
        /// lookup to system-number mode.
        /// </summary>
        private string m_sysid = "";
        /// <summary>
        /// Figures of the selected row; null until a row is chosen.
        /// </summary>
        private vdSelection m_figures = null;
        /// <summary>
        /// Index of the figure last moved to; -1 means no figure yet.
        /// </summary>
        private int m_index = -1;

        public FrmSearchEntity(SearchComp search)
        {
            InitializeComponent();
            searchComp = search;
            searchComp.ListvItem = lv_Item;
            searchComp.combSearchName = comb_Name;
            // The first open form of the application becomes the owner, so this window stays above
            // it.
            this.Owner = Application.OpenForms[0];
            this.Left = 280;
            this.Top = 130;
        }

        public string pSearchName
        {
            set { comb_Name.Text = value; }
        }

        /// <summary>
        /// 系统编号不为空时按系统编号查找。设置后立即查找
        /// </summary>
        public string pSearchSysid
        {
            set
            {
                // Null is stored as empty, which selects a name search.
                m_sysid = value == null ? "" : value;
                Search();
            }
        }

        private void Search()
        {
            searchComp.SetAllfigurehight(false);
            lv_Item.Items.Clear();
            m_figures = null;
            m_index = -1;
            if (m_sysid != "")
                searchComp.GetSysNoEntityList(m_sysid);
            else
                searchComp.GetEntityList(comb_Name.Text.Trim());
        }

        private void btn_Pick_MouseDown(object sender, MouseEventArgs e)
        {
            // 在图中点取构件，以其名称查找
            this.Visible = false;
            // The form stays hidden while the user picks in the drawing and is shown again after
            // GetSearchName returns.
            searchComp.GetSearchName();
            this.Visible = true;
            // A pick always searches by name, so any system number set through pSearchSysid is
            // dropped.
            m_sysid = "";
            Search();
        }

        private void btn_Search_Click(object sender, EventArgs e)
        {
            m_sysid = "";
            Search();
        }

        private void lv_Item_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_Item.SelectedItems.Count == 0) return;
            searchComp.SetAllfigurehight(false);
            int index = lv_Item.SelectedItems[0].Index;
            // The row index selects the figures from the list that the last Search filled, in the
            // matching mode.
            m_figures = m_sysid != "" ? searchComp.GetSysIDEntitySelection(index, m_sysid) : searchComp.GetEntitySelection(index);
            // Reset to -1 so that the btn_Next_Click call below moves to figure 0 first.
            m_index = -1;
            searchComp.SetAllfigurehight(true);
            btn_Next_Click(sender, e);
        }

        // 依次定位到选中构件的各个图元
        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (m_figures == null || m_figures.Count == 0) return;
            // The figure being moved from is the first one on the initial call and the current one
            // after that.
            vdFigure last = m_index < 0 ? m_figures[0] : m_figures[m_index];
            // Wraps around: with 3 figures, m_index goes -1, 0, 1, 2, 0.
            m_index = (m_index + 1) % m_figures.Count;
            // pReSetFlag is saved and restored around MoveFigure, so a move leaves it as it was.
            bool flag = searchComp.pReSetFlag;
            searchComp.MoveFigure(last, m_figures[m_index]);
            searchComp.pReSetFlag = flag;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmSearchEntity_FormClosed(object sender, FormClosedEventArgs e)
        {
            searchComp.SetAllfigurehight(false);
            searchComp.SetFiguresProp();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox comb_Name;
        private ListView lv_Item;
        private ColumnHeader colName;
        private ColumnHeader colCount;
        private DevComponents.DotNetBar.ButtonX btn_Pick;
        private DevComponents.DotNetBar.ButtonX btn_Search;
        private DevComponents.DotNetBar.ButtonX btn_Next;
        private DevComponents.DotNetBar.ButtonX btn_Close;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private DevComponents.DotNetBar.ButtonX NewButton(string name, string text, int x, int y)
        {
            DevComponents.DotNetBar.ButtonX btn = new DevComponents.DotNetBar.ButtonX();
            btn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btn.Location = new System.Drawing.Point(x, y);
            btn.Name = name;
            btn.Size = new System.Drawing.Size(60, 23);
            btn.Text = text;
            return btn;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comb_Name = new System.Windows.Forms.ComboBox();
            this.lv_Item = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colCount = new System.Windows.Forms.ColumnHeader();
            this.btn_Pick = NewButton("btn_Pick", "点取", 8, 36);
            this.btn_Search = NewButton("btn_Search", "查找", 74, 36);
            this.btn_Next = NewButton("btn_Next", "下一个", 140, 36);
            this.btn_Close = NewButton("btn_Close", "关闭", 206, 36);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 11);
            this.label1.Name = "label1";
            this.label1.Text = "构件名称：";
            // 
            // comb_Name
            // 
            this.comb_Name.Location = new System.Drawing.Point(75, 8);
            this.comb_Name.Name = "comb_Name";
            this.comb_Name.Size = new System.Drawing.Size(191, 20);
            // 
            // lv_Item
            // 
            this.lv_Item.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colName, this.colCount });
            this.lv_Item.FullRowSelect = true;
            this.lv_Item.HideSelection = false;
            this.lv_Item.Location = new System.Drawing.Point(8, 66);
            this.lv_Item.MultiSelect = false;
            this.lv_Item.Name = "lv_Item";
            this.lv_Item.Size = new System.Drawing.Size(258, 170);
            this.lv_Item.UseCompatibleStateImageBehavior = false;
            this.lv_Item.View = System.Windows.Forms.View.Details;
            this.lv_Item.SelectedIndexChanged += new System.EventHandler(this.lv_Item_SelectedIndexChanged);
            this.colName.Text = "构件名称";
            this.colName.Width = 170;
            this.colCount.Text = "数量";
            this.colCount.Width = 60;
            // 
            // buttons
            // 
            this.btn_Pick.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Pick_MouseDown);
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // FrmSearchEntity
            // 
            this.AcceptButton = this.btn_Search;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 244);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comb_Name);
            this.Controls.Add(this.btn_Pick);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.lv_Item);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSearchEntity";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "查找构件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmSearchEntity_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
