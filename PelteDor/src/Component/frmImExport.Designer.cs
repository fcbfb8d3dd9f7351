namespace PelteDor.Component
{
    partial class frmImExport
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImExport));
            this.tvComps = new System.Windows.Forms.TreeView();
            this.smallImage = new System.Windows.Forms.ImageList(this.components);
            this.tvModal = new System.Windows.Forms.TreeView();
            this.rbIgnore = new System.Windows.Forms.RadioButton();
            this.rbOver = new System.Windows.Forms.RadioButton();
            this.rbRename = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gRenameKind = new System.Windows.Forms.GroupBox();
            this.btn_Import = new DevComponents.DotNetBar.ButtonX();
            this.btn_Export = new DevComponents.DotNetBar.ButtonX();
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            this.btn_Del = new DevComponents.DotNetBar.ButtonX();
            this.gRenameKind.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvComps
            // 
            this.tvComps.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tvComps.CheckBoxes = true;
            this.tvComps.HideSelection = false;
            this.tvComps.ImageIndex = 0;
            this.tvComps.ImageList = this.smallImage;
            this.tvComps.Location = new System.Drawing.Point(4, 27);
            this.tvComps.Name = "tvComps";
            this.tvComps.SelectedImageIndex = 0;
            this.tvComps.Size = new System.Drawing.Size(276, 426);
            this.tvComps.TabIndex = 0;
            this.tvComps.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvComps_AfterCheck);
            // 
            // smallImage
            // 
            this.smallImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImage.ImageStream")));
            this.smallImage.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImage.Images.SetKeyName(0, "");
            this.smallImage.Images.SetKeyName(1, "构件管理-打开.ico");
            this.smallImage.Images.SetKeyName(2, "");
            this.smallImage.Images.SetKeyName(3, "");
            this.smallImage.Images.SetKeyName(4, "");
            this.smallImage.Images.SetKeyName(5, "");
            this.smallImage.Images.SetKeyName(6, "");
            this.smallImage.Images.SetKeyName(7, "");
            this.smallImage.Images.SetKeyName(8, "");
            // 
            // tvModal
            // 
            this.tvModal.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tvModal.CheckBoxes = true;
            this.tvModal.HideSelection = false;
            this.tvModal.ImageIndex = 0;
            this.tvModal.ImageList = this.smallImage;
            this.tvModal.Location = new System.Drawing.Point(404, 27);
            this.tvModal.Name = "tvModal";
            this.tvModal.SelectedImageIndex = 0;
            this.tvModal.Size = new System.Drawing.Size(276, 426);
            this.tvModal.TabIndex = 1;
            this.tvModal.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvComps_AfterCheck);
            // 
            // rbIgnore
            // 
            this.rbIgnore.AutoSize = true;
            this.rbIgnore.Checked = true;
            this.rbIgnore.Location = new System.Drawing.Point(15, 20);
            this.rbIgnore.Name = "rbIgnore";
            this.rbIgnore.Size = new System.Drawing.Size(47, 16);
            this.rbIgnore.TabIndex = 2;
            this.rbIgnore.TabStop = true;
            this.rbIgnore.Text = "忽略";
            this.rbIgnore.UseVisualStyleBackColor = true;
            // 
            // rbOver
            // 
            this.rbOver.AutoSize = true;
            this.rbOver.Location = new System.Drawing.Point(15, 44);
            this.rbOver.Name = "rbOver";
            this.rbOver.Size = new System.Drawing.Size(47, 16);
            this.rbOver.TabIndex = 3;
            this.rbOver.Text = "覆盖";
            this.rbOver.UseVisualStyleBackColor = true;
            // 
            // rbRename
            // 
            this.rbRename.AutoSize = true;
            this.rbRename.Location = new System.Drawing.Point(15, 66);
            this.rbRename.Name = "rbRename";
            this.rbRename.Size = new System.Drawing.Size(59, 16);
            this.rbRename.TabIndex = 4;
            this.rbRename.Text = "重命名";
            this.rbRename.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "本工程构件";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(405, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "构件模板库";
            // 
            // gRenameKind
            // 
            this.gRenameKind.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gRenameKind.Controls.Add(this.rbRename);
            this.gRenameKind.Controls.Add(this.rbIgnore);
            this.gRenameKind.Controls.Add(this.rbOver);
            this.gRenameKind.Location = new System.Drawing.Point(297, 27);
            this.gRenameKind.Name = "gRenameKind";
            this.gRenameKind.Size = new System.Drawing.Size(92, 88);
            this.gRenameKind.TabIndex = 10;
            this.gRenameKind.TabStop = false;
            this.gRenameKind.Tag = "0";
            this.gRenameKind.Text = "重名处理方式";
            // 
            // btn_Import
            // 
            this.btn_Import.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Import.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Import.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Import.Location = new System.Drawing.Point(306, 181);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Size = new System.Drawing.Size(75, 23);
            this.btn_Import.TabIndex = 13;
            this.btn_Import.Text = "< 导入";
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_Export
            // 
            this.btn_Export.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Export.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Export.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Export.Location = new System.Drawing.Point(306, 139);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(75, 23);
            this.btn_Export.TabIndex = 12;
            this.btn_Export.Text = "导出 >";
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Close.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Close.Location = new System.Drawing.Point(582, 473);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 15;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // btn_Del
            // 
            this.btn_Del.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Del.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btn_Del.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Del.Location = new System.Drawing.Point(407, 473);
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Size = new System.Drawing.Size(75, 23);
            this.btn_Del.TabIndex = 14;
            this.btn_Del.Text = "删除";
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // 
            // frmImExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 527);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Del);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.btn_Export);
            this.Controls.Add(this.gRenameKind);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tvModal);
            this.Controls.Add(this.tvComps);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "构件导入导出";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmImExport_FormClosed);
            this.Controls.SetChildIndex(this.tvComps, 0);
            this.Controls.SetChildIndex(this.tvModal, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.gRenameKind, 0);
            this.Controls.SetChildIndex(this.btn_Export, 0);
            this.Controls.SetChildIndex(this.btn_Import, 0);
            this.Controls.SetChildIndex(this.btn_Del, 0);
            this.Controls.SetChildIndex(this.btn_Close, 0);
            this.gRenameKind.ResumeLayout(false);
            this.gRenameKind.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView tvComps;
        private System.Windows.Forms.TreeView tvModal;
        private System.Windows.Forms.RadioButton rbIgnore;
        private System.Windows.Forms.RadioButton rbOver;
        private System.Windows.Forms.RadioButton rbRename;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gRenameKind;
        private System.Windows.Forms.ImageList smallImage;
        private DevComponents.DotNetBar.ButtonX btn_Import;
        private DevComponents.DotNetBar.ButtonX btn_Export;
        private DevComponents.DotNetBar.ButtonX btn_Close;
        private DevComponents.DotNetBar.ButtonX btn_Del;
    }
}
