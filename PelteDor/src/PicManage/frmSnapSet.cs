/*
 * Edits the object snap modes of a drawing control's active document through five check boxes.
 * checks and modes are parallel arrays, so check i stands for mode flag i. The VDraw setter reads
 * the document's osnapMode and ticks each box whose flag is set. OK rebuilds the value from
 * OsnapMode.NONE with only the ticked flags and writes it back. VDraw has to be set before OK is
 * clicked, because the handler uses vdraw.
 */
using System;
using System.Windows.Forms;
using WelmeDex;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.Control;

namespace PelteDor.PicManage
{
    /// <summary>
    /// 捕捉设置：选择导入底图时捕捉的特征点（端点、中点、圆心、垂足、交点）
    /// </summary>
    public class frmSnapSet : FormBase
    {
        private MiviTroBaseControl vdraw = null;
        private CheckBox[] checks;
        /// <summary>
        /// Same order as checks in the constructor: 端点 END, 中点 MID, 圆心 CEN, 垂足 PER, 交点 ISECT.
        /// </summary>
        private OsnapMode[] modes = { OsnapMode.END, OsnapMode.MID, OsnapMode.CEN, OsnapMode.PER, OsnapMode.ISECT };

        public frmSnapSet()
        {
            InitializeComponent();
            checks = new CheckBox[] { chk_端点, chk_中点, chk_圆心, chk_垂足, chk_交点 };
        }

        public MiviTroBaseControl VDraw
        {
            set
            {
                vdraw = value;
                // vdraw must not be null here; the setter reads the mode straight away.
                OsnapMode mode = vdraw.ActiveDocument.osnapMode;
                for (int i = 0; i < checks.Length; i++)
                    checks[i].Checked = (mode & modes[i]) == modes[i];
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            OsnapMode o = OsnapMode.NONE;
            for (int i = 0; i < checks.Length; i++)
                if (checks[i].Checked) o |= modes[i];
            vdraw.ActiveDocument.osnapMode = o;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private CheckBox chk_端点;
        private CheckBox chk_中点;
        private CheckBox chk_圆心;
        private CheckBox chk_垂足;
        private CheckBox chk_交点;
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

        private CheckBox NewCheck(string name, string text, int x, int y)
        {
            CheckBox chk = new CheckBox();
            chk.AutoSize = true;
            chk.Location = new System.Drawing.Point(x, y);
            chk.Name = name;
            chk.Text = text;
            return chk;
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chk_端点 = NewCheck("chk_端点", "端点", 16, 22);
            this.chk_中点 = NewCheck("chk_中点", "中点", 96, 22);
            this.chk_圆心 = NewCheck("chk_圆心", "圆心", 176, 22);
            this.chk_垂足 = NewCheck("chk_垂足", "垂足", 16, 50);
            this.chk_交点 = NewCheck("chk_交点", "交点", 96, 50);
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chk_端点);
            this.groupBox1.Controls.Add(this.chk_中点);
            this.groupBox1.Controls.Add(this.chk_圆心);
            this.groupBox1.Controls.Add(this.chk_垂足);
            this.groupBox1.Controls.Add(this.chk_交点);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(250, 80);
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "捕捉模式";
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(110, 94);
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
            this.btn_Cancel.Location = new System.Drawing.Point(188, 94);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmSnapSet
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(266, 124);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSnapSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "捕捉设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
