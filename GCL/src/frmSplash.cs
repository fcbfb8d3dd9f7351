/*
 * Shows the caption passed in and the application's product version, in one of two modes chosen
 * through ShowType. The constructor starts in splash mode: borderless, with no title and no
 * button. Setting DialogType turns the form into a fixed 关于 dialog with an 确定 button that closes
 * it with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 启动画面 / 关于：显示软件名称和版本
    /// </summary>
    public class frmSplash : FormBase
    {
        /// <summary>
        /// 窗体类型：启动画面（无边框，由调用者关闭）或关于对话框（带确定按钮）
        /// </summary>
        public enum FormType
        {
            SplashType,
            DialogType
        }

        /// <param name="caption">软件名称</param>
        public frmSplash(string caption)
        {
            InitializeComponent();
            label_Caption.Text = caption;
            // Application.ProductVersion comes from the assembly's version attributes.
            label_Version.Text = "版本：" + Application.ProductVersion;
            // This goes through the setter so the button is hidden and the border removed,
            // overriding the designer, which leaves btn_Ok visible and the border at its default.
            ShowType = FormType.SplashType;
        }

        /// <summary>
        /// The property is write-only, and the mode is kept only in the control states. For
        /// example, DialogType gives a visible button, a FixedDialog border and the title 关于, while
        /// SplashType gives a hidden button, no border and an empty title.
        /// </summary>
        public FormType ShowType
        {
            set
            {
                bool isDialog = value == FormType.DialogType;
                btn_Ok.Visible = isDialog;
                this.FormBorderStyle = isDialog ? FormBorderStyle.FixedDialog : FormBorderStyle.None;
                this.Text = isDialog ? "关于" : "";
            }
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
        private Label label_Caption;
        private Label label_Version;
        private ButtonX btn_Ok;
        /// <summary>
        /// btn_Ok is both the AcceptButton and the CancelButton and returns OK, so in dialog mode
        /// either Enter or Escape closes it with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Caption = new Label();
            this.label_Version = new Label();
            this.btn_Ok = new ButtonX();
            this.SuspendLayout();
            // 
            // label_Caption
            // 
            this.label_Caption.Font = new Font("宋体", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label_Caption.Location = new Point(12, 24);
            this.label_Caption.Name = "label_Caption";
            this.label_Caption.Size = new Size(336, 36);
            this.label_Caption.TabIndex = 0;
            this.label_Caption.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label_Version
            // 
            this.label_Version.Location = new Point(12, 72);
            this.label_Version.Name = "label_Version";
            this.label_Version.Size = new Size(336, 18);
            this.label_Version.TabIndex = 1;
            this.label_Version.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.DialogResult = DialogResult.OK;
            this.btn_Ok.Location = new Point(144, 106);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "确定";
            // 
            // frmSplash
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Ok;
            this.ClientSize = new Size(360, 141);
            this.Controls.Add(this.label_Caption);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.btn_Ok);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
