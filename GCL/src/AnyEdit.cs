/*
 * The OK and Cancel buttons carry DialogResult values and are the form's Accept and Cancel
 * buttons. Enter and Esc therefore close the dialog with that result without any click handlers.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 名称编辑框：调用者设置标题和 tbValue 的初始文字，确定后读取 tbValue
    /// </summary>
    public class AnyEdit : FormBase
    {
        public AnyEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体控件设计
        /// <summary>
        /// Public so the caller can preset the text and read it back directly.
        /// </summary>
        public TextBox tbValue;
        private Label label_Value;
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        private void InitializeComponent()
        {
            this.tbValue = new TextBox();
            this.label_Value = new Label();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            this.SuspendLayout();
            // 
            // label_Value
            // 
            this.label_Value.AutoSize = true;
            this.label_Value.Location = new Point(12, 17);
            this.label_Value.Name = "label_Value";
            this.label_Value.Size = new Size(41, 12);
            this.label_Value.TabIndex = 0;
            this.label_Value.Text = "名称：";
            // 
            // tbValue
            // 
            this.tbValue.Location = new Point(59, 14);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(199, 21);
            this.tbValue.TabIndex = 1;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(98, 47);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "确定";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(186, 47);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            // 
            // AnyEdit
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(272, 82);
            this.Controls.Add(this.label_Value);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AnyEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "AnyEdit";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
