namespace PelteDor.EditGroup
{
    partial class FrmEditGroup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmEditGroup));
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_OK = new DevComponents.DotNetBar.ButtonX();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btn_Add = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Del = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Replace = new DevComponents.DotNetBar.ButtonItem();
            this.cItemShui = new DevComponents.Editors.ComboItem();
            this.cItemDian = new DevComponents.Editors.ComboItem();
            this.cItemNuan = new DevComponents.Editors.ComboItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cGridBase_List = new WelmeDex.CGridBase(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(108, 221);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_OK.Location = new System.Drawing.Point(27, 221);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 5;
            this.btn_OK.Text = "确定";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_Add,
            this.btn_Replace,
            this.btn_Del});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(208, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 12;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btn_Add
            // 
            this.btn_Add.BeginGroup = true;
            this.btn_Add.ImagePaddingHorizontal = 8;
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Text = "增";
            this.btn_Add.Tooltip = "增加";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_Del
            // 
            this.btn_Del.ImagePaddingHorizontal = 8;
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Text = "删";
            this.btn_Del.Tooltip = "删除";
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // 
            // btn_Replace
            // 
            this.btn_Replace.AutoCheckOnClick = true;
            this.btn_Replace.ImagePaddingHorizontal = 8;
            this.btn_Replace.Name = "btn_Replace";
            this.btn_Replace.Text = "替";
            this.btn_Replace.Tooltip = "替换";
            this.btn_Replace.Click += new System.EventHandler(this.btn_Replace_Click);
            // 
            // cItemShui
            // 
            this.cItemShui.Text = "给排水";
            // 
            // cItemDian
            // 
            this.cItemDian.Text = "强弱电";
            // 
            // cItemNuan
            // 
            this.cItemNuan.Text = "暖通空调";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cGridBase_List);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 183);
            this.panel1.TabIndex = 13;
            // 
            // cGridBase_List
            // 
            this.cGridBase_List.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.cGridBase_List.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase_List.ColumnInfo = resources.GetString("cGridBase_List.ColumnInfo");
            this.cGridBase_List.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridBase_List.DoubleValue = 0D;
            this.cGridBase_List.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_List.FixedColSelected = true;
            this.cGridBase_List.HaveGuidCol = false;
            this.cGridBase_List.IsModifyed = true;
            this.cGridBase_List.Location = new System.Drawing.Point(0, 0);
            this.cGridBase_List.Name = "cGridBase_List";
            this.cGridBase_List.Rows.DefaultSize = 18;
            this.cGridBase_List.Rows.MinSize = 21;
            this.cGridBase_List.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_List.Size = new System.Drawing.Size(208, 183);
            this.cGridBase_List.StyleInfo = resources.GetString("cGridBase_List.StyleInfo");
            this.cGridBase_List.TabIndex = 14;
            this.cGridBase_List.Text = "0";
            this.cGridBase_List.Tree.Column = 1;
            this.cGridBase_List.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageCollapsed")));
            this.cGridBase_List.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageExpanded")));
            this.cGridBase_List.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.cGridBase_List_AfterRowColChange);
            this.cGridBase_List.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_List_AfterEdit);
            this.cGridBase_List.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.cGridBase_List_ValidateEdit);
            // 
            // FrmEditGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(208, 256);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmEditGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑构件组";
            this.Controls.SetChildIndex(this.btn_OK, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.bar1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_OK;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btn_Add;
        private DevComponents.DotNetBar.ButtonItem btn_Del;
        private DevComponents.DotNetBar.ButtonItem btn_Replace;
        private DevComponents.Editors.ComboItem cItemShui;
        private DevComponents.Editors.ComboItem cItemDian;
        private DevComponents.Editors.ComboItem cItemNuan;
        private System.Windows.Forms.Panel panel1;
        private WelmeDex.CGridBase cGridBase_List;
    }
}
