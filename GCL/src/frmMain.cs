/*
 * Acts as the main window of a drawing-based quantity program. It builds the menus, toolbar and
 * status bar, and hosts a project control whose drawing surface, property view and report view
 * share one typed dataset. When the window is first shown it loads a project: module data from a
 * shared XML file, user rows merged in from the project folder, and a working mdb copied fresh
 * from a template. Saving pushes the active drawing and the global display settings into the
 * dataset and writes the user tables back to the project folder. A timer repeats the save and zips
 * a backup, and a second timer checks the licence and quits on failure. Menu and toolbar enable
 * states follow the active project tab and whether a drawing is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using CProjectManage;
using System.IO;
using DevComponents.DotNetBar;
using CGCLDataService;
using DevComponents.DotNetBar.Rendering;

namespace GCL
{
    /// <summary>
    /// Derives from WelmeDex.FormBase. The style methods below set its RibbonControl colour table
    /// and its static ColorScheme.
    /// </summary>
    public class frmMain : WelmeDex.FormBase
    {

        #region variables
        /// <summary>
        /// Owns the bar manager, both image lists and both timers, so disposing it in Dispose
        /// releases them with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Dispatches the shortcut keys listed in InitializeComponent and owns the eight dock sites
        /// around the client area.
        /// </summary>
        private DevComponents.DotNetBar.DotNetBarManager dotNetBarManager1;
        private DevComponents.DotNetBar.DockSite dockSite4;
        private DevComponents.DotNetBar.DockSite dockSite1;
        private DevComponents.DotNetBar.DockSite dockSite2;
        private DevComponents.DotNetBar.DockSite dockSite3;
        private DevComponents.DotNetBar.Bar bar2;
        /// <summary>
        /// The designer text is only a placeholder. ProjectInit hands these two labels to the
        /// drawing surface, which writes into them from then on.
        /// </summary>
        private DevComponents.DotNetBar.LabelItem vDrawMouseX;
        private DevComponents.DotNetBar.LabelItem vDrawMouseY;
        /// <summary>
        /// LoadProject overwrites the designer caption with the current project name each time a
        /// project is loaded.
        /// </summary>
        private DevComponents.DotNetBar.LabelItem lbzy;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        /// <summary>
        /// ProjectInit passes this label to the drawing surface, which owns its text after that.
        /// </summary>
        private DevComponents.DotNetBar.LabelItem curFloorDesc;
       
        /// <summary>
        /// After each load it shows the pricing mode that InitSysVars read from the ProjectInfo
        /// table.
        /// </summary>
        private DevComponents.DotNetBar.LabelItem lbqd;
        /// <summary>
        /// The constructor and LoadProject both step this bar, and the drawing surface receives it
        /// in ProjectInit for its own progress.
        /// </summary>
        private DevComponents.DotNetBar.ProgressBarItem ProProgress;
        private DevComponents.DotNetBar.Bar bar4;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem mbtn_NewProject;
        private DevComponents.DotNetBar.ButtonItem mbtn_OpenProject;
        private DevComponents.DotNetBar.ButtonItem mbtn_SaveProject;
        private DevComponents.DotNetBar.ButtonItem buttonItem56;
        private DevComponents.DotNetBar.ButtonItem buttonItem86;
        private DevComponents.DotNetBar.ButtonItem buttonItem25;
        private DevComponents.DotNetBar.ButtonItem buttonItem26;
        private DevComponents.DotNetBar.ButtonItem buttonItem27;
        private DevComponents.DotNetBar.ButtonItem buttonItem29;
        private DevComponents.DotNetBar.ButtonItem buttonItem30;
        private DevComponents.DotNetBar.ButtonItem mbtn_退出;
        private DevComponents.DotNetBar.ButtonItem mbtn_编辑;
        private DevComponents.DotNetBar.ButtonItem mbtn_恢复;
        private DevComponents.DotNetBar.ButtonItem mbtn_撤消;
        private DevComponents.DotNetBar.ButtonItem buttonItem32;
        private DevComponents.DotNetBar.ButtonItem buttonItem33;
        private DevComponents.DotNetBar.ButtonItem buttonItem34;
        private DevComponents.DotNetBar.ButtonItem buttonItem35;
        private DevComponents.DotNetBar.ButtonItem mbtn_绘图;
        private DevComponents.DotNetBar.ButtonItem mbtn_点加线;
        private DevComponents.DotNetBar.ButtonItem mbtn_直线;
        private DevComponents.DotNetBar.ButtonItem mbtn_折线;
        private DevComponents.DotNetBar.ButtonItem mbtn_弧;
        private DevComponents.DotNetBar.ButtonItem mbtn_立管;
        private DevComponents.DotNetBar.ButtonItem mbtn_绘点;
        private DevComponents.DotNetBar.ButtonItem mbtn_修改;
        private DevComponents.DotNetBar.ButtonItem mbtn_Copy;
        private DevComponents.DotNetBar.ButtonItem mbtn_Move;
        private DevComponents.DotNetBar.ButtonItem mbtn_Mirror;
        private DevComponents.DotNetBar.ButtonItem mbtn_Array;
        private DevComponents.DotNetBar.ButtonItem mbtn_Rotate;
        private DevComponents.DotNetBar.ButtonItem mbtn_设置;
        private DevComponents.DotNetBar.ButtonItem mbtn_工程设置;
        private DevComponents.DotNetBar.ButtonItem mbtn_系统设置;
        private DevComponents.DotNetBar.ButtonItem mbtn_ViewSet;
        private DevComponents.DotNetBar.ButtonItem btn_Vista;
        private DevComponents.DotNetBar.ButtonItem btn_Blue;
        private DevComponents.DotNetBar.ButtonItem btn_Black;
        private DevComponents.DotNetBar.ButtonItem btn_Silver;
        private DevComponents.DotNetBar.ButtonItem buttonItem91;
        private DevComponents.DotNetBar.ButtonItem buttonItem92;
        private DevComponents.DotNetBar.ButtonItem buttonItem93;
        private DevComponents.DotNetBar.ButtonItem buttonItem94;
        private DevComponents.DotNetBar.ButtonItem buttonItem95;
        private DevComponents.DotNetBar.ButtonItem buttonItem96;
        private DevComponents.DotNetBar.ButtonItem buttonItem97;
        private DevComponents.DotNetBar.ButtonItem buttonItem104;
        private DevComponents.DotNetBar.ButtonItem buttonItem105;
        private DevComponents.DotNetBar.ButtonItem mbtn_工具;
        private DevComponents.DotNetBar.ButtonItem buttonItem98;
        private DevComponents.DotNetBar.ButtonItem mbtn_导入导出构件;
        private DevComponents.DotNetBar.ButtonItem buttonItem60;
        private DevComponents.DotNetBar.ButtonItem buttonItem61;
        private DevComponents.DotNetBar.ButtonItem buttonItem62;
        private DevComponents.DotNetBar.ButtonItem buttonItem99;
        private DevComponents.DotNetBar.ButtonItem buttonItem100;
        private DevComponents.DotNetBar.ButtonItem mbtn_量测长度;
        private DevComponents.DotNetBar.ButtonItem mbtn_视图;
        private DevComponents.DotNetBar.ButtonItem mbtn_二维平面;
        private DevComponents.DotNetBar.ButtonItem mbtn_三维渲染;
        private DevComponents.DotNetBar.ButtonItem mbtn_三维线框;
        private DevComponents.DotNetBar.ButtonItem mbtn_动态预览;
        private DevComponents.DotNetBar.ButtonItem mbtn_区域三维;
        private DevComponents.DotNetBar.ButtonItem buttonItem68;
        private DevComponents.DotNetBar.ButtonItem buttonItem80;
        private DevComponents.DotNetBar.ButtonItem buttonItem81;
        private DevComponents.DotNetBar.ButtonItem buttonItem82;
        private DevComponents.DotNetBar.ButtonItem mbtn_协同;
        private DevComponents.DotNetBar.ButtonItem buttonItem88;
        private DevComponents.DotNetBar.ButtonItem buttonItem89;
        private DevComponents.DotNetBar.ButtonItem buttonItem90;
        private DevComponents.DotNetBar.ButtonItem mbtn_帮助;
        private DevComponents.DotNetBar.ButtonItem mbtn_联机帮助;
        private DevComponents.DotNetBar.ButtonItem mbtn_著作权声明;
        private DevComponents.DotNetBar.ButtonItem buttonItem71;
        /// <summary>
        /// Both Tag and Text are bound to application settings. The click handler opens whatever
        /// the Tag holds, so the address comes from settings and is not fixed in code.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem mbtn_CompanyLink;
        private DevComponents.DotNetBar.ButtonItem buttonItem73;
        private DevComponents.DotNetBar.ButtonItem mbtn_关于;
        /// <summary>
        /// SetBarButtonEnable iterates this toolbar's items and skips the ones whose Tag names New,
        /// Open, Save or Recalculate, so those Tags must stay unchanged.
        /// </summary>
        private DevComponents.DotNetBar.Bar bar6;
        private DevComponents.DotNetBar.ButtonItem btn_NewProject;
        private DevComponents.DotNetBar.ButtonItem btn_OpenProject;
        private DevComponents.DotNetBar.ButtonItem btn_SaveProject;
        private DevComponents.DotNetBar.ButtonItem btn_打印图纸;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem btn_系统设置;
        private DevComponents.DotNetBar.ButtonItem btn_查找构件;
        private DevComponents.DotNetBar.ButtonItem btn_撤消;
        private DevComponents.DotNetBar.ButtonItem btn_恢复;
        private DevComponents.DotNetBar.ButtonItem btn_正交;
        private DevComponents.DotNetBar.ButtonItem btn_ViewSet;
        private DevComponents.DotNetBar.ButtonItem btn_移动图纸;
        private DevComponents.DotNetBar.ButtonItem btn_构件长度;
        private DevComponents.DotNetBar.ButtonItem btn_构件名称;
        private DevComponents.DotNetBar.ButtonItem btn_构件信息;
        private DevComponents.DotNetBar.ButtonItem btn_设置标高;
        private DevComponents.DotNetBar.ButtonItem btn_放大;
        private DevComponents.DotNetBar.ButtonItem btn_缩小;
        private DevComponents.DotNetBar.ButtonItem buttonItem38;
        private DevComponents.DotNetBar.ButtonItem btn_Help;
        private DevComponents.DotNetBar.DockSite dockSite8;
        private DevComponents.DotNetBar.DockSite dockSite5;
        private DevComponents.DotNetBar.DockSite dockSite6;
        private DevComponents.DotNetBar.DockSite dockSite7;
        /// <summary>
        /// Fills the client area. Load places the project control here.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// Stays null until Load runs. Every handler that reaches GP1.Story1 therefore depends on
        /// Load having completed first.
        /// </summary>
        private GCLControls.GCLPorject GP1 = null;
        /// <summary>
        /// Replaced by a new instance on every project load and exposed through the DataSet
        /// property.
        /// </summary>
        private GCLDataSet ds = null;
        
        /// <summary>
        /// 加密锁对象
        /// </summary>
        private static CDogControl.DogClass dog = null;
        
        private DevComponents.DotNetBar.ButtonItem mbtn_测试菜单;
        private DevComponents.DotNetBar.ButtonItem buttonItem101;
        private DevComponents.DotNetBar.ButtonItem buttonItem102;
        private DevComponents.DotNetBar.ButtonItem buttonItem58;
        private DevComponents.DotNetBar.ButtonItem buttonItem103;
        private DevComponents.DotNetBar.ButtonItem buttonItem106;
        private DevComponents.DotNetBar.ButtonItem buttonItem107;
        private DevComponents.DotNetBar.ButtonItem buttonItem109;
        private DevComponents.DotNetBar.ButtonItem buttonItem110;
        /// <summary>
        /// Started in the constructor with a one-minute interval. Each tick runs CheckDog.
        /// </summary>
        private System.Windows.Forms.Timer timerCheckDog;
        /// <summary>
        /// Its interval is set from the global SaveInterval in SetSaveInterval. Each tick saves the
        /// project and then backs it up.
        /// </summary>
        private System.Windows.Forms.Timer timer_SaveInterval;
        private DevComponents.DotNetBar.ButtonItem buttonItem108;
        private DevComponents.DotNetBar.ButtonItem btn_Report;
        /// <summary>
        /// Set only for the duration of BackupProject.
        /// </summary>
        private bool isBackUping = false;

        private DevComponents.DotNetBar.ButtonItem btn_全屏缩放;
        private DevComponents.DotNetBar.ButtonItem btn_窗口缩放;
        private DevComponents.DotNetBar.ButtonItem btn_全部显示;
        private DevComponents.DotNetBar.ButtonItem mbtn_Delete;
        private System.Windows.Forms.ImageList imageList_bar6;
        private System.Windows.Forms.ImageList imageList_bar4;
        /// <summary>
        /// A hidden item that only carries the FormStyle setting in its bound Tag. SetFormStyle
        /// reads that Tag when the form is constructed.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btn_FormStyle;
        /// <summary>
        /// This item and the two after it start hidden. SetCustomerMenueVisible shows them
        /// depending on the window caption.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem mbtn_同望客服;
        private DevComponents.DotNetBar.ButtonItem mbtn_同望论坛;
        private DevComponents.DotNetBar.ButtonItem mbtn_更新说明;
        private DevComponents.DotNetBar.ButtonItem mbtn_沿桥架内敷设设置;
        #endregion variables
        #region designer
        /// <summary>
        /// Only the components container is disposed explicitly here. The base form disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout: a menu bar, a toolbar, a status bar, eight dock sites and the panel
        /// that hosts the project control. Several items share one handler: the hidden region 3D
        /// item uses the 3D render handler, and both the View Settings pair and the Parameter
        /// Settings pair share their handlers. Window zoom is wired to MouseDown rather than Click.
        /// The caption is bound to the Caption setting, and the constructor relies on that value
        /// being in place once this method returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.dotNetBarManager1 = new DevComponents.DotNetBar.DotNetBarManager(this.components);
            this.dockSite4 = new DevComponents.DotNetBar.DockSite();
            this.dockSite1 = new DevComponents.DotNetBar.DockSite();
            this.dockSite2 = new DevComponents.DotNetBar.DockSite();
            this.dockSite8 = new DevComponents.DotNetBar.DockSite();
            this.dockSite5 = new DevComponents.DotNetBar.DockSite();
            this.dockSite6 = new DevComponents.DotNetBar.DockSite();
            this.dockSite7 = new DevComponents.DotNetBar.DockSite();
            this.dockSite3 = new DevComponents.DotNetBar.DockSite();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.vDrawMouseX = new DevComponents.DotNetBar.LabelItem();
            this.vDrawMouseY = new DevComponents.DotNetBar.LabelItem();
            this.lbzy = new DevComponents.DotNetBar.LabelItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
            this.curFloorDesc = new DevComponents.DotNetBar.LabelItem();
            this.lbqd = new DevComponents.DotNetBar.LabelItem();
            this.ProProgress = new DevComponents.DotNetBar.ProgressBarItem();
            this.bar4 = new DevComponents.DotNetBar.Bar();
            this.imageList_bar4 = new System.Windows.Forms.ImageList(this.components);
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_NewProject = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_OpenProject = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_SaveProject = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem56 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem86 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem25 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem26 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem27 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem29 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem30 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_退出 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_编辑 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_撤消 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_恢复 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem32 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem33 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem34 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem35 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_绘图 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_绘点 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_点加线 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_直线 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_折线 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_弧 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_立管 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_修改 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Copy = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Delete = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Move = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Mirror = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Rotate = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_Array = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_设置 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_工程设置 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_系统设置 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_沿桥架内敷设设置 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_ViewSet = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Vista = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Blue = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Black = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Silver = new DevComponents.DotNetBar.ButtonItem();
            this.btn_FormStyle = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem91 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem92 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem93 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem94 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem95 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem96 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem97 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem104 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem105 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_工具 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem98 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_导入导出构件 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem60 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem61 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem62 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem99 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem100 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_量测长度 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_视图 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_二维平面 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_三维渲染 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_三维线框 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_动态预览 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_区域三维 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem68 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem80 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem81 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem82 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_协同 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem88 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem89 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem90 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_帮助 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_联机帮助 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_著作权声明 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem71 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_CompanyLink = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_同望客服 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_同望论坛 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_更新说明 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem73 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_关于 = new DevComponents.DotNetBar.ButtonItem();
            this.mbtn_测试菜单 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem101 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem102 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem58 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem103 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem106 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem107 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem109 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem110 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem108 = new DevComponents.DotNetBar.ButtonItem();
            this.bar6 = new DevComponents.DotNetBar.Bar();
            this.imageList_bar6 = new System.Windows.Forms.ImageList(this.components);
            this.btn_NewProject = new DevComponents.DotNetBar.ButtonItem();
            this.btn_OpenProject = new DevComponents.DotNetBar.ButtonItem();
            this.btn_SaveProject = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Report = new DevComponents.DotNetBar.ButtonItem();
            this.btn_打印图纸 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_撤消 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_恢复 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_ViewSet = new DevComponents.DotNetBar.ButtonItem();
            this.btn_系统设置 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_查找构件 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_正交 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_构件长度 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_构件名称 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_构件信息 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_设置标高 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_移动图纸 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_放大 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_缩小 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_全屏缩放 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_窗口缩放 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_全部显示 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem38 = new DevComponents.DotNetBar.ButtonItem();
            this.btn_Help = new DevComponents.DotNetBar.ButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.timerCheckDog = new System.Windows.Forms.Timer(this.components);
            this.timer_SaveInterval = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar6)).BeginInit();
            this.SuspendLayout();
            // 
            // dotNetBarManager1
            // 
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.F1);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlA);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlV);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.dotNetBarManager1.AutoDispatchShortcuts.Add(DevComponents.DotNetBar.eShortcut.Ins);
            this.dotNetBarManager1.BottomDockSite = this.dockSite4;
            this.dotNetBarManager1.DefinitionName = "";
            this.dotNetBarManager1.LeftDockSite = this.dockSite1;
            this.dotNetBarManager1.ParentForm = null;
            this.dotNetBarManager1.RightDockSite = this.dockSite2;
            this.dotNetBarManager1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.dotNetBarManager1.ToolbarBottomDockSite = this.dockSite8;
            this.dotNetBarManager1.ToolbarLeftDockSite = this.dockSite5;
            this.dotNetBarManager1.ToolbarRightDockSite = this.dockSite6;
            this.dotNetBarManager1.ToolbarTopDockSite = this.dockSite7;
            this.dotNetBarManager1.TopDockSite = this.dockSite3;
            this.dotNetBarManager1.UseGlobalColorScheme = true;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.Location = new System.Drawing.Point(0, 739);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(1014, 0);
            this.dockSite4.TabIndex = 28;
            this.dockSite4.TabStop = false;
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.Location = new System.Drawing.Point(0, 49);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(0, 690);
            this.dockSite1.TabIndex = 23;
            this.dockSite1.TabStop = false;
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.Location = new System.Drawing.Point(1014, 49);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 690);
            this.dockSite2.TabIndex = 25;
            this.dockSite2.TabStop = false;
            // 
            // dockSite8
            // 
            this.dockSite8.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite8.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite8.Location = new System.Drawing.Point(0, 739);
            this.dockSite8.Name = "dockSite8";
            this.dockSite8.Size = new System.Drawing.Size(1014, 0);
            this.dockSite8.TabIndex = 33;
            this.dockSite8.TabStop = false;
            // 
            // dockSite5
            // 
            this.dockSite5.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite5.Location = new System.Drawing.Point(0, 49);
            this.dockSite5.Name = "dockSite5";
            this.dockSite5.Size = new System.Drawing.Size(0, 690);
            this.dockSite5.TabIndex = 30;
            this.dockSite5.TabStop = false;
            // 
            // dockSite6
            // 
            this.dockSite6.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite6.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite6.Location = new System.Drawing.Point(1014, 49);
            this.dockSite6.Name = "dockSite6";
            this.dockSite6.Size = new System.Drawing.Size(0, 690);
            this.dockSite6.TabIndex = 31;
            this.dockSite6.TabStop = false;
            // 
            // dockSite7
            // 
            this.dockSite7.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite7.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite7.Location = new System.Drawing.Point(0, 49);
            this.dockSite7.Name = "dockSite7";
            this.dockSite7.Size = new System.Drawing.Size(1014, 0);
            this.dockSite7.TabIndex = 32;
            this.dockSite7.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.Location = new System.Drawing.Point(0, 49);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(1014, 0);
            this.dockSite3.TabIndex = 27;
            this.dockSite3.TabStop = false;
            // 
            // bar2
            // 
            this.bar2.AccessibleDescription = "DotNetBar Bar (bar2)";
            this.bar2.AccessibleName = "DotNetBar Bar";
            this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar2.AntiAlias = true;
            this.bar2.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.bar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar2.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.vDrawMouseX,
            this.vDrawMouseY,
            this.lbzy,
            this.curFloorDesc,
            this.lbqd,
            this.ProProgress});
            this.bar2.ItemSpacing = 2;
            this.bar2.Location = new System.Drawing.Point(0, 716);
            this.bar2.Name = "bar2";
            this.bar2.Size = new System.Drawing.Size(1014, 23);
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar2.TabIndex = 29;
            this.bar2.TabStop = false;
            this.bar2.Text = "barStatus";
            // 
            // vDrawMouseX
            // 
            this.vDrawMouseX.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.vDrawMouseX.Name = "vDrawMouseX";
            this.vDrawMouseX.Text = "X= 30000.000";
            // 
            // vDrawMouseY
            // 
            this.vDrawMouseY.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.vDrawMouseY.Name = "vDrawMouseY";
            this.vDrawMouseY.PaddingLeft = 2;
            this.vDrawMouseY.PaddingRight = 2;
            this.vDrawMouseY.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.vDrawMouseY.Text = "Y= 400000.000";
            // 
            // lbzy
            // 
            this.lbzy.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lbzy.Name = "lbzy";
            this.lbzy.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem2,
            this.labelItem3});
            this.lbzy.Text = "当前工程:";
            // 
            // labelItem2
            // 
            this.labelItem2.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.PaddingLeft = 2;
            this.labelItem2.PaddingRight = 2;
            this.labelItem2.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.labelItem2.Text = "清单模式";
            // 
            // labelItem3
            // 
            this.labelItem3.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Text = "当前楼层：地下二层\\图形1";
            // 
            // curFloorDesc
            // 
            this.curFloorDesc.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.curFloorDesc.Name = "curFloorDesc";
            this.curFloorDesc.Text = "当前楼层：地下二层\\图形1";
            // 
            // lbqd
            // 
            this.lbqd.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.lbqd.Name = "lbqd";
            this.lbqd.PaddingLeft = 2;
            this.lbqd.PaddingRight = 2;
            this.lbqd.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.lbqd.Text = "清单模式";
            // 
            // ProProgress
            // 
            this.ProProgress.ChunkGradientAngle = 0F;
            this.ProProgress.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.ProProgress.Name = "ProProgress";
            this.ProProgress.RecentlyUsed = false;
            this.ProProgress.Stretch = true;
            this.ProProgress.Width = 200;
            // 
            // bar4
            // 
            this.bar4.AccessibleDescription = "DotNetBar Bar (bar4)";
            this.bar4.AccessibleName = "DotNetBar Bar";
            this.bar4.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.bar4.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar4.Images = this.imageList_bar4;
            this.bar4.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem2,
            this.mbtn_编辑,
            this.mbtn_绘图,
            this.mbtn_修改,
            this.mbtn_设置,
            this.mbtn_工具,
            this.mbtn_视图,
            this.mbtn_协同,
            this.mbtn_帮助,
            this.mbtn_测试菜单});
            this.bar4.Location = new System.Drawing.Point(0, 0);
            this.bar4.MenuBar = true;
            this.bar4.Name = "bar4";
            this.bar4.Size = new System.Drawing.Size(1014, 24);
            this.bar4.Stretch = true;
            this.bar4.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar4.TabIndex = 24;
            this.bar4.TabStop = false;
            this.bar4.Text = "bar4";
            // 
            // imageList_bar4
            // 
            this.imageList_bar4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_bar4.ImageStream")));
            this.imageList_bar4.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_bar4.Images.SetKeyName(0, "线.ico");
            this.imageList_bar4.Images.SetKeyName(1, "折线.ico");
            this.imageList_bar4.Images.SetKeyName(2, "帮助.ico");
            this.imageList_bar4.Images.SetKeyName(3, "保存.ico");
            this.imageList_bar4.Images.SetKeyName(4, "弧.ico");
            this.imageList_bar4.Images.SetKeyName(5, "立管.ico");
            this.imageList_bar4.Images.SetKeyName(6, "移动.ico");
            this.imageList_bar4.Images.SetKeyName(7, "阵列.ico");
            this.imageList_bar4.Images.SetKeyName(8, "复制.ico");
            this.imageList_bar4.Images.SetKeyName(9, "镜像.ico");
            this.imageList_bar4.Images.SetKeyName(10, "旋转.ico");
            this.imageList_bar4.Images.SetKeyName(11, "新建.ico");
            this.imageList_bar4.Images.SetKeyName(12, "打开.ico");
            this.imageList_bar4.Images.SetKeyName(13, "撤销.ico");
            this.imageList_bar4.Images.SetKeyName(14, "恢复.ico");
            this.imageList_bar4.Images.SetKeyName(15, "删除.ico");
            this.imageList_bar4.Images.SetKeyName(16, "删除-1.ico");
            // 
            // buttonItem2
            // 
            this.buttonItem2.ImagePaddingHorizontal = 8;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_NewProject,
            this.mbtn_OpenProject,
            this.mbtn_SaveProject,
            this.buttonItem56,
            this.buttonItem86,
            this.buttonItem25,
            this.buttonItem26,
            this.buttonItem27,
            this.buttonItem29,
            this.buttonItem30,
            this.mbtn_退出});
            this.buttonItem2.Text = "文件(&F)";
            // 
            // mbtn_NewProject
            // 
            this.mbtn_NewProject.ImageIndex = 11;
            this.mbtn_NewProject.ImagePaddingHorizontal = 8;
            this.mbtn_NewProject.Name = "mbtn_NewProject";
            this.mbtn_NewProject.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlN);
            this.mbtn_NewProject.Text = "新建";
            this.mbtn_NewProject.Click += new System.EventHandler(this.btn_NewProject_Click);
            // 
            // mbtn_OpenProject
            // 
            this.mbtn_OpenProject.ImageIndex = 12;
            this.mbtn_OpenProject.ImagePaddingHorizontal = 8;
            this.mbtn_OpenProject.Name = "mbtn_OpenProject";
            this.mbtn_OpenProject.Text = "打开";
            this.mbtn_OpenProject.Click += new System.EventHandler(this.btn_OpenProject_Click);
            // 
            // mbtn_SaveProject
            // 
            this.mbtn_SaveProject.ImageIndex = 3;
            this.mbtn_SaveProject.ImagePaddingHorizontal = 8;
            this.mbtn_SaveProject.Name = "mbtn_SaveProject";
            this.mbtn_SaveProject.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlS);
            this.mbtn_SaveProject.Text = "保存";
            this.mbtn_SaveProject.Click += new System.EventHandler(this.btn_SaveProject_Click);
            // 
            // buttonItem56
            // 
            this.buttonItem56.BeginGroup = true;
            this.buttonItem56.ImagePaddingHorizontal = 8;
            this.buttonItem56.Name = "buttonItem56";
            this.buttonItem56.Text = "打开压缩格式";
            this.buttonItem56.Visible = false;
            // 
            // buttonItem86
            // 
            this.buttonItem86.ImagePaddingHorizontal = 8;
            this.buttonItem86.Name = "buttonItem86";
            this.buttonItem86.Text = "另外为压缩格式";
            this.buttonItem86.Visible = false;
            // 
            // buttonItem25
            // 
            this.buttonItem25.BeginGroup = true;
            this.buttonItem25.ImagePaddingHorizontal = 8;
            this.buttonItem25.Name = "buttonItem25";
            this.buttonItem25.Text = "工程1";
            this.buttonItem25.Visible = false;
            // 
            // buttonItem26
            // 
            this.buttonItem26.ImagePaddingHorizontal = 8;
            this.buttonItem26.Name = "buttonItem26";
            this.buttonItem26.Text = "工程2";
            this.buttonItem26.Visible = false;
            // 
            // buttonItem27
            // 
            this.buttonItem27.ImagePaddingHorizontal = 8;
            this.buttonItem27.Name = "buttonItem27";
            this.buttonItem27.Text = "工程3";
            this.buttonItem27.Visible = false;
            // 
            // buttonItem29
            // 
            this.buttonItem29.ImagePaddingHorizontal = 8;
            this.buttonItem29.Name = "buttonItem29";
            this.buttonItem29.Text = "工程4";
            this.buttonItem29.Visible = false;
            // 
            // buttonItem30
            // 
            this.buttonItem30.ImagePaddingHorizontal = 8;
            this.buttonItem30.Name = "buttonItem30";
            this.buttonItem30.Text = "工程5";
            this.buttonItem30.Visible = false;
            // 
            // mbtn_退出
            // 
            this.mbtn_退出.BeginGroup = true;
            this.mbtn_退出.ImagePaddingHorizontal = 8;
            this.mbtn_退出.Name = "mbtn_退出";
            this.mbtn_退出.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlQ);
            this.mbtn_退出.Text = "退出";
            this.mbtn_退出.Click += new System.EventHandler(this.mbtn_退出_Click);
            // 
            // mbtn_编辑
            // 
            this.mbtn_编辑.ImagePaddingHorizontal = 8;
            this.mbtn_编辑.Name = "mbtn_编辑";
            this.mbtn_编辑.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_撤消,
            this.mbtn_恢复,
            this.buttonItem32,
            this.buttonItem33,
            this.buttonItem34,
            this.buttonItem35});
            this.mbtn_编辑.Text = "编辑(&E)";
            // 
            // mbtn_撤消
            // 
            this.mbtn_撤消.ImageIndex = 13;
            this.mbtn_撤消.ImagePaddingHorizontal = 8;
            this.mbtn_撤消.Name = "mbtn_撤消";
            this.mbtn_撤消.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlZ);
            this.mbtn_撤消.Text = "撤消";
            this.mbtn_撤消.Tooltip = "撤消";
            this.mbtn_撤消.Click += new System.EventHandler(this.btn_撤消_Click);
            // 
            // mbtn_恢复
            // 
            this.mbtn_恢复.ImageIndex = 14;
            this.mbtn_恢复.ImagePaddingHorizontal = 8;
            this.mbtn_恢复.Name = "mbtn_恢复";
            this.mbtn_恢复.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlY);
            this.mbtn_恢复.Text = "恢复";
            this.mbtn_恢复.Tooltip = "恢复";
            this.mbtn_恢复.Click += new System.EventHandler(this.btn_恢复_Click);
            // 
            // buttonItem32
            // 
            this.buttonItem32.BeginGroup = true;
            this.buttonItem32.ImagePaddingHorizontal = 8;
            this.buttonItem32.Name = "buttonItem32";
            this.buttonItem32.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlX);
            this.buttonItem32.Text = "剪切";
            this.buttonItem32.Visible = false;
            // 
            // buttonItem33
            // 
            this.buttonItem33.ImagePaddingHorizontal = 8;
            this.buttonItem33.Name = "buttonItem33";
            this.buttonItem33.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlC);
            this.buttonItem33.Text = "复制";
            this.buttonItem33.Visible = false;
            // 
            // buttonItem34
            // 
            this.buttonItem34.ImagePaddingHorizontal = 8;
            this.buttonItem34.Name = "buttonItem34";
            this.buttonItem34.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.CtrlP);
            this.buttonItem34.Text = "粘贴";
            this.buttonItem34.Visible = false;
            // 
            // buttonItem35
            // 
            this.buttonItem35.ImagePaddingHorizontal = 8;
            this.buttonItem35.Name = "buttonItem35";
            this.buttonItem35.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.Del);
            this.buttonItem35.Text = "删除";
            this.buttonItem35.Visible = false;
            // 
            // mbtn_绘图
            // 
            this.mbtn_绘图.ImagePaddingHorizontal = 8;
            this.mbtn_绘图.Name = "mbtn_绘图";
            this.mbtn_绘图.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_绘点,
            this.mbtn_点加线,
            this.mbtn_直线,
            this.mbtn_折线,
            this.mbtn_弧,
            this.mbtn_立管});
            this.mbtn_绘图.Text = "绘图(&D)";
            // 
            // mbtn_绘点
            // 
            this.mbtn_绘点.ImagePaddingHorizontal = 8;
            this.mbtn_绘点.Name = "mbtn_绘点";
            this.mbtn_绘点.Text = "绘点";
            this.mbtn_绘点.Click += new System.EventHandler(this.mbtn_绘点_Click);
            // 
            // mbtn_点加线
            // 
            this.mbtn_点加线.BeginGroup = true;
            this.mbtn_点加线.ImagePaddingHorizontal = 8;
            this.mbtn_点加线.Name = "mbtn_点加线";
            this.mbtn_点加线.Text = "点加线";
            this.mbtn_点加线.Click += new System.EventHandler(this.mbtn_点绘线_Click);
            // 
            // mbtn_直线
            // 
            this.mbtn_直线.ImageIndex = 0;
            this.mbtn_直线.ImagePaddingHorizontal = 8;
            this.mbtn_直线.Name = "mbtn_直线";
            this.mbtn_直线.Text = "直线";
            this.mbtn_直线.Click += new System.EventHandler(this.mbtn_直线_Click);
            // 
            // mbtn_折线
            // 
            this.mbtn_折线.ImageIndex = 1;
            this.mbtn_折线.ImagePaddingHorizontal = 8;
            this.mbtn_折线.Name = "mbtn_折线";
            this.mbtn_折线.Text = "折线";
            this.mbtn_折线.Click += new System.EventHandler(this.mbtn_折线_Click);
            // 
            // mbtn_弧
            // 
            this.mbtn_弧.ImageIndex = 4;
            this.mbtn_弧.ImagePaddingHorizontal = 8;
            this.mbtn_弧.Name = "mbtn_弧";
            this.mbtn_弧.Text = "弧";
            this.mbtn_弧.Click += new System.EventHandler(this.mbtn_弧_Click);
            // 
            // mbtn_立管
            // 
            this.mbtn_立管.ImageIndex = 5;
            this.mbtn_立管.ImagePaddingHorizontal = 8;
            this.mbtn_立管.Name = "mbtn_立管";
            this.mbtn_立管.Text = "立管";
            this.mbtn_立管.Click += new System.EventHandler(this.mbtn_立管_Click);
            // 
            // mbtn_修改
            // 
            this.mbtn_修改.ImagePaddingHorizontal = 8;
            this.mbtn_修改.Name = "mbtn_修改";
            this.mbtn_修改.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_Copy,
            this.mbtn_Delete,
            this.mbtn_Move,
            this.mbtn_Mirror,
            this.mbtn_Rotate,
            this.mbtn_Array});
            this.mbtn_修改.Text = "修改(&M)";
            // 
            // mbtn_Copy
            // 
            this.mbtn_Copy.ImageIndex = 8;
            this.mbtn_Copy.ImagePaddingHorizontal = 8;
            this.mbtn_Copy.Name = "mbtn_Copy";
            this.mbtn_Copy.Text = "复制";
            this.mbtn_Copy.Click += new System.EventHandler(this.mbtn_Copy_Click);
            // 
            // mbtn_Delete
            // 
            this.mbtn_Delete.ImageIndex = 16;
            this.mbtn_Delete.ImagePaddingHorizontal = 8;
            this.mbtn_Delete.Name = "mbtn_Delete";
            this.mbtn_Delete.Text = "删除";
            this.mbtn_Delete.Click += new System.EventHandler(this.mbtn_Delete_Click);
            // 
            // mbtn_Move
            // 
            this.mbtn_Move.ImageIndex = 6;
            this.mbtn_Move.ImagePaddingHorizontal = 8;
            this.mbtn_Move.Name = "mbtn_Move";
            this.mbtn_Move.Text = "移动";
            this.mbtn_Move.Click += new System.EventHandler(this.mbtn_Move_Click);
            // 
            // mbtn_Mirror
            // 
            this.mbtn_Mirror.ImageIndex = 9;
            this.mbtn_Mirror.ImagePaddingHorizontal = 8;
            this.mbtn_Mirror.Name = "mbtn_Mirror";
            this.mbtn_Mirror.Text = "镜像";
            this.mbtn_Mirror.Click += new System.EventHandler(this.mbtn_Mirror_Click);
            // 
            // mbtn_Rotate
            // 
            this.mbtn_Rotate.ImageIndex = 10;
            this.mbtn_Rotate.ImagePaddingHorizontal = 8;
            this.mbtn_Rotate.Name = "mbtn_Rotate";
            this.mbtn_Rotate.Text = "旋转";
            this.mbtn_Rotate.Click += new System.EventHandler(this.mbtn_Rotate_Click);
            // 
            // mbtn_Array
            // 
            this.mbtn_Array.BeginGroup = true;
            this.mbtn_Array.ImageIndex = 7;
            this.mbtn_Array.ImagePaddingHorizontal = 8;
            this.mbtn_Array.Name = "mbtn_Array";
            this.mbtn_Array.Text = "阵列";
            this.mbtn_Array.Click += new System.EventHandler(this.mbtn_Array_Click);
            // 
            // mbtn_设置
            // 
            this.mbtn_设置.ImagePaddingHorizontal = 8;
            this.mbtn_设置.Name = "mbtn_设置";
            this.mbtn_设置.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_工程设置,
            this.mbtn_系统设置,
            this.mbtn_沿桥架内敷设设置,
            this.mbtn_ViewSet,
            this.btn_Vista,
            this.btn_Blue,
            this.btn_Black,
            this.btn_Silver,
            this.btn_FormStyle,
            this.buttonItem91,
            this.buttonItem92,
            this.buttonItem93,
            this.buttonItem94,
            this.buttonItem95,
            this.buttonItem96,
            this.buttonItem97,
            this.buttonItem104,
            this.buttonItem105});
            this.mbtn_设置.Text = "设置(&S)";
            // 
            // mbtn_工程设置
            // 
            this.mbtn_工程设置.ImagePaddingHorizontal = 8;
            this.mbtn_工程设置.Name = "mbtn_工程设置";
            this.mbtn_工程设置.Text = "工程设置";
            this.mbtn_工程设置.Click += new System.EventHandler(this.mbtn_工程设置_Click);
            // 
            // mbtn_系统设置
            // 
            this.mbtn_系统设置.ImagePaddingHorizontal = 8;
            this.mbtn_系统设置.Name = "mbtn_系统设置";
            this.mbtn_系统设置.Text = "参数设置";
            this.mbtn_系统设置.Tooltip = "参数设置";
            this.mbtn_系统设置.Click += new System.EventHandler(this.mbtn_系统设置_Click);
            // 
            // mbtn_沿桥架内敷设设置
            // 
            this.mbtn_沿桥架内敷设设置.ImagePaddingHorizontal = 8;
            this.mbtn_沿桥架内敷设设置.Name = "mbtn_沿桥架内敷设设置";
            this.mbtn_沿桥架内敷设设置.Text = "沿桥架内敷设设置";
            this.mbtn_沿桥架内敷设设置.Click += new System.EventHandler(this.mbtn_沿桥架内敷设设置_Click);
            // 
            // mbtn_ViewSet
            // 
            this.mbtn_ViewSet.BeginGroup = true;
            this.mbtn_ViewSet.ImagePaddingHorizontal = 8;
            this.mbtn_ViewSet.Name = "mbtn_ViewSet";
            this.mbtn_ViewSet.Text = "显示设置";
            this.mbtn_ViewSet.Visible = false;
            this.mbtn_ViewSet.Click += new System.EventHandler(this.mbtn_ViewSet_Click);
            // 
            // btn_Vista
            // 
            this.btn_Vista.BeginGroup = true;
            this.btn_Vista.ImagePaddingHorizontal = 8;
            this.btn_Vista.Name = "btn_Vista";
            this.btn_Vista.Text = "Vista风格";
            this.btn_Vista.Visible = false;
            this.btn_Vista.Click += new System.EventHandler(this.btn_Vista_Click);
            // 
            // btn_Blue
            // 
            this.btn_Blue.ImagePaddingHorizontal = 8;
            this.btn_Blue.Name = "btn_Blue";
            this.btn_Blue.Text = "Office2007风格";
            this.btn_Blue.Visible = false;
            this.btn_Blue.Click += new System.EventHandler(this.btn_Blue_Click);
            // 
            // btn_Black
            // 
            this.btn_Black.ImagePaddingHorizontal = 8;
            this.btn_Black.Name = "btn_Black";
            this.btn_Black.Text = "黑白风格";
            this.btn_Black.Visible = false;
            this.btn_Black.Click += new System.EventHandler(this.btn_Black_Click);
            // 
            // btn_Silver
            // 
            this.btn_Silver.ImagePaddingHorizontal = 8;
            this.btn_Silver.Name = "btn_Silver";
            this.btn_Silver.Text = "银灰风格";
            this.btn_Silver.Visible = false;
            this.btn_Silver.Click += new System.EventHandler(this.btn_Silver_Click);
            // 
            // btn_FormStyle
            // 
            this.btn_FormStyle.DataBindings.Add(new System.Windows.Forms.Binding("Tag", global::GCL.Properties.Settings.Default, "FormStyle", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.btn_FormStyle.ImagePaddingHorizontal = 8;
            this.btn_FormStyle.Name = "btn_FormStyle";
            this.btn_FormStyle.Tag = global::GCL.Properties.Settings.Default.FormStyle;
            this.btn_FormStyle.Text = "窗体风格";
            this.btn_FormStyle.Visible = false;
            // 
            // buttonItem91
            // 
            this.buttonItem91.BeginGroup = true;
            this.buttonItem91.ImagePaddingHorizontal = 8;
            this.buttonItem91.Name = "buttonItem91";
            this.buttonItem91.Text = "计算规则设置";
            this.buttonItem91.Visible = false;
            // 
            // buttonItem92
            // 
            this.buttonItem92.BeginGroup = true;
            this.buttonItem92.ImagePaddingHorizontal = 8;
            this.buttonItem92.Name = "buttonItem92";
            this.buttonItem92.Text = "图库管理";
            this.buttonItem92.Visible = false;
            // 
            // buttonItem93
            // 
            this.buttonItem93.ImagePaddingHorizontal = 8;
            this.buttonItem93.Name = "buttonItem93";
            this.buttonItem93.Text = "系统编号管理";
            this.buttonItem93.Visible = false;
            // 
            // buttonItem94
            // 
            this.buttonItem94.ImagePaddingHorizontal = 8;
            this.buttonItem94.Name = "buttonItem94";
            this.buttonItem94.Text = "材质规格管理";
            this.buttonItem94.Visible = false;
            // 
            // buttonItem95
            // 
            this.buttonItem95.ImagePaddingHorizontal = 8;
            this.buttonItem95.Name = "buttonItem95";
            this.buttonItem95.Text = "风管标高设置";
            this.buttonItem95.Visible = false;
            // 
            // buttonItem96
            // 
            this.buttonItem96.ImagePaddingHorizontal = 8;
            this.buttonItem96.Name = "buttonItem96";
            this.buttonItem96.Text = "风阀长度设置";
            this.buttonItem96.Visible = false;
            // 
            // buttonItem97
            // 
            this.buttonItem97.ImagePaddingHorizontal = 8;
            this.buttonItem97.Name = "buttonItem97";
            this.buttonItem97.Text = "管件生成设置";
            this.buttonItem97.Visible = false;
            // 
            // buttonItem104
            // 
            this.buttonItem104.ImagePaddingHorizontal = 8;
            this.buttonItem104.Name = "buttonItem104";
            this.buttonItem104.Text = "敷设方式设置";
            this.buttonItem104.Visible = false;
            // 
            // buttonItem105
            // 
            this.buttonItem105.BeginGroup = true;
            this.buttonItem105.ImagePaddingHorizontal = 8;
            this.buttonItem105.Name = "buttonItem105";
            this.buttonItem105.Text = "捕捉设置";
            this.buttonItem105.Visible = false;
            // 
            // mbtn_工具
            // 
            this.mbtn_工具.ImagePaddingHorizontal = 8;
            this.mbtn_工具.Name = "mbtn_工具";
            this.mbtn_工具.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem98,
            this.mbtn_导入导出构件,
            this.buttonItem60,
            this.buttonItem61,
            this.buttonItem62,
            this.buttonItem99,
            this.buttonItem100,
            this.mbtn_量测长度});
            this.mbtn_工具.Text = "工具(&T)";
            // 
            // buttonItem98
            // 
            this.buttonItem98.ImagePaddingHorizontal = 8;
            this.buttonItem98.Name = "buttonItem98";
            this.buttonItem98.Text = "清除多余属性构件";
            this.buttonItem98.Visible = false;
            // 
            // mbtn_导入导出构件
            // 
            this.mbtn_导入导出构件.ImagePaddingHorizontal = 8;
            this.mbtn_导入导出构件.Name = "mbtn_导入导出构件";
            this.mbtn_导入导出构件.Text = "导入导出构件";
            this.mbtn_导入导出构件.Click += new System.EventHandler(this.mbtn_导入导出构件_Click);
            // 
            // buttonItem60
            // 
            this.buttonItem60.ImagePaddingHorizontal = 8;
            this.buttonItem60.Name = "buttonItem60";
            this.buttonItem60.Text = "构件类型维护";
            this.buttonItem60.Visible = false;
            // 
            // buttonItem61
            // 
            this.buttonItem61.BeginGroup = true;
            this.buttonItem61.ImagePaddingHorizontal = 8;
            this.buttonItem61.Name = "buttonItem61";
            this.buttonItem61.Text = "导出到希达造价软件";
            this.buttonItem61.Visible = false;
            // 
            // buttonItem62
            // 
            this.buttonItem62.BeginGroup = true;
            this.buttonItem62.ImagePaddingHorizontal = 8;
            this.buttonItem62.Name = "buttonItem62";
            this.buttonItem62.Text = "加密锁验证";
            this.buttonItem62.Visible = false;
            // 
            // buttonItem99
            // 
            this.buttonItem99.BeginGroup = true;
            this.buttonItem99.ImagePaddingHorizontal = 8;
            this.buttonItem99.Name = "buttonItem99";
            this.buttonItem99.Text = "量测多边形面积";
            this.buttonItem99.Visible = false;
            // 
            // buttonItem100
            // 
            this.buttonItem100.ImagePaddingHorizontal = 8;
            this.buttonItem100.Name = "buttonItem100";
            this.buttonItem100.Text = "量测数量";
            this.buttonItem100.Visible = false;
            // 
            // mbtn_量测长度
            // 
            this.mbtn_量测长度.ImagePaddingHorizontal = 8;
            this.mbtn_量测长度.Name = "mbtn_量测长度";
            this.mbtn_量测长度.Text = "量测长度";
            this.mbtn_量测长度.Click += new System.EventHandler(this.mbtn_量测长度_Click);
            // 
            // mbtn_视图
            // 
            this.mbtn_视图.ImagePaddingHorizontal = 8;
            this.mbtn_视图.Name = "mbtn_视图";
            this.mbtn_视图.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_二维平面,
            this.mbtn_三维渲染,
            this.mbtn_三维线框,
            this.mbtn_动态预览,
            this.mbtn_区域三维,
            this.buttonItem68,
            this.buttonItem80,
            this.buttonItem81,
            this.buttonItem82});
            this.mbtn_视图.Text = "视图(&V)";
            // 
            // mbtn_二维平面
            // 
            this.mbtn_二维平面.ImagePaddingHorizontal = 8;
            this.mbtn_二维平面.Name = "mbtn_二维平面";
            this.mbtn_二维平面.Text = "二维平面";
            this.mbtn_二维平面.Click += new System.EventHandler(this.mbtn_二维平面_Click);
            // 
            // mbtn_三维渲染
            // 
            this.mbtn_三维渲染.BeginGroup = true;
            this.mbtn_三维渲染.ImagePaddingHorizontal = 8;
            this.mbtn_三维渲染.Name = "mbtn_三维渲染";
            this.mbtn_三维渲染.Text = "三维渲染";
            this.mbtn_三维渲染.Click += new System.EventHandler(this.mbtn_三维渲染_Click);
            // 
            // mbtn_三维线框
            // 
            this.mbtn_三维线框.ImagePaddingHorizontal = 8;
            this.mbtn_三维线框.Name = "mbtn_三维线框";
            this.mbtn_三维线框.Text = "三维线框";
            this.mbtn_三维线框.Click += new System.EventHandler(this.mbtn_三维线框_Click);
            // 
            // mbtn_动态预览
            // 
            this.mbtn_动态预览.ImagePaddingHorizontal = 8;
            this.mbtn_动态预览.Name = "mbtn_动态预览";
            this.mbtn_动态预览.Text = "动态预览";
            this.mbtn_动态预览.Click += new System.EventHandler(this.mbtn_动态预览_Click);
            // 
            // mbtn_区域三维
            // 
            this.mbtn_区域三维.ImagePaddingHorizontal = 8;
            this.mbtn_区域三维.Name = "mbtn_区域三维";
            this.mbtn_区域三维.Text = "区域三维";
            this.mbtn_区域三维.Visible = false;
            this.mbtn_区域三维.Click += new System.EventHandler(this.mbtn_三维渲染_Click);
            // 
            // buttonItem68
            // 
            this.buttonItem68.BeginGroup = true;
            this.buttonItem68.ImagePaddingHorizontal = 8;
            this.buttonItem68.Name = "buttonItem68";
            this.buttonItem68.Text = "东南轴侧";
            this.buttonItem68.Visible = false;
            // 
            // buttonItem80
            // 
            this.buttonItem80.ImagePaddingHorizontal = 8;
            this.buttonItem80.Name = "buttonItem80";
            this.buttonItem80.Text = "西南轴侧";
            this.buttonItem80.Visible = false;
            // 
            // buttonItem81
            // 
            this.buttonItem81.ImagePaddingHorizontal = 8;
            this.buttonItem81.Name = "buttonItem81";
            this.buttonItem81.Text = "西北轴侧";
            this.buttonItem81.Visible = false;
            // 
            // buttonItem82
            // 
            this.buttonItem82.ImagePaddingHorizontal = 8;
            this.buttonItem82.Name = "buttonItem82";
            this.buttonItem82.Text = "西南轴侧";
            this.buttonItem82.Visible = false;
            // 
            // mbtn_协同
            // 
            this.mbtn_协同.ImagePaddingHorizontal = 8;
            this.mbtn_协同.Name = "mbtn_协同";
            this.mbtn_协同.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem88,
            this.buttonItem89,
            this.buttonItem90});
            this.mbtn_协同.Text = "协同(&C)";
            this.mbtn_协同.Visible = false;
            // 
            // buttonItem88
            // 
            this.buttonItem88.ImagePaddingHorizontal = 8;
            this.buttonItem88.Name = "buttonItem88";
            this.buttonItem88.Text = "希希传书";
            // 
            // buttonItem89
            // 
            this.buttonItem89.ImagePaddingHorizontal = 8;
            this.buttonItem89.Name = "buttonItem89";
            this.buttonItem89.Text = "项目群聊";
            // 
            // buttonItem90
            // 
            this.buttonItem90.ImagePaddingHorizontal = 8;
            this.buttonItem90.Name = "buttonItem90";
            this.buttonItem90.Text = "服务器设置";
            // 
            // mbtn_帮助
            // 
            this.mbtn_帮助.ImagePaddingHorizontal = 8;
            this.mbtn_帮助.Name = "mbtn_帮助";
            this.mbtn_帮助.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mbtn_联机帮助,
            this.mbtn_著作权声明,
            this.buttonItem71,
            this.mbtn_CompanyLink,
            this.mbtn_同望客服,
            this.mbtn_同望论坛,
            this.mbtn_更新说明,
            this.buttonItem73,
            this.mbtn_关于});
            this.mbtn_帮助.Text = "帮助(&H)";
            // 
            // mbtn_联机帮助
            // 
            this.mbtn_联机帮助.ImageIndex = 2;
            this.mbtn_联机帮助.ImagePaddingHorizontal = 8;
            this.mbtn_联机帮助.Name = "mbtn_联机帮助";
            this.mbtn_联机帮助.Text = "帮助";
            this.mbtn_联机帮助.Click += new System.EventHandler(this.mbtn_联机帮助_Click);
            // 
            // mbtn_著作权声明
            // 
            this.mbtn_著作权声明.BeginGroup = true;
            this.mbtn_著作权声明.ImagePaddingHorizontal = 8;
            this.mbtn_著作权声明.Name = "mbtn_著作权声明";
            this.mbtn_著作权声明.Text = "著作权声明";
            this.mbtn_著作权声明.Visible = false;
            this.mbtn_著作权声明.Click += new System.EventHandler(this.mbtn_著作权声明_Click);
            // 
            // buttonItem71
            // 
            this.buttonItem71.ImagePaddingHorizontal = 8;
            this.buttonItem71.Name = "buttonItem71";
            this.buttonItem71.Text = "相关规范";
            this.buttonItem71.Visible = false;
            // 
            // mbtn_CompanyLink
            // 
            this.mbtn_CompanyLink.BeginGroup = true;
            this.mbtn_CompanyLink.DataBindings.Add(new System.Windows.Forms.Binding("Tag", global::GCL.Properties.Settings.Default, "CompanyLink", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.mbtn_CompanyLink.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::GCL.Properties.Settings.Default, "ButtonCaption", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.mbtn_CompanyLink.ImagePaddingHorizontal = 8;
            this.mbtn_CompanyLink.Name = "mbtn_CompanyLink";
            this.mbtn_CompanyLink.Tag = global::GCL.Properties.Settings.Default.CompanyLink;
            this.mbtn_CompanyLink.Text = global::GCL.Properties.Settings.Default.ButtonCaption;
            this.mbtn_CompanyLink.Click += new System.EventHandler(this.mbtn_CompanyLink_Click);
            // 
            // mbtn_同望客服
            // 
            this.mbtn_同望客服.Image = ((System.Drawing.Image)(resources.GetObject("mbtn_同望客服.Image")));
            this.mbtn_同望客服.ImagePaddingHorizontal = 8;
            this.mbtn_同望客服.Name = "mbtn_同望客服";
            this.mbtn_同望客服.Text = "同望客服";
            this.mbtn_同望客服.Visible = false;
            this.mbtn_同望客服.Click += new System.EventHandler(this.mbtn_同望客服_Click);
            // 
            // mbtn_同望论坛
            // 
            this.mbtn_同望论坛.Image = ((System.Drawing.Image)(resources.GetObject("mbtn_同望论坛.Image")));
            this.mbtn_同望论坛.ImagePaddingHorizontal = 8;
            this.mbtn_同望论坛.Name = "mbtn_同望论坛";
            this.mbtn_同望论坛.Text = "同望论坛";
            this.mbtn_同望论坛.Visible = false;
            this.mbtn_同望论坛.Click += new System.EventHandler(this.mbtn_同望论坛_Click);
            // 
            // mbtn_更新说明
            // 
            this.mbtn_更新说明.ImagePaddingHorizontal = 8;
            this.mbtn_更新说明.Name = "mbtn_更新说明";
            this.mbtn_更新说明.Text = "更新说明";
            this.mbtn_更新说明.Visible = false;
            this.mbtn_更新说明.Click += new System.EventHandler(this.mbtn_更新说明_Click);
            // 
            // buttonItem73
            // 
            this.buttonItem73.ImagePaddingHorizontal = 8;
            this.buttonItem73.Name = "buttonItem73";
            this.buttonItem73.Text = "希达论坛";
            this.buttonItem73.Visible = false;
            // 
            // mbtn_关于
            // 
            this.mbtn_关于.BeginGroup = true;
            this.mbtn_关于.ImagePaddingHorizontal = 8;
            this.mbtn_关于.Name = "mbtn_关于";
            this.mbtn_关于.Text = "关于";
            this.mbtn_关于.Click += new System.EventHandler(this.mbtn_关于_Click);
            // 
            // mbtn_测试菜单
            // 
            this.mbtn_测试菜单.ImagePaddingHorizontal = 8;
            this.mbtn_测试菜单.Name = "mbtn_测试菜单";
            this.mbtn_测试菜单.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem101,
            this.buttonItem102,
            this.buttonItem58,
            this.buttonItem103,
            this.buttonItem106,
            this.buttonItem107,
            this.buttonItem108});
            this.mbtn_测试菜单.Text = "测试菜单";
            this.mbtn_测试菜单.Visible = false;
            // 
            // buttonItem101
            // 
            this.buttonItem101.ImagePaddingHorizontal = 8;
            this.buttonItem101.Name = "buttonItem101";
            this.buttonItem101.Text = "测试员一";
            // 
            // buttonItem102
            // 
            this.buttonItem102.ImagePaddingHorizontal = 8;
            this.buttonItem102.Name = "buttonItem102";
            this.buttonItem102.Text = "测试员二";
            // 
            // buttonItem58
            // 
            this.buttonItem58.ImagePaddingHorizontal = 8;
            this.buttonItem58.Name = "buttonItem58";
            this.buttonItem58.Text = "测试员三";
            // 
            // buttonItem103
            // 
            this.buttonItem103.ImagePaddingHorizontal = 8;
            this.buttonItem103.Name = "buttonItem103";
            this.buttonItem103.Text = "测试员四";
            // 
            // buttonItem106
            // 
            this.buttonItem106.ImagePaddingHorizontal = 8;
            this.buttonItem106.Name = "buttonItem106";
            this.buttonItem106.Text = "测试员五";
            // 
            // buttonItem107
            // 
            this.buttonItem107.ImagePaddingHorizontal = 8;
            this.buttonItem107.Name = "buttonItem107";
            this.buttonItem107.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem109,
            this.buttonItem110});
            this.buttonItem107.Text = "测试员六";
            // 
            // buttonItem109
            // 
            this.buttonItem109.ImagePaddingHorizontal = 8;
            this.buttonItem109.Name = "buttonItem109";
            this.buttonItem109.Text = "测试1";
            // 
            // buttonItem110
            // 
            this.buttonItem110.ImagePaddingHorizontal = 8;
            this.buttonItem110.Name = "buttonItem110";
            this.buttonItem110.Text = "测试2";
            // 
            // buttonItem108
            // 
            this.buttonItem108.ImagePaddingHorizontal = 8;
            this.buttonItem108.Name = "buttonItem108";
            this.buttonItem108.Text = "buttonItem108";
            // 
            // bar6
            // 
            this.bar6.AccessibleDescription = "DotNetBar Bar (bar6)";
            this.bar6.AccessibleName = "DotNetBar Bar";
            this.bar6.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.bar6.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar6.DockLine = 1;
            this.bar6.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2003;
            this.bar6.Images = this.imageList_bar6;
            this.bar6.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btn_NewProject,
            this.btn_OpenProject,
            this.btn_SaveProject,
            this.btn_Report,
            this.btn_打印图纸,
            this.buttonItem8,
            this.buttonItem9,
            this.btn_撤消,
            this.btn_恢复,
            this.btn_ViewSet,
            this.btn_系统设置,
            this.btn_查找构件,
            this.btn_正交,
            this.btn_构件长度,
            this.btn_构件名称,
            this.btn_构件信息,
            this.btn_设置标高,
            this.btn_移动图纸,
            this.btn_放大,
            this.btn_缩小,
            this.btn_全屏缩放,
            this.btn_窗口缩放,
            this.btn_全部显示,
            this.buttonItem38,
            this.btn_Help});
            this.bar6.Location = new System.Drawing.Point(0, 24);
            this.bar6.Name = "bar6";
            this.bar6.Size = new System.Drawing.Size(1014, 25);
            this.bar6.Stretch = true;
            this.bar6.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar6.TabIndex = 26;
            this.bar6.TabStop = false;
            this.bar6.Text = "bar6";
            // 
            // imageList_bar6
            // 
            this.imageList_bar6.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_bar6.ImageStream")));
            this.imageList_bar6.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_bar6.Images.SetKeyName(0, "缩放-缩小.ico");
            this.imageList_bar6.Images.SetKeyName(1, "保存.ico");
            this.imageList_bar6.Images.SetKeyName(2, "缩放.ico");
            this.imageList_bar6.Images.SetKeyName(3, "缩放-窗口缩放.ico");
            this.imageList_bar6.Images.SetKeyName(4, "缩放-放大.ico");
            this.imageList_bar6.Images.SetKeyName(5, "缩放-全部显示.ico");
            this.imageList_bar6.Images.SetKeyName(6, "缩放-全屏缩放.ico");
            this.imageList_bar6.Images.SetKeyName(7, "构建信息.ico");
            this.imageList_bar6.Images.SetKeyName(8, "恢复.ico");
            this.imageList_bar6.Images.SetKeyName(9, "显示长度.ico");
            this.imageList_bar6.Images.SetKeyName(10, "新建.ico");
            this.imageList_bar6.Images.SetKeyName(11, "撤销.ico");
            this.imageList_bar6.Images.SetKeyName(12, "打开.ico");
            this.imageList_bar6.Images.SetKeyName(13, "打印.ico");
            this.imageList_bar6.Images.SetKeyName(14, "移动图纸.ico");
            // 
            // btn_NewProject
            // 
            this.btn_NewProject.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_NewProject.ImageIndex = 10;
            this.btn_NewProject.ImagePaddingHorizontal = 8;
            this.btn_NewProject.Name = "btn_NewProject";
            this.btn_NewProject.Tag = "新建";
            this.btn_NewProject.Text = "新建";
            this.btn_NewProject.Tooltip = "新建工程";
            this.btn_NewProject.Click += new System.EventHandler(this.btn_NewProject_Click);
            // 
            // btn_OpenProject
            // 
            this.btn_OpenProject.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_OpenProject.ImageIndex = 12;
            this.btn_OpenProject.ImagePaddingHorizontal = 8;
            this.btn_OpenProject.Name = "btn_OpenProject";
            this.btn_OpenProject.Tag = "打开";
            this.btn_OpenProject.Text = "打开";
            this.btn_OpenProject.Tooltip = "打开工程";
            this.btn_OpenProject.Click += new System.EventHandler(this.btn_OpenProject_Click);
            // 
            // btn_SaveProject
            // 
            this.btn_SaveProject.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_SaveProject.ImageIndex = 1;
            this.btn_SaveProject.ImagePaddingHorizontal = 8;
            this.btn_SaveProject.Name = "btn_SaveProject";
            this.btn_SaveProject.Tag = "保存";
            this.btn_SaveProject.Text = "保存";
            this.btn_SaveProject.Tooltip = "保存工程";
            this.btn_SaveProject.Click += new System.EventHandler(this.btn_SaveProject_Click);
            // 
            // btn_Report
            // 
            this.btn_Report.ImagePaddingHorizontal = 8;
            this.btn_Report.Name = "btn_Report";
            this.btn_Report.Tag = "重新计算";
            this.btn_Report.Text = "重新计算";
            this.btn_Report.Tooltip = "重新计算";
            this.btn_Report.Click += new System.EventHandler(this.btn_Report_Click);
            // 
            // btn_打印图纸
            // 
            this.btn_打印图纸.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_打印图纸.ImageIndex = 13;
            this.btn_打印图纸.ImagePaddingHorizontal = 8;
            this.btn_打印图纸.Name = "btn_打印图纸";
            this.btn_打印图纸.Text = "打印";
            this.btn_打印图纸.Tooltip = "打印图纸";
            this.btn_打印图纸.Click += new System.EventHandler(this.btn_打印图纸_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.BeginGroup = true;
            this.buttonItem8.ImagePaddingHorizontal = 8;
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Text = "剪";
            this.buttonItem8.Visible = false;
            // 
            // buttonItem9
            // 
            this.buttonItem9.ImagePaddingHorizontal = 8;
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "复";
            this.buttonItem9.Visible = false;
            // 
            // btn_撤消
            // 
            this.btn_撤消.BeginGroup = true;
            this.btn_撤消.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_撤消.ImageIndex = 11;
            this.btn_撤消.ImagePaddingHorizontal = 8;
            this.btn_撤消.Name = "btn_撤消";
            this.btn_撤消.Text = "撤消";
            this.btn_撤消.Tooltip = "撤消";
            this.btn_撤消.Click += new System.EventHandler(this.btn_撤消_Click);
            // 
            // btn_恢复
            // 
            this.btn_恢复.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_恢复.ImageIndex = 8;
            this.btn_恢复.ImagePaddingHorizontal = 8;
            this.btn_恢复.Name = "btn_恢复";
            this.btn_恢复.Text = "恢复";
            this.btn_恢复.Tooltip = "恢复";
            this.btn_恢复.Click += new System.EventHandler(this.btn_恢复_Click);
            // 
            // btn_ViewSet
            // 
            this.btn_ViewSet.BeginGroup = true;
            this.btn_ViewSet.ImagePaddingHorizontal = 8;
            this.btn_ViewSet.Name = "btn_ViewSet";
            this.btn_ViewSet.Text = "显示设置";
            this.btn_ViewSet.Tooltip = "显示参数设置";
            this.btn_ViewSet.Visible = false;
            this.btn_ViewSet.Click += new System.EventHandler(this.mbtn_ViewSet_Click);
            // 
            // btn_系统设置
            // 
            this.btn_系统设置.BeginGroup = true;
            this.btn_系统设置.ImagePaddingHorizontal = 8;
            this.btn_系统设置.Name = "btn_系统设置";
            this.btn_系统设置.Text = "参数设置";
            this.btn_系统设置.Tooltip = "参数设置";
            this.btn_系统设置.Click += new System.EventHandler(this.mbtn_系统设置_Click);
            // 
            // btn_查找构件
            // 
            this.btn_查找构件.BeginGroup = true;
            this.btn_查找构件.ImagePaddingHorizontal = 8;
            this.btn_查找构件.Name = "btn_查找构件";
            this.btn_查找构件.Text = "查找";
            this.btn_查找构件.Tooltip = "查找构件";
            this.btn_查找构件.Click += new System.EventHandler(this.btn_查找构件_Click);
            // 
            // btn_正交
            // 
            this.btn_正交.ImagePaddingHorizontal = 8;
            this.btn_正交.Name = "btn_正交";
            this.btn_正交.Text = "正交";
            this.btn_正交.Tooltip = "设置正交";
            this.btn_正交.Visible = false;
            this.btn_正交.Click += new System.EventHandler(this.btn_正交_Click);
            // 
            // btn_构件长度
            // 
            this.btn_构件长度.BeginGroup = true;
            this.btn_构件长度.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.btn_构件长度.ImageIndex = 9;
            this.btn_构件长度.ImagePaddingHorizontal = 8;
            this.btn_构件长度.Name = "btn_构件长度";
            this.btn_构件长度.Text = "显示长度";
            this.btn_构件长度.Tooltip = "显示长度";
            this.btn_构件长度.Click += new System.EventHandler(this.btn_构件长度_Click);
            // 
            // btn_构件名称
            // 
            this.btn_构件名称.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btn_构件名称.ImagePaddingHorizontal = 8;
            this.btn_构件名称.Name = "btn_构件名称";
            this.btn_构件名称.Text = "显示名称";
            this.btn_构件名称.Tooltip = "显示名称";
            this.btn_构件名称.Click += new System.EventHandler(this.btn_构件名称_Click);
            // 
            // btn_构件信息
            // 
            this.btn_构件信息.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.btn_构件信息.ImageIndex = 7;
            this.btn_构件信息.ImagePaddingHorizontal = 8;
            this.btn_构件信息.Name = "btn_构件信息";
            this.btn_构件信息.Text = "构件信息";
            this.btn_构件信息.Tooltip = "构件信息";
            this.btn_构件信息.Click += new System.EventHandler(this.btn_构件信息_Click);
            // 
            // btn_设置标高
            // 
            this.btn_设置标高.ImagePaddingHorizontal = 8;
            this.btn_设置标高.Name = "btn_设置标高";
            this.btn_设置标高.Text = "设置标高";
            this.btn_设置标高.Tooltip = "设置标高";
            this.btn_设置标高.Click += new System.EventHandler(this.btn_设置标高_Click);
            // 
            // btn_移动图纸
            // 
            this.btn_移动图纸.BeginGroup = true;
            this.btn_移动图纸.ImageIndex = 14;
            this.btn_移动图纸.ImagePaddingHorizontal = 8;
            this.btn_移动图纸.Name = "btn_移动图纸";
            this.btn_移动图纸.Text = "移动图纸";
            this.btn_移动图纸.Tooltip = "移动图纸";
            this.btn_移动图纸.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_移动图纸_MouseDown);
            this.btn_移动图纸.Click += new System.EventHandler(this.btn_移动图纸_Click);
            // 
            // btn_放大
            // 
            this.btn_放大.ImageIndex = 4;
            this.btn_放大.ImagePaddingHorizontal = 8;
            this.btn_放大.Name = "btn_放大";
            this.btn_放大.Text = "放大";
            this.btn_放大.Tooltip = "放大";
            this.btn_放大.Click += new System.EventHandler(this.btn_放大_Click);
            // 
            // btn_缩小
            // 
            this.btn_缩小.ImageIndex = 0;
            this.btn_缩小.ImagePaddingHorizontal = 8;
            this.btn_缩小.Name = "btn_缩小";
            this.btn_缩小.Text = "缩小";
            this.btn_缩小.Tooltip = "缩小";
            this.btn_缩小.Click += new System.EventHandler(this.btn_缩小_Click);
            // 
            // btn_全屏缩放
            // 
            this.btn_全屏缩放.ImageIndex = 6;
            this.btn_全屏缩放.ImagePaddingHorizontal = 8;
            this.btn_全屏缩放.Name = "btn_全屏缩放";
            this.btn_全屏缩放.Text = "全屏缩放";
            this.btn_全屏缩放.Tooltip = "全屏缩放";
            this.btn_全屏缩放.Click += new System.EventHandler(this.btn_全屏缩放_Click);
            // 
            // btn_窗口缩放
            // 
            this.btn_窗口缩放.ImageIndex = 3;
            this.btn_窗口缩放.ImagePaddingHorizontal = 8;
            this.btn_窗口缩放.Name = "btn_窗口缩放";
            this.btn_窗口缩放.Text = "窗口缩放";
            this.btn_窗口缩放.Tooltip = "窗口缩放";
            this.btn_窗口缩放.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_窗口缩放_MouseDown);
            // 
            // btn_全部显示
            // 
            this.btn_全部显示.ImageIndex = 5;
            this.btn_全部显示.ImagePaddingHorizontal = 8;
            this.btn_全部显示.Name = "btn_全部显示";
            this.btn_全部显示.Text = "全部显示";
            this.btn_全部显示.Tooltip = "全部显示";
            this.btn_全部显示.Click += new System.EventHandler(this.btn_全部显示_Click);
            // 
            // buttonItem38
            // 
            this.buttonItem38.ImagePaddingHorizontal = 8;
            this.buttonItem38.Name = "buttonItem38";
            this.buttonItem38.Text = "重绘";
            this.buttonItem38.Tooltip = "重绘";
            this.buttonItem38.Click += new System.EventHandler(this.buttonItem38_Click);
            // 
            // btn_Help
            // 
            this.btn_Help.BeginGroup = true;
            this.btn_Help.ImagePaddingHorizontal = 8;
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.Text = "帮助";
            this.btn_Help.Tooltip = "帮助";
            this.btn_Help.Visible = false;
            this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1014, 667);
            this.panel1.TabIndex = 34;
            // 
            // timerCheckDog
            // 
            this.timerCheckDog.Tick += new System.EventHandler(this.timerCheckDog_Tick);
            // 
            // timer_SaveInterval
            // 
            this.timer_SaveInterval.Tick += new System.EventHandler(this.timer_SaveInterval_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 739);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bar2);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite5);
            this.Controls.Add(this.dockSite6);
            this.Controls.Add(this.dockSite7);
            this.Controls.Add(this.dockSite8);
            this.Controls.Add(this.bar6);
            this.Controls.Add(this.bar4);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::GCL.Properties.Settings.Default, "Caption", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "frmMain";
            this.ShowInTaskbar = true;
            this.Text = global::GCL.Properties.Settings.Default.Caption;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Controls.SetChildIndex(this.bar4, 0);
            this.Controls.SetChildIndex(this.bar6, 0);
            this.Controls.SetChildIndex(this.dockSite8, 0);
            this.Controls.SetChildIndex(this.dockSite7, 0);
            this.Controls.SetChildIndex(this.dockSite6, 0);
            this.Controls.SetChildIndex(this.dockSite5, 0);
            this.Controls.SetChildIndex(this.dockSite2, 0);
            this.Controls.SetChildIndex(this.dockSite1, 0);
            this.Controls.SetChildIndex(this.dockSite4, 0);
            this.Controls.SetChildIndex(this.dockSite3, 0);
            this.Controls.SetChildIndex(this.bar2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar6)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion designer
        #region constructor
        /// <summary>
        /// InitializeComponent must run first, because SetCustomerMenueVisible reads the bound
        /// caption and SetFormStyle reads the bound Tag of btn_FormStyle. The project itself is not
        /// loaded here; that waits for Shown.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();

            // Chooses which support and help items to show by testing the caption that was just
            // bound from settings.
            SetCustomerMenueVisible();
            
            // The progress values mark steps of start-up. LoadProject continues them from 80 and
            // resets the bar to 0 when it finishes.
            ProProgress.Value = 40;
            // Applies the saved colour scheme before the window is first painted.
            SetFormStyle();
            ProProgress.Value = 70;
            
            // The licence check runs once a minute. Shown also sets Enabled, which leaves the
            // already started timer running.
            this.timerCheckDog.Interval = 60000;
            this.timerCheckDog.Start();
        }
        #endregion constructor
        #region property
        /// <summary>
        /// Null until the first LoadProject. Each load disposes the previous set and creates a new
        /// one, so a reference taken before a reload points at a disposed object.
        /// </summary>
        public GCLDataSet DataSet
        {
            get
            {
                return ds;
            }
        }
        #endregion property
        #region Project

        /// <summary>
        /// 加载工程(包括模块数据,公共,工程数据)
        /// </summary>
        private void LoadProject()
        {
            // Runs after a confirmed project dialog has switched ProjectManage, so the label shows
            // the newly chosen project.
            lbzy.Text = "当前工程：" + ProjectManage.ProjectName;
            ProProgress.Value = 80;
            //从XML中加载构件模块数据
            LoadModualData();
            
            //加载用户数据
            ProProgress.Value = 90;
            // Must follow LoadModualData, because it reads into the ds instance that method has
            // just created.
            LoadUserData();
            ProProgress.Value = 100;

            //初始客户端显示
            ProjectInit();

            //显示模式
            lbqd.Text = WelmeDex.GGlobal.IsDeModal ? "定额模式" : "清单模式";

            //删除无效的图纸文件
            DelInValidPicFiles();
            //进度条清空
            ProProgress.Value = 0;
            // Runs last because the SaveInterval global is only set by InitSysVars inside
            // ProjectInit. This restarts the auto-save countdown using the loaded project's value.
            SetSaveInterval();
        }
        /// <summary>
        /// 加载构件模块数据
        /// </summary>
        private void LoadModualData()
        {
            // Disposes the previous project's set, so no rows from the old project carry over into
            // the new one.
            if (ds != null)
            {
                ds.Dispose();
            }
            ds = new GCLDataSet();
            // Reads module data from DataSet.xml in the executable folder. ReadXml throws if that
            // file is missing, and the load stops at this point.
            ds.ReadXml(ProjectManage.ExePath + "\\DataSet.xml");
        }
        /// <summary>
        /// 加载用户数据
        /// </summary>
        private void LoadUserData()
        {
            // The project folder path, which LoadUserData, DeleteMdb and SaveProData all build
            // their file paths from.
            string myProject = ProjectManage.ProjectNameWithPath;
            // The path is the project path followed by "\ProjectData.xml", the same form
            // SaveProData writes to, so a saved project is found again on the next load.
            if (File.Exists(myProject + "\\ProjectData.xml"))//myProject文件夹下的ProjectData.xml文件
            {
                // This second ReadXml merges the project's rows into the module data already read
                // from DataSet.xml, so LoadModualData must run first.
                ds.ReadXml(myProject + "\\ProjectData.xml");
            }
            // The working mdb is deleted and then copied fresh from the template, so every load
            // starts from the template file; File.Copy would throw if the target still existed.
            DeleteMdb(myProject);
            // The copy happens only when the template exists. Otherwise the project folder is left
            // with no working mdb.
            CreatMdb();
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        public void InitSysVars()
        {
            // An empty USysVars table gets a default row. A project without ProjectInfo rows
            // returns before the mode and pricing path are set, so the globals keep their previous
            // values.
            GCLDataSet.USysVarsRow[] sysVarsRows = (GCLDataSet.USysVarsRow[])ds.USysVars.Select();
            GCLDataSet.USysVarsRow sysVarsRow = null;
            GCLDataSet.ProjectInfoRow[] projectRow;
            GCLDataSet.ProjectInfoRow proRow = null;
            // AddRow only stores the defaults in the table. The globals are not read from the new
            // row here, so they keep whatever values they held before this call.
            if (sysVarsRows.Length == 0)
            {
                AddRow();
            }
            else
            {
                sysVarsRow = sysVarsRows[0];
                if (sysVarsRow != null)
                {

                    // Copies every stored setting into the globals, where the drawing surface
                    // reads them and SaveSysVars later reads them back.
                    WelmeDex.GGlobal.AxisSize = sysVarsRow.AxisSize;
                    WelmeDex.GGlobal.WireDuctWidth = sysVarsRow.WireDuctWidth;
                    WelmeDex.GGlobal.TextHeight = sysVarsRow.TextHeight;
                    WelmeDex.GGlobal.IsShowGjInfo = sysVarsRow.ShowInfo;
                    WelmeDex.GGlobal.IsShowLen = sysVarsRow.ShowLen;
                    WelmeDex.GGlobal.IsShowText = sysVarsRow.ShowText;
                    WelmeDex.GGlobal.IsShowSetHeight = sysVarsRow.ShowSetHeight;
                    WelmeDex.GGlobal.CalDecimals = sysVarsRow.CalDecimals;
                    WelmeDex.GGlobal.SaveInterval = sysVarsRow.SaveInterval;
                }
                else
                {
                    AddRow();
                }
            }

            //从项目信息表中获取工程的信息（模式、定额库名称）
            projectRow = (GCLDataSet.ProjectInfoRow[])ds.ProjectInfo.Select();
            if (projectRow.Length == 0)
                return;
            proRow = projectRow[0];
            if (proRow != null)
            {
                // PricingPath becomes the pricing database name. The mode check is an exact text
                // comparison: "定额模式" sets IsDeModal to true, and any other value, including an
                // empty one, selects list mode.
                WelmeDex.GGlobal.DEDbName = proRow.PricingPath.ToString();
                //定额模式
                WelmeDex.GGlobal.IsDeModal = (proRow.PricingType.ToString() == "定额模式" ? true : false);
            }
        }
        /// <summary>
        /// These defaults fill in a project that has no system variables row. CalDecimals and
        /// SaveInterval are not set here, so the row keeps their column defaults.
        /// </summary>
        private void AddRow()
        {
            // Creates a row with the table's schema defaults, then overwrites the display fields
            // with fixed starting values before adding it.
            GCLDataSet.USysVarsRow newRow = ds.USysVars.NewUSysVarsRow();
            newRow.AxisSize = 50;
            newRow.WireDuctWidth = 60;
            newRow.TextHeight = 150;
            newRow.ShowInfo = false;
            newRow.ShowText = true;
            newRow.ShowLen = true;
            newRow.ShowSetHeight = true;//默认设置标高窗口显示
            ds.USysVars.AddUSysVarsRow(newRow);
        }
        /// <summary>
        /// The drawing surface needs the dataset and status bar items before InitPicTree.
        /// InitSysVars must run before AfterSetShowParame so the display flags it applies come from
        /// the loaded project.
        /// </summary>
        private void ProjectInit()
        {
            // Init runs before any property is assigned, and InitPicTree runs only after the
            // dataset and status items have been handed over.
            GP1.Story1.Init();
            GP1.Story1.DataSet = ds;
            GP1.Story1.vDrawMouseX = vDrawMouseX;
            GP1.Story1.vDrawMouseY = vDrawMouseY;
            GP1.Story1.curFloorDesc = curFloorDesc;
            GP1.Story1.proGressBarItem = ProProgress;
            GP1.Story1.btn正交 = btn_正交;
            GP1.Story1.InitPicTree();
            InitSysVars();
            GP1.Story1.AfterSetShowParame();//显示参数设置
            // Runs after the display parameters have been applied.
            GP1.Story1.SaveToReport();
            // Selects the starting tab, which can raise ProTabChangedEvent and set the menu enable
            // states.
            GP1.DefaultSelectedTab();

            // The property view and report view receive the same ds instance as the drawing
            // surface, so all three operate on one set of rows.
            GP1.Prop1.DataSet = ds;
            GP1.Reports1.DataSet = ds;
            // The toolbar check states are copied from the globals InitSysVars just set, so the
            // toggle handlers start from the stored values.
            btn_设置标高.Checked = WelmeDex.GGlobal.IsShowSetHeight;
            btn_构件长度.Checked = WelmeDex.GGlobal.IsShowLen;
            btn_构件名称.Checked = WelmeDex.GGlobal.IsShowText;
            btn_构件信息.Checked = WelmeDex.GGlobal.IsShowGjInfo;
            
        }

        private void InitFloors()
        {
        }

        #region delete temp Mdb
        /// <summary>
        /// Takes the project folder. When the file is absent nothing happens, which lets the
        /// closing and project-switch paths call it unconditionally.
        /// </summary>
        private void DeleteMdb(string filePath)
        {
            if (File.Exists(filePath + "\\LANTALIN.mdb"))
            {
                File.Delete(filePath + "\\LANTALIN.mdb");
            }
        }
        /// <summary>
        /// File.Copy is called without overwrite, so DeleteMdb on the same folder must come first,
        /// as LoadUserData does.
        /// </summary>
        private void CreatMdb()
        {
            if (File.Exists(ProjectManage.ExePath + "\\template\\LANTALIN.mdb"))
                File.Copy(ProjectManage.ExePath + "\\template\\LANTALIN.mdb", ProjectManage.ProjectNameWithPath + "\\LANTALIN.mdb");
        }
        #endregion delete temp Mdb
        #endregion Project
        #region picture
        /// <summary>
        /// 删除图纸为空的文件
        /// </summary>
        private void DelInValidPicFiles()
        {
            #region delete invaild picture
            // A drawing file is kept only when its file name, minus the extension, equals a
            // PicInfo ID. Any other file in the folder is deleted.
            string picFilesPath = ProjectManage.ProjectNameWithPath + "\\vdrawfile\\vdrawpic";
            // A project without a drawing folder, or with an empty one, returns before the ID list
            // is built.
            if (!Directory.Exists(picFilesPath)) return;
            string[] picPaths = Directory.GetFiles(picFilesPath);
            if (picPaths.Length == 0) return;
            // The ID list is built once and then checked against every file in the folder.
            string picIdList = GetPicIdList();
            foreach (string picPath in picPaths)
            {
                // For example, "7.vdf" gives "7", which matches the ID 7 in the list "3^7^12" and
                // is kept. "07.vdf" gives "07", which matches nothing, so that file is deleted.
                string picId = Path.GetFileNameWithoutExtension(picPath);
                if (!IsVaildPicFile(picIdList, picId))
                    File.Delete(picPath);
            }
            #endregion
        }

        /// <summary>
        /// IDs are joined with '^', for example "3^7^12", and split again in IsVaildPicFile. When
        /// there are no rows the list is empty and every file in the folder is deleted.
        /// </summary>
        private string GetPicIdList()
        {
            string picIdList = "";
            // Reads through the DataSet property, which returns the ds of the current load.
            GCLDataSet.PicInfoRow[] picRows = (GCLDataSet.PicInfoRow[])DataSet.PicInfo.Select();
            foreach (GCLDataSet.PicInfoRow picRow in picRows)
            {
                if (picIdList == "") picIdList = picRow.ID.ToString();
                else
                    picIdList += "^" + picRow.ID.ToString();
            }
            return picIdList;
        }
        private bool IsVaildPicFile(string picIdList, string picId)
        {
            bool isVaild = false;
            // The comparison is exact and case-sensitive, so only a file name that equals an ID's
            // string form counts as valid.
            string[] picIds = picIdList.Split('^');
            foreach (string aPicId in picIds)
            {
                if (picId == aPicId)
                {
                    isVaild = true;
                    break;
                }
            }
            return isVaild;
        }
        #endregion picture
        #region form event

        #region frmMain_Load
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Both paths are built from the executable folder and end with a backslash. They are
            // set before the project control is created.
            WelmeDex.GGlobal.BlockPath = ProjectManage.ExePath + "\\Block\\";
            WelmeDex.GGlobal.Block3DPath = ProjectManage.ExePath + "\\Block3D\\";
            //构件树、工程预览
            GP1 = new GCLControls.GCLPorject();
            panel1.Controls.Add(GP1);
            GP1.Dock = DockStyle.Fill;
            GP1.Refresh();
            // Tab changes drive the menu and toolbar enable state through ProTabChangedEvent.
            GP1.ProTabChangedEvent += new GCLControls.GCLPorject.ProTabChanged(ProTabChangedEvent);

            //切换前图纸失去焦点
            GP1.Story1.PicSelectedChangedEvent += new GCLControls.ActiveStory.PicSelectedChanged(FloorChangedEvent);
        }
        #endregion

        #region frmMain_Shown
        /// <summary>
        /// The project is loaded in Shown, after Load has created GP1, because ProjectInit needs
        /// GP1.Story1.
        /// </summary>
        private void frmMain_Shown(object sender, System.EventArgs e)
        {
            LoadProject();

            // Timer tick events run on the UI thread, so the first licence check cannot interrupt
            // the project load above.
            timerCheckDog.Enabled = true;
        }

        #endregion

        #region  Main FormClosing
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Yes saves and No discards, and both then remove the working mdb. Cancel, or closing
            // the box, keeps the window open.
            switch (MessageBox.Show("退出系统是否要保存工程？", "系统提示：", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    // The project is saved first and the working mdb is removed afterwards. A
                    // licence failure in CheckDog unhooks this handler, so that exit path skips
                    // both steps.
                    SaveProject();
                    DeleteMdb(ProjectManage.ProjectNameWithPath);
                    break;
                case DialogResult.No:
                    DeleteMdb(ProjectManage.ProjectNameWithPath);
                    break;
                default:
                    e.Cancel = true;
                    break;
            }
        }
        #endregion

        #region frmMain btn_Save
        private void btn_SaveProject_Click(object sender, System.EventArgs e)
        {
            #region 保存
            // The success message appears whenever SaveProject returns. An exception thrown during
            // the save escapes before the message is shown.
            SaveProject();
            MessageBox.Show("保存成功！", "系统提示：", MessageBoxButtons.OK, MessageBoxIcon.Information);
            #endregion
        }
        #endregion frmMain btn_Save

        #region frmMain SaveProject
        /// <summary>
        /// 保存工程
        /// </summary>
        private void SaveProject()
        {
            //保存图纸数据
            GP1.Story1.SaveActiveStory();

            //保存系统设置数据
            SaveSysVars();

            //保存工程数据
            SaveProData();
        }

        #region Save()
        /// <summary>
        /// Copies the globals, which the settings dialogs and toolbar toggles change, back into the
        /// first USysVars row so that SaveProData writes them out. When there is no row, nothing is
        /// stored.
        /// </summary>
        private void SaveSysVars()
        {
            GCLDataSet.USysVarsRow[] SysVarsRows = (GCLDataSet.USysVarsRow[])ds.USysVars.Select();
            GCLDataSet.USysVarsRow SysVars = null;
            if (SysVarsRows.Length == 0)
                return;
            SysVars = SysVarsRows[0];
            if (SysVars != null)
            {
                // BeginEdit and EndEdit group the nine field assignments into a single row edit.
                SysVars.BeginEdit();
                SysVars.AxisSize = WelmeDex.GGlobal.AxisSize;
                SysVars.WireDuctWidth = WelmeDex.GGlobal.WireDuctWidth;
                SysVars.TextHeight = WelmeDex.GGlobal.TextHeight;
                SysVars.ShowInfo = WelmeDex.GGlobal.IsShowGjInfo;
                SysVars.ShowLen = WelmeDex.GGlobal.IsShowLen;
                SysVars.ShowText = WelmeDex.GGlobal.IsShowText;
                SysVars.CalDecimals = WelmeDex.GGlobal.CalDecimals;
                SysVars.SaveInterval = WelmeDex.GGlobal.SaveInterval;
                SysVars.ShowSetHeight = WelmeDex.GGlobal.IsShowSetHeight;
                SysVars.EndEdit();
            }

        }

        /// <summary>
        /// 保存工程数据
        /// </summary>
        private void SaveProData()
        {
            // Clone copies only the schema. Each table is then filled by a round trip through XML,
            // and the relations are cleared first so rows can be loaded table by table without
            // constraint checks between tables.
            GCLDataSet normalDSOfClone = (ds.Clone() as GCLDataSet);
            // The clone receives one table's rows at a time, and the relations are cleared before
            // any rows are read in.
            normalDSOfClone.Relations.Clear();
            foreach (System.Data.DataTable dt in normalDSOfClone.Tables)
            {
                System.IO.Stream stream = new System.IO.MemoryStream();
                ds.Tables[dt.TableName].WriteXml(stream);
                // The memory stream is rewound so that ReadXml reads from the start of what
                // WriteXml has just written.
                stream.Position = 0;
                dt.ReadXml(stream);
                stream.Close();
            }
            // The component template, property and expression tables come from DataSet.xml on
            // every load, so they are left out of the project file and only user data is written.
            normalDSOfClone.Tables.Remove(normalDSOfClone.CompTemplate);
            normalDSOfClone.Tables.Remove(normalDSOfClone.CompProperty);
            normalDSOfClone.Tables.Remove(normalDSOfClone.CompPropertyDropListContent);
            normalDSOfClone.Tables.Remove(normalDSOfClone.CompExpression);
            normalDSOfClone.Tables.Remove(normalDSOfClone.CompExpressionVar);
            // The output is the same path LoadUserData reads from, so a saved project is picked up
            // again on the next load.
            string myProject = ProjectManage.ProjectNameWithPath;
            // WriteSchema stores the schema with the data, so LoadUserData can merge the file into
            // the typed dataset.
            normalDSOfClone.WriteXml(myProject + "\\ProjectData.xml", XmlWriteMode.WriteSchema);
        }
        #endregion

        #endregion
        #endregion form event
        #region Menu event
        #region Project menu
        #region New project
        /// <summary>
        /// The current project is saved before the dialog opens, so pressing Cancel still saves.
        /// The path is captured first because a confirmed dialog switches ProjectManage to the new
        /// project.
        /// </summary>
        private void btn_NewProject_Click(object sender, System.EventArgs e)
        {
            
            //保存
            SaveProject();
            

            // Captured before ShowDialog, while it still points at the project that was just
            // saved.
            string mypath = ProjectManage.ProjectNameWithPath;
            //新建弹出窗口
            ProList proList = new ProList();
            proList.CaptionText = this.Text;
            // A cancelled dialog leaves the current project loaded and its mdb in place.
            if (proList.ShowDialog() == DialogResult.OK)
            {
                //删除创建的mdb
                DeleteMdb(mypath);


                //加载工程
                LoadProject();
            }
        }
        #endregion 
        #region Open project
        /// <summary>
        /// The old path is captured before the dialog, so the old project's mdb is removed after
        /// the switch.
        /// </summary>
        private void btn_OpenProject_Click(object sender, System.EventArgs e)
        {
            //切换工程时先保存当前工程
            SaveProject();

            // Same sequence as New: save, capture the path, ask, and on OK drop the old mdb before
            // loading the new project.
            string myProject = ProjectManage.ProjectNameWithPath;
            ProList proList = new ProList();
            proList.CaptionText = this.Text;
            if (proList.ShowDialog() == DialogResult.OK)
            {
                //删除创建的mdb
                DeleteMdb(myProject);

                LoadProject();
            }
        }
        #endregion
        #region Exit
        private void mbtn_退出_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, so exiting from the menu also goes through the save
            // prompt.
            this.Close();
        }
        #endregion
        #endregion
        #region Edit
        private void btn_撤消_Click(object sender, System.EventArgs e)
        {
            // The undo and redo steps are kept by the drawing surface. Both the menu item and the
            // toolbar button route here.
            GP1.Story1.UnDo();
        }

        private void btn_恢复_Click(object sender, System.EventArgs e)
        {
            GP1.Story1.ReDo();
        }
        #endregion
        #region Toolbar
        private void btn_Report_Click(object sender, System.EventArgs e)
        {
            // The toolbar Recalculate button calls CalSelDraw on the drawing surface. Its Tag
            // keeps it enabled even while other buttons are disabled.
            GP1.Story1.CalSelDraw();
        }

        private void btn_放大_Click(object sender, System.EventArgs e)
        {
            // Each zoom button passes its own mode code to Zoom, and the drawing surface
            // interprets the code.
            GP1.Story1.Zoom(3);
        }

        private void btn_缩小_Click(object sender, System.EventArgs e)
        {
            GP1.Story1.Zoom(4);
        }

        private void btn_正交_Click(object sender, System.EventArgs e)
        {
            // The drawing surface also holds a reference to this button, which it received in
            // ProjectInit.
            GP1.Story1.Set正交();
        }

        private void btn_全屏缩放_Click(object sender, System.EventArgs e)
        {
            GP1.Story1.Zoom(0);
        }

        private void btn_全部显示_Click(object sender, System.EventArgs e)
        {
            GP1.Story1.Zoom(2);
        }

        private void btn_窗口缩放_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs on MouseDown instead of Click, as wired in the designer.
            GP1.Story1.Zoom(1);
        }

        private void btn_移动图纸_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void btn_移动图纸_Click(object sender, System.EventArgs e)
        {
            // Panning happens on Click, while the MouseDown handler above does nothing.
            GP1.Story1.MovePic();
        }

        private void btn_查找构件_Click(object sender, System.EventArgs e)
        {
            // Component search is carried out entirely by the drawing surface.
            GP1.Story1.SearchComp();
        }
        #endregion
        #region Style setting
        /// <summary>
        /// Sets the ribbon colour table and the static FormBase scheme together, so the two stay in
        /// step.
        /// </summary>
        private void SetFormStyle(eOffice2007ColorScheme ecs)
        {
            Office2007ColorTable ct = new Office2007ColorTable(eOffice2007ColorScheme.VistaGlass);
            this.RibbonControl.Office2007ColorTable = ecs;
            WelmeDex.FormBase.ColorScheme = ecs;
        }
        /// <summary>
        /// The saved style is used only when it parses as an integer. Otherwise the colour scheme
        /// is left unchanged.
        /// </summary>
        private void SetFormStyle()
        {
            int eMum;
            // The Tag is bound to the FormStyle setting. A null setting would throw here.
            string s = ((btn_FormStyle).Tag).ToString();
            eOffice2007ColorScheme ecs = eOffice2007ColorScheme.Blue;
            if (int.TryParse(s, out eMum))
            {
                int i = int.Parse(s);
                ecs = (eOffice2007ColorScheme)i;
                this.RibbonControl.Office2007ColorTable = ecs;
                WelmeDex.FormBase.ColorScheme = ecs;
            }
        }
        private void btn_Vista_Click(object sender, System.EventArgs e)
        {
            eOffice2007ColorScheme ecs = eOffice2007ColorScheme.Black;
            // ToString("d") gives the numeric text of VistaGlass. Parsing it and casting it back
            // yields VistaGlass again, so the Black assigned above is always overwritten.
            int i = int.Parse(eOffice2007ColorScheme.VistaGlass.ToString("d"));
            ecs = (eOffice2007ColorScheme)i;
            this.RibbonControl.Office2007ColorTable = ecs;
            WelmeDex.FormBase.ColorScheme = ecs;
        }
        private void btn_Blue_Click(object sender, System.EventArgs e)
        {
            // Blue, Black and Silver all go through the overload above. These items are hidden in
            // the designer.
            SetFormStyle(eOffice2007ColorScheme.Blue);
        }
        private void btn_Black_Click(object sender, System.EventArgs e)
        {
            SetFormStyle(eOffice2007ColorScheme.Black);
        }
        private void btn_Silver_Click(object sender, System.EventArgs e)
        {
            SetFormStyle(eOffice2007ColorScheme.Silver);
        }
        #endregion
        #region ProTab changed Event deal with
        /// <summary>
        /// Tabs 2 and 3 enable editing only while a drawing is selected. Every other tab disables
        /// it and closes forms the drawing surface has open.
        /// </summary>
        public void ProTabChangedEvent(int curTabIndex)
        {
            bool isEnable = true;
            // Tabs 1, 4, 5 and any unlisted index disable editing.
            switch (curTabIndex)
            {
                case 1:
                case 4:
                    isEnable = false;
                    break;
                case 2:
                case 3:
                    // On the drawing tabs, editing is allowed only when the drawing surface has a
                    // current picture node.
                    isEnable = GP1.Story1.CurPicNode == null ? false : true;
                    break;
                case 5:
                default:
                    isEnable = false;
                    break;
            }
            SetMenueEnable(isEnable);
            SetBarButtonEnable(isEnable);
            // Forms opened by the drawing surface are closed only when editing is turned off, so
            // they do not stay open over a tab where they cannot be used.
            if (!isEnable) GP1.Story1.ClosedOpenFormByProTabChanged();
        }
        #endregion

        #region 公用menue的处理
        /// <summary>
        /// The File and Help menus are not in this list, so they stay available whatever the state.
        /// </summary>
        private void SetMenueEnable(bool enable)
        {
            mbtn_编辑.Enabled = enable;
            mbtn_绘图.Enabled = enable;
            mbtn_修改.Enabled = enable;
            mbtn_设置.Enabled = enable;
            mbtn_工具.Enabled = enable;
            mbtn_视图.Enabled = enable;
            mbtn_协同.Enabled = enable;
            mbtn_测试菜单.Enabled = enable;
        }
        /// <summary>
        /// Buttons tagged New, Open, Save and Recalculate stay enabled whatever the state. Every
        /// item on bar6 must be a ButtonItem or the cast in this loop throws.
        /// </summary>
        private void SetBarButtonEnable(bool enable)
        {
            // The starting value is replaced on the first pass. A null Tag is treated as "", so
            // untagged buttons follow the enable flag.
            string tagStr = "temp";
            foreach (ButtonItem btn in bar6.Items)
            {
                tagStr = btn.Tag == null ? "" : btn.Tag.ToString();
                if (tagStr == "新建" || tagStr == "打开" || tagStr == "保存" || tagStr == "重新计算") continue;
                btn.Enabled = enable;
            }
            // Lays the toolbar out again after the Enabled changes.
            bar6.RecalcLayout();
        }
        #endregion
        #region 切换图纸后，当前不可用菜单的处理
        //切换图纸后，当前不可用菜单的处理
        public void FloorChangedEvent(System.Windows.Forms.TreeNode node)
        {
            // Unlike ProTabChangedEvent, this ignores which tab is active and does not close any
            // open forms.
            if (node == null)
            {
                SetMenueEnable(false);
                SetBarButtonEnable(false);
            }
            else
            {
                SetMenueEnable(true);
                SetBarButtonEnable(true);
            }
        }
        #endregion
        #endregion
        #region Dog control

        /// <summary>
        /// 获取加密锁对象
        /// </summary>
        /// <returns></returns>
        public static CDogControl.DogClass Dog()
        {
            // The object is created on the first call and reused afterwards, and CheckDog always
            // goes through this accessor.
            if (dog == null)
            {
                dog = new CDogControl.DogClass();
            }
            return dog;
        }
        /// <summary>
        /// 设置时间版本
        /// </summary>
        public void SetVersionTime()
        {
             //判定时间版本
            string text = this.Text;
            // A position greater than zero is required, so a caption that starts with the matched
            // text gets the shorter time.
            if (text.IndexOf("四川") > 0)
            {
                // This reads the static field directly rather than calling Dog(), so Dog() must
                // already have run or this line throws.
                dog.ControlExtTime = 120000;

            }
            else
            {
                dog.ControlExtTime = 4800;
            }
        }

        //加密锁控制
        /// <summary>
        /// 注册模块
        /// </summary>
        public static void RegistSoft()
        {
            // Shown modally and disposed once it closes.
            frmRegist regist = new frmRegist();
            regist.ShowDialog();
            regist.Dispose();
        }
        /// <summary>
        /// The closing handler is removed before exiting, so a failed licence check quits without
        /// the save prompt. Any non-empty result from CheckVaild ends the program.
        /// </summary>
        private void CheckDog()
        {
            // An empty string means the check passed, and the program keeps running.
            string s = Dog().CheckVaild();
            if (s != "")
            {
                timerCheckDog.Stop();
                // The timer is stopped first so another tick cannot show a second message while
                // this one is open.
                this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
                // The exact returned text selects the trial-expired message. In that branch the
                // message comes before ExitApplication, while in the other branch ExitApplication
                // runs before the error is shown.
                if (s == "请注册！")
                {
                    MessageBox.Show("　　您使用的是试用版，试用期已到！请联系软件发行商。", "重要提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Dog().ExitApplication();
                    Application.Exit();
                }
                else
                {
                    Dog().ExitApplication();
                    MessageBox.Show(s, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            }
        }
        private void timerCheckDog_Tick(object sender, EventArgs e)
        {
            // Fires once a minute, as set in the constructor.
            CheckDog();
        }
        #endregion Dog control
        #region Help control
        /// <summary>
        /// 联机帮助的事件处理
        /// </summary>
        /// <param name="sender">事件的发送者对象</param>
        /// <param name="e">事件参数</param>
        private void mbtn_联机帮助_Click(object sender, EventArgs e)
        {
            // The chm file is preferred over the doc file. Each is opened by its associated
            // program, and nothing happens when neither exists.
            if (File.Exists(ProjectManage.ExePath + "\\帮助.chm"))
            {
                System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\帮助.chm");
            }
            else if (File.Exists(ProjectManage.ExePath + "\\帮助.doc"))
            {
                System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\帮助.doc");
            }

        }
        private void mbtn_著作权声明_Click(object sender, EventArgs e)
        {
            // Looks next to the running executable rather than under ProjectManage.ExePath.
            string src = Path.GetDirectoryName(Application.ExecutablePath) + "\\著作权声明.txt";
            if (File.Exists(src))
            {
                // Opened explicitly in Notepad rather than in the associated program.
                System.Diagnostics.Process.Start("notepad.exe", src);
            }
            else
            {
                MessageBox.Show("没有找到著作权声明文件!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion Help control
        #region timer
        /// <summary>
        /// SaveInterval is in minutes, for example 5 → 300000 ms. A value of 0 or less makes the
        /// Interval setter throw, and a very large value overflows the int.
        /// </summary>
        private void SetSaveInterval()
        {
            // Disabling the timer before changing Interval and enabling it again restarts the
            // countdown from the new value.
            timer_SaveInterval.Enabled = false;
            timer_SaveInterval.Interval = WelmeDex.GGlobal.SaveInterval * 60 * 1000;
            timer_SaveInterval.Enabled = true;
        }
        /// <summary>
        /// Each tick saves the project and then zips it as a backup.
        /// </summary>
        private void timer_SaveInterval_Tick(object sender, EventArgs e)
        {
            // The save runs first, so the archive is made from the files just written.
            SaveProject();
            BackupProject();
        }
        /// <summary>
        /// 备份工程
        /// </summary>
        private void BackupProject()
        {
            // The flag stops a second backup from starting while ZipProject is still running.
            if (isBackUping) return;
            isBackUping = true;
            string myProject = ProjectManage.ProjectNameWithPath;
            // Zips the current project folder, which is the same path the save wrote to.
            ProjectManage.ZipProject(myProject);
            isBackUping = false;
        }
        #endregion

        #region 关于

        /// <summary>
        /// 关于事件处理
        /// </summary>
        /// <param name="sender">事件发送者对象</param>
        /// <param name="e">消息参数</param>
        private void mbtn_关于_Click(object sender, EventArgs e)
        {
            // Receives the window caption and is shown as a modal dialog.
            frmSplash aboutBox = new frmSplash(this.Text.ToString());
            aboutBox.ShowType = frmSplash.FormType.DialogType;
            aboutBox.ShowDialog();
        }
        #endregion

        #region 链接到公司网页
        /// <summary>
        /// “访问客户支持”菜单项的事件处理
        /// </summary>
        /// <param name="sender">消息发送者对象</param>
        /// <param name="e">事件消息参数</param>
        private void mbtn_网上希达_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens whatever address is stored in the bound Tag. Any failure, including a null
                // Tag, is caught and ignored.
                System.Diagnostics.Process.Start(mbtn_CompanyLink.Tag.ToString());
            }
            catch
            {
            }
        }
        #endregion

        #region 帮助文档
        /// <summary>
        /// 帮助菜单的处理
        /// </summary>
        /// <param name="sender">消息发送者对象</param>
        /// <param name="e">消息参数</param>
        private void btn_Help_Click(object sender, EventArgs e)
        {
            // Uses the same lookup as online help: chm first, then doc, otherwise nothing.
            if (File.Exists(ProjectManage.ExePath + "\\帮助.chm"))
            {
                System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\帮助.chm");
            }
            else if (File.Exists(ProjectManage.ExePath + "\\帮助.doc"))
            {
                System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\帮助.doc");
            }
        }
        #endregion 帮助文档

        #region 工具

        private void btn_构件长度_Click(object sender, EventArgs e)
        {
            // The toggle flips its own check state, stores it in the global that SaveSysVars
            // writes, and redraws with the new flag. The next two handlers work the same way.
            btn_构件长度.Checked = !btn_构件长度.Checked;
            WelmeDex.GGlobal.IsShowLen = btn_构件长度.Checked;
            GP1.Story1.AfterSetShowParame();
        }

        private void btn_构件名称_Click(object sender, EventArgs e)
        {
            btn_构件名称.Checked = !btn_构件名称.Checked;
            WelmeDex.GGlobal.IsShowText = btn_构件名称.Checked;
            GP1.Story1.AfterSetShowParame();
        }

        private void btn_构件信息_Click(object sender, EventArgs e)
        {
            btn_构件信息.Checked = !btn_构件信息.Checked;
            WelmeDex.GGlobal.IsShowGjInfo = btn_构件信息.Checked;
            GP1.Story1.AfterSetShowParame();
        }

        private void btn_设置标高_Click(object sender, EventArgs e)
        {
            // Unlike the other toggles, this one shows or hides the elevation window through
            // SetShowFrmHeight instead of redrawing.
            btn_设置标高.Checked = !btn_设置标高.Checked;
            WelmeDex.GGlobal.IsShowSetHeight = btn_设置标高.Checked;
            GP1.Story1.SetShowFrmHeight(btn_设置标高.Checked);
        }

        private void buttonItem38_Click(object sender, EventArgs e)
        {
            // The toolbar Redraw button regenerates the whole drawing.
            GP1.Story1.RegenAll();
        }
        /// <summary>
        /// 沿桥架内敷设设置处理函数
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_沿桥架内敷设设置_Click(object sender, EventArgs e)
        {
            // Opens the cable tray laying setting through the drawing surface, passing true.
            GP1.Story1.ShowLayBridgeStyleSetting(true);
        }

        #endregion

        #region 打印

        private void btn_打印图纸_Click(object sender, EventArgs e)
        {
            // Printing is handled entirely by the drawing surface.
            GP1.Story1.PrintPic();
        }

        #endregion

        #region 平面图形显示
        /// <summary>
        /// 二维显示事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_二维平面_Click(object sender, EventArgs e)
        {
            // Switches the drawing surface back to the plan view.
            GP1.Story1.ShowWire2d();
        }
        /// <summary>
        /// 三维显示事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_三维渲染_Click(object sender, EventArgs e)
        {
            // Also reached from the hidden region 3D menu item, which shares this handler.
            GP1.Story1.ShowThreeDModal();
        }

        private void mbtn_三维线框_Click(object sender, EventArgs e)
        {
            // The wireframe and dynamic preview views call their own numbered variants of the 3D
            // display.
            GP1.Story1.ShowThreeDModal_1();
        }

        private void mbtn_动态预览_Click(object sender, EventArgs e)
        {   
            GP1.Story1.ShowThreeDModal_2();
        }
        #endregion

        private void mbtn_导入导出构件_Click(object sender, EventArgs e)
        {
            // Component import and export are both started by this single call.
            GP1.Story1.ExportComp();
        }

        private void mbtn_量测长度_Click(object sender, EventArgs e)
        {
            // Starts the length measurement command on the drawing surface.
            GP1.Story1.MeasureLength();
        }

        #region 设置

        /// <summary>
        /// 显示设置事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_ViewSet_Click(object sender, EventArgs e)
        {
            // The dialog is filled from the globals. Only OK copies its values back and redraws;
            // Cancel leaves the globals unchanged.
            frmViewSetting viewSetting = new frmViewSetting();
            viewSetting.ShowText = WelmeDex.GGlobal.IsShowText;
            viewSetting.ShowInfo = WelmeDex.GGlobal.IsShowGjInfo;
            viewSetting.ShowLength = WelmeDex.GGlobal.IsShowLen;
            viewSetting.ShowSetHeight = WelmeDex.GGlobal.IsShowSetHeight;
            if (viewSetting.ShowDialog(this) == DialogResult.OK)
            {
                WelmeDex.GGlobal.IsShowText = viewSetting.ShowText;
                WelmeDex.GGlobal.IsShowGjInfo = viewSetting.ShowInfo;
                WelmeDex.GGlobal.IsShowLen = viewSetting.ShowLength;
                WelmeDex.GGlobal.IsShowSetHeight = viewSetting.ShowSetHeight;
                GP1.Story1.AfterSetShowParame();
            }
            viewSetting.Dispose();
        }
        /// <summary>
        /// 系统设置事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_系统设置_Click(object sender, EventArgs e)
        {
            // Same pattern as the view settings: the values go in, and are copied back and redrawn
            // only on OK.
            frmSysVars frmShow = new frmSysVars();
            frmShow.WireDuctWidth = WelmeDex.GGlobal.WireDuctWidth;
            frmShow.TextHeight = WelmeDex.GGlobal.TextHeight;
            frmShow.AxisSize = WelmeDex.GGlobal.AxisSize;
            if (frmShow.ShowDialog(this) == DialogResult.OK)
            {
                WelmeDex.GGlobal.WireDuctWidth = frmShow.WireDuctWidth;
                WelmeDex.GGlobal.TextHeight = frmShow.TextHeight;
                WelmeDex.GGlobal.AxisSize = frmShow.AxisSize;
                GP1.Story1.AfterSetShowParame();
            }
            frmShow.Dispose();
        }
        /// <summary>
        /// 工程设置事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void mbtn_工程设置_Click(object sender, EventArgs e)
        {
            frmProSetting frmPro = new frmProSetting();
            frmPro.SaveInterval = WelmeDex.GGlobal.SaveInterval;
            frmPro.CalDecimals = WelmeDex.GGlobal.CalDecimals;
            if (frmPro.ShowDialog(this) == DialogResult.OK)
            {
                WelmeDex.GGlobal.SaveInterval = frmPro.SaveInterval;
                WelmeDex.GGlobal.CalDecimals = frmPro.CalDecimals;
                // Restarts the auto-save timer with the new minutes value. CalDecimals is only
                // stored, to be saved with the other settings.
                SetSaveInterval();

            }
            frmPro.Dispose();
        }
        #endregion

        private void mbtn_Rotate_Click(object sender, EventArgs e)
        {
            // Each modify command is started here and carried out by the drawing surface.
            GP1.Story1.RotateComp();
        }

        private void mbtn_Copy_Click(object sender, EventArgs e)
        {
            GP1.Story1.CopyComp();
        }

        private void mbtn_Delete_Click(object sender, EventArgs e)
        {
            GP1.Story1.DelComp();
        }
        private void mbtn_Move_Click(object sender, EventArgs e)
        {
            GP1.Story1.MoveComp();
        }

        private void mbtn_Mirror_Click(object sender, EventArgs e)
        {
            GP1.Story1.MirrorComp();
        }

        private void mbtn_Array_Click(object sender, EventArgs e)//拼图
        {
            GP1.Story1.ArrayComp();
        }

        private void mbtn_绘点_Click(object sender, EventArgs e)
        {
            // Each drawing menu item starts its draw command on the drawing surface, which then
            // takes the user's input.
            GP1.Story1.PointComp();
        }

        private void mbtn_点绘线_Click(object sender, EventArgs e)
        {
            GP1.Story1.PointLineComp();
        }

        private void mbtn_直线_Click(object sender, EventArgs e)
        {
            GP1.Story1.LineComp();
        }

        private void mbtn_折线_Click(object sender, EventArgs e)
        {
            GP1.Story1.PLineComp();
        }

        private void mbtn_弧_Click(object sender, EventArgs e)
        {
            GP1.Story1.ArcComp();
        }

        private void mbtn_立管_Click(object sender, EventArgs e)
        {
            GP1.Story1.VerticalLineComp();
        }
        #region 链接到公司网页

        /// <summary>
        /// 公司网页菜单项的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mbtn_CompanyLink_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is bound to the CompanyLink setting. Any failure to open it is ignored.
                System.Diagnostics.Process.Start(mbtn_CompanyLink.Tag.ToString());
            }
            catch
            {
            }
        }
        #endregion

        #region 客服设置
        private void SetCustomerMenueVisible()
        {
            // These are case-sensitive substring tests on the caption, and the first match wins.
            // With neither marker present, the items keep the hidden state set in the designer.
            if (this.Text.Contains("zenderex"))
            {
                this.mbtn_更新说明.Visible = true;
                this.mbtn_同望论坛.Visible = true;
                this.mbtn_同望客服.Visible = true;
            }
            else if (this.Text.Contains("prirolin"))
            {
                this.mbtn_更新说明.Visible = true;
            }
        }
        #endregion
        /// "修改记录"菜单项的事件处理
        private void mbtn_更新说明_Click(object sender, EventArgs e)
        {

            // The same caption marker that shows the extra items selects the htm notes. Any other
            // caption tries txt first and then doc.
            if (this.Text.Contains("zenderex"))
            {
                if (File.Exists(ProjectManage.ExePath + "\\更新说明.htm"))
                {
                    System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\更新说明.htm");
                }
            }
            else
            {
                if (File.Exists(ProjectManage.ExePath + "\\更新说明.txt"))
                {
                    System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\更新说明.txt");
                }
                else if (File.Exists(ProjectManage.ExePath + "\\更新说明.doc"))
                {
                    System.Diagnostics.Process.Start(ProjectManage.ExePath + "\\更新说明.doc");
                }
            }
        }
        /// <summary>
        ///打开同望论坛
        /// </summary>
        private void mbtn_同望论坛_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a fixed address in the default handler. Any failure is ignored.
                System.Diagnostics.Process.Start("http://forum.example:8100");
            }
            catch
            {
            }
        }
        /// <summary>
        /// 联系客服
        /// </summary>
        private void mbtn_同望客服_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a fixed support address in the default handler. Any failure is ignored.
                System.Diagnostics.Process.Start("http://support.example:8018");
            }
            catch
            {
            }
        }

    }
}
