/*
 * Finds tree nodes by text in every TreeView on the owner form and steps through the matches on
 * each click of Find. FindNodes walks the control tree recursively and collects leaf nodes whose
 * text contains the search text. The list is rebuilt only when the trimmed text changes, so
 * repeated clicks with the same text just move to the next match.
 */
using System;
using System.Windows.Forms;
using WelmeDex;
using System.Collections.Generic;

namespace GCLControls
{
    /// <summary>
    /// 快速查找构件：在主窗口的构件树中查找名称含输入文字的构件，再按查找下一个
    /// </summary>
    public class frmFindComponent : FormBase
    {
        public frmFindComponent()
        {
            InitializeComponent();
            this.Owner = Application.OpenForms[0];
        }

        /// <summary>
        /// Matches for m_text, kept between clicks; m_index points at the match last selected.
        /// </summary>
        private List<TreeNode> m_found = new List<TreeNode>();
        private int m_index = -1;
        private string m_text = "";

        private void FindNodes(Control parent)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is TreeView)
                    foreach (TreeNode node in ((TreeView)ctl).Nodes) FindNodes(node);
                // Recursing into child controls finds tree views placed inside nested panels too.
                FindNodes(ctl);
            }
        }

        private void FindNodes(TreeNode node)
        {
            // Only leaf nodes count; a parent whose text matches is skipped, but its children are
            // still searched.
            if (node.Nodes.Count == 0 && node.Text.Contains(m_text)) m_found.Add(node);
            foreach (TreeNode child in node.Nodes) FindNodes(child);
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            string text = txt_Name.Text.Trim();
            // Empty input does nothing and keeps the previous matches.
            if (text == "") return;
            if (text != m_text)
            {
                // 新的查找文字：重新收集构件树中名称匹配的节点
                m_text = text;
                m_found.Clear();
                m_index = -1;
                if (this.Owner != null) FindNodes(this.Owner);
            }
            if (m_found.Count == 0)
            {
                MessageBox.Show("没有找到构件：" + text, "提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Cycles through the matches: with 2 of them, clicks select 0, 1, 0 and so on.
            m_index = (m_index + 1) % m_found.Count;
            m_found[m_index].TreeView.SelectedNode = m_found[m_index];
            m_found[m_index].EnsureVisible();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txt_Name;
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
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Text = "构件名称：";
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(12, 32);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(240, 21);
            this.txt_Name.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(106, 63);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(70, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "查找";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.Location = new System.Drawing.Point(182, 63);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(70, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "关闭";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmFindComponent
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(264, 94);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFindComponent";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "快速查找构件";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
