/*
 * Collects a project name, a pricing mode, a pricing library path and a floor list, then creates a
 * folder named after the project under ProjectManage.ProjectWorkPath and writes ProjectData.xml
 * into it. btn_Ok_Click checks the name and the folder, creates the folder and then calls
 * SaveProjectInfo. SaveProjectInfo fills the single ProjectInfo row of a fresh GCLDataSet, lets
 * cFloor1 add its floors to that same data set, and writes the set out with its schema.
 * DialogResult becomes OK only after the file has been written.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CGCLDataService;
using CProjectManage;
using WelmeDex;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 新建工程向导：在当前工程目录下建立工程文件夹，并写入带工程信息和楼层的 ProjectData.xml
    /// </summary>
    public class frmProjectWizard : FormBase
    {
        public frmProjectWizard()
        {
            InitializeComponent();
            // Index 0 is 定额模式, the first item added in InitializeComponent, so this must run after
            // that call; DropDownList style keeps Text to one of the two items.
            comb_PricingType.SelectedIndex = 0;
            txt_PricingPath.Text = GGlobal.DEDbName;
            // The floor control is filled before the user sees it; SaveProjectInfo later writes
            // whatever it holds at that point.
            cFloor1.InitFloorsData();
        }

        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjectName
        {
            get
            {
                // Trimming means a name made only of spaces reads as "" and is refused as empty;
                // each read trims the current text again.
                return txt_Name.Text.Trim();
            }
        }

        /// <summary>
        /// 完成：名称为空或同名工程已存在时不关闭
        /// </summary>
        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // With an empty name this path is the work folder itself, which exists, so the empty
            // check has to come first or the user would get the "already exists" message instead.
            string projectPath = ProjectManage.ProjectWorkPath + "\\" + ProjectName;
            if (ProjectName == "")
            {
                MessageBox.Show("请输入工程名称！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txt_Name.Focus();
            }
            else if (Directory.Exists(projectPath))
            {
                MessageBox.Show("【" + ProjectName + "】已经存在,请更换工程名称！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txt_Name.Focus();
            }
            else
            {
                // The folder must exist before SaveProjectInfo, because WriteXml writes into it.
                Directory.CreateDirectory(projectPath);
                SaveProjectInfo(projectPath);
                // Setting DialogResult closes the modal form, and it is done last so OK means the
                // file is on disk.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 工程信息写入工程数据文件，文件的形式与主窗体保存工程时相同（带架构）。
        /// 其余信息先为空，在工程信息页中填写。
        /// </summary>
        private void SaveProjectInfo(string projectPath)
        {
            GCLDataSet ds = new GCLDataSet();
            GCLDataSet.ProjectInfoRow row = (GCLDataSet.ProjectInfoRow)ds.ProjectInfo.NewRow();
            // String columns get "" so later reads do not meet DBNull; other columns keep what
            // NewRow gave them.
            foreach (DataColumn column in ds.ProjectInfo.Columns)
            {
                if (column.DataType == typeof(string))
                    row[column] = "";
            }
            // This is the only row in the new table.
            row.ID = 1;
            row.Name = ProjectName;
            row.PricingType = comb_PricingType.Text;
            row.PricingPath = txt_PricingPath.Text.Trim();
            ds.ProjectInfo.Rows.Add(row);
            // 楼层表中的楼层（缺省为 CFloor 的楼层）各带一个图形
            cFloor1.DataSet = ds;
            cFloor1.SaveFloors();
            // WriteSchema stores the table structure with the data, so the file can be read back
            // with its column types.
            ds.WriteXml(projectPath + "\\ProjectData.xml", XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 窗体控件设计
        private Label label_Name;
        private TextBox txt_Name;
        private Label label_PricingType;
        private ComboBox comb_PricingType;
        private Label label_PricingPath;
        private TextBox txt_PricingPath;
        private PelteDor.Floor.CFloor cFloor1;
        private ButtonX btn_Ok;
        private ButtonX btn_Cancel;
        /// <summary>
        /// Enter runs btn_Ok_Click because 完成 is the AcceptButton; 取消 carries DialogResult.Cancel
        /// and is the CancelButton, so Escape closes the form without creating anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Name = new Label();
            this.txt_Name = new TextBox();
            this.label_PricingType = new Label();
            this.comb_PricingType = new ComboBox();
            this.label_PricingPath = new Label();
            this.txt_PricingPath = new TextBox();
            this.cFloor1 = new PelteDor.Floor.CFloor();
            this.btn_Ok = new ButtonX();
            this.btn_Cancel = new ButtonX();
            this.SuspendLayout();
            // 
            // label_Name
            // 
            this.label_Name.AutoSize = true;
            this.label_Name.Location = new Point(12, 17);
            this.label_Name.Name = "label_Name";
            this.label_Name.Size = new Size(65, 12);
            this.label_Name.TabIndex = 0;
            this.label_Name.Text = "工程名称：";
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new Point(83, 14);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new Size(237, 21);
            this.txt_Name.TabIndex = 1;
            // 
            // label_PricingType
            // 
            this.label_PricingType.AutoSize = true;
            this.label_PricingType.Location = new Point(12, 47);
            this.label_PricingType.Name = "label_PricingType";
            this.label_PricingType.Size = new Size(65, 12);
            this.label_PricingType.TabIndex = 2;
            this.label_PricingType.Text = "计价模式：";
            // 
            // comb_PricingType
            // 
            this.comb_PricingType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comb_PricingType.Items.AddRange(new object[] {
            "定额模式",
            "清单模式"});
            this.comb_PricingType.Location = new Point(83, 44);
            this.comb_PricingType.Name = "comb_PricingType";
            this.comb_PricingType.Size = new Size(237, 20);
            this.comb_PricingType.TabIndex = 3;
            // 
            // label_PricingPath
            // 
            this.label_PricingPath.AutoSize = true;
            this.label_PricingPath.Location = new Point(12, 77);
            this.label_PricingPath.Name = "label_PricingPath";
            this.label_PricingPath.Size = new Size(65, 12);
            this.label_PricingPath.TabIndex = 4;
            this.label_PricingPath.Text = "定额库：";
            // 
            // txt_PricingPath
            // 
            this.txt_PricingPath.Location = new Point(83, 74);
            this.txt_PricingPath.Name = "txt_PricingPath";
            this.txt_PricingPath.Size = new Size(237, 21);
            this.txt_PricingPath.TabIndex = 5;
            // 
            // cFloor1
            // 
            this.cFloor1.Location = new Point(0, 104);
            this.cFloor1.Name = "cFloor1";
            this.cFloor1.Size = new Size(544, 317);
            this.cFloor1.TabIndex = 6;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Ok.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new Point(376, 427);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new Size(72, 23);
            this.btn_Ok.TabIndex = 7;
            this.btn_Ok.Text = "完成";
            this.btn_Ok.Click += new EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.btn_Cancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(457, 427);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(72, 23);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "取消";
            // 
            // frmProjectWizard
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(544, 458);
            this.Controls.Add(this.label_Name);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.label_PricingType);
            this.Controls.Add(this.comb_PricingType);
            this.Controls.Add(this.label_PricingPath);
            this.Controls.Add(this.txt_PricingPath);
            this.Controls.Add(this.cFloor1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectWizard";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "新建工程";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
