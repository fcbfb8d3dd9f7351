/*
 * A dialog for editing one expression string, seeded from the typed data set rows passed to the
 * constructor. The constructor fills two list views: one from the expression-variable rows of the
 * row's parent template, and one from the expression rows under the row itself. Double-clicking a
 * row in either list copies its second column into the text box. OK or Cancel only sets
 * DialogResult, so the caller reads Express after the dialog closes to get the edited text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using CGCLDataService;
using WelmeDex;

namespace PelteDor.Component
{
    /// <summary>
    /// 系统表达式编辑对话框
    /// </summary>
    public partial class frmFormulaEdit : FormBase
    {
        /// <summary>
        /// 系统表达式
        /// </summary>
        public string Express
        {
            // Reads straight from the text box, so the value reflects any typing or double-click
            // selection made while the dialog was open.
            get { return this.txt_Express.Text; }
            set { this.txt_Express.Text = value; }
        }

        /// <summary>
        /// 表达式数据集
        /// </summary>
        private GCLDataSet userDataSet = null;

        /// <summary>
        /// 变量行集合
        /// </summary>
        private GCLDataSet.UBaseDataRow ubaseRow = null;


        /// <summary>
        /// 系统表达式编辑对话框构造函数
        /// </summary>
        /// <param name="dataSet">用户数据集</param>
        /// <param name="baseDataRow">UBaseData行</param>
        public frmFormulaEdit(GCLDataSet dataSet,
                              GCLDataSet.UBaseDataRow baseDataRow)
        {
            InitializeComponent();

            clsIme.SetIme(this);



            // Both fields must be set before the two loaders run, because each loader dereferences
            // ubaseRow; a null row would throw here in the constructor.
            userDataSet = dataSet;
            ubaseRow = baseDataRow;
            GetVarsList();
            GetExpressList();
        }

        #region 界面事件
        #region btn_OK_Click
        /// <summary>
        /// 确定按钮
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region btn_Cancel_Click
        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region lv_Express_DoubleClick
        /// <summary>
        /// 双击选择合适的表达式
        /// </summary>
        private void lv_Express_DoubleClick(object sender, EventArgs e)
        {
            // The designer wires both lv_Express and lv_Vars to this handler, so it works through
            // sender rather than a named list. It returns when nothing has focus.
            if (((ListView)sender).FocusedItem == null) return;
            // Column 1 holds ExpressionVar for lv_Express rows and the variable Name for lv_Vars
            // rows, so the same index serves both lists.
            string sExperience = ((ListView)sender).FocusedItem.SubItems[1].Text;
            this.txt_Express.Text = sExperience;
        }
        #endregion
        #endregion




        #region 功能函数

        #region GetVarsList
        /// <summary>
        /// 获取变量列表
        /// </summary>
        private void GetVarsList()
        {
            ListViewItem lvItem = null;

            // Clearing first means a repeated call rebuilds the list instead of appending
            // duplicates.
            lv_Vars.Items.Clear();

            GCLDataSet.CompTemplateRow compTemplateRow =
                                                    ubaseRow.CompTemplateRow;

            GCLDataSet.CompExpressionVarRow[] exps =
                        compTemplateRow.GetCompExpressionVarRows();

            foreach (GCLDataSet.CompExpressionVarRow exp in exps)
            {
                lvItem = lv_Vars.Items.Add(exp.VarDescription.ToString());
                lvItem.SubItems.Add(exp.Name.ToString());
            }
        }
        #endregion

        #region GetExpressList
        /// <summary>
        /// 获取表达式列表
        /// </summary>
        private void GetExpressList()
        {
            ListViewItem lvItem = null;
            lv_Express.Items.Clear();
            GCLDataSet.UCompExpressionRow[] exps =
                           ubaseRow.GetUCompExpressionRows();

            foreach (GCLDataSet.UCompExpressionRow exp in exps)
            {
                lvItem = lv_Express.Items.Add(exp.Name);
                lvItem.SubItems.Add(exp.ExpressionVar);
            }
        }
        #endregion


        #endregion

    }
}
