/*
 * Shows the component groups of a GCLDataSet as a tree, filtered by the major picked in the combo
 * box, and lets the user add folders and groups, build a group from a template, rename, delete,
 * cut, copy and paste. Setting DataSet or Major rebuilds the tree through InitComponent and
 * CreateSystemTree. Each node's Tag holds its UCompGroupRow and its ImageIndex holds the row's
 * Type: 0 marks a folder, and groups made here get 1. That index decides which menu items
 * FuncControl enables and which branch delete and paste take. Cut and copy fill the list broad
 * (group row first, then its property rows), and OperateIsCut tells Paste whether to move that row
 * or duplicate it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PelteDor.Component;

using CGCLDataService;
using WelmeDex;

using MiviTro.Actions;
using System.ComponentModel;
using PelteDor;

namespace PelteDor.CompGroup
{
  public partial class CCompGroup : UserControl
  {
    #region -----事件-----
    //当前构件组改变事件
    public event CurrentComponentChanged OnCurrentComponentGroupChanged;

    //ToolStripMenuItem使用的事件
    public delegate void AddTemplateGroup(TreeNode curNode,List<string> compIDList);
    /// <summary>
    /// Raised by itemModal_Click with the node of the group just created and the component ID list
    /// returned by the template dialog.
    /// </summary>
    public event AddTemplateGroup OnAddTemplateGroup;

    //删除当前构件组下整体仅允许一个构件的事件
    public delegate void DelCurrentGroupComponent(TreeNode curNode, ref bool cancel);
    /// <summary>
    /// Raised before a group node (ImageIndex 1) is deleted; a handler can set cancel to true,
    /// which keeps both the node and its rows.
    /// </summary>
    public event DelCurrentGroupComponent OnDelCurrentGroupComponent;
    #endregion

    #region -----字段-----
    //操作为剪切还是复制
    private bool OperateIsCut = false;
    #endregion 

    //构件专业
    private enumMajor curMajor = enumMajor.enumMajor_water;
    /// <summary>
    /// The setter does nothing when the value is unchanged, so re-selecting the same major does not
    /// rebuild the tree.
    /// </summary>
    public enumMajor Major
    {
      get { return curMajor; }
      set
      {
        if (curMajor != value)
        {
          curMajor = value;

          // curMajor is assigned before SelectedItem changes. The combo's change handler then
          // calls this setter again, finds an equal value and returns, so the tree is not rebuilt
          // twice.
          switch (curMajor)
          {
            case enumMajor.enumMajor_water:
              cbxMajor.SelectedItem = cItemShui;
              break;
            case enumMajor.enumMajor_elec:
              cbxMajor.SelectedItem = cItemDian;
              break;
            case enumMajor.enumMajor_heat:
              cbxMajor.SelectedItem = cItemNuan;
              break;
          }
          // Rebuilds the tree for the new major; this also clears the clipboard list broad.
          InitComponent();
        }
      }
    }

    /// <summary>
    /// Source of the tree rows; every row created or deleted by this control goes into its
    /// UCompGroup and UCompGroupProperty tables.
    /// </summary>
    private GCLDataSet dataSet = null;
    //用于存放复制的数据集
    private List<DataRow> broad = new List<DataRow>(); 
    public GCLDataSet DataSet
    {
      get { return dataSet; }
      set
      {
        // A non-null set rebuilds the tree for the current major; null only clears the nodes.
        dataSet = value;
        if (dataSet != null)
          InitComponent();
        else
          tvCompGroup.Nodes.Clear();
      }
    }

    /// <summary>
    /// curMajor already defaults to water, so selecting the water item does not rebuild anything
    /// through Major; the tree is first filled when DataSet is assigned.
    /// </summary>
    public CCompGroup()
    {
      InitializeComponent();

      //默认是给排水
      cbxMajor.SelectedItem = cItemShui;
    }

    /// <summary>
    /// Returns the selected node only when it is a group; a selected folder (ImageIndex 0) or no
    /// selection gives null.
    /// </summary>
    public TreeNode CurCompGroupNode
    {
      get
      {
        TreeNode curNode = tvCompGroup.SelectedNode;
        if (curNode != null && curNode.ImageIndex != 0)
          return curNode;
        else
          return null;
      }
    }

    /// <summary>
    /// Rebuilds the tree, selects the first root (which raises AfterSelect) or disables the
    /// folder-level actions when the tree is empty, reports no current group, empties broad, then
    /// selects the first child of the first root. Example: a root folder holding two groups ends
    /// with the first group selected and reported to listeners.
    /// </summary>
    private void InitComponent()
    {
      this.Cursor = Cursors.WaitCursor;
              
      //显示构件组树
      CreateSystemTree(tvCompGroup);

      if (tvCompGroup.Nodes.Count != 0)
      {
        tvCompGroup.SelectedNode = tvCompGroup.Nodes[0];
      }
      else
      {
        FuncControl(0);
      }

      this.Cursor = Cursors.Default;

      //当前构件组改变
      if (OnCurrentComponentGroupChanged != null)
      {
        OnCurrentComponentGroupChanged(null);
      }

      // Any cut or copied rows are dropped here, so Paste stays disabled until the user cuts or
      // copies again.
      broad.Clear();
      //初始化完成后，默认选中构件组0
      if (tvCompGroup.Nodes.Count > 0)
      {
        if (tvCompGroup.Nodes[0].Nodes.Count > 0)
        {
          tvCompGroup.SelectedNode = tvCompGroup.Nodes[0].Nodes[0];
        }
      }
    }

    /// <summary>
    /// Clears the tree, then builds one node per UCompGroup row of the current major. Each node's
    /// key is the row ID, so children can find their parent by its PID. Rows with PID 0 become
    /// roots. Other rows get their parent from slNodes, or, failing that, from a search of the tree
    /// by key.
    /// </summary>
    private void CreateSystemTree(TreeView treeView)
    {
      treeView.Nodes.Clear();

      treeView.BeginUpdate();
      try
      {
        TreeNode PNode = null;

        // Maps the major to the number used in the Major column; for example, electrical gives the
        // filter "Major =2".
        string major = "";
        switch (curMajor)
        {
          case enumMajor.enumMajor_water:
            major = "1";
            break;
          case enumMajor.enumMajor_elec:
            major = "2";
            break;
          case enumMajor.enumMajor_heat:
            major = "3";
            break;
        }
        
        // The tree was already cleared above, so with no data set the control is left empty.
        if (dataSet == null)
          return;
        // Sorting by PID then ID keeps rows with the same parent next to each other, which lets
        // the lastPID check below reuse PNode for runs of siblings.
        DataRow[] rows = dataSet.UCompGroup.Select("Major =" + major, "PID,ID");

        int lastPID = 0;
        SortedList<int, TreeNode> slNodes = new SortedList<int, TreeNode>();
        foreach (DataRow row in rows)
        {
          GCLDataSet.UCompGroupRow compGroup = row as GCLDataSet.UCompGroupRow;

          TreeNode node = null;
          if (compGroup.PID == 0)
          {
            node = treeView.Nodes.Add(compGroup.ID.ToString(), compGroup.Name);
            slNodes.Add(compGroup.ID, node);

            node.Tag = compGroup;
            node.ImageIndex = compGroup.Type;
            node.SelectedImageIndex = compGroup.Type;
          }
          else
          {
            // The parent is looked up again only when this row's PID differs from the previous
            // row's; consecutive siblings share PNode.
            if (compGroup.PID != lastPID)
            {
              if (!slNodes.ContainsKey(compGroup.PID))
              {
                TreeNode[] pNodes = treeView.Nodes.Find(compGroup.PID.ToString(), true);
                if (pNodes.Length == 1)
                {
                  PNode = pNodes[0];
                }
                lastPID = compGroup.PID;
              }
              else
              {
                PNode = slNodes[compGroup.PID];
                // The node's Name is its row ID as a string (set as the key when the node was
                // added), so this gives back compGroup.PID.
                lastPID = int.Parse(PNode.Name);
              }
            }

            if (PNode != null)
            {
              node = PNode.Nodes.Add(compGroup.ID.ToString(), compGroup.Name);
              slNodes.Add(compGroup.ID, node);
            }
            else
            {
              node = treeView.Nodes.Add(compGroup.ID.ToString(), compGroup.Name);
              slNodes.Add(compGroup.ID, node);
            }

            node.Tag = compGroup;
            node.ImageIndex = compGroup.Type;
            node.SelectedImageIndex = compGroup.Type;
          }
        }
      }
      finally
      {
        treeView.EndUpdate();
      }
      // A single root is expanded so that its children are visible right away.
      if (treeView.Nodes.Count == 1)
        treeView.Nodes[0].Expand();
    }

    //新建构件组节点
    private TreeNode NewCompGroupToTree(TreeNode pNode)
    {
      // With a group selected (ImageIndex above 0), the new group is added next to it under the
      // same parent; with a folder selected, it goes inside that folder. With no selection, or
      // when the dialog is cancelled, nothing is added and null is returned.
      if (pNode != null)
      {        
        TreeNode temp = pNode;
        if (temp.ImageIndex > 0)
          temp = temp.Parent;
        
        GCLDataSet.UCompGroupRow compGroup = NewCompGroup(temp.Tag as GCLDataSet.UCompGroupRow);
        if (compGroup != null)
        {
          TreeNode node= temp.Nodes.Add(compGroup.Name);
          node.Tag = compGroup;
          node.ImageIndex = compGroup.Type;
          node.SelectedImageIndex = compGroup.Type;
          node.TreeView.SelectedNode = node;

          return node;
        }
        else
        {
          return null;
        }
      }
      else
      {
        return null;
      }
    }

    //新建构件组
    private GCLDataSet.UCompGroupRow NewCompGroup(GCLDataSet.UCompGroupRow pRow)
    {
      // The dialog opens above and to the left of the cursor. When that would put it left of
      // screen X 0, it is placed at the cursor's X instead; for example, cursor X 100 with width
      // 300 gives Left 100.
      frmNewName frmName = new frmNewName();
      frmName.Text = "新建构件组";
      frmName.Top = Cursor.Position.Y - frmName.Height;
      frmName.Left = Cursor.Position.X - frmName.Width>0 ?Cursor.Position.X - frmName.Width:Cursor.Position.X;

      if (frmName.ShowDialog() != DialogResult.OK)
      {
        frmName.Dispose();
        return null;
      }

      string strName = frmName.tbName.Text.Trim();
      frmName.Dispose();
      // The trimmed name goes to the overload below, which adds a Type 1 row to the table under
      // pRow.
      GCLDataSet.UCompGroupRow compGroup = NewCompGroup(pRow,strName);
      return compGroup;
    }

    //新建文件夹节点
    private TreeNode NewFolderToTree(TreeNode pNode)
    {
      // A folder is added inside the selected node whatever its kind; FuncControl keeps the folder
      // actions disabled while a group is selected. With no selection, a new root folder with PID
      // 0 is added.
      if (pNode != null)
      {
        GCLDataSet.UCompGroupRow compGroup = NewFolder(pNode.Tag as GCLDataSet.UCompGroupRow);
        if (compGroup != null)
        {
          TreeNode node = pNode.Nodes.Add(compGroup.Name);
          node.Tag = compGroup;
          node.ImageIndex = compGroup.Type;
          node.SelectedImageIndex = compGroup.Type;
          node.TreeView.SelectedNode = node;

          return node;
        }
        else
        {
          return null;
        }
      }
      else
      {
        GCLDataSet.UCompGroupRow compGroup = NewFolder(null);
        if (compGroup != null)
        {
          TreeNode node = tvCompGroup.Nodes.Add(compGroup.Name);
          node.Tag = compGroup;
          node.ImageIndex = compGroup.Type;
          node.SelectedImageIndex = compGroup.Type;
          tvCompGroup.SelectedNode = node;

          return node;
        }
        else
        {
          return null;
        }
      }
    }

    //新建文件夹
    private GCLDataSet.UCompGroupRow NewFolder(GCLDataSet.UCompGroupRow pRow)
    {
      frmNewName frmName = new frmNewName();
      frmName.Text = "新建构件组文件夹";
      frmName.Top = Cursor.Position.Y - frmName.Height;
      frmName.Left = Cursor.Position.X - frmName.Width > 0 ? Cursor.Position.X - frmName.Width : Cursor.Position.X;

      if (frmName.ShowDialog() != DialogResult.OK)
      {
        frmName.Dispose();
        return null;
      }

      string strName = frmName.tbName.Text.Trim();
      frmName.Dispose();
      // The row is added to the table first and its fields are set afterwards; Type 0 makes it a
      // folder and Major records the current major.
      GCLDataSet.UCompGroupRow compGroup = dataSet.UCompGroup.NewUCompGroupRow();
      dataSet.UCompGroup.Rows.Add(compGroup);

      compGroup.PID = pRow == null ? 0 : pRow.ID;
      compGroup.Name = strName;
      compGroup.Type = 0;
      compGroup.Major = (int)curMajor;
      
      return compGroup;
    }

    //构件组删除
    //删除此构件组下的所有构件
    private bool DelCompGroup(GCLDataSet.UCompGroupRow compGroup)
    {
      // Deletes the group's property rows first and then the group row itself, and reports success
      // for any non-null row.
      if (compGroup == null)
        return false;

      GCLDataSet.UCompGroupPropertyRow[] drCompGroupProperty = compGroup.GetUCompGroupPropertyRows();
      foreach (GCLDataSet.UCompGroupPropertyRow crow in drCompGroupProperty)
      {
        crow.Delete();
      }

      compGroup.Delete();
      return true;     
    }

    private void DelCompGroupFromTree(TreeNode cNode)
    {
      if (cNode == null)
        return;

      // A node with children is refused with a message. An empty folder is deleted after the user
      // confirms. A group is deleted without asking, unless an OnDelCurrentGroupComponent handler
      // sets cancel.
      if (cNode.Nodes.Count != 0)
      {
        MessageBox.Show("请先删除子结点！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
      else if (cNode.Nodes.Count == 0 && cNode.ImageIndex == 0)
      {
        GCLDataSet.UCompGroupRow compGroups = cNode.Tag as GCLDataSet.UCompGroupRow;
        if (compGroups == null) return;

        if (MessageBox.Show("确定要删除[" + compGroups.Name+ "]吗？", "删除确认", MessageBoxButtons.OKCancel,
                 MessageBoxIcon.Question)
                    == DialogResult.OK)
        {
          if (DelCompGroup(cNode.Tag as GCLDataSet.UCompGroupRow))
          {            
            cNode.Remove();
          }
        }
      }
      else if (cNode.Tag != null && cNode.ImageIndex == 1)//删除构件组前
      {
        bool cancel = false;
        //删除当前构件组下整体无构件事件
        //当整体无构件，需要构件整体设置无高度默认构件
        if (OnDelCurrentGroupComponent != null)
        {
          OnDelCurrentGroupComponent(cNode,ref cancel);
        }
        if (!cancel)
        {
          if (DelCompGroup(cNode.Tag as GCLDataSet.UCompGroupRow))
          {
            cNode.Remove();
          }
        }
      }
    }

    private void ReName(TreeNode cNode)
    {
      if (cNode == null) return;
      
      // The dialog starts out holding the current name. After OK, the trimmed text replaces both
      // the node text and the Name of the row in Tag.
      frmNewName frmName = new frmNewName();
      frmName.Text = "重命名";
      frmName.tbName.Text = cNode.Text;
      frmName.Top = Cursor.Position.Y - frmName.Height;
      frmName.Left = Cursor.Position.X - frmName.Width > 0 ? Cursor.Position.X - frmName.Width : Cursor.Position.X;

      if (frmName.ShowDialog() != DialogResult.OK)
      {
        frmName.Dispose();
        return;
      }
      string strName = frmName.tbName.Text.Trim();
      frmName.Dispose();
      cNode.Text = strName;
      (cNode.Tag as GCLDataSet.UCompGroupRow).Name = strName;
    }

    private void 新增构件组ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      NewCompGroupToTree(tvCompGroup.SelectedNode);
    }

    private void 文件夹ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      NewFolderToTree(tvCompGroup.SelectedNode);
    }

    private void 重命名ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ReName(tvCompGroup.SelectedNode);
    }

    /// <summary>
    /// Turns the combo choice into Major; the setter ignores a major that did not change.
    /// </summary>
    private void cbxMajor_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (cbxMajor.SelectedItem == cItemDian)
      {
        Major = enumMajor.enumMajor_elec;
      }
      else if (cbxMajor.SelectedItem == cItemShui)
      {
        Major = enumMajor.enumMajor_water;
      }
      else if (cbxMajor.SelectedItem == cItemNuan)
      {
        Major = enumMajor.enumMajor_heat;
      }
    }    

    private void tvCompGroup_AfterSelect(object sender, TreeViewEventArgs e)
    {
      // Enables menu items and buttons for the selected node's kind, then reports the node to
      // listeners when it is a group, or null when it is a folder.
      FuncControl(e.Node.ImageIndex);

      //当前构件组改变
      if (OnCurrentComponentGroupChanged != null)
      {
        if (e.Node.ImageIndex != 0)
        {
          OnCurrentComponentGroupChanged(e.Node);
        }
        else
        {
          OnCurrentComponentGroupChanged(null);
        }
      }
    }

    //手工添加主构件组中构件
    public void AfterAddNewMainComp(TreeNode node)
    {
      // Runs the selection handling again for the given node, so menus and
      // OnCurrentComponentGroupChanged listeners pick up a newly added main component.
      if(node != null)
        tvCompGroup_AfterSelect(null, new TreeViewEventArgs(node));
    }

    //编辑功能启用
    private void FuncControl(int idx)
    {
      // idx 0 covers folders and an empty tree. For those, folder, group and template creation are
      // on and cut and copy are off, and delete is on only for a folder that is not a root and has
      // no children. For groups, folder creation is off and cut, copy and delete are on. Paste is
      // on whenever broad holds rows.
      if (idx == 0)
      {
        //构件组添加
        itemAdd.Enabled = true;
        itemModal.Enabled = true;
        itemAddFolder.Enabled = true;   
        
        itemCut.Enabled = false;
        itemCopy.Enabled = false;
        itemPaste.Enabled = broad.Count == 0 ? false : true;
        itemReName.Enabled = true;

        TreeNode curNode = tvCompGroup.SelectedNode;
        if (curNode == null)
          itemDel.Enabled = false;
        else if (curNode.Parent == null)
          itemDel.Enabled = false;
        else if (curNode.Nodes.Count == 0)
          itemDel.Enabled = true;
        else
          itemDel.Enabled = false;
      }
      else
      {
        //构件组添加
        itemAdd.Enabled = true;
        itemModal.Enabled = true;
        itemAddFolder.Enabled = false;  
        
        itemCut.Enabled = true;
        itemCopy.Enabled = true;
        itemPaste.Enabled = broad.Count == 0 ? false : true;
        itemDel.Enabled = true;
        itemReName.Enabled = true;
      }
      // The toolbar buttons follow the state of their matching context-menu items.
      btn_AddFolder.Enabled = itemAddFolder.Enabled;
      btn_AddGroup.Enabled = itemAdd.Enabled;
      btn_Modal.Enabled = itemModal.Enabled;
    }

    private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      DelCompGroupFromTree(tvCompGroup.SelectedNode);
    }

    /// <summary>
    /// For a group, broad gets a copy of its row without the ID followed by a copy of each property
    /// row. These copies are not added to any table; CopyToPaste uses them as templates. For a
    /// folder, broad is only cleared.
    /// </summary>
    private void Copy(TreeNode cNode)
    {
      if (cNode == null)
        return;

      broad.Clear();

      if (cNode.ImageIndex > 0)
      {
        GCLDataSet.UCompGroupRow row = cNode.Tag as GCLDataSet.UCompGroupRow;

        GCLDataSet.UCompGroupRow newRow = dataSet.UCompGroup.NewUCompGroupRow();
        foreach (DataColumn column in row.Table.Columns)
        {
          //构件的ID不拷贝
          if (column.ColumnName != "ID")
          {
            newRow[column.ColumnName] = row[column.ColumnName];
          }
        }          
        broad.Add(newRow);

        GCLDataSet.UCompGroupPropertyRow[] cRows = row.GetUCompGroupPropertyRows();
        foreach (GCLDataSet.UCompGroupPropertyRow crow in cRows)
        {
          GCLDataSet.UCompGroupPropertyRow ncRow = dataSet.UCompGroupProperty.NewUCompGroupPropertyRow();

          ncRow.GroupID = newRow.ID;
          ncRow.CompID = crow.CompID;
          ncRow.AMount = crow.AMount;
          ncRow.Height = crow.Height;
          ncRow.EndHeight = crow.EndHeight;
          ncRow.YLLength = crow.YLLength;
          ncRow.AddStyle = crow.AddStyle;
          ncRow.RepeatC = crow.RepeatC;
          ncRow.Selected = crow.Selected;
          ncRow.ordID = crow.ordID;
          broad.Add(ncRow);
        }
      }

      OperateIsCut = false;
    }

    /// <summary>
    /// Puts the existing group row in broad and removes only its tree node. The row stays in the
    /// table with its old PID until a paste gives it a new parent.
    /// </summary>
    private void Cut(TreeNode cNode)
    {
      if (cNode == null)
        return;

      broad.Clear();

      if (cNode.ImageIndex > 0)
      {
        GCLDataSet.UCompGroupRow crow = cNode.Tag as GCLDataSet.UCompGroupRow;

        if (crow == null) return;
        broad.Add(crow);

        cNode.Remove();
      }

      OperateIsCut = true;
    }

    private void Paste(TreeNode cNode)
    {
      // OperateIsCut is set by the most recent Cut or Copy, and decides whether pasting moves the
      // row or duplicates it.
      if (OperateIsCut)
        CutToPaste(cNode);
      else
        CopyToPaste(cNode);
    }

    /// <summary>
    /// Re-parents the cut row by changing its PID: pasting on a folder puts it inside that folder,
    /// and pasting on a group puts it next to that group. Example: a group cut from folder ID 3 and
    /// pasted on folder ID 7 gets PID 7. Clearing broad at the end means a cut can be pasted only
    /// once.
    /// </summary>
    private void CutToPaste(TreeNode cNode)
    {
      if (broad.Count == 0) return;

      GCLDataSet.UCompGroupRow copyRow = broad[0] as GCLDataSet.UCompGroupRow;

      if (copyRow == null) return;

      TreeNode tempNode;
      if (cNode.ImageIndex == 0)
      {        
        copyRow.PID = (cNode.Tag as GCLDataSet.UCompGroupRow).ID;
        tempNode = cNode.Nodes.Add(copyRow.Name);
        tempNode.ImageIndex = 1;
        tempNode.SelectedImageIndex = 1;
        tempNode.Tag = copyRow;
      }
      else
      {
        copyRow.PID = (cNode.Parent.Tag as GCLDataSet.UCompGroupRow).ID;
        tempNode = cNode.Parent.Nodes.Add(copyRow.Name);
        tempNode.ImageIndex = 1;
        tempNode.SelectedImageIndex = 1;
        tempNode.Tag = copyRow;
      }

      tvCompGroup.SelectedNode = tempNode;

      broad.Clear();
    }

    /// <summary>
    /// Adds a new group row to the table and then new property rows built from broad[1..], each
    /// pointing to the added row's ID. broad is not cleared, so every paste after one copy makes
    /// another independent duplicate.
    /// </summary>
    private void CopyToPaste(TreeNode cNode)
    {
      if (broad.Count == 0) return;

      GCLDataSet.UCompGroupRow copyRow = broad[0] as GCLDataSet.UCompGroupRow;

      GCLDataSet.UCompGroupRow newRow = dataSet.UCompGroup.NewUCompGroupRow();
      foreach (DataColumn column in copyRow.Table.Columns)
      {
        //ID不赋值
        if (column.ColumnName != "ID")
        {
          newRow[column.ColumnName] = copyRow[column.ColumnName];
        }
      }
      dataSet.UCompGroup.Rows.Add(newRow);

      for( int i=1; i<broad.Count; i++)
      {
        GCLDataSet.UCompGroupPropertyRow compProper = broad[i] as GCLDataSet.UCompGroupPropertyRow;

        GCLDataSet.UCompGroupPropertyRow ncRow = dataSet.UCompGroupProperty.NewUCompGroupPropertyRow();
        ncRow.GroupID = newRow.ID;
        ncRow.CompID = compProper.CompID;
        ncRow.AMount = compProper.AMount;
        ncRow.Height = compProper.Height;
        ncRow.EndHeight = compProper.EndHeight;
        ncRow.YLLength = compProper.YLLength;
        ncRow.AddStyle = compProper.AddStyle;
        ncRow.RepeatC = compProper.RepeatC;
        ncRow.Selected = compProper.Selected;
        ncRow.ordID = compProper.ordID;

        dataSet.UCompGroupProperty.Rows.Add(ncRow);
      }

      TreeNode tempNode;
      // Same placement rule as CutToPaste: inside a target folder, or next to a target group.
      if (cNode.ImageIndex == 0)
      {
        newRow.PID = (cNode.Tag as GCLDataSet.UCompGroupRow).ID;
        tempNode = cNode.Nodes.Add(newRow.Name);
        tempNode.ImageIndex = 1;
        tempNode.SelectedImageIndex = 1;
        tempNode.Tag = newRow;
      }
      else
      {
        newRow.PID = (cNode.Parent.Tag as GCLDataSet.UCompGroupRow).ID;
        tempNode = cNode.Parent.Nodes.Add(newRow.Name);
        tempNode.ImageIndex = 1;
        tempNode.SelectedImageIndex = 1;
        tempNode.Tag = newRow;
      }

      tvCompGroup.SelectedNode = tempNode;      
    }

    private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Copy(tvCompGroup.SelectedNode);
    }

    private void 剪切ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Cut(tvCompGroup.SelectedNode);
    }

    private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Paste(tvCompGroup.SelectedNode);
    }

    /// <summary>
    /// The menu is usable on an empty tree; otherwise it is usable only while a node is selected.
    /// </summary>
    private void mmCompGroup_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (tvCompGroup.Nodes.Count == 0)
        mmCompGroup.Enabled = true;
      else
        mmCompGroup.Enabled = (tvCompGroup.SelectedNode == null ? false : true);
    }

    private void itemModal_Click(object sender, EventArgs e)
    {
      // The dialog gets the combo's index as ZYType and the shared data set. On OK, a Type 1 group
      // with the template's name is created, listeners receive its node and component IDs, and
      // selection handling runs again for it.
      TreeNode curNode = tvCompGroup.SelectedNode;
      if (curNode == null) return;

      FrmGroupTemplate frm = new FrmGroupTemplate();
      frm.ZYType = cbxMajor.SelectedIndex;
      frm.DataSet = dataSet;
      if (frm.ShowDialog() == DialogResult.OK)
      {
        string groupName = frm.NewGroupName;//得到新的构件组名称
        List<string> compIDList = frm.CompIDList;//得到构件集合

        TreeNode newNode = NewCompGroupToTree(tvCompGroup.SelectedNode,groupName);

        //构件组调用模板
        OnAddTemplateGroup(newNode,compIDList);

        tvCompGroup_AfterSelect(null, new TreeViewEventArgs(newNode));
      }
    }

    //根据模板生成构件组
    private TreeNode NewCompGroupToTree(TreeNode pNode,string Name)
    {
      // Uses the same placement rule as the dialog-based overload, but with the name supplied by
      // the caller and no prompt.
      if (pNode != null)
      {
        TreeNode temp = pNode;
        if (temp.ImageIndex > 0)
          temp = temp.Parent;

        GCLDataSet.UCompGroupRow compGroup = NewCompGroup(temp.Tag as GCLDataSet.UCompGroupRow,Name);
        if (compGroup != null)
        {
          TreeNode node = temp.Nodes.Add(compGroup.Name);
          node.Tag = compGroup;
          node.ImageIndex = compGroup.Type;
          node.SelectedImageIndex = compGroup.Type;
          node.TreeView.SelectedNode = node;

          return node;
        }
        else
        {
          return null;
        }
      }
      else
      {
        return null;
      }
    }

    //根据模板生成构件组
    private GCLDataSet.UCompGroupRow NewCompGroup(GCLDataSet.UCompGroupRow pRow,string Name)
    {      
      // Adds a Type 1 group row under pRow, using pRow's ID as the PID and tagging it with the
      // current major.
      GCLDataSet.UCompGroupRow compGroup = dataSet.UCompGroup.NewUCompGroupRow();
      dataSet.UCompGroup.Rows.Add(compGroup);

      compGroup.PID = pRow.ID;
      compGroup.Name = Name;
      compGroup.Type = 1;
      compGroup.Major = (int)curMajor;

      return compGroup;
    }


  }
}
