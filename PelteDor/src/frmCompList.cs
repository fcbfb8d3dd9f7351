/*
 * Dialog that shows component templates as a tree, with the project's components under them, and
 * returns the one picked. The DataSet setter builds template nodes through AddTemplates, hangs
 * each component under the node of its RefID, then prunes branches that hold no component through
 * RemoveEmpty. OK and a double-click both go through CanChoose and Choose, which subclasses can
 * override. A UbaseRow set before DataSet is preselected, and after OK it holds the choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor
{
    /// <summary>
    /// 构件选择：按构件类型列出工程中的构件，确定后 UbaseRow 为选中的构件
    /// </summary>
    public class frmCompList : FormBase
    {
        /// <summary>
        /// Set through UbaseRow before DataSet to preselect a node; Choose replaces it on OK, and
        /// Cancel leaves it as it was.
        /// </summary>
        private GCLDataSet.UBaseDataRow m_ubaseRow = null;
        /// <summary>
        /// Inserted into the prompt as 请选择 + ChoiceName + "!" when nothing choosable is selected.
        /// </summary>
        protected string ChoiceName = "构件";

        public frmCompList()
        {
            InitializeComponent();
        }

        public GCLDataSet DataSet
        {
            set
            {
                tvComp.BeginUpdate();
                // 构件挂在其模板（RefID）下
                Dictionary<int, TreeNode> nodes = AddTemplates(value);
                // Components are added in Name order, so each template's children appear
                // alphabetically.
                foreach (GCLDataSet.UBaseDataRow uRow in (GCLDataSet.UBaseDataRow[])value.UBaseData.Select("", "Name"))
                {
                    // A component whose RefID matches no template is left out of the tree.
                    if (!nodes.ContainsKey(uRow.RefID)) continue;
                    TreeNode cn = nodes[uRow.RefID].Nodes.Add(uRow.Name);
                    cn.Tag = uRow;
                    // The preset row is matched by reference; its node survives pruning because
                    // RemoveEmpty keeps component nodes.
                    if (uRow == m_ubaseRow) tvComp.SelectedNode = cn;
                }
                // 没有构件的类型不显示
                for (int i = tvComp.Nodes.Count - 1; i >= 0; i--)
                    if (RemoveEmpty(tvComp.Nodes[i])) tvComp.Nodes.RemoveAt(i);
                tvComp.EndUpdate();
                // Runs after EndUpdate; EnsureVisible expands the parents and scrolls so the
                // preselected component shows.
                if (tvComp.SelectedNode != null) tvComp.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// 构件类型节点，按 PID 挂接
        /// </summary>
        protected Dictionary<int, TreeNode> AddTemplates(GCLDataSet ds)
        {
            // The tree is cleared first, so assigning DataSet again rebuilds it instead of adding
            // to it.
            tvComp.Nodes.Clear();
            Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
            // Sorting by PID then SortID keeps siblings in SortID order when the second loop adds
            // them under their parent.
            GCLDataSet.CompTemplateRow[] tRows = (GCLDataSet.CompTemplateRow[])ds.CompTemplate.Select("", "PID,SortID");
            // All nodes are created first, so a child can be attached even when its parent comes
            // later in the sort order.
            foreach (GCLDataSet.CompTemplateRow tRow in tRows)
            {
                TreeNode tn = new TreeNode(tRow.Name);
                tn.Tag = tRow;
                nodes[tRow.ID] = tn;
            }
            foreach (GCLDataSet.CompTemplateRow tRow in tRows)
            {
                // A PID of 0, or a PID with no template row, makes the template a root node.
                if (tRow.PID != 0 && nodes.ContainsKey(tRow.PID)) nodes[tRow.PID].Nodes.Add(nodes[tRow.ID]);
                else tvComp.Nodes.Add(nodes[tRow.ID]);
            }
            // The map from template ID to node is what the caller uses to attach components by
            // RefID.
            return nodes;
        }

        private bool RemoveEmpty(TreeNode node)
        {
            // Component nodes are leaves, and they keep every branch above them.
            if (node.Tag is GCLDataSet.UBaseDataRow) return false;
            // Walking backwards means RemoveAt doesn't shift the indexes still to be visited.
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
                if (RemoveEmpty(node.Nodes[i])) node.Nodes.RemoveAt(i);
            // Returns true, so the caller removes it, when no child survived: a type whose only
            // sub-type has no components is dropped along with that sub-type.
            return node.Nodes.Count == 0;
        }

        public GCLDataSet.UBaseDataRow UbaseRow
        {
            get { return m_ubaseRow; }
            set { m_ubaseRow = value; }
        }

        /// <summary>
        /// 可选的节点：构件
        /// </summary>
        protected virtual bool CanChoose(TreeNode node)
        {
            // A null selection or a template node fails this test, and OK then shows the prompt.
            return node != null && node.Tag is GCLDataSet.UBaseDataRow;
        }

        protected virtual void Choose(TreeNode node)
        {
            // Called only after CanChoose passed, so Tag holds a component row here.
            m_ubaseRow = (GCLDataSet.UBaseDataRow)node.Tag;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!CanChoose(tvComp.SelectedNode))
            {
                MessageBox.Show("请选择" + ChoiceName + "!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            Choose(tvComp.SelectedNode);
            DialogResult = DialogResult.OK;
        }

        private void tvComp_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // On a component node, a double-click acts as OK; on a template node, the TreeView
            // just toggles its expansion.
            if (CanChoose(e.Node)) btnOK_Click(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        protected TreeView tvComp;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.ButtonX btnCancel;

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
            this.tvComp = new System.Windows.Forms.TreeView();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // tvComp
            // 
            this.tvComp.HideSelection = false;
            this.tvComp.Location = new System.Drawing.Point(6, 6);
            this.tvComp.Name = "tvComp";
            this.tvComp.Size = new System.Drawing.Size(220, 280);
            this.tvComp.TabIndex = 0;
            this.tvComp.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvComp_NodeMouseDoubleClick);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(76, 292);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(154, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCompList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(232, 322);
            this.Controls.Add(this.tvComp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择构件";
            this.ResumeLayout(false);
        }
    }
}
