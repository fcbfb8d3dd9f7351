namespace PelteDor.CompGroup
{
  using CGCLDataService;

  partial class CCompGroup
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

    /// <summary> 
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
      System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("全部构件组");
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CCompGroup));
      this.tvCompGroup = new System.Windows.Forms.TreeView();
      this.mmCompGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.itemAdd = new System.Windows.Forms.ToolStripMenuItem();
      this.itemModal = new System.Windows.Forms.ToolStripMenuItem();
      this.itemAddFolder = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.itemCut = new System.Windows.Forms.ToolStripMenuItem();
      this.itemCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.itemPaste = new System.Windows.Forms.ToolStripMenuItem();
      this.itemDel = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
      this.itemReName = new System.Windows.Forms.ToolStripMenuItem();
      this.imList = new System.Windows.Forms.ImageList(this.components);
      this.bar1 = new DevComponents.DotNetBar.Bar();
      this.cbxMajor = new DevComponents.DotNetBar.ComboBoxItem();
      this.cItemShui = new DevComponents.Editors.ComboItem();
      this.cItemDian = new DevComponents.Editors.ComboItem();
      this.cItemNuan = new DevComponents.Editors.ComboItem();
      this.btn_AddFolder = new DevComponents.DotNetBar.ButtonItem();
      this.btn_AddGroup = new DevComponents.DotNetBar.ButtonItem();
      this.btn_Modal = new DevComponents.DotNetBar.ButtonItem();
      this.mmCompGroup.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
      this.SuspendLayout();
      // 
      // tvCompGroup
      // 
      this.tvCompGroup.ContextMenuStrip = this.mmCompGroup;
      this.tvCompGroup.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvCompGroup.HideSelection = false;
      this.tvCompGroup.ImageIndex = 0;
      this.tvCompGroup.ImageList = this.imList;
      this.tvCompGroup.Location = new System.Drawing.Point(0, 26);
      this.tvCompGroup.Name = "tvCompGroup";
      treeNode1.Name = "全部构件组";
      treeNode1.Text = "全部构件组";
      this.tvCompGroup.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
      this.tvCompGroup.SelectedImageIndex = 0;
      this.tvCompGroup.Size = new System.Drawing.Size(187, 222);
      this.tvCompGroup.TabIndex = 3;
      this.tvCompGroup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCompGroup_AfterSelect);
      // 
      // mmCompGroup
      // 
      this.mmCompGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemAdd,
            this.itemModal,
            this.itemAddFolder,
            this.toolStripMenuItem1,
            this.itemCut,
            this.itemCopy,
            this.itemPaste,
            this.itemDel,
            this.toolStripMenuItem2,
            this.itemReName});
      this.mmCompGroup.Name = "contextMenuStrip1";
      this.mmCompGroup.Size = new System.Drawing.Size(131, 192);
      this.mmCompGroup.Opening += new System.ComponentModel.CancelEventHandler(this.mmCompGroup_Opening);
      // 
      // itemAdd
      // 
      this.itemAdd.Name = "itemAdd";
      this.itemAdd.Size = new System.Drawing.Size(152, 22);
      this.itemAdd.Text = "添加构件组";
      this.itemAdd.Click += new System.EventHandler(this.新增构件组ToolStripMenuItem_Click);
      // 
      // itemModal
      // 
      this.itemModal.Name = "itemModal";
      this.itemModal.Size = new System.Drawing.Size(152, 22);
      this.itemModal.Text = "构件组模板";
      this.itemModal.Click += new System.EventHandler(this.itemModal_Click);
      // 
      // itemAddFolder
      // 
      this.itemAddFolder.Name = "itemAddFolder";
      this.itemAddFolder.Size = new System.Drawing.Size(152, 22);
      this.itemAddFolder.Text = "文件夹";
      this.itemAddFolder.Click += new System.EventHandler(this.文件夹ToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
      // 
      // itemCut
      // 
      this.itemCut.Name = "itemCut";
      this.itemCut.Size = new System.Drawing.Size(152, 22);
      this.itemCut.Text = "剪切";
      this.itemCut.Click += new System.EventHandler(this.剪切ToolStripMenuItem_Click);
      // 
      // itemCopy
      // 
      this.itemCopy.Name = "itemCopy";
      this.itemCopy.Size = new System.Drawing.Size(152, 22);
      this.itemCopy.Text = "复制";
      this.itemCopy.Click += new System.EventHandler(this.复制ToolStripMenuItem_Click);
      // 
      // itemPaste
      // 
      this.itemPaste.Name = "itemPaste";
      this.itemPaste.Size = new System.Drawing.Size(152, 22);
      this.itemPaste.Text = "粘贴";
      this.itemPaste.Click += new System.EventHandler(this.粘贴ToolStripMenuItem_Click);
      // 
      // itemDel
      // 
      this.itemDel.Name = "itemDel";
      this.itemDel.Size = new System.Drawing.Size(152, 22);
      this.itemDel.Text = "删除";
      this.itemDel.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new System.Drawing.Size(149, 6);
      // 
      // itemReName
      // 
      this.itemReName.Name = "itemReName";
      this.itemReName.Size = new System.Drawing.Size(152, 22);
      this.itemReName.Text = "重命名";
      this.itemReName.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
      // 
      // imList
      // 
      this.imList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imList.ImageStream")));
      this.imList.TransparentColor = System.Drawing.Color.Transparent;
      this.imList.Images.SetKeyName(0, "构件管理.ico");
      this.imList.Images.SetKeyName(1, "构件图标.ico");
      this.imList.Images.SetKeyName(2, "构件图标-1.ico");
      // 
      // bar1
      // 
      this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.cbxMajor,
            this.btn_AddFolder,
            this.btn_AddGroup,
            this.btn_Modal});
      this.bar1.Location = new System.Drawing.Point(0, 0);
      this.bar1.Name = "bar1";
      this.bar1.Size = new System.Drawing.Size(187, 26);
      this.bar1.Stretch = true;
      this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.bar1.TabIndex = 2;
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
      // btn_AddFolder
      // 
      this.btn_AddFolder.ImagePaddingHorizontal = 8;
      this.btn_AddFolder.Name = "btn_AddFolder";
      this.btn_AddFolder.Text = "文";
      this.btn_AddFolder.Tooltip = "文件夹";
      this.btn_AddFolder.Click += new System.EventHandler(this.文件夹ToolStripMenuItem_Click);
      // 
      // btn_AddGroup
      // 
      this.btn_AddGroup.ImagePaddingHorizontal = 8;
      this.btn_AddGroup.Name = "btn_AddGroup";
      this.btn_AddGroup.Text = "添组";
      this.btn_AddGroup.Tooltip = "添加构件组";
      this.btn_AddGroup.Click += new System.EventHandler(this.新增构件组ToolStripMenuItem_Click);
      // 
      // btn_Modal
      // 
      this.btn_Modal.ImagePaddingHorizontal = 8;
      this.btn_Modal.Name = "btn_Modal";
      this.btn_Modal.Text = "模板";
      this.btn_Modal.Tooltip = "构件组模板";
      this.btn_Modal.Click += new System.EventHandler(this.itemModal_Click);
      // 
      // CCompGroup
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tvCompGroup);
      this.Controls.Add(this.bar1);
      this.Name = "CCompGroup";
      this.Size = new System.Drawing.Size(187, 248);
      this.mmCompGroup.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion 

    #region -----控件-----
    private System.Windows.Forms.TreeView tvCompGroup;
    private DevComponents.DotNetBar.Bar bar1;

    private DevComponents.DotNetBar.ComboBoxItem cbxMajor;
    private DevComponents.Editors.ComboItem cItemShui;
    private DevComponents.Editors.ComboItem cItemDian;
    private DevComponents.Editors.ComboItem cItemNuan;
    #endregion

    #region -----右键菜单-----
    private System.Windows.Forms.ContextMenuStrip mmCompGroup;
    private System.Windows.Forms.ToolStripMenuItem itemAdd;
    private System.Windows.Forms.ToolStripMenuItem itemModal;
    private System.Windows.Forms.ToolStripMenuItem itemAddFolder;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem itemCut;
    private System.Windows.Forms.ToolStripMenuItem itemCopy;
    private System.Windows.Forms.ToolStripMenuItem itemPaste;
    private System.Windows.Forms.ToolStripMenuItem itemDel;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem itemReName;
    #endregion 

    private System.Windows.Forms.ImageList imList;
    private DevComponents.DotNetBar.ButtonItem btn_AddFolder;
    private DevComponents.DotNetBar.ButtonItem btn_AddGroup;
    private DevComponents.DotNetBar.ButtonItem btn_Modal;
  }
}
