namespace PelteDor.Component
{
    partial class frmGCLDE
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGCLDE));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("节点0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("节点1");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("节点2");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("节点3");
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.tabControl2 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.cGridBase_Item = new WelmeDex.CGridBase(this.components);
            this.tabItem8 = new DevComponents.DotNetBar.TabItem(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer_DE = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView_Item = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.treeView_QD = new System.Windows.Forms.TreeView();
            this.tabItem_QD = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.treeView_DE = new System.Windows.Forms.TreeView();
            this.tabItem_DE = new DevComponents.DotNetBar.TabItem(this.components);
            this.btn_Delete = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btn_ReadDE = new DevComponents.DotNetBar.ButtonX();
            this.label_Property = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Item)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer_DE.Panel1.SuspendLayout();
            this.splitContainer_DE.Panel2.SuspendLayout();
            this.splitContainer_DE.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(613, 441);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "关闭";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // tabControl2
            // 
            this.tabControl2.BackColor = System.Drawing.Color.Transparent;
            this.tabControl2.CanReorderTabs = true;
            this.tabControl2.Controls.Add(this.tabControlPanel3);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedTabFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.tabControl2.SelectedTabIndex = 1;
            this.tabControl2.Size = new System.Drawing.Size(718, 215);
            this.tabControl2.Style = DevComponents.DotNetBar.eTabStripStyle.VS2005Dock;
            this.tabControl2.TabIndex = 5;
            this.tabControl2.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl2.Tabs.Add(this.tabItem8);
            this.tabControl2.Text = "tabControl2";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.cGridBase_Item);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(718, 190);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(141, 147, 160);
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = 90;
            this.tabControlPanel3.TabIndex = 2;
            this.tabControlPanel3.TabItem = this.tabItem8;
            // 
            // cGridBase_Item
            // 
            this.cGridBase_Item.AllowDelete = true;
            this.cGridBase_Item.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.cGridBase_Item.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase_Item.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.cGridBase_Item.ColumnInfo = resources.GetString("cGridBase_Item.ColumnInfo");
            this.cGridBase_Item.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridBase_Item.DoubleValue = 0D;
            this.cGridBase_Item.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_Item.FixedColSelected = true;
            this.cGridBase_Item.HaveGuidCol = false;
            this.cGridBase_Item.IsModifyed = true;
            this.cGridBase_Item.Location = new System.Drawing.Point(1, 1);
            this.cGridBase_Item.Name = "cGridBase_Item";
            this.cGridBase_Item.Rows.DefaultSize = 18;
            this.cGridBase_Item.Rows.MinSize = 21;
            this.cGridBase_Item.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_Item.Size = new System.Drawing.Size(716, 188);
            this.cGridBase_Item.StyleInfo = resources.GetString("cGridBase_Item.StyleInfo");
            this.cGridBase_Item.TabIndex = 1;
            this.cGridBase_Item.Text = "0";
            this.cGridBase_Item.Tree.Column = 1;
            this.cGridBase_Item.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_Item.Tree.NodeImageCollapsed")));
            this.cGridBase_Item.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_Item.Tree.NodeImageExpanded")));
            this.cGridBase_Item.CellButtonClick += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_Item_CellButtonClick);
            // 
            // tabItem8
            // 
            this.tabItem8.AttachedControl = this.tabControlPanel3;
            this.tabItem8.Name = "tabItem8";
            this.tabItem8.Text = "清单/定额";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer_DE);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl2);
            this.splitContainer1.Size = new System.Drawing.Size(718, 417);
            this.splitContainer1.SplitterDistance = 198;
            this.splitContainer1.TabIndex = 6;
            // 
            // splitContainer_DE
            // 
            this.splitContainer_DE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_DE.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_DE.Name = "splitContainer_DE";
            // 
            // splitContainer_DE.Panel1
            // 
            this.splitContainer_DE.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer_DE.Panel2
            // 
            this.splitContainer_DE.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer_DE.Size = new System.Drawing.Size(718, 198);
            this.splitContainer_DE.SplitterDistance = 506;
            this.splitContainer_DE.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView_Item);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(506, 198);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "内容";
            // 
            // listView_Item
            // 
            this.listView_Item.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView_Item.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Item.FullRowSelect = true;
            this.listView_Item.GridLines = true;
            this.listView_Item.Location = new System.Drawing.Point(3, 17);
            this.listView_Item.Name = "listView_Item";
            this.listView_Item.Size = new System.Drawing.Size(500, 178);
            this.listView_Item.TabIndex = 0;
            this.listView_Item.UseCompatibleStateImageBehavior = false;
            this.listView_Item.View = System.Windows.Forms.View.Details;
            this.listView_Item.DoubleClick += new System.EventHandler(this.listView_Item_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "定额号";
            this.columnHeader1.Width = 77;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "内容";
            this.columnHeader2.Width = 341;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "单位";
            this.columnHeader3.Width = 69;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "";
            this.columnHeader4.Width = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.BackColor = System.Drawing.Color.Transparent;
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World);
            this.tabControl1.SelectedTabIndex = 1;
            this.tabControl1.Size = new System.Drawing.Size(208, 198);
            this.tabControl1.Style = DevComponents.DotNetBar.eTabStripStyle.VS2005Dock;
            this.tabControl1.TabIndex = 6;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.tabItem_QD);
            this.tabControl1.Tabs.Add(this.tabItem_DE);
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.treeView_QD);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(208, 173);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(141, 147, 160);
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = 90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.tabItem_QD;
            // 
            // treeView_QD
            // 
            this.treeView_QD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_QD.Location = new System.Drawing.Point(1, 1);
            this.treeView_QD.Name = "treeView_QD";
            treeNode1.Name = "节点0";
            treeNode1.Text = "节点0";
            treeNode2.Name = "节点1";
            treeNode2.Text = "节点1";
            treeNode3.Name = "节点2";
            treeNode3.Text = "节点2";
            treeNode4.Name = "节点3";
            treeNode4.Text = "节点3";
            this.treeView_QD.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            this.treeView_QD.Size = new System.Drawing.Size(206, 171);
            this.treeView_QD.TabIndex = 0;
            this.treeView_QD.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_QD_BeforeExpand);
            this.treeView_QD.DoubleClick += new System.EventHandler(this.treeView_QD_DoubleClick);
            // 
            // tabItem_QD
            // 
            this.tabItem_QD.AttachedControl = this.tabControlPanel1;
            this.tabItem_QD.Name = "tabItem_QD";
            this.tabItem_QD.Text = "清单章节";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.treeView_DE);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 25);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(208, 173);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(141, 147, 160);
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = 90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.tabItem_DE;
            // 
            // treeView_DE
            // 
            this.treeView_DE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_DE.Location = new System.Drawing.Point(1, 1);
            this.treeView_DE.Name = "treeView_DE";
            this.treeView_DE.Size = new System.Drawing.Size(206, 171);
            this.treeView_DE.TabIndex = 0;
            this.treeView_DE.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_DE_BeforeExpand);
            this.treeView_DE.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_DE_AfterSelect);
            // 
            // tabItem_DE
            // 
            this.tabItem_DE.AttachedControl = this.tabControlPanel2;
            this.tabItem_DE.Name = "tabItem_DE";
            this.tabItem_DE.Text = "定额章节";
            // 
            // btn_Delete
            // 
            this.btn_Delete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Delete.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Delete.Location = new System.Drawing.Point(511, 441);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(75, 23);
            this.btn_Delete.TabIndex = 4;
            this.btn_Delete.Text = "删除";
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.btn_ReadDE);
            this.panel1.Controls.Add(this.label_Property);
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_Delete);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(718, 479);
            this.panel1.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 452);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "请稍后......";
            this.label1.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressBar.Location = new System.Drawing.Point(95, 452);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(214, 12);
            this.progressBar.TabIndex = 10;
            // 
            // btn_ReadDE
            // 
            this.btn_ReadDE.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_ReadDE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ReadDE.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_ReadDE.Location = new System.Drawing.Point(358, 441);
            this.btn_ReadDE.Name = "btn_ReadDE";
            this.btn_ReadDE.Size = new System.Drawing.Size(122, 23);
            this.btn_ReadDE.TabIndex = 9;
            this.btn_ReadDE.Text = "查看清单/定额";
            this.btn_ReadDE.Click += new System.EventHandler(this.btn_ReadDE_Click);
            // 
            // label_Property
            // 
            this.label_Property.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_Property.AutoSize = true;
            this.label_Property.Location = new System.Drawing.Point(12, 427);
            this.label_Property.Name = "label_Property";
            this.label_Property.Size = new System.Drawing.Size(41, 12);
            this.label_Property.TabIndex = 8;
            this.label_Property.Text = "label1";
            // 
            // frmGCLDE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 479);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGCLDE";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "清单/定额选择";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmGCLDE_FormClosing);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Item)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer_DE.Panel1.ResumeLayout(false);
            this.splitContainer_DE.Panel2.ResumeLayout(false);
            this.splitContainer_DE.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.TabControl tabControl2;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private WelmeDex.CGridBase cGridBase_Item;
        private DevComponents.DotNetBar.TabItem tabItem8;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer_DE;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private System.Windows.Forms.TreeView treeView_QD;
        private DevComponents.DotNetBar.TabItem tabItem_QD;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private System.Windows.Forms.TreeView treeView_DE;
        private DevComponents.DotNetBar.TabItem tabItem_DE;
        private DevComponents.DotNetBar.ButtonX btn_Delete;
        private System.Windows.Forms.ListView listView_Item;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label_Property;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private DevComponents.DotNetBar.ButtonX btn_ReadDE;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label1;
    }
}
