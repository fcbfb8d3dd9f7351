/*
 * Dialog that proposes a bill number for a bill code. Init lists the distinct ModalNo values in
 * RelateNorm that start with the code, then fills the text box with the highest numeric suffix
 * plus one. Picking a listed number copies it into the box. OK accepts only the code followed by
 * three characters that parse as an integer. BillNo must be set before Init, since Init and the OK
 * check use the code it stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelmeDex;
using CGCLDataService;

namespace PelteDor.Component
{
    /// <summary>
    /// 生成清单编号：清单编码已被使用时，列出已有的编号，给出下一个顺序号，可选用已有编号或新编号
    /// </summary>
    public class frmCreatQD : FormBase
    {
        private GCLDataSet userData = null;
        /// <summary>
        /// The code passed to BillNo. Edits in the text box leave it unchanged, so Init and the OK
        /// check compare against the original code.
        /// </summary>
        private string m_billCode = "";

        public frmCreatQD(GCLDataSet ds)
        {
            InitializeComponent();
            userData = ds;
        }

        /// <summary>
        /// 传入清单编码（9位），确定后为选定的清单编号（编码加3位顺序号）
        /// </summary>
        public string BillNo
        {
            get { return txt_BillNo.Text.Trim(); }
            // Setting stores the code and shows it. Reading returns the trimmed box text, which
            // after OK is the chosen number.
            set { m_billCode = value; txt_BillNo.Text = value; }
        }

        /// <summary>
        /// 列出以清单编码开头的已有编号，并给出下一个编号
        /// </summary>
        public void Init()
        {
            lv_Bill.Items.Clear();
            List<string> nos = new List<string>();
            int max = 0;
            // LIKE with a trailing % matches numbers starting with the code. Doubling single
            // quotes keeps a quote in the code from ending the filter string. Rows come back
            // sorted by ModalNo.
            GCLDataSet.RelateNormRow[] rows = (GCLDataSet.RelateNormRow[])userData.RelateNorm.Select("ModalNo like '" + m_billCode.Replace("'", "''") + "%'", "ModalNo");
            foreach (GCLDataSet.RelateNormRow row in rows)
            {
                // Repeated numbers are skipped, so each is listed once even when several
                // RelateNorm rows share it.
                if (nos.Contains(row.ModalNo)) continue;
                nos.Add(row.ModalNo);
                ListViewItem item = lv_Bill.Items.Add(row.ModalNo);
                item.SubItems.Add(row.IsDescNull() ? "" : row.Desc);
                int seq;
                // The suffix after the code counts toward the maximum: code 010101001 with
                // 010101001003 gives 3. A non-numeric suffix is still listed but ignored here.
                if (int.TryParse(row.ModalNo.Substring(m_billCode.Length), out seq) && seq > max) max = seq;
            }
            // With no numeric suffix, max stays 0 and the proposal ends in 001. After 003 it ends
            // in 004.
            txt_BillNo.Text = m_billCode + (max + 1).ToString("000");
        }

        private void lv_Bill_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing an existing number reuses it in place of the proposed new one.
            if (lv_Bill.SelectedItems.Count > 0) txt_BillNo.Text = lv_Bill.SelectedItems[0].Text;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            string no = BillNo;
            int seq;
            // With code 010101001, "010101001004" passes. "01010100104" (too short) or
            // "010101001ab" fails, and the dialog stays open.
            if (!no.StartsWith(m_billCode) || no.Length != m_billCode.Length + 3 || !int.TryParse(no.Substring(m_billCode.Length), out seq))
            {
                MessageBox.Show("清单编号应为清单编码加3位顺序号!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private ListView lv_Bill;
        private ColumnHeader colNo;
        private ColumnHeader colDesc;
        private Label label1;
        private TextBox txt_BillNo;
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
            this.lv_Bill = new System.Windows.Forms.ListView();
            this.colNo = new System.Windows.Forms.ColumnHeader();
            this.colDesc = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_BillNo = new System.Windows.Forms.TextBox();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // lv_Bill
            // 
            this.lv_Bill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colNo, this.colDesc });
            this.lv_Bill.FullRowSelect = true;
            this.lv_Bill.HideSelection = false;
            this.lv_Bill.Location = new System.Drawing.Point(8, 8);
            this.lv_Bill.MultiSelect = false;
            this.lv_Bill.Name = "lv_Bill";
            this.lv_Bill.Size = new System.Drawing.Size(300, 150);
            this.lv_Bill.TabIndex = 0;
            this.lv_Bill.UseCompatibleStateImageBehavior = false;
            this.lv_Bill.View = System.Windows.Forms.View.Details;
            this.lv_Bill.SelectedIndexChanged += new System.EventHandler(this.lv_Bill_SelectedIndexChanged);
            this.colNo.Text = "已有清单编号";
            this.colNo.Width = 100;
            this.colDesc.Text = "项目名称";
            this.colDesc.Width = 190;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 170);
            this.label1.Name = "label1";
            this.label1.Text = "清单编号：";
            // 
            // txt_BillNo
            // 
            this.txt_BillNo.Location = new System.Drawing.Point(75, 167);
            this.txt_BillNo.Name = "txt_BillNo";
            this.txt_BillNo.Size = new System.Drawing.Size(120, 21);
            this.txt_BillNo.TabIndex = 1;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(166, 198);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(67, 23);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(241, 198);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmCreatQD
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(316, 229);
            this.Controls.Add(this.lv_Bill);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_BillNo);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreatQD";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "清单编号";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
