/*
 * Runs a tool window that drives a CreatAccessory object. The constructor hands the progress bar,
 * combo boxes and system number box to that object, and Load asks it to fill them. The buttons
 * then ask it to find intersection points, step between them by index, and build fittings at the
 * current point or at all points. NowIndex is the shared cursor into PointsCol: Analysis resets it
 * to 0, and Last and Next wrap it around. Closing the form calls RemoveRect.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MiviTro.Geometry;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.Control;
using CGCLDataService;
using WelmeDex;

namespace PelteDor.DrawOperate
{
    public partial class frmCreatAccessory : FormBase
    {
        /// <summary>
        /// The working logic lives in this object; the form only checks input and forwards calls to
        /// it.
        /// </summary>
        CreatAccessory pClass;
        MiviTro.Professional.Control.MiviTroBaseControl vDraw;
        /// <summary>
        /// Index into PointsCol of the point last passed to MovePoint; a value of -1 makes Last and
        /// Next do nothing.
        /// </summary>
        int NowIndex;

        bool ChkSpec
        {
            get
            {
                if (chk_Spec.Checked) return true;
                else return false;
            }
        }
        bool ChkSysNo
        {
            get
            {
                if (chk_Sysno.Checked)return true;
                else return false;
            }
        }
        /// <summary>
        /// After Analysis this refers to the same list as pClass.IntersecPointsCol; here only its
        /// Count is used, to bound NowIndex.
        /// </summary>
        ArrayList PointsCol = new ArrayList();

        CGCLDataService.GCLDataSet userData;

        public frmCreatAccessory(CreatAccessory cpClass, MiviTro.Professional.Control.MiviTroBaseControl Draw, GCLDataSet udata)
        {
            pClass = cpClass;
            vDraw = Draw;
            userData = udata;
            // Must run before the lines below, or they would hand null controls to pClass.
            InitializeComponent();
            pClass.Progress = progressBar;
            pClass.CombMatList = comb_MatList;
            pClass.CombSpec = comb_Spec;
            pClass.CombDrawSpec = comb_DrawSpec;
            pClass.TxtSysNo = txt_SysNo;
            // The window is owned by the application's first open form and is placed at fixed
            // screen coordinates.
            this.Owner = Application.OpenForms[0];
            this.Left = 280;
            this.Top = 130;
        }
        private void frmCreatAccessory_FormClosed(object sender, FormClosedEventArgs e)
        {
            pClass.RemoveRect();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            pClass.TestUserSel();
        }
        private void frmCreatAccessory_Load(object sender, EventArgs e)
        {
            // Each load refills the material, diameter and drawing diameter lists through pClass,
            // then calls FiterSpec last.
            WelmeDex.clsIme.SetIme(this);
            pClass.InitMatList();
            pClass.InitSpec();
            pClass.GetDrawSpec();
            pClass.FiterSpec();
        }
        private void bt_Analysis_Click(object sender, EventArgs e)
        {
            // With an empty layout it returns at once, with no message.
            if (vDraw.ActiveDocument.ActiveLayOut.Entities.Count == 0) return;
            if (comb_MatList.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择管件材质!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else
            {
                // Reset before the points are recomputed, so the cursor cannot point past the end
                // of a shorter new list.
                NowIndex = 0;
                pClass.GetIntersectPointCol();//管件相交点集合
                PointsCol = pClass.IntersecPointsCol;
                pClass.MovePoint(NowIndex);
                vDraw.Redraw();
            }
        }
        private void bt_Last_Click(object sender, EventArgs e)
        {
            if (PointsCol == null) return;
            if (PointsCol.Count == 0) return;
            if (NowIndex == -1) return;
            // With 5 points, Last from index 0 wraps to 4 and shows the message, because that
            // message fires whenever the cursor lands on the final index.
            if (NowIndex == 0)
                NowIndex = PointsCol.Count-1;
            else NowIndex--;
            pClass.MovePoint(NowIndex);
            vDraw.Redraw();
            if (NowIndex == PointsCol.Count-1) System.Windows.Forms.MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void bt_Next_Click(object sender, EventArgs e)
        {
            if (PointsCol == null) return;
            if (PointsCol.Count == 0) return;
            if (NowIndex == -1) return;
            // With 5 points, Next from 3 goes to 4 and shows the message; from 4 it wraps to 0.
            if (NowIndex == PointsCol.Count-1)
                NowIndex = 0;
            else NowIndex++;
            pClass.MovePoint(NowIndex);
            vDraw.Redraw();
            if (NowIndex == PointsCol.Count-1) System.Windows.Forms.MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void bt_Build_Click(object sender, EventArgs e)
        {
            if (comb_MatList.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择管件材质!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The system number is required only when its box is ticked; txt_SysNo is read-only
            // and is filled by the select button.
            if (ChkSysNo &&txt_SysNo.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择系统编号!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (ChkSpec && comb_Spec.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择管径!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Builds at NowIndex only; if Analysis was never pressed, this is still 0.
            pClass.AutoDrawAccesory(NowIndex, ChkSysNo, ChkSpec);
        }
        private void bt_BuildAll_Click(object sender, EventArgs e)
        {
            if (comb_MatList.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择管件材质!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (ChkSysNo && txt_SysNo.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择系统编号!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (ChkSpec && comb_Spec.Text == "")
            {
                System.Windows.Forms.MessageBox.Show("请选择管径!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // This overload takes no index and covers every point.
            pClass.AutoDrawAccesory(ChkSysNo,ChkSpec);
        }

        private void bt_SelSysNo_Click(object sender, EventArgs e)
        {
            // The dialog opens preset to the current number; on OK both the text and its id in Tag
            // are replaced. It is disposed on both paths, because ShowDialog does not dispose the
            // form.
            PelteDor.DrawOperate.FrmSysNo frmSysNo = new PelteDor.DrawOperate.FrmSysNo(userData);
            frmSysNo.pSysNo = txt_SysNo.Text;
            if (frmSysNo.ShowDialog() == DialogResult.OK)
            {
                txt_SysNo.Text = frmSysNo.pSysNo;///对话框传值;
                txt_SysNo.Tag = frmSysNo.pSysNoId;
                frmSysNo.Dispose();
            }
            else
            {
                frmSysNo.Dispose();
            }
        }
    }
}
