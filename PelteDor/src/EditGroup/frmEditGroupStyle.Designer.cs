namespace PelteDor.EditGroup
{
    partial class frmEditGroupStyle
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radio_All = new System.Windows.Forms.RadioButton();
            this.radio_Zone = new System.Windows.Forms.RadioButton();
            this.radio_Sel = new System.Windows.Forms.RadioButton();
            this.btn_Cancle = new DevComponents.DotNetBar.ButtonX();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radio_All);
            this.groupBox1.Controls.Add(this.radio_Zone);
            this.groupBox1.Controls.Add(this.radio_Sel);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(226, 88);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择处理方式";
            // 
            // radio_All
            // 
            this.radio_All.AutoSize = true;
            this.radio_All.Location = new System.Drawing.Point(31, 64);
            this.radio_All.Name = "radio_All";
            this.radio_All.Size = new System.Drawing.Size(167, 16);
            this.radio_All.TabIndex = 2;
            this.radio_All.Text = "处理图中所有相同的构件组";
            this.radio_All.UseVisualStyleBackColor = true;
            this.radio_All.Click += new System.EventHandler(this.radio_All_Click);
            // 
            // radio_Zone
            // 
            this.radio_Zone.AutoSize = true;
            this.radio_Zone.Location = new System.Drawing.Point(31, 42);
            this.radio_Zone.Name = "radio_Zone";
            this.radio_Zone.Size = new System.Drawing.Size(179, 16);
            this.radio_Zone.TabIndex = 1;
            this.radio_Zone.Text = "处理选择区域中相同的构件组\r\n";
            this.radio_Zone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.radio_Zone.UseVisualStyleBackColor = true;
            this.radio_Zone.Click += new System.EventHandler(this.radio_Zone_Click);
            // 
            // radio_Sel
            // 
            this.radio_Sel.AutoSize = true;
            this.radio_Sel.Checked = true;
            this.radio_Sel.Location = new System.Drawing.Point(31, 20);
            this.radio_Sel.Name = "radio_Sel";
            this.radio_Sel.Size = new System.Drawing.Size(95, 16);
            this.radio_Sel.TabIndex = 0;
            this.radio_Sel.TabStop = true;
            this.radio_Sel.Text = "只处理选择项";
            this.radio_Sel.UseVisualStyleBackColor = true;
            this.radio_Sel.Click += new System.EventHandler(this.radio_Sel_Click);
            // 
            // btn_Cancle
            // 
            this.btn_Cancle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancle.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Cancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancle.Location = new System.Drawing.Point(124, 134);
            this.btn_Cancle.Name = "btn_Cancle";
            this.btn_Cancle.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancle.TabIndex = 26;
            this.btn_Cancle.Text = "取消";
            this.btn_Cancle.Click += new System.EventHandler(this.btn_Cancle_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(46, 134);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(66, 23);
            this.btn_Ok.TabIndex = 25;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(12, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 27;
            this.label1.Text = "说明:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Location = new System.Drawing.Point(53, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 28;
            this.label2.Text = "label2";
            // 
            // frmEditGroupStyle
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancle;
            this.ClientSize = new System.Drawing.Size(236, 164);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Cancle);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditGroupStyle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "构件组处理方式";
            this.Shown += new System.EventHandler(this.frmEditGroupStyle_Shown);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancle, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radio_All;
        private System.Windows.Forms.RadioButton radio_Zone;
        private System.Windows.Forms.RadioButton radio_Sel;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonX btn_Cancle;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private System.Windows.Forms.Label label2;
    }
}
