/*
 * Lists distribution boxes and returns the chosen one as a vdSelection. Each selection passed to
 * the constructor becomes one row, captioned by the text of its last item, and the row's Tag keeps
 * the selection. curPDX reads it back from the first selected row.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MiviTro.Professional.vdCollections;
using CFigureBase;

namespace PelteDor.Story
{
    public partial class frmSelPdx : WelmeDex.FormBase
    {
        //当前选择的配电箱
        /// <summary>
        /// 当前选择的配电箱
        /// </summary>
        public vdSelection curPDX
        {
            get
            {
                // Returns null when no row is selected.
                return list_Pdx.SelectedItems.Count > 0 ? list_Pdx.SelectedItems[0].Tag as vdSelection : null;
            }
        }

        public frmSelPdx(ArrayList AllObj)
        {
            InitializeComponent();

            list_Pdx.Items.Clear();
            foreach (vdSelection Obj in AllObj)
            {
                // Every selection is expected to end with a PointClass; any other last item leaves
                // pclass null, and reading TextString then throws.
                PointClass pclass = Obj[Obj.Count - 1] as PointClass;
                ListViewItem item = list_Pdx.Items.Add(pclass.TextString);
                item.Tag = Obj;
            }
        }

        private void btn_Sel_Click(object sender, EventArgs e)
        {
            // OK is set only when a row is selected, so the button does nothing when no row is
            // selected.
            if (list_Pdx.SelectedItems.Count > 0)
            {
                this.DialogResult = DialogResult.OK;
            } 
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Clearing the selection makes curPDX return null after a cancel.
            list_Pdx.SelectedItems.Clear();
            this.DialogResult = DialogResult.Cancel;
        }

        private void list_Pdx_DoubleClick(object sender, EventArgs e)
        {
            // A double-click goes through the same check as the OK button.
            btn_Sel.PerformClick();
        }
    }
}
