/*
 * Lets the user choose one of several overlapping line figures. InitFrm lists each figure of a
 * selection, numbered from 1, with its figure kind, and keeps the figure in the item's Tag. Every
 * change of selection stores the chosen figure and passes it to LineRecognise.MovePoint, and after
 * OK the caller reads it back through SelectedFigure. InitFrm must run before the dialog is used,
 * since the list starts empty.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using DevComponents.DotNetBar;

namespace PelteDor.Recognise
{
    /// <summary>
    /// 管道识别时点选处有多条线：列出这些线，选中的线在图中框出，确定后 SelectedFigure 为选中的线
    /// </summary>
    public class frmSelLineFigure : WelmeDex.FormBase
    {
        private System.Windows.Forms.ListView lvFigures;
        private System.Windows.Forms.ColumnHeader colNo;
        private System.Windows.Forms.ColumnHeader colType;
        private ButtonX btn_Cancel;
        private ButtonX btn_Ok;
        private LineRecognise lineRec = null;
        private vdFigure curSelectedFigure = null;

        public vdFigure SelectedFigure
        {
            get { return curSelectedFigure; }
        }

        public frmSelLineFigure(LineRecognise lineRecognise)
        {
            InitializeComponent();
            this.lineRec = lineRecognise;
        }

        public void InitFrm(vdSelection selection)
        {
            lvFigures.Items.Clear();
            int j = 0;
            foreach (vdFigure figure in selection)
            {
                j++;
                ListViewItem item = lvFigures.Items.Add(j.ToString());
                // vdPolyline figures show as 多义线 and every other figure as 线.
                item.SubItems.Add(figure is vdPolyline ? "多义线" : "线");
                item.Tag = figure;
            }
            // Selecting the first item raises SelectedIndexChanged, so a figure is chosen and
            // MovePoint runs before the user clicks anything.
            if (lvFigures.Items.Count > 0) lvFigures.Items[0].Selected = true;
        }

        private void lvFigures_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Cleared first because the event also fires when an item is deselected, and then
            // SelectedItems is empty.
            curSelectedFigure = null;
            if (lvFigures.SelectedItems.Count == 0) return;
            curSelectedFigure = (vdFigure)lvFigures.SelectedItems[0].Tag;
            lineRec.MovePoint(curSelectedFigure);
        }

        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            // With nothing selected, OK is ignored and the dialog stays open.
            if (curSelectedFigure == null) return;
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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

        private void InitializeComponent()
        {
            this.lvFigures = new System.Windows.Forms.ListView();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.btn_Cancel = new ButtonX();
            this.btn_Ok = new ButtonX();
            this.SuspendLayout();
            // 
            // lvFigures
            // 
            this.lvFigures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colNo,
            this.colType});
            this.lvFigures.FullRowSelect = true;
            this.lvFigures.HideSelection = false;
            this.lvFigures.Location = new System.Drawing.Point(3, 3);
            this.lvFigures.MultiSelect = false;
            this.lvFigures.Name = "lvFigures";
            this.lvFigures.Size = new System.Drawing.Size(249, 88);
            this.lvFigures.TabIndex = 0;
            this.lvFigures.UseCompatibleStateImageBehavior = false;
            this.lvFigures.View = System.Windows.Forms.View.Details;
            this.lvFigures.SelectedIndexChanged += new System.EventHandler(this.lvFigures_SelectedIndexChanged);
            // 
            // colNo
            // 
            this.colNo.Text = "序号";
            this.colNo.Width = 87;
            // 
            // colType
            // 
            this.colType.Text = "名称";
            this.colType.Width = 158;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(175, 97);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(103, 97);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(66, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // frmSelLineFigure
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(254, 126);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.lvFigures);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelLineFigure";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择管线";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
