/*
 * A base single-name dialog. OK accepts the name only if it is non-blank after trimming; otherwise
 * a message keeps the form open. Subclasses call the protected constructor to set the form name,
 * title and label, and reach the box and label through NameBox and NameLabel. Enter and Esc map to
 * OK and Cancel through AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Story
{
    /// <summary>
    /// 选择构件：输入构件名称
    /// </summary>
    public class frmSelectGJ : FormBase
    {
        public frmSelectGJ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 同样输入一个名称的其它窗口：标题和名称标签不同
        /// </summary>
        protected frmSelectGJ(string name, string text, string label) : this()
        {
            // The chained this() has already run InitializeComponent, so label1 exists here.
            this.Name = name;
            this.Text = text;
            this.label1.Text = label;
        }

        /// <summary>
        /// 名称输入框
        /// </summary>
        protected TextBox NameBox { get { return txt_Name; } }

        /// <summary>
        /// 名称标签
        /// </summary>
        protected Label NameLabel { get { return label1; } }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            if (txt_Name.Text.Trim() == "")
            {
                MessageBox.Show("请输入名称!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The check trims, but the box's text is left as typed.
            this.DialogResult = DialogResult.OK;
            // 非模式显示时关闭窗口
            if (!this.Modal) this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel does no validation. As with OK, the form closes itself only when modeless,
            // because a modal dialog closes on DialogResult.
            this.DialogResult = DialogResult.Cancel;
            if (!this.Modal) this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_Name;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;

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
            this.label1 = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "构件名称：";
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(12, 32);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(240, 21);
            this.txt_Name.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(106, 63);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(70, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(182, 63);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmSelectGJ
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(264, 94);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectGJ";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择构件";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
