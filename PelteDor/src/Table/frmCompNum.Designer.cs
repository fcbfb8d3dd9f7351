using DevComponents.DotNetBar;

namespace PelteDor.Table
{
    partial class frmCompNum
    {
        #region Windows 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 设计代码

        private void InitializeComponent()
        {
            this.label_Desc = new System.Windows.Forms.Label();
            this.txt_Exp = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.label_Unit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_Desc
            // 
            this.label_Desc.AutoSize = true;
            this.label_Desc.Location = new System.Drawing.Point(12, 14);
            this.label_Desc.Name = "label_Desc";
            this.label_Desc.Size = new System.Drawing.Size(29, 12);
            this.label_Desc.TabIndex = 16;
            this.label_Desc.Text = "数量";
            // 
            // txt_Exp
            // 
            this.txt_Exp.Location = new System.Drawing.Point(47, 11);
            this.txt_Exp.Name = "txt_Exp";
            this.txt_Exp.Size = new System.Drawing.Size(140, 21);
            this.txt_Exp.TabIndex = 15;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(129, 44);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(72, 23);
            this.btn_Cancel.TabIndex = 14;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(44, 44);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(72, 23);
            this.btn_Ok.TabIndex = 13;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // label_Unit
            // 
            this.label_Unit.AutoSize = true;
            this.label_Unit.Location = new System.Drawing.Point(193, 14);
            this.label_Unit.Name = "label_Unit";
            this.label_Unit.Size = new System.Drawing.Size(17, 12);
            this.label_Unit.TabIndex = 17;
            this.label_Unit.Text = "个";
            // 
            // frmCompNum
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(224, 75);
            this.Controls.Add(this.label_Unit);
            this.Controls.Add(this.label_Desc);
            this.Controls.Add(this.txt_Exp);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompNum";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "构件数量";
            this.Shown += new System.EventHandler(this.frmCompNum_Shown);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.txt_Exp, 0);
            this.Controls.SetChildIndex(this.label_Desc, 0);
            this.Controls.SetChildIndex(this.label_Unit, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

  


        #endregion

        private System.Windows.Forms.Label label_Desc;
        private System.Windows.Forms.Label label_Unit;
        /// <summary>
        /// 表达式文本框
        /// </summary>
        private System.Windows.Forms.TextBox txt_Exp;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private System.ComponentModel.IContainer components = null;
    }
}
