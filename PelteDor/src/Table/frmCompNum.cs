/*
 * Dialog for entering a component quantity or length expression. OK closes it only when the text
 * evaluates as VBScript through MSScriptControl. NumExp then returns the trimmed text, or "0" when
 * blank, and Desc sets the caption and unit label.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Table
{
    /// <summary>
    /// 输入构件数量窗口
    /// </summary>
    public partial class frmCompNum : FormBase
    {
        /// <summary>
        /// Created once per dialog and used only to test whether the input evaluates.
        /// </summary>
        MSScriptControl.ScriptControlClass SControl;

        public frmCompNum()
        {
            InitializeComponent();

            SControl = new MSScriptControl.ScriptControlClass();

            //设置SControl变量解释使用脚本语言
            SControl.Language = "VBScript";
        }
        /// <summary>
        /// 返回输入的数量表达式值
        /// </summary>
        public string NumExp
        {
            get 
            {
                // Blank input becomes "0", so callers always get an expression.
                if (txt_Exp.Text.Trim() == "") return "0";
                else
                    return txt_Exp.Text.Trim(); 
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string Desc
        {
            set 
            {
                label_Desc.Text = value;
                // Only the exact caption "长度" gets the unit "m"; any other caption clears the unit
                // label, including the designer's default "个".
                if (value == "长度")
                    label_Unit.Text = "m";
                else
                    label_Unit.Text = "";
            }
        }

        /// <summary>
        /// 确定 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // On invalid input the dialog stays open, so the user can correct the text.
            if (!CheckInput(txt_Exp.Text))
            {
                MessageBox.Show("输入有误,请重新输入!", "提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// 检查输入表达式是否正确
        /// </summary>
        /// <param name="sChk">输入内容</param>
        /// <returns></returns>
        public bool CheckInput(string sChk)
        {
            bool bCheck = true;
            try
            {
                // The value is discarded; only whether Eval throws matters. For example, "2*3"
                // passes, while "(2" fails.
                string str = SControl.Eval(sChk).ToString();
            }
            catch
            {
                bCheck = false;

            }
            return bCheck;
        }

      

       
        private void frmCompNum_Shown(object sender, EventArgs e)
        {
            // Focus is set on Shown, so typing goes straight into the expression box.
            txt_Exp.Focus();
        }
    }
}
