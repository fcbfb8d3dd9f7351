/*
 * Shows a small dialog that lists drawing figures so the user can pick one. The list is filled
 * either from a figure array with matching transform matrices or from a selection set. Selecting a
 * row stores the figure and its row position in public fields and immediately calls MovePoint on
 * the PointRecognise given to the constructor, so each choice shows before it is confirmed. OK or
 * Cancel then sets DialogResult, and the caller reads curSelectedFigure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdCollections;
using MiviTro.Geometry;
using MiviTro.Generics;
using DevComponents.DotNetBar;

namespace PelteDor.Recognise
{
	/// <summary>
	/// frmFigureList 的摘要说明。
	/// </summary>
	public class frmFigureList : WelmeDex.FormBase
	{
        private System.Windows.Forms.ListView lvFigures;
        private System.Windows.Forms.ColumnHeader No;
        private System.Windows.Forms.ColumnHeader Name;
        /// <summary>
        /// Set by the selection handler; null whenever no row is selected.
        /// </summary>
        public vdFigure curSelectedFigure = null;
        public PointRecognise PointRec = null;
        private ButtonX btn_Cancel;
        private ButtonX btn_Ok;
        /// <summary>
        /// This is the row position in the list view, not the index into the source array, and the
        /// two differ when InitFrm skips figures.
        /// </summary>
        public int curSelIndex;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvFigures = new System.Windows.Forms.ListView();
            this.No = new System.Windows.Forms.ColumnHeader();
            this.Name = new System.Windows.Forms.ColumnHeader();
            this.btn_Cancel = new ButtonX();
            this.btn_Ok = new ButtonX();
            this.SuspendLayout();
            // 
            // lvFigures
            // 
            this.lvFigures.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.No,
            this.Name});
            this.lvFigures.FullRowSelect = true;
            this.lvFigures.HideSelection = false;
            this.lvFigures.Location = new System.Drawing.Point(3, 3);
            this.lvFigures.MultiSelect = false;
            this.lvFigures.Name = "lvFigures";
            this.lvFigures.Size = new System.Drawing.Size(249, 88);
            this.lvFigures.TabIndex = 2;
            this.lvFigures.UseCompatibleStateImageBehavior = false;
            this.lvFigures.View = System.Windows.Forms.View.Details;
            this.lvFigures.SelectedIndexChanged += new System.EventHandler(this.lvFigures_SelectedIndexChanged); 
            // 
            // No
            // 
            this.No.Text = "序号";
            this.No.Width = 87;
            // 
            // Name
            // 
            this.Name.Text = "名称";
            this.Name.Width = 158;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(175, 97);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 22;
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
            this.btn_Ok.TabIndex = 21;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click); 
            // 
            // frmFigureList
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
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择实体";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.lvFigures, 0);
            this.Controls.SetChildIndex(this.btn_Ok, 0);
            this.Controls.SetChildIndex(this.btn_Cancel, 0);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;
		public frmFigureList(PointRecognise pointRec)
		{
			InitializeComponent();
            // This must be non-null before the user selects a row, because the selection handler
            // calls MovePoint on it.
            this.PointRec = pointRec;
		}

        /// <summary>
        /// Walks innerEnt and innerMat in parallel, transforming the figure at position i by
        /// innerMat[i]. The last figure and every point are skipped. Each listed figure shows its
        /// type text and its position i. For example, with the three items line, point and arc,
        /// only the line is listed, numbered 0.
        /// </summary>
        public void InitFrm(vdArray<vdFigure> innerEnt, vdArray<Matrix> innerMat)
		{
            lvFigures.Items.Clear();
            int i = -1;
            foreach (vdFigure figure in innerEnt)
            {
                i++;
                if (i == innerEnt.Count - 1) continue;

				if (figure is vdPoint) continue;
					
				// This uses the same index i, so innerMat needs an entry for every position except
				// the last one in innerEnt.
				figure.Transformby(innerMat[i]);

				string entType = "";
				if (figure is vdInsert) entType = "块";
				else if (figure is vdLine) entType = "线";
				else if (figure is vdPolyline) entType = "多义线";
                else if (figure is vdArc) entType = "弧";
                else if (figure is vdText) entType = "字";
				else entType = "其他实体";

                ListViewItem item = lvFigures.Items.Add(entType);
                item.SubItems.Add(i.ToString());
                item.Tag = figure;
			}
		}

        /// <summary>
        /// Unlike the array overload, this one puts a running number counted from 1 in the first
        /// column and the type text in the second. It lists every figure in the selection, with
        /// none skipped.
        /// </summary>
        public void InitFrm(vdSelection selection)
		{
            lvFigures.Items.Clear();

		    int j = 0;

            foreach (vdFigure figure in selection)
            {
                j++;
                ListViewItem item = lvFigures.Items.Add(j.ToString());
				string entType = "";
				if (figure is vdInsert) entType = "块";
				else if (figure is vdLine) entType = "线";
				else if (figure is vdPolyline) entType = "多义线";
                else if (figure is vdArc) entType = "弧";
                else if (figure is vdText) entType = "字";
				else entType = "其他实体";

				item.SubItems.Add(entType);
                item.Tag = figure;
			}
		}

        /// <summary>
        /// The field is cleared first so it is null while nothing is selected. ListView also raises
        /// this event when the old item is deselected, before the new one is selected.
        /// </summary>
        private void lvFigures_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            curSelectedFigure = null;
            if (lvFigures.SelectedItems.Count == 0) return;

            curSelectedFigure = (vdFigure)lvFigures.SelectedItems[0].Tag;
            this.curSelIndex = lvFigures.SelectedItems[0].Index;
            
            // Runs for every new selection, before the user confirms with OK.
            PointRec.MovePoint(curSelectedFigure);
		}

        private void btn_Ok_Click(object sender, System.EventArgs e)
        {
            // btn_Ok has no DialogResult of its own, so setting it here is what closes a modal
            // dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
