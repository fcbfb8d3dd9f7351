namespace PelteDor.Story
{
    partial class frmSelPdx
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
            this.list_Pdx = new System.Windows.Forms.ListView();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.name = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // list_Pdx
            // 
            this.list_Pdx.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.name});
            this.list_Pdx.FullRowSelect = true;
            this.list_Pdx.GridLines = true;
            this.list_Pdx.Location = new System.Drawing.Point(2, 5);
            this.list_Pdx.Name = "list_Pdx";
            this.list_Pdx.Size = new System.Drawing.Size(163, 173);
            this.list_Pdx.TabIndex = 1;
            this.list_Pdx.UseCompatibleStateImageBehavior = false;
            this.list_Pdx.View = System.Windows.Forms.View.Details;
            this.list_Pdx.DoubleClick += new System.EventHandler(this.list_Pdx_DoubleClick);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(93, 184);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 20;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Sel
            // 
            this.btn_Sel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Sel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Sel.Location = new System.Drawing.Point(14, 184);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(66, 23);
            this.btn_Sel.TabIndex = 19;
            this.btn_Sel.Text = "确定";
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            // 
            // name
            // 
            this.name.Text = "配电箱柜";
            // 
            // frmSelPdx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(167, 219);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Sel);
            this.Controls.Add(this.list_Pdx);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelPdx";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择配电箱";
            this.Controls.SetChildIndex(this.list_Pdx, 0);
            this.Controls.SetChildIndex(this.btn_Sel, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView list_Pdx;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private System.Windows.Forms.ColumnHeader name;
    }
}
