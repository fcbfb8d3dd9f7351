/*
 * Shows a small dialog that collects one trimmed line of text and refuses values already in a list
 * supplied by the caller. The caller sets Title, Label_Desc and optionally ExistDesc, shows the
 * form, and reads Desc after an OK result. The OK handler rejects blank input, then checks for
 * duplicates through IsValidDesc, and only then closes the dialog. The window opens at the mouse
 * pointer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace PelteDor
{
    /// <summary>
    /// 通用描述输入框
    /// </summary>
    public class frmInput : FormBase
    {
        /// <summary>
        /// 窗体标题
        /// </summary>
        public string Title
        {
            set
            {
                this.Text = value;
            }
        }
        /// <summary>
        /// 当前描述
        /// </summary>
        public string Desc
        {
            get
            {
                // The text is trimmed, so " a " reads back as "a".
                return txt_Desc.Text.Trim();
            }
            set
            {
                txt_Desc.Text = value;
            }
        }
        /// <summary>
        /// 描述标签内容
        /// </summary>
        public string Label_Desc
        {
            get
            {
                return label_Desc.Text;
            }
            set
            {
                label_Desc.Text = value;
            }
        }
        /// <summary>
        /// 验证输入描述已经存在标识
        /// </summary>
        private List<string> mDescStr;
        /// <summary>
        /// The list is kept by reference, and a null or empty list turns off the duplicate check.
        /// </summary>
        public List<string> ExistDesc
        {
            set
            {
                mDescStr = value;
            }
        }


        public frmInput()
        {
            InitializeComponent();
            // The top-left corner goes to the mouse pointer, which works because
            // InitializeComponent sets StartPosition to Manual.
            this.Top = Cursor.Position.Y;
            this.Left = Cursor.Position.X;
        }
        #region 基本功能
        /// <summary>
        /// 确定按钮
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input keeps the dialog open and shows no message.
            if (txt_Desc.Text.Trim() == "") return;
            if (!IsValidDesc(txt_Desc.Text.Trim()))
            {
                // The message reuses the label text, so it names the field as the caller labels
                // it.
                MessageBox.Show("此" + Label_Desc + "已经存在！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txt_Desc.Focus();
            }
            else
                this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog; Escape also reaches this handler through
            // CancelButton.
            this.DialogResult = DialogResult.Cancel;
        }

        private void frmInPut_Shown(object sender, EventArgs e)
        {
            // Focus is set once the form is visible, so typing can start at once.
            txt_Desc.Focus();
        }
        #endregion

        /// <summary>
        /// 验证是否已经存在
        /// </summary>
        private bool IsValidDesc(string Desc)
        {
            // Contains compares exact, case-sensitive strings, so against {"Alpha"} the input
            // "alpha" is accepted.
            if (mDescStr == null || mDescStr.Count == 0)
                return true;
            else if (mDescStr.Contains(Desc))
                return false;
            else
                return true;
        }
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region 窗体控件设计
        /// <summary>
        /// btn_Ok has no DialogResult of its own, so Enter (AcceptButton) runs btn_Ok_Click's
        /// validation instead of closing at once.
        /// </summary>
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        private TextBox txt_Desc;
        private Label label_Desc;
        private void InitializeComponent()
        {
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            this.txt_Desc = new TextBox();
            this.label_Desc = new Label();
            base.SuspendLayout();
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new Point(36, 47);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 9;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new EventHandler(this.btn_Ok_Click);
            this.btn_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(124, 46);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            this.txt_Desc.Location = new Point(69, 14);
            this.txt_Desc.Name = "txt_Desc";
            this.txt_Desc.Size = new Size(131, 21);
            this.txt_Desc.TabIndex = 11;
            this.label_Desc.AutoSize = true;
            this.label_Desc.Location = new Point(9, 17);
            this.label_Desc.Name = "label_Desc";
            this.label_Desc.Size = new Size(41, 12);
            this.label_Desc.TabIndex = 12;
            this.label_Desc.Text = "label1";
            base.AcceptButton = this.btn_Ok;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btn_Cancel;
            base.ClientSize = new Size(218, 80);
            base.Controls.Add(this.label_Desc);
            base.Controls.Add(this.txt_Desc);
            base.Controls.Add(this.btn_Cancel);
            base.Controls.Add(this.btn_Ok);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmInput";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "frmInPut";
            this.Shown += new EventHandler(this.frmInPut_Shown);
            base.Controls.SetChildIndex(this.btn_Ok, 0);
            base.Controls.SetChildIndex(this.btn_Cancel, 0);
            base.Controls.SetChildIndex(this.txt_Desc, 0);
            base.Controls.SetChildIndex(this.label_Desc, 0);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        #endregion
    }
}
