namespace PelteDor.CompGroup
{
    partial class FrmGroupTemplate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGroupTemplate));
            this.cGridBase_Items = new WelmeDex.CGridBase(this.components);
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.list＿GroupItems = new System.Windows.Forms.ListView();
            this.Name = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_SelComp = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.comb_compID = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Items)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cGridBase_Items
            // 
            this.cGridBase_Items.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.cGridBase_Items.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase_Items.ColumnInfo = resources.GetString("cGridBase_Items.ColumnInfo");
            this.cGridBase_Items.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridBase_Items.DoubleValue = 0D;
            this.cGridBase_Items.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_Items.FixedColSelected = true;
            this.cGridBase_Items.HaveGuidCol = false;
            this.cGridBase_Items.IsModifyed = false;
            this.cGridBase_Items.Location = new System.Drawing.Point(3, 17);
            ((System.Windows.Forms.Control)this.cGridBase_Items).Name = "cGridBase_Items";
            this.cGridBase_Items.Rows.DefaultSize = 18;
            this.cGridBase_Items.Rows.MinSize = 21;
            this.cGridBase_Items.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_Items.Size = new System.Drawing.Size(321, 257);
            this.cGridBase_Items.StyleInfo = resources.GetString("cGridBase_Items.StyleInfo");
            this.cGridBase_Items.TabIndex = 2;
            this.cGridBase_Items.Text = "0";
            this.cGridBase_Items.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_Items.Tree.NodeImageCollapsed")));
            this.cGridBase_Items.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_Items.Tree.NodeImageExpanded")));
            this.cGridBase_Items.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_Items_AfterEdit);
            this.cGridBase_Items.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cGridBase_Items_MouseDown);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(385, 294);
            ((System.Windows.Forms.Control)this.btnCancel).Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(304, 294);
            ((System.Windows.Forms.Control)this.btnOK).Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.list＿GroupItems);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)this.groupBox1).Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(144, 277);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "模板";
            // 
            // list＿GroupItems
            // 
            this.list＿GroupItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Name});
            this.list＿GroupItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list＿GroupItems.FullRowSelect = true;
            this.list＿GroupItems.HideSelection = false;
            this.list＿GroupItems.Location = new System.Drawing.Point(3, 17);
            ((System.Windows.Forms.Control)this.list＿GroupItems).Name = "list＿GroupItems";
            this.list＿GroupItems.Size = new System.Drawing.Size(138, 257);
            this.list＿GroupItems.TabIndex = 12;
            this.list＿GroupItems.UseCompatibleStateImageBehavior = false;
            this.list＿GroupItems.View = System.Windows.Forms.View.List;
            this.list＿GroupItems.SelectedIndexChanged += new System.EventHandler(this.list＿GroupItems_SelectedIndexChanged);
            // 
            // Name
            // 
            this.Name.Text = "";
            this.Name.Width = 126;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cGridBase_Items);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)this.groupBox2).Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(327, 277);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "模板内容";
            // 
            // btn_SelComp
            // 
            this.btn_SelComp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelComp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SelComp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_SelComp.Location = new System.Drawing.Point(181, 294);
            ((System.Windows.Forms.Control)this.btn_SelComp).Name = "btn_SelComp";
            this.btn_SelComp.Size = new System.Drawing.Size(75, 23);
            this.btn_SelComp.TabIndex = 13;
            this.btn_SelComp.Text = "选择构件";
            this.btn_SelComp.Click += new System.EventHandler(this.btn_SelComp_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(5, 3);
            ((System.Windows.Forms.Control)this.splitContainer1).Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Size = new System.Drawing.Size(475, 277);
            this.splitContainer1.SplitterDistance = 144;
            this.splitContainer1.TabIndex = 11;
            // 
            // comb_compID
            // 
            this.comb_compID.FormattingEnabled = true;
            this.comb_compID.Location = new System.Drawing.Point(61, 363);
            ((System.Windows.Forms.Control)this.comb_compID).Name = "comb_compID";
            this.comb_compID.Size = new System.Drawing.Size(121, 20);
            this.comb_compID.TabIndex = 12;
            this.comb_compID.Visible = false;
            // 
            // FrmGroupTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 329);
            this.Controls.Add(this.btn_SelComp);
            this.Controls.Add(this.comb_compID);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择构件组模板";
            this.Load += new System.EventHandler(this.FrmGroupTemplate_Load);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.comb_compID, 0);
            this.Controls.SetChildIndex(this.btn_SelComp, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_Items)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private WelmeDex.CGridBase cGridBase_Items;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView list＿GroupItems;
        private new System.Windows.Forms.ColumnHeader Name;
        private System.Windows.Forms.ComboBox comb_compID;
        private DevComponents.DotNetBar.ButtonX btn_SelComp;
    }
}
