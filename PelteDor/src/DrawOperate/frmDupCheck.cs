/*
 * Drives a RepeatCheck from a tool window. The constructor gives RepeatCheck this form's progress
 * bar. Check runs CheckAll, either on all components or on the current one depending on the radio
 * choice. When that call returns true, ListDup rebuilds the list from PDupCol. Clear and Delete
 * All call ClearAll or ClearAllFigure and then rebuild the list. Selecting a row passes the chosen
 * and the previously chosen figure to MovePosition. Closing the form calls CloseRepeatCheck.
 */
using System;
using System.Windows.Forms;
using MiviTro.Professional.Control;
using MiviTro.Professional.vdPrimaries;
using CFigureBase;
using DevComponents.DotNetBar;

namespace PelteDor.DrawOperate
{
    /// <summary>
    /// 重复校验：查找重叠的点构件和管线，列出重复图元，可逐个定位，或清除重复、全部删除
    /// </summary>
    public class frmDupCheck : WelmeDex.FormBase
    {
        private RepeatCheck repeatCheck = null;
        private MiviTroBaseControl vDraw = null;
        /// <summary>
        /// The figure located before the current one; MovePosition receives it together with the
        /// new choice, and ListDup resets it.
        /// </summary>
        private vdFigure lastFigure = null;

        public frmDupCheck(RepeatCheck check, MiviTroBaseControl draw)
        {
            InitializeComponent();
            repeatCheck = check;
            vDraw = draw;
            repeatCheck.Progress = progressBar;
            this.Owner = Application.OpenForms[0];
            this.Left = 280;
            this.Top = 130;
        }

        /// <summary>
        /// 把查出的重复图元显示到列表
        /// </summary>
        private void ListDup()
        {
            lv_Dup.Items.Clear();
            // Reset because the earlier figure may have been cleared or deleted by the action that
            // triggered the rebuild.
            lastFigure = null;
            int i = 0;
            foreach (vdFigure vdf in repeatCheck.PDupCol)
            {
                i++;
                // A figure without a matching data row gets an empty name cell.
                CGCLDataService.GCLDataSet.UBaseDataRow row = PelteDor.CommonMethod.GetUBaseRow(vdf);
                ListViewItem item = lv_Dup.Items.Add(i.ToString());
                item.SubItems.Add(row == null ? "" : row.Name);
                // PointClass figures show as 点; every other figure shows as 线.
                item.SubItems.Add(vdf is PointClass ? "点" : "线");
                item.Tag = vdf;
            }
            label_Count.Text = "重复图元：" + i.ToString() + "个";
        }

        private void btn_Check_Click(object sender, EventArgs e)
        {
            // The list is rebuilt only when CheckAll returns true, but the drawing is redrawn
            // either way.
            if (repeatCheck.CheckAll(radio_All.Checked)) ListDup();
            vDraw.Redraw();
        }

        private void btn_Clear_Click(object sender, EventArgs e)
        {
            repeatCheck.ClearAll();
            ListDup();
            vDraw.Redraw();
        }

        private void btn_DelAll_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否删除列表中全部重复图元?", "提示：", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            repeatCheck.ClearAllFigure();
            ListDup();
            vDraw.Redraw();
        }

