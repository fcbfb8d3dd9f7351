// Stand-in for the bar/menu library's tab control and expandable panel, painted on plain WinForms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public delegate void TabStripTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);
    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    public class TabStripTabChangedEventArgs : EventArgs
    {
        public TabStripTabChangedEventArgs(TabItem newTab) { NewTab = newTab; }
        public TabItem NewTab { get; }
    }

    public class TabStripActionEventArgs : EventArgs
    {
    }

    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue) { NewExpandedValue = newExpandedValue; }
        public bool NewExpandedValue { get; }
        public bool Cancel { get; set; }
    }

    public class TabItem : Component
    {
        private string text = "";
        private bool visible = true;
        private Control attached;
        internal TabControl Owner;

        public TabItem(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; } = "";
        public string Text { get { return text; } set { text = value ?? ""; Owner?.UpdateTabs(); } }
        public bool Visible { get { return visible; } set { visible = value; Owner?.UpdateTabs(); } }
        public Control AttachedControl { get { return attached; } set { attached = value; Owner?.UpdateTabs(); } }
    }

    public class TabsCollection : IEnumerable
    {
        private readonly List<TabItem> tabs = new List<TabItem>();
        private readonly TabControl owner;

        internal TabsCollection(TabControl owner) { this.owner = owner; }

        public int Count { get { return tabs.Count; } }
        public TabItem this[int index] { get { return tabs[index]; } }

        public int Add(TabItem tab)
        {
            tab.Owner = owner;
            tabs.Add(tab);
            owner.UpdateTabs();
            return tabs.Count - 1;
        }

        internal int IndexOf(TabItem tab) { return tabs.IndexOf(tab); }
        public IEnumerator GetEnumerator() { return tabs.GetEnumerator(); }
    }

    public class TabControlPanel : Panel
    {
        /// <summary>
        /// Stored only, so the panel keeps its plain back colour instead of the gradient and border
        /// that DotNetBar paints from this style.
        /// </summary>
        public ItemStyle Style { get; } = new ItemStyle();
        public TabItem TabItem { get; set; }
    }

    /// <summary>Tabs drawn in a strip across the top; the selected tab's attached panel fills the rest, and hidden tabs leave the strip.</summary>
    public class TabControl : Control, ISupportInitialize
    {
        private TabItem selected;
        private bool initializing;

        public TabControl()
        {
            Tabs = new TabsCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }

        public TabsCollection Tabs { get; }
        /// <summary>
        /// Stored only, together with Style and TabLayoutType, so tabs cannot be dragged and always
        /// draw in this stub's one look, while DotNetBar lets the user reorder them and honours the
        /// style and layout.
        /// </summary>
        public bool CanReorderTabs { get; set; }
        public Font SelectedTabFont { get; set; }
        public eTabStripStyle Style { get; set; }
        public eTabLayoutType TabLayoutType { get; set; }
        public event TabStripTabChangedEventHandler SelectedTabChanged;

        public TabItem SelectedTab
        {
            get { return selected; }
            set
            {
                if (value == selected) return;
                selected = value;
                UpdateTabs();
                SelectedTabChanged?.Invoke(this, new TabStripTabChangedEventArgs(selected));
            }
        }

        public int SelectedTabIndex
        {
            get { return selected == null ? -1 : Tabs.IndexOf(selected); }
            set { SelectedTab = value >= 0 && value < Tabs.Count ? Tabs[value] : null; }
        }

        private int StripHeight { get { return Font.Height + 10; } }

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, StripHeight, Width, Math.Max(0, Height - StripHeight)); }
        }

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            UpdateTabs();
        }

        /// <summary>Keeps a visible tab selected and shows only the selected tab's panel.</summary>
        internal void UpdateTabs()
        {
            if (initializing) return;
            if (selected == null || !selected.Visible || selected.Owner != this)
            {
                TabItem first = null;
                foreach (TabItem t in Tabs) if (t.Visible) { first = t; break; }
                if (first != selected) { SelectedTab = first; return; }
            }
            foreach (TabItem t in Tabs)
                if (t.AttachedControl != null) t.AttachedControl.Visible = t == selected;
            PerformLayout();
            Invalidate();
        }

        private IEnumerable<KeyValuePair<TabItem, Rectangle>> TabBounds()
        {
            int x = 2;
            foreach (TabItem t in Tabs)
            {
                if (!t.Visible) continue;
                int w = TextRenderer.MeasureText(t.Text, Font).Width + 16;
                yield return new KeyValuePair<TabItem, Rectangle>(t, new Rectangle(x, 2, w, StripHeight - 2));
                x += w;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            g.DrawLine(SystemPens.ControlDark, 0, StripHeight - 1, Width, StripHeight - 1);
            foreach (var tb in TabBounds())
            {
                Rectangle r = tb.Value;
                bool sel = tb.Key == selected;
                if (sel) r.Height += 1;
                using (var b = new SolidBrush(sel ? SystemColors.Window : SystemColors.ControlLight)) g.FillRectangle(b, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                if (sel) g.DrawLine(SystemPens.Window, r.X + 1, r.Bottom - 1, r.Right - 2, r.Bottom - 1);
                TextRenderer.DrawText(g, tb.Key.Text, sel && SelectedTabFont != null ? SelectedTabFont : Font, r, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (var tb in TabBounds())
                if (tb.Value.Contains(e.Location)) { SelectedTab = tb.Key; break; }
            base.OnMouseDown(e);
        }
    }

    /// <summary>A panel under a title bar; clicking the title asks ExpandedChanging and, unless cancelled, collapses the panel to its title or opens it again.</summary>
    public class ExpandablePanel : Panel
    {
        private bool expanded = true;
        private int expandedSize;
        private string titleText = "";
        private int titleHeight = 26;

        public ExpandablePanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// CanvasColor, ColorSchemeStyle, Style and TitleStyle are stored only, so the title paints
        /// in system colours, unlike DotNetBar, which draws the panel and title with these styles.
        /// </summary>
        public Color CanvasColor { get; set; }
        public eCollapseDirection CollapseDirection { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public string TitleText { get { return titleText; } set { titleText = value ?? ""; Invalidate(); } }
        public int TitleHeight { get { return titleHeight; } set { titleHeight = value; PerformLayout(); Invalidate(); } }
        public event ExpandChangeEventHandler ExpandedChanging;
        public event ExpandChangeEventHandler ExpandedChanged;

        public override Rectangle DisplayRectangle
        {
            get { return new Rectangle(0, titleHeight, Width, Math.Max(0, Height - titleHeight)); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var title = new Rectangle(0, 0, Width, titleHeight);
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, title);
            TextRenderer.DrawText(e.Graphics, (expanded ? "\u25B2 " : "\u25BC ") + titleText, Font, title, SystemColors.ControlLightLight,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Y >= titleHeight) return;
            var args = new ExpandedChangeEventArgs(!expanded);
            ExpandedChanging?.Invoke(this, args);
            if (args.Cancel) return;
            expanded = !expanded;
            bool horizontal = CollapseDirection == eCollapseDirection.LeftToRight || CollapseDirection == eCollapseDirection.RightToLeft;
            if (!expanded) expandedSize = horizontal ? Width : Height;
            int size = expanded ? expandedSize : titleHeight;
            if (horizontal) Width = size; else Height = size;
            foreach (Control c in Controls) c.Visible = expanded;
            Invalidate();
            ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs(expanded));
        }
    }
}
