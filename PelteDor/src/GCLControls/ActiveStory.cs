/*
 * Declares the fields and message helpers of a WinForms user control that places a MiviTro drawing
 * control among DotNetBar bars, tabs, dock sites, grids, trees, check boxes and context menus. It
 * also holds helper objects for stories, drawing, recognition, calculation, tables and search. Two
 * blocks of private integer message ids name drawing, layer and editing commands. A managed
 * PostMessage takes the place of the Win32 call of that name: it finds the ActiveStory that owns a
 * window handle and queues the message onto that control's UI thread, where DefWndProc receives
 * it. Dispose releases the component container before the base control's resources.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.Editors;

namespace GCLControls
{
    /// <summary>
    /// 工程楼层识别
    /// </summary>
    public partial class ActiveStory : UserControl
    {
        #region 声明局部变量

        #region Windows api 函数
        /// <summary>
        /// Behaves like the Win32 PostMessage without calling user32: the message is queued and the
        /// call returns before the message is handled. The handle must belong to an ActiveStory in
        /// this process whose window handle already exists. If Control.FromHandle finds nothing,
        /// the cast yields null and the BeginInvoke call throws NullReferenceException. A handle
        /// belonging to any other control type throws InvalidCastException at the cast.
        /// </summary>
        private static bool PostMessage(int hWnd, int Msg, int wParam, int lParam)
        {
            // Control.FromHandle maps the raw window handle back to its managed control; hWnd
            // arrives as an int, so it is wrapped in an IntPtr first.
            ActiveStory target = (ActiveStory)Control.FromHandle(new System.IntPtr(hWnd));
            // BeginInvoke queues the delegate on the thread that created the control's handle, so
            // callers on a worker thread are allowed. The delegate captures Msg, wParam and lParam
            // and builds a Message for target.Handle, which is the same window as hWnd. It then
            // passes the Message to DefWndProc, which sends it to the default window procedure
            // rather than through this control's WndProc. Casting an int to IntPtr keeps its sign,
            // so an lParam of -1 stays -1.
            target.BeginInvoke((MethodInvoker)delegate { System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(target.Handle, Msg, (System.IntPtr)wParam, (System.IntPtr)lParam); target.DefWndProc(ref m); });
            // True only means the delegate was queued; an exception thrown while DefWndProc runs
            // surfaces later on the UI thread, never to this caller.
            return true;
        }
        #endregion

        #endregion

        /// <summary>
        /// First block: nine consecutive ids from 0x7E9 through 0x7F1, one per constant. They lie
        /// above WM_USER (0x400), the range Windows leaves for a window class's own messages, so
        /// they cannot collide with system messages. Any new id must stay unique across both
        /// blocks, because a receiver can tell these commands apart only by number.
        /// </summary>
        private const int WM_DrawCancel = 0X7E9;//取消绘制命令
        /// <summary>
        /// Drawing kinds come in circle-end and square-end pairs with adjacent ids, circle first:
        /// 0x7EA/0x7EB, 0x7ED/0x7EE and 0x7F0/0x7F1.
        /// </summary>
        private const int WM_DrawCircleLine = 0X7EA;   //管线 带圆弧头
        private const int WM_DrawSquareLine = 0X7EB;   //管线 带方弧头
        private const int WM_DrawContinuePoint = 0X7EC;   //管点
        private const int WM_DrawContinueCircleLine = 0X7ED;   //绘制管线 带圆弧头
        private const int WM_DrawContinueSquareLine = 0X7EE;   //绘制管线 方弧头
        private const int WM_DrawContinueLg = 0X7EF;   //绘制连管
        private const int WM_DrawContinueArc = 0X7F0;   //绘制圆弧连接的圆形弧头
        private const int WM_DrawContinueSquareArc = 0X7F1;   //绘制圆弧连接的方形弧头

        /// <summary>
        /// Second block runs without gaps from 0x2B1A to 0x2B37, thirty constants, also inside the
        /// WM_USER range below 0x8000. The Point1 and Point2 forms keep the circle-then-square
        /// pairing: 0x2B1A/0x2B1B and 0x2B1C/0x2B1D.
        /// </summary>
        private const int WM_DrawPointCircleLine = 0X2B1A;   //绘制Point1法生成的管线 带圆弧头
        private const int WM_DrawPointSquareLine = 0X2B1B;   //绘制Point1法生成的管线 带方弧头
        private const int WM_DrawP2CircleLine = 0X2B1C;   //绘制Point2法生成的管线 带圆弧头
        private const int WM_DrawP2SquareLine = 0X2B1D;   //绘制Point2法生成的管线 带方弧头
        /// <summary>
        /// Group forms repeat the single forms in the same order. WM_DrawCircleLine through
        /// WM_DrawContinueSquareArc (0x7EA to 0x7F1) map to 0x2B1E to 0x2B25. The Point1/Point2
        /// forms 0x2B1A to 0x2B1D map to 0x2B26 to 0x2B29, each 12 higher. For example,
        /// WM_DrawContinueLg 0x7EF pairs with WM_DrawContinueLgGroup 0x2B23. WM_DrawCancel has no
        /// group form.
        /// </summary>
        private const int WM_DrawCircleLineGroup = 0X2B1E;   //绘制管线 带圆弧头（群Group）
        private const int WM_DrawSquareLineGroup = 0X2B1F;   //绘制管线 带方弧头（群Group）
        private const int WM_DrawContinuePointGroup = 0X2B20;   //绘制管点（群Group）
        private const int WM_DrawContinueCircleLineGroup = 0X2B21;   //绘制管线 带圆弧头（群Group）
        private const int WM_DrawContinueSquareLineGroup = 0X2B22;   //绘制管线 方弧头（群Group）
        private const int WM_DrawContinueLgGroup = 0X2B23;   //绘制连管（群Group）
        private const int WM_DrawContinueArcGroup = 0X2B24;   //绘制圆弧连接的圆形弧头（群Group）
        private const int WM_DrawContinueSquareArcGroup = 0X2B25;   //绘制圆弧连接的方形弧头（群Group）
        private const int WM_DrawPointCircleLineGroup = 0X2B26;   //绘制Point1法生成的管线 带圆弧头（群Group）
        private const int WM_DrawPointSquareLineGroup = 0X2B27;   //绘制Point1法生成的管线 带方弧头（群Group）
        private const int WM_DrawP2CircleLineGroup = 0X2B28;   //绘制Point2法生成的管线 带圆弧头（群Group）
        private const int WM_DrawP2SquareLineGroup = 0X2B29;   //绘制Point2法生成的管线 带方弧头（群Group）
        /// <summary>
        /// Bridge and duct ids continue directly after the last group id, 0x2B29.
        /// </summary>
        private const int WM_DrawContinueBridge = 0X2B2A;  //绘制连续的平行桥架
        private const int WM_DrawContinueFG = 0X2B2B;  //绘制连续的方形风管
        private const int WM_DrawSingleFG = 0X2B2C;  //绘制单体方形风管
        private const int WM_DrawContinueArcFG = 0X2B2D;  //绘制弯曲风管

        /// <summary>
        /// Formatting and layer-visibility ids follow the duct ids without a gap.
        /// </summary>
        private const int WM_DrawFormate = 0X2B2E;  //Formate         
        private const int WM_ShowSelLayer = 0X2B2F;   //显示选定对象图层
        private const int WM_HidLayer = 0X2B30;   //隐藏选定对象图层

        
        /// <summary>
        /// Entity editing ids; 0x2B37 on WM_MovePic is the highest value in either block, so the
        /// next free id in this sequence is 0x2B38.
        /// </summary>
        private const int WM_MoveEntity = 0X2B31;   //移动
        private const int WM_CopyEntity = 0X2B32;   //复制
        private const int WM_DeleteEntity = 0X2B33;   //删除
        private const int WM_Mirror = 0X2B34;   //镜像
        private const int WM_Array = 0X2B35;   //阵列
        private const int WM_Rotate = 0X2B36;   //旋转
        private const int WM_MovePic = 0X2B37;   //激活图纸，关闭命令行；

        #region 界面控件

        /// <summary>
        /// Child controls, bars, buttons and menu items. DevComponents.DotNetBar.TabControl is
        /// written out in full because System.Windows.Forms also defines a TabControl and both
        /// namespaces are imported, so the short name would be ambiguous. Fields such as 工程量 or
        /// tab_图层 use Chinese identifiers, which C# allows, and are referred to by exactly those
        /// names.
        /// </summary>
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer4;
        private DevComponents.DotNetBar.TabControl tabControl4;
        private TabControlPanel tabControlPanel4;
        private TabItem tabItem3;
        private TabControlPanel tabControlPanel6;
        private TabItem tabItem4;
        private ExpandablePanel expandablePanel1;
        private ComboItem comboItem1;
        private ComboItem comboItem2;
        private ComboItem comboItem3;
        private ComboItem comboItem4;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private TabControlPanel tabControlPanel5;
        private TabItem tabItem5;
        private TabControlPanel tabControlPanel1;
        private ToolStripContainer toolStripContainer2;
        private WelmeDex.CGridBase cGrid_List;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton4;
        private ToolStripButton toolStripButton6;
        private TabItem 工程量;
        private ToolStripPanel BottomToolStripPanel;
        private ToolStripPanel TopToolStripPanel;
        private ToolStripPanel RightToolStripPanel;
        private ToolStripPanel LeftToolStripPanel;
        private ToolStripContentPanel ContentPanel;
        private Button button2;
        private Button button1;
        private TabItem tabItem2;
        private ButtonItem buttonItem2;
        private Bar bar5;
        private ButtonItem tab_选层显示;
        private ButtonItem tab_选层隐藏;
        private ButtonItem tab_图层;
        private ButtonItem tab_底图褪色;
        private ButtonItem tab_恢复底图颜色;
        private ButtonItem tab_移动;
        private ButtonItem tab_复制;
        private ButtonItem tab_删除;
        private ButtonItem tab_镜像;
        private ButtonItem tab_阵列;
        private Bar bar6;
        private ButtonItem buttonItem34;
        private ButtonItem btn_Point33;
        private ButtonItem buttonItem42;
        private ButtonItem buttonItem45;
        private ButtonItem buttonItem57;
        private ButtonItem buttonItem61;
        private ButtonItem buttonItem62;
        private ButtonItem buttonItem58;
        private Bar bar1;
        private ButtonItem btn_Cancel;
        private ButtonItem btn_PointAddLine;
        private ButtonItem btn_Line;
        private ButtonItem btn_PLine;
        private ButtonItem btn_Arc;
        private ButtonItem btn_VerticalLine;
        private ButtonItem btn_Transfer;
        private ButtonItem btn_绘点穿桥架;
        private ButtonItem btn_Extend;
        private ButtonItem btn_识别;
        private ButtonItem btn_穿桥架;
        private Button button3;
        private Button button4;
        private ButtonItem tab_输入文字;
        private ButtonItem btn_旋转;
        private ButtonItem tab_重复校验;
        private ButtonItem 编辑组;
        private ButtonItem btn_ShowTable;
        private DockSite dockSite10;
        private DockSite dockSite9;
        private DockSite dockSite11;
        private DockSite dockSite12;
        private DockSite dockSite13;
        private DockSite dockSite14;
        private DockSite dockSite15;
        private DockSite dockSite16;
        /// <summary>
        /// DotNetBarManager is the DotNetBar component that manages Bar objects placed in DockSite
        /// containers, the DevComponents counterpart to the ToolStripPanel fields above.
        /// </summary>
        private DotNetBarManager dotNetBarManager2;
        private ButtonItem buttonItem63;
        /// <summary>
        /// ContextMenuBar menus are built from DotNetBar ButtonItems, such as the mbtn_ fields
        /// below. The ContextMenuStrip fields use standard WinForms ToolStripMenuItems, so the two
        /// kinds of menu have different item types and event models.
        /// </summary>
        private ContextMenuBar contextMenuBar1;
        private ButtonItem vdraw_Menu;
        private ButtonItem buttonItem98;
        private ButtonItem buttonItem99;
        private ButtonItem buttonItem100;
        private ButtonItem mbtn_Find;
        private ButtonItem mbtn_Del;
        private ButtonItem mbtn_Copy;
        private ButtonItem mbtn_StoryCopy;
        private ButtonItem mbtn_StoryPaste;
        private ButtonItem mbtn_Formate;
        private ButtonItem mbtn_HideLayer;
        private ButtonItem mbtn_查看属性;
        private ButtonItem mbtn_UpdateHeight;
        private ButtonItem mbtn_UpdateSysNo;
        private ButtonItem buttonItem114;
        private ButtonItem buttonItem115;
        private ButtonItem mbtn_三维本层;
        private ButtonItem buttonItem117;
        private ButtonItem mbtn_三维动态观察;
        private ButtonItem mbtn_平面显示;
        private ButtonItem mbtn_显示设置;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 自定义构件组ToolStripMenuItem;
        private ToolStripMenuItem 特殊构件组1ToolStripMenuItem;
        private ToolStripMenuItem 特殊构件组1ToolStripMenuItem1;
        private ToolStripMenuItem 特殊构件组2ToolStripMenuItem;
        private ToolStripMenuItem 特殊构件组3ToolStripMenuItem;
        private ToolStripMenuItem 特殊构件组4ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 剪切ToolStripMenuItem;
        private ToolStripMenuItem 复制ToolStripMenuItem;
        private ToolStripMenuItem 粘贴ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 属性ToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem 相关构件组ToolStripMenuItem;
        private ToolStripMenuItem 扩展为构件组ToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip3;
        private ToolStripMenuItem storyManage;
        private ToolStripMenuItem AddPic;
        private ToolStripMenuItem UpdatePic;
        private ToolStripMenuItem DelPic;
        private ToolStripMenuItem CopyPic;
        private ToolStripMenuItem ReName;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem PastPic;
        private ToolStripSeparator toolStripSeparator7;
        private ContextMenuStrip contextMenuStrip4;
        private ToolStripMenuItem AddSysNo;
        private ToolStripMenuItem AddSubSysNo;
        private ToolStripMenuItem UpdateSysNo;
        private ToolStripMenuItem DelSysNo;
        private ToolStripMenuItem CopySysNo;
        private ToolStripMenuItem PastSysNo;
        private ToolStripMenuItem SearchBySysNo;
        private ToolStripMenuItem AppearBySysNo;
        private ToolStripMenuItem AppearAll;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ButtonItem btn_导入设计图;
        private ContextMenuStrip contextMenuStrip5;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem 文件夹ToolStripMenuItem;
        private ButtonItem tab_显示底图;
        private ButtonItem btn_取消;
        private ButtonItem tab_隐藏底图;
        private ButtonItem buttonItem87;
        private ButtonItem buttonItem88;
        private ButtonItem buttonItem89;
        private ButtonItem buttonItem90;
        private ButtonItem buttonItem91;
        private ButtonItem buttonItem92;
        private ButtonItem buttonItem93;
        private ButtonItem buttonItem94;
        private ButtonItem buttonItem95;
        private ButtonItem buttonItem96;
        private ButtonItem buttonItem97;
        private TabControlPanel tabControlPanel10;
        private TreeView treeView4;
        private Bar bar12;
        private ButtonItem buttonItem118;
        private ButtonItem buttonItem119;
        private ButtonItem buttonItem120;
        private ButtonItem buttonItem121;
        private ButtonItem buttonItem122;
        private ButtonItem buttonItem123;
        private ButtonItem buttonItem124;
        private ButtonItem buttonItem125;
        private DevComponents.DotNetBar.TabControl tabControl_GJ;
        private TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabControl tabControl6;
        private TabControlPanel tabControlPanel11;
        private TabItem tab_GJProperty;
        private ButtonItem buttonItem82;
        private ButtonItem buttonItem83;
        private ButtonItem buttonItem84;
        private ButtonItem buttonItem85;
        private ButtonItem buttonItem86;
        private TabControlPanel tabControlPanel3;
        private TabItem tabItem8;
        private TabItem tab_Comp;
        private TabControlPanel tabControlPanel12;
        private TabItem tab_CompGroup;
        private SplitContainer splitContainer5;
        private DevComponents.DotNetBar.TabControl tabControl5;
        private TabControlPanel tabControlPanel8;
        private TabItem tab_CompGroupItem444;
        private TabControlPanel tabControlPanel9;
        private TreeView treeView5;
        private Bar bar13;
        private ButtonItem buttonItem137;
        private ButtonItem buttonItem138;
        private ButtonItem buttonItem139;
        private ButtonItem buttonItem140;
        private ButtonItem buttonItem141;
        private ButtonItem buttonItem142;
        private TabItem tab_SysNo;
        private ButtonItem buttonItem143;
        private ButtonItem buttonItem144;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem 批量增加构件ToolStripMenuItem;
        private ComboItem comboItem5;
        private ComboItem comboItem6;
        private ComboItem comboItem7;
        private ContextMenuStrip contextMenuStrip6;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripMenuItem toolStripMenuItem18;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem toolStripMenuItem19;
        private ToolStripMenuItem toolStripMenuItem20;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem toolStripMenuItem21;
        private ToolStripMenuItem toolStripMenuItem22;
        private ToolStripMenuItem toolStripMenuItem23;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripSeparator toolStripSeparator17;
        private ComboItem comboItem8;
        private ComboItem comboItem9;
        private ComboItem comboItem10;
        private ButtonItem buttonItem46;
        private ButtonItem buttonItem20;
        private ButtonItem buttonItem29;
        private ButtonItem buttonItem31;
        private ButtonItem btn_重复校验;
        private ButtonItem btn_UpdateHeight;
        private ButtonItem btn_分解构件组;
        private ButtonItem btn_编辑构件组;
        private ButtonItem buttonItem33;
        private ButtonItem btn_LayerManage;
        private ButtonItem btn_PicInVisible;
        private ButtonItem btn_PicVisible;
        private ButtonItem btn_PicFade;
        private ButtonItem btn_PicFadeResume;
        private ButtonItem btn_ShowAll;
        private ButtonItem btn_HidLayerSelected;
        private ButtonItem btn_DelPic;
        private ButtonItem btn_EditPic;
        private ButtonItem btn_生成管件;
        private ButtonItem tab_识别设备;
        private ButtonItem btn_设备识别;
        private Panel panel2;
        private DevComponents.DotNetBar.Controls.TextBoxDropDown txt_Command;
        private Panel panel4;
        private Label label1;
        private Panel panel3;
        private CheckBox chk_捕捉;
        private CheckBox chk_正交;
        private CheckBox chk_中心点;
        private CheckBox chk_圆心;
        private CheckBox chk_垂足;
        private CheckBox chk_交点;
        private CheckBox chk_端点;
        private Panel panel1;
        private ToolStripMenuItem 特定构件组ToolStripMenuItem;
        private ToolStripMenuItem 管配线ToolStripMenuItem;
        private ToolStripMenuItem 灯ToolStripMenuItem;
        private ToolStripMenuItem 配电箱柜ToolStripMenuItem;
        private ToolStripMenuItem 插座ToolStripMenuItem;
        private ToolStripMenuItem 开关ToolStripMenuItem;
        /// <summary>
        /// Custom control fields typed from PelteDor namespaces; together with the two
        /// WelmeDex.CGridBase grids, they are the only controls here not taken from WinForms or
        /// DotNetBar.
        /// </summary>
        private PelteDor.CompGroup.CCompGroup cCompGroup1;
        private PelteDor.CompGroup.CCompGroupProperty cCompGroupProperty1;
        private PelteDor.Component.CComponent cComponent1;
        private PelteDor.PropertyClass.CCompPropertyGrid cCompPropertyGrid1;
        private PelteDor.SystemNo.CSystemNo cSystemNo1;
        private PelteDor.Floor.CFloorTree cFloorTree1;
        private ButtonItem btn_Point;
        private ButtonItem btn_P2Line;
        private ButtonItem btn_Formate;
        private PelteDor.Table.TableMethod tableMethod1;
        private SplitContainer splitContainer3;
        private TabControlPanel tabControlPanel7;
        private TabItem tab_CompGroupItem;
        private ButtonItem btn_DTLayerManage;
        private ButtonItem btn_点识别;
        private ButtonItem btn_形识别;
        private ButtonItem btn_管线识别;
        private ButtonItem btn_管道识别;
        private ButtonItem btn_画线穿桥架;
        private Bar bar4;
        private ButtonItem btn_AddComp;
        private ButtonItem btn_AddCompExpress;
        private ButtonItem btn_DeleteTableItem;
        private ButtonItem btn_CopyTableItem;
        private ButtonItem btn_CutTableItem;
        private ButtonItem btn_PasteTableItem;
        private ButtonItem btn_Fold;
        private ButtonItem btn_Expand;
        private ButtonItem btn_FoldItem;
        private ButtonItem btn_FoldAll;
        private ButtonItem btn_ExpandItem;
        private ButtonItem btn_ExpandAll;
        private Panel panel5;
        private WelmeDex.CGridBase cGrid_TableList;
        private ContextMenuBar contextMenuBar2;
        private ButtonItem menu_TableComp;
        private ButtonItem mbtn_AddComp;
        private ButtonItem mbtn_DeleteTableItem;
        private ButtonItem mbtn_CopyTableItem;
        private ButtonItem mbtn_CutTableItem;
        private ButtonItem mbtn_PasteTableItem;
        private ButtonItem mbtn_AddCompExpress;
        private ButtonItem mbtn_Fold;
        private ButtonItem mbtn_FoldItem;
        private ButtonItem mbtn_FoldAll;
        private ButtonItem mbtn_Expand;
        private ButtonItem mbtn_ExpandItem;
        private ButtonItem mbtn_ExpandAll;
        private ButtonItem btn_CalAll;
        private Bar bar7;
        private ButtonItem btn_ReCal;
        private ButtonItem btn_FindComp;
        private ButtonItem btn_FindCancel;
        private ButtonItem btn_LastComp;
        private ButtonItem btn_NextComp;
        private ButtonItem btn_Hidden;
        private Panel panel6;
        private ButtonItem btn_ShowLayerSelected;
        private ButtonItem mbtn_编辑构件组;
        private ButtonItem mbtn_编辑构件数量;
        private PictureBox pictureBox1;
        private ButtonItem btn_更新系统编号TableItem;
        private ButtonItem buttonItem1;
        private Panel panel7_Numb;
        private Label label_Numb;
        private Panel panel7_Command;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comb_Numbers;
        private ComboItem comboItem11;
        private ComboItem comboItem12;
        private ComboItem comboItem13;
        private ComboItem comboItem14;
        private ComboItem comboItem15;
        private ButtonItem buttonItem3;
        private ButtonItem btn_gcl折叠本节点;
        private ButtonItem btn_gcl折叠所有节点;
        private ButtonItem buttonItem4;
        private ButtonItem btn_gcl展开本节点;
        private ButtonItem btn_gcl展开所有节点;
        private ImageList imageList_bar1;
        private ImageList imageList_bar5;
        /// <summary>
        /// The MiviTro control that hosts the drawing. Drawing messages and recognition both act
        /// on its document.
        /// </summary>
        private MiviTro.Professional.Control.MiviTroBaseControl vDraw1;
        private ButtonItem btn_选层识别;
        private ButtonItem btn_喷淋管识别;
        private ButtonItem btn_风管识别;
        private ButtonItem btn_生成支架;
        private ButtonItem btn_Hidden2;
        private ButtonItem mbtn_取消系统编号;
        private ButtonItem mbtn_取消选定;
        private ButtonItem btn_墙体识别;
        private ButtonItem btn_清除墙体;
        private ButtonItem btn_风管选择识别;
        private ButtonItem buttonItem6;
        private ButtonItem btn_按系统批量替换;
        /// <summary>
        /// The only public fields declared here, so code outside the control can read or change
        /// these DotNetBar label, progress and button items directly. Their names and types are
        /// therefore part of the class's public surface, unlike the private fields around them.
        /// </summary>
        public LabelItem vDrawMouseX;
        public LabelItem vDrawMouseY;
        public LabelItem curFloorDesc;
        public ProgressBarItem proGressBarItem;
        public ButtonItem btn正交;

        #endregion

        #region 业务对象

        /// <summary>
        /// Helper objects for data, stories, drawing, recognition, checks, calculation, tables and
        /// search. None has an initializer here, so each is null until assigned, and any code that
        /// uses one must run after that assignment.
        /// </summary>
        private CGCLDataService.GCLDataSet useDataSet;
        private PelteDor.Story.StoryPic storyPic;
        private PelteDor.Story.ActiveCommon activeCommon;
        private PelteDor.Story.CompProperty compProperty;
        private PelteDor.Story.ManualDraw manualDraw;
        private PelteDor.Story.CadOperate cadOperate;
        private PelteDor.CommonControl commonControl;
        private PelteDor.Story.ManualDrawEntity manualDrawEntity;
        private PelteDor.Recognise.TransferPipe transferPipe;
        private PelteDor.DrawOperate.RepeatCheck repeatCheck;
        private PelteDor.DrawOperate.CreatAccessory creatAccessory;
        private PelteDor.Recognise.LayerRecognise layerRecognise;
        private PelteDor.Recognise.WallRecognise wallRecognise;
        /// <summary>
        /// ManualDrawSquaPipe is a type nested inside PelteDor.Story.ManualDrawEntity, so this
        /// field and manualDrawEntity hold objects of two different classes.
        /// </summary>
        private PelteDor.Story.ManualDrawEntity.ManualDrawSquaPipe manualDrawSquaPipe;
        private PelteDor.Calculate.CCalculate Calculate;
        private PelteDor.Calculate.CTablesOperate tableOp;
        private GCLControls.Search.SearchComp searchComp;

        #endregion

        /// <summary>
        /// Standard Dispose(bool) override of Control; Dispose() and the finalizer both arrive
        /// here, with disposing set to true and false respectively.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed objects such as the component container are released only when disposing is
            // true, because during finalization they may already have been collected. The null
            // check covers a control whose container was never created.
            if (disposing && components != null)
            {
                // Disposing the container also disposes every component that was added to it.
                components.Dispose();
            }
            // Runs on both paths, so the base Control releases its window handle and its own
            // resources even when components is null or disposing is false.
            base.Dispose(disposing);
        }
    }
}
