namespace PelteDor.Recognise
{
    partial class frmPLGDRec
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PelteDor.Recognise.frmPLGDRec));
            this.cGridBase_List = new WelmeDex.CGridBase(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comb_Height = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_DelItem = new DevComponents.DotNetBar.ButtonX();
            this.btn_AddItem = new DevComponents.DotNetBar.ButtonX();
            this.radio_LevelOne = new System.Windows.Forms.RadioButton();
            this.radio_LevelTwo = new System.Windows.Forms.RadioButton();
            this.comb_PipeType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancle = new DevComponents.DotNetBar.ButtonX();
            this.btn_Replace = new DevComponents.DotNetBar.ButtonX();
            this.comb_PipeCode = new System.Windows.Forms.ComboBox();
            this.comb_compID = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cGridBase_List
            // 
            this.cGridBase_List.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.cGridBase_List.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.cGridBase_List.ColumnInfo = resources.GetString("cGridBase_List.ColumnInfo");
            this.cGridBase_List.DoubleValue = 0;
            this.cGridBase_List.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.cGridBase_List.FixedColSelected = true;
            this.cGridBase_List.HaveGuidCol = false;
            this.cGridBase_List.IsModifyed = false;
            this.cGridBase_List.Location = new System.Drawing.Point(4, 62);
            this.cGridBase_List.Name = "cGridBase_List";
            this.cGridBase_List.Rows.DefaultSize = 18;
            this.cGridBase_List.Rows.MinSize = 21;
            this.cGridBase_List.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.cGridBase_List.Size = new System.Drawing.Size(270, 114);
            this.cGridBase_List.StyleInfo = resources.GetString("cGridBase_List.StyleInfo");
            this.cGridBase_List.TabIndex = 1;
            this.cGridBase_List.Text = "0";
            this.cGridBase_List.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageCollapsed")));
            this.cGridBase_List.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("cGridBase_List.Tree.NodeImageExpanded")));
            this.cGridBase_List.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.cGridBase_List_AfterEdit);
            this.cGridBase_List.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.cGridBase_List_ValidateEdit);
            this.cGridBase_List.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cGridBase_List_MouseDown);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comb_Height);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btn_DelItem);
            this.groupBox1.Controls.Add(this.btn_AddItem);
            this.groupBox1.Controls.Add(this.radio_LevelOne);
            this.groupBox1.Controls.Add(this.radio_LevelTwo);
            this.groupBox1.Controls.Add(this.comb_PipeType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cGridBase_List);
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(276, 205);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "喷洒头";
            // 
            // comb_Height
            // 
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.Items.AddRange(new object[] {
            "0",
            "2500",
            "3000"});
            this.comb_Height.Location = new System.Drawing.Point(181, 14);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(90, 20);
            this.comb_Height.TabIndex = 36;
            this.comb_Height.Text = "2500";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(144, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 35;
            this.label2.Text = "标高";
            // 
            // btn_DelItem
            // 
            this.btn_DelItem.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_DelItem.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btn_DelItem.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_DelItem.Location = new System.Drawing.Point(162, 181);
            this.btn_DelItem.Name = "btn_DelItem";
            this.btn_DelItem.Size = new System.Drawing.Size(55, 18);
            this.btn_DelItem.TabIndex = 26;
            this.btn_DelItem.Text = "删除";
            this.btn_DelItem.Click += new System.EventHandler(this.btn_DelItem_Click);
            // 
            // btn_AddItem
            // 
            this.btn_AddItem.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_AddItem.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btn_AddItem.Location = new System.Drawing.Point(89, 181);
            this.btn_AddItem.Name = "btn_AddItem";
            this.btn_AddItem.Size = new System.Drawing.Size(55, 18);
            this.btn_AddItem.TabIndex = 25;
            this.btn_AddItem.Text = "增加";
            this.btn_AddItem.Click += new System.EventHandler(this.btn_AddItem_Click);
            // 
            // radio_LevelOne
            // 
            this.radio_LevelOne.AutoSize = true;
            this.radio_LevelOne.Checked = true;
            this.radio_LevelOne.Location = new System.Drawing.Point(16, 18);
            this.radio_LevelOne.Name = "radio_LevelOne";
            this.radio_LevelOne.Size = new System.Drawing.Size(71, 16);
            this.radio_LevelOne.TabIndex = 4;
            this.radio_LevelOne.TabStop = true;
            this.radio_LevelOne.Text = "轻度危险";
            this.radio_LevelOne.UseVisualStyleBackColor = true;
            this.radio_LevelOne.CheckedChanged += new System.EventHandler(this.radio_LevelOne_CheckedChanged);
            // 
            // radio_LevelTwo
            // 
            this.radio_LevelTwo.AutoSize = true;
            this.radio_LevelTwo.Location = new System.Drawing.Point(16, 42);
            this.radio_LevelTwo.Name = "radio_LevelTwo";
            this.radio_LevelTwo.Size = new System.Drawing.Size(71, 16);
            this.radio_LevelTwo.TabIndex = 3;
            this.radio_LevelTwo.Text = "中度危险";
            this.radio_LevelTwo.UseVisualStyleBackColor = true;
            // 
            // comb_PipeType
            // 
            this.comb_PipeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_PipeType.FormattingEnabled = true;
            this.comb_PipeType.Location = new System.Drawing.Point(181, 39);
            this.comb_PipeType.Name = "comb_PipeType";
            this.comb_PipeType.Size = new System.Drawing.Size(90, 20);
            this.comb_PipeType.TabIndex = 3;
            this.comb_PipeType.SelectedIndexChanged += new System.EventHandler(this.comb_PipeType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(122, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "管道类型";
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancle.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btn_Cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancle.Location = new System.Drawing.Point(287, 44);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancle.TabIndex = 24;
            this.btn_Cancle.Text = "关闭";
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // btn_Replace
            // 
            this.btn_Replace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Replace.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.btn_Replace.Location = new System.Drawing.Point(287, 15);
            this.btn_Replace.Name = "btn_Replace";
            this.btn_Replace.Size = new System.Drawing.Size(66, 23);
            this.btn_Replace.TabIndex = 23;
            this.btn_Replace.Text = "布置喷淋管";
            this.btn_Replace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Replace_MouseDown);
            // 
            // comb_PipeCode
            // 
            this.comb_PipeCode.FormattingEnabled = true;
            this.comb_PipeCode.Location = new System.Drawing.Point(150, 257);
            this.comb_PipeCode.Name = "comb_PipeCode";
            this.comb_PipeCode.Size = new System.Drawing.Size(86, 20);
            this.comb_PipeCode.TabIndex = 27;
            // 
            // comb_compID
            // 
            this.comb_compID.FormattingEnabled = true;
            this.comb_compID.Location = new System.Drawing.Point(20, 257);
            this.comb_compID.Name = "comb_compID";
            this.comb_compID.Size = new System.Drawing.Size(121, 20);
            this.comb_compID.TabIndex = 25;
            // 
            // frmPLGDRec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 210);
            this.Controls.Add(this.comb_PipeCode);
            this.Controls.Add(this.comb_compID);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Replace);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPLGDRec";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "喷淋管道识别";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPLGDRec_FormClosed);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btn_Replace, 0);
            this.Controls.SetChildIndex(this.btn_Cancle, 0);
            this.Controls.SetChildIndex(this.comb_compID, 0);
            this.Controls.SetChildIndex(this.comb_PipeCode, 0);
            ((System.ComponentModel.ISupportInitialize)(this.cGridBase_List)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private WelmeDex.CGridBase cGridBase_List;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radio_LevelOne;
        private System.Windows.Forms.RadioButton radio_LevelTwo;
        private System.Windows.Forms.ComboBox comb_PipeType;
        private DevComponents.DotNetBar.ButtonX btn_Cancle;
        private DevComponents.DotNetBar.ButtonX btn_Replace;
        private DevComponents.DotNetBar.ButtonX btn_DelItem;
        private DevComponents.DotNetBar.ButtonX btn_AddItem;
        private System.Windows.Forms.ComboBox comb_PipeCode;
        private System.Windows.Forms.ComboBox comb_compID;
        private System.Windows.Forms.ComboBox comb_Height;
        private System.Windows.Forms.Label label2;
    }
}
