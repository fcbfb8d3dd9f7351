using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.Story
{
    /// <summary>
    /// 图例识别时选择构件类型（构件模板），确定后 CurSelectedNode 的 Tag 为选中的 CompTemplateRow
    /// </summary>
    public class frmTuLiCompList : FormBase
    {
        private GCLDataSet m_dataSet = null;

        public frmTuLiCompList()
        {
            InitializeComponent();
        }

        public GCLDataSet DataSet
        {
            set
            {
                // 窗体重复使用，同一数据集不重建，保留上次的选择
                if (value == m_dataSet) return;
                m_dataSet = value;
                tvComp.BeginUpdate();
                tvComp.Nodes.Clear();
                // 类型节点按 PID 挂接
                Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
                GCLDataSet.CompTemplateRow[] tRows = (GCLDataSet.CompTemplateRow[])value.CompTemplate.Select("", "PID,SortID");
                foreach (GCLDataSet.CompTemplateRow tRow in tRows)
                {
                    TreeNode tn = new TreeNode(tRow.Name);
                    tn.Tag = tRow;
                    nodes[tRow.ID] = tn;
                }
                foreach (GCLDataSet.CompTemplateRow tRow in tRows)
                {
                    if (tRow.PID != 0 && nodes.ContainsKey(tRow.PID)) nodes[tRow.PID].Nodes.Add(nodes[tRow.ID]);
                    else tvComp.Nodes.Add(nodes[tRow.ID]);
                }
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
        private bool IsTemplate(TreeNode node)
        {
            GCLDataSet.CompTemplateRow row = node == null ? null : node.Tag as GCLDataSet.CompTemplateRow;
            return row != null && row.Type == 2;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!IsTemplate(tvComp.SelectedNode))
            {
                MessageBox.Show("请选择构件类型!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            m_selectedNode = tvComp.SelectedNode;
            DialogResult = DialogResult.OK;
        }

        private void tvComp_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (IsTemplate(e.Node)) btnOK_Click(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private TreeView tvComp;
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
            // frmTuLiCompList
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
            this.Name = "frmTuLiCompList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择构件类型";
            this.ResumeLayout(false);
        }
    }
}
