namespace PelteDor.SystemNo
{
    partial class CSystemNo
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("节点0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("节点1");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("节点2");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("节点3");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSystemNo));
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btn_Add = new DevComponents.DotNetBar.ButtonItem();
            this.btn_AddItem = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Update = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Del = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Copy = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Cancel = new DevComponents.DotNetBar.ButtonItem();
            this.cItemShui = new DevComponents.Editors.ComboItem();
            this.cItemDian = new DevComponents.Editors.ComboItem();
            this.cItemNuan = new DevComponents.Editors.ComboItem();
            this.tree_SystemNo = new System.Windows.Forms.TreeView();
            this.contextMenuStrip_SysNo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mbtn_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_AddItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Update = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_DisplayAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mbtn_DisplaySysNo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mbtn_Cancel = new System.Windows.Forms.ToolStripMenuItem();
            this.imList = new System.Windows.Forms.ImageList(this.components);
            this.mbtn_SearchSysNO = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.contextMenuStrip_SysNo.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_Add,
            this.btn_AddItem,
            this.btn_Update,
            this.btn_Del,
            this.btn_Copy,
            this.btn_Cancel});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(238, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btn_Add
            // 
            this.btn_Add.ImagePaddingHorizontal = 8;
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Text = "增同";
            this.btn_Add.Tooltip = "增加同级";
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // btn_AddItem
            // 
            this.btn_AddItem.ImagePaddingHorizontal = 8;
            this.btn_AddItem.Name = "btn_AddItem";
            this.btn_AddItem.Text = "增子";
            this.btn_AddItem.Tooltip = "增加子级";
            this.btn_AddItem.Click += new System.EventHandler(this.btn_AddItem_Click);
            // 
            // btn_Update
            // 
            this.btn_Update.ImagePaddingHorizontal = 8;
            this.btn_Update.Name = "btn_Update";
            this.btn_Update.Text = "改";
            this.btn_Update.Tooltip = "修改";
            this.btn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // btn_Del
            // 
            this.btn_Del.ImagePaddingHorizontal = 8;
            this.btn_Del.Name = "btn_Del";
            this.btn_Del.Text = "删";
            this.btn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // 
            // btn_Copy
            // 
            this.btn_Copy.BeginGroup = true;
            this.btn_Copy.ImagePaddingHorizontal = 8;
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Text = "复制";
            this.btn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BeginGroup = true;
            this.btn_Cancel.ImagePaddingHorizontal = 8;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = "忽略";
            this.btn_Cancel.Tooltip = "忽略所选系统编号";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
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
            // tree_SystemNo
            // 
            this.tree_SystemNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tree_SystemNo.ContextMenuStrip = this.contextMenuStrip_SysNo;
            this.tree_SystemNo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree_SystemNo.FullRowSelect = true;
            this.tree_SystemNo.ImageIndex = 0;
            this.tree_SystemNo.ImageList = this.imList;
            this.tree_SystemNo.Location = new System.Drawing.Point(0, 25);
            this.tree_SystemNo.Name = "tree_SystemNo";
            treeNode1.Name = "节点0";
            treeNode1.Text = "节点0";
            treeNode2.Name = "节点1";
            treeNode2.Text = "节点1";
            treeNode3.Name = "节点2";
            treeNode3.Text = "节点2";
            treeNode4.Name = "节点3";
            treeNode4.Text = "节点3";
            this.tree_SystemNo.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            this.tree_SystemNo.SelectedImageIndex = 0;
            this.tree_SystemNo.Size = new System.Drawing.Size(238, 240);
            this.tree_SystemNo.TabIndex = 2;
            this.tree_SystemNo.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_SystemNo_AfterSelect);
            this.tree_SystemNo.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tree_SystemNo_BeforeSelect);
            // 
            // contextMenuStrip_SysNo
            // 
            this.contextMenuStrip_SysNo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mbtn_Add,
            this.mbtn_AddItem,
            this.mbtn_Update,
            this.mbtn_Del,
            this.toolStripSeparator3,
            this.mbtn_Copy,
            this.toolStripSeparator1,
            this.mbtn_DisplayAll,
            this.mbtn_DisplaySysNo,
            this.mbtn_SearchSysNO,
            this.toolStripSeparator2,
            this.mbtn_Cancel});
            this.contextMenuStrip_SysNo.Name = "contextMenuStrip_SysNo";
            this.contextMenuStrip_SysNo.Size = new System.Drawing.Size(153, 242);
            // 
            // mbtn_Add
            // 
            this.mbtn_Add.Name = "mbtn_Add";
            this.mbtn_Add.Size = new System.Drawing.Size(152, 22);
            this.mbtn_Add.Text = "增加同级";
            this.mbtn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // mbtn_AddItem
            // 
            this.mbtn_AddItem.Name = "mbtn_AddItem";
            this.mbtn_AddItem.Size = new System.Drawing.Size(152, 22);
            this.mbtn_AddItem.Text = "增加子级";
            this.mbtn_AddItem.Click += new System.EventHandler(this.btn_AddItem_Click);
            // 
            // mbtn_Update
            // 
            this.mbtn_Update.Name = "mbtn_Update";
            this.mbtn_Update.Size = new System.Drawing.Size(152, 22);
            this.mbtn_Update.Text = "修改";
            this.mbtn_Update.Click += new System.EventHandler(this.btn_Update_Click);
            // 
            // mbtn_Del
            // 
            this.mbtn_Del.Name = "mbtn_Del";
            this.mbtn_Del.Size = new System.Drawing.Size(152, 22);
            this.mbtn_Del.Text = "删除";
            this.mbtn_Del.Click += new System.EventHandler(this.btn_Del_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // mbtn_Copy
            // 
            this.mbtn_Copy.Name = "mbtn_Copy";
            this.mbtn_Copy.Size = new System.Drawing.Size(152, 22);
            this.mbtn_Copy.Text = "复制";
            this.mbtn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // mbtn_DisplayAll
            // 
            this.mbtn_DisplayAll.Name = "mbtn_DisplayAll";
            this.mbtn_DisplayAll.Size = new System.Drawing.Size(152, 22);
            this.mbtn_DisplayAll.Text = "显示全部";
            this.mbtn_DisplayAll.Click += new System.EventHandler(this.mbtn_DisplayAll_Click);
            // 
            // mbtn_DisplaySysNo
            // 
            this.mbtn_DisplaySysNo.Name = "mbtn_DisplaySysNo";
            this.mbtn_DisplaySysNo.Size = new System.Drawing.Size(152, 22);
            this.mbtn_DisplaySysNo.Text = "按系统显示";
            this.mbtn_DisplaySysNo.Click += new System.EventHandler(this.mbtn_DisplaySysNo_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // mbtn_Cancel
            // 
            this.mbtn_Cancel.Name = "mbtn_Cancel";
            this.mbtn_Cancel.Size = new System.Drawing.Size(152, 22);
            this.mbtn_Cancel.Text = "忽略系统编号";
            this.mbtn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // imList
            // 
            this.imList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imList.ImageStream")));
            this.imList.TransparentColor = System.Drawing.Color.Transparent;
            this.imList.Images.SetKeyName(0, "构件管理.ico");
            this.imList.Images.SetKeyName(1, "构件图标.ico");
            this.imList.Images.SetKeyName(2, "构件图标-1.ico");
            // 
            // mbtn_SearchSysNO
            // 
            this.mbtn_SearchSysNO.Name = "mbtn_SearchSysNO";
            this.mbtn_SearchSysNO.Size = new System.Drawing.Size(152, 22);
            this.mbtn_SearchSysNO.Text = "按系统查找";
            this.mbtn_SearchSysNO.Click += new System.EventHandler(this.mbtn_SearchSysNO_Click);
            // 
            // CSystemNo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tree_SystemNo);
            this.Controls.Add(this.bar1);
            this.Name = "CSystemNo";
            this.Size = new System.Drawing.Size(238, 265);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.contextMenuStrip_SysNo.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.Editors.ComboItem cItemShui;
        private DevComponents.Editors.ComboItem cItemDian;
        private DevComponents.Editors.ComboItem cItemNuan;
        private System.Windows.Forms.TreeView tree_SystemNo;
        private DevComponents.DotNetBar.ButtonItem btn_Add;
        private DevComponents.DotNetBar.ButtonItem btn_AddItem;
        private DevComponents.DotNetBar.ButtonItem btn_Update;
        private DevComponents.DotNetBar.ButtonItem btn_Del;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_SysNo;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Add;
        private System.Windows.Forms.ToolStripMenuItem mbtn_AddItem;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Update;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Del;
        private System.Windows.Forms.ToolStripMenuItem mbtn_DisplayAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mbtn_DisplaySysNo;
        private DevComponents.DotNetBar.ButtonItem btn_Cancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Cancel;
        private DevComponents.DotNetBar.ButtonItem btn_Copy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mbtn_Copy;
        private System.Windows.Forms.ImageList imList;
        private System.Windows.Forms.ToolStripMenuItem mbtn_SearchSysNO;
    }
}
