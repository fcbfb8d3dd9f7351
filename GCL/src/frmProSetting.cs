/*
 * A dialog that edits two integers through NumericUpDown controls. The caller sets SaveInterval
 * and CalDecimals before ShowDialog and reads them back after OK; Enter and Esc map to OK and
 * Cancel through the Accept and Cancel buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 工程设置：自动保存间隔和计算小数位数
    /// </summary>
    public class frmProSetting : FormBase
    {
        public frmProSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 自动保存间隔（分钟），至少 1 分钟
        /// </summary>
        public int SaveInterval
        {
            get { return (int)num_SaveInterval.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException outside its range, so this setter
            // accepts only 1 to 1440, the limits set in InitializeComponent.
            set { num_SaveInterval.Value = value; }
        }

        /// <summary>
        /// 计算小数位数
        /// </summary>
        public int CalDecimals
        {
            get { return (int)num_CalDecimals.Value; }
            // The allowed range is 0 to 10; a value outside it throws here as well.
            set { num_CalDecimals.Value = value; }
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
        private Label label_SaveInterval;
        private NumericUpDown num_SaveInterval;
        private Label label_CalDecimals;
        private NumericUpDown num_CalDecimals;
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        private void InitializeComponent()
        {
            this.label_SaveInterval = new Label();
            this.num_SaveInterval = new NumericUpDown();
            this.label_CalDecimals = new Label();
            this.num_CalDecimals = new NumericUpDown();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.num_SaveInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_CalDecimals)).BeginInit();
            this.SuspendLayout();
            // 
            // label_SaveInterval
            // 
            this.label_SaveInterval.AutoSize = true;
            this.label_SaveInterval.Location = new Point(12, 17);
            this.label_SaveInterval.Name = "label_SaveInterval";
            this.label_SaveInterval.Size = new Size(125, 12);
            this.label_SaveInterval.TabIndex = 0;
            this.label_SaveInterval.Text = "自动保存间隔(分钟)：";
            // 
            // num_SaveInterval
            // 
            this.num_SaveInterval.Location = new Point(143, 14);
            this.num_SaveInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.num_SaveInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_SaveInterval.Name = "num_SaveInterval";
            this.num_SaveInterval.Size = new Size(97, 21);
            this.num_SaveInterval.TabIndex = 1;
            this.num_SaveInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label_CalDecimals
            // 
            this.label_CalDecimals.AutoSize = true;
            this.label_CalDecimals.Location = new Point(12, 47);
            this.label_CalDecimals.Name = "label_CalDecimals";
            this.label_CalDecimals.Size = new Size(89, 12);
            this.label_CalDecimals.TabIndex = 2;
            this.label_CalDecimals.Text = "计算小数位数：";
            // 
            // num_CalDecimals
            // 
            this.num_CalDecimals.Location = new Point(143, 44);
            this.num_CalDecimals.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.num_CalDecimals.Name = "num_CalDecimals";
            this.num_CalDecimals.Size = new Size(97, 21);
            this.num_CalDecimals.TabIndex = 3;
            this.num_CalDecimals.Value = new decimal(new int[] { 2, 0, 0, 0 });
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(80, 79);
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
            this.btn_Cancel.Location = new Point(168, 79);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            // 
            // frmProSetting
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(254, 114);
            this.Controls.Add(this.label_SaveInterval);
            this.Controls.Add(this.num_SaveInterval);
            this.Controls.Add(this.label_CalDecimals);
            this.Controls.Add(this.num_CalDecimals);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "工程设置";
            ((System.ComponentModel.ISupportInitialize)(this.num_SaveInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_CalDecimals)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
