/*
 * A topmost tool window that steps through figures collected from the drawing and hands each one
 * to PointRecognise to be recognised and drawn. Pressing the select or zone button fills
 * AllFigList through pClass. The list is a pair of parallel lists: [0] holds each vdFigure and [1]
 * the Matrix at the same index, and NowIndex points at the current pair, with -1 meaning none.
 * Previous and next wrap around and ask pClass.MovePoint to mark the current pair. Single
 * recognition draws the current pair and then advances. Recognise all draws every pair between one
 * undo begin/end pair. Closing removes pClass's temporary rectangle.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Constants;
using MiviTro.Geometry;
using WelmeDex;
using CGCLDataService;
using MiviTro.Professional.vdCollections;

namespace PelteDor.Recognise
{
    public partial class frmRecogniseBlock : FormBase
    {
        #region 构造函数
        public frmRecogniseBlock(PointRecognise cpClass, MiviTro.Professional.Control.MiviTroBaseControl Draw)
        {
            InitializeComponent();
            this.pClass = cpClass;
            this.vDraw = Draw;
            // PointRecognise receives the same elevation combo box, so it can read the value the
            // user types here.
            pClass.CombHeight = comb_Height;

            this.Owner = Application.OpenForms[0];
            clsIme.SetIme(this);
            // The designer sets StartPosition to Manual, so this fixed position takes effect.
            this.Left = 280;
            this.Top = 130;
        }
        #endregion

        #region 按钮事件

        #region 根据选取实体 找到库中对应的匹配项
        private void btn_Sel_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region 框选区域图元识别
        private void btn_SelZone_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region 上一个
        private void btn_Last_Click(object sender, EventArgs e)
        {
            if (AllFigList == null || AllFigList[0].Count == 0) return;
            if (NowIndex == -1) return;
            // With 3 figures, stepping back from 0 goes to 2, and because 2 is the final index the
            // "reached last" notice also appears.
            if (NowIndex == 0) NowIndex = AllFigList[0].Count - 1;
            else NowIndex--;
            pClass.MovePoint((vdFigure)AllFigList[0][NowIndex], (Matrix)AllFigList[1][NowIndex]);
            vDraw.Redraw();
            if (NowIndex == AllFigList[0].Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion
        #region 下一个
        private void btn_Next_Click(object sender, EventArgs e)
        {
            if (AllFigList == null || AllFigList[0].Count == 0) return;
            if (NowIndex == -1) return;
            // With 3 figures, moving from 1 to 2 shows the notice, and moving from 2 wraps to 0
            // without one.
            if (NowIndex == AllFigList[0].Count - 1) NowIndex = 0;
            else NowIndex++;
            pClass.MovePoint((vdFigure)AllFigList[0][NowIndex], (Matrix)AllFigList[1][NowIndex]);
            vDraw.Redraw();
            if (NowIndex == AllFigList[0].Count - 1)
                MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion
        #region 单个识别
        private void btn_RecSingle_Click(object sender, EventArgs e)
        {
            ReplaceSingle();
        }
        private void ReplaceSingle()
        {
            if (AllFigList == null) return;
            if (NowIndex == -1) return;
            // The combo's TextChanged lets "-" through as partial input for a negative number, so
            // both it and an empty text are refused here.
            if (comb_Height.Text == "" || comb_Height.Text == "-")
            {
                MessageBox.Show("请输入标高", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                vdFigure srcFig = (vdFigure)AllFigList[0][NowIndex];
                Matrix srcMatrix = (Matrix)AllFigList[1][NowIndex];
                // If DrawPoint reports failure, NowIndex stays where it is and no redraw happens.
                if (!pClass.DrawPoint(srcFig, srcMatrix, chk_Redraw.Checked)) return;
                //定位指示
                int SelIndex = NowIndex;
                if (NowIndex == AllFigList[0].Count - 1)//最后一个
                    NowIndex = 0;
                else NowIndex++;
                // After drawing the final pair, NowIndex wraps to 0 but the marker is not moved.
                // The user only gets the notice.
                if (SelIndex == AllFigList[0].Count - 1)//原先在最后一个
                    MessageBox.Show("已到达最后一个!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else pClass.MovePoint((vdFigure)AllFigList[0][NowIndex], (Matrix)AllFigList[1][NowIndex]);
                vDraw.Redraw();
            }
        }
        #endregion
        #region 全部识别
        private void btn_RecAll_Click(object sender, EventArgs e)
        {
            ReplaceAll();
        }

        private void ReplaceAll()
        {
            // NowIndex is not consulted, so this runs over the whole list even when nothing is
            // current.
            if (AllFigList == null) return;
            if (comb_Height.Text == "" || comb_Height.Text == "-")
            {
                MessageBox.Show("请输入标高", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                progressBar.Value = 0;
                progressBar.Maximum = AllFigList[0].Count;
                progressBar.Visible = true;

                vDraw.ActiveDocument.UndoHistory.PushEnable(true);
                vDraw.ActiveDocument.CommandAction.Undo("begin");
                // The loop stops at the first failed DrawPoint. Pairs drawn before it stay drawn,
                // and the undo end and PopEnable below still run. With 5 figures and a failure at
                // index 3, the bar stops at 3 of 5.
                for (int i = 0; i < AllFigList[0].Count; i++)
                {
                    vdFigure srcFig = (vdFigure)AllFigList[0][i];
                    Matrix srcMatrix = (Matrix)AllFigList[1][i];
                    if (!pClass.DrawPoint(srcFig, srcMatrix, chk_Redraw.Checked))
                        break;
                    progressBar.Value += 1;
                    progressBar.Update();
                }
                vDraw.ActiveDocument.CommandAction.Undo("end");
                vDraw.ActiveDocument.UndoHistory.PopEnable();

                progressBar.Visible = false;
                vDraw.Redraw();
            }
        }
        #endregion

        private void frmRecogniseBlock_FormClosed(object sender, FormClosedEventArgs e)
        {
            pClass.RemoveRect();//删除临时多段线矩形
        }
        #endregion

        #region 文本框事件
        private void comb_Height_TextChanged(object sender, EventArgs e)
        {
            string Floor = comb_Height.Text;
            // Emptying the box writes "2500" back, which fires this handler again and then passes
            // the number check.
            if (Floor == "")
            {
                comb_Height.Text = "2500";
                return;
            }
            else if (Floor == "-")
            {
                return;
            }
            if (!CheckIsNumb(Floor))//不是数字
            {
                MessageBox.Show("请输入数字!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                comb_Height.Text = "2500";
                return;
            }
        }
        /// <summary>
        /// Uses double.Parse with the current culture, and any exception counts as not a number:
        /// "12.5" gives true and "abc" gives false.
        /// </summary>
        private bool CheckIsNumb(string destring)
        {
            if (destring == "") return false;
            try
            {
                double a = double.Parse(destring);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        private void btn_Sel_MouseDown(object sender, MouseEventArgs e)
        {
            // Any earlier list and position are dropped before the new selection is read.
            NowIndex = -1;
            AllFigList = null;
            //根据选择集来列表
            AllFigList = pClass.GetFigureFromVDraw();
            // When the collection is empty or null, NowIndex stays -1, so previous, next and
            // single recognition do nothing.
            if (AllFigList != null && AllFigList[0].Count != 0)
            {
                NowIndex = 0;
                Txt_Count.Text = AllFigList[0].Count.ToString();
            }
            else
                Txt_Count.Text = ""; 
        }

        private void btn_SelZone_MouseDown(object sender, MouseEventArgs e)
        {
            AllFigList = null;
            //根据框选区域来识别图元
            AllFigList = pClass.GetInnerFiguresZone();
            // A null result blanks the count, while an empty list shows "0" and leaves NowIndex at
            // -1.
            if (AllFigList!=null)
                Txt_Count.Text = AllFigList[0].Count.ToString();
            else
                Txt_Count.Text = ""; 
            if (AllFigList==null)
            {
                NowIndex=-1;
            }
            else if (AllFigList[0].Count > 0) NowIndex = 0;
            else NowIndex = -1;
        }
    }
}
