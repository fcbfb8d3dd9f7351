/*
 * A Windows Forms workspace for one floor's drawing: picking a node in the floor tree loads that
 * node's drawing into the shared vDraw canvas, cleans and redraws it, recalculates its components
 * and refills the quantity list. InitActiveStory builds every helper once around the same vDraw
 * (and some around one shared CommonControl), and the DataSet setter later hands one data set to
 * the child controls and those helpers in a set order. Drawing buttons check the current component
 * row, choose a drawing routine by line type and set the height form's mode. Saving first deletes
 * queued drawing files, then writes the current drawing only in 2D wire mode. Canvas events manage
 * the undo stack when items are added and limit wheel zoom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using CProjectManage;

using MiviTro.Geometry;
using MiviTro.Render;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.vdObjects;

using CGCLDataService;
using CFigureBase;
using WelmeDex;
using PelteDor;
using PelteDor.Floor;
using PelteDor.PropertyClass;
using PelteDor.DrawOperate;
using PelteDor.PicManage;
using PelteDor.SystemNo;
using PelteDor.Story;
using PelteDor.Recognise;
using PelteDor.CompGroup;

namespace GCLControls
{
    public partial class ActiveStory : System.Windows.Forms.UserControl
    {
        #region 窗体、变量定义
        private IContainer components = null;
        public event PicSelectedChanged PicSelectedChangedEvent;
        /// <summary>
        /// Created with the control, not on demand, because InitActiveStory subscribes to its
        /// height-change event and the drawing commands switch its display mode through
        /// SetFrmHeightStyle.
        /// </summary>
        private PelteDor.Story.frmHeight frmHeight = new PelteDor.Story.frmHeight();
        private PelteDor.DrawOperate.frmExpandLine frmExtendline = null;
        private PLGDRecognise plgdRecongise = null;
        private DistributeZJ distributeZJ = null;

        private bool osnap = false;
        private OsnapMode oMode = (OsnapMode)2047;

        private PointRecognise pointRec = null;
        ElectricRecognise electricRec = null;
        LineRecognise lineRec = null;
  
        //图元选择功能变量
        private string m_blockPath = GGlobal.BlockPath;
        /// <summary>
        /// Public so that other code can read the entities currently picked on the canvas.
        /// </summary>
        public vdSelection vdSelectionEntities = new vdSelection();
        private vdSelection copySelEntities = new vdSelection();//复制图形时，保存选图形
        private string actionName = "";
        private bool m_curOperateIsGroup = false;

        //构件信息
        private GCLDataSet.CompTemplateRow m_compTemplateRow = null;
        private int m_perCompType = -1;
        private int m_curCompType = -1;
        private GCLDataSet.UBaseDataRow m_baseRow = null;
        private GCLDataSet.UCompGroupRow m_groupRow = null;
        private string m_curSysNoId = "";
        bool IsBridgeLayer = false;
        #endregion

        #region 初始化工作
        /// <summary>
        /// The order matters: InitActiveStory creates storyPic, which NewPic uses right after, so
        /// the two calls cannot swap.
        /// </summary>
        public ActiveStory()
        {
            InitializeComponent();
            this.InitActiveStory();
            NewPic();

            // The lower panel of splitContainer4 starts hidden; button4_Click_1 shows it, while
            // button3_Click_1 and closing a tab in tabStrip1 hide it again.
            this.splitContainer4.Panel2Collapsed = true;

            this.SelectTab(0);
            this.tabControl_GJ.SelectedTab = this.tab_Comp;
            this.tabControl6.SelectedTab = this.tab_GJProperty;
            this.tabControl5.SelectedTab = this.tab_CompGroupItem444;

            this.InitGrid();

            pictureBox1.Dock = DockStyle.Fill;
            // The background picture loads only when the file exists next to the executable; if it
            // is missing, the picture box stays empty and no error is raised.
            if (File.Exists(ProjectManage.ExePath + @"\template\MainFrmBackGround.jpg"))
            {
                pictureBox1.Load(ProjectManage.ExePath + @"\template\MainFrmBackGround.jpg");
            }
            btn_编辑构件组.Visible = mbtn_编辑构件组.Visible = false;
        }
        /// <summary>
        /// Public way to reset the canvas to a new, empty drawing without building the control
        /// again.
        /// </summary>
        public void Init()
        {
            NewPic();
        }
        //初始化算量Grid
        private void InitGrid()
        {
            // A row count of 1 keeps only the header row, so both grids start with no data; column
            // indices below follow the grid's column order, and column 9 of the table list is kept
            // but hidden.
            cGrid_TableList.Rows.Count = 1;
            cGrid_TableList.Cols[0].Width = 50;//序号
            cGrid_TableList.Cols[1].Width = 120;//构件名称
            cGrid_TableList.Cols[2].Width = 180;//构件描述
            cGrid_TableList.Cols[3].Width = 50;//单位
            cGrid_TableList.Cols[4].Width = 180;//工程量公式
            cGrid_TableList.Cols[5].Width = 100;//工程量
            cGrid_TableList.Cols[6].Width = 100;//单位含量
            cGrid_TableList.Cols[7].Width = 120;//替换项目名称
            cGrid_TableList.Cols[8].Width = 100;//系统号
            cGrid_TableList.Cols[9].Visible = false;//编号

            cGrid_List.Rows.Count = 1;
            cGrid_List.Cols[0].Width = 50;//序号
            cGrid_List.Cols[1].Width = 120;//构件名称
            cGrid_List.Cols[2].Width = 180;//构件描述
            cGrid_List.Cols[3].Width = 50;//单位
            cGrid_List.Cols[4].Width = 180;//工程量公式
            cGrid_List.Cols[5].Width = 80;//工程量
            cGrid_List.Cols[6].Width = 120;//单位含量
            cGrid_List.Cols[7].Width = 100;//系统号
        }
        #endregion
 
        #region 页面相关方法
        /// <summary>
        /// 切换选择标签，并更新展开面板标题
        /// flag:为0时显示楼层属性，否则显示构件输入
        /// </summary>
        public void SelectTab(int flag)
        {
            // flag is used directly as an index into tabControl4.Tabs, so it must be a valid tab
            // index; any non-zero value gets the component-input title. Example: SelectTab(1)
            // selects the second tab and sets that title.
            this.tabControl4.SelectedTab = tabControl4.Tabs[flag];
            if (flag == 0)
            {
                this.expandablePanel1.TitleText = "楼层属性";
            }
            else
            {
                this.expandablePanel1.TitleText = "构件输入";
            }
            // Selecting a tab also reopens the left panel, in case it was folded by button5 or by
            // collapsing expandablePanel1.
            if (splitContainer1.Panel1Collapsed == true)
            {
                splitContainer1.Panel1Collapsed = false;
            }
        }

        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void tabStrip1_Click(object sender, EventArgs e)
        {

        }

        private void tabItem6_Click(object sender, EventArgs e)
        {
            this.tabControl1.SelectedTab = tabControl1.Tabs[0];
        }

        private void tabItem7_Click(object sender, EventArgs e)
        {
            this.tabControl1.SelectedTab = tabControl1.Tabs[1];
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // button1 and button4 show bar1 and hide bar6; button2 and button3 do the reverse, so
            // only one of the two bars shows at a time.
            bar1.Visible = true;
            bar6.Visible = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            bar1.Visible = false;
            bar6.Visible = true;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            bar1.Visible = true;
            bar6.Visible = false;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            bar1.Visible = false;
            bar6.Visible = true;
        }

        private void tabStrip1_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            splitContainer4.Panel2Collapsed = true;
        }

        private void button5_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel1Collapsed = true;
        }

        private void button6_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel1Collapsed = false;
        }

        private void expandablePanel1_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {

        }

        private void expandablePanel1_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
        {
            // Folding the expandable panel is cancelled and the whole left panel of
            // splitContainer1 is collapsed instead, so the panel never sits folded inside a
            // visible split area; button6 or SelectTab open it again.
            if (e.NewExpandedValue == false)
            {
                splitContainer1.Panel1Collapsed = true;
                e.Cancel = true;
            }
        }

        private void buttonItem63_Click(object sender, EventArgs e)
        {

        }

        private void buttonItem54_Click(object sender, EventArgs e)
        {
        }

        private void button4_Click_1(object sender, EventArgs e)
        {
            this.splitContainer4.Panel2Collapsed = false;
        }

        private void button3_Click_1(object sender, EventArgs e)
        {
            this.splitContainer4.Panel2Collapsed = true;
        }

        private void tabItem1_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tabItem8_MouseEnter(object sender, EventArgs e)
        {

        }

        private void RCLK_Click(object sender, EventArgs e)
        {

        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // e.Location is relative to panel1, so it is turned into screen coordinates before
                // the canvas menu pops up there.
                vdraw_Menu.Popup(panel1.PointToScreen(e.Location));
            }
        }
        #endregion

        #region 快速查找构件
        //查找构件

        private void buttonItem64_Click(object sender, EventArgs e)
        {
            frmFindComponent frm = new frmFindComponent();
            frm.Show();
        }
        #endregion

        #region 系统信息处理
 
        /// <summary>
        /// Adding a system number, adding a sub-number and updating one all open the same
        /// system-number dialog through DealSystemNo.
        /// </summary>
        private void AddSysNo_Click(object sender, EventArgs e)
        {
            this.DealSystemNo();
        }

        private void AddSubSysNo_Click(object sender, EventArgs e)
        {
            this.DealSystemNo();
        }

        private void UpdateSysNo_Click(object sender, EventArgs e)
        {
            this.DealSystemNo();
        }
        // 修改系统信息
        private void DealSystemNo()
        {
            // The dialog is modal and is given its caption text before it is shown.
            PelteDor.Story.frmSystemNo frm = new PelteDor.Story.frmSystemNo();
            frm.PSystemDesc = "系统号";
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
            }
            else
            { }
        }
        #endregion

        #region 图形间操作，增加、修改、删除

        private void storyManage_Click(object sender, EventArgs e)
        {
        }

        private void AddPic_Click(object sender, EventArgs e)
        {
        }

        private void UpdatePic_Click(object sender, EventArgs e)
        {
            this.SelPic();
        }

        private void SelPic()
        {
            // Shown modally, so it is disposed here once it closes; forms opened with Show
            // elsewhere in this class are not disposed this way.
            PelteDor.PicManage.frmSelPic frm = new PelteDor.PicManage.frmSelPic();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
            }
            frm.Dispose();
        }

        private void buttonItem17_Click(object sender, EventArgs e)
        {
            SelPic();
        }

        private void ReName_Click(object sender, EventArgs e)
        {

        }
        private void SetPicName(TreeNode curNode)
        {

        }
        #endregion

        #region 管线识别
        //管线识别
        private void buttonItem44_Click(object sender, EventArgs e)
        {
            PelteDor.Recognise.frmRecognisePipe frm = new PelteDor.Recognise.frmRecognisePipe();
            frm.Show();
        }
        //柱、墙识别
        private void buttonItem46_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region 其他功能
        
        private void 自定义构件组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSystemNo frm = new PelteDor.Story.frmSystemNo();
            frm.Show(this);
        }
        private void buttonItem82_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSelectGJ frm = new PelteDor.Story.frmSelectGJ();
            frm.Show(this);
        }
        #endregion

        #region 扩展和调用CAD相关菜单功能

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

        }

        private void tabControl2_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }

        private void tabControl4_Click(object sender, EventArgs e)
        {
            // Each click on tabControl4 hides tabItem3.
            tabItem3.Visible = false;
            PelteDor.Story.frmPipeSB frm = new PelteDor.Story.frmPipeSB();
        }

        private void buttonItem132_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSelectGJ frm = new PelteDor.Story.frmSelectGJ();
            frm.Show(this);
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSystemNo frm = new PelteDor.Story.frmSystemNo();
            frm.Show(this);
        }

        private void 扩展为构件组ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmGroupMan frm = new PelteDor.Story.frmGroupMan();
            frm.Show(this);
        }
        private void buttonItem5_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmAddGJToTable frm = new PelteDor.Story.frmAddGJToTable();
            frm.Show(this);
        }

        private void 批量增加构件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmAddGJs frm = new PelteDor.Story.frmAddGJs();
            frm.ShowDialog(this);
        }

        private void buttonItem19_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSpecGroup frm = new frmSpecGroup();
            frm.ShowDialog(this);
        }

        private void 特殊构件组1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PelteDor.Story.frmSpecGroup frm = new frmSpecGroup();
            frm.ShowDialog(this);
        }

        #endregion

        #region 初始化相关
        /// <summary>
        /// Setting the data set passes it on to every child control and helper built in
        /// InitActiveStory, so InitActiveStory must have run first or those helper fields would
        /// still be null; the getter returns the stored value.
        /// </summary>
        public CGCLDataService.GCLDataSet DataSet
        {
            set
            {
                useDataSet = value;
                cComponent1.DataSet = value;
                cCompGroup1.DataSet = value;
                tableMethod1.DataSet = value;
                // The floor tree and the system-number list get the data set before their Load
                // calls, because loading reads from it.
                this.cFloorTree1.DataSet = value;        
                this.cFloorTree1.LoadFloors();
                this.cSystemNo1.DataSet = value;
                this.cSystemNo1.LoadSystemNo();
                //activeCommon对象需在cadOperate,Calculate之前初始化
                this.activeCommon.DataSet = value;

                this.cadOperate.DataSet = value;

                this.Calculate.UserData = value;
                this.tableOp.UserData = value;
                this.searchComp.UserData = value;
                this.creatAccessory.DataSet = value;
                CommonMethod.UserData = value;            
            }
            get
            {
                return useDataSet;
            }
        }
        /// <summary>
        /// Starts the floor tree; node selections then come back through AfterSelectedFloorNode,
        /// which is wired in InitActiveStory.
        /// </summary>
        public void InitPicTree()
        {
            this.cFloorTree1.StartOperate();
        }
        /// <summary>
        /// Wires child-control events to this class's handlers, then builds the helpers that share
        /// vDraw. The build order follows the constructor arguments: commonControl comes before the
        /// drawing-entity, square-pipe and repeat-check helpers; cadOperate and manualDrawEntity
        /// come before transferPipe; Calculate comes before tableOp; compProperty and
        /// manualDrawEntity come before creatAccessory.
        /// </summary>
        private void InitActiveStory()
        {
            this.cFloorTree1.SavePicEvent += new PelteDor.Floor.CFloorTree.SelectedNode(SavePic);
            this.cFloorTree1.AfterSelectedNode += new PelteDor.Floor.CFloorTree.SelectedNode(AfterSelectedFloorNode);
            this.cFloorTree1.CopyPicEvent += new PelteDor.Floor.CFloorTree.CopyPic(tCopyPic);
            //系统号事件初始化
            this.cSystemNo1.DisplayAllEvent += new PelteDor.SystemNo.CSystemNo.DisplayAll(DisplayAll);
            this.cSystemNo1.DisplayBySysNoEvent += new PelteDor.SystemNo.CSystemNo.DisplayBySysNo(DisplayBySysNo);
            this.cSystemNo1.AfterSelected += new PelteDor.SystemNo.CSystemNo.AfterSelect(SysNoChanged);
            this.cSystemNo1.SearchBySysNoEvent += new PelteDor.SystemNo.CSystemNo.SearchBySysNo(SearchCompBySysNo);
            //构件名称事件初始化
            this.cComponent1.OnCurrentComponentChanged += new PelteDor.Component.CurrentComponentChanged(CompBaseRowChangedEvent);
            this.cComponent1.OnDelCurrentComponent += new PelteDor.Component.DelCurrentComponent(CompBaseRowDeleteEvent);
            //构件属性事件初始化
            this.cCompPropertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(PropertyValueChangedEvent);
            this.cCompPropertyGrid1.CreateNameEvent += new PelteDor.PropertyClass.CCompPropertyGrid.CreateName(CreatNameEvent);
            //构件组事件初始化
            this.cCompGroup1.OnCurrentComponentGroupChanged += new PelteDor.Component.CurrentComponentChanged(CompGroupChangedEvent);
            this.cCompGroup1.OnDelCurrentGroupComponent += CompGroupRowDeleteEvent;
            //构件组属性事件初始化
            this.cCompGroupProperty1.OnUpdateGroupRedraw += new PelteDor.CompGroup.CCompGroupProperty.UpdateGroupRedraw(UpdateGroupRedrawEvent);

            //构件高度设置值改变通知
            this.frmHeight.ChangedHeightEvent += new PelteDor.Story.frmHeight.ChangedHeight(UpdateVdrawMatrix);
            storyPic = new PelteDor.Story.StoryPic(vDraw);
            this.activeCommon = new PelteDor.Story.ActiveCommon(vDraw);
            this.compProperty = new PelteDor.Story.CompProperty(vDraw);
            this.cadOperate = new PelteDor.Story.CadOperate(vDraw);
            // cadOperate gets the command text box so that it can read or show commands there.
            this.cadOperate.txt_Command = txt_Command;
            this.manualDraw = new PelteDor.Story.ManualDraw(vDraw);
            this.commonControl = new CommonControl();
            this.manualDrawEntity = new PelteDor.Story.ManualDrawEntity(vDraw, commonControl);
            this.manualDrawSquaPipe = new PelteDor.Story.ManualDrawEntity.ManualDrawSquaPipe(vDraw, commonControl);
            this.transferPipe = new PelteDor.Recognise.TransferPipe(vDraw, manualDrawEntity, cadOperate, comb_Numbers);
            this.repeatCheck = new PelteDor.DrawOperate.RepeatCheck(vDraw, commonControl);
            Calculate = new PelteDor.Calculate.CCalculate();
            tableOp = new PelteDor.Calculate.CTablesOperate(Calculate);
            // Quantity rows go into cGrid_TableList, whose columns InitGrid sets.
            tableOp.MGrid = cGrid_TableList;
            searchComp = new Search.SearchComp(vDraw);
            creatAccessory = new CreatAccessory(vDraw, compProperty, manualDrawEntity);
            layerRecognise = new LayerRecognise(vDraw, manualDrawEntity);
            wallRecognise = new WallRecognise(vDraw, manualDrawEntity);
        }
        #endregion

        #region 构件绘制
        /// <summary>
        /// 开始绘制
        /// </summary>
        private void NewPic()
        {
            // Starts a new, blank drawing in the canvas through storyPic.
            storyPic.New();
        }
        #endregion

        #region 页面处理
        /// <summary>
        /// 将活动楼层进行保存
        /// </summary>

        public void SaveActiveStory()
        {
            // Any drawing command still running is cancelled before saving, so a half-finished
            // entity does not go into the saved file. SaveActiveStroyWithClose below does the same
            // two steps.
            this.DrawCancel();
            this.SavePic();
        }

        public void SaveActiveStroyWithClose()
        {
            DrawCancel();
            SavePic();            
        }

        /// <summary>
        /// 关闭所有子画面，不包括主框架画面
        /// </summary>
        private void ClosedOpenForm()
        {
            // Index 0 of Application.OpenForms is treated as the main frame, so the loop stops
            // above it. Forms close from the highest index down, so closing one does not shift the
            // indices still to be visited. Example: with 4 open forms, indices 3, 2 and 1 close
            // and 0 stays.
            Form frm;
            int formCount = Application.OpenForms.Count;
            if (formCount == 1)
                return;
            for (int i = formCount - 1; i > 0; i--)
            {
                frm = Application.OpenForms[i];
                frm.Close();
            }
        }
        public void ClosedOpenFormByProTabChanged()
        {
            Form frm;
            int formCount = Application.OpenForms.Count;
            // If only one form is open, nothing needs closing, though the early return also skips
            // DrawCancel at the end.
            if (formCount == 1)
                return;
            for (int i = formCount - 1; i >= 0; i--)
            {
                frm = Application.OpenForms[i];
                // Only forms whose Name matches this list are closed; for any other form the
                // default branch continues the loop, so the form stays open. Index 0 is checked
                // too, but it is closed only if its name is in the list.
                switch (frm.Name)
                {
                    case "frmExpandLine":
                    case "frmTransferPipe":
                    case "frmLRecognise":
                    case "frmRecogniseBlock":
                    case "frmElectricRecognise":
                    case "frmSharpRecognise":
                    case "frmDupCheck":
                    case "frmHeight":
                    case "FrmSearchEntity":
                    case "frmArray":
                    case "frmCreatAccessory":
                    case "frmComponentSelect":
                    case "frmDistributeZJ":
                    case "frmSelLayerRecognise":
                    case "frmPLGDRec":
                    case "frmWallRecognise":
                    case "frmFGRecognise":
                    case "frmSysAllReplace":
                    case "frmGetTuLiToBaseComp":
                        break;
                    default:
                        continue;
                }
                frm.Close();
            }
            // Once the tool forms are gone, any drawing command still running is cancelled.
            DrawCancel();
        }
        /// <summary>
        /// 保存前，重置用户坐标系并清除无用图层
        /// </summary>
        private void BeforeSaveEvent()
        {
            // The user coordinate system is reset from a new Matrix before saving, so the file is
            // not saved with a custom UCS.
            MiviTro.Geometry.Matrix UCSMatrix = new MiviTro.Geometry.Matrix();
            vDraw.ActiveDocument.UCS(UCSMatrix);
            try
            {
                // Any error from purging layers is swallowed, so a failed purge never stops the
                // save that follows.
                vDraw.ActiveDocument.Layers.Purge();//清除无用图层
            }
            catch
            { 
            }
        }

        /// <summary>
        /// 保存节点所对应的文件
        /// </summary>
        /// <param name="node">要保存的树节点</param>
        /// <returns>成功返回TRUE,否则返回FALSE</returns>
        public bool SavePic(TreeNode node)
        {
            // A null node or a node whose Name is blank or whitespace counts as a failure. Name
            // holds the drawing id passed to storyPic.Save.
            if (node == null) return false;
            string picId = node.Name.ToString();
            if (picId.Trim() == "") return false;
            // Saving happens only in 2D wire render mode. In any other mode the method returns
            // true without writing, so true here does not prove that a file was written.
            if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
            {
                this.BeforeSaveEvent();
                return storyPic.Save(picId);
            }
            return true;
        }

        /// <summary>
        /// 保存当前激活楼层的文件
        /// </summary>
        /// <returns>成功返回TRUE,否则返回FALSE</returns>
        public bool SavePic()
        {
            //保存前，处理删除的文件
            storyPic.DelPicFiles(WelmeDex.GGlobal.DelPicCols);
            WelmeDex.GGlobal.DelPicCols.Clear();

            // With no current drawing id the method returns false, even though the queued
            // deletions above have already run. Otherwise it follows the same render-mode rule as
            // SavePic(TreeNode).
            if (this.CurPicId.Trim() != "")
            {
                if (vDraw.ActiveDocument.RenderMode == vdRender.Mode.Wire2d)
                {
                    this.BeforeSaveEvent();
                    return storyPic.Save(CurPicId);
                }
                return true;
            }
            return false;
        }

        #endregion
        /// <summary>
        /// 激活树控件中某个节点时，节点对应的文件自动导入,并对文件中后来添加的构件重新生成
        /// </summary>
        /// <param name="node">选中的树节点</param>
        /// <returns>成功返回TRUE,否则返回FALSE</returns>
        public bool AfterSelectedFloorNode(TreeNode node)
        {
            // The label is reset first so that it shows no floor if the method returns before the
            // full path is added.
            this.curFloorDesc.Text = "当前楼层:";
            PicSelectedChangedEvent(node);
            // A null node means no floor is selected: the drawing panels are hidden, the
            // background picture returns, both bars are disabled and the open tool forms are
            // closed.
            if (node == null)
            {
                panel3.Visible = false;
                panel4.Visible = false;
                panel2.Visible = false;
                this.splitContainer4.Visible = false;
                pictureBox1.Visible = true;
                this.bar1.Enabled = false;
                this.bar5.Enabled = false;   
                ClosedOpenFormByProTabChanged();
            }
            else
            {
                this.pictureBox1.Visible = false;
                this.bar1.Enabled = true;
                this.bar5.Enabled = true;

                panel3.Visible = true;
                panel4.Visible = true;
                panel2.Visible = true;
                this.splitContainer4.Visible = true;
                vDraw.ActiveDocument.ClearEraseItems();
                // The canvas is cleared and a new drawing is started before Open, so entities from
                // the floor shown before do not carry over into the one being loaded. A blank Name
                // stops here with an empty drawing and still returns true.
                storyPic.New();//打开新文件先新建
                string picId = node.Name;
                if (picId == "") return true;
                storyPic.Open(picId);                
                // After loading, invalid entities and groups are removed and everything is
                // regenerated and redrawn, so components added later to the data are rebuilt in
                // the picture.
                DelInvalidEntitys(vDraw);
                DelInvalidGroupEntitys(vDraw);
                ReDrawAll(vDraw);
                vDraw.ActiveDocument.Redraw(true);

                // Recalculation runs on the cleaned drawing, and the list for the current drawing
                // id is then loaded into the grid; CurPicId is parsed as an integer here.
                CalPic();//对窗口中所有构件进行检测计算
                tableOp.GetListItem(int.Parse(this.CurPicId));

                this.curFloorDesc.Text = "当前楼层:" + node.FullPath;
                // Any drawing command is cancelled and the snap settings are read and applied
                // again for the newly loaded floor.
                this.DrawCancel();
                捕捉Value();
                Set捕捉();
            }
            return true;
            
        }
        /// <summary>
        /// 打开某个文件
        /// </summary>
        /// <param name="picId">文件ID</param>
        /// <returns>成功返回TRUE,否则返回FALSE</returns>
        public bool OpenPic(string picId)
        {
            // A blank id returns false without touching the canvas. Otherwise the result is
            // storyPic.Open's result, after the same clear-and-new steps used when a floor node is
            // selected.
            if (picId.Trim() == "")return false;
            vDraw.ActiveDocument.ClearEraseItems();
            storyPic.New();//打开新文件之前先新建
            return storyPic.Open(picId);
        }
        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="spicId">源文件ID</param>
        /// <param name="dpicId">目标文件ID</param>
        /// <returns>成功返回TRUE,否则返回FALSE</returns>
        public bool tCopyPic(string spicId,string dpicId)
        {
            // Hooked to the floor tree's copy event. Both ids are passed straight to
            // storyPic.Copy, whose result is returned.
            return storyPic.Copy(spicId, dpicId);
        }

        /// <summary>
        /// 显示所有系统号绘图
        /// </summary>
        /// <returns></returns>
        public bool DisplayAll()
        {
            // ret is never changed, so both DisplayAll and DisplayBySysNo always return false
            // after showing the entities and redrawing the canvas.
            bool ret = false;
            activeCommon.DisplayAll();
            vDraw.Redraw();
            return ret;
        }

        public bool DisplayBySysNo(string sysNoId)
        {
            bool ret = false;
            activeCommon.DisplayBySysNo(sysNoId);
            vDraw.Redraw();
            return ret;
        }
        public void SearchCompBySysNo(string sysNoId)
        {
            // The search id is set before the form opens, so the search starts filtered by that
            // system number.
            searchComp.pSearchGJSysID = sysNoId;
            searchComp.ShowSearchForm();
        }
        private void UpdateCompSysNo()
        {
        }
        private void SysNoChanged()
        {
            // commonControl is shared with the drawing-entity, square-pipe and repeat-check
            // helpers, so a new system number chosen here reaches the entities they draw next.
            commonControl.SysNo = cSystemNo1.CurSysnoId.ToString();
        }

        private void cComponent1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 打开某文件名的绘图文件
        /// </summary>
        /// <param name="picname"></param>
        public void OpenDraw(string picname)
        {
            // Creates a document if the canvas has none, so the calls on ActiveDocument below have
            // something to act on.
            if (vDraw.ActiveDocument == null)
                vDraw.EnsureDocument();

            // The working directory is changed only for Open and put back at the end; an exception
            // thrown by Open puts it back before passing on.
            string curDir = Environment.CurrentDirectory;
            // The working directory switches to this folder only if the folder exists; otherwise
            // picname is resolved against the current directory.
            string picDir = @"E:\C#Example\20081119\E算量\bin\工程目录\11\vdrawfile\vdrawpic";
            if (Directory.Exists(picDir))
                Environment.CurrentDirectory = picDir;
            try
            {
                vDraw.ActiveDocument.Open(picname);
            }
            catch
            {
                Environment.CurrentDirectory = curDir;
                throw;
            }

            // Tooltips on the canvas use the parent control's font and are aligned to the near
            // side.
            vDraw.ActiveDocument.ToolTipDispProps.FontStyle = vDraw.Parent.Font;
            vDraw.ActiveDocument.ToolTipDispProps.ToolTipAligment = System.Drawing.StringAlignment.Near;//最近显示

            //设置字体支持路径
            vDraw.ActiveDocument.SupportPath = Path.GetDirectoryName(Application.ExecutablePath) + @"\fonts;";

            //检查块定义的字体，如果未定义，使用默认字体
            vdBlock block = vDraw.ActiveDocument.Blocks.FindName("myblock");
            // Only a block with that name that is an external reference has its text styles
            // checked. With no such block, the loop is skipped and only the working directory is
            // restored.
            if (block != null && block.ExternalReference != null)
            {
                //检查外部参照块的字体，如果在支持路径下没有找到，则使用默认字体
                vdDocument bdoc = block.ExternalReference;
                StringArray TrueTypeStyle = bdoc.GetBigSHXFonts();
                StringArray shxStyle = bdoc.GetSHXFonts();
                // For each text style of the referenced document: an SHX main font not found in
                // its SHX list is swapped for the default; an SHX style with no big font gets the
                // default Chinese big font; then any big font not found in the big-font list is
                // swapped for that default too. Update applies these changes to the style.
                foreach (vdTextstyle txtstyle in bdoc.TextStyles)
                {
                    string file =txtstyle.FontFile;
                    // The suffix test ignores case, so ".SHX" also matches; the Contains calls are
                    // also made to ignore case.
                    if (file.EndsWith(".shx", true, null))
                    {
                        if (!shxStyle.Contains(file, true))
                        {
                            txtstyle.FontFile = "Tssdeng.shx";//使用默认字体
                        }
                        file = txtstyle.BigFontFile;
                        if (file == "")
                        {
                            //如果无大字体，使用默认的中文大字体
                            txtstyle.BigFontFile = "Tssdchn.shx";
                        }
                    }
                    file = txtstyle.BigFontFile;
                    if (file != "")
                    {
                        if (!TrueTypeStyle.Contains(file, true))
                        {
                            //如果其大字体不在支持路径中存在，使用默认
                            txtstyle.BigFontFile = "Tssdchn.shx";
                        }
                    }
                    txtstyle.Update();
                }
            }
            // On the normal path the working directory goes back to what it was before Open; the
            // catch block above does the same on failure.
            Environment.CurrentDirectory = curDir;  
        }

        private void btn_Line_Click(object sender, EventArgs e)
        {
            LineComp();
        }

        private void btn_PLine_Click(object sender, EventArgs e)
        {
            PLineComp();
        }

        private void btn_Arc_Click(object sender, EventArgs e)
        {
            ArcComp();
        }

        private void btn_Point_Click(object sender, EventArgs e)
        {
            PointComp();
        }

        // 取消整体绘图功能
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            DrawCancel();
        }

        // 点连线绘图
        private void btn_PointAddLine_Click(object sender, EventArgs e)
        {
            PointLineComp();
        }

        // 垂直线绘图
        private void btn_VerticalLine_Click(object sender, EventArgs e)
        {
            VerticalLineComp();
        }

        // 二点线绘图
        private void btn_P2Line_Click(object sender, EventArgs e)
        {
            P2LineComp();
        }

        /// <summary>
        /// Needs a current component row whose template shapeType is not 1. The line type then
        /// chooses the routine: round pipe (CirclePige) draws a single pipe, square pipe draws a
        /// square line, and any other type draws a round line. Each branch sets the height form to
        /// the common mode. PLineComp, ArcComp and P2LineComp follow the same pattern with their
        /// own continuous, arc and two-point routines.
        /// </summary>
        public void LineComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawLineType lType = GetLineType();
            if (lType == DrawLineType.CirclePige)
            {
                this.DrawSingleFG();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else if (lType == DrawLineType.SquarePige)
            {
                this.DrawSquareLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else
            {
                this.DrawCircleLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
        }
        public void PLineComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawLineType lType = GetLineType();
            if (lType == DrawLineType.CirclePige)
            {
                this.DrawContinueFG();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else if (lType == DrawLineType.SquarePige)
            {
                this.DrawContinueSquareLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else
            {
                this.DrawContinueCircleLine(); 
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
        }
        public void ArcComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawLineType lType = GetLineType();
            if (lType == DrawLineType.CirclePige)
            {
                this.DrawContinueArcFG();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else if (lType == DrawLineType.SquarePige)
            {
                this.DrawContinueSquareArc();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else
            {
                this.DrawContinueArc();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
        }
        /// <summary>
        /// The reverse guard from the line commands: point drawing is refused when shapeType is 2,
        /// so a template with shapeType 1 can draw points but not lines.
        /// </summary>
        public void PointComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 2) return;//不是点图元型
            this.DrawPoint();
            SetFrmHeightStyle(frmHeight.ShowType.enCommon);
        }

        //管线图元型
        public void PointLineComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawLineType lType = GetLineType();
            if (lType == DrawLineType.CirclePige)
            {
                this.DrawPointCircleLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else if (lType == DrawLineType.SquarePige)
            {
                this.DrawPointSquareLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else
            {
                this.DrawPointCircleLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
        }
        
        //管线图元型
        public void VerticalLineComp()
        {
            // Does not look at the line type. It always draws continuous vertical segments and
            // switches the height form to its vertical mode instead of the common one.
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawContinueLg();
            SetFrmHeightStyle(frmHeight.ShowType.enVertical);
        }

        //管线图元型
        public void P2LineComp()
        {
            if (CurBaseRow == null) return;
            if (CurBaseRow.CompTemplateRow.shapeType == 1) return;//不是管线图元型
            DrawLineType lType = GetLineType();
            if (lType == DrawLineType.CirclePige)
            {
                this.DrawP2CircleLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else if (lType == DrawLineType.SquarePige)
            {
                this.DrawP2SquareLine();
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
            else
            {
                this.DrawP2CircleLine(); 
                SetFrmHeightStyle(frmHeight.ShowType.enCommon);
            }
        }

        //在vDraw一个实体被放入图形后


        void vDraw1_AddItem(object obj, ref bool Cancel)
        {
            // When the undo stack is empty, a disabled entry is pushed first. Then the type of the
            // added object decides the pushed flag: point and base-line objects enable undo
            // recording, and anything else disables it for this add.
            if (vDraw.ActiveDocument.UndoHistory.UndoStackLength == 0)
                //记录空动作
                vDraw.ActiveDocument.UndoHistory.PushEnable(false);
            if (obj is PointClass || obj is BaseLine)
                //记录Push动作
                vDraw.ActiveDocument.UndoHistory.PushEnable(true);
            else
                //强制执行下一个动作为空动作
                vDraw.ActiveDocument.UndoHistory.PushEnable(false);
        }

        /// <summary>
        /// Undoes the flag pushed in vDraw1_AddItem once the item is placed. It then clears the
        /// redo stack, because a new addition makes earlier undone actions invalid, before passing
        /// the object on for processing.
        /// </summary>
        private void vDraw1_AfterAddItem(object obj)
        {
            //让下一个动作执行
            vDraw.ActiveDocument.UndoHistory.PopEnable();
            //取消redo栈中的所有动作
            vDraw.ActiveDocument.UndoHistory.ClearRedoStack();

            VdrawAfterAddItem(obj);
        }


        private void vDraw1_vdMouseWheel(System.Windows.Forms.MouseEventArgs e, ref bool cancel)
        {
            //设置视野放大比例
            if (vDraw.ActiveDocument.ViewSize < 0.1 && e.Delta > 0)
                cancel = true;
            else if (vDraw.ActiveDocument.ViewSize >= 7.114427415e+09 && e.Delta < 0)
                cancel = true;
        }
    }
}
