/*
 * A small dialog that lets the caller choose one of three scopes for processing component groups
 * and read the choice back as a one-letter code through EditStyle. The three radio buttons hold
 * all of the state. ShowText refreshes the two hint labels after each radio click and once when
 * the form is first shown, so the hint also matches a choice set before display. OK and Cancel
 * only set DialogResult, which closes the form when it was opened with ShowDialog.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using WelmeDex;

namespace PelteDor.EditGroup
{
    public partial class frmEditGroupStyle : FormBase
    {
        public frmEditGroupStyle()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 功能：设置或返回窗口选择状态
        /// A：选择选择集
        /// B：选择区域
        /// C：所有
        /// </summary>
        public string EditStyle
        {
            get
            {
                // Checks run in this order, so "C" comes back whenever neither the selection nor
                // the zone radio is checked.
                if (radio_Sel.Checked) return "A";
                if (radio_Zone.Checked) return "B";
                return "C";
            }
            set
            {
                String strFlag = value;
                // An unrecognised code leaves the current choice unchanged. The setter does not
                // call ShowText, so the labels catch up on the next click or on Shown.
                switch (strFlag)
                {
                    case "A":
                        this.radio_Sel.Checked = true;
                        break;
                    case "B":
                        this.radio_Zone.Checked = true;
                        break;
                    case "C":
                        this.radio_All.Checked = true;
                        break;
                    default:
                        break;
                }
            }
        }

        #region 控件事件

        private void btn_Cancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void radio_Sel_Click(object sender, EventArgs e)
        {
            ShowText();
        }
        private void ShowText()
        {
            // Only the zone choice shows a hint, telling the user to frame the region in the
            // drawing after pressing OK. Both other cases blank the labels.
            if (this.radio_Sel.Checked)
            {
                this.label1.Text = "";
                this.label2.Text = "";
            }
            else if (this.radio_Zone.Checked)
            {
                this.label1.Text = "说明： ";
                this.label2.Text = "*按【确定】按钮后，在图中\r\n 框选区域范围*";
            }
            else
            {
                this.label1.Text = "";
                this.label2.Text = "";
            }
        }
        private void radio_Zone_Click(object sender, EventArgs e)
        {
            ShowText();
        }

        private void radio_All_Click(object sender, EventArgs e)
        {
            ShowText();
        }

        private void frmEditGroupStyle_Shown(object sender, EventArgs e)
        {
            ShowText();
        }
        #endregion
    }
}
