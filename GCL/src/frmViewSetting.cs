/*
 * A dialog with four check boxes for what the drawing shows, each exposed as a bool property tied
 * straight to its box. 确定 and 取消 only set DialogResult, so the caller tells apply from discard by
 * that result. The designer sets no Checked state, so every box starts unchecked unless a property
 * is set first.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 显示设置：图中显示的构件名称、构件信息、构件长度和标高设置窗口
    /// </summary>
    public class frmViewSetting : FormBase
    {
        public frmViewSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示构件名称
        /// </summary>
        public bool ShowText
        {
            // The getter reads the check box live, so reading after 取消 still returns what the user
            // ticked; the other three properties work the same way.
            get { return chk_ShowText.Checked; }
            set { chk_ShowText.Checked = value; }
        }

        /// <summary>
        /// 显示构件信息
        /// </summary>
        public bool ShowInfo
        {
            get { return chk_ShowInfo.Checked; }
            set { chk_ShowInfo.Checked = value; }
        }

        /// <summary>
        /// 显示构件长度
        /// </summary>
        public bool ShowLength
        {
            get { return chk_ShowLength.Checked; }
            set { chk_ShowLength.Checked = value; }
        }

        /// <summary>
        /// 显示标高设置窗口
        /// </summary>
        public bool ShowSetHeight
        {
            get { return chk_ShowSetHeight.Checked; }
            set { chk_ShowSetHeight.Checked = value; }
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// In this class components stays null, so only the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体控件设计
        private CheckBox chk_ShowText;
        private CheckBox chk_ShowInfo;
        private CheckBox chk_ShowLength;
        private CheckBox chk_ShowSetHeight;
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        /// <summary>
        /// The check boxes sit in one column at 26-pixel steps. Enter triggers 确定 (OK) and Escape
        /// triggers 取消 (Cancel), and the form opens centered on its parent, without a taskbar
        /// entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.chk_ShowText = new CheckBox();
            this.chk_ShowInfo = new CheckBox();
            this.chk_ShowLength = new CheckBox();
            this.chk_ShowSetHeight = new CheckBox();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            this.SuspendLayout();
            // 
            // chk_ShowText
            // 
            this.chk_ShowText.AutoSize = true;
            this.chk_ShowText.Location = new Point(16, 14);
            this.chk_ShowText.Name = "chk_ShowText";
            this.chk_ShowText.Size = new Size(96, 16);
            this.chk_ShowText.TabIndex = 0;
            this.chk_ShowText.Text = "显示构件名称";
            // 
            // chk_ShowInfo
            // 
            this.chk_ShowInfo.AutoSize = true;
            this.chk_ShowInfo.Location = new Point(16, 40);
            this.chk_ShowInfo.Name = "chk_ShowInfo";
            this.chk_ShowInfo.Size = new Size(96, 16);
            this.chk_ShowInfo.TabIndex = 1;
            this.chk_ShowInfo.Text = "显示构件信息";
            // 
            // chk_ShowLength
            // 
            this.chk_ShowLength.AutoSize = true;
            this.chk_ShowLength.Location = new Point(16, 66);
            this.chk_ShowLength.Name = "chk_ShowLength";
            this.chk_ShowLength.Size = new Size(96, 16);
            this.chk_ShowLength.TabIndex = 2;
            this.chk_ShowLength.Text = "显示构件长度";
            // 
            // chk_ShowSetHeight
            // 
            this.chk_ShowSetHeight.AutoSize = true;
            this.chk_ShowSetHeight.Location = new Point(16, 92);
            this.chk_ShowSetHeight.Name = "chk_ShowSetHeight";
            this.chk_ShowSetHeight.Size = new Size(120, 16);
            this.chk_ShowSetHeight.TabIndex = 3;
            this.chk_ShowSetHeight.Text = "显示标高设置窗口";
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(22, 124);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 4;
            this.btn_Ok.Text = "确定";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(110, 124);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            // 
            // frmViewSetting
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(204, 159);
            this.Controls.Add(this.chk_ShowText);
            this.Controls.Add(this.chk_ShowInfo);
            this.Controls.Add(this.chk_ShowLength);
            this.Controls.Add(this.chk_ShowSetHeight);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmViewSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "显示设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
