namespace PelteDor.PicManage
{
    partial class frmDrawingImport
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDrawingImport));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btn_导入 = new DevComponents.DotNetBar.ButtonItem();
            this.chk_Block = new DevComponents.DotNetBar.CheckBoxItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.buttonZJ = new DevComponents.DotNetBar.ButtonItem();
            this.buttonSnap = new DevComponents.DotNetBar.ButtonItem();
            this.btn_捕捉设置 = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.textBoxItem1 = new DevComponents.DotNetBar.TextBoxItem();
            this.buttonItem13 = new DevComponents.DotNetBar.ButtonItem();
            this.textBoxItem3 = new DevComponents.DotNetBar.TextBoxItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_选择 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_移动 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_炸开 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_设置底图区域 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_回退 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_其他 = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.process = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_OK = new DevComponents.DotNetBar.ButtonX();
            this.label_cmd = new System.Windows.Forms.Label();
            this.vdraw = new MiviTro.Professional.Control.MiviTroBaseControl();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Images = this.imageList1;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_导入,
            this.chk_Block,
            this.labelItem2,
            this.buttonZJ,
            this.buttonSnap,
            this.btn_捕捉设置,
            this.labelItem1,
            this.textBoxItem1,
            this.buttonItem3,
            this.btn_选择,
            this.btn_移动,
            this.btn_炸开,
            this.btn_设置底图区域,
            this.btn_回退,
            this.btn_其他});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(860, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "显示长度.ico");
            this.imageList1.Images.SetKeyName(1, "导图.ico");
            this.imageList1.Images.SetKeyName(2, "导图-2.ico");
            // 
            // btn_导入
            // 
            this.btn_导入.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_导入.ImageIndex = 2;
            this.btn_导入.ImagePaddingHorizontal = 8;
            this.btn_导入.Name = "btn_导入";
            this.btn_导入.Text = "导入图形";
            this.btn_导入.Click += new System.EventHandler(this.btn_导入_Click);
            // 
            // chk_Block
            // 
            this.chk_Block.Name = "chk_Block";
            this.chk_Block.Text = "作为块打开";
            this.chk_Block.TextVisible = false;
            // 
            // labelItem2
            // 
            this.labelItem2.ForeColor = System.Drawing.Color.Black;
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Text = "作为块打开";
            // 
            // buttonZJ
            // 
            this.buttonZJ.BeginGroup = true;
            this.buttonZJ.ImagePaddingHorizontal = 8;
            this.buttonZJ.Name = "buttonZJ";
            this.buttonZJ.Text = "正交";
            this.buttonZJ.Click += new System.EventHandler(this.buttonZJ_Click);
            // 
            // buttonSnap
            // 
            this.buttonSnap.ImagePaddingHorizontal = 8;
            this.buttonSnap.Name = "buttonSnap";
            this.buttonSnap.Text = "捕捉";
            this.buttonSnap.Visible = false;
            this.buttonSnap.Click += new System.EventHandler(this.buttonSnap_Click);
            // 
            // btn_捕捉设置
            // 
            this.btn_捕捉设置.ImagePaddingHorizontal = 8;
            this.btn_捕捉设置.Name = "btn_捕捉设置";
            this.btn_捕捉设置.Text = "捕捉设置";
            this.btn_捕捉设置.Click += new System.EventHandler(this.btn_捕捉设置_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.BeginGroup = true;
            this.labelItem1.ForeColor = System.Drawing.Color.Black;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = "显示比例";
            // 
            // textBoxItem1
            // 
            this.textBoxItem1.ControlText = "1";
            this.textBoxItem1.Description = "1";
            this.textBoxItem1.Name = "textBoxItem1";
            this.textBoxItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem13,
            this.textBoxItem3});
            this.textBoxItem1.WatermarkColor = System.Drawing.SystemColors.GrayText;
            // 
            // buttonItem13
            // 
            this.buttonItem13.ImagePaddingHorizontal = 8;
            this.buttonItem13.Name = "buttonItem13";
            this.buttonItem13.Text = "图中长度";
            // 
            // textBoxItem3
            // 
            this.textBoxItem3.Name = "textBoxItem3";
            this.textBoxItem3.WatermarkColor = System.Drawing.SystemColors.GrayText;
            // 
            // buttonItem3
            // 
            this.buttonItem3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem3.ImageIndex = 0;
            this.buttonItem3.ImagePaddingHorizontal = 8;
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.Text = "量取";
            this.buttonItem3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonItem3_MouseDown);
            // 
            // btn_选择
            // 
            this.btn_选择.BeginGroup = true;
            this.btn_选择.ImagePaddingHorizontal = 8;
            this.btn_选择.Name = "btn_选择";
            this.btn_选择.Text = "选择";
            this.btn_选择.Visible = false;
            this.btn_选择.Click += new System.EventHandler(this.btn_选择_Click);
            // 
            // btn_移动
            // 
            this.btn_移动.ImagePaddingHorizontal = 8;
            this.btn_移动.Name = "btn_移动";
            this.btn_移动.Text = "移动";
            this.btn_移动.Click += new System.EventHandler(this.btn_移动_Click);
            // 
            // btn_炸开
            // 
            this.btn_炸开.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.btn_炸开.ImagePaddingHorizontal = 8;
            this.btn_炸开.Name = "btn_炸开";
            this.btn_炸开.Text = "炸开";
            this.btn_炸开.Click += new System.EventHandler(this.btn_炸开_Click);
            // 
            // btn_设置底图区域
            // 
            this.btn_设置底图区域.BeginGroup = true;
            this.btn_设置底图区域.ImagePaddingHorizontal = 8;
            this.btn_设置底图区域.Name = "btn_设置底图区域";
            this.btn_设置底图区域.Text = "设置底图区域";
            this.btn_设置底图区域.Click += new System.EventHandler(this.btn_设置底图区域_Click);
            // 
            // btn_回退
            // 
            this.btn_回退.ImagePaddingHorizontal = 8;
            this.btn_回退.Name = "btn_回退";
            this.btn_回退.Text = "回退";
            this.btn_回退.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_回退_MouseDown);
            this.btn_回退.Click += new System.EventHandler(this.btn_回退_Click);
            // 
            // btn_其他
            // 
            this.btn_其他.ImagePaddingHorizontal = 8;
            this.btn_其他.Name = "btn_其他";
            this.btn_其他.Text = "其他";
            this.btn_其他.Visible = false;
            this.btn_其他.Click += new System.EventHandler(this.btn_其他_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.process);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_OK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 526);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(860, 37);
            this.panel1.TabIndex = 3;
            // 
            // process
            // 
            this.process.Location = new System.Drawing.Point(182, 14);
            this.process.Name = "process";
            this.process.Size = new System.Drawing.Size(297, 17);
            this.process.TabIndex = 5;
            this.process.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(31, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 4;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(706, 8);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_OK.Location = new System.Drawing.Point(601, 8);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "确定";
            this.btn_OK.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // label_cmd
            // 
            this.label_cmd.AutoSize = true;
            this.label_cmd.BackColor = System.Drawing.Color.Black;
            this.label_cmd.ForeColor = System.Drawing.Color.LawnGreen;
            this.label_cmd.Location = new System.Drawing.Point(20, 30);
            this.label_cmd.Name = "label_cmd";
            this.label_cmd.Size = new System.Drawing.Size(59, 12);
            this.label_cmd.TabIndex = 7;
            this.label_cmd.Text = "label_cmd";
            // 
            // vdraw
            // 
            this.vdraw.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.vdraw.AllowDrop = true;
            this.vdraw.Cursor = System.Windows.Forms.Cursors.Default;
            this.vdraw.DisableFenberelDxf = false;
            this.vdraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vdraw.EnableAutoGripOn = true;
            this.vdraw.Location = new System.Drawing.Point(0, 25);
            this.vdraw.Name = "vdraw";
            this.vdraw.Size = new System.Drawing.Size(860, 501);
            this.vdraw.TabIndex = 8;
            this.vdraw.Prompt += new MiviTro.Professional.Control.PromptEventHandler(this.vdraw_Prompt);
            this.vdraw.Progress += new MiviTro.Professional.Control.ProgressEventHandler(this.vdraw_Progress);
            // 
            // frmDrawingImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 563);
            this.Controls.Add(this.label_cmd);
            this.Controls.Add(this.vdraw);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar1);
            this.MinimizeBox = false;
            this.Name = "frmDrawingImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导入图纸";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDrawingImport_FormClosing);
            this.Controls.SetChildIndex(this.bar1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.vdraw, 0);
            this.Controls.SetChildIndex(this.label_cmd, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btn_导入;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonItem btn_移动;
        private DevComponents.DotNetBar.ButtonItem buttonZJ;
        private DevComponents.DotNetBar.ButtonItem buttonSnap;
        private DevComponents.DotNetBar.ButtonItem btn_捕捉设置;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem btn_选择;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_OK;
        private System.Windows.Forms.ProgressBar process;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonItem btn_炸开;
        private DevComponents.DotNetBar.ButtonItem buttonItem13;
        private DevComponents.DotNetBar.TextBoxItem textBoxItem3;
        private DevComponents.DotNetBar.ButtonItem btn_其他;
        private DevComponents.DotNetBar.ButtonItem btn_回退;
        private DevComponents.DotNetBar.ButtonItem btn_设置底图区域;
        public DevComponents.DotNetBar.TextBoxItem textBoxItem1;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.CheckBoxItem chk_Block;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private System.Windows.Forms.Label label_cmd;
        private MiviTro.Professional.Control.MiviTroBaseControl vdraw;
        private System.Windows.Forms.ImageList imageList1;
    }
}
