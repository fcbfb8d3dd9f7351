// Stand-in for the bar/menu library's plain controls (buttons, check box, text and combo boxes) on their WinForms counterparts.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public string Tooltip { get; set; }
    }

    /// <summary>Looks of a panel or title; stored only.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; }
        public int GradientAngle { get; set; }
    }

    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ElementStyle
    {
        public string Class { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
    }

    public class TextBoxX : TextBox
    {
        public string WatermarkText { get; set; }
        public ElementStyle Border { get; } = new ElementStyle();
    }

    public class TextBoxDropDown : TextBox
    {
    }

    /// <summary>A combo box; the owner-drawn mode the designers ask for is stored only, so its items show their text.</summary>
    public class ComboBoxEx : ComboBox
    {
        public new DrawMode DrawMode { get; set; }
    }
}
