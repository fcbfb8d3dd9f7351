/*
 * A dialog for three drawing parameters, each a property that reads or writes a NumericUpDown
 * directly with no copy kept. A value set before the dialog is shown becomes its starting value,
 * and a value read afterwards is whatever the box holds, even after 取消. The buttons only set
 * DialogResult, so that result tells whether to apply the values.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 参数设置：风管线宽度、图纸文字高度和轴网轴号大小
    /// </summary>
    public class frmSysVars : FormBase
    {
        public frmSysVars()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 风管线的宽度（绘制时使用）
        /// </summary>
        public double WireDuctWidth
        {
            get { return (double)num_WireDuctWidth.Value; }
            // The boxes accept 1 to 100000, so setting a value outside that range throws
            // ArgumentOutOfRangeException from NumericUpDown.
            set { num_WireDuctWidth.Value = (decimal)value; }
        }

        /// <summary>
        /// 图纸文字高度
        /// </summary>
        public double TextHeight
        {
            get { return (double)num_TextHeight.Value; }
            set { num_TextHeight.Value = (decimal)value; }
        }

        /// <summary>
        /// 轴网轴号大小
        /// </summary>
        public int AxisSize
        {
            // This box has no decimal places, so the cast to int loses nothing for values typed
            // into it.
            get { return (int)num_AxisSize.Value; }
            set { num_AxisSize.Value = value; }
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
        private Label label_WireDuctWidth;
        private NumericUpDown num_WireDuctWidth;
        private Label label_TextHeight;
        private NumericUpDown num_TextHeight;
        private Label label_AxisSize;
        private NumericUpDown num_AxisSize;
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        /// <summary>
        /// The defaults are 60, 150 and 50. BeginInit and EndInit hold back value checks until
        /// Minimum, Maximum and Value have all been set.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_WireDuctWidth = new Label();
            this.num_WireDuctWidth = new NumericUpDown();
            this.label_TextHeight = new Label();
            this.num_TextHeight = new NumericUpDown();
            this.label_AxisSize = new Label();
            this.num_AxisSize = new NumericUpDown();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.num_WireDuctWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TextHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AxisSize)).BeginInit();
            this.SuspendLayout();
            // 
            // label_WireDuctWidth
            // 
            this.label_WireDuctWidth.AutoSize = true;
            this.label_WireDuctWidth.Location = new Point(12, 17);
            this.label_WireDuctWidth.Name = "label_WireDuctWidth";
            this.label_WireDuctWidth.Size = new Size(77, 12);
            this.label_WireDuctWidth.TabIndex = 0;
            this.label_WireDuctWidth.Text = "风管线宽度：";
            // 
            // num_WireDuctWidth
            // 
            this.num_WireDuctWidth.DecimalPlaces = 1;
            this.num_WireDuctWidth.Location = new Point(107, 14);
            this.num_WireDuctWidth.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.num_WireDuctWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_WireDuctWidth.Name = "num_WireDuctWidth";
            this.num_WireDuctWidth.Size = new Size(97, 21);
            this.num_WireDuctWidth.TabIndex = 1;
            this.num_WireDuctWidth.Value = new decimal(new int[] { 60, 0, 0, 0 });
            // 
            // label_TextHeight
            // 
            this.label_TextHeight.AutoSize = true;
            this.label_TextHeight.Location = new Point(12, 47);
            this.label_TextHeight.Name = "label_TextHeight";
            this.label_TextHeight.Size = new Size(65, 12);
            this.label_TextHeight.TabIndex = 2;
            this.label_TextHeight.Text = "文字高度：";
            // 
            // num_TextHeight
            // 
            this.num_TextHeight.DecimalPlaces = 1;
            this.num_TextHeight.Location = new Point(107, 44);
            this.num_TextHeight.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.num_TextHeight.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_TextHeight.Name = "num_TextHeight";
            this.num_TextHeight.Size = new Size(97, 21);
            this.num_TextHeight.TabIndex = 3;
            this.num_TextHeight.Value = new decimal(new int[] { 150, 0, 0, 0 });
            // 
            // label_AxisSize
            // 
            this.label_AxisSize.AutoSize = true;
            this.label_AxisSize.Location = new Point(12, 77);
            this.label_AxisSize.Name = "label_AxisSize";
            this.label_AxisSize.Size = new Size(89, 12);
            this.label_AxisSize.TabIndex = 4;
            this.label_AxisSize.Text = "轴网轴号大小：";
            // 
            // num_AxisSize
            // 
            this.num_AxisSize.Location = new Point(107, 74);
            this.num_AxisSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.num_AxisSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_AxisSize.Name = "num_AxisSize";
            this.num_AxisSize.Size = new Size(97, 21);
            this.num_AxisSize.TabIndex = 5;
            this.num_AxisSize.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(44, 109);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 6;
            this.btn_Ok.Text = "确定";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(132, 109);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "取消";
            // 
            // frmSysVars
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(218, 144);
            this.Controls.Add(this.label_WireDuctWidth);
            this.Controls.Add(this.num_WireDuctWidth);
            this.Controls.Add(this.label_TextHeight);
            this.Controls.Add(this.num_TextHeight);
            this.Controls.Add(this.label_AxisSize);
            this.Controls.Add(this.num_AxisSize);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSysVars";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.num_WireDuctWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TextHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AxisSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
