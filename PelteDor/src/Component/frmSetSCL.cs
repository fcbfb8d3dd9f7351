/*
 * Output-quantity dialog for a whole template instead of one component. Its items are the
 * template's expression rows. Each check box stands for every component expression generated from
 * that row (ModalID equal to its ID), across all components whose RefID is the template's ID. OK
 * applies each box's state to all of them at once.
 */
using System.Collections.Generic;
using CGCLDataService;

namespace PelteDor.Component
{
    /// <summary>
    /// 批量设置输出量：对一个构件类型下的全部构件勾选参与工程量计算的计算式
    /// </summary>
    public class frmSetSCL : frmSCLSelect
    {
        private GCLDataSet.CompExpressionRow[] m_modalRows;
        private List<GCLDataSet.UBaseDataRow> m_comps = new List<GCLDataSet.UBaseDataRow>();

        public frmSetSCL(GCLDataSet ds, GCLDataSet.CompTemplateRow templateRow)
        {
            this.Name = "frmSetSCL";
            this.label1.Text = "该类型全部构件参与计算的输出量：";
            this.Text = "批量设置输出量 - " + templateRow.Name;
            // Components are gathered once here. Ones added to the dataset afterwards are not
            // touched by SaveSelection.
            m_comps.AddRange((GCLDataSet.UBaseDataRow[])ds.UBaseData.Select("RefID=" + templateRow.ID.ToString()));
            m_modalRows = templateRow.GetCompExpressionRows();
            foreach (GCLDataSet.CompExpressionRow modalRow in m_modalRows)
            {
                // 该类型下有构件选中此计算式时打勾
                bool selected = false;
                // A box starts checked if any component has it selected. With 1 of 5 selected it
                // shows checked, and OK then selects it for all 5.
                foreach (GCLDataSet.UCompExpressionRow row in GetCompExpressions(modalRow))
                    if (!row.IsSelectedNull() && row.Selected) selected = true;
                lst_Expression.Items.Add(ExpressionText(modalRow.IsNameNull() ? "" : modalRow.Name, modalRow.IsUnitNull() ? "" : modalRow.Unit, modalRow.IsExpressionNull() ? "" : modalRow.Expression), selected);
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

        protected override void SaveSelection()
        {
            for (int i = 0; i < m_modalRows.Length; i++)
            {
                // Item i maps to m_modalRows[i], the same order the constructor added them in.
                foreach (GCLDataSet.UCompExpressionRow row in GetCompExpressions(m_modalRows[i]))
                    row.Selected = lst_Expression.GetItemChecked(i);
            }
        }
    }
}
