using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.Component
{
    /// <summary>
    /// 批量设置输出量：对一个构件类型下的全部构件勾选参与工程量计算的计算式
    /// </summary>
    public class frmSetSCL : FormBase
    {
        private GCLDataSet.CompExpressionRow[] m_modalRows;
        private List<GCLDataSet.UBaseDataRow> m_comps = new List<GCLDataSet.UBaseDataRow>();

        public frmSetSCL(GCLDataSet ds, GCLDataSet.CompTemplateRow templateRow)
        {
            InitializeComponent();
            this.Text = "批量设置输出量 - " + templateRow.Name;
            m_comps.AddRange((GCLDataSet.UBaseDataRow[])ds.UBaseData.Select("RefID=" + templateRow.ID.ToString()));
            m_modalRows = templateRow.GetCompExpressionRows();
            foreach (GCLDataSet.CompExpressionRow modalRow in m_modalRows)
            {
                // 该类型下有构件选中此计算式时打勾
                bool selected = false;
                foreach (GCLDataSet.UCompExpressionRow row in GetCompExpressions(modalRow))
                    if (!row.IsSelectedNull() && row.Selected) selected = true;
                lst_Expression.Items.Add(frmSCLSelect.ExpressionText(modalRow.IsNameNull() ? "" : modalRow.Name, modalRow.IsUnitNull() ? "" : modalRow.Unit, modalRow.IsExpressionNull() ? "" : modalRow.Expression), selected);
            }
        }

        /// <summary>
        /// 该类型下所有构件中由此模板计算式生成的计算式
        /// </summary>
        private List<GCLDataSet.UCompExpressionRow> GetCompExpressions(GCLDataSet.CompExpressionRow modalRow)
        {
            List<GCLDataSet.UCompExpressionRow> list = new List<GCLDataSet.UCompExpressionRow>();
            foreach (GCLDataSet.UBaseDataRow comp in m_comps)
                foreach (GCLDataSet.UCompExpressionRow row in comp.GetUCompExpressionRows())
                    if (!row.IsModalIDNull() && row.ModalID == modalRow.ID) list.Add(row);
            return list;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < m_modalRows.Length; i++)
            {
                foreach (GCLDataSet.UCompExpressionRow row in GetCompExpressions(m_modalRows[i]))
                    row.Selected = lst_Expression.GetItemChecked(i);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private CheckedListBox lst_Expression;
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
            this.label1.Text = "该类型全部构件参与计算的输出量：";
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
            // frmSetSCL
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
            this.Name = "frmSetSCL";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量设置输出量";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
