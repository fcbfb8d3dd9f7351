namespace PelteDor.Floor
{
    partial class CFloor
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFloor));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cGridBase1 = new WelmeDex.CGridBase(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_MoveUp = new DevComponents.DotNetBar.ButtonX();
            this.btn_Del = new DevComponents.DotNetBar.ButtonX();
            this.btn_Add = new DevComponents.DotNetBar.ButtonX();
            this.btn_MoveDown = new DevComponents.DotNetBar.ButtonX();
            this.btn_Copy = new DevComponents.DotNetBar.ButtonX();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.cGridBase1);
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(243)))), ((int)(((byte)(250)))));
            this.splitContainer1.Panel2.Controls.Add(this.btn_MoveUp);
            this.splitContainer1.Panel2.Controls.Add(this.btn_Del);
            this.splitContainer1.Panel2.Controls.Add(this.btn_Add);
            this.splitContainer1.Panel2.Controls.Add(this.btn_MoveDown);
            this.splitContainer1.Panel2.Controls.Add(this.btn_Copy);
            this.splitContainer1.Size = new System.Drawing.Size(544, 317);
            this.splitContainer1.SplitterDistance = 266;
            this.splitContainer1.TabIndex = 2;
            // 
            // cGridBase1
            // 
            this.cGridBase1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase1.ColumnInfo = resources.GetString("cGridBase1.ColumnInfo");
            this.cGridBase1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridBase1.DoubleValue = 0D;
            this.cGridBase1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase1.FixedColSelected = true;
            this.cGridBase1.HaveGuidCol = false;
            this.cGridBase1.IsModifyed = true;
            this.cGridBase1.Location = new System.Drawing.Point(0, 0);
            this.cGridBase1.Name = "cGridBase1";
            this.cGridBase1.Rows.DefaultSize = 18;
            this.cGridBase1.Rows.MinSize = 21;
            this.cGridBase1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase1.Size = new System.Drawing.Size(544, 266);
            this.cGridBase1.StyleInfo = resources.GetString("cGridBase1.StyleInfo");
            this.cGridBase1.TabIndex = 0;
            this.cGridBase1.Text = "0";
            this.cGridBase1.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageCollapsed")));
            this.cGridBase1.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase1.Tree.NodeImageExpanded")));
            this.cGridBase1.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase1_AfterEdit);
            this.cGridBase1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cGridBase1_MouseDown);
            this.cGridBase1.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.cGridBase1_ValidateEdit);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(48, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(131, 119);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "楼层设置";
            // 
            // btn_MoveUp
            // 
            this.btn_MoveUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_MoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_MoveUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_MoveUp.Location = new System.Drawing.Point(77, 13);
            this.btn_MoveUp.Name = "btn_MoveUp";
            this.btn_MoveUp.Size = new System.Drawing.Size(75, 23);
            this.btn_MoveUp.TabIndex = 13;
            this.btn_MoveUp.Text = "上移";
            this.btn_MoveUp.Click += new System.EventHandler(this.btn_MoveUp_Click);
            // 
            // btn_Del
            // 
            this.btn_Del.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Del.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Del.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Del.Location = new System.Drawing.Point(417, 12);
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Size = new System.Drawing.Size(75, 23);
            this.btn_Del.TabIndex = 12;
            this.btn_Del.Text = "删除";
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // 
            // btn_Add
            // 
            this.btn_Add.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Add.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Add.Location = new System.Drawing.Point(333, 12);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(75, 23);
            this.btn_Add.TabIndex = 11;
            this.btn_Add.Text = "增加";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_MoveDown
            // 
            this.btn_MoveDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_MoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_MoveDown.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_MoveDown.Location = new System.Drawing.Point(162, 12);
            this.btn_MoveDown.Name = "btn_MoveDown";
            this.btn_MoveDown.Size = new System.Drawing.Size(75, 23);
            this.btn_MoveDown.TabIndex = 10;
            this.btn_MoveDown.Text = "下移";
            this.btn_MoveDown.Click += new System.EventHandler(this.btn_MoveDown_Click);
            // 
            // btn_Copy
            // 
            this.btn_Copy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Copy.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Copy.Location = new System.Drawing.Point(247, 12);
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Size = new System.Drawing.Size(75, 23);
            this.btn_Copy.TabIndex = 9;
            this.btn_Copy.Text = "复制";
            this.btn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
            // 
            // CFloor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CFloor";
            this.Size = new System.Drawing.Size(544, 317);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private WelmeDex.CGridBase cGridBase1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX btn_MoveUp;
        private DevComponents.DotNetBar.ButtonX btn_Del;
        private DevComponents.DotNetBar.ButtonX btn_Add;
        private DevComponents.DotNetBar.ButtonX btn_MoveDown;
        private DevComponents.DotNetBar.ButtonX btn_Copy;
    }
}
