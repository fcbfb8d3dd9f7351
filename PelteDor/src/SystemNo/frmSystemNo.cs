/*
 * Wraps a CSystemNo control in a modal dialog that picks one system number. The constructor strips
 * the control's menu and hands it the data set. OK copies the control's current ID into the form
 * before closing with DialogResult.OK. Callers read CurSysnoId and IsUpdate after ShowDialog
 * returns.
 */
using System;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.SystemNo
{
    /// <summary>
    /// 选择系统编号（可在其中增加、修改、删除系统编号）
    /// </summary>
    public class frmSystemNo : FormBase
    {
        /// <summary>
        /// Set only by the OK handler once its check passes, so it stays empty when the dialog is
        /// cancelled.
        /// </summary>
        private string curSysnoId = "";

        /// <summary>
        /// 按确定时选中的系统编号ID，未选中为空（窗口关闭后树的选中项不再可靠）
        /// </summary>
        public string CurSysnoId { get { return curSysnoId; } }

        /// <summary>
        /// 对话框中是否增加、修改或删除了系统编号
        /// </summary>
        public bool IsUpdate { get { return cSystemNo1.IsUpdate; } }

        public frmSystemNo(GCLDataSet ds)
        {
            InitializeComponent();
            // 只作选择用：去掉右键菜单和“忽略”按钮，保留增删改按钮
            cSystemNo1.ClearMenue();
            // IsUpdate reads its answer back from the control that receives this data set.
            cSystemNo1.DataSet = ds;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // With no selection, the handler shows a prompt and returns without setting
            // DialogResult, so the dialog stays open.
            if (cSystemNo1.CurSysnoId == "")
            {
                MessageBox.Show("请选择系统编号!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            curSysnoId = cSystemNo1.CurSysnoId;
            // Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The button is also the form's CancelButton with DialogResult Cancel, so Esc and a
            // click both close with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private CSystemNo cSystemNo1;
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
            this.cSystemNo1 = new PelteDor.SystemNo.CSystemNo();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // cSystemNo1
            // 
            this.cSystemNo1.Location = new System.Drawing.Point(0, 0);
            this.cSystemNo1.Name = "cSystemNo1";
            this.cSystemNo1.Size = new System.Drawing.Size(238, 265);
            this.cSystemNo1.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(86, 271);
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
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(162, 271);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmSystemNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(238, 301);
            this.Controls.Add(this.cSystemNo1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSystemNo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统编号";
            this.ResumeLayout(false);
        }
    }
}
