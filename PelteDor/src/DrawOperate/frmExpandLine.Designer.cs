namespace PelteDor.DrawOperate
{
    partial class frmExpandLine
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private bool IsPickup = false;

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
            this.label1 = new System.Windows.Forms.Label();
            this.comb_Height = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.label2 = new System.Windows.Forms.Label();
            this.comb_Scope = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.progressBarItem1 = new DevComponents.DotNetBar.ProgressBarItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.radio_端点标高 = new System.Windows.Forms.RadioButton();
            this.radio_线标高 = new System.Windows.Forms.RadioButton();
            this.radio_设置新标高 = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chk_isInner = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBox_ExpanLenth = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.radio_自定义 = new System.Windows.Forms.RadioButton();
            this.radio_墙体中心 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "误差范围";
            // 
            // comb_Height
            // 
            this.comb_Height.DisplayMember = "Text";
            this.comb_Height.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.ItemHeight = 15;
            this.comb_Height.Items.AddRange(new object[] {
            this.comboItem3,
            this.comboItem4,
            this.comboItem5});
            this.comb_Height.Location = new System.Drawing.Point(71, 36);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(68, 21);
            this.comb_Height.TabIndex = 8;
            this.comb_Height.Text = "3000";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "0";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "2500";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "3000";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 257);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "标高";
            // 
            // comb_Scope
            // 
            this.comb_Scope.DisplayMember = "Text";
            this.comb_Scope.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comb_Scope.FormattingEnabled = true;
            this.comb_Scope.ItemHeight = 15;
            this.comb_Scope.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.comb_Scope.Location = new System.Drawing.Point(75, 7);
            this.comb_Scope.Name = "comb_Scope";
            this.comb_Scope.Size = new System.Drawing.Size(100, 21);
            this.comb_Scope.TabIndex = 9;
            this.comb_Scope.Text = "200";
            this.comb_Scope.SelectedIndexChanged += new System.EventHandler(this.comb_Scope_SelectedIndexChanged);
            this.comb_Scope.TextChanged += new System.EventHandler(this.comb_Scope_TextChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "200";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "300";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(219, 39);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(66, 23);
            this.btn_Cancel.TabIndex = 16;
            this.btn_Cancel.Text = "关闭";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Sel
            // 
            this.btn_Sel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Sel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.btn_Sel.Location = new System.Drawing.Point(219, 7);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(66, 23);
            this.btn_Sel.TabIndex = 15;
            this.btn_Sel.Text = "选择";
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            this.btn_Sel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Sel_MouseDown);
            // 
            // progressBarItem1
            // 
            this.progressBarItem1.ChunkGradientAngle = 0F;
            this.progressBarItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.progressBarItem1.Name = "progressBarItem1";
            this.progressBarItem1.RecentlyUsed = false;
            this.progressBarItem1.Stretch = true;
            this.progressBarItem1.Width = 100;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(2, 167);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(283, 10);
            this.progressBar1.TabIndex = 17;
            this.progressBar1.Visible = false;
            // 
            // radio_端点标高
            // 
            this.radio_端点标高.AutoSize = true;
            this.radio_端点标高.Location = new System.Drawing.Point(99, 15);
            this.radio_端点标高.Name = "radio_端点标高";
            this.radio_端点标高.Size = new System.Drawing.Size(107, 16);
            this.radio_端点标高.TabIndex = 18;
            this.radio_端点标高.Text = "与端点标高一致";
            this.radio_端点标高.UseVisualStyleBackColor = true;
            // 
            // radio_线标高
            // 
            this.radio_线标高.AutoSize = true;
            this.radio_线标高.Checked = true;
            this.radio_线标高.Location = new System.Drawing.Point(10, 15);
            this.radio_线标高.Name = "radio_线标高";
            this.radio_线标高.Size = new System.Drawing.Size(71, 16);
            this.radio_线标高.TabIndex = 19;
            this.radio_线标高.TabStop = true;
            this.radio_线标高.Text = "标高不变";
            this.radio_线标高.UseVisualStyleBackColor = true;
            // 
            // radio_设置新标高
            // 
            this.radio_设置新标高.AutoSize = true;
            this.radio_设置新标高.Location = new System.Drawing.Point(10, 37);
            this.radio_设置新标高.Name = "radio_设置新标高";
            this.radio_设置新标高.Size = new System.Drawing.Size(59, 16);
            this.radio_设置新标高.TabIndex = 20;
            this.radio_设置新标高.Text = "新标高";
            this.radio_设置新标高.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radio_线标高);
            this.groupBox1.Controls.Add(this.radio_设置新标高);
            this.groupBox1.Controls.Add(this.radio_端点标高);
            this.groupBox1.Controls.Add(this.comb_Height);
            this.groupBox1.Location = new System.Drawing.Point(2, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(211, 60);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设置延长后标高";
            // 
            // chk_isInner
            // 
            this.chk_isInner.AutoSize = true;
            this.chk_isInner.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.chk_isInner.Location = new System.Drawing.Point(13, 92);
            this.chk_isInner.Name = "chk_isInner";
            this.chk_isInner.Size = new System.Drawing.Size(120, 16);
            this.chk_isInner.TabIndex = 22;
            this.chk_isInner.Text = "靠墙图例延长范围";
            this.chk_isInner.UseVisualStyleBackColor = true;
            this.chk_isInner.CheckedChanged += new System.EventHandler(this.chk_isInner_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox_ExpanLenth);
            this.groupBox2.Controls.Add(this.radio_自定义);
            this.groupBox2.Controls.Add(this.radio_墙体中心);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(2, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(211, 65);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            // 
            // comboBox_ExpanLenth
            // 
            this.comboBox_ExpanLenth.DisplayMember = "Text";
            this.comboBox_ExpanLenth.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_ExpanLenth.FormattingEnabled = true;
            this.comboBox_ExpanLenth.ItemHeight = 15;
            this.comboBox_ExpanLenth.Location = new System.Drawing.Point(71, 38);
            this.comboBox_ExpanLenth.Name = "comboBox_ExpanLenth";
            this.comboBox_ExpanLenth.Size = new System.Drawing.Size(68, 21);
            this.comboBox_ExpanLenth.TabIndex = 26;
            this.comboBox_ExpanLenth.Text = "100";
            this.comboBox_ExpanLenth.TextChanged += new System.EventHandler(this.comboBox_ExpanLenth_TextChanged);
            // 
            // radio_自定义
            // 
            this.radio_自定义.AutoSize = true;
            this.radio_自定义.Location = new System.Drawing.Point(10, 41);
            this.radio_自定义.Name = "radio_自定义";
            this.radio_自定义.Size = new System.Drawing.Size(59, 16);
            this.radio_自定义.TabIndex = 24;
            this.radio_自定义.Text = "自定义";
            this.radio_自定义.UseVisualStyleBackColor = true;
            // 
            // radio_墙体中心
            // 
            this.radio_墙体中心.AutoSize = true;
            this.radio_墙体中心.Checked = true;
            this.radio_墙体中心.Location = new System.Drawing.Point(10, 18);
            this.radio_墙体中心.Name = "radio_墙体中心";
            this.radio_墙体中心.Size = new System.Drawing.Size(71, 16);
            this.radio_墙体中心.TabIndex = 23;
            this.radio_墙体中心.TabStop = true;
            this.radio_墙体中心.Text = "墙体中心";
            this.radio_墙体中心.UseVisualStyleBackColor = true;
            // 
            // frmExpandLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 180);
            this.Controls.Add(this.chk_isInner);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Sel);
            this.Controls.Add(this.comb_Scope);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExpandLine";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "延长线端点";
            this.Load += new System.EventHandler(this.frmExpandLine_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExpandLine_FormClosed);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comb_Scope, 0);
            this.Controls.SetChildIndex(this.btn_Sel, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.chk_isInner, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

       


        #endregion

        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Height;
        private System.Windows.Forms.Label label2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Scope;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private DevComponents.DotNetBar.ProgressBarItem progressBarItem1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private System.Windows.Forms.RadioButton radio_端点标高;
        private System.Windows.Forms.RadioButton radio_线标高;
        private System.Windows.Forms.RadioButton radio_设置新标高;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chk_isInner;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radio_自定义;
        private System.Windows.Forms.RadioButton radio_墙体中心;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox_ExpanLenth;
    }
}
