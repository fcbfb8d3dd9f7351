// Stand-in for the bar/menu library's items: each item is a model that shows as ToolStrip views (menu entry, toolbar button, label...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class BaseItem : Component, IBindableComponent
    {
        private string text = "", tooltip = "";
        private bool visible = true, enabled = true;
        private ControlBindingsCollection bindings;
        private BindingContext bindingContext;
        // Views by the strip or popup that shows them, so one host can drop its views without touching another's.
        private readonly List<KeyValuePair<object, ToolStripItem>> views = new List<KeyValuePair<object, ToolStripItem>>();
        internal BaseItem ParentItem;
        internal Bar OwnerBar;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
            Shortcuts = new ShortcutsCollection();
        }

        public string Name { get; set; } = "";
        public string Description { get; set; }
        public bool BeginGroup { get; set; }
        /// <summary>
        /// Stretch, like Description, RecentlyUsed and MenuVisibility, is stored only and no view
        /// reads it; in DotNetBar a stretched item takes up the bar's spare width.
        /// </summary>
        public bool Stretch { get; set; }
        public bool RecentlyUsed { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }
        public SubItemsCollection SubItems { get; }
        public ShortcutsCollection Shortcuts { get; set; }
        public string Text { get { return text; } set { text = value ?? ""; Sync(); } }
        public string Tooltip { get { return tooltip; } set { tooltip = value ?? ""; Sync(); } }
        public object Tag { get; set; }
        public bool Visible { get { return visible; } set { visible = value; Sync(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Sync(); } }

        public event EventHandler Click;
        public event MouseEventHandler MouseDown;

        public ControlBindingsCollection DataBindings { get { return bindings ?? (bindings = new ControlBindingsCollection(this)); } }
        public BindingContext BindingContext
        {
            get { return bindingContext ?? (bindingContext = new BindingContext()); }
            set { bindingContext = value; }
        }

        internal virtual void OnItemClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The view of this item for a menu (<paramref name="menu"/>) or for a bar of the given kind; null shows nothing.</summary>
        internal virtual ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return null;
        }

        internal T Register<T>(object host, T view) where T : ToolStripItem
        {
            if (!(view is ToolStripControlHost))
            {
                view.Click += (s, e) => OnItemClick();
                view.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            }
            views.Add(new KeyValuePair<object, ToolStripItem>(host, view));
            SyncView(view);
            return view;
        }

        internal void DropViews(object host)
        {
            views.RemoveAll(v => v.Key == host);
            foreach (BaseItem sub in SubItems) sub.DropViews(host);
        }

        internal void Sync()
        {
            foreach (var v in views) SyncView(v.Value);
        }

        internal virtual void SyncView(ToolStripItem view)
        {
            view.Available = visible;
            if (view is ToolStripSeparator) return;
            view.Text = text;
            view.Enabled = enabled;
            view.ToolTipText = tooltip;
        }

        /// <summary>Called when the sub-items change, so that the bar showing the item builds its views again.</summary>
        internal void StructureChanged()
        {
            if (ParentItem != null) ParentItem.StructureChanged();
            else if (OwnerBar != null) OwnerBar.ItemsChanged();
        }

        /// <summary>Adds the views of <paramref name="items"/> to <paramref name="target"/>; a separator goes before each item that begins a group.</summary>
        internal static void AddViews(ToolStripItemCollection target, IEnumerable items, object host, bool menu, bool statusBar)
        {
            foreach (BaseItem item in items)
            {
                ToolStripItem view = item.CreateView(host, menu, statusBar);
                if (view == null) continue;
                if (item.BeginGroup && target.Count > 0) target.Add(item.Register(host, new ToolStripSeparator()));
                target.Add(view);
            }
        }

        internal Image ImageFromBar(int index)
        {
            BaseItem root = this;
            while (root.ParentItem != null) root = root.ParentItem;
            ImageList images = root.OwnerBar == null ? null : root.OwnerBar.Images;
            return images != null && index >= 0 && index < images.Images.Count ? images.Images[index] : null;
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private ContextMenuStrip popup;
        private Image image;
        private int imageIndex = -1;
        private eButtonStyle buttonStyle;

        public bool AutoCheckOnClick { get; set; }
        public eButtonStyle ButtonStyle { get { return buttonStyle; } set { buttonStyle = value; Sync(); } }
        /// <summary>
        /// Stored only, so the views keep the default ToolStrip image padding, while DotNetBar
        /// widens the space around the button's image by this amount.
        /// </summary>
        public int ImagePaddingHorizontal { get; set; }
        public bool Checked { get { return isChecked; } set { isChecked = value; Sync(); } }
        public Image Image { get { return image; } set { image = value; Sync(); } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Sync(); } }

        /// <summary>Shows the sub-items as a context menu at the screen point <paramref name="p"/>.</summary>
        public void Popup(Point p)
        {
            if (popup != null)
            {
                foreach (BaseItem sub in SubItems) sub.DropViews(popup);
                popup.Dispose();
            }
            popup = new ContextMenuStrip();
            AddViews(popup.Items, SubItems, popup, true, false);
            popup.Show(p);
        }

        internal override void OnItemClick()
        {
            if (AutoCheckOnClick) Checked = !Checked;
            base.OnItemClick();
        }

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            ToolStripItem view;
            if (menu)
            {
                var mi = new ToolStripMenuItem();
                AddViews(mi.DropDownItems, SubItems, host, true, false);
                view = mi;
            }
            else if (SubItems.Count > 0)
            {
                var dd = new ToolStripDropDownButton();
                AddViews(dd.DropDownItems, SubItems, host, true, false);
                view = dd;
            }
            else view = new ToolStripButton();
            return Register(host, view);
        }

        internal override void SyncView(ToolStripItem view)
        {
            base.SyncView(view);
            if (view is ToolStripSeparator) return;
            Image img = image ?? ImageFromBar(imageIndex);
            view.Image = img;
            if (view is ToolStripMenuItem mi)
            {
                mi.Checked = isChecked;
                // Only the first of the item's shortcuts is bound, and only on menu views, so a
                // shortcut on a button that shows only on a toolbar does nothing here; DotNetBar
                // answers every shortcut in the collection wherever the item sits.
                Keys keys = Shortcuts.Count > 0 && Visible ? (Keys)Shortcuts[0] : Keys.None;
                try { mi.ShortcutKeys = keys; } catch (Exception) { mi.ShortcutKeys = Keys.None; }
            }
            else
            {
                if (view is ToolStripButton b) b.Checked = isChecked;
                view.DisplayStyle = buttonStyle == eButtonStyle.TextOnlyAlways || img == null ? ToolStripItemDisplayStyle.Text
                    : buttonStyle == eButtonStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            }
        }
    }

    public class LabelItem : BaseItem
    {
        /// <summary>
        /// BorderType, ForeColor, the paddings and SingleLineColor are stored only, so the label
        /// view shows plain text in the strip's colours, while DotNetBar draws the label with them.
        /// </summary>
        public eBorderType BorderType { get; set; }
        public Color ForeColor { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public Color SingleLineColor { get; set; }

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return Register(host, statusBar ? new ToolStripStatusLabel() : new ToolStripLabel());
        }
    }

    public class ProgressBarItem : BaseItem
    {
        private int value;

        /// <summary>
        /// Stored only, because the view is the plain ToolStrip progress bar with its own fill,
        /// whereas DotNetBar paints the chunks as a gradient at this angle.
        /// </summary>
        public float ChunkGradientAngle { get; set; }
        public int Width { get; set; } = 100;
        public int Value { get { return value; } set { this.value = value; Sync(); } }

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return Register(host, new ToolStripProgressBar());
        }

        internal override void SyncView(ToolStripItem view)
        {
            base.SyncView(view);
            if (view is ToolStripProgressBar bar)
            {
                bar.Width = Width;
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            }
        }
    }

    /// <summary>The items below own one hosted control each, which every bar showing them shares.</summary>
    public class CheckBoxItem : BaseItem
    {
        private readonly CheckBox box = new CheckBox { AutoSize = true, BackColor = Color.Transparent };
        private readonly ToolStripControlHost host;

        public CheckBoxItem() { host = new ToolStripControlHost(box); }

        public bool Checked { get { return box.Checked; } set { box.Checked = value; } }
        /// <summary>
        /// Stored only; the base view sync sets the hosted box's text either way, so false still
        /// shows the caption, unlike DotNetBar, which then hides the text.
        /// </summary>
        public bool TextVisible { get; set; } = true;

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return Register(host, this.host);
        }
    }

    public class ComboBoxItem : BaseItem
    {
        private readonly ToolStripComboBox combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public ComboBoxItem()
        {
            combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
        }

        public string Caption { get; set; }
        public int ComboWidth { get { return combo.Width; } set { combo.Width = value; } }
        public int DropDownHeight { get { return combo.DropDownHeight; } set { combo.DropDownHeight = value; } }
        public ComboBox.ObjectCollection Items { get { return combo.Items; } }
        public int SelectedIndex { get { return combo.SelectedIndex; } set { combo.SelectedIndex = value; } }
        public object SelectedItem { get { return combo.SelectedItem; } set { combo.SelectedItem = value; } }
        public event EventHandler SelectedIndexChanged;

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return Register(host, combo);
        }

        internal override void SyncView(ToolStripItem view)
        {
            view.Available = Visible;
            view.Enabled = Enabled;
        }
    }

    public class TextBoxItem : BaseItem
    {
        private readonly ToolStripTextBox box = new ToolStripTextBox();

        public string ControlText { get { return box.Text; } set { box.Text = value; } }
        public TextBox TextBox { get { return box.TextBox; } }
        /// <summary>
        /// Stored only, and the box shows no watermark at all; DotNetBar's text box item draws its
        /// watermark text in this colour.
        /// </summary>
        public Color WatermarkColor { get; set; }

        internal override ToolStripItem CreateView(object host, bool menu, bool statusBar)
        {
            return Register(host, box);
        }

        internal override void SyncView(ToolStripItem view)
        {
            view.Available = Visible;
            view.Enabled = Enabled;
        }
    }

    public class SubItemsCollection : IEnumerable
    {
        private readonly List<BaseItem> items = new List<BaseItem>();
        private readonly BaseItem owner;
        private readonly Bar bar;

        internal SubItemsCollection(BaseItem owner) { this.owner = owner; }
        internal SubItemsCollection(Bar bar) { this.bar = bar; }

        internal int Count { get { return items.Count; } }

        public void AddRange(BaseItem[] newItems)
        {
            foreach (BaseItem item in newItems)
            {
                item.ParentItem = owner;
                item.OwnerBar = bar;
                items.Add(item);
            }
            if (owner != null) owner.StructureChanged();
            else bar.ItemsChanged();
        }

        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class ShortcutsCollection
    {
        private readonly List<eShortcut> list = new List<eShortcut>();

        internal int Count { get { return list.Count; } }
        internal eShortcut this[int index] { get { return list[index]; } }

        public int Add(eShortcut shortcut)
        {
            list.Add(shortcut);
            return list.Count - 1;
        }
    }
}

namespace DevComponents.Editors
{
    /// <summary>An entry of a combo box; it shows its Text.</summary>
    public class ComboItem
    {
        public string Text { get; set; } = "";
        public override string ToString() { return Text; }
    }
}
