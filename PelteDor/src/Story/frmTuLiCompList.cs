/*
 * A tree picker derived from frmCompList. It fills its tree from a GCLDataSet's templates, lets
 * only CompTemplateRow nodes of Type 2 be chosen, and stores the chosen node in its own field.
 */
using System.Windows.Forms;
using CGCLDataService;

namespace PelteDor.Story
{
    /// <summary>
    /// 图例识别时选择构件类型（构件模板），确定后 CurSelectedNode 的 Tag 为选中的 CompTemplateRow
    /// </summary>
    public class frmTuLiCompList : frmCompList
    {
        private GCLDataSet m_dataSet = null;

        public frmTuLiCompList()
        {
            ChoiceName = "构件类型";
            this.Name = "frmTuLiCompList";
            this.Text = "选择构件类型";
        }

        /// <summary>
        /// new hides the base class's DataSet member, so the value must be set through a
        /// frmTuLiCompList reference to reach this setter.
        /// </summary>
        public new GCLDataSet DataSet
        {
            set
            {
                // 窗体重复使用，同一数据集不重建，保留上次的选择
                if (value == m_dataSet) return;
                m_dataSet = value;
                // BeginUpdate and EndUpdate suspend repainting while AddTemplates fills the tree.
                tvComp.BeginUpdate();
                AddTemplates(value);
                tvComp.EndUpdate();
            }
        }

        private TreeNode m_selectedNode = null;

        /// <summary>
        /// 确定时选中的节点；关闭后树的SelectedNode可能已被清空，故另存
        /// </summary>
        public TreeNode CurSelectedNode
        {
            get { return m_selectedNode; }
        }

        // 只有构件模板（Type 2）可以生成构件
        protected override bool CanChoose(TreeNode node)
        {
            // A null node, a missing Tag, or a Tag that is not a CompTemplateRow is rejected, just
            // like rows of other types.
            GCLDataSet.CompTemplateRow row = node == null ? null : node.Tag as GCLDataSet.CompTemplateRow;
            return row != null && row.Type == 2;
        }

        protected override void Choose(TreeNode node)
        {
            // This only stores the node and overwrites any earlier choice, so a reused form
            // reports its latest pick.
            m_selectedNode = node;
        }
    }
}
