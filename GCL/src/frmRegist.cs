/*
 * A registration dialog that shows a machine code in a read-only box and takes a registration
 * code. The code shown is the MachineCode of the object returned by frmMain.Dog(), read once when
 * the form is built. Pressing 注册 (or Enter) shows an error; 关闭 (or Escape) closes the form with
 * Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 软件注册：显示本机机器码，接收注册码。No registration exists for any machine code, so every
    /// code entered is refused, as the lock check refuses.
    /// </summary>
    public class frmRegist : FormBase
    {
        public frmRegist()
        {
            InitializeComponent();
            // ReadOnly lets the user select the code but not edit it.
            txt_MachineCode.Text = frmMain.Dog().MachineCode;
        }

        private void btn_Regist_Click(object sender, EventArgs e)
        {
            // No DialogResult is set here, so the form stays open and focus goes back to the code
            // box for another try.
            MessageBox.Show("注册码无效，注册失败！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            txt_RegistCode.Focus();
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
        private Label label_MachineCode;
        private TextBox txt_MachineCode;
        private Label label_RegistCode;
        private TextBox txt_RegistCode;
        private ButtonX btn_Regist;
        private ButtonX btn_Close;
        private void InitializeComponent()
        {
            this.label_MachineCode = new Label();
            this.txt_MachineCode = new TextBox();
            this.label_RegistCode = new Label();
            this.txt_RegistCode = new TextBox();
            this.btn_Regist = new ButtonX();
            this.btn_Close = new ButtonX();
            this.SuspendLayout();
            // 
            // label_MachineCode
            // 
            this.label_MachineCode.AutoSize = true;
            this.label_MachineCode.Location = new Point(12, 17);
            this.label_MachineCode.Name = "label_MachineCode";
            this.label_MachineCode.Size = new Size(53, 12);
            this.label_MachineCode.TabIndex = 0;
            this.label_MachineCode.Text = "机器码：";
            // 
            // txt_MachineCode
            // 
            this.txt_MachineCode.Location = new Point(71, 14);
            this.txt_MachineCode.Name = "txt_MachineCode";
            this.txt_MachineCode.ReadOnly = true;
            this.txt_MachineCode.Size = new Size(249, 21);
            this.txt_MachineCode.TabIndex = 1;
            // 
            // label_RegistCode
            // 
            this.label_RegistCode.AutoSize = true;
            this.label_RegistCode.Location = new Point(12, 47);
            this.label_RegistCode.Name = "label_RegistCode";
            this.label_RegistCode.Size = new Size(53, 12);
            this.label_RegistCode.TabIndex = 2;
            this.label_RegistCode.Text = "注册码：";
            // 
            // txt_RegistCode
            // 
            this.txt_RegistCode.Location = new Point(71, 44);
            this.txt_RegistCode.Name = "txt_RegistCode";
            this.txt_RegistCode.Size = new Size(249, 21);
            this.txt_RegistCode.TabIndex = 3;
            // 
            // btn_Regist
            // 
            this.btn_Regist.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Regist.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Regist.Location = new Point(160, 79);
            this.btn_Regist.Name = "btn_Regist";
            this.btn_Regist.Size = new Size(72, 23);
            this.btn_Regist.TabIndex = 4;
            this.btn_Regist.Text = "注册";
            this.btn_Regist.Click += new EventHandler(this.btn_Regist_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Close.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Close.DialogResult = DialogResult.Cancel;
            this.btn_Close.Location = new Point(248, 79);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new Size(72, 23);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.Text = "关闭";
            // 
            // frmRegist
            // 
            this.AcceptButton = this.btn_Regist;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Close;
            this.ClientSize = new Size(334, 114);
            this.Controls.Add(this.label_MachineCode);
            this.Controls.Add(this.txt_MachineCode);
            this.Controls.Add(this.label_RegistCode);
            this.Controls.Add(this.txt_RegistCode);
            this.Controls.Add(this.btn_Regist);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegist";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "软件注册";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
