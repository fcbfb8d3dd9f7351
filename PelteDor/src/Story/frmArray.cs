/*
 * A tool window that holds the array parameters: row and column counts limited to 1–1000, and
 * horizontal and vertical spacings in mm. The spacing boxes are enabled only while the spacing
 * checkbox is ticked. The input fields are public so callers can read them; the form itself only
 * validates input and closes.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Story
{
    /// <summary>
    /// 构件阵列参数：行数、列数，及指定间距时的水平、垂直间距。窗口打开期间每选一个矩形区域阵列一次
    /// </summary>
    public class frmArray : FormBase
    {
        public TextBox txt_Row;
        public TextBox txt_Col;
        public CheckBox chk_间距;
        public NumericUpDown txt_RowDistance;
        public NumericUpDown txt_ColDistance;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private DevComponents.DotNetBar.ButtonX btn_Close;

        public frmArray()
        {
            InitializeComponent();
            // The form is owned by the first open form, so it stays above it. Left and Top take
            // effect because StartPosition is Manual.
            this.Owner = Application.OpenForms[0];
            this.Left = 280;
            this.Top = 130;
            // Called once by hand so the spacing boxes start disabled, matching the checkbox's
            // initial unchecked state.
            chk_间距_CheckedChanged(null, null);
        }

        private void chk_间距_CheckedChanged(object sender, EventArgs e)
        {
            txt_RowDistance.Enabled = chk_间距.Checked;
            txt_ColDistance.Enabled = chk_间距.Checked;
        }

        // 行数、列数为1～1000的整数
        private void txt_Count_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int i;
            // Non-numbers, 0, negatives and anything above 1000 reset the box to "1" after the
            // message. e.Cancel is never set, so focus still moves on.
            if (!int.TryParse(((TextBox)sender).Text.Trim(), out i) || i < 1 || i > 1000)
            {
                MessageBox.Show("请输入1～1000的整数!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ((TextBox)sender).Text = "1";
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both counts default to 2 and share txt_Count_Validating. Both spacings default to 1000
        /// and accept -1000000 to 1000000.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_Row = new System.Windows.Forms.TextBox();
            this.txt_Col = new System.Windows.Forms.TextBox();
            this.chk_间距 = new System.Windows.Forms.CheckBox();
            this.txt_RowDistance = new System.Windows.Forms.NumericUpDown();
            this.txt_ColDistance = new System.Windows.Forms.NumericUpDown();
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.txt_RowDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_ColDistance)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "行数：";
            // 
            // txt_Row
            // 
            this.txt_Row.Location = new System.Drawing.Point(60, 12);
            this.txt_Row.Name = "txt_Row";
            this.txt_Row.Size = new System.Drawing.Size(60, 21);
            this.txt_Row.TabIndex = 0;
            this.txt_Row.Text = "2";
            this.txt_Row.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Count_Validating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(132, 15);
            this.label2.Name = "label2";
            this.label2.Text = "列数：";
            // 
            // txt_Col
            // 
            this.txt_Col.Location = new System.Drawing.Point(180, 12);
            this.txt_Col.Name = "txt_Col";
            this.txt_Col.Size = new System.Drawing.Size(60, 21);
            this.txt_Col.TabIndex = 1;
            this.txt_Col.Text = "2";
            this.txt_Col.Validating += new System.ComponentModel.CancelEventHandler(this.txt_Count_Validating);
            // 
            // chk_间距
            // 
            this.chk_间距.AutoSize = true;
            this.chk_间距.Location = new System.Drawing.Point(14, 43);
            this.chk_间距.Name = "chk_间距";
            this.chk_间距.TabIndex = 2;
            this.chk_间距.Text = "指定间距（不选时按矩形区域均分）";
            this.chk_间距.CheckedChanged += new System.EventHandler(this.chk_间距_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Text = "水平间距：";
            // 
            // txt_RowDistance
            // 
            this.txt_RowDistance.Location = new System.Drawing.Point(80, 69);
            this.txt_RowDistance.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txt_RowDistance.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txt_RowDistance.Name = "txt_RowDistance";
            this.txt_RowDistance.Size = new System.Drawing.Size(100, 21);
            this.txt_RowDistance.TabIndex = 3;
            this.txt_RowDistance.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 99);
            this.label4.Name = "label4";
            this.label4.Text = "垂直间距：";
            // 
            // txt_ColDistance
            // 
            this.txt_ColDistance.Location = new System.Drawing.Point(80, 96);
            this.txt_ColDistance.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.txt_ColDistance.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.txt_ColDistance.Name = "txt_ColDistance";
            this.txt_ColDistance.Size = new System.Drawing.Size(100, 21);
            this.txt_ColDistance.TabIndex = 4;
            this.txt_ColDistance.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(186, 85);
            this.label5.Name = "label5";
            this.label5.Text = "(mm)";
            // 
            // btn_Close
            // 
            this.btn_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Close.Location = new System.Drawing.Point(170, 126);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(70, 23);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmArray
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(252, 157);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Row);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_Col);
            this.Controls.Add(this.chk_间距);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txt_RowDistance);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txt_ColDistance);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmArray";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "构件阵列";
            ((System.ComponentModel.ISupportInitialize)(this.txt_RowDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_ColDistance)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
