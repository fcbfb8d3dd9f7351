namespace PelteDor.Component
{
    partial class CComponent
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CComponent));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.cbxMajor = new DevComponents.DotNetBar.ComboBoxItem();
            this.cItemShui = new DevComponents.Editors.ComboItem();
            this.cItemDian = new DevComponents.Editors.ComboItem();
            this.cItemNuan = new DevComponents.Editors.ComboItem();
            this.btnFilter = new DevComponents.DotNetBar.ButtonItem();
            this.btnAdd = new DevComponents.DotNetBar.ButtonItem();
            this.btnDel = new DevComponents.DotNetBar.ButtonItem();
            this.tvComp = new System.Windows.Forms.TreeView();
            this.mmComp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.iAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.iAddToTable = new System.Windows.Forms.ToolStripMenuItem();
            this.iDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_排序 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.iCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.iFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_批量设置输出量 = new System.Windows.Forms.ToolStripMenuItem();
            this.imList = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.mmComp.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cbxMajor,
            this.btnFilter,
            this.btnAdd,
            this.btnDel});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(209, 26);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 0;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // cbxMajor
            // 
            this.cbxMajor.ComboWidth = 80;
            this.cbxMajor.DropDownHeight = 106;
            this.cbxMajor.Items.AddRange(new object[] {
            this.cItemShui,
            this.cItemDian,
            this.cItemNuan});
            this.cbxMajor.Name = "cbxMajor";
            this.cbxMajor.SelectedIndexChanged += new System.EventHandler(this.cbxMajor_SelectedIndexChanged);
            // 
            // cItemShui
            // 
            this.cItemShui.Text = "给排水";
            // 
            // cItemDian
            // 
            this.cItemDian.Text = "强弱电";
            // 
            // cItemNuan
            // 
            this.cItemNuan.Text = "暖通空调";
            // 
            // btnFilter
            // 
            this.btnFilter.AutoCheckOnClick = true;
            this.btnFilter.BeginGroup = true;
            this.btnFilter.ImagePaddingHorizontal = 8;
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Text = "滤";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BeginGroup = true;
            this.btnAdd.ImagePaddingHorizontal = 8;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Text = "新建";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.ImagePaddingHorizontal = 8;
            this.btnDel.Name = "btnDel";
            this.btnDel.Text = "删除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // tvComp
            // 
            this.tvComp.ContextMenuStrip = this.mmComp;
            this.tvComp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvComp.HideSelection = false;
            this.tvComp.ImageIndex = 0;
            this.tvComp.ImageList = this.imList;
            this.tvComp.Location = new System.Drawing.Point(0, 26);
            this.tvComp.Name = "tvComp";
            this.tvComp.SelectedImageIndex = 0;
            this.tvComp.Size = new System.Drawing.Size(209, 214);
            this.tvComp.TabIndex = 1;
            this.tvComp.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvComp_AfterSelect);
            this.tvComp.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvComp_NodeMouseClick);
            // 
            // mmComp
            // 
            this.mmComp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iAdd,
            this.iAddToTable,
            this.iDel,
            this.toolStripSeparator1,
            this.mbtn_排序,
            this.toolStripMenuItem2,
            this.iCopy,
            this.toolStripMenuItem1,
            this.iFilter,
            this.toolStripSeparator2,
            this.mbtn_批量设置输出量});
            this.mmComp.Name = "mmComp";
            this.mmComp.Size = new System.Drawing.Size(155, 182);
            // 
            // iAdd
            // 
            this.iAdd.Name = "iAdd";
            this.iAdd.Size = new System.Drawing.Size(154, 22);
            this.iAdd.Text = "新建构件";
            this.iAdd.Click += new System.EventHandler(this.iAdd_Click);
            // 
            // iAddToTable
            // 
            this.iAddToTable.Name = "iAddToTable";
            this.iAddToTable.Size = new System.Drawing.Size(154, 22);
            this.iAddToTable.Text = "添加到表格";
            this.iAddToTable.Visible = false;
            this.iAddToTable.Click += new System.EventHandler(this.iAddToTable_Click);
            // 
            // iDel
            // 
            this.iDel.Name = "iDel";
            this.iDel.Size = new System.Drawing.Size(154, 22);
            this.iDel.Text = "删除构件";
            this.iDel.Click += new System.EventHandler(this.iDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(151, 6);
            // 
            // mbtn_排序
            // 
            this.mbtn_排序.Name = "mbtn_排序";
            this.mbtn_排序.Size = new System.Drawing.Size(154, 22);
            this.mbtn_排序.Text = "排序";
            this.mbtn_排序.Click += new System.EventHandler(this.mbtn_排序_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(151, 6);
            // 
            // iCopy
            // 
            this.iCopy.Name = "iCopy";
            this.iCopy.Size = new System.Drawing.Size(154, 22);
            this.iCopy.Text = "复制构件";
            this.iCopy.Click += new System.EventHandler(this.iCopy_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(151, 6);
            // 
            // iFilter
            // 
            this.iFilter.CheckOnClick = true;
            this.iFilter.Name = "iFilter";
            this.iFilter.Size = new System.Drawing.Size(154, 22);
            this.iFilter.Text = "过滤";
            this.iFilter.Click += new System.EventHandler(this.iFilter_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(151, 6);
            // 
            // mbtn_批量设置输出量
            // 
            this.mbtn_批量设置输出量.Name = "mbtn_批量设置输出量";
            this.mbtn_批量设置输出量.Size = new System.Drawing.Size(154, 22);
            this.mbtn_批量设置输出量.Text = "批量设置输出量";
            this.mbtn_批量设置输出量.Click += new System.EventHandler(this.mbtn_批量设置输出量_Click);
            // 
            // imList
            // 
            this.imList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imList.ImageStream")));
            this.imList.TransparentColor = System.Drawing.Color.Transparent;
            this.imList.Images.SetKeyName(0, "构件管理.ico");
            this.imList.Images.SetKeyName(1, "构件管理.ico");
            this.imList.Images.SetKeyName(2, "构件图标.ico");
            this.imList.Images.SetKeyName(3, "构件图标-1.ico");
            // 
            // CComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvComp);
            this.Controls.Add(this.bar1);
            this.Name = "CComponent";
            this.Size = new System.Drawing.Size(209, 240);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.mmComp.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ComboBoxItem cbxMajor;
        private DevComponents.DotNetBar.ButtonItem btnFilter;
        private DevComponents.DotNetBar.ButtonItem btnAdd;
        private DevComponents.DotNetBar.ButtonItem btnDel;
        private DevComponents.Editors.ComboItem cItemShui;
        private DevComponents.Editors.ComboItem cItemDian;
        private DevComponents.Editors.ComboItem cItemNuan;
        private System.Windows.Forms.TreeView tvComp;
        private System.Windows.Forms.ImageList imList;
        private System.Windows.Forms.ContextMenuStrip mmComp;
        private System.Windows.Forms.ToolStripMenuItem iAdd;
        private System.Windows.Forms.ToolStripMenuItem iDel;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem iFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem iCopy;
        private System.Windows.Forms.ToolStripMenuItem mbtn_排序;
        private System.Windows.Forms.ToolStripMenuItem iAddToTable;
        private System.Windows.Forms.ToolStripMenuItem mbtn_批量设置输出量;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    }
}
