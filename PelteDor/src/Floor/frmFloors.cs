/*
 * Edits project floors through the CFloor grid bound to the dataset. The constructor first builds
 * columns and default floors, then loads the project's floors over them. OK saves only when at
 * least one floor row exists.
 */
using System;
using System.Windows.Forms;
using WelmeDex;

namespace PelteDor.Floor
{
    /// <summary>
    /// 楼层设置：在楼层表中增加、复制、删除、排序楼层，确定后保存到数据集
    /// </summary>
    public class frmFloors : FormBase
    {
        public frmFloors(CGCLDataService.GCLDataSet ds)
        {
            InitializeComponent();
            cFloor1.DataSet = ds;
            cFloor1.ShowDelInfo = true;
            // 先建立表格列和缺省楼层；工程已有楼层时显示已有楼层
            cFloor1.InitFloorsData();
            // When loading reports false, the grid is initialised again so it holds the default
            // floors.
            if (!cFloor1.LoadFloors())
                cFloor1.InitFloorsData();
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            if (!cFloor1.HasFloorRows)
            {
                MessageBox.Show("请至少设置一个楼层!", "提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            cFloor1.SaveFloors();
            // Setting DialogResult closes the modal dialog and gives the caller OK after the save.
            this.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private System.ComponentModel.IContainer components = null;
        private CFloor cFloor1;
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
            this.cFloor1 = new PelteDor.Floor.CFloor();
            this.btn_Ok = new DevComponents.DotNetBar.ButtonX();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // cFloor1
            // 
            this.cFloor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cFloor1.Location = new System.Drawing.Point(0, 0);
            this.cFloor1.Name = "cFloor1";
            this.cFloor1.Size = new System.Drawing.Size(544, 317);
            this.cFloor1.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Ok.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Ok.Location = new System.Drawing.Point(376, 323);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 23);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(457, 323);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // frmFloors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(544, 354);
            this.Controls.Add(this.cFloor1);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.btn_Cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFloors";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "楼层设置";
            this.ResumeLayout(false);
        }
    }
}
