/*
 * Project workspace with a tab strip docked at the top and three fill-docked pages under it.
 * ShowPage makes exactly one page visible for the selected tab. Pages 2 and 3 share story1 and
 * pick its inner tab, while page 4 rebuilds the report tree. Each change raises ProTabChangedEvent
 * with the 1-based page number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace GCLControls
{
    /// <summary>
    /// 工程界面：1 工程信息、2 楼层图形、3 构件输入（2、3两页都显示绘图区ActiveStory）、4 报表输出。
    /// 切换页面时以页号（从1起）触发ProTabChangedEvent。
    /// </summary>
    public class GCLPorject : UserControl
    {
        public delegate void ProTabChanged(int curTabIndex);
        public event ProTabChanged ProTabChangedEvent;

        private IContainer components = null;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private TabItem tab_Prop;
        private TabItem tab_Floor;
        private TabItem tab_Comp;
        private TabItem tab_Report;
        private ProjectProp prop1;
        private ActiveStory story1;
        private Reports reports1;

        public GCLPorject()
        {
            InitializeComponent();
        }

        public ActiveStory Story1
        {
            get { return story1; }
        }
        public Reports Reports1
        {
            get { return reports1; }
        }
        public ProjectProp Prop1
        {
            get { return prop1; }
        }

        /// <summary>
        /// 打开工程后显示楼层图形页
        /// </summary>
        public void DefaultSelectedTab()
        {
            // If the floor tab is already selected, assigning it again produces no tab change, so
            // the page is shown directly.
            if (tabControl1.SelectedTab == tab_Floor)
                ShowPage();
            else
                tabControl1.SelectedTab = tab_Floor;
        }

        private void tabControl1_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            ShowPage();
        }

        private void ShowPage()
        {
            int index = tabControl1.SelectedTabIndex + 1;
            // With no tab selected the index is -1, so index becomes 0 and nothing changes.
            if (index < 1) return;
            prop1.Visible = index == 1;
            story1.Visible = index == 2 || index == 3;
            reports1.Visible = index == 4;
            if (index == 2 || index == 3)
            {
                // Page 2 selects story1's tab 0 and page 3 selects its tab 1.
                story1.SelectTab(index - 2);
            }
            else if (index == 4)
            {
                // 报表树随计价模式（定额/清单）生成，每次进入报表页重建
                reports1.InitTree();
                reports1.SelectTab(0);
            }
            // Subscribers receive 1 to 4, matching the order of the tabs.
            if (ProTabChangedEvent != null) ProTabChangedEvent(index);
        }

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
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tab_Prop = new DevComponents.DotNetBar.TabItem(this.components);
            this.tab_Floor = new DevComponents.DotNetBar.TabItem(this.components);
            this.tab_Comp = new DevComponents.DotNetBar.TabItem(this.components);
            this.tab_Report = new DevComponents.DotNetBar.TabItem(this.components);
            this.prop1 = new GCLControls.ProjectProp();
            this.story1 = new GCLControls.ActiveStory();
            this.reports1 = new GCLControls.Reports();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1：只用作页签条，各页控件在下方同一区域按页显示
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Height = 24;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Tabs.Add(this.tab_Prop);
            this.tabControl1.Tabs.Add(this.tab_Floor);
            this.tabControl1.Tabs.Add(this.tab_Comp);
            this.tabControl1.Tabs.Add(this.tab_Report);
            this.tab_Prop.Name = "tab_Prop";
            this.tab_Prop.Text = "工程信息";
            this.tab_Floor.Name = "tab_Floor";
            this.tab_Floor.Text = "楼层图形";
            this.tab_Comp.Name = "tab_Comp";
            this.tab_Comp.Text = "构件输入";
            this.tab_Report.Name = "tab_Report";
            this.tab_Report.Text = "报表输出";
            // 
            // prop1, story1, reports1
            // 
            this.prop1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prop1.Name = "prop1";
            this.prop1.Visible = false;
            this.story1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.story1.Name = "story1";
            this.story1.Visible = false;
            this.reports1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reports1.Name = "reports1";
            this.reports1.Visible = false;
            // 
            // GCLPorject
            // 
            this.Controls.Add(this.prop1);
            this.Controls.Add(this.story1);
            this.Controls.Add(this.reports1);
            this.Controls.Add(this.tabControl1);
            this.Name = "GCLPorject";
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.SelectedTabChanged += new DevComponents.DotNetBar.TabStripTabChangedEventHandler(this.tabControl1_SelectedTabChanged);
            this.ResumeLayout(false);
        }
    }
}
