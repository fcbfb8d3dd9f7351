namespace PelteDor.Recognise
{
    partial class frmRecogniseBlock
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Collections.ArrayList[] AllFigList = new System.Collections.ArrayList[] { new System.Collections.ArrayList(), new System.Collections.ArrayList() };
        private string layerName = null; //单个选取图层名称
        private int NowIndex = -1;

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
            this.btn_SelZone = new DevComponents.DotNetBar.ButtonX();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Next = new DevComponents.DotNetBar.ButtonX();
            this.btn_Last = new DevComponents.DotNetBar.ButtonX();
            this.btn_RecAll = new DevComponents.DotNetBar.ButtonX();
            this.btn_RecSingle = new DevComponents.DotNetBar.ButtonX();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.chk_Redraw = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Txt_Count = new System.Windows.Forms.TextBox();
            this.comb_Height = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btn_SelZone
            // 
            this.btn_SelZone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_SelZone.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_SelZone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_SelZone.Location = new System.Drawing.Point(219, 31);
            this.btn_SelZone.Name = "btn_SelZone";
            this.btn_SelZone.Size = new System.Drawing.Size(67, 23);
            this.btn_SelZone.TabIndex = 20;
            this.btn_SelZone.Text = "选择区域";
            this.btn_SelZone.Click += new System.EventHandler(this.btn_SelZone_Click);
            this.btn_SelZone.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_SelZone_MouseDown);
            // 
            // btn_Sel
            // 
            this.btn_Sel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Sel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Sel.Location = new System.Drawing.Point(219, 4);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(66, 23);
            this.btn_Sel.TabIndex = 19;
            this.btn_Sel.Text = "选取";
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            this.btn_Sel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Sel_MouseDown);
            // 
            // btn_Next
            // 
            this.btn_Next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Next.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Next.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Next.Location = new System.Drawing.Point(73, 61);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(67, 23);
            this.btn_Next.TabIndex = 22;
            this.btn_Next.Text = "下一个";
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // btn_Last
            // 
            this.btn_Last.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Last.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_Last.Location = new System.Drawing.Point(3, 61);
            this.btn_Last.Name = "btn_Last";
            this.btn_Last.Size = new System.Drawing.Size(66, 23);
            this.btn_Last.TabIndex = 21;
            this.btn_Last.Text = "上一个";
            this.btn_Last.Click += new System.EventHandler(this.btn_Last_Click);
            // 
            // btn_RecAll
            // 
            this.btn_RecAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_RecAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_RecAll.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_RecAll.Location = new System.Drawing.Point(218, 61);
            this.btn_RecAll.Name = "btn_RecAll";
            this.btn_RecAll.Size = new System.Drawing.Size(67, 23);
            this.btn_RecAll.TabIndex = 24;
            this.btn_RecAll.Text = "全部识别";
            this.btn_RecAll.Click += new System.EventHandler(this.btn_RecAll_Click);
            // 
            // btn_RecSingle
            // 
            this.btn_RecSingle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_RecSingle.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btn_RecSingle.Location = new System.Drawing.Point(146, 61);
            this.btn_RecSingle.Name = "btn_RecSingle";
            this.btn_RecSingle.Size = new System.Drawing.Size(66, 23);
            this.btn_RecSingle.TabIndex = 23;
            this.btn_RecSingle.Text = "单个识别";
            this.btn_RecSingle.Click += new System.EventHandler(this.btn_RecSingle_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(2, 87);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(283, 11);
            this.progressBar.TabIndex = 25;
            this.progressBar.Visible = false;
            // 
            // chk_Redraw
            // 
            this.chk_Redraw.AutoSize = true;
            this.chk_Redraw.Checked = true;
            this.chk_Redraw.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_Redraw.Location = new System.Drawing.Point(139, 39);
            this.chk_Redraw.Name = "chk_Redraw";
            this.chk_Redraw.Size = new System.Drawing.Size(72, 16);
            this.chk_Redraw.TabIndex = 26;
            this.chk_Redraw.Text = "原位重画";
            this.chk_Redraw.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 29;
            this.label1.Text = "找到数量";
            // 
            // Txt_Count
            // 
            this.Txt_Count.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.Txt_Count.Location = new System.Drawing.Point(71, 9);
            this.Txt_Count.Name = "Txt_Count";
            this.Txt_Count.ReadOnly = true;
            this.Txt_Count.Size = new System.Drawing.Size(51, 21);
            this.Txt_Count.TabIndex = 27;
            // 
            // comb_Height
            // 
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.Items.AddRange(new object[] {
            "0",
            "2500",
            "3000"});
            this.comb_Height.Location = new System.Drawing.Point(49, 37);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(73, 20);
            this.comb_Height.TabIndex = 31;
            this.comb_Height.Text = "0";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 32;
            this.label2.Text = "标高";
            // 
            // frmRecogniseBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(288, 99);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comb_Height);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Txt_Count);
            this.Controls.Add(this.chk_Redraw);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btn_RecAll);
            this.Controls.Add(this.btn_RecSingle);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Last);
            this.Controls.Add(this.btn_SelZone);
            this.Controls.Add(this.btn_Sel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecogniseBlock";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "块识别";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmRecogniseBlock_FormClosed);
            this.Controls.SetChildIndex(this.btn_Sel, 0);
            this.Controls.SetChildIndex(this.btn_SelZone, 0);
            this.Controls.SetChildIndex(this.btn_Last, 0);
            this.Controls.SetChildIndex(this.btn_Next, 0);
            this.Controls.SetChildIndex(this.btn_RecSingle, 0);
            this.Controls.SetChildIndex(this.btn_RecAll, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.chk_Redraw, 0);
            this.Controls.SetChildIndex(this.Txt_Count, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comb_Height, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevComponents.DotNetBar.ButtonX btn_SelZone;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private DevComponents.DotNetBar.ButtonX btn_Next;
        private DevComponents.DotNetBar.ButtonX btn_Last;
        private DevComponents.DotNetBar.ButtonX btn_RecAll;
        private DevComponents.DotNetBar.ButtonX btn_RecSingle;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.CheckBox chk_Redraw;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Txt_Count;
        private System.Windows.Forms.ComboBox comb_Height;
        private System.Windows.Forms.Label label2;

        #region 变量
        private MiviTro.Professional.Control.MiviTroBaseControl vDraw;
        private PointRecognise pClass;
        private MiviTro.Professional.vdCollections.vdSelection AllFig;
        #endregion
    }
}
