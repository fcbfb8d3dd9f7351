namespace PelteDor.DrawOperate
{
    partial class frmCreatAccessory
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

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comb_MatList = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chk_Spec = new System.Windows.Forms.CheckBox();
            this.chk_Sysno = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_SysNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comb_Spec = new System.Windows.Forms.ComboBox();
            this.comb_DrawSpec = new System.Windows.Forms.ComboBox();
            this.bt_Last = new DevComponents.DotNetBar.ButtonX();
            this.bt_Analysis = new DevComponents.DotNetBar.ButtonX();
            this.bt_BuildAll = new DevComponents.DotNetBar.ButtonX();
            this.bt_Build = new DevComponents.DotNetBar.ButtonX();
            this.bt_Next = new DevComponents.DotNetBar.ButtonX();
            this.bt_SelSysNo = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(9, 101);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(311, 12);
            this.progressBar.TabIndex = 5;
            this.progressBar.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(16, 173);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(52, 26);
            this.button1.TabIndex = 6;
            this.button1.Text = "≥";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comb_MatList);
            this.groupBox1.Location = new System.Drawing.Point(203, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(117, 38);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "管件材质";
            // 
            // comb_MatList
            // 
            this.comb_MatList.FormattingEnabled = true;
            this.comb_MatList.Location = new System.Drawing.Point(6, 13);
            this.comb_MatList.Name = "comb_MatList";
            this.comb_MatList.Size = new System.Drawing.Size(103, 20);
            this.comb_MatList.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.bt_SelSysNo);
            this.groupBox2.Controls.Add(this.chk_Spec);
            this.groupBox2.Controls.Add(this.chk_Sysno);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txt_SysNo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.comb_Spec);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(197, 62);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "生成条件";
            // 
            // chk_Spec
            // 
            this.chk_Spec.AutoSize = true;
            this.chk_Spec.Checked = true;
            this.chk_Spec.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Spec.Location = new System.Drawing.Point(5, 39);
            this.chk_Spec.Name = "chk_Spec";
            this.chk_Spec.Size = new System.Drawing.Size(15, 14);
            this.chk_Spec.TabIndex = 6;
            this.chk_Spec.UseVisualStyleBackColor = true;
            // 
            // chk_Sysno
            // 
            this.chk_Sysno.AutoSize = true;
            this.chk_Sysno.Checked = true;
            this.chk_Sysno.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Sysno.Location = new System.Drawing.Point(5, 16);
            this.chk_Sysno.Name = "chk_Sysno";
            this.chk_Sysno.Size = new System.Drawing.Size(15, 14);
            this.chk_Sysno.TabIndex = 5;
            this.chk_Sysno.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "按系统编号";
            // 
            // txt_SysNo
            // 
            this.txt_SysNo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_SysNo.Location = new System.Drawing.Point(88, 12);
            this.txt_SysNo.Name = "txt_SysNo";
            this.txt_SysNo.ReadOnly = true;
            this.txt_SysNo.Size = new System.Drawing.Size(70, 21);
            this.txt_SysNo.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "按管径≥";
            // 
            // comb_Spec
            // 
            this.comb_Spec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_Spec.FormattingEnabled = true;
            this.comb_Spec.Location = new System.Drawing.Point(87, 37);
            this.comb_Spec.Name = "comb_Spec";
            this.comb_Spec.Size = new System.Drawing.Size(71, 20);
            this.comb_Spec.TabIndex = 0;
            // 
            // comb_DrawSpec
            // 
            this.comb_DrawSpec.FormattingEnabled = true;
            this.comb_DrawSpec.Location = new System.Drawing.Point(74, 177);
            this.comb_DrawSpec.Name = "comb_DrawSpec";
            this.comb_DrawSpec.Size = new System.Drawing.Size(103, 20);
            this.comb_DrawSpec.TabIndex = 9;
            // 
            // bt_Last
            // 
            this.bt_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_Last.Location = new System.Drawing.Point(71, 71);
            this.bt_Last.Name = "bt_Last";
            this.bt_Last.Size = new System.Drawing.Size(56, 21);
            this.bt_Last.TabIndex = 26;
            this.bt_Last.Text = "上一处";
            this.bt_Last.Click += new System.EventHandler(this.bt_Last_Click);
            // 
            // bt_Analysis
            // 
            this.bt_Analysis.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Analysis.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_Analysis.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Analysis.Location = new System.Drawing.Point(6, 71);
            this.bt_Analysis.Name = "bt_Analysis";
            this.bt_Analysis.Size = new System.Drawing.Size(56, 21);
            this.bt_Analysis.TabIndex = 25;
            this.bt_Analysis.Text = "分析";
            this.bt_Analysis.Click += new System.EventHandler(this.bt_Analysis_Click);
            // 
            // bt_BuildAll
            // 
            this.bt_BuildAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_BuildAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_BuildAll.Location = new System.Drawing.Point(259, 71);
            this.bt_BuildAll.Name = "bt_BuildAll";
            this.bt_BuildAll.Size = new System.Drawing.Size(56, 21);
            this.bt_BuildAll.TabIndex = 28;
            this.bt_BuildAll.Text = "全部生成";
            this.bt_BuildAll.Click += new System.EventHandler(this.bt_BuildAll_Click);
            // 
            // bt_Build
            // 
            this.bt_Build.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Build.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_Build.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Build.Location = new System.Drawing.Point(197, 71);
            this.bt_Build.Name = "bt_Build";
            this.bt_Build.Size = new System.Drawing.Size(56, 21);
            this.bt_Build.TabIndex = 27;
            this.bt_Build.Text = "单个生成";
            this.bt_Build.Click += new System.EventHandler(this.bt_Build_Click);
            // 
            // bt_Next
            // 
            this.bt_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_Next.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_Next.Location = new System.Drawing.Point(135, 71);
            this.bt_Next.Name = "bt_Next";
            this.bt_Next.Size = new System.Drawing.Size(56, 21);
            this.bt_Next.TabIndex = 29;
            this.bt_Next.Text = "下一处";
            this.bt_Next.Click += new System.EventHandler(this.bt_Next_Click);
            // 
            // bt_SelSysNo
            // 
            this.bt_SelSysNo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_SelSysNo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.bt_SelSysNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bt_SelSysNo.Location = new System.Drawing.Point(160, 12);
            this.bt_SelSysNo.Name = "bt_SelSysNo";
            this.bt_SelSysNo.Size = new System.Drawing.Size(29, 19);
            this.bt_SelSysNo.TabIndex = 30;
            this.bt_SelSysNo.Text = "选";
            this.bt_SelSysNo.Tooltip = "选择系统编号";
            this.bt_SelSysNo.Click += new System.EventHandler(this.bt_SelSysNo_Click);
            // 
            // frmCreatAccessory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 116);
            this.Controls.Add(this.bt_Next);
            this.Controls.Add(this.bt_BuildAll);
            this.Controls.Add(this.bt_Build);
            this.Controls.Add(this.bt_Last);
            this.Controls.Add(this.bt_Analysis);
            this.Controls.Add(this.comb_DrawSpec);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreatAccessory";
            this.Text = "自动生成管件";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmCreatAccessory_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmCreatAccessory_FormClosed);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.comb_DrawSpec, 0);
            this.Controls.SetChildIndex(this.bt_Analysis, 0);
            this.Controls.SetChildIndex(this.bt_Last, 0);
            this.Controls.SetChildIndex(this.bt_Build, 0);
            this.Controls.SetChildIndex(this.bt_BuildAll, 0);
            this.Controls.SetChildIndex(this.bt_Next, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comb_MatList;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_SysNo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comb_Spec;
        private System.Windows.Forms.ComboBox comb_DrawSpec;
        private System.Windows.Forms.CheckBox chk_Sysno;
        private System.Windows.Forms.CheckBox chk_Spec;
        private DevComponents.DotNetBar.ButtonX bt_Last;
        private DevComponents.DotNetBar.ButtonX bt_Analysis;
        private DevComponents.DotNetBar.ButtonX bt_BuildAll;
        private DevComponents.DotNetBar.ButtonX bt_Build;
        private DevComponents.DotNetBar.ButtonX bt_Next;
        private DevComponents.DotNetBar.ButtonX bt_SelSysNo;
    }
}
