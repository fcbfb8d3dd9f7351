/*
 * Asks how to handle a pipe whose start and end elevations differ. It offers five radio choices,
 * and SelKind turns the checked one into a code from 1 to 5.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace GCLControls
{
    /// <summary>
    /// 管线起点、终点标高不同时的处理方式：SelKind 1～5
    /// </summary>
    public class AutoStand : FormBase
    {
        private RadioButton[] radios;

        public AutoStand()
        {
            InitializeComponent();
            // The array order defines the codes: radios[i] maps to i + 1, so reordering this array
            // changes what callers receive.
            radios = new RadioButton[] { radio1, radio2, radio3, radio4, radio5 };
        }

        /// <summary>
        /// 1 起点建立管，2 终点建立管，3 不处理，4 终点取起点标高，5 起点取终点标高
        /// </summary>
        public int SelKind
        {
            get
            {
                for (int i = 0; i < radios.Length; i++)
                    if (radios[i].Checked) return i + 1;
                // Returns 3 (do nothing) when no radio is checked; radio1 starts checked, so
                // normally one always is.
                return 3;
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private RadioButton radio1;
        private RadioButton radio2;
        private RadioButton radio3;
        private RadioButton radio4;
        private RadioButton radio5;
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

        /// <summary>
        /// Places each radio at x = 16 inside the group; the callers stack them 24 px apart.
        /// </summary>
        private RadioButton NewRadio(string name, string text, int y)
        {
            RadioButton radio = new RadioButton();
            radio.AutoSize = true;
            radio.Location = new System.Drawing.Point(16, y);
            radio.Name = name;
            radio.Text = text;
            return radio;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radio1 = NewRadio("radio1", "在起点创建立管，管线取终点标高", 22);
            this.radio2 = NewRadio("radio2", "在终点创建立管，管线取起点标高", 46);
            this.radio3 = NewRadio("radio3", "不创建立管（保持斜管）", 70);
            this.radio4 = NewRadio("radio4", "终点标高调为起点标高", 94);
            this.radio5 = NewRadio("radio5", "起点标高调为终点标高", 118);
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.radio1.Checked = true;
            this.groupBox1.Controls.Add(this.radio1);
            this.groupBox1.Controls.Add(this.radio2);
            this.groupBox1.Controls.Add(this.radio3);
            this.groupBox1.Controls.Add(this.radio4);
            this.groupBox1.Controls.Add(this.radio5);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(230, 146);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "起点、终点标高不同";
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(90, 160);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(70, 23);
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(168, 160);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // AutoStand
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(246, 191);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoStand";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动创建立管";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
