// Stand-in for the bar/menu library's bars: a Bar shows its items in a menu strip, a tool strip or a status strip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Bar : Control, ISupportInitialize
    {
        private ToolStrip strip;
        private bool initializing, dirty;
        private ImageList images;

        public Bar()
        {
            Items = new SubItemsCollection(this);
        }

        public SubItemsCollection Items { get; }
        public bool AntiAlias { get; set; }
        public eBarType BarType { get; set; }
        public int DockLine { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public int ItemSpacing { get; set; }
        public bool MenuBar { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ImageList Images { get { return images; } set { images = value; ItemsChanged(); } }

        protected override Size DefaultSize { get { return new Size(200, 25); } }

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            if (dirty) Rebuild();
        }

        /// <summary>Builds the views again if the items changed since they were last built.</summary>
        public void RecalcLayout()
        {
            if (dirty) Rebuild();
            PerformLayout();
        }

        internal void ItemsChanged()
        {
            dirty = true;
            if (!initializing) Rebuild();
        }

        /// <summary>
        /// The items are shown by filling a standard WinForms MenuStrip, ToolStrip or StatusStrip,
        /// whereas the library's Bar lays out and paints its items itself.
        /// </summary>
        private void Rebuild()
        {
            dirty = false;
            bool status = BarType == eBarType.StatusBar;
            Type kind = MenuBar ? typeof(MenuStrip) : status ? typeof(StatusStrip) : typeof(ToolStrip);
            if (strip != null)
            {
                strip.Items.Clear();
                if (strip.GetType() != kind)
                {
                    Controls.Remove(strip);
                    strip.Dispose();
                    strip = null;
                }
            }
            if (strip == null)
            {
                strip = (ToolStrip)Activator.CreateInstance(kind);
                strip.Dock = DockStyle.Fill;
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.CanOverflow = true;
                if (strip is StatusStrip ss) ss.SizingGrip = false;
                Controls.Add(strip);
            }
            foreach (BaseItem item in Items) item.DropViews(strip);
            strip.SuspendLayout();
            BaseItem.AddViews(strip.Items, Items, strip, MenuBar, status);
            strip.ResumeLayout(true);
        }
    }

    /// <summary>A bar whose button items are shown as context menus through ButtonItem.Popup.</summary>
    public class ContextMenuBar : Bar
    {
    }

    /// <summary>An edge of the form where bars could dock; the forms add their bars to the form itself, so it stays empty.</summary>
    public class DockSite : Control
    {
    }

    public class DotNetBarManager : Component
    {
        public DotNetBarManager(IContainer container)
        {
            container?.Add(this);
        }

        public ShortcutsCollection AutoDispatchShortcuts { get; } = new ShortcutsCollection();
        public DockSite BottomDockSite { get; set; }
        public DockSite LeftDockSite { get; set; }
        public DockSite RightDockSite { get; set; }
        public DockSite TopDockSite { get; set; }
        public DockSite ToolbarBottomDockSite { get; set; }
        public DockSite ToolbarLeftDockSite { get; set; }
        public DockSite ToolbarRightDockSite { get; set; }
        public DockSite ToolbarTopDockSite { get; set; }
        public string DefinitionName { get; set; }
        public Form ParentForm { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool UseGlobalColorScheme { get; set; }
    }

    public class Command : Component
    {
        /// <summary>
        /// Nothing in this stub raises Executed; in the library a command raises it when an item
        /// linked to that command is clicked.
        /// </summary>
        public event EventHandler Executed;
    }
}