        private void lv_Dup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lv_Dup.SelectedItems.Count == 0) return;
            vdFigure curFigure = (vdFigure)lv_Dup.SelectedItems[0].Tag;
            // Rows whose figure is already deleted are ignored instead of being located.
            if (curFigure.Deleted) return;
            // On the first selection there is no earlier figure, so the current one is passed in
            // both places.
            repeatCheck.MovePosition(curFigure, lastFigure == null ? curFigure : lastFigure);
            lastFigure = curFigure;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmDupCheck_FormClosed(object sender, FormClosedEventArgs e)
        {
            // 还原图元颜色
            repeatCheck.CloseRepeatCheck();
        }

        private System.ComponentModel.IContainer components = null;
        private RadioButton radio_Cur;
        private RadioButton radio_All;
        private ListView lv_Dup;
        private ColumnHeader colNo;
        private ColumnHeader colName;
        private ColumnHeader colType;
        private Label label_Count;
        private ProgressBar progressBar;
        private ButtonX btn_Check;
        private ButtonX btn_Clear;
        private ButtonX btn_DelAll;
        private ButtonX btn_Close;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the uniform 75×23 orange buttons and wires their Click handler.
        /// </summary>
        private ButtonX NewButton(string name, string text, int x, int y, EventHandler click)
        {
            ButtonX btn = new ButtonX();
            btn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            btn.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            btn.Location = new System.Drawing.Point(x, y);
            btn.Name = name;
            btn.Size = new System.Drawing.Size(75, 23);
            btn.Text = text;
            btn.Click += click;
            return btn;
        }

        private void InitializeComponent()
        {
            this.radio_Cur = new System.Windows.Forms.RadioButton();
            this.radio_All = new System.Windows.Forms.RadioButton();
            this.lv_Dup = new System.Windows.Forms.ListView();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.label_Count = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btn_Check = NewButton("btn_Check", "检查", 250, 10, new System.EventHandler(this.btn_Check_Click));
            this.btn_Clear = NewButton("btn_Clear", "清除重复", 250, 40, new System.EventHandler(this.btn_Clear_Click));
            this.btn_DelAll = NewButton("btn_DelAll", "全部删除", 250, 70, new System.EventHandler(this.btn_DelAll_Click));
            this.btn_Close = NewButton("btn_Close", "关闭", 250, 225, new System.EventHandler(this.btn_Close_Click));
            this.SuspendLayout();
            // 
            // radio_Cur
            // 
            this.radio_Cur.AutoSize = true;
            this.radio_Cur.Checked = true;
            this.radio_Cur.Location = new System.Drawing.Point(8, 10);
            this.radio_Cur.Name = "radio_Cur";
            this.radio_Cur.Text = "当前构件";
            // 
            // radio_All
            // 
            this.radio_All.AutoSize = true;
            this.radio_All.Location = new System.Drawing.Point(110, 10);
            this.radio_All.Name = "radio_All";
            this.radio_All.Text = "所有构件";
            // 
            // lv_Dup
            // 
            this.lv_Dup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colNo, this.colName, this.colType });
            this.lv_Dup.FullRowSelect = true;
            this.lv_Dup.HideSelection = false;
            this.lv_Dup.Location = new System.Drawing.Point(8, 36);
            this.lv_Dup.MultiSelect = false;
            this.lv_Dup.Name = "lv_Dup";
            this.lv_Dup.Size = new System.Drawing.Size(234, 185);
            this.lv_Dup.UseCompatibleStateImageBehavior = false;
            this.lv_Dup.View = System.Windows.Forms.View.Details;
            this.lv_Dup.SelectedIndexChanged += new System.EventHandler(this.lv_Dup_SelectedIndexChanged);
            this.colNo.Text = "序号";
            this.colNo.Width = 45;
            this.colName.Text = "构件名称";
            this.colName.Width = 135;
            this.colType.Text = "类型";
            this.colType.Width = 45;
            // 
            // label_Count
            // 
            this.label_Count.AutoSize = true;
            this.label_Count.Location = new System.Drawing.Point(8, 230);
            this.label_Count.Name = "label_Count";
            this.label_Count.Text = "重复图元：0个";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(8, 252);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(317, 12);
            this.progressBar.Visible = false;
            // 
            // frmDupCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(333, 270);
            this.Controls.Add(this.radio_Cur);
            this.Controls.Add(this.radio_All);
            this.Controls.Add(this.lv_Dup);
            this.Controls.Add(this.label_Count);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btn_Check);
            this.Controls.Add(this.btn_Clear);
            this.Controls.Add(this.btn_DelAll);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDupCheck";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "重复校验";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDupCheck_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
