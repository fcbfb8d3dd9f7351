/*
 * Edits the first row of the ProjectInfo table through a two-column grid of labels and editors,
 * one per entry of fields. InitializeComponent builds the editors and tags each with its column
 * name. The DataSet setter finds or creates the row and fills the editors with loading raised, so
 * the change handler does not write the loaded values straight back. After that, each edit goes
 * into the row at once, and two of the columns also update global settings.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CGCLDataService;

namespace GCLControls
{
    /// <summary>
    /// 工程信息页：编辑工程信息表（ProjectInfo）的第一行，修改即写入数据集
    /// </summary>
    public class ProjectProp : UserControl
    {
        /// <summary>
        /// 列名与显示名
        /// </summary>
        private static readonly string[,] fields = {
            { "Name", "工程名称" }, { "Address", "工程地点" }, { "BuildCorp", "建设单位" },
            { "DesignCorp", "设计单位" }, { "ConstructionCorp", "施工单位" }, { "PreparationCorp", "编制单位" },
            { "Producers", "编制人" }, { "ProducersCode", "编制人证号" }, { "Reviewers", "审核人" },
            { "ReviewersCode", "审核人证号" }, { "PricingType", "计价模式" }, { "PricingPath", "定额库" } };

        private TableLayoutPanel panel_Info;
        /// <summary>
        /// Editors are in the same order as the rows of fields, so index i in both means the same
        /// column; the DataSet setter relies on this.
        /// </summary>
        private Control[] editors;
        private GCLDataSet.ProjectInfoRow proRow = null;
        /// <summary>
        /// True while the setter fills the editors; editor_TextChanged ignores every event raised
        /// then.
        /// </summary>
        private bool loading = false;

        public ProjectProp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 工程没有工程信息行时新建一行
        /// </summary>
        public GCLDataSet DataSet
        {
            set
            {
                proRow = null;
                if (value == null) return;
                if (value.ProjectInfo.Rows.Count == 0)
                {
                    // An empty table gets a new row with ID 1, so the editors always have a row to
                    // edit.
                    GCLDataSet.ProjectInfoRow row = (GCLDataSet.ProjectInfoRow)value.ProjectInfo.NewRow();
                    row.ID = 1;
                    value.ProjectInfo.Rows.Add(row);
                }
                proRow = (GCLDataSet.ProjectInfoRow)value.ProjectInfo.Rows[0];
                loading = true;
                for (int i = 0; i < editors.Length; i++)
                {
                    object v = proRow[fields[i, 0]];
                    // DBNull is shown as an empty editor.
                    editors[i].Text = v == DBNull.Value ? "" : v.ToString();
                }
                loading = false;
            }
        }

        private void editor_TextChanged(object sender, EventArgs e)
        {
            if (loading || proRow == null) return;
            Control editor = (Control)sender;
            string column = (string)editor.Tag;
            // The column name comes from the Tag set in InitializeComponent. For the combo box,
            // Text is the selected item, for example 定额模式.
            proRow[column] = editor.Text;
            // 计价模式和定额库同时用于套清单定额和报表
            if (column == "PricingPath") WelmeDex.GGlobal.DEDbName = editor.Text;
            if (column == "PricingType") WelmeDex.GGlobal.IsDeModal = editor.Text == "定额模式";
        }

        private void InitializeComponent()
        {
            this.panel_Info = new System.Windows.Forms.TableLayoutPanel();
            this.SuspendLayout();
            this.panel_Info.ColumnCount = 2;
            this.panel_Info.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.panel_Info.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 360F));
            this.panel_Info.Location = new System.Drawing.Point(12, 12);
            this.panel_Info.Name = "panel_Info";
            this.panel_Info.AutoSize = true;
            editors = new Control[fields.GetLength(0)];
            for (int i = 0; i < editors.Length; i++)
            {
                Label label = new Label();
                label.Text = fields[i, 1];
                label.AutoSize = true;
                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                if (fields[i, 0] == "PricingType")
                {
                    ComboBox comb = new ComboBox();
                    comb.Items.AddRange(new object[] { "定额模式", "清单模式" });
                    comb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    comb.SelectedIndexChanged += new System.EventHandler(this.editor_TextChanged);
                    editors[i] = comb;
                }
                else
                {
                    editors[i] = new TextBox();
                    editors[i].TextChanged += new System.EventHandler(this.editor_TextChanged);
                }
                editors[i].Name = "txt_" + fields[i, 0];
                editors[i].Tag = fields[i, 0];
                editors[i].Width = 350;
                this.panel_Info.Controls.Add(label, 0, i);
                this.panel_Info.Controls.Add(editors[i], 1, i);
            }
            this.Controls.Add(this.panel_Info);
            this.Name = "ProjectProp";
            this.Size = new System.Drawing.Size(600, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
