/*
 * Exposes a loose set of values to a Windows Forms PropertyGrid as editable rows. ProxyCompClass
 * implements ICustomTypeDescriptor, so the grid asks it rather than reflection for its properties,
 * and derived classes return PropertyDesc rows from GetProperties(Attribute[]). Each row reads and
 * writes a shared Property holder, so an edit lands in that holder and raises the descriptor's
 * value-changed event. The nested converter and editors provide a combo box filled from
 * DropDownValues, a modal multiline text dialog, and a color picker that stores colors as Win32
 * integer text. The protected factory methods hand these out to derived rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PelteDor.PropertyGrid
{
    /// <summary>
    /// 动态属性的值
    /// </summary>
    public class Property
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// 动态属性描述：属性表格中的一行。派生类改写取值、显示名和编辑方式；
    /// 下拉列表、文本对话框和颜色框由本类提供。
    /// </summary>
    public class PropertyDesc : PropertyDescriptor
    {
        /// <summary>
        /// Shared holder and may be null; a null holder makes the row read null, report string as
        /// its type and drop writes.
        /// </summary>
        private Property property;

        public PropertyDesc(string name, Property prop, Attribute[] attrs)
            : base(name, attrs)
        {
            property = prop;
        }

        public override Type ComponentType
        {
            // Every row reports ProxyCompClass as its owner type, matching the object the grid is
            // showing.
            get { return typeof(ProxyCompClass); }
        }
        public override bool IsReadOnly
        {
            get { return false; }
        }
        public override Type PropertyType
        {
            // The type follows the current value at run time, so a row holding an int is an int
            // row; with no holder or a null value it falls back to string.
            get { return property == null || property.Value == null ? typeof(string) : property.Value.GetType(); }
        }
        public override bool CanResetValue(object component)
        {
            // Reset and serialization are both off, so the grid offers no reset and never shows a
            // value in bold as changed from its default.
            return false;
        }
        public override object GetValue(object component)
        {
            return property == null ? null : property.Value;
        }
        public override void ResetValue(object component)
        {
        }
        public override void SetValue(object component, object value)
        {
            if (property != null) property.Value = value;
            // The event is raised even without a holder, so listeners hear of every edit attempt.
            OnValueChanged(component, EventArgs.Empty);
        }
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// 下拉列表的候选值
        /// </summary>
        public virtual string[] DropDownValues
        {
            // Derived rows override this; the base gives a new empty array, so the combo box opens
            // with no entries.
            get { return new string[0]; }
        }

        /// <summary>
        /// 下拉列表：候选值取自DropDownValues，也可直接输入
        /// </summary>
        protected TypeConverter GetComboboxConverter()
        {
            // A fresh converter on each call; it keeps no state and finds its row through the
            // context each time it is queried.
            return new DropDownConverter();
        }
        /// <summary>
        /// 文本对话框（"..."按钮）
        /// </summary>
        protected UITypeEditor GetButtonEditor()
        {
            return new TextDialogEditor();
        }
        /// <summary>
        /// 颜色框：值为Win32颜色值的文本
        /// </summary>
        protected UITypeEditor GetColorEditor()
        {
            return new Win32ColorEditor();
        }

        private class DropDownConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                // Standard values are offered but not exclusive, which is what lets the user type
                // text that is not in the list.
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return false;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The row comes from the context the grid passes; with a null context or a
                // descriptor that is not a PropertyDesc the list is simply empty.
                PropertyDesc desc = context == null ? null : context.PropertyDescriptor as PropertyDesc;
                return new StandardValuesCollection(desc == null ? new string[0] : desc.DropDownValues);
            }
        }

        private class TextDialogEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // The form is built on every edit and disposed when the using block ends; the
                // layout uses fixed pixel positions in a 320 by 180 client area.
                using (Form frm = new Form())
                {
                    TextBox txt = new TextBox();
                    Button ok = new Button();
                    Button cancel = new Button();
                    // The dialog title is the row's display name, with a fixed caption when there
                    // is no descriptor.
                    frm.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.DisplayName : "编辑";
                    frm.ClientSize = new Size(320, 180);
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    txt.Multiline = true;
                    txt.ScrollBars = ScrollBars.Vertical;
                    txt.SetBounds(8, 8, 304, 130);
                    // A null value opens as empty text.
                    txt.Text = value == null ? "" : value.ToString();
                    ok.Text = "确定";
                    ok.DialogResult = DialogResult.OK;
                    ok.SetBounds(156, 146, 75, 25);
                    cancel.Text = "取消";
                    cancel.DialogResult = DialogResult.Cancel;
                    cancel.SetBounds(237, 146, 75, 25);
                    frm.Controls.AddRange(new Control[] { txt, ok, cancel });
                    // Accept and cancel buttons let Enter confirm and Escape cancel.
                    frm.AcceptButton = ok;
                    frm.CancelButton = cancel;
                    // Inside the grid the editor service shows the form as its modal child;
                    // without a provider or service the form shows itself, so the editor still
                    // works when called directly.
                    IWindowsFormsEditorService service = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
                    DialogResult result = service != null ? service.ShowDialog(frm) : frm.ShowDialog();
                    // Cancel or closing returns the incoming value unchanged, so the grid records
                    // no edit; OK always returns a string, whatever type the old value had.
                    return result == DialogResult.OK ? txt.Text : value;
                }
            }
        }

        private class Win32ColorEditor : UITypeEditor
        {
            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }
            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                using (ColorDialog dlg = new ColorDialog())
                {
                    // The dialog opens on the current color, or on black when the value cannot be
                    // parsed.
                    dlg.Color = ToColor(value);
                    if (dlg.ShowDialog() != DialogResult.OK) return value;
                    // The chosen color is stored as its Win32 integer in decimal text; pure red
                    // becomes "255" and pure blue "16711680".
                    return ColorTranslator.ToWin32(dlg.Color).ToString();
                }
            }
            public override bool GetPaintValueSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override void PaintValue(PaintValueEventArgs e)
            {
                // Fills the small swatch beside the text in the grid with the parsed color.
                using (Brush b = new SolidBrush(ToColor(e.Value)))
                    e.Graphics.FillRectangle(b, e.Bounds);
            }
            private static Color ToColor(object value)
            {
                int win32;
                // Null or text that is not an int maps to black; "255" maps back to red.
                return value != null && int.TryParse(value.ToString(), out win32) ? ColorTranslator.FromWin32(win32) : Color.Black;
            }
        }
    }

    /// <summary>
    /// 属性表格的数据对象：收集属性数据，由GetProperties给出每项的描述
    /// </summary>
    public class ProxyCompClass : CollectionBase, ICustomTypeDescriptor
    {
        public object this[int index]
        {
            // Read-only indexer over CollectionBase's untyped list; an index out of range throws
            // from the list.
            get { return List[index]; }
        }
        public void Add(object item)
        {
            List.Add(item);
        }

        /// <summary>
        /// 派生类为自己的数据项给出描述
        /// </summary>
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The base returns an empty collection, so an instance of this class itself shows an
            // empty grid.
            return new PropertyDescriptorCollection(null);
        }
        public PropertyDescriptorCollection GetProperties()
        {
            // The parameterless form passes an empty filter to the overload, so one override in a
            // derived class serves both calls.
            return GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// These members defer to TypeDescriptor with noCustomTypeDesc set to true, which returns
        /// the plain reflected metadata and keeps the calls from coming back into this class.
        /// </summary>
        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        /// <summary>
        /// With no default property, the grid selects no row at first.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// This collection is the component the grid passes to PropertyDesc's get and set methods,
        /// which do not use it.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
