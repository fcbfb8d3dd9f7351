/*
 * Collects the settings for extending line endpoints and passes them to ExtendLine, then runs a
 * selection and endpoint correction on the active drawing document. The work starts when the mouse
 * is pressed on the select button. It reads the tolerance range, the elevation mode, and the
 * wall-extension mode and length, and assigns them to ExtendLine members. Then it calls
 * GetExtendLineSel and hands its selection to RectifyLinePoints. The text-changed handlers keep
 * the numeric boxes parseable by restoring defaults. Cancel and form close both cancel the
 * document's running command.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.Control;
using WelmeDex;

namespace PelteDor.DrawOperate
{
    public partial class frmExpandLine : FormBase
    {
        private MiviTroBaseControl vdraw;

        public frmExpandLine(MiviTroBaseControl vd)
        {
            vdraw = vd;
            InitializeComponent();
            // The tool window is owned by the application's first open form, so it stays above
            // that form.
            this.Owner = Application.OpenForms[0];
            // These fixed coordinates take effect because the designer sets StartPosition to
            // Manual.
            this.Left = 280;
            this.Top = 130;
        }

        /// <summary>
        /// 窗口加载时设置下拉控件值
        /// </summary>
        private void frmExpandLine_Load(object sender, EventArgs e)
        {
            // The designer's initial text "100" matches the first of these items.
            comboBox_ExpanLenth.Items.Add("100");
            comboBox_ExpanLenth.Items.Add("200");
            comboBox_ExpanLenth.Items.Add("300");
            comboBox_ExpanLenth.Items.Add("400");
            comboBox_ExpanLenth.Items.Add("500");
        }

        #region 窗口关闭退出选择并关闭窗口

        /// <summary>
        /// 退出
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Stops any pick in progress in the drawing before the window is disposed.
            vdraw.ActiveDocument.CommandAction.Cancel();
            this.Dispose();
        }

        private void frmExpandLine_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing from the title bar also cancels a pending drawing command.
            vdraw.ActiveDocument.CommandAction.Cancel();
        }

        #endregion

        /// <summary>
        /// 按钮(选择)
        /// </summary>
        private void btn_Sel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 下拉框改变事件
        /// </summary>
        private void comb_Scope_TextChanged(object sender, EventArgs e)
        {
            string strnum = comb_Scope.Text;

            double num;//定义一个double来接收转换是否成功，以及接收转换数据，当转换成功，接收转换后的数据，转换失败返回0
            // TryParse also fails on an empty box, so typing "abc" or clearing the box gives
            // "200". That reset raises TextChanged again, but it parses and stops there.
            if (!double.TryParse(strnum, out num))//如果转换失败
            {
                comb_Scope.Text = "200";//添加为错误数据或默认
            }
        }

        /// <summary>
        /// 按钮(套索选择)
        /// </summary>
        private void btn_Sel_MouseDown(object sender, MouseEventArgs e)
        {
            // Maps the elevation radios to codes: A keeps the line's elevation, B matches the
            // endpoint, and C uses comb_Height. A is used if none is checked.
            string Heightstyle = "A";
            if (radio_线标高.Checked)
            {
                Heightstyle = "A";
            }
            else if (radio_端点标高.Checked)
            {
                Heightstyle = "B";
            }
            else if (radio_设置新标高.Checked)
            {
                Heightstyle = "C";
            }
            // A extends to the wall center, and B uses the custom length in comboBox_ExpanLenth.
            string ExtendToWallstyle = "A";
            if (radio_墙体中心.Checked)
            {
                ExtendToWallstyle = "A";
            }
            else
            {
                ExtendToWallstyle = "B";
            }
            bool IsExtendToWall = chk_isInner.Checked;
            string ExtendToWallLenth = comboBox_ExpanLenth.Text;
            // Blocks a second start while a pick is still running. The flag clears only after
            // RectifyLinePoints returns.
            if (IsPickup)
            {
                MessageBox.Show(this, "命令还未结束，请先右键确认！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            IsPickup = true;
            // Gives the drawing control focus so the user's picks go to the canvas.
            vdraw.Focus();
            // Values pass as text; the TextChanged handlers normally keep them numeric.
            ExtendLine.pExtendLength = comb_Scope.Text.ToString();
            ExtendLine.progressBar = this.progressBar1;
            ExtendLine.pZValue = comb_Height.Text.ToString();
            ExtendLine.Heightstyle = Heightstyle;
            ExtendLine.ExtendToWallstyle = ExtendToWallstyle;
            ExtendLine.IsExtendToWall = IsExtendToWall;
            ExtendLine.ExtendToWallLenth = ExtendToWallLenth;
            // Every setting is assigned first, because these calls receive only the selection and
            // the document.
            MiviTro.Professional.vdCollections.vdSelection vdSel = ExtendLine.GetExtendLineSel(vdraw.ActiveDocument);
            ExtendLine.RectifyLinePoints(vdSel, vdraw.ActiveDocument);
            IsPickup = false;
        }

        private void comb_Scope_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void chk_isInner_CheckedChanged(object sender, EventArgs e)
        {
            // groupBox2 starts disabled in the designer, which matches the checkbox starting
            // unchecked.
            if (chk_isInner.Checked == true)
                this.groupBox2.Enabled = true;
            else
                this.groupBox2.Enabled = false;
        }

        private void comboBox_ExpanLenth_TextChanged(object sender, EventArgs e)
        {
            string strnum = comboBox_ExpanLenth.Text;

            double num;//定义一个double来接收转换是否成功，以及接收转换数据，当转换成功，接收转换后的数据，转换失败返回0
            if (!double.TryParse(strnum, out num))//如果转换失败
            {
                // Same reset as comb_Scope, with "100" as the default.
                comboBox_ExpanLenth.Text = "100";//添加为错误数据或默认
            }
        }

        /// <summary>
        /// 下拉框改变事件
        /// </summary>
        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            string strnum = comb_Height.Text;

            double num;//定义一个double来接收转换是否成功，以及接收转换数据，当转换成功，接收转换后的数据，转换失败返回0
            if (!double.TryParse(strnum, out num))//如果转换失败
            {
                // Same reset, with "3000" as the default elevation.
                comb_Height.Text = "3000";//添加为错误数据或默认
            }
        }

    }
}
