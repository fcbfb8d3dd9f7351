/*
 * Shows a fixed list of five recognition modes as guidance; both buttons only close the window.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 管线识别向导：说明各种识别命令
    /// </summary>
    public class frmRecognisePipe : FormBase
    {
        public frmRecognisePipe()
        {
            InitializeComponent();
            lst_Tip.Items.AddRange(new object[] { "管线识别：电线按标注根数识别", "管道识别：按线和管径标注识别", "选层识别：按图层识别管线", "喷淋管识别：按喷头数识别管径", "风管识别：按边线和规格标注识别" });
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Setting DialogResult already closes a modal dialog, so Close is called only when the
            // window was shown modeless.
            if (!this.Modal) this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ListBox lst_Tip;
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
            this.lst_Tip = new System.Windows.Forms.ListBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "请在“识别”工具栏中选择识别方式：";
            // 
            // lst_Tip
            // 
            this.lst_Tip.Location = new System.Drawing.Point(12, 32);
            this.lst_Tip.Name = "lst_Tip";
            this.lst_Tip.Size = new System.Drawing.Size(240, 100);
            this.lst_Tip.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(106, 142);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(70, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "关闭";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(182, 142);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmRecognisePipe
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(264, 173);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lst_Tip);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRecognisePipe";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "管线识别";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
