/*
 * A small tool window that edits and triggers a TransferPipe object. Text typed in the two combo
 * boxes is written into its sCope and Zvalue, pressing the select button calls ExucateTrans, and
 * closing the window calls ClearAction.
 */
using WelmeDex;
using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;
namespace PelteDor.Recognise
{
    public class frmTransferPipe : FormBase
    {
        private TransferPipe transferPipe;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Scope;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Height;
        private System.Windows.Forms.Label label2;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public frmTransferPipe(TransferPipe transfer)
        {
            InitializeComponent();
            // The first open form becomes the owner, so this window stays above it; at least one
            // form must be open for the index to succeed.
            this.Owner = Application.OpenForms[0];
            // Assigned after InitializeComponent, which sets the default texts 200 and 2500 before
            // it attaches the TextChanged handlers. Those defaults are therefore not copied into
            // transferPipe by this form.
            transferPipe = transfer;
            // These screen positions take effect because StartPosition is Manual.
            this.Left = 280;
            this.Top = 130;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void btn_Sel_Click(object sender, EventArgs e)
        {
 
        }

        private void frmTransferPipe_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the window is closed, whether by the close button or the title bar.
            transferPipe.ClearAction();
        }

        private void comb_Scope_TextChanged(object sender, EventArgs e)
        {
            // The text is passed unparsed, so any typed value reaches TransferPipe, not only the
            // listed items.
            transferPipe.sCope = comb_Scope.Text;
        }

        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            transferPipe.Zvalue = comb_Height.Text;
        }

        /// <summary>
        /// Handled on mouse down rather than click, so the action starts as soon as the button is
        /// pressed.
        /// </summary>
        private void btn_Sel_MouseDown(object sender, MouseEventArgs e)
        {
            transferPipe.ExucateTrans();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.comb_Scope = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comb_Height = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(157, 34);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 18;
            this.btn_Cancel.Text = "关闭";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Sel
            // 
            this.btn_Sel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Sel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Sel.Location = new System.Drawing.Point(158, 7);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(66, 23);
            this.btn_Sel.TabIndex = 17;
            this.btn_Sel.Text = "选择";
            this.btn_Sel.Click += new System.EventHandler(this.btn_Sel_Click);
            this.btn_Sel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Sel_MouseDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 19;
            this.label1.Text = "延长范围";
            // 
            // comb_Scope
            // 
            this.comb_Scope.DisplayMember = "Text";
            this.comb_Scope.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comb_Scope.FormattingEnabled = true;
            this.comb_Scope.ItemHeight = 15;
            this.comb_Scope.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.comb_Scope.Location = new System.Drawing.Point(67, 9);
            this.comb_Scope.Name = "comb_Scope";
            this.comb_Scope.Size = new System.Drawing.Size(72, 21);
            this.comb_Scope.TabIndex = 21;
            this.comb_Scope.Text = "200";
            this.comb_Scope.TextChanged += new System.EventHandler(this.comb_Scope_TextChanged);
            // 
            // comb_Height
            // 
            this.comb_Height.DisplayMember = "Text";
            this.comb_Height.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comb_Height.FormattingEnabled = true;
            this.comb_Height.ItemHeight = 15;
            this.comb_Height.Items.AddRange(new object[] {
            this.comboItem5,
            this.comboItem3,
            this.comboItem4});
            this.comb_Height.Location = new System.Drawing.Point(67, 36);
            this.comb_Height.Name = "comb_Height";
            this.comb_Height.Size = new System.Drawing.Size(72, 21);
            this.comb_Height.TabIndex = 20;
            this.comb_Height.Text = "2500";
            this.comb_Height.TextChanged += new System.EventHandler(this.comb_Height_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 22;
            this.label2.Text = "标高";
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "200";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "500";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "2500";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "3000";
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "0";
            // 
            // frmTransferPipe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(235, 63);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comb_Scope);
            this.Controls.Add(this.comb_Height);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Sel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransferPipe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "线变构件";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTransferPipe_FormClosed);
            this.Controls.SetChildIndex(this.btn_Sel, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.comb_Height, 0);
            this.Controls.SetChildIndex(this.comb_Scope, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
