/*
 * Modeless tool window for placing supports. It lists point components from
 * DistributeZJ.GetPointComps and checks the component and spacing inputs. It then hands them to
 * Distribute, which carries out the pipe selection and insertion, and reports how many supports
 * were placed.
 */
using System;
using System.Windows.Forms;
using CGCLDataService;
using WelmeDex;

namespace PelteDor.DrawOperate
{
    /// <summary>
    /// 生成支架：选支架构件和间距，再在图中选择管道
    /// </summary>
    public class frmDistributeZJ : FormBase
    {
        private DistributeZJ distributeZJ = null;
        private Label label1;
        private Label label2;
        private ComboBox comb_Comp;
        private TextBox txt_Spacing;
        private DevComponents.DotNetBar.ButtonX btn_Sel;
        private DevComponents.DotNetBar.ButtonX btn_Close;

        public frmDistributeZJ(DistributeZJ zj)
        {
            InitializeComponent();
            distributeZJ = zj;
            // Owning the first open form keeps this tool window above the main window.
            this.Owner = Application.OpenForms[0];
            this.Left = 280;
            this.Top = 130;
            // Preselects the first component whose name contains 支架. For example, [A, 支架X, 支架Y]
            // selects index 1; if none matches, the first item is chosen.
            foreach (GCLDataSet.UBaseDataRow row in distributeZJ.GetPointComps())
            {
                comb_Comp.Items.Add(new CompItem(row));
                // 名称中有“支架”的构件优先选中
                if (comb_Comp.SelectedIndex < 0 && row.Name.Contains("支架"))
                    comb_Comp.SelectedIndex = comb_Comp.Items.Count - 1;
            }
            if (comb_Comp.SelectedIndex < 0 && comb_Comp.Items.Count > 0) comb_Comp.SelectedIndex = 0;
        }

        /// <summary>
        /// Wraps a row so the combo box shows its Name through ToString while keeping the row for
        /// Distribute.
        /// </summary>
        private class CompItem
        {
            public GCLDataSet.UBaseDataRow Row;
            public CompItem(GCLDataSet.UBaseDataRow row) { Row = row; }
            public override string ToString() { return Row.Name; }
        }

        private void btn_Sel_MouseDown(object sender, MouseEventArgs e)
        {
            double spacing;
            if (comb_Comp.SelectedItem == null)
            {
                MessageBox.Show("请选择支架构件！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The spacing must parse as a number greater than zero and is in the drawing's
            // millimetre units, as label2 states.
            if (!double.TryParse(txt_Spacing.Text, out spacing) || spacing <= 0)
            {
                MessageBox.Show("间距必须是大于0的数字！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int count = distributeZJ.Distribute(((CompItem)comb_Comp.SelectedItem).Row, spacing);
            // -1 means the selection was cancelled, so no message appears; a count of 0 is still
            // reported.
            if (count >= 0)
                MessageBox.Show("共布置" + count.ToString() + "个支架！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comb_Comp = new System.Windows.Forms.ComboBox();
            this.txt_Spacing = new System.Windows.Forms.TextBox();
            this.btn_Sel = new DevComponents.DotNetBar.ButtonX();
            this.btn_Close = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Text = "支架构件";
            // 
            // comb_Comp
            // 
            this.comb_Comp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_Comp.Location = new System.Drawing.Point(70, 8);
            this.comb_Comp.Name = "comb_Comp";
            this.comb_Comp.Size = new System.Drawing.Size(160, 20);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Text = "间距(mm)";
            // 
            // txt_Spacing
            // 
            this.txt_Spacing.Location = new System.Drawing.Point(70, 36);
            this.txt_Spacing.Name = "txt_Spacing";
            this.txt_Spacing.Size = new System.Drawing.Size(160, 21);
            this.txt_Spacing.Text = "3000";
            // 
            // btn_Sel
            // 
            this.btn_Sel.Location = new System.Drawing.Point(70, 66);
            this.btn_Sel.Name = "btn_Sel";
            this.btn_Sel.Size = new System.Drawing.Size(75, 23);
            this.btn_Sel.Text = "选择管道";
            this.btn_Sel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_Sel_MouseDown);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(155, 66);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.Text = "关闭";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmDistributeZJ
            // 
            this.ClientSize = new System.Drawing.Size(240, 98);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comb_Comp);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_Spacing);
            this.Controls.Add(this.btn_Sel);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDistributeZJ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "生成支架";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
