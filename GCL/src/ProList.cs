/*
 * Shows a folder tree on the left and the project folders of the selected tree folder on the
 * right. Disk paths are built from ProjectManage.ExePath plus a node's FullPath. Each tree
 * selection sets ProjectManage.ProjectWorkPath, and ShowProList rereads that folder, so most
 * disk-changing handlers call ShowProList afterwards. A folder counts as a project when it holds
 * ProjectData.xml, and any other folder becomes a tree node. Opening or creating a project only
 * writes ProjectName and ProjectNameWithPath into ProjectManage and closes the dialog with OK.
 * Copy, rename, delete, import and export work directly on folders through System.IO and
 * ProjectManage's zip helpers.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CGCLDataService;
using WelmeDex;
using CProjectManage;
using DevComponents.DotNetBar;

namespace GCL
{
    /// <summary>
    /// 工程列表界面
    /// </summary>
    public class ProList : WelmeDex.FormBase
    {
        /// <summary>
        /// Signature for listeners of ProjectInfoLoadedEvent, which receive the data set after the
        /// CurrentProject setter has read ProjectData.xml into it.
        /// </summary>
        public delegate void ProjectInfoLoaded(GCLDataSet ProjectInfo);

        /// <summary>
        /// Backing store for CurrentProject. It stays null until a caller assigns it.
        /// </summary>
        private GCLDataSet v_CurrentProject = null;
        /// <summary>
        /// Handler list behind ProjectInfoLoadedEvent. It is null while no handler is attached, and
        /// the CurrentProject setter checks for that before touching any XML.
        /// </summary>
        private ProjectInfoLoaded projectInfoLoaded = null;


        /// <summary>
        /// Holds every subfolder path of the work path from the last ShowProList call, projects or
        /// not. ShowProList is the only writer.
        /// </summary>
        private string[] plist;
        /// <summary>
        /// The only public control field, so code outside the form can reach the close button.
        /// </summary>
        public ButtonX bt_Close;
        /// <summary>
        /// Left pane. Node texts must match folder names, because every folder path here is ExePath
        /// joined with a node's FullPath.
        /// </summary>
        private TreeView dirTree;
        private ButtonX bt_Export;
        private ButtonX bt_Import;
        private ButtonX bt_Delete;
        private ButtonX bt_Rename;
        private ButtonX bt_New;
        private ButtonX bt_Open;
        /// <summary>
        /// Right pane. Item text is the bare project folder name, which the open, rename, delete,
        /// copy and export handlers join to ProjectWorkPath.
        /// </summary>
        private ListView ProView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        /// <summary>
        /// Small images. Index 0 is used for project items and index 1 for folder nodes.
        /// </summary>
        private ImageList imSmall;
        private ContextMenuStrip mTree;
        private ToolStripMenuItem AddSame;
        private ToolStripMenuItem AddSub;
        private ToolStripMenuItem Rename;
        private ToolStripMenuItem Del;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem Expand;
        private ToolStripMenuItem Clasp;
        /// <summary>
        /// Large images, used by ProView in LargeIcon view. Project items take index 0 here too.
        /// </summary>
        private ImageList imBig;
        private ContextMenuStrip mPro;
        private ToolStripMenuItem tsbOpen;
        private ToolStripMenuItem tsbNew;
        private ToolStripMenuItem tsbRename;
        private ToolStripMenuItem tsbDel;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsbCopy;
        private ToolStripMenuItem tsbImp;
        private ToolStripMenuItem tsbExp;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem tsbView;
        private ToolStripMenuItem tsbIco;
        private ToolStripMenuItem tsbList;
        private ToolStripMenuItem tsbDetail;
        private SplitContainer splitContainer1;
        private ButtonX bt_Copy;
        private PictureBox pictureBox1;
        private Panel panel1;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters here. InitializeComponent must create the controls before LoadGround fills
        /// pictureBox1 and CreateTree fills dirTree, and the root node must exist before it can be
        /// selected.
        /// </summary>
        public ProList()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            LoadGround();
            // 初始化树
            CreateTree(dirTree);
            // Nodes[0] is always the root "工程目录" created by CreateTree. Selecting it raises
            // AfterSelect, which sets ProjectWorkPath and fills the list before the form is shown.
            dirTree.SelectedNode = dirTree.Nodes[0];
            // The whole tree is already loaded by AddDirTree, so ExpandAll shows every level at
            // once.
            dirTree.ExpandAll();
            ShowInTaskbar = true;

            // Rebuilds the list from ProjectWorkPath, which the root selection has just set.
            ShowProList();
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string CaptionText
        {
            // The property is write-only. For example, a value of "X" gives the title "X-工程管理".
            set
            {
                this.Text = value + "-工程管理";
            }
        }

        /// <summary>
        /// 取得子目录
        /// </summary>
        /// <param name="DirPath">Dir path.</param>
        private string[] GetDirList(string DirPath)
        {
            // Missing folders are created, so the result is an empty array rather than an
            // exception.
            if (!Directory.Exists(DirPath))
                Directory.CreateDirectory(DirPath);
            // Returns only the immediate subfolders, as full paths. Files are ignored.
            return Directory.GetDirectories(DirPath);
        }

        /// <summary>
        /// 取得子目录下的工程列表
        /// </summary>
        private string[] GetProjectList(string userPath)
        {
            // Creating a missing work path yields an empty project list instead of an exception.
            if (!Directory.Exists(userPath))
                Directory.CreateDirectory(userPath);
            // Returns every immediate subfolder. ShowProList then keeps only those that pass
            // IsProject.
            return Directory.GetDirectories(userPath);
        }


        /// <summary>
        /// Works on the last path segment only. For "D:\W\A.B", true gives "A.B" and false gives
        /// "A", so callers passing true keep dotted folder names whole.
        /// </summary>
        private string GetFileName(string FileName, bool ShowFullPath)
        {
            if (ShowFullPath)
            {
                // When ShowFullPath is true, the extension is kept. Otherwise it is stripped.
                return Path.GetFileName(FileName);
            }
            else
            {
                return Path.GetFileNameWithoutExtension(FileName);
            }
        }


        /// <summary>
        /// copy a folder contain all file and folder....
        /// </summary>
        /// <param name="sourceDirectory">the src</param>
        /// <param name="targetDirectory">the dest</param>
        private void directoryCopy(string sourceDirectory, string targetDirectory)
        {
            // A missing source copies nothing and raises no error.
            if (!Directory.Exists(sourceDirectory))
            {
                return;
            }

            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }

            // 【源目录】实例化
            DirectoryInfo sourceDir = new DirectoryInfo(sourceDirectory);

            // Only files directly in this folder are copied here. The subfolders are handled by
            // the recursion below.
            FileInfo[] fileInfoArray = sourceDir.GetFiles();

            // 文件复制
            foreach (FileInfo fileInfo in fileInfoArray)
            {
                // Existing files in the target are overwritten.
                File.Copy(sourceDirectory + @"\" + fileInfo.Name, targetDirectory + @"\" + fileInfo.Name, true);
            }

            // 【源目录】子文件夹数组
            DirectoryInfo[] dirSubInfoArray = sourceDir.GetDirectories();

            // 文件夹复制
            foreach (DirectoryInfo dirSubInfo in dirSubInfoArray)
            {
                string SubSourcePath = dirSubInfo.FullName;
                // Each subfolder keeps its name under the target. For example, with source C:\W\A
                // and target C:\W\B, the folder C:\W\A\sub maps to C:\W\B\sub.
                string SubTargetPath = targetDirectory + @"\" + dirSubInfo.Name;

                // The recursive call's own existence check then finds this folder already present
                // and skips creating it.
                Directory.CreateDirectory(SubTargetPath);

                // Copies depth-first, so each subfolder is copied completely before the next one
                // starts.
                directoryCopy(SubSourcePath, SubTargetPath);
            }

        }

        /// <summary>
        /// copy a project to new project...
        /// </summary>
        /// <param name="SourceName"></param>
        /// <param name="DestName"></param>
        /// <returns></returns>
        private bool CopyProject(string SourceName, string DestName)
        {
            // Refuses an existing target so that a rename never merges into another project.
            if (Directory.Exists(DestName))
            {
                MessageBox.Show("【" + DestName + "】已经存在,请更换工程名称！",
                    "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // The source is left in place. Moving is done by the caller deleting the source when
            // this returns true.
            directoryCopy(SourceName, DestName);
            return true;
        }


        /// <summary>
        /// COPY PROJECT......
        /// </summary>
        /// <param name="ProName"></param>
        public void CopyProject(string ProName)
        {
            // Starts from the bare name. The loop below always adds at least one prefix.
            string DesName = ProName;

            // Exceptions from the name search or the copy are caught and discarded. The caller
            // gets no message, and only the refreshed list shows what was written.
            try
            {
                do
                {
                    // Prefixes "复件" until no folder of that name exists under the work path. For
                    // example, "A" becomes "复件A", or "复件复件A" if "复件A" is already taken. The first
                    // candidate is never the source name itself.
                    DesName = "复件" + DesName;
                }
                while (Directory.Exists(ProjectManage.ProjectWorkPath + "\\" + DesName));

                // Source and target both resolve under the current work path, so the copy sits
                // beside the original.
                directoryCopy(ProjectManage.ProjectWorkPath + "\\" + ProName, ProjectManage.ProjectWorkPath + "\\" + DesName);
            }
            catch { }
        }

        /// <summary>
        /// 修改工程名称
        /// </summary>
        /// <param name="OldProName">工程名称</param>
        private void ReNameProject(string OldProName)
        {
            // The dialog's tbValue text box carries the old name in and the new name out.
            AnyEdit ae = new AnyEdit();
            ae.Text = "修改工程名称";
            // OldProName is a full path here. GetFileName with true reduces it to the folder name,
            // dots included.
            ae.tbValue.Text = GetFileName(OldProName, true);

            if (ae.ShowDialog() == DialogResult.OK)
            {
                // A rename is a full copy followed by deleting the old folder. The old folder is
                // deleted only when CopyProject returns true, which happens only when the target
                // name did not already exist.
                if (CopyProject(OldProName, ProjectManage.ProjectWorkPath + "\\" + ae.tbValue.Text.Trim()))
                    Directory.Delete(OldProName, true);
            }
            // Disposed after the dialog returns, whether or not it was confirmed.
            ae.Dispose();
        }

        /// <summary>
        /// Deletes the given folder and all its contents after confirmation. It returns true when
        /// deleted and false when cancelled.
        /// </summary>
        private bool DeleteProject(string ProjectName)
        {
            // The prompt text comes from ProView.FocusedItem, so callers must have an item
            // focused.
            if (MessageBox.Show("是否删除工程【" + ProView.FocusedItem.Text + "】吗？", "系统信息", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The delete is recursive, and any exception it throws propagates to the caller.
                Directory.Delete(ProjectName, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 导入工程文件
        /// </summary>
        private void ImportProject()
        {
            // Only .XDS files can be picked, and the filter lists both letter cases.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "工程文件|*.XDS;*.xds";
            DialogResult dr = ofd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // ProjectManage.UnZipProject unpacks the file. When it returns false, nothing is
                // shown here.
                if (ProjectManage.UnZipProject(ofd.FileName))
                {
                    MessageBox.Show("导入成功！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            ofd.Dispose();
        }

        /// <summary>
        /// 判断是否的真的是工程
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        private bool IsProject(string dirPath)
        {
            // A folder is a project exactly when ProjectData.xml sits directly inside it. For
            // example, D:\W\A qualifies when D:\W\A\ProjectData.xml exists.
            if (File.Exists(dirPath + "\\ProjectData.xml"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除目录..........
        /// </summary>
        /// <param name="node"></param>
        private void DeleteDir(TreeNode node)
        {
            // The open-project check uses the selected node, which Del_Click passes as node.
            string ProPath = ProjectManage.ExePath + "\\" + dirTree.SelectedNode.FullPath;
            if (IsOpeningProject(ProPath))
                MessageBox.Show("当前打开工程包含在此目录中，不允许删除！", "提示：");
            else
            {
                // Any answer but OK leaves both the disk and the tree untouched.
                if (MessageBox.Show("此操作将删除目录【" + node.Text + "】以及该目录下的所有工程文件,是否继续？", "系统信息",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // The folder is removed from disk before the node. If the delete throws, the tree
                // is left unchanged.
                Directory.Delete(ProjectManage.ExePath + "\\" + node.FullPath, true);
                node.Remove();
            }
        }

        /// <summary>
        /// Build the tree.............
        /// </summary>
        private void CreateTree(TreeView treeView)
        {
            // BeginUpdate suspends repainting while the nodes are rebuilt. The finally block makes
            // sure EndUpdate runs even if reading a folder throws.
            treeView.BeginUpdate();
            try
            {
                // Clearing first lets CreateTree rebuild from scratch without duplicating nodes.
                treeView.Nodes.Clear();

                // The root text is also the first folder name under ExePath, so its folder is
                // ExePath\工程目录, which GetDirList creates when missing.
                TreeNode node = treeView.Nodes.Add("工程目录");
                AddDirTree(node);
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// 添加树子目录.............
        /// </summary>
        /// <param name="Node"></param>
        private void AddDirTree(TreeNode Node)
        {
            // The node's FullPath gives the folder below ExePath. For example, root\A reads
            // ExePath\工程目录\A.
            string[] SubDir = GetDirList(ProjectManage.ExePath + "\\" + Node.FullPath);
            TreeNode tn;
            foreach (string dirPath in SubDir)
            {
                // A folder holding ProjectData.xml is a project. It is listed in the right pane,
                // never shown as a tree node, and its contents are not walked.
                if (!IsProject(dirPath))
                {
                    // Node text is the folder name only, which keeps FullPath in step with the
                    // path on disk.
                    tn = Node.Nodes.Add(Path.GetFileName(dirPath));
                    // Index 1 is set for both the normal and the selected state, so selecting a
                    // node does not change its image.
                    tn.ImageIndex = 1;
                    tn.SelectedImageIndex = 1;
                    // Recurses into every non-project subfolder, building the whole tree at once.
                    if ((File.GetAttributes(ProjectManage.ExePath + "\\" + tn.FullPath) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        AddDirTree(tn);
                    }
                }
            }
        }

        /// <summary>
        /// 显示工程列表
        /// </summary>
        private void ShowProList()
        {
            // Clearing first means switching folders never mixes entries from two work paths.
            ProView.Items.Clear();
            // The returned paths are also cached in plist.
            plist = GetProjectList(ProjectManage.ProjectWorkPath);
            ListViewItem item;
            foreach (string dirPath in plist)
            {
                if (IsProject(dirPath))
                {
                    // Item text is the folder name with any extension kept, which is exactly what
                    // the other handlers join back to ProjectWorkPath.
                    item = ProView.Items.Add(GetFileName(dirPath, true));
                    // Index 0 selects the image in both imSmall and imBig, so the icon is
                    // consistent across view modes.
                    item.ImageIndex = 0;
                    // The shown time is the project folder's creation time, not that of any file
                    // inside it.
                    item.SubItems.Add(File.GetCreationTime(dirPath).ToString());
                }
            }
            // The first project is selected so that Open and Enter act on it without a click.
            if (ProView.Items.Count > 0)
            {
                ProView.Focus();
                ProView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// 新建工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_New_Click(object sender, EventArgs e)
        {
            // The list is hidden while the wizard runs. On OK this dialog closes with OK, so the
            // caller can open the new project set in ProjectManage. Otherwise the list is shown
            // again.
            this.Hide();
            // NewProject writes ProjectManage's name and path only when the wizard returns OK.
            if (NewProject() == DialogResult.OK)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                this.Show();
            }
            ShowProList();
        }

        /// <summary>
        /// 弹出新建工程向导界面
        /// </summary>
        /// <returns>向导对话框对话结果</returns>
        private DialogResult NewProject()
        {
            // The wizard supplies the new project's name through pw.ProjectName.
            frmProjectWizard pw = new frmProjectWizard();
            DialogResult dr = pw.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // The path is built from the work path current at the time, so the new project
                // belongs to the selected tree folder.
                ProjectManage.ProjectNameWithPath = ProjectManage.ProjectWorkPath + "\\" + pw.ProjectName;
                ProjectManage.ProjectName = pw.ProjectName;
            }
            // Disposed after ProjectName has been read, whatever the dialog result.
            pw.Dispose();
            return dr;

        }




        /// <summary>
        /// The setter stores the value first, so the getter used inside it already returns the new
        /// data set.
        /// </summary>
        public GCLDataSet CurrentProject
        {
            set
            {
                this.v_CurrentProject = value;
                // A null value, or a value set with no handlers attached, is only stored and never
                // touches the disk.
                if (value != null && this.projectInfoLoaded != null)
                {
                    // The XML is read only when a listener is attached. It comes from ProjectNameWithPath
                    // plus "\ProjectData.xml", and listeners get the filled data set.
                    CurrentProject.ReadXml(ProjectManage.ProjectNameWithPath + "\\ProjectData.xml");
                    // Handlers run synchronously on the setter's thread, in the order they
                    // subscribed.
                    projectInfoLoaded(value);
                }
            }
            get
            {
                return this.v_CurrentProject;
            }
        }



        /// <summary>
        /// Custom accessors route subscriptions into projectInfoLoaded, the field that the
        /// CurrentProject setter invokes.
        /// </summary>
        public event ProjectInfoLoaded ProjectInfoLoadedEvent
        {
            // Synchronized accessors lock the form instance while the handler list changes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.projectInfoLoaded += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.projectInfoLoaded -= value;
            }
        }


        /// <summary>
        /// 打开工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_Open_Click(object sender, EventArgs e)
        {

            // The project is taken from FocusedItem. This handler is also wired to ProView
            // double-click and to the context menu's open item.
            if (ProView.FocusedItem == null)
                MessageBox.Show("请选择需要打开的工程名称，再进行此项操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                // Opening only records the name and path in ProjectManage and closes with OK.
                // Loading is left to the caller.
                ProjectManage.ProjectNameWithPath = ProjectManage.ProjectWorkPath + "\\" + ProView.FocusedItem.Text;
                ProjectManage.ProjectName = ProView.FocusedItem.Text;
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 重命名工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_Rename_Click(object sender, EventArgs e)
        {
            // Also runs from the context menu's rename item. The project currently recorded in
            // ProjectNameWithPath is refused below.
            if (ProView.FocusedItem == null)
                MessageBox.Show("请选择需要重命名的工程名称，再进行此项操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else if (ProView.FocusedItem.Text == Path.GetFileName(ProjectManage.ProjectNameWithPath))
                MessageBox.Show("不允许对当前工程进行操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                // Passes the full path of the selected project, and ReNameProject builds the new
                // path under the same work path.
                ReNameProject(ProjectManage.ProjectWorkPath + "\\" + ProView.FocusedItem.Text);
                // The refreshed list shows the new name, or the old one if the dialog was
                // cancelled or the name was taken.
                ShowProList();
            }
        }

        /// <summary>
        /// 删除工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_Delete_Click(object sender, EventArgs e)
        {
            // Also reached from the context menu and from the Delete key through ProView_KeyDown.
            if (ProView.FocusedItem == null)
                MessageBox.Show("请选择需要删除的工程名称，再进行此项操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else if (ProView.FocusedItem.Text == Path.GetFileName(ProjectManage.ProjectNameWithPath))
                MessageBox.Show("不允许对当前工程进行操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                // The return value is not needed, because the list is reread from disk right after
                // either way.
                DeleteProject(ProjectManage.ProjectWorkPath + "\\" + ProView.FocusedItem.Text);
                ShowProList();
            }
        }

        /// <summary>
        /// 导入工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_Import_Click(object sender, EventArgs e)
        {
            // The list is refreshed even when the file dialog was cancelled. UnZipProject decides
            // where the unpacked files land.
            ImportProject();
            ShowProList();
        }

        /// <summary>
        /// 导出工程按钮事件处理............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        public void bt_Export_Click(object sender, EventArgs e)
        {
            if (ProView.FocusedItem == null)
            {
                MessageBox.Show("请选择需要导出的工程名称，再进行此项操作！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // ZipProject receives the full project folder path and chooses the output itself, so
            // no file dialog is shown here.
            ProjectManage.ZipProject(ProjectManage.ProjectWorkPath + "\\" + ProView.FocusedItem.Text);
            MessageBox.Show("导出成功！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 导出工程
        /// </summary>
        /// <param name="OldProName">OldProName</param>
        private void ExportProject(string OldProName)
        {
            // Asks for a target file prefilled with the project name, then compresses the project
            // folder there through FolderCompression.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "工程文件|*.XDS;*.xds";
            sfd.FileName = OldProName;
            DialogResult dr = sfd.ShowDialog();
            // The file name is read before the result is checked, but it is used only on OK.
            string ExportProName = sfd.FileName;
            if (dr == DialogResult.OK)
            {
                // The source resolves under the current work path, so OldProName must be a bare
                // project name here, unlike the full path ReNameProject takes.
                FolderCompression.Compress(ProjectManage.ProjectWorkPath + "\\" + OldProName, ExportProName);
                MessageBox.Show("导出成功！", "系统信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            sfd.Dispose();
        }

        /// <summary>
        /// 关闭按钮事件处理
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void bt_Close_Click(object sender, EventArgs e)
        {
            // When the form is shown with ShowDialog, setting DialogResult closes it. Cancel tells
            // the caller no project was chosen.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 新建同级目录............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void AddSame_Click(object sender, EventArgs e)
        {
            // Takes the parent == null branch only for top-level nodes. AfterSelect disables this
            // item at the root, so that branch is normally not taken.
            TreeNode tn;
            int count;
            if (dirTree.SelectedNode.Parent == null)
            {
                // Names are numbered from the sibling count plus one. For example, with 2 siblings
                // the new folder is "新建目录3".
                count = dirTree.Nodes.Count + 1;
                tn = dirTree.Nodes.Add("新建目录" + count.ToString());
            }
            else
            {
                count = dirTree.SelectedNode.Parent.Nodes.Count + 1;
                // Adds the node under the selected node's parent, so it sits beside the selected
                // one.
                tn = dirTree.SelectedNode.Parent.Nodes.Add("新建目录" + count.ToString());
            }

            // Selecting the node raises AfterSelect, and its GetProjectList call creates the
            // folder first, so the list shows an empty folder. The CreateDirectory below then
            // finds the folder already present.
            dirTree.SelectedNode = tn;
            // The node is added first so that its FullPath can give the folder path on disk.
            Directory.CreateDirectory(ProjectManage.ExePath + "\\" + tn.FullPath);
        }

        /// <summary>
        /// 新建下级目录............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void AddSub_Click(object sender, EventArgs e)
        {
            // Works at any level, including the root. For example, a node with 3 children gets a
            // new child named "新建目录4".
            TreeNode tn;
            int count;
            count = dirTree.SelectedNode.Nodes.Count + 1;
            tn = dirTree.SelectedNode.Nodes.Add("新建目录" + count.ToString());
            // As with a new sibling, AfterSelect switches the list to the new empty folder and
            // creates it on disk.
            dirTree.SelectedNode = tn;
            Directory.CreateDirectory(ProjectManage.ExePath + "\\" + tn.FullPath);
        }

        /// <summary>
        /// 重命名目录............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void Rename_Click(object sender, EventArgs e)
        {
            // AnyEdit supplies the new folder name through tbValue.
            AnyEdit ae = new AnyEdit();

            // Only the last segment of the path changes. For example, node 工程目录\A\B renamed to C
            // moves ExePath\工程目录\A\B to ExePath\工程目录\A\C.
            string oldFile = ProjectManage.ExePath + "\\" + dirTree.SelectedNode.FullPath;
            // Parent is non-null here because Rename is disabled at the root.
            string newPath = ProjectManage.ExePath + "\\" + dirTree.SelectedNode.Parent.FullPath + "\\";

            if (IsOpeningProject(oldFile))
                MessageBox.Show("当前打开工程包含在此目录中，不允许重命名！", "提示：");
            else
            {
                ae.Text = "重命名目录";
                ae.tbValue.Text = dirTree.SelectedNode.Text;
                ae.tbValue.Select();
                ae.tbValue.Text = ae.tbValue.Text.Trim();

                try
                {
                    if (ae.ShowDialog() == DialogResult.OK)
                    {
                        // An existing target name only shows a message, and both the disk and the
                        // node stay unchanged.
                        if (Directory.Exists(newPath + ae.tbValue.Text.Trim()))
                        {
                            MessageBox.Show("目录【" + ae.tbValue.Text.Trim() + "】已经存在,请重新填写目录名！", "系统信息",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            // The node text is updated only after the move succeeds, which keeps
                            // FullPath matching the disk.
                            Directory.Move(oldFile, newPath + ae.tbValue.Text.Trim());
                            dirTree.SelectedNode.Text = ae.tbValue.Text.Trim();
                        }
                    }
                }
                finally
                {
                    ae.Dispose();
                }
                // The node text may have changed, so the work path is rebuilt from the node's
                // current FullPath.
                ProjectManage.ProjectWorkPath = ProjectManage.ExePath + "\\" + dirTree.SelectedNode.FullPath;
            }

        }

        /// <summary>
        /// 删除............
        /// </summary>
        /// <param name="sender">提交事件</param>
        /// <param name="e">参数</param>
        private void Del_Click(object sender, EventArgs e)
        {
            // The Del item is disabled at the root, so this always receives a node below it.
            DeleteDir(dirTree.SelectedNode);
        }

        private void Expand_Click(object sender, EventArgs e)
        {
            // Suspending redraw makes the tree repaint once after expanding every level, not once
            // per node.
            dirTree.BeginUpdate();
            dirTree.ExpandAll();
            dirTree.EndUpdate();
        }

        /// <summary>
        /// Collapses every level, repainting once for the same reason as the expand handler.
        /// </summary>
        private void Clasp_Click(object sender, EventArgs e)
        {
            dirTree.BeginUpdate();
            dirTree.CollapseAll();
            dirTree.EndUpdate();
        }

        /// <summary>
        /// Shared by bt_Copy and the context menu. Without a focused item it returns without any
        /// message.
        /// </summary>
        private void tsbCopy_Click(object sender, EventArgs e)
        {
            if (ProView.FocusedItem == null)
                return;
            string ProName = ProView.FocusedItem.Text;
            // Calls the public overload with the bare name, which picks a free "复件" name beside
            // the original.
            CopyProject(ProName);
            ShowProList();
        }

        private void tsbIco_Click(object sender, EventArgs e)
        {
            // Only the display mode changes here. LargeIcon draws from imBig, while List and
            // Details use imSmall.
            ProView.View = View.LargeIcon;
        }

        private void tsbList_Click(object sender, EventArgs e)
        {
            ProView.View = View.List;
        }

        private void tsbDetail_Click(object sender, EventArgs e)
        {
            ProView.View = View.Details;
        }

        /// <summary>
        /// Runs on every selection change, including the programmatic ones in the constructor and
        /// in both add-folder handlers.
        /// </summary>
        private void dirTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root (level 0) cannot get a sibling and cannot be renamed or deleted. Only
            // subfolders can be added under it.
            AddSame.Enabled = (dirTree.SelectedNode != null && dirTree.SelectedNode.Level != 0) ? true : false;
            // Adding a subfolder needs only a selected node, so it stays enabled at the root.
            AddSub.Enabled = (dirTree.Nodes.Count != 0 && dirTree.SelectedNode != null) ? true : false;

            Rename.Enabled = (dirTree.Nodes.Count != 0 && dirTree.SelectedNode != null &&
                dirTree.SelectedNode.Level != 0) ? true : false;
            Del.Enabled = (dirTree.Nodes.Count != 0 && dirTree.SelectedNode != null &&
                dirTree.SelectedNode.Level != 0) ? true : false;

            // TreeNode.FullPath joins node texts with the default "\" separator, so it mirrors the
            // disk layout. For example, root\A\B maps to ExePath\工程目录\A\B. Node text must
            // therefore equal the folder name.
            ProjectManage.ProjectWorkPath = ProjectManage.ExePath + "\\" + dirTree.SelectedNode.FullPath;

            // Must come after ProjectWorkPath is set, because ShowProList reads that path.
            ShowProList();


        }

        private void dirTree_MouseClick(object sender, MouseEventArgs e)
        {
            // Left clicks keep the TreeView's default selection handling.
            if (e.Button == MouseButtons.Right)
            {
                // A right click selects the node under the cursor so the context menu acts on it.
                // GetNodeAt returns null over empty space.
                TreeNode clickedNode = dirTree.GetNodeAt(e.X, e.Y);
                if (clickedNode != null)
                    dirTree.SelectedNode = clickedNode;
            }

        }

        private void ProView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes the modifier keys, so only a plain Delete matches. Shift+Delete,
            // for example, does not.
            if (e.KeyData == Keys.Delete)
            {
                // Passes the key event on as plain EventArgs. The delete handler uses neither
                // argument.
                bt_Delete_Click(sender, e);
            }
        }

        private bool IsOpeningProject(string selPath)
        {
            // When no project is open, nothing is protected.
            if (ProjectManage.ProjectNameWithPath == null) return false;
            // Takes the folder holding the open project. For example, ExePath\工程目录\A\P gives
            // ExePath\工程目录\A, so selecting ExePath\工程目录 or ExePath\工程目录\A matches.
            string CurPath = Path.GetDirectoryName(ProjectManage.ProjectNameWithPath);
            // The check is a plain string prefix test on the folder holding the open project.
            // Selecting any folder on that path, including the root, counts as containing it.
            if (CurPath.StartsWith(selPath)) return true;
            return false;
        }



        private void ProView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 加载左侧背景图片
        /// </summary>
        private void LoadGround()
        {
            // Resolved from the executable's own folder through Application.ExecutablePath, not
            // from ProjectManage.ExePath.
            string GCLPath = Path.GetDirectoryName(Application.ExecutablePath);
            string mPath = GCLPath + "\\template\\ProjectList.jpg";
            // The header image is optional, and the picture box stays empty when the file is
            // missing.
            if (File.Exists(mPath))
            {
                // Loads the image synchronously, and the designer's StretchImage mode scales it to
                // the header panel.
                pictureBox1.Load(mPath);
            }
        }

        /// <summary>
        /// Shown is raised once, the first time the form is displayed.
        /// </summary>
        private void ProList_Shown(object sender, EventArgs e)
        {
            // Repeats the selection once the form is visible, since focus set during construction
            // has no visible window to act on.
            if (ProView.Items.Count > 0)
            {
                ProView.Focus();
                ProView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menus and image lists created with it. They are released
            // only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class then disposes the form and its child controls.
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProList));
            this.bt_Close = new DevComponents.DotNetBar.ButtonX();
            this.dirTree = new System.Windows.Forms.TreeView();
            this.mTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddSame = new System.Windows.Forms.ToolStripMenuItem();
            this.AddSub = new System.Windows.Forms.ToolStripMenuItem();
            this.Rename = new System.Windows.Forms.ToolStripMenuItem();
            this.Del = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.Expand = new System.Windows.Forms.ToolStripMenuItem();
            this.Clasp = new System.Windows.Forms.ToolStripMenuItem();
            this.imSmall = new System.Windows.Forms.ImageList(this.components);
            this.bt_Export = new DevComponents.DotNetBar.ButtonX();
            this.bt_Import = new DevComponents.DotNetBar.ButtonX();
            this.bt_Delete = new DevComponents.DotNetBar.ButtonX();
            this.bt_Rename = new DevComponents.DotNetBar.ButtonX();
            this.bt_New = new DevComponents.DotNetBar.ButtonX();
            this.bt_Open = new DevComponents.DotNetBar.ButtonX();
            this.ProView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.mPro = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsbOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbImp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbExp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbIco = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbList = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.imBig = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.bt_Copy = new DevComponents.DotNetBar.ButtonX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mTree.SuspendLayout();
            this.mPro.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bt_Close
            // 
            this.bt_Close.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Close.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Close.Image = ((System.Drawing.Image)(resources.GetObject("bt_Close.Image")));
            this.bt_Close.Location = new System.Drawing.Point(601, 387);
            this.bt_Close.Name = "bt_Close";
            this.bt_Close.Size = new System.Drawing.Size(76, 23);
            this.bt_Close.TabIndex = 19;
            this.bt_Close.Text = "关闭";
            this.bt_Close.Click += new System.EventHandler(this.bt_Close_Click);
            // 
            // dirTree
            // 
            this.dirTree.ContextMenuStrip = this.mTree;
            this.dirTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dirTree.HideSelection = false;
            this.dirTree.ImageIndex = 1;
            this.dirTree.ImageList = this.imSmall;
            this.dirTree.Location = new System.Drawing.Point(0, 0);
            this.dirTree.Name = "dirTree";
            this.dirTree.SelectedImageIndex = 1;
            this.dirTree.Size = new System.Drawing.Size(170, 321);
            this.dirTree.TabIndex = 0;
            this.dirTree.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dirTree_MouseClick);
            this.dirTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dirTree_AfterSelect);
            // 
            // mTree
            // 
            this.mTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddSame,
            this.AddSub,
            this.Rename,
            this.Del,
            this.toolStripMenuItem3,
            this.Expand,
            this.Clasp});
            this.mTree.Name = "mTree";
            this.mTree.Size = new System.Drawing.Size(143, 142);
            // 
            // AddSame
            // 
            this.AddSame.Name = "AddSame";
            this.AddSame.Size = new System.Drawing.Size(142, 22);
            this.AddSame.Text = "新建同级目录";
            this.AddSame.Click += new System.EventHandler(this.AddSame_Click);
            // 
            // AddSub
            // 
            this.AddSub.Name = "AddSub";
            this.AddSub.Size = new System.Drawing.Size(142, 22);
            this.AddSub.Text = "新建下级目录";
            this.AddSub.Click += new System.EventHandler(this.AddSub_Click);
            // 
            // Rename
            // 
            this.Rename.Name = "Rename";
            this.Rename.Size = new System.Drawing.Size(142, 22);
            this.Rename.Text = "重命名";
            this.Rename.Click += new System.EventHandler(this.Rename_Click);
            // 
            // Del
            // 
            this.Del.Name = "Del";
            this.Del.Size = new System.Drawing.Size(142, 22);
            this.Del.Text = "删除目录";
            this.Del.Click += new System.EventHandler(this.Del_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(139, 6);
            // 
            // Expand
            // 
            this.Expand.Name = "Expand";
            this.Expand.Size = new System.Drawing.Size(142, 22);
            this.Expand.Text = "展开";
            this.Expand.Click += new System.EventHandler(this.Expand_Click);
            // 
            // Clasp
            // 
            this.Clasp.Name = "Clasp";
            this.Clasp.Size = new System.Drawing.Size(142, 22);
            this.Clasp.Text = "收缩";
            this.Clasp.Click += new System.EventHandler(this.Clasp_Click);
            // 
            // imSmall
            // 
            this.imSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imSmall.ImageStream")));
            this.imSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imSmall.Images.SetKeyName(0, "B028.ico");
            this.imSmall.Images.SetKeyName(1, "A056.ico");
            // 
            // bt_Export
            // 
            this.bt_Export.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Export.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Export.Image = ((System.Drawing.Image)(resources.GetObject("bt_Export.Image")));
            this.bt_Export.Location = new System.Drawing.Point(517, 387);
            this.bt_Export.Name = "bt_Export";
            this.bt_Export.Size = new System.Drawing.Size(79, 23);
            this.bt_Export.TabIndex = 18;
            this.bt_Export.Text = "导出工程";
            this.bt_Export.Click += new System.EventHandler(this.bt_Export_Click);
            // 
            // bt_Import
            // 
            this.bt_Import.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Import.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Import.Image = ((System.Drawing.Image)(resources.GetObject("bt_Import.Image")));
            this.bt_Import.Location = new System.Drawing.Point(432, 387);
            this.bt_Import.Name = "bt_Import";
            this.bt_Import.Size = new System.Drawing.Size(79, 23);
            this.bt_Import.TabIndex = 17;
            this.bt_Import.Text = "导入工程";
            this.bt_Import.Click += new System.EventHandler(this.bt_Import_Click);
            // 
            // bt_Delete
            // 
            this.bt_Delete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Delete.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Delete.Image = ((System.Drawing.Image)(resources.GetObject("bt_Delete.Image")));
            this.bt_Delete.Location = new System.Drawing.Point(261, 387);
            this.bt_Delete.Name = "bt_Delete";
            this.bt_Delete.Size = new System.Drawing.Size(79, 23);
            this.bt_Delete.TabIndex = 16;
            this.bt_Delete.Text = "删除工程";
            this.bt_Delete.Click += new System.EventHandler(this.bt_Delete_Click);
            // 
            // bt_Rename
            // 
            this.bt_Rename.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Rename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Rename.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Rename.Image = ((System.Drawing.Image)(resources.GetObject("bt_Rename.Image")));
            this.bt_Rename.Location = new System.Drawing.Point(175, 387);
            this.bt_Rename.Name = "bt_Rename";
            this.bt_Rename.Size = new System.Drawing.Size(81, 23);
            this.bt_Rename.TabIndex = 15;
            this.bt_Rename.Text = "重命名";
            this.bt_Rename.Click += new System.EventHandler(this.bt_Rename_Click);
            // 
            // bt_New
            // 
            this.bt_New.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_New.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_New.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_New.Image = ((System.Drawing.Image)(resources.GetObject("bt_New.Image")));
            this.bt_New.Location = new System.Drawing.Point(3, 387);
            this.bt_New.Name = "bt_New";
            this.bt_New.Size = new System.Drawing.Size(81, 23);
            this.bt_New.TabIndex = 14;
            this.bt_New.Text = "新建工程";
            this.bt_New.Click += new System.EventHandler(this.bt_New_Click);
            // 
            // bt_Open
            // 
            this.bt_Open.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Open.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Open.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Open.Image = ((System.Drawing.Image)(resources.GetObject("bt_Open.Image")));
            this.bt_Open.Location = new System.Drawing.Point(88, 387);
            this.bt_Open.Name = "bt_Open";
            this.bt_Open.Size = new System.Drawing.Size(81, 23);
            this.bt_Open.TabIndex = 13;
            this.bt_Open.Text = "打开工程";
            this.bt_Open.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // ProView
            // 
            this.ProView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ProView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.ProView.ContextMenuStrip = this.mPro;
            this.ProView.Cursor = System.Windows.Forms.Cursors.Default;
            this.ProView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProView.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ProView.FullRowSelect = true;
            this.ProView.HideSelection = false;
            this.ProView.LargeImageList = this.imBig;
            this.ProView.Location = new System.Drawing.Point(0, 0);
            this.ProView.MultiSelect = false;
            this.ProView.Name = "ProView";
            this.ProView.ShowItemToolTips = true;
            this.ProView.Size = new System.Drawing.Size(505, 321);
            this.ProView.SmallImageList = this.imSmall;
            this.ProView.TabIndex = 12;
            this.ProView.UseCompatibleStateImageBehavior = false;
            this.ProView.View = System.Windows.Forms.View.Details;
            this.ProView.DoubleClick += new System.EventHandler(this.bt_Open_Click);
            this.ProView.SelectedIndexChanged += new System.EventHandler(this.ProView_SelectedIndexChanged);
            this.ProView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ProView_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "工程名称";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "创建时间";
            this.columnHeader2.Width = 200;
            // 
            // mPro
            // 
            this.mPro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOpen,
            this.tsbNew,
            this.tsbRename,
            this.tsbDel,
            this.toolStripMenuItem1,
            this.tsbCopy,
            this.tsbImp,
            this.tsbExp,
            this.toolStripMenuItem2,
            this.tsbView});
            this.mPro.Name = "mPro";
            this.mPro.Size = new System.Drawing.Size(131, 192);
            // 
            // tsbOpen
            // 
            this.tsbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbOpen.Image")));
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(130, 22);
            this.tsbOpen.Text = "打开工程";
            this.tsbOpen.Click += new System.EventHandler(this.bt_Open_Click);
            // 
            // tsbNew
            // 
            this.tsbNew.Image = ((System.Drawing.Image)(resources.GetObject("tsbNew.Image")));
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new System.Drawing.Size(130, 22);
            this.tsbNew.Text = "新建工程";
            this.tsbNew.Click += new System.EventHandler(this.bt_New_Click);
            // 
            // tsbRename
            // 
            this.tsbRename.Image = ((System.Drawing.Image)(resources.GetObject("tsbRename.Image")));
            this.tsbRename.Name = "tsbRename";
            this.tsbRename.Size = new System.Drawing.Size(130, 22);
            this.tsbRename.Text = "重命名工程";
            this.tsbRename.Click += new System.EventHandler(this.bt_Rename_Click);
            // 
            // tsbDel
            // 
            this.tsbDel.Image = ((System.Drawing.Image)(resources.GetObject("tsbDel.Image")));
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Size = new System.Drawing.Size(130, 22);
            this.tsbDel.Text = "删除工程";
            this.tsbDel.Click += new System.EventHandler(this.bt_Delete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(127, 6);
            // 
            // tsbCopy
            // 
            this.tsbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbCopy.Image")));
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(130, 22);
            this.tsbCopy.Text = "复制工程";
            this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // tsbImp
            // 
            this.tsbImp.Image = ((System.Drawing.Image)(resources.GetObject("tsbImp.Image")));
            this.tsbImp.Name = "tsbImp";
            this.tsbImp.Size = new System.Drawing.Size(130, 22);
            this.tsbImp.Text = "导入工程";
            this.tsbImp.Click += new System.EventHandler(this.bt_Import_Click);
            // 
            // tsbExp
            // 
            this.tsbExp.Image = ((System.Drawing.Image)(resources.GetObject("tsbExp.Image")));
            this.tsbExp.Name = "tsbExp";
            this.tsbExp.Size = new System.Drawing.Size(130, 22);
            this.tsbExp.Text = "导出工程";
            this.tsbExp.Click += new System.EventHandler(this.bt_Export_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(127, 6);
            // 
            // tsbView
            // 
            this.tsbView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbIco,
            this.tsbList,
            this.tsbDetail});
            this.tsbView.Image = ((System.Drawing.Image)(resources.GetObject("tsbView.Image")));
            this.tsbView.Name = "tsbView";
            this.tsbView.Size = new System.Drawing.Size(130, 22);
            this.tsbView.Text = "查看";
            // 
            // tsbIco
            // 
            this.tsbIco.Name = "tsbIco";
            this.tsbIco.Size = new System.Drawing.Size(118, 22);
            this.tsbIco.Text = "图标";
            this.tsbIco.Click += new System.EventHandler(this.tsbIco_Click);
            // 
            // tsbList
            // 
            this.tsbList.Name = "tsbList";
            this.tsbList.Size = new System.Drawing.Size(118, 22);
            this.tsbList.Text = "列表";
            this.tsbList.Click += new System.EventHandler(this.tsbList_Click);
            // 
            // tsbDetail
            // 
            this.tsbDetail.Name = "tsbDetail";
            this.tsbDetail.Size = new System.Drawing.Size(118, 22);
            this.tsbDetail.Text = "详细信息";
            this.tsbDetail.Click += new System.EventHandler(this.tsbDetail_Click);
            // 
            // imBig
            // 
            this.imBig.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imBig.ImageStream")));
            this.imBig.TransparentColor = System.Drawing.Color.Transparent;
            this.imBig.Images.SetKeyName(0, "Bingo.jpg");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 57);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dirTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ProView);
            this.splitContainer1.Size = new System.Drawing.Size(679, 321);
            this.splitContainer1.SplitterDistance = 170;
            this.splitContainer1.TabIndex = 20;
            // 
            // bt_Copy
            // 
            this.bt_Copy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_Copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_Copy.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueOrb;
            this.bt_Copy.Image = ((System.Drawing.Image)(resources.GetObject("bt_Copy.Image")));
            this.bt_Copy.Location = new System.Drawing.Point(345, 387);
            this.bt_Copy.Name = "bt_Copy";
            this.bt_Copy.Size = new System.Drawing.Size(81, 23);
            this.bt_Copy.TabIndex = 22;
            this.bt_Copy.Text = "复制工程";
            this.bt_Copy.Click += new System.EventHandler(this.tsbCopy_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(679, 52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 23;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(679, 52);
            this.panel1.TabIndex = 24;
            // 
            // ProList
            // 
            this.AcceptButton = this.bt_Open;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(679, 420);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.bt_Copy);
            this.Controls.Add(this.bt_Close);
            this.Controls.Add(this.bt_Import);
            this.Controls.Add(this.bt_Open);
            this.Controls.Add(this.bt_New);
            this.Controls.Add(this.bt_Rename);
            this.Controls.Add(this.bt_Export);
            this.Controls.Add(this.bt_Delete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProList";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户工程列表";
            this.Shown += new System.EventHandler(this.ProList_Shown);
            this.Controls.SetChildIndex(this.bt_Delete, 0);
            this.Controls.SetChildIndex(this.bt_Export, 0);
            this.Controls.SetChildIndex(this.bt_Rename, 0);
            this.Controls.SetChildIndex(this.bt_New, 0);
            this.Controls.SetChildIndex(this.bt_Open, 0);
            this.Controls.SetChildIndex(this.bt_Import, 0);
            this.Controls.SetChildIndex(this.bt_Close, 0);
            this.Controls.SetChildIndex(this.bt_Copy, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.mTree.ResumeLayout(false);
            this.mPro.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
