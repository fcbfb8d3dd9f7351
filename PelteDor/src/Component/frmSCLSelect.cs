/*
 * Checklist dialog over one component's expression rows. Each row becomes an item labelled
 * name(unit)：expression, checked from its Selected flag, and OK writes the check states back to
 * Selected. Cancel leaves the rows untouched. The protected constructor and the virtual
 * SaveSelection let a subclass fill the list from other rows and save them its own way.
 */
using System;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.Component
{
    /// <summary>
    /// 设置构件的输出量：勾选参与工程量计算的计算式
    /// </summary>
    public class frmSCLSelect : FormBase
    {
        /// <summary>
        /// Kept in list order: item i of lst_Expression stands for m_rows[i], which SaveSelection
        /// relies on.
        /// </summary>
        private GCLDataSet.UCompExpressionRow[] m_rows;

        protected frmSCLSelect()
        {
            InitializeComponent();
        }

        public frmSCLSelect(GCLDataSet.UBaseDataRow compRow) : this()
        {
            this.Text = "输出量 - " + compRow.Name;
            m_rows = compRow.GetUCompExpressionRows();
            foreach (GCLDataSet.UCompExpressionRow row in m_rows)
            {
                // A null Selected shows as unchecked. A null name, unit or expression prints as
                // empty text.
                lst_Expression.Items.Add(ExpressionText(row.IsNameNull() ? "" : row.Name, row.IsUnitNull() ? "" : row.Unit, row.IsExpressionNull() ? "" : row.Expression),
                    !row.IsSelectedNull() && row.Selected);
            }
        }

        /// <summary>
        /// For example, name L, unit m and expression a+b give "L(m)：a+b".
        /// </summary>
        internal static string ExpressionText(string name, string unit, string expression)
        {
            return name + "(" + unit + ")：" + expression;
        }

        /// <summary>
        /// 选中的计算式参与工程量计算
        /// </summary>
        protected virtual void SaveSelection()
        {
            for (int i = 0; i < m_rows.Length; i++)
            {
                // Every row is written, so a null Selected becomes true or false after OK.
                m_rows[i].Selected = lst_Expression.GetItemChecked(i);
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            SaveSelection();
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        protected Label label1;
        protected CheckedListBox lst_Expression;
        private DevComponents.DotNetBar.ButtonX btn_Ok;
        private DevComponents.DotNetBar.ButtonX btn_Cancel;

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
            this.label1 = new System.Windows.Forms.Label();
            this.lst_Expression = new System.Windows.Forms.CheckedListBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Text = "参与计算的输出量：";
            // 
            // lst_Expression
            // 
            this.lst_Expression.CheckOnClick = true;
            this.lst_Expression.Location = new System.Drawing.Point(8, 26);
            this.lst_Expression.Name = "lst_Expression";
            this.lst_Expression.Size = new System.Drawing.Size(280, 164);
            this.lst_Expression.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(146, 198);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(67, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(221, 198);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmSCLSelect
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(296, 229);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lst_Expression);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSCLSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "输出量";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
