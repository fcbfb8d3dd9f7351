// Stand-in for the bar/menu library's enums: the values the forms name, with numbers of the stand-in's own.
using System;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eBarType { Toolbar, StatusBar }
    [Flags]
    public enum eBorderSide { None = 0, Left = 1, Right = 2, Bottom = 8 }
    public enum eBorderType { None, SingleLine, RaisedInner }
    public enum eButtonColor { BlueOrb, BlueWithBackground, Office2007WithBackground, OrangeWithBackground }
    public enum eButtonStyle { Default, ImageAndText, TextOnlyAlways }
    public enum eCollapseDirection { LeftToRight, RightToLeft }
    public enum eColorSchemePart { None, BarDockedBorder, ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    /// <summary>
    /// Only Office2007 is declared here; DotNetBar's style enum also has other styles, such as
    /// Office2003 and VS2005.
    /// </summary>
    public enum eDotNetBarStyle { Office2007 }
    public enum eGrabHandleStyle { None, Office2003, ResizeHandle }
    public enum eMenuVisibility { VisibleAlways }
    public enum eTabLayoutType { Fixed, FixedWithNavigationBox }
    public enum eTabStripStyle { Office2007Dock, VS2005Dock }

    /// <summary>Shortcut keys; each value is the WinForms key combination it stands for.</summary>
    public enum eShortcut
    {
        None = 0,
        CtrlA = Keys.Control | Keys.A, CtrlC = Keys.Control | Keys.C, CtrlN = Keys.Control | Keys.N,
        CtrlP = Keys.Control | Keys.P, CtrlQ = Keys.Control | Keys.Q, CtrlS = Keys.Control | Keys.S,
        CtrlV = Keys.Control | Keys.V, CtrlX = Keys.Control | Keys.X, CtrlY = Keys.Control | Keys.Y,
        CtrlZ = Keys.Control | Keys.Z, Del = Keys.Delete, Ins = Keys.Insert, F1 = Keys.F1
    }
}

namespace DevComponents.DotNetBar.Rendering
{
    public enum eOffice2007ColorScheme { Blue, Black, Silver, VistaGlass }
}
