/*
 * Lists the picture files of the current project by name, without extension, and asks the user to
 * choose one. The form works whether it is shown modal or modeless: the buttons set DialogResult
 * and close the form themselves only when it is not modal.
 */
using System;
using System.Windows.Forms;
using WelmeDex;
using System.IO;
using CProjectManage;

namespace PelteDor.PicManage
{
    /// <summary>
    /// 选择图形：列出当前工程的图形文件
    /// </summary>
    public class frmSelPic : FormBase
    {
        public frmSelPic()
        {
            InitializeComponent();
            // 工程图形文件在 工程\vdrawfile\vdrawpic 下
            string path = ProjectManage.ProjectNameWithPath + "\\vdrawfile\\vdrawpic";
            // A null project path or a missing folder leaves the list empty; only files ending in
            // GGlobal.m_FileType are listed.
            if (ProjectManage.ProjectNameWithPath != null && Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*" + GGlobal.m_FileType))
                    lst_Pic.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // OK with nothing selected shows a prompt and leaves the form open.
            if (lst_Pic.SelectedItem == null)
            {
                MessageBox.Show("请选择图形!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Setting DialogResult closes a modal form; a modeless one needs the explicit Close
            // below.
            this.DialogResult = DialogResult.OK;
            // 非模式显示时关闭窗口
            if (!this.Modal) this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            if (!this.Modal) this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ListBox lst_Pic;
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
            this.lst_Pic = new System.Windows.Forms.ListBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "工程图形：";
            // 
            // lst_Pic
            // 
            this.lst_Pic.Location = new System.Drawing.Point(12, 32);
            this.lst_Pic.Name = "lst_Pic";
            this.lst_Pic.Size = new System.Drawing.Size(240, 160);
            this.lst_Pic.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(106, 202);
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
            this.btn_Cancel.Location = new System.Drawing.Point(182, 202);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmSelPic
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(264, 233);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lst_Pic);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelPic";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择图形";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
