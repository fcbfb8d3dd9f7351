namespace PelteDor.Story
{
    partial class frmLayBridgeStyle
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Cancle = new DevComponents.DotNetBar.ButtonX();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.radio_OnlyPipe = new System.Windows.Forms.RadioButton();
            this.radio_All = new System.Windows.Forms.RadioButton();
            this.comb_Lay = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chk_IsNotShow = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comb_Lay);
            this.groupBox1.Controls.Add(this.radio_All);
            this.groupBox1.Controls.Add(this.radio_OnlyPipe);
            this.groupBox1.Location = new System.Drawing.Point(6, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 71);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "敷设内容及方式";
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancle.Location = new System.Drawing.Point(202, 106);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancle.TabIndex = 28;
            this.btn_Cancle.Text = "取消";
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(117, 106);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(66, 23);
            this.btn_Ok.TabIndex = 27;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // radio_OnlyPipe
            // 
            this.radio_OnlyPipe.AutoSize = true;
            this.radio_OnlyPipe.Checked = true;
            this.radio_OnlyPipe.Location = new System.Drawing.Point(16, 20);
            this.radio_OnlyPipe.Name = "radio_OnlyPipe";
            this.radio_OnlyPipe.Size = new System.Drawing.Size(119, 16);
            this.radio_OnlyPipe.TabIndex = 0;
            this.radio_OnlyPipe.TabStop = true;
            this.radio_OnlyPipe.Text = "仅线、缆进入桥架";
            this.radio_OnlyPipe.UseVisualStyleBackColor = true;
            // 
            // radio_All
            // 
            this.radio_All.AutoSize = true;
            this.radio_All.Location = new System.Drawing.Point(16, 42);
            this.radio_All.Name = "radio_All";
            this.radio_All.Size = new System.Drawing.Size(155, 16);
            this.radio_All.TabIndex = 1;
            this.radio_All.Text = "线、缆及配管都进入桥架";
            this.radio_All.UseVisualStyleBackColor = true;
            // 
            // comb_Lay
            // 
            this.comb_Lay.DisplayMember = "ee";
            this.comb_Lay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_Lay.DropDownWidth = 150;
            this.comb_Lay.FormattingEnabled = true;
            this.comb_Lay.Items.AddRange(new object[] {
            "沿桥架、线槽敷设",
            "与原敷设方式保持一致"});
            this.comb_Lay.Location = new System.Drawing.Point(240, 16);
            this.comb_Lay.Name = "comb_Lay";
            this.comb_Lay.Size = new System.Drawing.Size(121, 20);
            this.comb_Lay.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(181, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "敷设方式";
            // 
            // chk_IsNotShow
            // 
            this.chk_IsNotShow.AutoSize = true;
            this.chk_IsNotShow.Location = new System.Drawing.Point(12, 80);
            this.chk_IsNotShow.Name = "chk_IsNotShow";
            this.chk_IsNotShow.Size = new System.Drawing.Size(372, 16);
            this.chk_IsNotShow.TabIndex = 29;
            this.chk_IsNotShow.Text = "画线沿桥架内敷设线缆时不再显示此设置面板，操作按此设置执行";
            this.chk_IsNotShow.UseVisualStyleBackColor = true;
            // 
            // frmLayBridgeStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 141);
            this.Controls.Add(this.chk_IsNotShow);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayBridgeStyle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "沿桥架内敷设内容及方式设置";
            this.Load += new System.EventHandler(this.frmLayBridgeStyle_Load);
            this.Shown += new System.EventHandler(this.frmLayBridgeStyle_Shown);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancle, 0);
            this.Controls.SetChildIndex(this.chk_IsNotShow, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.ButtonX btn_Cancle;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private System.Windows.Forms.RadioButton radio_All;
        private System.Windows.Forms.RadioButton radio_OnlyPipe;
        private System.Windows.Forms.ComboBox comb_Lay;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chk_IsNotShow;
    }
}
